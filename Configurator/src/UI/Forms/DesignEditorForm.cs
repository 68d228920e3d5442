/*
 * Runs the editing window for one configuration form. The window has a list of the form's designs
 * shown as radio buttons, a tree of form elements with their script event nodes, a design surface
 * for the selected design, a basket of visual elements not yet placed in that design, and a module
 * code editor on a second tab. Element data flows from m_configurationForm.Elements into the tree
 * and the basket, and from either of them by drag and drop onto designEditorControl. Undo,
 * clipboard and editor queries from the host go to the module editor or to the design surface,
 * depending on the selected tab. UpdateEvents keeps tree icons and handler names in step with the
 * methods parsed from the module text.
 */
namespace Configurator.UI.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using Configurator.Configuration;
    using Configurator.Configuration.Components.DesignEditor;
    using Configurator.Configuration.Components.DesignEditor.UndoUtils;
    using Configurator.Configuration.Design;
    using Configurator.Configuration.FormElements;
    using Configurator.Configuration.FormElements.RollbackUtils;
    using Configurator.UI.Components;
    using Configurator.UI.Components.CodeEditor;
    using Configurator.UI.Components.PropertyGridEx;
    using Configurator.UI.Utils;
    using Configurator.UI.Utils.Editors;
    using Configurator.UI.Utils.L9Structures;
    using Configurator.Utils;

    /// <summary>
    /// The interface members near the end of the class (CanCopy, Undo, GetActiveEditor, GetCommand
    /// and the Can*Changed events) let the MDI host drive clipboard, undo, editor and help commands
    /// without knowing which tab is showing.
    /// </summary>
    public class DesignEditorForm : MdiChildBase, IEditorContainerWindow, IUndoWindow, IClipboardWindow, ISupportsContextHelp
    {
        /// <summary>
        /// Win32 redraw message: a wParam of 0 stops a control from painting and 1 lets it paint
        /// again. The Load handler sends 0 and the Shown handler sends 1, so the splitters can be
        /// restored without visible intermediate layouts.
        /// </summary>
        private const int WM_SETREDRAW = 0x000B;

        /// <summary>
        /// One image list is shared by the element tree and the basket. Its string keys must match
        /// those returned by GetImageKey and the literal keys "form", "function" and
        /// "function_disabled" used for tree nodes.
        /// </summary>
        private readonly ImageList m_elementsImageList;
        /// <summary>
        /// A thin 4-pixel label placed inside the tree. During a tree drag it is moved under the
        /// hovered node to mark where the dragged element will land.
        /// </summary>
        private readonly Label m_lblPos;
        private readonly PanelEx m_panelModuleEdit;
        /// <summary>
        /// The design button last right-clicked. The design Properties and Delete menu handlers
        /// read its Tag, and contextMenuStripDesigns_Closed restores its text colour.
        /// </summary>
        private Control m_clickedDesignButton;
        /// <summary>
        /// Each of these two flags is true only while a blocking DoDragDrop call started in this
        /// window is running. The design surface's drag handlers use them to tell this window's own
        /// drags from drags that started anywhere else.
        /// </summary>
        private bool _isDraggingFromBasket;
        private bool _isDraggingFromTree;
        private readonly ConfigurationForm m_configurationForm;
        private FormDesign m_selectedDesign;
        private readonly APEditControl m_moduleEdit;
        private ScintillaCodeEditor codeEditor;
        private Configurator.UI.Utils.Editors.DesignEditor _designEditor;
        /// <summary>
        /// Re-entrancy guards for the three-way selection sync between tree, basket and design
        /// surface. Each one is set around a programmatic selection change so the resulting
        /// selection event does not bounce back.
        /// </summary>
        private bool _suppressAutoSelectFormElement;
        private bool _suppressAutoSelectDesignElement;
        /// <summary>
        /// Raises ClipboardChanged whenever the system clipboard changes, and the handler turns
        /// that into CanPasteChanged for the host.
        /// </summary>
        private readonly ClipboardMonitor m_clipboardMonitor = new ClipboardMonitor();
        private readonly Color m_selectedDesignColor = ControlPaint.LightLight(Color.LightGreen);
        /// <summary>
        /// Maps each FormSize used by this form's designs to the first design found with that size.
        /// size_Changed uses it to write a changed size id back into the design, and FormClosed
        /// uses it to detach handlers.
        /// </summary>
        private Dictionary<FormSize, FormDesign> _sizes = new Dictionary<FormSize, FormDesign>();

        private System.ComponentModel.IContainer components;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private PanelEx panelDesignButtons;
        private PanelEx panelTree;
        private TreeViewEx treeViewFormElements;
        private WindowHeader windowHeader2;
        private SplitContainer splitContainer3;
        private PanelEx panelBasket;
        public TabControl tabControlDesignModule;
        private TabPage tabPageModule;
        private TabPage tabPageDesign;
        private ContextMenuStrip contextMenuStripElements;
        private ListView listViewControlBasket;
        private WindowHeader windowHeader3;
        private PanelEx panelEditor;
        private ToolStripMenuItem toolStripMenuItemAdd;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItemDelete;
        private ToolStripMenuItem toolStripMenuItemAddButton;
        private ToolStripMenuItem toolStripMenuItemAddLabel;
        private ToolStripMenuItem toolStripMenuItemAddGroupBox;
        private ContextMenuStrip contextMenuStripDesignEditorControl;
        private ToolStripMenuItem toolStripMenuItemProperties;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem toolStripMenuItemCut;
        private ToolStripMenuItem toolStripMenuItemCopy;
        private ToolStripMenuItem toolStripMenuItemPaste;
        private ToolStripMenuItem toolStripMenuItemDeleteControl;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItemAddComboBox;
        private ContextMenuStrip contextMenuStripDesigns;
        private ToolStripMenuItem toolStripMenuItemAddDesign;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem toolStripMenuItemDesignProperties;
        private ToolStripMenuItem toolStripMenuItemDeleteDesign;
        private DesignEditorControl designEditorControl;
        private ToolStripMenuItem toolStripMenuItemFormElementProperties;
        private ToolStripMenuItem toolStripMenuItemAddGridTable;
        private ToolStripMenuItem tsmiAddContextMenu;
        private ToolStripMenuItem toolStripMenuItemAddTreeView;
        private ToolStripMenuItem tsmiAddCheckBox;
        private ToolStripMenuItem tsmiAddDateTimePicker;
        private ToolStripMenuItem tsmiAddEditBox;
        private WindowHeader windowHeader1;
        private ToolStripMenuItem tsmiSendToBack;
        private ToolStripMenuItem tsmiBringToFront;
        private ToolStripMenuItem tsmiDataGridAdd;
        private ToolStripMenuItem tsmiAddCommandBar;
        private ToolStripMenuItem tsmiMenuEditor;
        private ToolStripMenuItem toolStripMenuItemSortInAlphabeticalOrder;
        private ToolStripMenuItem toolStripMenuItemSortInReverseAlphabeticalOrder;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem tsmiAddTabControl;
        private ToolStripMenuItem tsmiAddScrollBox;
        private ToolStripMenuItem tsmiAddPictureBox;
        private ToolStripMenuItem tsmiAddSelectionBox;
        private ToolStripMenuItem tsmiAddDrawingBox;
        private ToolStripMenuItem tsmiAddHtmlDocument;
        private ToolStripMenuItem tsmiAddTableBox;

        public ConfigurationForm ConfigurationForm
        {
            get { return m_configurationForm; }
        }

        /// <summary>
        /// Setting this selects a design by checking its radio button. Checking raises
        /// item_CheckedChanged, which calls ChangeDesign, so the surface, basket and status line
        /// follow the new value.
        /// </summary>
        public FormDesign SelectedDesign
        {
            get { return m_selectedDesign; }
            set
            {
                // Only designs that are children of this configuration form are accepted. Any
                // other value throws before the buttons are touched.
                if (!m_configurationForm.Nodes.Contains(value))
                    throw new InvalidOperationException("Configuration form doesn't contain this design");

                foreach (Control control in panelDesignButtons.Controls)
                {
                    if (control is RadioButton && control.Tag == value)
                    {
                        ((RadioButton)control).Checked = true;
                        return;
                    }
                }
                // When no button carries this design yet, one is built, inserted at child index 0
                // and checked. Checking it switches the surface to the design in the same way an
                // existing button would.
                RadioButton button = CreateDesignButton(value);
                if (value == m_selectedDesign)
                {
                    button.Checked = true;
                    button.FlatStyle = FlatStyle.Popup;
                }
                panelDesignButtons.Controls.Add(button);
                panelDesignButtons.Controls.SetChildIndex(button, 0);
                button.Checked = true;
            }
        }

        public APEditControl ModuleEdit
        {
            get { return m_moduleEdit; }
        }

        /// <summary>
        /// The design passed in must be a child of a ConfigurationForm, because the constructor
        /// casts design.Parent to ConfigurationForm. It also must become m_selectedDesign before
        /// InitDesigns runs, since InitDesigns marks that design's button as checked.
        /// </summary>
        public DesignEditorForm(FormDesign design)
        {
            InitializeComponent();
            // These minimum panel sizes stop the splitters from collapsing the design list, tree,
            // surface or basket. SetSplitters later applies saved distances within these limits.
            splitContainer1.Panel1MinSize = 70;
            splitContainer1.Panel2MinSize = 250;
            splitContainer2.Panel1MinSize = 50;
            splitContainer2.Panel2MinSize = 50;
            splitContainer3.Panel1MinSize = 250;
            splitContainer3.Panel2MinSize = 50;

            m_configurationForm = (ConfigurationForm)design.Parent;
            Text = FormatTitle(m_configurationForm);

            // The window title includes the owning catalog or document name. So the constructor
            // listens to the nearest Catalog ancestor, or failing that the nearest Document
            // ancestor, and refreshes the title when that owner changes.
            ConfigurationNode owner = NodeUtilities.FindParent<Catalog>(m_configurationForm, false);
            if (owner == null)
                owner = NodeUtilities.FindParent<Document>(m_configurationForm, false);
            if (owner != null)
                owner.Changed += owner_Changed;
            m_configurationForm.Changed += m_ConfigurationForm_Changed;

            // A form holds at most one command bar through this window. The add item is disabled
            // while one exists, AddCommandBar disables it after adding one, and DeleteFormElement
            // enables it again.
            if (m_configurationForm.FormCommandBar != null)
                tsmiAddCommandBar.Enabled = false;
            else
                tsmiAddCommandBar.Enabled = true;

            // Control.SetStyle is protected, so reflection is used to turn on double buffering for
            // the basket ListView. This reduces flicker when InitControlBasket clears and refills
            // it.
            typeof(ListView).InvokeMember("SetStyle",
                BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod,
                null, listViewControlBasket,
                new object[] { ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true });

            tabControlDesignModule.SelectedIndex = 0;
            // The document events are attached to the initial design here. ChangeDesign later
            // moves these same two subscriptions whenever another design is selected.
            m_selectedDesign = design;
            m_selectedDesign.Document.ElementsChanged += Document_ElementsChanged;
            m_selectedDesign.Document.PropertyChanged += Document_PropertyChanged;
            designEditorControl.Document = m_selectedDesign.Document;
            designEditorControl.SelectionChanged += designEditorControl_SelectionChanged;
            // InitDesigns checks the selected design's button, and checking it already runs
            // ChangeDesign for that design.
            InitDesigns();

            // The drop-position marker starts hidden. The tree DragOver handler moves it and shows
            // it, and DragDrop and DragLeave hide it again.
            m_lblPos = new Label
            {
                Parent = treeViewFormElements,
                BorderStyle = BorderStyle.FixedSingle,
                Height = 4,
                Width = 100,
                Visible = false
            };

            toolStripMenuItemAddButton.Image = Properties.Resources.Control_Button;
            toolStripMenuItemAddLabel.Image = Properties.Resources.Control_Label;
            toolStripMenuItemAddGroupBox.Image = Properties.Resources.Control_GroupBox;
            toolStripMenuItemAddGridTable.Image = Properties.Resources.Control_GridTable;
            tsmiDataGridAdd.Image = Properties.Resources.Control_GridTable;
            toolStripMenuItemAddComboBox.Image = Properties.Resources.Control_ComboBox;
            toolStripMenuItemAddTreeView.Image = Properties.Resources.Control_TreeView;
            tsmiAddEditBox.Image = Properties.Resources.Control_TextBox;
            tsmiAddCheckBox.Image = Properties.Resources.Control_CheckBox;
            tsmiAddCommandBar.Image = Properties.Resources.Control_Menu;
            tsmiAddContextMenu.Image = Properties.Resources.Control_ContextMenu;
            tsmiAddDateTimePicker.Image = Properties.Resources.Control_DateTimePicker;
            tsmiAddTabControl.Image = Properties.Resources.Control_TabControl;
            tsmiAddScrollBox.Image = Properties.Resources.Control_ScrollBox;
            tsmiAddPictureBox.Image = Properties.Resources.picturecontrol;
            tsmiAddHtmlDocument.Image = Properties.Resources.htmlcontrol;
            tsmiAddSelectionBox.Image = Properties.Resources.selectionbox;
            tsmiAddDrawingBox.Image = Properties.Resources.drawingBox;
            tsmiAddTableBox.Image = Properties.Resources.tableBox;

            // The image list is assigned before InitFormElements runs below, so the tree nodes and
            // basket items created there can resolve their image keys.
            m_elementsImageList = CreateFormElementsImageList();
            treeViewFormElements.ImageList = m_elementsImageList;
            listViewControlBasket.LargeImageList = m_elementsImageList;

            // The 24-pixel bottom padding keeps the code editor clear of the 23-pixel-high tab
            // strip, which is docked at the bottom of the same splitter panel.
            m_panelModuleEdit = new PanelEx
            {
                Dock = DockStyle.Fill,
                BorderColor = SystemColors.ControlDark,
                Padding = new Padding(0, 0, 0, 24),
                TabIndex = 0
            };
            m_moduleEdit = new APEditControl { Dock = DockStyle.Fill };
            m_moduleEdit.CanUndoChanged += m_ModuleEdit_CanUndoChanged;
            m_moduleEdit.CanRedoChanged += m_ModuleEdit_CanRedoChanged;
            m_moduleEdit.Enter += m_ModuleEdit_FocusChanged;
            m_moduleEdit.Leave += m_ModuleEdit_FocusChanged;
            // The editor takes the font family name as a char array, so the name from settings is
            // converted here. The same call is repeated when the EditorFont setting changes.
            m_moduleEdit.SetDefFont(Settings.Current.EditorFont.Name.ToCharArray(), Settings.Current.EditorFont.Size, false);
            m_panelModuleEdit.Controls.Add(m_moduleEdit);
            splitContainer1.Panel2.Controls.Add(m_panelModuleEdit);
            m_moduleEdit.SelectionOrTextChanged += moduleEdit_SelectionOrTextChanged;

            designEditorControl.Dictionary = ConfigurationDocument.Current.MainDictionaryRU;
            InitFormElements();

            // The module file lives in the configuration's modules folder under the form's Module
            // name. If the file does not exist the editor stays empty, and SaveAll writes to the
            // same path when the window closes.
            string modulePath = ConfigurationDocument.Current.ModulesFolder + "\\" + m_configurationForm.Module;
            if (File.Exists(modulePath))
                m_moduleEdit.OpenFile(modulePath);

            // These handlers are attached only after the file has been opened, so the initial load
            // is not routed through them.
            m_moduleEdit.TextModified += m_ModuleEdit_TextModified;
            m_moduleEdit.ModuleStructure.Updated += ModuleStructure_Updated;
            Settings.Current.SettingChanged += Settings_SettingChanged;
            m_clipboardMonitor.ClipboardChanged += clipboardMonitor_ClipboardChanged;
            SetLanguage();
        }

        /// <summary>
        /// Refreshes the title when the owning catalog or document changes, for example when it is
        /// renamed.
        /// </summary>
        private void owner_Changed(object sender, EventArgs e)
        {
            Text = FormatTitle(m_configurationForm);
        }

        /// <summary>
        /// Refreshes the title when the configuration form itself changes.
        /// </summary>
        private void m_ConfigurationForm_Changed(object sender, EventArgs e)
        {
            Text = FormatTitle(m_configurationForm);
        }

        /// <summary>
        /// Reads every user-visible caption from Program.Language by key. It runs once in the
        /// constructor and again whenever the Language setting changes, so keys missing from a
        /// language table show up in both places.
        /// </summary>
        private void SetLanguage()
        {
            windowHeader1.Text = Program.Language["DEF_DesignsForm"];
            windowHeader2.Text = Program.Language["DEF_ElementsForm"];
            windowHeader3.Text = Program.Language["DEF_ElementsBasket"];
            tabPageDesign.Text = Program.Language["DEF_FormDesign"];
            tabPageModule.Text = Program.Language["DEF_Module"];
            tsmiAddCommandBar.Text = Program.Language["DEF_MainMenu"];
            tsmiBringToFront.Text = Program.Language["DEF_BringToFront"];
            tsmiSendToBack.Text = Program.Language["DEF_SendToBack"];
            toolStripMenuItemDelete.Text = Program.Language["btnDelete"];
            toolStripMenuItemDeleteControl.Text = Program.Language["DEF_DeleteToBasket"];
            toolStripMenuItemDeleteDesign.Text = Program.Language["btnDelete"];
            tsmiDataGridAdd.Text = Program.Language["DEF_DataGridAdd"];
            tsmiAddCheckBox.Text = Program.Language["DEF_AddCheckBoxBox"];
            tsmiAddCommandBar.Text = Program.Language["DEF_AddCommandBar"];
            tsmiAddContextMenu.Text = Program.Language["DEF_AddContextMenu"];
            tsmiAddDateTimePicker.Text = Program.Language["DEF_AddDateTimePicker"];
            tsmiAddEditBox.Text = Program.Language["DEF_AddEditBox"];
            tsmiAddTabControl.Text = Program.Language["DEF_AddTabControl"];
            tsmiAddScrollBox.Text = Program.Language["DEF_AddScrollBox"];
            tsmiAddPictureBox.Text = Program.Language["DEF_AddPictureBox"];
            tsmiAddHtmlDocument.Text = Program.Language["DEF_AddHtmlDocument"];
            tsmiAddSelectionBox.Text = Program.Language["DEF_AddSelectionBox"];
            tsmiAddDrawingBox.Text = Program.Language["DEF_AddDrawingBox"];
            tsmiAddTableBox.Text = Program.Language["DEF_AddTableBox"];
            toolStripMenuItemSortInAlphabeticalOrder.Text = Program.Language["DEF_SortInAlphabeticalOrder"];
            toolStripMenuItemSortInReverseAlphabeticalOrder.Text = Program.Language["DEF_SortInReverseAlphabeticalOrder"];
            toolStripMenuItemAddButton.Text = Program.Language["DEF_AddButton"];
            toolStripMenuItemAddComboBox.Text = Program.Language["DEF_AddCombobox"];
            toolStripMenuItemAddLabel.Text = Program.Language["DEF_AddLabel"];
            toolStripMenuItemAddGroupBox.Text = Program.Language["DEF_AddGroupBox"];
            toolStripMenuItemAddGridTable.Text = Program.Language["DEF_AddTable"];
            toolStripMenuItemAddTreeView.Text = Program.Language["DEF_AddTree"];
            toolStripMenuItemCut.Text = Program.Language["MainMenuCut"];
            toolStripMenuItemCopy.Text = Program.Language["MainMenuCopy"];
            toolStripMenuItemPaste.Text = Program.Language["MainMenuPaste"];
            toolStripMenuItemProperties.Text = Program.Language["DEF_Properties"];
            toolStripMenuItemDesignProperties.Text = Program.Language["DEF_Properties"];
            toolStripMenuItemFormElementProperties.Text = Program.Language["DEF_Properties"];
            toolStripMenuItemAdd.Text = Program.Language["DEF_AddFormElement"];
            toolStripMenuItemAddDesign.Text = Program.Language["DEF_AddDesign"];
            tsmiMenuEditor.Text = Program.Language["DEF_MenuEditor"];
            tsmiDataGridAdd.Text = Program.Language["DEF_AddDataGrid"];
        }

        /// <summary>
        /// Prefixes the form's text with its owner type and name. A catalog is checked before a
        /// document. For example, a form "ItemForm" under catalog "Goods" becomes
        /// "[&lt;Catalogs&gt;.Goods] - ItemForm", where &lt;Catalogs&gt; is the localized word for
        /// catalogs. A form with neither owner gets its own text only.
        /// </summary>
        private string FormatTitle(ConfigurationForm form)
        {
            Catalog catalog = NodeUtilities.FindParent<Catalog>(form, false);
            if (catalog != null)
                return string.Format("[{0}.{1}] - {2}", ConfigurationTreeLanguage.GetCurrentLanguage().Catalogs, catalog.Text, form.Text);

            Document document = NodeUtilities.FindParent<Document>(form, false);
            if (document != null)
                return string.Format("[{0}.{1}] - {2}", ConfigurationTreeLanguage.GetCurrentLanguage().Documents, document.Text, form.Text);

            return form.Text;
        }

        /// <summary>
        /// Accepts two payloads. One is an object[] holding a DesignElement, which the basket
        /// ItemDrag handler already built. The other is a tree node, whose FormElement is mapped to
        /// a new design element here. The first type test that matches decides the design type.
        /// </summary>
        private void designEditorControl_DragDrop(object sender, DragEventArgs e)
        {
            // Drags that did not start in this window's tree or basket are refused, so elements of
            // another form cannot be dropped onto this design.
            if (ItemDraggedFromOtherFormBasket())
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            DesignElement designElement = null;
            if (e.Data.GetDataPresent(typeof(object[])))
            {
                object[] data = (object[])e.Data.GetData(typeof(object[]));
                // A basket item whose element type has no design mapping travels as a null entry.
                // That fails the DesignElement test, so nothing is dropped.
                if (data == null || data.Length == 0 || !(data[0] is DesignElement))
                    return;
                designElement = (DesignElement)data[0];
            }
            else if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                TreeNode node = (TreeNode)e.Data.GetData(typeof(TreeNode));
                if (!(node.Tag is FormElement))
                    return;
                FormElement element = (FormElement)node.Tag;
                if (element != null)
                {
                    if (element is FormLabel)
                        designElement = new DesignLabel(element.Id);
                    else if (element is FormButton)
                        designElement = new DesignButton(element.Id);
                    else if (element is FormCheckBox)
                        designElement = new DesignCheckBox(element.Id);
                    else if (element is FormDateTimePicker)
                        designElement = new DesignDateTimePicker(element.Id);
                    else if (element is FormEditBox)
                        designElement = new DesignEditBox(element.Id);
                    else if (element is FormTableBox)
                        designElement = new DesignTableBox(element.Id);
                    else if (element is FormGrid)
                        designElement = new DesignGridTable(element.Id);
                    else if (element is FormComboBox)
                        designElement = new DesignComboBox(element.Id);
                    else if (element is FormGroupBox)
                        designElement = new DesignGroupBox(element.Id);
                    else if (element is FormTabControl)
                        designElement = new DesignTabs(element.Id) { Width = designEditorControl.Document.Width };
                    else if (element is FormScrollBox)
                        designElement = new DesignScrollBox(element.Id);
                    else if (element is FormPictureBox)
                        designElement = new DesignPictureBox(element.Id);
                    else if (element is FormHTMLDocument)
                        designElement = new DesignHTMLDocument(element.Id);
                    else if (element is FormSelectionBox)
                        designElement = new DesignSelectionBox(element.Id);
                    else if (element is FormDrawingBox)
                        designElement = new DesignDrawingBox(element.Id);
                    // This links the new design element to the configuration element it shows. For
                    // an element type not covered above, designElement is null and the drop is ignored.
                    if (designElement == null)
                        return;
                    designElement.CommonProperty = element;
                }
            }
            else
            {
                return;
            }

            // The drop point arrives in screen coordinates. Adding the element is wrapped in a
            // single undo action, so one Undo removes the dropped element.
            Point location = designEditorControl.PointToClient(new Point(e.X, e.Y));
            designEditorControl.Document.BeginUndoAction();
            designEditorControl.AddDesignElement(designElement, location.X, location.Y);
            designEditorControl.Document.EndUndoAction();
            // After the drop only the new element is selected, so the status line and the
            // Properties command apply to it.
            designEditorControl.ClearSelection();
            designEditorControl.AddToSelection(designElement);
            designEditorControl.Invalidate();
            designEditorControl.Focus();
            UpdateInfoToolbar();
        }

        /// <summary>
        /// Shows the Copy cursor for a basket payload holding a DesignElement, or for a tree
        /// element not yet placed in this design. In every other case the effect is left at its
        /// default.
        /// </summary>
        private void designEditorControl_DragEnter(object sender, DragEventArgs e)
        {
            if (ItemDraggedFromOtherFormBasket())
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            if (e.Data.GetDataPresent(typeof(object[])))
            {
                object[] data = (object[])e.Data.GetData(typeof(object[]));
                if (data == null || data.Length == 0 || !(data[0] is DesignElement))
                    return;
                e.Effect = DragDropEffects.Copy;
                return;
            }

            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                TreeNode node = (TreeNode)e.Data.GetData(typeof(TreeNode));
                if (!(node.Tag is FormElement))
                    return;
                FormElement element = (FormElement)node.Tag;
                // Find returns the element already placed under this id. Each form element may
                // appear at most once in a design, so a placed element cannot be dragged in again.
                if (designEditorControl.Document.Find(element.Id, null) != null)
                    return;
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Double-clicking an element on the surface switches to the module tab and opens the
        /// element's default script event handler in the code editor. Elements without a default
        /// handler are ignored.
        /// </summary>
        private void designEditorControl_DesignElementDoubleClick(object sender, DesignElementEventArgs e)
        {
            FormElement element = m_configurationForm.Elements.FirstOrDefault(fe => fe.Id == e.DesignElement.Id);
            if (element == null)
                return;

            ScriptEventHandler handler = element.DefaultScriptEventHandler;
            if (handler != null)
            {
                tabControlDesignModule.SelectedTab = tabPageModule;
                CodeEditor.BeginEditEventHandler(handler.EventType, element.Id);
            }
        }

        /// <summary>
        /// Runs repeatedly during a drag. Tree nodes are rejected when they belong to another form,
        /// are a menu or the command bar, or are already placed. For any accepted payload, the
        /// surface then decides whether the point under the cursor can take a new element.
        /// </summary>
        private void designEditorControl_DragOver(object sender, DragEventArgs e)
        {
            if (ItemDraggedFromOtherFormBasket())
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                TreeNode node = (TreeNode)e.Data.GetData(typeof(TreeNode));
                if (node.Tag is FormElement)
                {
                    if (!m_configurationForm.Elements.Contains((FormElement)node.Tag) || node.Tag is FormMenu || node.Tag is FormCommandBar)
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                    FormElement element = (FormElement)node.Tag;
                    if (designEditorControl.Document.Find(element.Id, null) != null)
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                }
            }

            Point location = designEditorControl.PointToClient(new Point(e.X, e.Y));
            if (designEditorControl.CanAddDesignElementToPoint(location.X, location.Y))
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// When a selection dragged on the surface passes over the basket, the move cursor hints
        /// that dropping there will take the elements off the design.
        /// </summary>
        private void designEditorControl_TrackOver(object sender, ControlsTrackingEventArgs e)
        {
            if (e.Control == listViewControlBasket)
                e.Cursor = SystemUtils.DragMoveCursor;
        }

        /// <summary>
        /// Ending a surface drag over the basket removes every selected element from the design.
        /// Their form elements remain in the form.
        /// </summary>
        private void designEditorControl_TrackEnded(object sender, Configurator.Configuration.Components.DesignEditor.ControlEventArgs e)
        {
            if (e.Control == listViewControlBasket)
            {
                foreach (DesignElement element in designEditorControl.SelectedElements)
                    element.Remove();
                SetStatusInfoText("");
            }
        }

        /// <summary>
        /// Painting is switched off for each top-level control until the Shown event. UpdateEvents
        /// then sets the event icons from the module, which was opened in the constructor.
        /// </summary>
        private void DesignEditorForm_Load(object sender, EventArgs e)
        {
            foreach (Control control in Controls)
                Win32.SendMessage(control.Handle, (IntPtr)WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
            UpdateEvents();
        }

        /// <summary>
        /// SaveAll runs first, while the tree still holds the element order. The editor is then
        /// detached from the design and the surface is released.
        /// </summary>
        private void DesignEditorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveAll();
            m_selectedDesign.Editor = null;
            designEditorControl.Document = null;
            designEditorControl.AdjustYPos();
            designEditorControl.Dispose();
            // The first splitter is saved as a distance from the top. The other two are saved as
            // distances from the bottom, so their fixed lower panels keep the same height. For
            // example, height 612 and distance 154 store 458, and at height 700 SetSplitters
            // restores a distance of 242.
            Settings.Current.DesignerMSplitter1 = Math.Max(0, splitContainer1.SplitterDistance);
            Settings.Current.DesignerMSplitter2 = Math.Max(0, splitContainer2.Height - splitContainer2.SplitterDistance);
            Settings.Current.DesignerMSplitter3 = Math.Max(0, splitContainer3.Height - splitContainer3.SplitterDistance);
            Settings.Current.SettingChanged -= Settings_SettingChanged;
            // Detaches the size and design handlers added by CreateDesignButton for the designs
            // recorded in _sizes.
            foreach (KeyValuePair<FormSize, FormDesign> pair in _sizes)
            {
                pair.Key.Changed -= size_Changed;
                pair.Value.Changed -= design_Changed;
            }
            ModuleEdit.ModuleStructure.Updated -= ModuleStructure_Updated;
        }

        /// <summary>
        /// When this window becomes active inside the MDI parent, focus goes to the surface on the
        /// design tab. On the module tab the cursor position is shown and the code editor gets
        /// focus.
        /// </summary>
        private void DesignEditorForm_Activated(object sender, EventArgs e)
        {
            if (MdiParent != null)
            {
                if (tabControlDesignModule.SelectedTab.Name == "tabPageDesign")
                {
                    designEditorControl.Focus();
                    return;
                }
                SetStatusCursorPositionText();
                m_moduleEdit.Focus();
            }
        }

        /// <summary>
        /// On activation while maximized, the code editor receives focus whichever tab is selected.
        /// </summary>
        protected override void OnActivatedMaximized()
        {
            base.OnActivatedMaximized();
            m_moduleEdit.Focus();
        }

        private void DesignEditorForm_Shown(object sender, EventArgs e)
        {
            // Splitter distances are applied here, after the window has its final size, and only
            // then is painting switched back on. Invalidate(true) then repaints every child at
            // once.
            SetSplitters();
            foreach (Control control in Controls)
                Win32.SendMessage(control.Handle, (IntPtr)WM_SETREDRAW, (IntPtr)1, IntPtr.Zero);
            Invalidate(true);
        }

        private void tsmiSendToBack_Click(object sender, EventArgs e)
        {
            designEditorControl.SendToBackSelection();
        }

        private void tsmiBringToFront_Click(object sender, EventArgs e)
        {
            designEditorControl.BringToFrontSelection();
        }

        /// <summary>
        /// The host is told first that the active editor changed, and the compile button is enabled
        /// only on the module tab. The design area and the module panel swap visibility inside
        /// suspended layouts. All Can* events are raised last, because each property now answers
        /// for the other editor.
        /// </summary>
        private void tabControlDesignModule_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnActiveEditorChanged();
            if (MdiParent != null)
                (MdiParent as MainForm).EnableBtnCompileCurScript(tabControlDesignModule.SelectedTab == tabPageModule);

            splitContainer1.SuspendLayout();
            splitContainer2.SuspendLayout();
            splitContainer3.SuspendLayout();
            splitContainer3.Visible = tabControlDesignModule.SelectedTab == tabPageDesign;
            if (tabControlDesignModule.SelectedTab == tabPageModule)
            {
                splitContainer3.Visible = false;
                m_panelModuleEdit.Visible = true;
                m_moduleEdit.Focus();
            }
            else if (tabControlDesignModule.SelectedTab == tabPageDesign)
            {
                splitContainer3.Visible = true;
                m_panelModuleEdit.Visible = false;
                ClearStatusCursorPositionText();
            }
            splitContainer1.ResumeLayout();
            splitContainer2.ResumeLayout();
            splitContainer3.ResumeLayout();

            OnCanUndoChanged(EventArgs.Empty);
            OnCanRedoChanged(EventArgs.Empty);
            OnCanCutChanged();
            OnCanCopyChanged();
            OnCanPasteChanged();
        }

        /// <summary>
        /// A change of syntax language alters the form node's caption and the event names, so the
        /// tree is rebuilt and UpdateEvents re-links its handler names. A font change only resets
        /// the editor font.
        /// </summary>
        private void Settings_SettingChanged(object sender, SettingChangedEventArgs e)
        {
            if (e.SettingName == "SyntaxLanguage")
            {
                Text = FormatTitle(m_configurationForm);
                InitElementsTree(m_configurationForm);
                UpdateEvents();
                return;
            }
            if (e.SettingName == "EditorFont")
            {
                ModuleEdit.SetDefFont(Settings.Current.EditorFont.Name.ToCharArray(), Settings.Current.EditorFont.Size, false);
                return;
            }
            if (e.SettingName == "Language")
            {
                SetLanguage();
                return;
            }
            if (e.SettingName == "ShowLineNumbersInCodeEditor")
                m_moduleEdit.ApplySettings();
        }

        /// <summary>
        /// CanUndo and CanRedo describe the design document only while the design tab is shown. On
        /// the module tab the code editor's own events report them.
        /// </summary>
        private void Document_PropertyChanged(object sender, Configurator.Configuration.Design.PropertyChangedEventArgs e)
        {
            if (tabControlDesignModule.SelectedTab.Name != "tabPageDesign")
                return;

            if (e.PropertyName == "CanUndo")
            {
                OnCanUndoChanged(EventArgs.Empty);
                return;
            }
            if (e.PropertyName == "CanRedo")
                OnCanRedoChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Builds the design element for the dragged basket item with the same type mapping as the
        /// tree drop. An unmapped type leaves a null entry, which the surface handlers reject.
        /// </summary>
        private void listViewControlBasket_ItemDrag(object sender, ItemDragEventArgs e)
        {
            FormElement element = (FormElement)((ListViewItem)e.Item).Tag;
            DesignElement designElement = null;
            if (element != null)
            {
                if (element is FormLabel)
                    designElement = new DesignLabel(element.Id);
                else if (element is FormButton)
                    designElement = new DesignButton(element.Id);
                else if (element is FormCheckBox)
                    designElement = new DesignCheckBox(element.Id);
                else if (element is FormDateTimePicker)
                    designElement = new DesignDateTimePicker(element.Id);
                else if (element is FormEditBox)
                    designElement = new DesignEditBox(element.Id);
                else if (element is FormTableBox)
                    designElement = new DesignTableBox(element.Id);
                else if (element is FormGrid)
                    designElement = new DesignGridTable(element.Id);
                else if (element is FormComboBox)
                    designElement = new DesignComboBox(element.Id);
                else if (element is FormGroupBox)
                    designElement = new DesignGroupBox(element.Id);
                else if (element is FormTabControl)
                    designElement = new DesignTabs(element.Id) { Width = designEditorControl.Document.Width };
                else if (element is FormScrollBox)
                    designElement = new DesignScrollBox(element.Id);
                else if (element is FormPictureBox)
                    designElement = new DesignPictureBox(element.Id);
                else if (element is FormHTMLDocument)
                    designElement = new DesignHTMLDocument(element.Id);
                else if (element is FormSelectionBox)
                    designElement = new DesignSelectionBox(element.Id);
                else if (element is FormDrawingBox)
                    designElement = new DesignDrawingBox(element.Id);
                if (designElement != null)
                    designElement.CommonProperty = element;
            }

            // DoDragDrop blocks until the drop finishes, so the flag is true exactly while the
            // surface handlers run for this drag.
            _isDraggingFromBasket = true;
            DoDragDrop(new object[] { designElement }, DragDropEffects.All);
            _isDraggingFromBasket = false;
        }

        /// <summary>
        /// The basket never accepts OLE drops. Returning elements from the surface goes through the
        /// TrackOver and TrackEnded handlers instead.
        /// </summary>
        private void listViewControlBasket_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Delete with no modifier first stops any move in progress so deletion acts on settled
        /// positions. Alt+Enter reuses the Properties menu item's click handler.
        /// </summary>
        private void designEditorControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.Modifiers == Keys.None)
            {
                if (e.KeyData == Keys.Delete)
                {
                    designEditorControl.StopDesignElementsMooving();
                    designEditorControl.DeleteSelectedElements();
                    UpdateInfoToolbar();
                }
            }
            else if (e.Modifiers == Keys.Alt && e.KeyCode == Keys.Return)
            {
                toolStripMenuItemProperties.PerformClick();
            }
        }

        /// <summary>
        /// Stops any element move before the menu shows, then enables each command according to the
        /// current selection and the clipboard.
        /// </summary>
        private void contextMenuStripDesignEditorControl_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            designEditorControl.StopDesignElementsMooving();
            InitClipBoardContextMenu();
            InitLayoutMenuItems();
            toolStripMenuItemProperties.Enabled = designEditorControl.SelectedMain != null;
        }

        private void toolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            CopyToClipBoard();
        }

        private void toolStripMenuItemDeleteControl_Click(object sender, EventArgs e)
        {
            designEditorControl.DeleteSelectedElements();
            UpdateInfoToolbar();
        }

        private void toolStripMenuItemPaste_Click(object sender, EventArgs e)
        {
            PasteFromClipBoard();
        }

        private void toolStripMenuItemCut_Click(object sender, EventArgs e)
        {
            CutToClipBoard();
        }

        /// <summary>
        /// Properties acts on SelectedMain, the main element of the selection.
        /// </summary>
        private void toolStripMenuItemProperties_Click(object sender, EventArgs e)
        {
            if (designEditorControl.SelectedMain != null)
                ShowDesignElementProperties(designEditorControl.SelectedMain);
        }

        /// <summary>
        /// Cursor position and copy/cut availability are reported only while the module tab is
        /// visible.
        /// </summary>
        private void moduleEdit_SelectionOrTextChanged(object sender, EventArgs e)
        {
            if (tabControlDesignModule.SelectedTab == tabPageModule)
            {
                SetStatusCursorPositionText();
                OnCanCopyChanged();
                OnCanCutChanged();
            }
        }

        private void m_ModuleEdit_CanRedoChanged(object sender, EventArgs e)
        {
            if (tabControlDesignModule.SelectedTab.Name == "tabPageModule")
                OnCanRedoChanged(EventArgs.Empty);
        }

        private void m_ModuleEdit_CanUndoChanged(object sender, EventArgs e)
        {
            if (tabControlDesignModule.SelectedTab.Name == "tabPageModule")
                OnCanUndoChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Passes each module text modification to the configuration form.
        /// </summary>
        private void m_ModuleEdit_TextModified(object sender, TextModifiedEventArgs e)
        {
            if (m_configurationForm != null)
                m_configurationForm.NotifyModuleTextChanged();
        }

        /// <summary>
        /// The menu editor item is visible only when the selected node holds a FormMenu (see
        /// contextMenuStripElements_Opening). The matching PopupMenu is looked up by that menu's
        /// Id.
        /// </summary>
        private void tsmiMenuEditor_Click(object sender, EventArgs e)
        {
            ShowMenuEditor(GetMenuNode((treeViewFormElements.SelectedNode.Tag as FormMenu).Id));
        }

        /// <summary>
        /// Items are snapshotted before the dialog opens. OK copies the menu's events into the
        /// FormMenu and rebuilds its tree node so new event nodes appear. Cancel restores the
        /// snapshot.
        /// </summary>
        private void ShowMenuEditor(PopupMenu menu)
        {
            menu.IsConfigurationNode = false;
            PopupMenuItemsRollback rollback = new PopupMenuItemsRollback(menu);
            if (new MenuEditorForm(menu.MenuTree) { Owner = MainForm.Current }.ShowDialog() == DialogResult.OK)
            {
                (treeViewFormElements.SelectedNode.Tag as FormMenu).SetScriptEventHandlers = menu.MenuEvents;
                TreeNode newNode = CreateTreeNode(treeViewFormElements.SelectedNode.Tag as FormElement);
                ApplyMenuChangeInTree(menu.Id, newNode);
                return;
            }
            rollback.RollBack();
        }

        /// <summary>
        /// Restores the normal text colour on the design button that item_MouseDown coloured green
        /// for the open menu.
        /// </summary>
        private void contextMenuStripDesigns_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            if (m_clickedDesignButton != null)
                m_clickedDesignButton.ForeColor = SystemColors.ControlText;
        }

        private void toolStripMenuItemSortInAlphabeticalOrder_Click(object sender, EventArgs e)
        {
            SortFormElementsAlphabetically(false);
        }

        private void toolStripMenuItemSortInReverseAlphabeticalOrder_Click(object sender, EventArgs e)
        {
            SortFormElementsAlphabetically(true);
        }

        /// <summary>
        /// Copy and cut depend on what is selected on the surface, so the host is told to recheck
        /// them.
        /// </summary>
        private void designEditorControl_SelectionChanged(object sender, EventArgs e)
        {
            OnCanCopyChanged();
            OnCanCutChanged();
        }

        private void clipboardMonitor_ClipboardChanged(object sender, ClipboardChangedEventArgs e)
        {
            OnCanPasteChanged();
        }

        /// <summary>
        /// Inserts each element before the first node whose Order is greater than or equal to its
        /// own, so the tree ends up in ascending Order. For example, orders 3, 1, 2 give [3], then
        /// [1,3], then [1,2,3]. With equal Orders, a later element goes before an earlier one.
        /// </summary>
        private void InitElementsTree(ConfigurationForm configurationForm)
        {
            treeViewFormElements.SuspendLayout();
            treeViewFormElements.Nodes.Clear();
            foreach (FormElement element in configurationForm.Elements)
            {
                bool inserted = false;
                for (int i = 0; i < treeViewFormElements.Nodes.Count; i++)
                {
                    // While this loop runs only element nodes exist, because the form node is
                    // added afterwards, so every Tag here is a FormElement.
                    if ((treeViewFormElements.Nodes[i].Tag as FormElement).Order >= element.Order)
                    {
                        treeViewFormElements.Nodes.Insert(i, CreateTreeNode(element));
                        inserted = true;
                        break;
                    }
                }
                if (!inserted)
                    treeViewFormElements.Nodes.AddSelected(CreateTreeNode(element), false);
            }

            // The form node's text and Name come from the syntax language setting. UpdateEvents
            // passes this Name to FindEventHandler for the form's own events.
            TreeNode formNode = new TreeNode();
            if (Settings.Current.SyntaxLanguage == SyntaxLanguage.English)
            {
                formNode.Text = Properties.Resources.FormEnglishName;
                formNode.Name = Properties.Resources.FormEnglishName;
            }
            else if (Settings.Current.SyntaxLanguage == SyntaxLanguage.Russian)
            {
                formNode.Text = Properties.Resources.FormRussianName;
                formNode.Name = Properties.Resources.FormRussianName;
            }
            formNode.Tag = configurationForm;
            formNode.SelectedImageKey = "form";
            formNode.ImageKey = "form";
            // The form node always sits at index 0 of the top level. MoveFormElementNodeToIndex,
            // SortFormElementsAlphabetically and SaveAll all start from index 1 because of this.
            treeViewFormElements.Nodes.Insert(0, formNode);
            treeViewFormElements.SelectedNode = formNode;
            InitEventHandlers(formNode, configurationForm.ScriptEventHandlers);
            treeViewFormElements.ResumeLayout();
        }

        /// <summary>
        /// Adds one child per script event, sorted by event name. The child's Tag is the event
        /// type, which UpdateEvents and EditFormElementTreeNode read as an EventProcedureTemplate.
        /// The icon shows whether a handler name is recorded.
        /// </summary>
        private void InitEventHandlers(TreeNode node, IEnumerable<ScriptEventHandler> eventHandlers)
        {
            List<TreeNode> nodes = new List<TreeNode>();
            foreach (ScriptEventHandler handler in eventHandlers)
            {
                TreeNode handlerNode = new TreeNode();
                handlerNode.Text = handler.EventType.Name;
                handlerNode.Name = handler.EventType.Name;
                if (!string.IsNullOrEmpty(handler.EventHandler))
                {
                    handlerNode.ImageKey = "function";
                    handlerNode.SelectedImageKey = "function";
                }
                else
                {
                    handlerNode.ImageKey = "function_disabled";
                    handlerNode.SelectedImageKey = "function_disabled";
                }
                handlerNode.Tag = handler.EventType;
                nodes.Add(handlerNode);
            }
            node.Nodes.AddRange(nodes.OrderBy(n => n.Text).ToArray());
        }

        /// <summary>
        /// The parsed module is the authority for event bindings. For each event node of each
        /// top-level node, a method found in the module sets the "function" icon and writes the
        /// method name into the handler. If no method is found, the icon is greyed and the handler
        /// name is cleared.
        /// </summary>
        private void UpdateEvents()
        {
            foreach (TreeNode elementNode in treeViewFormElements.Nodes)
            {
                foreach (TreeNode eventNode in elementNode.Nodes)
                {
                    EventProcedureTemplate eventProc = (EventProcedureTemplate)eventNode.Tag;
                    // Element nodes carry the element Id as Name, and the form node carries its
                    // localized form name. Either way this Name is the owner name used to find the
                    // handler method.
                    L9MethodDefinition method = m_moduleEdit.ModuleStructure.FindEventHandler(eventProc, elementNode.Name);
                    ScriptEventHandler handler = null;
                    if (elementNode.Tag is ConfigurationForm)
                        handler = ((ConfigurationForm)elementNode.Tag).ScriptEventHandlers.FirstOrDefault(s => s.EventType == eventProc);
                    if (elementNode.Tag is FormElement)
                        handler = ((FormElement)elementNode.Tag).ScriptEventHandlers.FirstOrDefault(s => s.EventType == eventProc);

                    if (method != null)
                    {
                        eventNode.ImageKey = "function";
                        eventNode.SelectedImageKey = "function";
                        if (handler != null)
                            handler.EventHandler = method.Name;
                    }
                    else
                    {
                        eventNode.ImageKey = "function_disabled";
                        eventNode.SelectedImageKey = "function_disabled";
                        if (handler != null)
                            handler.EventHandler = null;
                    }
                }
            }
        }

        /// <summary>
        /// Name is set to the element Id so that Nodes.Find and the rename logic can find the node
        /// by id. Elements with a data source are shown in blue.
        /// </summary>
        private TreeNode CreateTreeNode(FormElement element)
        {
            TreeNode node = new TreeNode(element.Text) { Tag = element, Name = element.Id };
            string imageKey = GetImageKey(element);
            node.ImageKey = imageKey;
            node.SelectedImageKey = imageKey;
            if (IsBinded(element))
                node.ForeColor = Color.Blue;
            InitEventHandlers(node, element.ScriptEventHandlers);
            return node;
        }

        /// <summary>
        /// Index 0 holds a blank 16x16 bitmap, so anything that falls back to the first image shows
        /// an empty icon. 32-bit depth keeps the alpha channel of the resource icons.
        /// </summary>
        private static ImageList CreateFormElementsImageList()
        {
            ImageList imageList = new ImageList
            {
                TransparentColor = Color.Transparent,
                ColorDepth = ColorDepth.Depth32Bit
            };
            imageList.Images.Add(new Bitmap(16, 16));
            imageList.Images.Add("form", Properties.Resources.Form);
            imageList.Images.Add("catalog", Properties.Resources.Catalog);
            imageList.Images.Add("document", Properties.Resources.Document);
            imageList.Images.Add("enumeration", Properties.Resources.Enumeration);
            imageList.Images.Add("button", Properties.Resources.Control_Button);
            imageList.Images.Add("editbox", Properties.Resources.Control_TextBox);
            imageList.Images.Add("checkbox", Properties.Resources.Control_CheckBox);
            imageList.Images.Add("label", Properties.Resources.Control_Label);
            imageList.Images.Add("groupbox", Properties.Resources.Control_GroupBox);
            imageList.Images.Add("gridtable", Properties.Resources.Control_GridTable);
            imageList.Images.Add("treegrid", Properties.Resources.Control_TreeView);
            imageList.Images.Add("combobox", Properties.Resources.Control_ComboBox);
            imageList.Images.Add("treeview", Properties.Resources.Control_TreeView);
            imageList.Images.Add("table", Properties.Resources.IL_ElementTable_11);
            imageList.Images.Add("head", Properties.Resources.IL_ElementHead_10);
            imageList.Images.Add("treegroups", Properties.Resources.IL_CatalogGroupingMain_38);
            imageList.Images.Add("contextmenu", Properties.Resources.Control_ContextMenu);
            imageList.Images.Add("menu", Properties.Resources.Control_Menu);
            imageList.Images.Add("datetimepicker", Properties.Resources.Control_DateTimePicker);
            imageList.Images.Add("tabcontrol", Properties.Resources.Control_TabControl);
            imageList.Images.Add("scrollbox", Properties.Resources.Control_ScrollBox);
            imageList.Images.Add("picturebox", Properties.Resources.picturecontrol);
            imageList.Images.Add("htmldocument", Properties.Resources.htmlcontrol);
            imageList.Images.Add("selectionbox", Properties.Resources.selectionbox);
            imageList.Images.Add("drawingbox", Properties.Resources.drawingBox);
            imageList.Images.Add("bool", Properties.Resources.Type_Bool);
            imageList.Images.Add("number", Properties.Resources.Type_Number);
            imageList.Images.Add("string", Properties.Resources.Type_String);
            imageList.Images.Add("datetime", Properties.Resources.Type_DateTime);
            imageList.Images.Add("function", Properties.Resources.function_normal);
            imageList.Images.Add("function_disabled", Properties.Resources.function_disabled);
            imageList.Images.Add("tablebox", Properties.Resources.tableBox);
            return imageList;
        }

        /// <summary>
        /// Right-clicking or dragging selects the node first. Only FormElement nodes start a drag,
        /// and the flag is set for as long as the blocking DoDragDrop call runs.
        /// </summary>
        private void treeViewFormElements_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = (TreeNode)e.Item;
            if (node == null)
                return;

            treeViewFormElements.SelectedNode = node;
            if (CanDrag(node))
            {
                _isDraggingFromTree = true;
                treeViewFormElements.DoDragDrop(e.Item, DragDropEffects.Copy | DragDropEffects.Move);
                _isDraggingFromTree = false;
            }
        }

        /// <summary>
        /// Only reordering within this tree is accepted, as decided by CanDrop. The marker is drawn
        /// under the target node, offset 20 pixels left of it, to show that the element will land
        /// below that node.
        /// </summary>
        private void treeViewFormElements_DragOver(object sender, DragEventArgs e)
        {
            TreeNode dropNode = treeViewFormElements.GetNodeAt(treeViewFormElements.PointToClient(new Point(e.X, e.Y)));
            TreeNode dragNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            if (dropNode == null || dragNode == null)
            {
                e.Effect = DragDropEffects.None;
                m_lblPos.Visible = false;
                return;
            }

            if (CanDrop(dragNode, dropNode))
            {
                e.Effect = DragDropEffects.Move;
                m_lblPos.Left = dropNode.Bounds.Left - 20;
                m_lblPos.Top = dropNode.Bounds.Bottom - 1;
                m_lblPos.Visible = true;
                return;
            }
            e.Effect = DragDropEffects.None;
            m_lblPos.Visible = false;
        }

        /// <summary>
        /// The drop is checked again before moving, because the cursor may sit on a different node
        /// than at the last DragOver.
        /// </summary>
        private void treeViewFormElements_DragDrop(object sender, DragEventArgs e)
        {
            TreeNode dropNode = treeViewFormElements.GetNodeAt(treeViewFormElements.PointToClient(new Point(e.X, e.Y)));
            TreeNode dragNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            if (dragNode != null && dropNode != null && e.Effect == DragDropEffects.Move && CanDrop(dragNode, dropNode))
            {
                treeViewFormElements.SuspendLayout();
                DoDrop(dragNode, dropNode);
                treeViewFormElements.ResumeLayout();
            }
            treeViewFormElements.Cursor = Cursors.Default;
            m_lblPos.Visible = false;
        }

        /// <summary>
        /// Intentionally empty: DragOver sets the effect on every mouse move.
        /// </summary>
        private void treeViewFormElements_DragEnter(object sender, DragEventArgs e)
        {
        }

        private void treeViewFormElements_DragLeave(object sender, EventArgs e)
        {
            treeViewFormElements.Cursor = Cursors.Default;
            m_lblPos.Visible = false;
        }

        /// <summary>
        /// Selecting the node under the pointer on any button press makes the context menu act on
        /// that node. A press on empty space clears the selection.
        /// </summary>
        private void treeViewFormElements_MouseDown(object sender, MouseEventArgs e)
        {
            TreeNode node = treeViewFormElements.GetNodeAt(e.X, e.Y);
            treeViewFormElements.SelectedNode = node;
        }

        /// <summary>
        /// Delete is handled whatever modifiers are held, and DeleteFromTree skips confirmation
        /// when Shift is down. F2 turns label editing on just for this edit, and AfterLabelEdit
        /// turns it off again.
        /// </summary>
        private void treeViewFormElements_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                DeleteFromTree();

            if (e.Modifiers == Keys.None)
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (treeViewFormElements.SelectedNode != null && treeViewFormElements.SelectedNode.Tag is FormMenu)
                        ShowMenuEditor(GetMenuNode((treeViewFormElements.SelectedNode.Tag as FormMenu).Id));
                }
                else if (e.KeyCode == Keys.F2 && treeViewFormElements.SelectedNode != null && treeViewFormElements.SelectedNode.Tag is FormElement)
                {
                    treeViewFormElements.LabelEdit = true;
                    treeViewFormElements.SelectedNode.BeginEdit();
                }
            }
            else
            {
                if (e.Modifiers == Keys.Alt && e.KeyCode == Keys.Return)
                {
                    toolStripMenuItemFormElementProperties.PerformClick();
                    return;
                }
                // Ctrl+C puts the selected element's or configuration node's Id on the clipboard
                // as plain text, replacing whatever was there.
                if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
                {
                    string id = null;
                    if (treeViewFormElements.SelectedNode != null)
                    {
                        if (treeViewFormElements.SelectedNode.Tag is FormElement)
                            id = ((FormElement)treeViewFormElements.SelectedNode.Tag).Id;
                        else if (treeViewFormElements.SelectedNode.Tag is ConfigurationNode)
                            id = ((ConfigurationNode)treeViewFormElements.SelectedNode.Tag).Id;
                    }
                    if (id != null)
                    {
                        ClipboardHelper.Clear();
                        ClipboardHelper.SetText(id);
                    }
                }
            }
        }

        /// <summary>
        /// Handles an inline rename. The undo action opens first, because changing an Id also
        /// affects the design element that shares it. The new name must pass the form's uniqueness
        /// check and then the Id property's input filter. A null label means the user cancelled the
        /// edit.
        /// </summary>
        private void treeViewFormElements_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            m_selectedDesign.Document.BeginUndoAction();
            bool changed = false;
            FormElement element = (FormElement)e.Node.Tag;
            string oldId = element.Id;
            if (e.Label != null && oldId != e.Label)
            {
                if (!((IUniqItemCollection)m_configurationForm.Elements).CanAddItem(e.Label))
                {
                    WindowManager.ShowErrorMessage(string.Format(Program.Language["CTF_DuplicateId"], e.Label), WindowManager.AdditionalInfoElementType.None);
                }
                else
                {
                    // The input filter and its error message key come from the PropertyAttribute
                    // on the element type's Id property. The regex test ignores case.
                    PropertyAttribute attribute = element.GetType().GetProperty("Id").GetCustomAttributes(typeof(PropertyAttribute), true)[0] as PropertyAttribute;
                    if (attribute != null && !Regex.IsMatch(e.Label, attribute.InputFilter, RegexOptions.IgnoreCase | RegexOptions.Singleline))
                    {
                        WindowManager.ShowErrorMessage(Program.Language[attribute.InputFilterMessage], WindowManager.AdditionalInfoElementType.None);
                    }
                    else
                    {
                        element.Id = e.Label;
                        if (element is FormMenu)
                        {
                            // Renaming a context menu also renames its PopupMenu, found under the
                            // old id, and copies the menu's events back to the FormMenu.
                            PopupMenu menu = GetMenuNode(oldId);
                            menu.IsConfigurationNode = false;
                            menu.Id = element.Id;
                            ((FormMenu)element).SetScriptEventHandlers = menu.MenuEvents;
                        }
                        changed = true;
                    }
                }
            }

            treeViewFormElements.LabelEdit = false;
            // The edit is always cancelled and the node text is taken from the element afterwards.
            // The tree therefore shows the model's text, whether or not the rename succeeded.
            e.CancelEdit = true;
            treeViewFormElements.SelectedNode.Text = element.Text;
            // A successful rename rebuilds the node and renames the event methods in the module
            // before the undo action closes. A failed rename rolls the document back to before
            // BeginUndoAction.
            if (changed)
            {
                UpdateAfterFormElementChange(element, oldId);
                m_selectedDesign.Document.EndUndoAction();
            }
            else
            {
                m_selectedDesign.Document.Rollback();
            }
            designEditorControl.Invalidate();
        }

        private void treeViewFormElements_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            EditFormElementTreeNode(e.Node);
        }

        /// <summary>
        /// An element node opens that element's property editor, and the form node opens the form's
        /// own editor.
        /// </summary>
        private void toolStripMenuItemFormElementProperties_Click(object sender, EventArgs e)
        {
            TreeNode node = treeViewFormElements.SelectedNode;
            if (node.Tag is FormElement)
            {
                FormElement element = (FormElement)node.Tag;
                ShowElementProperties(element);
                return;
            }
            if (node.Tag is ConfigurationElementForm)
                m_configurationForm.ShowPropertiesEditor();
        }

        /// <summary>
        /// Dispatches on the menu item's Name, so each case string must equal a Name set in
        /// InitializeComponent. The form is made the current module only while the add dialog runs.
        /// UpdateEvents then binds the new element's handlers to methods already in the module.
        /// </summary>
        private void toolStripMenuItemElements_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                Activate();
                ConfigurationModule.Current = m_configurationForm;
                switch ((sender as ToolStripMenuItem).Name)
                {
                    case "toolStripMenuItemAddButton":
                        AddFormButton();
                        break;
                    case "toolStripMenuItemAddLabel":
                        AddFormLabel();
                        break;
                    case "toolStripMenuItemAddGroupBox":
                        AddFormGroupBox();
                        break;
                    case "toolStripMenuItemAddComboBox":
                        AddFormComboBox();
                        break;
                    case "toolStripMenuItemDelete":
                        DeleteFromTree();
                        break;
                    case "toolStripMenuItemAddGridTable":
                        AddFormGrid(GridType.Table);
                        break;
                    case "toolStripMenuItemAddTreeView":
                        AddFormGrid(GridType.Tree);
                        break;
                    case "tsmiDataGridAdd":
                        AddFormDataGrid();
                        break;
                    case "tsmiAddContextMenu":
                        AddFormContextMenu();
                        break;
                    case "tsmiAddCheckBox":
                        AddFormCheckBox();
                        break;
                    case "tsmiAddDateTimePicker":
                        AddFormDateTimePicker();
                        break;
                    case "tsmiAddEditBox":
                        AddEditBox();
                        break;
                    case "tsmiAddCommandBar":
                        AddCommandBar();
                        break;
                    case "tsmiAddTabControl":
                        AddTabControl();
                        break;
                    case "tsmiAddScrollBox":
                        AddScrollBox();
                        break;
                    case "tsmiAddPictureBox":
                        AddPictureBox();
                        break;
                    case "tsmiAddHtmlDocument":
                        AddFormHtmlDoc();
                        break;
                    case "tsmiAddSelectionBox":
                        AddSelectionBox();
                        break;
                    case "tsmiAddDrawingBox":
                        AddDrawingBox();
                        break;
                    case "tsmiAddTableBox":
                        AddTableBox();
                        break;
                }
                UpdateEvents();
                ConfigurationModule.Current = null;
            }
        }

        /// <summary>
        /// Moves a top-level node and mirrors the move in Elements, placing the element right after
        /// the element of the node now above it, or first if that node is the form node. For
        /// example, tree [form,A,B,C] moving C to 1 gives [form,C,A,B], and Elements [A,B,C]
        /// becomes [A,B], then [C,A,B].
        /// </summary>
        private void MoveFormElementNodeToIndex(int index, TreeNode formElementNode)
        {
            FormElement element = formElementNode.Tag as FormElement;
            // Index 0 is reserved for the form node, and only element nodes of this tree may move.
            if (element == null || !treeViewFormElements.Nodes.Contains(formElementNode) || index < 1 || index >= treeViewFormElements.Nodes.Count)
                return;

            treeViewFormElements.Nodes.Remove(formElementNode);
            treeViewFormElements.Nodes.Insert(index, formElementNode);
            m_configurationForm.Elements.Remove(element);
            int elementIndex = 0;
            if (treeViewFormElements.Nodes[index - 1].Tag is FormElement)
                elementIndex = m_configurationForm.Elements.IndexOf((FormElement)treeViewFormElements.Nodes[index - 1].Tag) + 1;
            m_configurationForm.Elements.Insert(elementIndex, element);
        }

        /// <summary>
        /// Insertion sort by node text over the top-level nodes from index 1. Each node walks left
        /// past nodes it precedes and is moved to just after the first one it does not precede. For
        /// example, [form,B,A] gives [form,A,B]. The previous selection is restored afterwards.
        /// </summary>
        private void SortFormElementsAlphabetically(bool reverseOrder)
        {
            TreeNode selectedNode = treeViewFormElements.SelectedNode;
            Func<TreeNode, TreeNode, bool> precedes = reverseOrder
                ? new Func<TreeNode, TreeNode, bool>((n1, n2) => n1.Text.CompareTo(n2.Text) > 0)
                : new Func<TreeNode, TreeNode, bool>((n1, n2) => n1.Text.CompareTo(n2.Text) < 0);

            for (int i = 2; i < treeViewFormElements.Nodes.Count; i++)
            {
                int j = i - 1;
                while (j > 0 && precedes(treeViewFormElements.Nodes[i], treeViewFormElements.Nodes[j]))
                    j--;
                MoveFormElementNodeToIndex(j + 1, treeViewFormElements.Nodes[i]);
            }
            treeViewFormElements.SelectedNode = selectedNode;
        }

        /// <summary>
        /// Parent is set before the dialog so the property editor can check the element against
        /// this form. On OK the element is appended to Elements, the tree and the basket. On cancel
        /// Parent is cleared and nothing is added. Returns whether the element was added.
        /// </summary>
        private bool AddFormElement(FormElement newElement, string propertiesFormCaption)
        {
            newElement.Parent = m_configurationForm;
            if (WindowManager.EditElementProperties(m_configurationForm, newElement, "<" + propertiesFormCaption + ">"))
            {
                m_configurationForm.Elements.Add(newElement);
                treeViewFormElements.Nodes.AddSelected(CreateTreeNode(newElement), false);
                InitControlBasket();
                return true;
            }
            newElement.Parent = null;
            return false;
        }

        /// <summary>
        /// Each Add method creates the element with an empty id and then asks UniqueHelper for an
        /// id unused in this form. The dialog title is the localized type name in angle brackets.
        /// </summary>
        private void AddFormComboBox()
        {
            FormComboBox element = new FormComboBox("");
            element.Id = UniqueHelper.GetNewFormElementId(m_configurationForm, element);
            AddFormElement(element, Program.Language["T_ComboBox"]);
        }

        private void AddFormLabel()
        {
            // Caption-bearing elements get a text View whose value is their id, so they show a
            // visible caption as soon as they are placed.
            FormLabel element = new FormLabel("");
            element.Id = UniqueHelper.GetNewFormElementId(m_configurationForm, element);
            element.View = new Configurator.Configuration.View { Value = element.Id, Type = ViewType.Text };
            AddFormElement(element, Program.Language["T_Label"]);
        }

        private void AddFormDateTimePicker()
        {
            FormDateTimePicker element = new FormDateTimePicker("");
            element.Id = UniqueHelper.GetNewFormElementId(m_configurationForm, element);
            AddFormElement(element, Program.Language["T_DateTimePicker"]);
        }

        private void AddFormButton()
        {
            FormButton element = new FormButton("");
            element.Id = UniqueHelper.GetNewFormElementId(m_configurationForm, element);
            element.View = new Configurator.Configuration.View { Value = element.Id, Type = ViewType.Text };
            AddFormElement(element, Program.Language["T_Button"]);
        }

        private void AddFormHtmlDoc()
        {
            FormHTMLDocument element = new FormHTMLDocument("");
            element.Id = UniqueHelper.GetNewFormElementId(m_configurationForm, element);
            AddFormElement(element, Program.Language["T_HtmlDocument"]);
        }

        /// <summary>
        /// The caption follows the grid type. This window's menu calls the method with Table and
        /// Tree.
        /// </summary>
        private void AddFormGrid(GridType type)
        {
            string caption = null;
            FormGrid element = new FormGrid("", type);
            element.Id = UniqueHelper.GetNewFormElementId(m_configurationForm, element);
            if (element.GridType == GridType.Table)
                caption = Program.Language["T_Grid"];
            else if (element.GridType == GridType.Tree)
                caption = Program.Language["T_TreeGrid"];
            else if (element.GridType == GridType.Data)
                caption = Program.Language["T_DataGrid"];
            AddFormElement(element, caption);
        }

        private void AddFormDataGrid()
        {
            FormDataGrid element = new FormDataGrid("");
            element.Id = UniqueHelper.GetNewFormElementId(m_configurationForm, element);
            AddFormElement(element, Program.Language["T_DataGrid"]);
        }

        private void AddFormGroupBox()
        {
            FormGroupBox element = new FormGroupBox("");
            element.Id = UniqueHelper.GetNewFormElementId(m_configurationForm, element);
            element.View = new Configurator.Configuration.View { Value = element.Id, Type = ViewType.Text };
            AddFormElement(element, Program.Language["T_GroupBox"]);
        }

        private void AddEditBox()
        {
            FormEditBox element = new FormEditBox("");
            element.Id = UniqueHelper.GetNewFormElementId(m_configurationForm, element);
            AddFormElement(element, Program.Language["T_EditBox"]);
        }

        private void AddFormCheckBox()
        {
            FormCheckBox element = new FormCheckBox("");
            element.Id = UniqueHelper.GetNewFormElementId(m_configurationForm, element);
            element.View = new Configurator.Configuration.View { Value = element.Id, Type = ViewType.Text };
            AddFormElement(element, Program.Language["T_CheckBox"]);
        }

        /// <summary>
        /// A context menu is edited as a PopupMenu rather than as a form element. Its id comes from
        /// a throwaway FormMenu so it follows menu naming. On OK a FormMenu carrying the menu's
        /// events is linked to it and registered in both Elements and FormMenus.
        /// </summary>
        private void AddFormContextMenu()
        {
            PopupMenu menu = new PopupMenu();
            menu.Id = menu.MenuTree.Text = UniqueHelper.GetNewFormElementId(m_configurationForm, new FormMenu(""));
            if (WindowManager.EditElementProperties(m_configurationForm, menu, "<" + Program.Language["T_ContextMenu"] + ">", (FormMenu)null))
            {
                FormMenu formMenu = new FormMenu(menu.Id, menu.MenuEvents);
                menu.FormMenu = formMenu;
                m_configurationForm.Elements.Add(formMenu);
                m_configurationForm.FormMenus.Add(menu);
                treeViewFormElements.Nodes.AddSelected(CreateTreeNode(formMenu), false);
            }
        }

        /// <summary>
        /// Each command bar button gets a text View from its own id before the dialog opens. A
        /// successful add disables the menu item, keeping a single command bar per form.
        /// </summary>
        private void AddCommandBar()
        {
            FormCommandBar commandBar = FormCommandBar.Create("");
            commandBar.Id = UniqueHelper.GetNewFormElementId(m_configurationForm, commandBar);
            foreach (FormCommandBarButton button in commandBar.Elements)
                button.View = new Configurator.Configuration.View(ViewType.Text, button.Id);
            if (AddFormElement(commandBar, Program.Language["T_CommandBar"]))
                tsmiAddCommandBar.Enabled = false;
        }

        private void AddTabControl()
        {
            FormTabControl element = new FormTabControl("");
            element.Id = UniqueHelper.GetNewFormElementId(m_configurationForm, element);
            AddFormElement(element, Program.Language["T_TabControl"]);
        }

        private void AddScrollBox()
        {
            FormScrollBox element = new FormScrollBox("");
            element.Id = UniqueHelper.GetNewFormElementId(m_configurationForm, element);
            AddFormElement(element, Program.Language["T_ScrollBox"]);
        }

        private void AddPictureBox()
        {
            FormPictureBox element = new FormPictureBox("");
            element.Id = UniqueHelper.GetNewFormElementId(m_configurationForm, element);
            AddFormElement(element, Program.Language["T_PictureBox"]);
        }

        private void AddSelectionBox()
        {
            FormSelectionBox element = new FormSelectionBox("");
            element.Id = UniqueHelper.GetNewFormElementId(m_configurationForm, element);
            AddFormElement(element, Program.Language["T_SelectionBox"]);
        }

        private void AddDrawingBox()
        {
            FormDrawingBox element = new FormDrawingBox("");
            element.Id = UniqueHelper.GetNewFormElementId(m_configurationForm, element);
            AddFormElement(element, Program.Language["T_DrawingBox"]);
        }

        private void AddTableBox()
        {
            FormTableBox element = new FormTableBox("");
            element.Id = UniqueHelper.GetNewFormElementId(m_configurationForm, element);
            AddFormElement(element, Program.Language["T_TableBox"]);
        }

        /// <summary>
        /// Removes an element from the form, then from the tree, and refreshes the surface, basket
        /// and status line. Removing the command bar makes "add command bar" available again. A
        /// null argument does nothing.
        /// </summary>
        public void DeleteFormElement(FormElement element)
        {
            if (element != null)
            {
                m_configurationForm.RemoveFormElement(element);
                if (element is FormCommandBar)
                    tsmiAddCommandBar.Enabled = true;

                TreeNode node = treeViewFormElements.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Tag == element);
                if (node != null)
                    treeViewFormElements.Nodes.Remove(node);

                designEditorControl.Invalidate();
                InitControlBasket();
                UpdateInfoToolbar();
            }
        }

        /// <summary>
        /// Holding Shift skips every confirmation. If any design of this form places the element,
        /// their ids are posted to the message window, for example "Btn1" &lt;used in design&gt;
        /// "Main", "Small". A stronger question is then asked than for an unused element.
        /// </summary>
        private void DeleteFromTree()
        {
            bool noConfirmation = ModifierKeys == Keys.Shift;
            TreeNode node = treeViewFormElements.SelectedNode;
            if (node != null && node.Tag is FormElement)
            {
                FormElement elem = (FormElement)node.Tag;
                // Every child node of the configuration form is treated as a FormDesign, and each
                // design's document is searched for the element's id.
                List<FormDesign> usingDesigns = m_configurationForm.Nodes.Cast<FormDesign>()
                    .Where(n => n.Document.Find(elem.Id, null) != null)
                    .ToList();

                if (!noConfirmation && usingDesigns.Count > 0)
                {
                    string message = "\"" + elem.Id + "\" " + Program.Language["DEF_UsedInDesign"] + " ";
                    for (int i = 0; i < usingDesigns.Count; i++)
                    {
                        message = message + "\"" + usingDesigns[i].Id + "\"";
                        message += i < usingDesigns.Count - 1 ? ", " : ".";
                    }
                    MainForm.Current.AddMessage(InfoWindowForm.MessageType.Info, null, message);
                    if (!WindowManager.ShowConfirmationMessage(string.Format(Program.Language["DEF_QuestionDeleteUsedFormElement"], elem.Id), WindowManager.AdditionalInfoElementType.None))
                        return;
                }
                else if (!noConfirmation && !WindowManager.ShowConfirmationMessage(string.Format(Program.Language["DEF_QuestionDeleteFormElement"], elem.Id), WindowManager.AdditionalInfoElementType.None))
                {
                    return;
                }
                DeleteFormElement(elem);
            }
        }

        /// <summary>
        /// Only elements of this form are edited, and the form is made the current module for the
        /// dialog. Menus are edited through their PopupMenu with an item snapshot. Other elements
        /// are edited inside an undo action, plus a grid-column rollback for grids.
        /// </summary>
        private void ShowElementProperties(FormElement elem)
        {
            if (elem == null)
                return;
            if (!m_configurationForm.Elements.Contains(elem))
                return;

            ConfigurationModule.Current = m_configurationForm;
            string oldId = elem.Id;
            if (elem is FormMenu)
            {
                PopupMenu menu = GetMenuNode(elem.Id);
                menu.IsConfigurationNode = false;
                PopupMenuItemsRollback rollback = new PopupMenuItemsRollback(menu);
                if (WindowManager.EditElementProperties(m_configurationForm, menu, null, (FormMenu)elem))
                {
                    // On OK the FormMenu takes the menu's possibly changed id and its events, and
                    // the tree and module are brought in line with the old id.
                    elem.Id = menu.Id;
                    if (elem is FormMenu)
                        (elem as FormMenu).SetScriptEventHandlers = menu.MenuEvents;
                    UpdateAfterFormElementChange(elem, oldId);
                }
                else
                {
                    // On cancel the menu id is restored by hand before the items are rolled back.
                    menu.Id = oldId;
                    rollback.RollBack();
                }
            }
            else
            {
                m_selectedDesign.Document.BeginUndoAction();
                FormGridTableRollback gridRollback = null;
                if (elem is FormGrid)
                    gridRollback = new FormGridTableRollback(m_configurationForm, (FormGrid)elem);

                if (WindowManager.EditElementProperties(m_configurationForm, elem, null))
                {
                    UpdateAfterFormElementChange(elem, oldId);
                    m_selectedDesign.Document.EndUndoAction();
                }
                else
                {
                    // On cancel the grid columns are rolled back before the document. The grid's
                    // design element is then looked up again by id and reselected.
                    if (elem is FormGrid)
                        gridRollback.Rollback();
                    m_selectedDesign.Document.Rollback();
                    if (elem is FormGrid)
                    {
                        designEditorControl.ClearSelection();
                        DesignElement designElement = designEditorControl.Document.Find(elem.Id, null);
                        if (designElement != null)
                            designEditorControl.AddToSelection(designElement);
                    }
                }
            }
            designEditorControl.Invalidate();
            ConfigurationModule.Current = null;
        }

        /// <summary>
        /// Rebuilds the element's tree node and renames its module event methods from oldId, then
        /// refreshes the basket and re-links the events. It is used after renames and after
        /// property edits.
        /// </summary>
        private void UpdateAfterFormElementChange(FormElement elem, string oldId)
        {
            ApplyMenuChangeInTree(oldId, CreateTreeNode(elem));
            InitControlBasket();
            UpdateEvents();
        }

        /// <summary>
        /// An element node selects its design element, scrolling to it and activating its tab page,
        /// or selects its basket item if it is not placed. An event node opens that handler in the
        /// module tab under its parent's name. The form node clears the selection.
        /// </summary>
        private void EditFormElementTreeNode(TreeNode node)
        {
            if (node == null)
                return;

            if (node.Tag is FormElement)
            {
                FormElement element = (FormElement)node.Tag;
                DesignElement designElement = designEditorControl.Document.Find(element.Id, null);
                designEditorControl.ClearSelection();
                if (designElement != null)
                {
                    designEditorControl.AddToSelection(designElement);
                    designEditorControl.ScrollToDesignElement(designElement);
                    DesignTabPage tabPage = designElement.Parent as DesignTabPage;
                    if (tabPage != null)
                        designEditorControl.ActivateTab(tabPage.Id);
                }
                else
                {
                    ListViewItem[] items = listViewControlBasket.Items.Find(element.Id, false);
                    if (items.Length != 0)
                    {
                        listViewControlBasket.SelectedItems.Clear();
                        items[0].Selected = true;
                        listViewControlBasket.Select();
                    }
                }
                designEditorControl.Invalidate();
                return;
            }

            if (node.Tag is EventProcedureTemplate)
            {
                string elementName = node.Parent.Name;
                EventProcedureTemplate eventProc = (EventProcedureTemplate)node.Tag;
                if (tabControlDesignModule.SelectedTab != tabPageModule)
                    tabControlDesignModule.SelectedTab = tabPageModule;
                CodeEditor.BeginEditEventHandler(eventProc, elementName);
                return;
            }

            if (node.Tag is ConfigurationForm)
            {
                designEditorControl.ClearSelection();
                designEditorControl.Invalidate();
            }
        }

        private bool CanDrag(TreeNode dragTreeNode)
        {
            return dragTreeNode.Tag is FormElement;
        }

        /// <summary>
        /// Only a top-level element node of this tree may be dragged, which excludes event nodes.
        /// It may land on any top-level node, including the form node, which puts it first.
        /// </summary>
        private bool CanDrop(TreeNode dragTreeNode, TreeNode dropTreeNode)
        {
            if (!treeViewFormElements.Nodes.Contains(dragTreeNode))
                return false;
            if (!(dragTreeNode.Tag is FormElement))
                return false;
            if ((FormElement)dragTreeNode.Tag == null)
                return false;
            return dropTreeNode.Level == 0;
        }

        /// <summary>
        /// The element lands below the target. When moving up, the target index plus 1 is used.
        /// When moving down, removing the node shifts the target up by one, so the target index
        /// itself is right. For example, [form,A,B,C]: A onto C gives [form,B,C,A], and C onto A
        /// gives [form,A,C,B].
        /// </summary>
        private void DoDrop(TreeNode dragTreeNode, TreeNode dropTreeNode)
        {
            int index = dropTreeNode.Index;
            if (index < dragTreeNode.Index)
                index++;
            MoveFormElementNodeToIndex(index, dragTreeNode);
            treeViewFormElements.SelectedNode = dragTreeNode;
        }

        /// <summary>
        /// Despite its name, this works for any element. The old node is found through the shared
        /// Tag and replaced at the same index with its expansion kept. The module's event methods
        /// are then renamed from oldId, and the form is notified of the change.
        /// </summary>
        private void ApplyMenuChangeInTree(string oldId, TreeNode newNode)
        {
            TreeNode oldNode = treeViewFormElements.Nodes.Cast<TreeNode>().FirstOrDefault(node => node.Tag == newNode.Tag);
            int index = treeViewFormElements.Nodes.IndexOf(oldNode);
            treeViewFormElements.SuspendLayout();
            if (oldNode.IsExpanded)
                newNode.Expand();
            treeViewFormElements.Nodes.Remove(oldNode);
            treeViewFormElements.Nodes.Insert(index, newNode);
            treeViewFormElements.SelectedNode = newNode;
            treeViewFormElements.ResumeLayout();
            RenameEvents(newNode.Tag as FormElement, oldId);
            m_configurationForm.NotifyFormElementChanged();
        }

        /// <summary>
        /// Rebuilds the design buttons, keeping the last child, the panel header. Buttons are
        /// inserted at child index 0 and docked to the top. Docking runs from the last child to the
        /// first, so the header stays on top and the designs appear below it in Nodes order.
        /// </summary>
        public void InitDesigns()
        {
            if (m_configurationForm.Nodes.Count == 0)
                Close();

            while (panelDesignButtons.Controls.Count > 1)
                panelDesignButtons.Controls.RemoveAt(0);

            _sizes.Clear();
            // If the remembered design was removed, the first design becomes the selected one.
            if (!m_configurationForm.Nodes.Contains(m_selectedDesign) && m_configurationForm.Nodes.Count > 0)
                m_selectedDesign = (FormDesign)m_configurationForm.Nodes[0];

            foreach (FormDesign design in m_configurationForm.Nodes)
            {
                RadioButton button = CreateDesignButton(design);
                if (design == m_selectedDesign)
                {
                    // Checking the button here already raises item_CheckedChanged, which runs
                    // ChangeDesign for the selected design.
                    button.Checked = true;
                    button.FlatStyle = FlatStyle.Popup;
                }
                panelDesignButtons.Controls.Add(button);
                panelDesignButtons.Controls.SetChildIndex(button, 0);
            }
        }

        private void design_Changed(object sender, EventArgs e)
        {
            UpdateDesignRadioButton((FormDesign)sender);
        }

        /// <summary>
        /// Buttons are found by Tag. Name is updated as well, because
        /// toolStripMenuItemDeleteDesign_Click finds the first design's button by its Id.
        /// </summary>
        private void UpdateDesignRadioButton(FormDesign design)
        {
            Control button = panelDesignButtons.Controls.Cast<Control>().FirstOrDefault(control => control.Tag == design);
            if (button != null)
            {
                button.Name = design.Id;
                button.Text = GetDesignLabel(design);
            }
        }

        /// <summary>
        /// Each call adds a Changed subscription on the design, so the label follows renames. Radio
        /// buttons in the same panel uncheck each other, which gives the single-selection
        /// behaviour. The Tag links the button back to its design.
        /// </summary>
        private RadioButton CreateDesignButton(FormDesign design)
        {
            design.Changed += design_Changed;
            RadioButton button = new RadioButton
            {
                Name = design.Id,
                Text = GetDesignLabel(design),
                AutoEllipsis = true,
                Appearance = Appearance.Button,
                ImageAlign = ContentAlignment.TopLeft,
                TextImageRelation = TextImageRelation.ImageBeforeText,
                FlatStyle = FlatStyle.Flat,
                FlatAppearance = { BorderSize = 0 },
                Image = Properties.Resources.Design,
                Dock = DockStyle.Top,
                Tag = design
            };
            button.MouseEnter += item_MouseEnter;
            button.MouseLeave += item_MouseLeave;
            button.CheckedChanged += item_CheckedChanged;
            button.MouseDown += item_MouseDown;

            FormSize size = ConfigurationDocument.Current.GetSize(design.Size);
            // Each size maps to at most one design here; a later design of this form with the
            // same FormSize is not added to the map.
            if (!_sizes.ContainsKey(size))
            {
                _sizes.Add(size, design);
                size.Changed += size_Changed;
            }
            return button;
        }

        /// <summary>
        /// Designs refer to sizes by id string. When a mapped size changes, its current id is
        /// written back into the design's Size and the button label is refreshed.
        /// </summary>
        private void size_Changed(object sender, EventArgs e)
        {
            FormSize size = (FormSize)sender;
            if (_sizes.ContainsKey(size))
            {
                _sizes[size].Size = size.Id;
                UpdateDesignRadioButton(_sizes[size]);
            }
        }

        /// <summary>
        /// For example, design "Main" with size "Small" of 800 by 600 gives "Main - Small
        /// (800x600)". If the size id resolves to nothing, the label is just "Main - Small".
        /// </summary>
        private static string GetDesignLabel(FormDesign design)
        {
            FormSize size = ConfigurationDocument.Current.GetSize(design.Size);
            return design.Id + " - " + design.Size + (size != null ? " (" + size.Width + "x" + size.Height + ")" : "");
        }

        /// <summary>
        /// This fires for both the newly checked button and the one the group unchecks. Only the
        /// checked one switches the surface to its design and brings the design tab forward.
        /// </summary>
        private void item_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = sender as RadioButton;
            if (!button.Checked)
            {
                button.FlatStyle = FlatStyle.Flat;
                button.BackColor = SystemColors.Control;
                return;
            }
            button.BackColor = m_selectedDesignColor;
            button.FlatStyle = FlatStyle.Popup;
            ChangeDesign((FormDesign)button.Tag);
            if (tabControlDesignModule.SelectedIndex != 0)
                tabControlDesignModule.SelectedIndex = 0;
        }

        /// <summary>
        /// Sets the static current design. The two document subscriptions are moved from the old
        /// design to the new one, and the surface is given the new document. The basket is rebuilt,
        /// because "not yet placed" is judged per design.
        /// </summary>
        private void ChangeDesign(FormDesign design)
        {
            FormDesign.CurrentFormDesign = design;
            m_selectedDesign.Document.ElementsChanged -= Document_ElementsChanged;
            m_selectedDesign.Document.PropertyChanged -= Document_PropertyChanged;
            m_selectedDesign = design;
            m_selectedDesign.Document.ElementsChanged += Document_ElementsChanged;
            m_selectedDesign.Document.PropertyChanged += Document_PropertyChanged;
            designEditorControl.Document = m_selectedDesign.Document;
            designEditorControl.ClearSelection();
            string info = m_selectedDesign.ToString();
            SetStatusInfoText(info);
            InitControlBasket();
        }

        /// <summary>
        /// Placing or removing design elements changes which form elements are unplaced, so the
        /// basket is rebuilt.
        /// </summary>
        private void Document_ElementsChanged(object sender, ContainerElementsChangedEventArgs e)
        {
            InitControlBasket();
        }

        private void item_MouseLeave(object sender, EventArgs e)
        {
            RadioButton button = sender as RadioButton;
            if (!button.Checked)
                button.FlatStyle = FlatStyle.Flat;
        }

        private void item_MouseEnter(object sender, EventArgs e)
        {
            (sender as RadioButton).FlatStyle = FlatStyle.Popup;
        }

        /// <summary>
        /// A right-click records the button, enables the per-design commands and marks the button
        /// green until the menu closes. A left-click on the already selected design raises no
        /// CheckedChanged, so it only brings the design tab forward.
        /// </summary>
        private void item_MouseDown(object sender, MouseEventArgs e)
        {
            RadioButton button = sender as RadioButton;
            if (e.Button == MouseButtons.Right)
            {
                m_clickedDesignButton = button;
                toolStripMenuItemDeleteDesign.Enabled = true;
                toolStripMenuItemDesignProperties.Enabled = true;
                button.ForeColor = Color.Green;
                contextMenuStripDesigns.Show(MousePosition);
            }
            if (e.Button == MouseButtons.Left && (FormDesign)button.Tag == SelectedDesign)
                tabControlDesignModule.SelectedIndex = 0;
        }

        /// <summary>
        /// A right-click on the panel outside any button leaves only "Add design" usable.
        /// </summary>
        private void panelDesignButtons_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                toolStripMenuItemDeleteDesign.Enabled = false;
                toolStripMenuItemDesignProperties.Enabled = false;
                contextMenuStripDesigns.Show(MousePosition);
            }
        }

        /// <summary>
        /// The new design gets a button and a node in the main configuration tree, but it is not
        /// selected.
        /// </summary>
        private void toolStripMenuItemAddDesign_Click(object sender, EventArgs e)
        {
            FormDesign design = AddFormDesign();
            if (design != null)
            {
                RadioButton button = CreateDesignButton(design);
                panelDesignButtons.Controls.Add(button);
                panelDesignButtons.Controls.SetChildIndex(button, 0);
                m_configurationForm.TreeNode.Nodes.Add(design.TreeNode);
            }
        }

        /// <summary>
        /// The OkPressing check keeps the dialog open while the design name clashes. If refreshing
        /// after OK throws ArgumentException, the message is shown and the dialog opens again. The
        /// loop ends on success or on Cancel.
        /// </summary>
        private void toolStripMenuItemDesignProperties_Click(object sender, EventArgs e)
        {
            if (m_clickedDesignButton == null)
                return;

            FormDesign design = (FormDesign)m_clickedDesignButton.Tag;
            PropertiesForm propertiesForm = new PropertiesForm();
            propertiesForm.Source = design;
            propertiesForm.OkPressing += (snd, args) =>
            {
                if (!design.IsUnique())
                {
                    WindowManager.ShowInformationMessage(Program.Language["DEF_DuplicateDesignName"], WindowManager.AdditionalInfoElementType.None);
                    args.Cancel = true;
                }
            };

            while (propertiesForm.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    designEditorControl.Invalidate();
                    InitFormElements();
                    break;
                }
                catch (ArgumentException ex)
                {
                    WindowManager.ShowErrorMessage(ex.Message, WindowManager.AdditionalInfoElementType.None);
                }
            }
        }

        /// <summary>
        /// Removes the design from the configuration tree and the form, drops its size mapping and
        /// its button. The window closes when no design remains. If the deleted design was
        /// selected, the first remaining design's button, found by Name, is checked, which switches
        /// the surface to it.
        /// </summary>
        private void toolStripMenuItemDeleteDesign_Click(object sender, EventArgs e)
        {
            bool noConfirmation = ModifierKeys == Keys.Shift;
            if (m_clickedDesignButton == null)
                return;

            if (noConfirmation || WindowManager.ShowConfirmationMessage(Program.Language["DEF_QuestionDeleteDesign"], WindowManager.AdditionalInfoElementType.None))
            {
                FormDesign design = (FormDesign)m_clickedDesignButton.Tag;
                design.TreeNode.Remove();
                design.Remove();

                // This finds the size entry that maps to the deleted design, and stops
                // listening for changes to it.
                FormSize size = _sizes.Where(s => s.Value == design).Select(s => s.Key).FirstOrDefault();
                if (size != null)
                {
                    _sizes.Remove(size);
                    size.Changed -= size_Changed;
                }
                panelDesignButtons.Controls.Remove(m_clickedDesignButton);

                if (m_configurationForm.Nodes.Count == 0)
                {
                    Close();
                    return;
                }
                if (m_selectedDesign == design)
                {
                    RadioButton firstButton = (RadioButton)panelDesignButtons.Controls[((FormDesign)m_configurationForm.Nodes[0]).Id];
                    if (firstButton != null)
                        firstButton.Checked = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds both element views from the form's Elements.
        /// </summary>
        public void InitFormElements()
        {
            InitElementsTree(m_configurationForm);
            InitControlBasket();
        }

        /// <summary>
        /// The basket lists visual elements of the form that the selected design does not yet
        /// place. Item Name is the Id so that Items.Find can locate them, and bound elements are
        /// blue.
        /// </summary>
        private void InitControlBasket()
        {
            listViewControlBasket.Items.Clear();
            foreach (FormElement element in m_configurationForm.Elements)
            {
                if (element.Visual && m_selectedDesign.Document.Find(element.Id, null) == null)
                {
                    ListViewItem item = new ListViewItem(element.Id)
                    {
                        Tag = element,
                        Name = element.Id,
                        ImageKey = GetImageKey(element)
                    };
                    if (IsBinded(element))
                        item.ForeColor = Color.Blue;
                    listViewControlBasket.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// The first matching type wins. Grids pick their key by GridType: Tree gives "treegrid",
        /// Box gives "tablebox", and anything else gives "gridtable". Unmapped types return null.
        /// </summary>
        private string GetImageKey(FormElement element)
        {
            string imageKey = null;
            if (element is FormButton)
                imageKey = "button";
            else if (element is FormEditBox)
                imageKey = "editbox";
            else if (element is FormLabel)
                imageKey = "label";
            else if (element is FormCheckBox)
                imageKey = "checkbox";
            else if (element is FormComboBox)
                imageKey = "combobox";
            else if (element is FormDateTimePicker)
                imageKey = "datetimepicker";
            else if (element is FormMenu)
                imageKey = "contextmenu";
            else if (element is FormCommandBar)
                imageKey = "menu";
            else if (element is FormGrid)
            {
                if (((FormGrid)element).GridType == GridType.Tree)
                    imageKey = "treegrid";
                else if (((FormGrid)element).GridType == GridType.Box)
                    imageKey = "tablebox";
                else
                    imageKey = "gridtable";
            }
            else if (element is FormGroupBox)
                imageKey = "groupbox";
            else if (element is FormTabControl)
                imageKey = "tabcontrol";
            else if (element is FormScrollBox)
                imageKey = "scrollbox";
            else if (element is FormPictureBox)
                imageKey = "picturebox";
            else if (element is FormHTMLDocument)
                imageKey = "htmldocument";
            else if (element is FormSelectionBox)
                imageKey = "selectionbox";
            else if (element is FormDrawingBox)
                imageKey = "drawingbox";
            return imageKey;
        }

        /// <summary>
        /// Returns the form's PopupMenu with the given id, or null if none matches.
        /// </summary>
        private PopupMenu GetMenuNode(string id)
        {
            foreach (PopupMenu menu in m_configurationForm.FormMenus)
            {
                if (menu.Id == id)
                    return menu;
            }
            return null;
        }

        /// <summary>
        /// Reverses the saving in FormClosed. The first distance is measured from the top, and the
        /// other two from the bottom of each container. Values are clamped at 0 and then limited by
        /// the panel minimums.
        /// </summary>
        private void SetSplitters()
        {
            splitContainer1.SuspendLayout();
            splitContainer2.SuspendLayout();
            splitContainer3.SuspendLayout();
            splitContainer1.SplitterDistance = Math.Max(0, Settings.Current.DesignerMSplitter1);
            splitContainer2.SplitterDistance = Math.Max(0, splitContainer2.Height - Settings.Current.DesignerMSplitter2);
            splitContainer3.SplitterDistance = Math.Max(0, splitContainer3.Height - Settings.Current.DesignerMSplitter3);
            splitContainer3.ResumeLayout(false);
            splitContainer2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
        }

        private bool MenuEditorVisible(TreeNode node)
        {
            if (node == null)
                return false;
            return node.Tag is FormMenu;
        }

        /// <summary>
        /// Selects the node under the pointer before the menu shows. The menu editor appears only
        /// for menus, with no node the item commands are disabled, the form node cannot be deleted,
        /// and on event nodes the menu does not open at all.
        /// </summary>
        private void contextMenuStripElements_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            treeViewFormElements.SelectedNode = treeViewFormElements.GetNodeAt(treeViewFormElements.PointToClient(MousePosition));
            tsmiMenuEditor.Visible = MenuEditorVisible(treeViewFormElements.SelectedNode);
            if (treeViewFormElements.SelectedNode == null)
            {
                toolStripMenuItemFormElementProperties.Enabled = false;
                toolStripMenuItemDelete.Enabled = false;
                return;
            }
            toolStripMenuItemFormElementProperties.Enabled = true;
            toolStripMenuItemDelete.Enabled = !(treeViewFormElements.SelectedNode.Tag is ConfigurationForm);
            if (treeViewFormElements.SelectedNode.Tag is EventProcedureTemplate)
                e.Cancel = true;
        }

        /// <summary>
        /// Writes each element's tree position into Order, starting at 1 after the form node, so
        /// the next InitElementsTree rebuilds the same order. Then the module text is saved to its
        /// file.
        /// </summary>
        public void SaveAll()
        {
            for (int i = 1; i < treeViewFormElements.Nodes.Count; i++)
                (treeViewFormElements.Nodes[i].Tag as FormElement).Order = i;
            m_moduleEdit.SaveFile(ConfigurationDocument.Current.ModulesFolder + "\\" + m_configurationForm.Module);
        }

        /// <summary>
        /// Gives the new design the first size from the document's list that no design of this form
        /// already uses. For example, sizes S, M, L with S and L taken give M. If all sizes are
        /// taken, the default is kept. The design is added to the form only when the dialog ends
        /// with OK.
        /// </summary>
        private FormDesign AddFormDesign()
        {
            ConfigurationForm form = m_configurationForm;
            FormDesign design = new FormDesign();
            design.ConfigurationForm = form;

            IEnumerable<string> formSizes = form.Nodes.OfType<FormDesign>().Select(d => d.Size);
            FormSize freeSize = ConfigurationDocument.Current.GetSizes().Where(s => !formSizes.Contains(s.Id)).FirstOrDefault();
            if (freeSize != null)
                design.Size = freeSize.Id;
            design.Id = form.GetNewItemId(design);

            PropertiesForm propertiesForm = new PropertiesForm { Source = design, Tag = form };
            propertiesForm.OkPressing += (sender, e) =>
            {
                // The id is read from the dialog's edited properties rather than from the design,
                // so the clash check sees the name the user typed.
                if (!form.CanAddItem((string)e.Properties.GetPropertyValue("Id")))
                {
                    WindowManager.ShowInformationMessage(Program.Language["DEF_DuplicateDesignName"], WindowManager.AdditionalInfoElementType.None);
                    e.Cancel = true;
                }
            };

            if (propertiesForm.ShowDialog() == DialogResult.OK)
            {
                form.Nodes.Add(design);
                return design;
            }
            return null;
        }

        /// <summary>
        /// An element counts as bound when it is IBindable with a non-empty DataSource.
        /// </summary>
        private bool IsBinded(FormElement elem)
        {
            return elem is IBindable && !string.IsNullOrEmpty(((IBindable)elem).DataSource);
        }

        /// <summary>
        /// Edits a design element selected on the surface. A DesignBaseTable's CommonProperty is
        /// its FormGrid, whose columns are snapshotted. On OK, visibility is rechecked and the
        /// tree, basket and events are refreshed inside the undo action. On cancel, the document is
        /// rolled back first, then the columns, and the table is reselected by id.
        /// </summary>
        private void ShowDesignElementProperties(DesignElement element)
        {
            ConfigurationModule.Current = m_configurationForm;
            string oldId = element.Id;
            FormGridTableRollback gridRollback = null;
            if (element is DesignBaseTable)
                gridRollback = new FormGridTableRollback(m_configurationForm, (FormGrid)element.CommonProperty);

            m_selectedDesign.Document.BeginUndoAction();
            if (WindowManager.EditElementProperties(m_configurationForm, element, null))
            {
                designEditorControl.CheckAllControlsVisibility();
                UpdateAfterFormElementChange((FormElement)element.CommonProperty, oldId);
                designEditorControl.Invalidate();
                m_selectedDesign.Document.EndUndoAction();
            }
            else
            {
                m_selectedDesign.Document.Rollback();
                if (element is DesignBaseTable)
                {
                    gridRollback.Rollback();
                    designEditorControl.ClearSelection();
                    designEditorControl.AddToSelection(designEditorControl.Document.Find(element.Id, null));
                }
            }
            ConfigurationModule.Current = null;
        }

        /// <summary>
        /// True when neither flag is set, meaning the drag started outside this window's tree and
        /// basket: in another editor window or any other drag source.
        /// </summary>
        private bool ItemDraggedFromOtherFormBasket()
        {
            return !_isDraggingFromTree && !_isDraggingFromBasket;
        }

        private void SetStatusInfoText(string text)
        {
            if (MdiParent != null)
                ((MainForm)MdiParent).SetStatusInfoText(text);
        }

        /// <summary>
        /// The editor's line and column are zero-based, so line index 4 and column 2 with nothing
        /// selected show "Ln: 5  Col: 3  Sel: 0".
        /// </summary>
        private void SetStatusCursorPositionText()
        {
            if (MdiParent != null)
            {
                ((MainForm)MdiParent).SetStatusCursorPositionText(
                    "Ln: " + (m_moduleEdit.Line + 1) +
                    "  Col: " + (m_moduleEdit.Column + 1) +
                    "  Sel: " + m_moduleEdit.SelectionLength);
            }
        }

        private void ClearStatusCursorPositionText()
        {
            if (MdiParent != null)
                ((MainForm)MdiParent).SetStatusCursorPositionText("");
        }

        /// <summary>
        /// Rewrites the module's event method headers after a rename. TextModified and the
        /// structure update are detached while headers change, so the edits are not reported
        /// piecemeal, and are attached again at the end.
        /// </summary>
        internal void RenameEvents(FormElement element, string oldId)
        {
            m_moduleEdit.TextModified -= m_ModuleEdit_TextModified;
            m_moduleEdit.ModuleStructure.Updated -= ModuleStructure_Updated;
            for (int i = 0; i < m_moduleEdit.FunctionDefinitions.Length; i++)
            {
                L9MethodDefinition method = m_moduleEdit.FunctionDefinitions[i];
                foreach (ScriptEventHandler handler in element.ScriptEventHandlers)
                {
                    // Because && binds tighter than ||, the stored handler name is matched only
                    // for menus. Any element matches a method named after its old id and either
                    // the Russian or the English event name.
                    if (element is FormMenu && method.Name == handler.EventHandler
                        || method.Name == oldId + "_" + handler.EventType.RussianName
                        || method.Name == oldId + "_" + handler.EventType.EnglishName)
                    {
                        // The handler is renamed to newId_EventName, and the header range is
                        // replaced by the template header for the new id. Any text after the last
                        // ')' in the old header is kept.
                        handler.EventHandler = element.Id + "_" + handler.EventType.Name;
                        m_moduleEdit.SelectionStart = method.RelativeLocation.BeginPosition;
                        m_moduleEdit.SelectionEnd = method.RelativeLocation.BeginPosition + method.HeaderLength;
                        string newHeader = handler.EventType.ToString(element.Id);
                        string oldHeader = m_moduleEdit.Selection.Range.Text;
                        int closingBracket = oldHeader.LastIndexOf(')');
                        if (closingBracket < oldHeader.Length - 1)
                            newHeader += oldHeader.Substring(closingBracket + 1, oldHeader.Length - 1 - closingBracket);
                        m_moduleEdit.Selection.Range.Text = newHeader;
                    }
                }
            }
            m_moduleEdit.ModuleStructure.Updated += ModuleStructure_Updated;
            m_moduleEdit.TextModified += m_ModuleEdit_TextModified;
        }

        /// <summary>
        /// Each reparse of the module re-links event icons and handler names.
        /// </summary>
        private void ModuleStructure_Updated(object sender, EventArgs e)
        {
            UpdateEvents();
        }

        /// <summary>
        /// Cut copies first and then deletes, inside the same call.
        /// </summary>
        private void CutToClipBoard()
        {
            CopyToClipBoard();
            designEditorControl.DeleteSelectedElements();
            UpdateInfoToolbar();
        }

        /// <summary>
        /// Depth-first search by id through container elements. The first match is returned, or
        /// null if none.
        /// </summary>
        private DesignElement FindDesignElement(List<DesignElement> elements, string id)
        {
            foreach (DesignElement element in elements)
            {
                if (element.Id == id)
                    return element;
                if (element is IElementContainer)
                {
                    DesignElement found = FindDesignElement(((IElementContainer)element).Elements.ToList(), id);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Pastes the ClipBoardData format within one undo action. A pasted id already placed in
        /// this design gets a fresh id for both copies and becomes a new form element. Otherwise
        /// the form element is added only if the form lacks that id, and the design element links
        /// to the form's element with that id.
        /// </summary>
        private void PasteFromClipBoard()
        {
            IDataObject dataObject = ClipboardHelper.GetDataObject();
            if (dataObject == null || !dataObject.GetDataPresent("ClipBoardData"))
                return;
            ClipBoardData data = (ClipBoardData)dataObject.GetData("ClipBoardData");

            designEditorControl.Document.BeginUndoAction();
            designEditorControl.ClearSelection();
            foreach (FormElement item in data.FormElements)
            {
                DesignElement existing = designEditorControl.Document.Find(item.Id, null);
                FormElement formElement = item;
                DesignElement newDesignElement = data.DesignElements.Find(de => de.Id == item.Id);
                bool elementExists = m_configurationForm.Elements.Any(fe => fe.Id == item.Id);
                DesignElement owner = null;
                // Elements copied from inside a tab control or scroll box carry an owner id. They
                // are added into that owner's control instead of at the top level.
                if (data.Owners.ContainsKey(newDesignElement.Id))
                    owner = FindDesignElement(data.DesignElements, data.Owners[newDesignElement.Id]);

                if (existing != null)
                {
                    newDesignElement.Id = formElement.Id = m_configurationForm.Elements.GetNewItemId(formElement as IUniqName);
                    m_configurationForm.Elements.Add(formElement);
                    treeViewFormElements.Nodes.Add(CreateTreeNode(formElement));
                    newDesignElement.CommonProperty = formElement;
                }
                else
                {
                    if (!elementExists)
                    {
                        m_configurationForm.Elements.Add(formElement);
                        treeViewFormElements.Nodes.Add(CreateTreeNode(formElement));
                    }
                    newDesignElement.CommonProperty = m_configurationForm.Elements.FirstOrDefault(fe => fe.Id == newDesignElement.Id);
                }

                if (newDesignElement is DesignBaseTable)
                {
                    // Grid columns are relinked by id to the columns of the pasted grid element,
                    // and reparented to the grid.
                    foreach (DesignElement column in ((DesignBaseTable)newDesignElement).Elements)
                    {
                        column.CommonProperty = (formElement as FormGrid).Elements.Find(column.Id);
                        column.Parent = newDesignElement as IElementContainer;
                    }
                }

                // A coordinate beyond the design's width or height is reset to 0, so pasting into
                // a smaller design keeps the element reachable.
                if (newDesignElement.X > m_selectedDesign.Document.Width)
                    newDesignElement.X = 0;
                if (newDesignElement.Y > m_selectedDesign.Document.Height)
                    newDesignElement.Y = 0;

                if (owner != null)
                {
                    designEditorControl.AddDesignElement(newDesignElement, designEditorControl.GetControl(owner.Id));
                }
                else
                {
                    // Only top-level pasted elements are selected, and owned children follow their
                    // container.
                    designEditorControl.AddDesignElement(newDesignElement, null);
                    designEditorControl.AddToSelection(newDesignElement);
                }
                InitControlBasket();
            }
            designEditorControl.Document.EndUndoAction();
            designEditorControl.Invalidate();
            UpdateInfoToolbar();
        }

        /// <summary>
        /// Copies each selected design element and its form element. It then collects the children
        /// of selected tab controls and scroll boxes, with their owner ids, and copies their form
        /// elements too. The data goes on the clipboard under the "ClipBoardData" format name that
        /// paste checks for.
        /// </summary>
        private void CopyToClipBoard()
        {
            if (designEditorControl.SelectedElements.Length == 0)
                return;

            DataFormats.Format format = DataFormats.GetFormat("ClipBoardData");
            List<FormElement> formElements = new List<FormElement>();
            List<DesignElement> designElements = new List<DesignElement>();
            foreach (DesignElement item in designEditorControl.SelectedElements)
            {
                designElements.Add(item.CopyTo());
                if (m_configurationForm.Elements.Any(fe => fe.Id == item.Id))
                {
                    FormElement copy = m_configurationForm.Elements.FirstOrDefault(fe => fe.Id == item.Id).CopyTo();
                    formElements.Add(copy);
                }
            }

            // count is fixed before the loop, so only the originally selected elements are
            // scanned. Children appended by GetChildren are not visited by this loop.
            int count = designElements.Count;
            Dictionary<string, string> owners = new Dictionary<string, string>();
            for (int i = 0; i < count; i++)
            {
                DesignElement designElement = designElements[i];
                if (designElement is DesignTabs || designElement is DesignScrollBox)
                {
                    Control control = designEditorControl.GetControl(designElement.Id);
                    if (control != null)
                    {
                        foreach (Control child in control.Controls)
                            designEditorControl.GetChildren(designElements, child, owners);
                    }
                }
            }

            foreach (DesignElement el in designElements)
            {
                if (!formElements.Any(sfe => sfe.Id == el.Id) && m_configurationForm.Elements.Any(fe => fe.Id == el.Id))
                {
                    FormElement copy = m_configurationForm.Elements.FirstOrDefault(fe => fe.Id == el.Id).CopyTo();
                    formElements.Add(copy);
                }
            }

            ClipBoardData data = new ClipBoardData(designElements.ToArray(), formElements.ToArray(), owners);
            ClipboardHelper.CopyDataToClipboard(new DataObject(format.Name, data));
        }

        /// <summary>
        /// Paste needs the custom format on the clipboard, and delete, copy and cut need a
        /// selection on the surface.
        /// </summary>
        private void InitClipBoardContextMenu()
        {
            if (!ClipboardHelper.GetDataObject().GetDataPresent("ClipBoardData"))
                toolStripMenuItemPaste.Enabled = false;
            else
                toolStripMenuItemPaste.Enabled = true;

            if (designEditorControl.SelectedElements.Length == 0)
            {
                toolStripMenuItemDeleteControl.Enabled = false;
                toolStripMenuItemCopy.Enabled = false;
                toolStripMenuItemCut.Enabled = false;
                return;
            }
            toolStripMenuItemDeleteControl.Enabled = true;
            toolStripMenuItemCopy.Enabled = true;
            toolStripMenuItemCut.Enabled = true;
        }

        private void InitLayoutMenuItems()
        {
            tsmiBringToFront.Enabled = tsmiSendToBack.Enabled = designEditorControl.SelectedElements.Length != 0;
        }

        /// <summary>
        /// On the module tab, copy needs a focused editor with a selection. On the design tab it
        /// needs a selection that contains no tab control. CanCut follows the same rules.
        /// </summary>
        public bool CanCopy
        {
            get
            {
                if (tabControlDesignModule.SelectedTab == tabPageModule)
                    return m_moduleEdit.Focused && m_moduleEdit.SelectionLength > 0;
                if (designEditorControl.SelectedElements.Length != 0)
                    return !designEditorControl.SelectedElements.Any(de => de is DesignTabs);
                return false;
            }
        }

        /// <summary>
        /// The module tab pastes plain text, and the design tab pastes only the custom format.
        /// </summary>
        public bool CanPaste
        {
            get
            {
                if (tabControlDesignModule.SelectedTab == tabPageModule)
                    return m_moduleEdit.Focused && ClipboardHelper.ContainsText();
                return ClipboardHelper.ContainsData("ClipBoardData");
            }
        }

        public bool CanCut
        {
            get
            {
                if (tabControlDesignModule.SelectedTab == tabPageModule)
                    return m_moduleEdit.Focused && m_moduleEdit.SelectionLength > 0;
                if (designEditorControl.SelectedElements.Length != 0)
                    return !designEditorControl.SelectedElements.Any(de => de is DesignTabs);
                return false;
            }
        }

        public event EventHandler CanCopyChanged;

        protected virtual void OnCanCopyChanged()
        {
            EventHandler handler = CanCopyChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler CanPasteChanged;

        protected virtual void OnCanPasteChanged()
        {
            EventHandler handler = CanPasteChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler CanCutChanged;

        protected virtual void OnCanCutChanged()
        {
            EventHandler handler = CanCutChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// An ExternalException from the clipboard, for example while another process holds it, is
        /// logged together with the clipboard's current owner and reported in the message window.
        /// </summary>
        public void Copy()
        {
            try
            {
                if (tabControlDesignModule.SelectedTab == tabPageModule)
                    m_moduleEdit.Copy();
                else
                    CopyToClipBoard();
            }
            catch (System.Runtime.InteropServices.ExternalException ex)
            {
                Log.LogError(Log.Level.Error, "Buffer operation failed", ex);
                ClipboardHelper.LogCurrentBufferOwner();
                MainForm.Current.AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["DEF_CopyFailed"]);
            }
        }

        public void Cut()
        {
            if (tabControlDesignModule.SelectedTab == tabPageModule)
            {
                m_moduleEdit.Cut();
                return;
            }
            CutToClipBoard();
        }

        public void Paste()
        {
            if (tabControlDesignModule.SelectedTab == tabPageModule)
            {
                m_moduleEdit.Paste();
                return;
            }
            PasteFromClipBoard();
        }

        public event EventHandler CanUndoChanged;

        public event EventHandler CanRedoChanged;

        protected virtual void OnCanUndoChanged(EventArgs e)
        {
            EventHandler handler = CanUndoChanged;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnCanRedoChanged(EventArgs e)
        {
            EventHandler handler = CanRedoChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Each property answers for the editor on the selected tab. CanRedo compares tab names,
        /// which is equivalent to comparing pages.
        /// </summary>
        public bool CanUndo
        {
            get
            {
                if (tabControlDesignModule.SelectedTab == tabPageModule)
                    return m_moduleEdit.CanUndo;
                return designEditorControl.Document.CanUndo;
            }
        }

        public bool CanRedo
        {
            get
            {
                if (tabControlDesignModule.SelectedTab.Name == "tabPageModule")
                    return m_moduleEdit.CanRedo;
                return designEditorControl.Document.CanRedo;
            }
        }

        /// <summary>
        /// After a design undo, the commands that report affected elements give the new selection.
        /// Duplicates are removed, so the user sees exactly what changed.
        /// </summary>
        public void Undo()
        {
            designEditorControl.StopDesignElementsMooving();
            if (tabControlDesignModule.SelectedTab == tabPageModule)
            {
                m_moduleEdit.Undo();
                return;
            }

            List<DesignElement> affected = designEditorControl.Document.Undo()
                .Where(command => command is IDesignElementsCommand)
                .Cast<IDesignElementsCommand>()
                .SelectMany(command => command.GetAffectedElements())
                .Distinct()
                .ToList();
            designEditorControl.ClearSelection();
            foreach (DesignElement element in affected)
                designEditorControl.AddToSelection(element);
        }

        public void Redo()
        {
            designEditorControl.StopDesignElementsMooving();
            if (tabControlDesignModule.SelectedTab == tabPageModule)
            {
                m_moduleEdit.Redo();
                return;
            }

            List<DesignElement> affected = designEditorControl.Document.Redo()
                .Where(command => command is IDesignElementsCommand)
                .Cast<IDesignElementsCommand>()
                .SelectMany(command => command.GetAffectedElements())
                .Distinct()
                .ToList();
            designEditorControl.ClearSelection();
            foreach (DesignElement element in affected)
                designEditorControl.AddToSelection(element);
        }

        /// <summary>
        /// The editor wrappers are created on first use and reused afterwards.
        /// </summary>
        private ScintillaCodeEditor CodeEditor
        {
            get
            {
                if (codeEditor == null)
                    codeEditor = new ScintillaCodeEditor(m_moduleEdit, this);
                return codeEditor;
            }
        }

        private Configurator.UI.Utils.Editors.DesignEditor DesignEditor
        {
            get
            {
                if (_designEditor == null)
                    _designEditor = new Configurator.UI.Utils.Editors.DesignEditor(designEditorControl);
                return _designEditor;
            }
        }

        /// <summary>
        /// On the module tab, the code editor is returned only when the focused leaf control is the
        /// module editor or nothing is active. Otherwise the result is null. On the design tab the
        /// design editor is returned.
        /// </summary>
        public IEditor GetActiveEditor()
        {
            if (tabControlDesignModule.SelectedTab == tabPageModule)
            {
                if (GetActiveControl() == m_moduleEdit || ActiveControl == null)
                    return CodeEditor;
            }
            if (tabControlDesignModule.SelectedTab == tabPageDesign)
                return DesignEditor;
            return null;
        }

        /// <summary>
        /// Descends through nested container controls, such as split containers, to the focused
        /// leaf control.
        /// </summary>
        private Control GetActiveControl()
        {
            Control control = ActiveControl;
            while (control is ContainerControl)
                control = ((ContainerControl)control).ActiveControl;
            return control;
        }

        public IEnumerable<IEditor> GetAllEditors()
        {
            return new IEditor[] { CodeEditor, DesignEditor };
        }

        public IEnumerable<IEditor> GetVisibleEditors()
        {
            IEditor editor;
            if (tabControlDesignModule.SelectedTab != tabPageModule)
                editor = DesignEditor;
            else
                editor = CodeEditor;
            return new IEditor[] { editor };
        }

        private void OnActiveEditorChanged()
        {
            EventHandler handler = ActiveEditorChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler ActiveEditorChanged;

        /// <summary>
        /// Context help is chosen in order. The basket and design list headers come first, then the
        /// nearest selected tree node, or ancestor node, whose Tag supplies a help command. The
        /// editor's own topic is the fallback.
        /// </summary>
        public HelpCommand GetCommand()
        {
            if (windowHeader3.Activated)
                return HelpCommand.CreateTopicCommand("ControlBasket");
            if (windowHeader1.Activated)
                return HelpCommand.CreateTopicCommand("FormDesignList");

            Control control = ActiveControl;
            while (control is ContainerControl)
                control = ((ContainerControl)control).ActiveControl;

            if (control == treeViewFormElements)
            {
                HelpCommand command = null;
                for (TreeNode node = treeViewFormElements.SelectedNode; node != null; node = node.Parent)
                {
                    if (node.Tag is ISupportsContextHelp)
                    {
                        if ((command = ((ISupportsContextHelp)node.Tag).GetCommand()) != null)
                            break;
                    }
                }
                if (command != null)
                    return command;
            }
            return HelpCommand.CreateTopicCommand("DialogEditor");
        }

        /// <summary>
        /// A selection made in the tree selects the matching design element.
        /// _suppressAutoSelectFormElement is set meanwhile so the basket's selection change does
        /// not select the tree again. The sync is skipped when the selection came from the surface.
        /// </summary>
        private void treeViewFormElements_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!_suppressAutoSelectDesignElement)
            {
                _suppressAutoSelectFormElement = true;
                SelectDesignElement(e.Node);
                _suppressAutoSelectFormElement = false;
            }
        }

        /// <summary>
        /// Clears both selections, then selects a placed element on the surface, scrolling to it
        /// and revealing it in its tab page or scroll box. An unplaced element is selected in the
        /// basket. For event nodes the method recurses to the parent node, and the form node
        /// selects nothing.
        /// </summary>
        private void SelectDesignElement(TreeNode node)
        {
            designEditorControl.ClearSelection();
            listViewControlBasket.SelectedItems.Clear();
            if (node != null)
            {
                if (node.Tag is FormElement)
                {
                    FormElement element = (FormElement)node.Tag;
                    DesignElement designElement = designEditorControl.Document.Find(element.Id, null);
                    if (designElement != null)
                    {
                        designEditorControl.AddToSelection(designElement);
                        designEditorControl.ScrollToDesignElement(designElement);
                        DesignTabPage tabPage = designElement.Parent as DesignTabPage;
                        if (tabPage != null)
                            designEditorControl.ActivateTab(tabPage.Id);
                        DesignScrollBox scrollBox = designElement.Parent as DesignScrollBox;
                        if (scrollBox != null)
                            scrollBox.ScrollToControl(designElement);
                    }
                    else
                    {
                        ListViewItem[] items = listViewControlBasket.Items.Find(element.Id, false);
                        if (items.Length != 0)
                        {
                            _suppressAutoSelectFormElement = true;
                            items[0].Selected = true;
                            _suppressAutoSelectFormElement = false;
                        }
                    }
                }
                else if (!(node.Tag is ConfigurationForm))
                {
                    SelectDesignElement(node.Parent);
                }
            }
            designEditorControl.Invalidate();
            UpdateInfoToolbar();
        }

        /// <summary>
        /// Selecting a basket item selects its tree node. That selection runs SelectDesignElement,
        /// which clears and reselects the same basket item under _suppressAutoSelectFormElement, so
        /// this handler does not run again in a loop.
        /// </summary>
        private void listViewControlBasket_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_suppressAutoSelectFormElement)
            {
                treeViewFormElements.SelectedNode = null;
                if (listViewControlBasket.SelectedItems.Count > 0)
                    SelectFormElement(listViewControlBasket.SelectedItems[0].Name);
            }
        }

        /// <summary>
        /// When a surface selection ends, the tree follows: one element selects its node, and zero
        /// or several leave the tree unselected. The guard stops AfterSelect from selecting the
        /// surface again.
        /// </summary>
        private void designEditorControl_SelectionEnded(object sender, EventArgs e)
        {
            _suppressAutoSelectDesignElement = true;
            treeViewFormElements.SelectedNode = null;
            if (designEditorControl.SelectedElements.Length == 1)
                SelectFormElement(designEditorControl.SelectedElements[0].Id);
            else
                UpdateInfoToolbar();
            _suppressAutoSelectDesignElement = false;
        }

        /// <summary>
        /// Only top-level nodes are searched, and they are matched by Name, which is the element
        /// Id.
        /// </summary>
        private void SelectFormElement(string id)
        {
            treeViewFormElements.SelectedNode = null;
            TreeNode[] nodes = treeViewFormElements.Nodes.Find(id, false);
            if (nodes.Length != 0)
                treeViewFormElements.SelectedNode = nodes[0];
            UpdateInfoToolbar();
        }

        /// <summary>
        /// For a single selected element the status reads like "(Button) Btn1  80x23". With any
        /// other selection count it is empty.
        /// </summary>
        private void UpdateInfoToolbar()
        {
            string info = "";
            if (designEditorControl.SelectedElements.Length == 1)
            {
                DesignElement element = designEditorControl.SelectedElements[0];
                info = info + "(" + element.TypeName + ") " + element.Id + "  " + element.Width + "x" + element.Height;
            }
            SetStatusInfoText(info);
        }

        protected internal override void UpdateStatusInfo()
        {
            UpdateInfoToolbar();
        }

        /// <summary>
        /// Entering or leaving the code editor changes the result of GetActiveEditor, so the host
        /// is told.
        /// </summary>
        private void m_ModuleEdit_FocusChanged(object sender, EventArgs e)
        {
            OnActiveEditorChanged();
        }

        /// <summary>
        /// The tree is owner-drawn, so every node is painted by the helper using the shared image
        /// list.
        /// </summary>
        private void treeViewFormElements_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            TreeViewHelper.DrawTreeNode((TreeView)sender, e, m_elementsImageList);
        }

        /// <summary>
        /// Returns text only while the tree panel's header is active. An element node gives its own
        /// text, and an event node gives its parent element's text.
        /// </summary>
        public string SelectedTreeItemText()
        {
            string text = null;
            if (windowHeader2.Activated && treeViewFormElements.SelectedNode != null)
            {
                if (treeViewFormElements.SelectedNode.Tag is FormElement)
                    text = treeViewFormElements.SelectedNode.Text;
                else if (treeViewFormElements.SelectedNode.Tag is EventProcedureTemplate && treeViewFormElements.SelectedNode.Parent != null)
                    text = treeViewFormElements.SelectedNode.Parent.Text;
            }
            return text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires the controls. Menu item Names here must match the switch in
        /// toolStripMenuItemElements_Click. The surface starts with an empty 300 by 300
        /// DesignDocument, which the constructor replaces with the selected design's document.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DesignDocument designDocument = new DesignDocument();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DesignEditorForm));
            splitContainer1 = new SplitContainer();
            splitContainer2 = new SplitContainer();
            panelDesignButtons = new PanelEx();
            windowHeader1 = new WindowHeader();
            panelTree = new PanelEx();
            treeViewFormElements = new TreeViewEx();
            contextMenuStripElements = new ContextMenuStrip(components);
            toolStripMenuItemAdd = new ToolStripMenuItem();
            tsmiAddEditBox = new ToolStripMenuItem();
            toolStripMenuItemAddButton = new ToolStripMenuItem();
            toolStripMenuItemAddLabel = new ToolStripMenuItem();
            tsmiAddCheckBox = new ToolStripMenuItem();
            toolStripMenuItemAddComboBox = new ToolStripMenuItem();
            tsmiAddDateTimePicker = new ToolStripMenuItem();
            toolStripMenuItemAddGroupBox = new ToolStripMenuItem();
            toolStripMenuItemAddTreeView = new ToolStripMenuItem();
            toolStripMenuItemAddGridTable = new ToolStripMenuItem();
            tsmiDataGridAdd = new ToolStripMenuItem();
            tsmiAddContextMenu = new ToolStripMenuItem();
            tsmiAddCommandBar = new ToolStripMenuItem();
            tsmiAddTabControl = new ToolStripMenuItem();
            tsmiAddScrollBox = new ToolStripMenuItem();
            tsmiAddPictureBox = new ToolStripMenuItem();
            tsmiAddSelectionBox = new ToolStripMenuItem();
            tsmiAddDrawingBox = new ToolStripMenuItem();
            tsmiAddHtmlDocument = new ToolStripMenuItem();
            tsmiAddTableBox = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            toolStripMenuItemSortInAlphabeticalOrder = new ToolStripMenuItem();
            toolStripMenuItemSortInReverseAlphabeticalOrder = new ToolStripMenuItem();
            toolStripSeparator5 = new ToolStripSeparator();
            tsmiMenuEditor = new ToolStripMenuItem();
            toolStripMenuItemFormElementProperties = new ToolStripMenuItem();
            toolStripMenuItemDelete = new ToolStripMenuItem();
            windowHeader2 = new WindowHeader();
            splitContainer3 = new SplitContainer();
            panelEditor = new PanelEx();
            designEditorControl = new DesignEditorControl();
            contextMenuStripDesignEditorControl = new ContextMenuStrip(components);
            tsmiBringToFront = new ToolStripMenuItem();
            tsmiSendToBack = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            toolStripMenuItemCut = new ToolStripMenuItem();
            toolStripMenuItemCopy = new ToolStripMenuItem();
            toolStripMenuItemPaste = new ToolStripMenuItem();
            toolStripMenuItemDeleteControl = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            toolStripMenuItemProperties = new ToolStripMenuItem();
            panelBasket = new PanelEx();
            listViewControlBasket = new ListView();
            windowHeader3 = new WindowHeader();
            tabControlDesignModule = new TabControl();
            tabPageDesign = new TabPage();
            tabPageModule = new TabPage();
            contextMenuStripDesigns = new ContextMenuStrip(components);
            toolStripMenuItemAddDesign = new ToolStripMenuItem();
            toolStripSeparator4 = new ToolStripSeparator();
            toolStripMenuItemDesignProperties = new ToolStripMenuItem();
            toolStripMenuItemDeleteDesign = new ToolStripMenuItem();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            panelDesignButtons.SuspendLayout();
            panelTree.SuspendLayout();
            contextMenuStripElements.SuspendLayout();
            splitContainer3.Panel1.SuspendLayout();
            splitContainer3.Panel2.SuspendLayout();
            splitContainer3.SuspendLayout();
            panelEditor.SuspendLayout();
            contextMenuStripDesignEditorControl.SuspendLayout();
            panelBasket.SuspendLayout();
            tabControlDesignModule.SuspendLayout();
            contextMenuStripDesigns.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.FixedPanel = FixedPanel.Panel1;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.Controls.Add(splitContainer2);
            splitContainer1.Panel2.Controls.Add(splitContainer3);
            splitContainer1.Panel2.Controls.Add(tabControlDesignModule);
            splitContainer1.Size = new Size(734, 612);
            splitContainer1.SplitterDistance = 200;
            splitContainer1.SplitterWidth = 5;
            splitContainer1.TabIndex = 4;
            // 
            // splitContainer2
            // 
            splitContainer2.Dock = DockStyle.Fill;
            splitContainer2.FixedPanel = FixedPanel.Panel2;
            splitContainer2.Location = new Point(0, 0);
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Orientation = Orientation.Horizontal;
            splitContainer2.Panel1.Controls.Add(panelDesignButtons);
            splitContainer2.Panel2.Controls.Add(panelTree);
            splitContainer2.Size = new Size(200, 612);
            splitContainer2.SplitterDistance = 154;
            splitContainer2.SplitterWidth = 5;
            splitContainer2.TabIndex = 0;
            // 
            // panelDesignButtons
            // 
            panelDesignButtons.AutoScroll = true;
            panelDesignButtons.BorderColor = SystemColors.ControlDark;
            panelDesignButtons.BorderStyle = BorderStyle.FixedSingle;
            panelDesignButtons.Controls.Add(windowHeader1);
            panelDesignButtons.Dock = DockStyle.Fill;
            panelDesignButtons.Location = new Point(0, 0);
            panelDesignButtons.Name = "panelDesignButtons";
            panelDesignButtons.Size = new Size(200, 154);
            panelDesignButtons.TabIndex = 1;
            panelDesignButtons.MouseDown += panelDesignButtons_MouseDown;
            // 
            // windowHeader1
            // 
            windowHeader1.Activated = false;
            windowHeader1.ButtonClose = false;
            windowHeader1.Dock = DockStyle.Top;
            windowHeader1.Location = new Point(0, 0);
            windowHeader1.Name = "windowHeader1";
            windowHeader1.Size = new Size(198, 16);
            windowHeader1.TabIndex = 3;
            // 
            // panelTree
            // 
            panelTree.BorderColor = SystemColors.ControlDark;
            panelTree.BorderStyle = BorderStyle.FixedSingle;
            panelTree.Controls.Add(treeViewFormElements);
            panelTree.Controls.Add(windowHeader2);
            panelTree.Dock = DockStyle.Fill;
            panelTree.Location = new Point(0, 0);
            panelTree.Name = "panelTree";
            panelTree.Size = new Size(200, 453);
            panelTree.TabIndex = 0;
            // 
            // treeViewFormElements
            // 
            treeViewFormElements.AllowDrop = true;
            treeViewFormElements.BorderStyle = BorderStyle.None;
            treeViewFormElements.ContextMenuStrip = contextMenuStripElements;
            treeViewFormElements.Dock = DockStyle.Fill;
            treeViewFormElements.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            treeViewFormElements.HideSelection = false;
            treeViewFormElements.Indent = 19;
            treeViewFormElements.ItemHeight = 17;
            treeViewFormElements.Location = new Point(0, 16);
            treeViewFormElements.Name = "treeViewFormElements";
            treeViewFormElements.Size = new Size(198, 435);
            treeViewFormElements.TabIndex = 6;
            treeViewFormElements.ToggleNodeOnDoubleClick = false;
            treeViewFormElements.AfterLabelEdit += treeViewFormElements_AfterLabelEdit;
            treeViewFormElements.DrawNode += treeViewFormElements_DrawNode;
            treeViewFormElements.ItemDrag += treeViewFormElements_ItemDrag;
            treeViewFormElements.AfterSelect += treeViewFormElements_AfterSelect;
            treeViewFormElements.NodeMouseDoubleClick += treeViewFormElements_NodeMouseDoubleClick;
            treeViewFormElements.DragDrop += treeViewFormElements_DragDrop;
            treeViewFormElements.DragEnter += treeViewFormElements_DragEnter;
            treeViewFormElements.DragOver += treeViewFormElements_DragOver;
            treeViewFormElements.DragLeave += treeViewFormElements_DragLeave;
            treeViewFormElements.KeyDown += treeViewFormElements_KeyDown;
            treeViewFormElements.MouseDown += treeViewFormElements_MouseDown;
            // 
            // contextMenuStripElements
            // 
            contextMenuStripElements.Items.AddRange(new ToolStripItem[]
            {
                toolStripMenuItemAdd,
                toolStripSeparator1,
                toolStripMenuItemSortInAlphabeticalOrder,
                toolStripMenuItemSortInReverseAlphabeticalOrder,
                toolStripSeparator5,
                tsmiMenuEditor,
                toolStripMenuItemFormElementProperties,
                toolStripMenuItemDelete
            });
            contextMenuStripElements.Name = "contextMenuStripAddFormElement";
            contextMenuStripElements.Size = new Size(242, 170);
            contextMenuStripElements.Opening += contextMenuStripElements_Opening;
            // 
            // toolStripMenuItemAdd
            // 
            toolStripMenuItemAdd.DropDownItems.AddRange(new ToolStripItem[]
            {
                tsmiAddEditBox,
                toolStripMenuItemAddButton,
                toolStripMenuItemAddLabel,
                tsmiAddCheckBox,
                toolStripMenuItemAddComboBox,
                tsmiAddDateTimePicker,
                toolStripMenuItemAddGroupBox,
                toolStripMenuItemAddTreeView,
                toolStripMenuItemAddGridTable,
                tsmiDataGridAdd,
                tsmiAddContextMenu,
                tsmiAddCommandBar,
                tsmiAddTabControl,
                tsmiAddScrollBox,
                tsmiAddPictureBox,
                tsmiAddSelectionBox,
                tsmiAddDrawingBox,
                tsmiAddHtmlDocument,
                tsmiAddTableBox
            });
            toolStripMenuItemAdd.Name = "toolStripMenuItemAdd";
            toolStripMenuItemAdd.Size = new Size(241, 22);
            toolStripMenuItemAdd.Text = "Add form element";
            // 
            // tsmiAddEditBox
            // 
            tsmiAddEditBox.Name = "tsmiAddEditBox";
            tsmiAddEditBox.Size = new Size(166, 22);
            tsmiAddEditBox.Text = "edit box";
            tsmiAddEditBox.Click += toolStripMenuItemElements_Click;
            // 
            // toolStripMenuItemAddButton
            // 
            toolStripMenuItemAddButton.ImageTransparentColor = Color.Transparent;
            toolStripMenuItemAddButton.Name = "toolStripMenuItemAddButton";
            toolStripMenuItemAddButton.Size = new Size(166, 22);
            toolStripMenuItemAddButton.Text = "button";
            toolStripMenuItemAddButton.Click += toolStripMenuItemElements_Click;
            // 
            // toolStripMenuItemAddLabel
            // 
            toolStripMenuItemAddLabel.ImageTransparentColor = Color.Transparent;
            toolStripMenuItemAddLabel.Name = "toolStripMenuItemAddLabel";
            toolStripMenuItemAddLabel.Size = new Size(166, 22);
            toolStripMenuItemAddLabel.Text = "label";
            toolStripMenuItemAddLabel.Click += toolStripMenuItemElements_Click;
            // 
            // tsmiAddCheckBox
            // 
            tsmiAddCheckBox.Name = "tsmiAddCheckBox";
            tsmiAddCheckBox.Size = new Size(166, 22);
            tsmiAddCheckBox.Text = "Check box";
            tsmiAddCheckBox.Click += toolStripMenuItemElements_Click;
            // 
            // toolStripMenuItemAddComboBox
            // 
            toolStripMenuItemAddComboBox.Name = "toolStripMenuItemAddComboBox";
            toolStripMenuItemAddComboBox.Size = new Size(166, 22);
            toolStripMenuItemAddComboBox.Text = "Combo box";
            toolStripMenuItemAddComboBox.Click += toolStripMenuItemElements_Click;
            // 
            // tsmiAddDateTimePicker
            // 
            tsmiAddDateTimePicker.Name = "tsmiAddDateTimePicker";
            tsmiAddDateTimePicker.Size = new Size(166, 22);
            tsmiAddDateTimePicker.Text = "Date time picker";
            tsmiAddDateTimePicker.Click += toolStripMenuItemElements_Click;
            // 
            // toolStripMenuItemAddGroupBox
            // 
            toolStripMenuItemAddGroupBox.Name = "toolStripMenuItemAddGroupBox";
            toolStripMenuItemAddGroupBox.Size = new Size(166, 22);
            toolStripMenuItemAddGroupBox.Text = "Group box";
            toolStripMenuItemAddGroupBox.Click += toolStripMenuItemElements_Click;
            // 
            // toolStripMenuItemAddTreeView
            // 
            toolStripMenuItemAddTreeView.Name = "toolStripMenuItemAddTreeView";
            toolStripMenuItemAddTreeView.Size = new Size(166, 22);
            toolStripMenuItemAddTreeView.Text = "Tree";
            toolStripMenuItemAddTreeView.Click += toolStripMenuItemElements_Click;
            // 
            // toolStripMenuItemAddGridTable
            // 
            toolStripMenuItemAddGridTable.Name = "toolStripMenuItemAddGridTable";
            toolStripMenuItemAddGridTable.Size = new Size(166, 22);
            toolStripMenuItemAddGridTable.Text = "Table";
            toolStripMenuItemAddGridTable.Click += toolStripMenuItemElements_Click;
            // 
            // tsmiDataGridAdd
            // 
            tsmiDataGridAdd.Name = "tsmiDataGridAdd";
            tsmiDataGridAdd.Size = new Size(166, 22);
            tsmiDataGridAdd.Text = "Data grid";
            tsmiDataGridAdd.Click += toolStripMenuItemElements_Click;
            // 
            // tsmiAddContextMenu
            // 
            tsmiAddContextMenu.Name = "tsmiAddContextMenu";
            tsmiAddContextMenu.Size = new Size(166, 22);
            tsmiAddContextMenu.Text = "Menu";
            tsmiAddContextMenu.Click += toolStripMenuItemElements_Click;
            // 
            // tsmiAddCommandBar
            // 
            tsmiAddCommandBar.Name = "tsmiAddCommandBar";
            tsmiAddCommandBar.Size = new Size(166, 22);
            tsmiAddCommandBar.Text = "Form menu";
            tsmiAddCommandBar.Click += toolStripMenuItemElements_Click;
            // 
            // tsmiAddTabControl
            // 
            tsmiAddTabControl.Name = "tsmiAddTabControl";
            tsmiAddTabControl.Size = new Size(166, 22);
            tsmiAddTabControl.Text = "Tab control";
            tsmiAddTabControl.Click += toolStripMenuItemElements_Click;
            // 
            // tsmiAddScrollBox
            // 
            tsmiAddScrollBox.Name = "tsmiAddScrollBox";
            tsmiAddScrollBox.Size = new Size(166, 22);
            tsmiAddScrollBox.Text = "Scroll Box";
            tsmiAddScrollBox.Click += toolStripMenuItemElements_Click;
            // 
            // tsmiAddPictureBox
            // 
            tsmiAddPictureBox.Name = "tsmiAddPictureBox";
            tsmiAddPictureBox.Size = new Size(166, 22);
            tsmiAddPictureBox.Text = "Picture box";
            tsmiAddPictureBox.Click += toolStripMenuItemElements_Click;
            // 
            // tsmiAddSelectionBox
            // 
            tsmiAddSelectionBox.Name = "tsmiAddSelectionBox";
            tsmiAddSelectionBox.Size = new Size(166, 22);
            tsmiAddSelectionBox.Text = "Selection box";
            tsmiAddSelectionBox.Click += toolStripMenuItemElements_Click;
            // 
            // tsmiAddDrawingBox
            // 
            tsmiAddDrawingBox.Name = "tsmiAddDrawingBox";
            tsmiAddDrawingBox.Size = new Size(166, 22);
            tsmiAddDrawingBox.Text = "Drawing box";
            tsmiAddDrawingBox.Click += toolStripMenuItemElements_Click;
            // 
            // tsmiAddHtmlDocument
            // 
            tsmiAddHtmlDocument.Name = "tsmiAddHtmlDocument";
            tsmiAddHtmlDocument.Size = new Size(166, 22);
            tsmiAddHtmlDocument.Text = "HTML Document";
            tsmiAddHtmlDocument.Click += toolStripMenuItemElements_Click;
            // 
            // tsmiAddTableBox
            // 
            tsmiAddTableBox.Name = "tsmiAddTableBox";
            tsmiAddTableBox.Size = new Size(166, 22);
            tsmiAddTableBox.Text = "Table Box";
            tsmiAddTableBox.Click += toolStripMenuItemElements_Click;
            tsmiAddTableBox.Visible = true;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(238, 6);
            // 
            // toolStripMenuItemSortInAlphabeticalOrder
            // 
            toolStripMenuItemSortInAlphabeticalOrder.Image = Properties.Resources.SortA_Z;
            toolStripMenuItemSortInAlphabeticalOrder.Name = "toolStripMenuItemSortInAlphabeticalOrder";
            toolStripMenuItemSortInAlphabeticalOrder.Size = new Size(241, 22);
            toolStripMenuItemSortInAlphabeticalOrder.Text = "SortInAlphabeticalOrder";
            toolStripMenuItemSortInAlphabeticalOrder.Click += toolStripMenuItemSortInAlphabeticalOrder_Click;
            // 
            // toolStripMenuItemSortInReverseAlphabeticalOrder
            // 
            toolStripMenuItemSortInReverseAlphabeticalOrder.Image = Properties.Resources.SortZ_A;
            toolStripMenuItemSortInReverseAlphabeticalOrder.Name = "toolStripMenuItemSortInReverseAlphabeticalOrder";
            toolStripMenuItemSortInReverseAlphabeticalOrder.Size = new Size(241, 22);
            toolStripMenuItemSortInReverseAlphabeticalOrder.Text = "SortInReverseAlphabeticalOrder";
            toolStripMenuItemSortInReverseAlphabeticalOrder.Click += toolStripMenuItemSortInReverseAlphabeticalOrder_Click;
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new Size(238, 6);
            // 
            // tsmiMenuEditor
            // 
            tsmiMenuEditor.Name = "tsmiMenuEditor";
            tsmiMenuEditor.ShortcutKeyDisplayString = "Enter";
            tsmiMenuEditor.Size = new Size(241, 22);
            tsmiMenuEditor.Text = "MenuEditor";
            tsmiMenuEditor.Click += tsmiMenuEditor_Click;
            // 
            // toolStripMenuItemFormElementProperties
            // 
            toolStripMenuItemFormElementProperties.ImageTransparentColor = Color.Magenta;
            toolStripMenuItemFormElementProperties.Name = "toolStripMenuItemFormElementProperties";
            toolStripMenuItemFormElementProperties.ShortcutKeyDisplayString = "Alt + Enter";
            toolStripMenuItemFormElementProperties.Size = new Size(241, 22);
            toolStripMenuItemFormElementProperties.Text = "Properties";
            toolStripMenuItemFormElementProperties.Click += toolStripMenuItemFormElementProperties_Click;
            // 
            // toolStripMenuItemDelete
            // 
            toolStripMenuItemDelete.Image = Properties.Resources.MainToolbar_del;
            toolStripMenuItemDelete.ImageTransparentColor = Color.Magenta;
            toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
            toolStripMenuItemDelete.ShortcutKeyDisplayString = "Delete";
            toolStripMenuItemDelete.Size = new Size(241, 22);
            toolStripMenuItemDelete.Text = "Delete";
            toolStripMenuItemDelete.Click += toolStripMenuItemElements_Click;
            // 
            // windowHeader2
            // 
            windowHeader2.Activated = false;
            windowHeader2.ButtonClose = false;
            windowHeader2.Dock = DockStyle.Top;
            windowHeader2.Location = new Point(0, 0);
            windowHeader2.Name = "windowHeader2";
            windowHeader2.Size = new Size(198, 16);
            windowHeader2.TabIndex = 5;
            // 
            // splitContainer3
            // 
            splitContainer3.Dock = DockStyle.Fill;
            splitContainer3.FixedPanel = FixedPanel.Panel2;
            splitContainer3.Location = new Point(0, 0);
            splitContainer3.Name = "splitContainer3";
            splitContainer3.Orientation = Orientation.Horizontal;
            splitContainer3.Panel1.Controls.Add(panelEditor);
            splitContainer3.Panel2.Controls.Add(panelBasket);
            splitContainer3.Size = new Size(529, 589);
            splitContainer3.SplitterDistance = 354;
            splitContainer3.SplitterWidth = 5;
            splitContainer3.TabIndex = 7;
            // 
            // panelEditor
            // 
            panelEditor.AutoScroll = true;
            panelEditor.AutoScrollMargin = new Size(50, 50);
            panelEditor.BackColor = Color.White;
            panelEditor.BorderColor = SystemColors.ControlDark;
            panelEditor.BorderStyle = BorderStyle.FixedSingle;
            panelEditor.Controls.Add(designEditorControl);
            panelEditor.Dock = DockStyle.Fill;
            panelEditor.Location = new Point(0, 0);
            panelEditor.Name = "panelEditor";
            panelEditor.Size = new Size(529, 354);
            panelEditor.TabIndex = 2;
            // 
            // designEditorControl
            // 
            designEditorControl.AutoScroll = true;
            designEditorControl.AutoScrollMargin = new Size(50, 50);
            designEditorControl.ContextMenuStrip = contextMenuStripDesignEditorControl;
            designEditorControl.Dictionary = null;
            designEditorControl.Dock = DockStyle.Fill;
            designDocument.Height = 300;
            designDocument.Width = 300;
            designEditorControl.Document = designDocument;
            designEditorControl.Location = new Point(0, 0);
            designEditorControl.Name = "designEditorControl";
            designEditorControl.Size = new Size(527, 352);
            designEditorControl.TabIndex = 0;
            designEditorControl.DesignElementDoubleClick += designEditorControl_DesignElementDoubleClick;
            designEditorControl.TrackOver += designEditorControl_TrackOver;
            designEditorControl.TrackEnded += designEditorControl_TrackEnded;
            designEditorControl.SelectionEnded += designEditorControl_SelectionEnded;
            designEditorControl.DragDrop += designEditorControl_DragDrop;
            designEditorControl.DragEnter += designEditorControl_DragEnter;
            designEditorControl.DragOver += designEditorControl_DragOver;
            designEditorControl.PreviewKeyDown += designEditorControl_PreviewKeyDown;
            // 
            // contextMenuStripDesignEditorControl
            // 
            contextMenuStripDesignEditorControl.Items.AddRange(new ToolStripItem[]
            {
                tsmiBringToFront,
                tsmiSendToBack,
                toolStripSeparator3,
                toolStripMenuItemCut,
                toolStripMenuItemCopy,
                toolStripMenuItemPaste,
                toolStripMenuItemDeleteControl,
                toolStripSeparator2,
                toolStripMenuItemProperties
            });
            contextMenuStripDesignEditorControl.Name = "contextMenuStripOverlay";
            contextMenuStripDesignEditorControl.Size = new Size(191, 170);
            contextMenuStripDesignEditorControl.Opening += contextMenuStripDesignEditorControl_Opening;
            // 
            // tsmiBringToFront
            // 
            tsmiBringToFront.Name = "tsmiBringToFront";
            tsmiBringToFront.Size = new Size(190, 22);
            tsmiBringToFront.Text = "Bring to front";
            tsmiBringToFront.Click += tsmiBringToFront_Click;
            // 
            // tsmiSendToBack
            // 
            tsmiSendToBack.Name = "tsmiSendToBack";
            tsmiSendToBack.Size = new Size(190, 22);
            tsmiSendToBack.Text = "Send to back";
            tsmiSendToBack.Click += tsmiSendToBack_Click;
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(187, 6);
            // 
            // toolStripMenuItemCut
            // 
            toolStripMenuItemCut.Image = Properties.Resources.MainToolbar_Cut;
            toolStripMenuItemCut.Name = "toolStripMenuItemCut";
            toolStripMenuItemCut.ShortcutKeyDisplayString = "Ctrl + X";
            toolStripMenuItemCut.Size = new Size(190, 22);
            toolStripMenuItemCut.Text = "Cut";
            toolStripMenuItemCut.Click += toolStripMenuItemCut_Click;
            // 
            // toolStripMenuItemCopy
            // 
            toolStripMenuItemCopy.Image = Properties.Resources.MainToolbar_Copy;
            toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
            toolStripMenuItemCopy.ShortcutKeyDisplayString = "Ctrl + C";
            toolStripMenuItemCopy.Size = new Size(190, 22);
            toolStripMenuItemCopy.Text = "Copy";
            toolStripMenuItemCopy.Click += toolStripMenuItemCopy_Click;
            // 
            // toolStripMenuItemPaste
            // 
            toolStripMenuItemPaste.Image = Properties.Resources.MainToolbar_PasteFromClipBoard;
            toolStripMenuItemPaste.Name = "toolStripMenuItemPaste";
            toolStripMenuItemPaste.ShortcutKeyDisplayString = "Ctrl + V";
            toolStripMenuItemPaste.ShortcutKeys = Keys.V | Keys.Control;
            toolStripMenuItemPaste.Size = new Size(190, 22);
            toolStripMenuItemPaste.Text = "Paste";
            toolStripMenuItemPaste.Click += toolStripMenuItemPaste_Click;
            // 
            // toolStripMenuItemDeleteControl
            // 
            toolStripMenuItemDeleteControl.Image = Properties.Resources.MainToolbar_del;
            toolStripMenuItemDeleteControl.ImageTransparentColor = Color.Magenta;
            toolStripMenuItemDeleteControl.Name = "toolStripMenuItemDeleteControl";
            toolStripMenuItemDeleteControl.ShortcutKeyDisplayString = "Delete";
            toolStripMenuItemDeleteControl.Size = new Size(190, 22);
            toolStripMenuItemDeleteControl.Text = "Delete";
            toolStripMenuItemDeleteControl.Click += toolStripMenuItemDeleteControl_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(187, 6);
            // 
            // toolStripMenuItemProperties
            // 
            toolStripMenuItemProperties.ImageTransparentColor = Color.Magenta;
            toolStripMenuItemProperties.Name = "toolStripMenuItemProperties";
            toolStripMenuItemProperties.ShortcutKeyDisplayString = "Alt + Enter";
            toolStripMenuItemProperties.Size = new Size(190, 22);
            toolStripMenuItemProperties.Text = "Properties";
            toolStripMenuItemProperties.Click += toolStripMenuItemProperties_Click;
            // 
            // panelBasket
            // 
            panelBasket.BorderColor = SystemColors.ControlDark;
            panelBasket.BorderStyle = BorderStyle.FixedSingle;
            panelBasket.Controls.Add(listViewControlBasket);
            panelBasket.Controls.Add(windowHeader3);
            panelBasket.Dock = DockStyle.Fill;
            panelBasket.Location = new Point(0, 0);
            panelBasket.Name = "panelBasket";
            panelBasket.Size = new Size(529, 230);
            panelBasket.TabIndex = 0;
            // 
            // listViewControlBasket
            // 
            listViewControlBasket.AllowDrop = true;
            listViewControlBasket.BorderStyle = BorderStyle.None;
            listViewControlBasket.Dock = DockStyle.Fill;
            listViewControlBasket.HideSelection = false;
            listViewControlBasket.Location = new Point(0, 16);
            listViewControlBasket.MultiSelect = false;
            listViewControlBasket.Name = "listViewControlBasket";
            listViewControlBasket.Size = new Size(527, 212);
            listViewControlBasket.TabIndex = 2;
            listViewControlBasket.UseCompatibleStateImageBehavior = false;
            listViewControlBasket.ItemDrag += listViewControlBasket_ItemDrag;
            listViewControlBasket.SelectedIndexChanged += listViewControlBasket_SelectedIndexChanged;
            listViewControlBasket.DragEnter += listViewControlBasket_DragEnter;
            // 
            // windowHeader3
            // 
            windowHeader3.Activated = false;
            windowHeader3.ButtonClose = false;
            windowHeader3.Dock = DockStyle.Top;
            windowHeader3.Location = new Point(0, 0);
            windowHeader3.Name = "windowHeader3";
            windowHeader3.Size = new Size(527, 16);
            windowHeader3.TabIndex = 1;
            // 
            // tabControlDesignModule
            // 
            tabControlDesignModule.Alignment = TabAlignment.Bottom;
            tabControlDesignModule.Controls.Add(tabPageDesign);
            tabControlDesignModule.Controls.Add(tabPageModule);
            tabControlDesignModule.Dock = DockStyle.Bottom;
            tabControlDesignModule.Location = new Point(0, 589);
            tabControlDesignModule.Name = "tabControlDesignModule";
            tabControlDesignModule.SelectedIndex = 0;
            tabControlDesignModule.Size = new Size(529, 23);
            tabControlDesignModule.TabIndex = 6;
            tabControlDesignModule.SelectedIndexChanged += tabControlDesignModule_SelectedIndexChanged;
            // 
            // tabPageDesign
            // 
            tabPageDesign.Location = new Point(4, 4);
            tabPageDesign.Name = "tabPageDesign";
            tabPageDesign.Padding = new Padding(3);
            tabPageDesign.Size = new Size(521, 0);
            tabPageDesign.TabIndex = 1;
            tabPageDesign.Text = "Design editor";
            tabPageDesign.UseVisualStyleBackColor = true;
            // 
            // tabPageModule
            // 
            tabPageModule.Location = new Point(4, 4);
            tabPageModule.Name = "tabPageModule";
            tabPageModule.Padding = new Padding(3);
            tabPageModule.Size = new Size(521, 0);
            tabPageModule.TabIndex = 0;
            tabPageModule.Text = "Module";
            tabPageModule.UseVisualStyleBackColor = true;
            // 
            // contextMenuStripDesigns
            // 
            contextMenuStripDesigns.Items.AddRange(new ToolStripItem[]
            {
                toolStripMenuItemAddDesign,
                toolStripSeparator4,
                toolStripMenuItemDesignProperties,
                toolStripMenuItemDeleteDesign
            });
            contextMenuStripDesigns.Name = "contextMenuStripDesigns";
            contextMenuStripDesigns.Size = new Size(135, 76);
            contextMenuStripDesigns.Closed += contextMenuStripDesigns_Closed;
            // 
            // toolStripMenuItemAddDesign
            // 
            toolStripMenuItemAddDesign.Image = Properties.Resources.add;
            toolStripMenuItemAddDesign.Name = "toolStripMenuItemAddDesign";
            toolStripMenuItemAddDesign.Size = new Size(134, 22);
            toolStripMenuItemAddDesign.Text = "Add design";
            toolStripMenuItemAddDesign.Click += toolStripMenuItemAddDesign_Click;
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new Size(131, 6);
            // 
            // toolStripMenuItemDesignProperties
            // 
            toolStripMenuItemDesignProperties.ImageTransparentColor = Color.Magenta;
            toolStripMenuItemDesignProperties.Name = "toolStripMenuItemDesignProperties";
            toolStripMenuItemDesignProperties.Size = new Size(134, 22);
            toolStripMenuItemDesignProperties.Text = "Properties";
            toolStripMenuItemDesignProperties.Click += toolStripMenuItemDesignProperties_Click;
            // 
            // toolStripMenuItemDeleteDesign
            // 
            toolStripMenuItemDeleteDesign.Image = Properties.Resources.MainToolbar_del;
            toolStripMenuItemDeleteDesign.Name = "toolStripMenuItemDeleteDesign";
            toolStripMenuItemDeleteDesign.Size = new Size(134, 22);
            toolStripMenuItemDeleteDesign.Text = "Delete";
            toolStripMenuItemDeleteDesign.Click += toolStripMenuItemDeleteDesign_Click;
            // 
            // DesignEditorForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(734, 612);
            Controls.Add(splitContainer1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Image = Properties.Resources.FormEditor;
            Name = "DesignEditorForm";
            Activated += DesignEditorForm_Activated;
            FormClosed += DesignEditorForm_FormClosed;
            Load += DesignEditorForm_Load;
            Shown += DesignEditorForm_Shown;
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            splitContainer2.ResumeLayout(false);
            panelDesignButtons.ResumeLayout(false);
            panelTree.ResumeLayout(false);
            contextMenuStripElements.ResumeLayout(false);
            splitContainer3.Panel1.ResumeLayout(false);
            splitContainer3.Panel2.ResumeLayout(false);
            splitContainer3.ResumeLayout(false);
            panelEditor.ResumeLayout(false);
            contextMenuStripDesignEditorControl.ResumeLayout(false);
            panelBasket.ResumeLayout(false);
            tabControlDesignModule.ResumeLayout(false);
            contextMenuStripDesigns.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
