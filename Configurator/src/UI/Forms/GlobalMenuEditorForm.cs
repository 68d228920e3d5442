/*
 * Edits a global menu module in an MDI child window: a tree on the left lists the module's command
 * bar and popup menus, each with one child node per event, and a code editor on the right holds
 * the module file from the configuration's modules folder. Each text change in the editor runs
 * UpdateEvents, which matches handlers found in the parsed text to tree nodes, switches their
 * icons and writes handler names into the elements' ScriptEventHandlers. The context menu, keys
 * and drag-drop add, edit, delete and reorder menus, keeping GlobalMenuModule.Elements,
 * GlobalMenuModule.Menus and the top-level tree nodes in step by Id. Clipboard, undo, bookmark and
 * help requests from the main window are passed to the editor, and closing the form saves the
 * module text and the splitter position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Reflection;
using Configurator.Configuration;
using Configurator.Configuration.Design;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.Configuration.FormElements;
using Configurator.UI.Components;
using Configurator.UI.Utils;
using Configurator.Utils;
using ScintillaNet;
using Configurator.Configuration.FormElements.RollbackUtils;
using Configurator.UI.Utils.Editors;
using Configurator.UI.Components.CodeEditor;
using Configurator.UI.Utils.L9Structures;
using Configurator.Properties;
using Settings = Configurator.Utils.Settings;

namespace Configurator.UI.Forms
{
    public partial class GlobalMenuEditorForm : MdiChildBase, IEditorContainerWindow, IUndoWindow, IClipboardWindow, ISupportsContextHelp
    {
        /// <summary>
        /// The module being edited; every tree, handler and save operation reads its Elements,
        /// Menus, CommandBar and Module members.
        /// </summary>
        public GlobalMenuModule GlobalMenuModule { get; set; }

        /// <summary>
        /// The node passed in must be a GlobalMenuModule, because the cast below throws on any
        /// other type.
        /// </summary>
        public GlobalMenuEditorForm(ConfigurationNode menu)
        {
            InitializeComponent();

            // These minimum widths are applied after InitializeComponent, so the tree panel keeps
            // at least 70 pixels and the editor side at least 250.
            splitContainer1.Panel1MinSize = 70;
            splitContainer1.Panel2MinSize = 250;

            GlobalMenuModule = (GlobalMenuModule)menu;

            m_Menu = menu;
            // Set form's header title
            this.Text = Program.Language["GMEF_MenuEditorTab"];
            // Runs after InitializeComponent, so the captions from Program.Language replace the
            // texts set there.
            SetLanguage();

            tabControlMenuModule.SelectedIndex = 0;

            // Create a label for arrow position while drag-n-drop
            lblPos = new Label();
            lblPos.Parent = treeViewMenuEvents;
            lblPos.BorderStyle = BorderStyle.FixedSingle;
            lblPos.Height = 4;
            lblPos.Width = 100;
            lblPos.Visible = false;

            // The tree is owner-drawn, and DrawNode passes this same list to TreeViewHelper, so
            // node image keys must name images in it.
            m_ElementsImageList = CreateFormElementsImageList();
            treeViewMenuEvents.ImageList = m_ElementsImageList;

            // Stays hidden unless the tab handler finds a selected tab named "tabPageDesign".
            splitContainer3.Visible = false;

            PanelEx panelEx = new PanelEx();

            panelEx.Dock = DockStyle.Fill;
            panelEx.BorderColor = System.Drawing.SystemColors.ControlDark;
            // The 24-pixel bottom padding keeps the editor above the tab strip, which is 23 pixels
            // high and docked at the bottom of the same panel.
            panelEx.Padding = new Padding(0, 0, 0, 24);
            m_ModuleEdit = new Configurator.UI.Components.CodeEditor.APEditControl();
            this.m_ModuleEdit.Dock = DockStyle.Fill;
            // Takes the editor font from the current settings; Settings_SettingChanged repeats
            // this call when "EditorFont" changes.
            this.m_ModuleEdit.SetDefFont(Settings.Current.EditorFont.Name.ToCharArray(), Settings.Current.EditorFont.Size, false);
            // These three editor notifications are turned into the form's own change events, which
            // the main window listens to through the implemented interfaces.
            m_ModuleEdit.CanUndoChanged += new EventHandler(m_ModuleEdit_CanUndoChanged);
            m_ModuleEdit.CanRedoChanged += new EventHandler(m_ModuleEdit_CanRedoChanged);
            m_ModuleEdit.HasBookmarksChanged += new EventHandler(m_ModuleEdit_HasBookmarksChanged);

            panelEx.Controls.Add(m_ModuleEdit);
            splitContainer1.Panel2.Controls.Add(panelEx);

            // Builds the event tree from GlobalMenuModule.Elements before any module text is
            // loaded, so each event icon first shows whether the model already holds a handler
            // name.
            InitForm();
            m_ModuleEdit.SelectionOrTextChanged += new EventHandler(moduleEdit_SelectionOrTextChanged);

            // Open file in edit control           
            if (File.Exists(ConfigurationDocument.Current.ModulesFolder + "\\" + GlobalMenuModule.Module))
            {
                // The path is ModulesFolder joined with the module name; SaveAll writes back to
                // this same path, so when the file is absent the editor starts empty and the file
                // is created on close.
                m_ModuleEdit.OpenFile(ConfigurationDocument.Current.ModulesFolder + "\\" + GlobalMenuModule.Module);
            }
            tabPageModule.Select();

            // The handler is removed in FormClosed; removal works with a new delegate instance
            // because delegates compare equal when target and method match.
            Settings.Current.SettingChanged += new EventHandler<SettingChangedEventArgs>(Settings_SettingChanged);

            // These are attached only after OpenFile, so text events raised while the file loads
            // reach none of them and do not notify the module of a change.
            this.m_ModuleEdit.TextModified += new EventHandler<Configurator.UI.Components.CodeEditor.TextModifiedEventArgs>(m_ModuleEdit_TextModified);
            this.m_ModuleEdit.TextInserted += new EventHandler<ScintillaNet.TextModifiedEventArgs>(m_ModuleEdit_TextInserted);
            this.m_ModuleEdit.TextDeleted += new EventHandler<ScintillaNet.TextModifiedEventArgs>(m_ModuleEdit_TextDeleted);

            // A 4-pixel bar inside the tree that DragOver moves under the drop target to show
            // where a dragged menu will land.
            m_LblPos = new Label()
            {
            	Parent = treeViewMenuEvents,
                BorderStyle = BorderStyle.FixedSingle,
                Height = 4,
                Width = 100,
                Visible = false
            };
        }

        /// <summary>
        /// Bookmarks can only be toggled while the module tab is the selected tab.
        /// </summary>
        public bool CanToggleBookmark
        {
            get
            {
                return this.tabControlMenuModule.SelectedTab.Name == "tabPageModule";
            }
        }
        public event EventHandler CanToggleBookmarkChanged;
        /// <summary>
        /// Raised when the selected tab changes, so the main window re-reads CanToggleBookmark.
        /// </summary>
        protected virtual void OnCanToggleBookmarkChanged(EventArgs e)
        {
            if (CanToggleBookmarkChanged != null)
                CanToggleBookmarkChanged(this, e);
        }

        /// <summary>
        /// True only when the module tab is selected and the editor itself reports bookmarks.
        /// </summary>
        public bool HasBookmarks
        {
            get
            {
                return this.tabControlMenuModule.SelectedTab.Name == "tabPageModule" && m_ModuleEdit.HasBookmarks;
            }
        }
        public event EventHandler HasBookmarksChanged;
        protected virtual void OnHasBookmarksChanged(EventArgs e)
        {
            if (HasBookmarksChanged != null)
                HasBookmarksChanged(this, e);
        }

        public Configurator.UI.Components.CodeEditor.APEditControl ModuleEditor
        {
            get
            {
                return this.m_ModuleEdit;
            }
        }
        /// <summary>
        /// The module file name, relative to ConfigurationDocument.Current.ModulesFolder.
        /// </summary>
        public string Module
        {
            get
            {
                return GlobalMenuModule.Module;
            }
        }

        /// <summary>
        /// Sets form fields according to language
        /// </summary>
        public void SetLanguage()
        {
            // Set control field values
            windowHeader2.Text = Program.Language["GMEF_MenuItemHandler"];
            tabPageModule.Text = Program.Language["GMEF_ModuleEditorTab"];

            // Menu item captions are looked up by key in Program.Language; a language change
            // reaches them only through a new call to this method.
            tsmiAddMenu.Text = Program.Language["GMEF_AddMenu"];
            tsmiMenuProperty.Text = Program.Language["GMEF_PropertiesMenuItem"];
            tsmiMenuStructure.Text = Program.Language["GMEF_MenuStructure"];
            tsmiDeleteMenu.Text = Program.Language["GMEF_DeleteMenu"];
        }


        #region Private Interface

        /// <summary>
        /// Win32 message that turns a window's redrawing off when wParam is zero and back on when
        /// it is nonzero.
        /// </summary>
        private const int WM_SETREDRAW = 0x000B;

        /// <summary>
        /// Static, so a single array is shared by every instance of this form; its length follows
        /// EventProcedureTemplates.FormEvents.
        /// </summary>
        protected static bool[] m_FormEventsState = new bool[EventProcedureTemplates.FormEvents.Length];

        /// <summary>
        /// The same object as GlobalMenuModule, kept as a ConfigurationNode; its Text becomes the
        /// window caption after a syntax language change.
        /// </summary>
        private ConfigurationNode m_Menu;

        private ImageList m_ElementsImageList;
        // Special label for arrow position while drag-n-drop
        private Label lblPos;

        private int m_MSplitter1;

        /// <summary>
        /// The module code editor, created once in the constructor and used by every clipboard,
        /// undo, bookmark, status and save member.
        /// </summary>
        private readonly Configurator.UI.Components.CodeEditor.APEditControl m_ModuleEdit;

        private readonly Label m_LblPos;

        #endregion

        #region MainForm Events Handlers

        /// <summary>
        /// A syntax language change rebuilds the tree and icons and retitles the window; an editor
        /// font change returns at once, and a line-number setting change only reapplies the editor
        /// settings.
        /// </summary>
        private void Settings_SettingChanged(object sender, SettingChangedEventArgs e)
        {
            if (e.SettingName == "SyntaxLanguage")
            {
                InitMenuEventsTree();
                UpdateEvents();
                this.Text = m_Menu.Text;
            }
            if (e.SettingName == "EditorFont")
            {
                m_ModuleEdit.SetDefFont(Settings.Current.EditorFont.Name.ToCharArray(), Settings.Current.EditorFont.Size, false);
                return;
            }
            if (e.SettingName == "ShowLineNumbersInCodeEditor")
            {
                m_ModuleEdit.ApplySettings();
            }
        }

        /// <summary>
        /// Turns off redrawing of each direct child control (wParam zero) so the layout and
        /// splitter changes made before Shown do not paint; reading Handle creates the window if
        /// needed.
        /// </summary>
        private void GlobalMenuEditorForm_Load(object sender, EventArgs e)
        {
            foreach (Control control in this.Controls)
            {
                //set suspend form painting on splitter resize
                Win32.SendMessage(control.Handle, new IntPtr(WM_SETREDRAW), IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Saves the module text first, then stores the splitter distance, clamped to at least
        /// zero, for SetSplitters to restore next time.
        /// </summary>
        private void GlobalMenuEditorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveAll();
            Settings.Current.MenuEditorMSplitter = Math.Max(0, this.splitContainer1.SplitterDistance);
            
            Configurator.Utils.Settings.Current.SettingChanged -= new EventHandler<SettingChangedEventArgs>(Settings_SettingChanged);
        }

        /// <summary>
        /// Returns when the form has no MDI parent, because the status text methods reach the main
        /// window through MdiParent.
        /// </summary>
        private void GlobalMenuEditorForm_Activated(object sender, EventArgs e)
        {
            if (this.MdiParent == null)
                return;
            this.SetStatusCursorPositionText();

           (this.m_ModuleEdit).Focus();
        }

        protected override void OnActivatedMaximized()
        {
            base.OnActivatedMaximized();

			this.m_ModuleEdit.Focus();
        }

        /// <summary>
        /// Restores the stored splitter first, then turns redrawing back on (wParam 1) and
        /// invalidates all children, since nothing painted while redraw was off.
        /// </summary>
        private void GlobalMenuEditorForm_Shown(object sender, EventArgs e)
        {
            this.SetSplitters();

            //set resume form painting on splitter resize
            foreach (Control control in this.Controls)
            {
                Win32.SendMessage(control.Handle, new IntPtr(WM_SETREDRAW), new IntPtr(0x1), IntPtr.Zero);
            }

            this.Invalidate(true);
        }

        /// <summary>
        /// Line, column and selection in the status bar are only meaningful while the module tab is
        /// shown.
        /// </summary>
        private void moduleEdit_SelectionOrTextChanged(object sender, EventArgs e)
        {
            if (tabControlMenuModule.SelectedTab.Name == "tabPageModule")
            {
                SetStatusCursorPositionText();
            }
        }

        #endregion

        /// <summary>
        /// Called once from the constructor; the tree is rebuilt directly elsewhere through
        /// InitMenuEventsTree.
        /// </summary>
        public void InitForm()
        {
            //init scripts tab
            InitMenuEventsTree();
        }


        /// <summary>
        /// Casts MdiParent to MainForm, so this form must be hosted by a MainForm when it has a
        /// parent.
        /// </summary>
        private void SetStatusInfoText(string Text)
        {
            if (this.MdiParent != null)
                ((MainForm)this.MdiParent).SetStatusInfoText(Text);
        }

        private void SetStatusCursorPositionText()
        {
            if (this.MdiParent != null)
                ((MainForm)this.MdiParent).SetStatusCursorPositionText(
                    String.Format(Program.Language["StatusLn"] + "{0} " + 
                    Program.Language["StatusCol"] + "{1} " + Program.Language["StatusSel"] + "{2}",
                    m_ModuleEdit.Line + 1, m_ModuleEdit.Column + 1, m_ModuleEdit.SelectionLength));
        }

        private void ClearStatusCursorPositionText()
        {
            if (this.MdiParent != null)
                ((MainForm)this.MdiParent).SetStatusCursorPositionText("");
        }

        /// <summary>
        /// Loads FormElement eventhandlers information into Menu Events Tree.
        /// </summary>
        private void InitMenuEventsTree()
        {
            // Clears and refills the tree from GlobalMenuModule.Elements, so a rebuild reflects
            // the order of that list.
            treeViewMenuEvents.SuspendLayout();
            treeViewMenuEvents.Nodes.Clear();

            foreach (FormElement menu in GlobalMenuModule.Elements)
            {
                // CreateTreeNode already adds the event children and sets Name, Text, Tag and
                // image; the lines below set those same values again.
                TreeNode formElementTreeNode = CreateTreeNode(menu);
                formElementTreeNode.Name = menu.Id;
                formElementTreeNode.Text = menu.Text;
                formElementTreeNode.ImageKey = formElementTreeNode.SelectedImageKey = GetImageKey(menu);
                // Elements that are neither a FormMenu nor a FormCommandBar get a node that is
                // never added to the tree.
                if (menu is FormMenu)
                {
                    // A menu node's Tag is the PopupMenu with the same Id, or null when Menus has
                    // none; later code tests the Tag's type to decide what a node allows.
                    formElementTreeNode.Tag = GlobalMenuModule.Menus.Find(pm => pm.Id == menu.Id);
                    treeViewMenuEvents.Nodes.Add(formElementTreeNode);
                }
                else if(menu is FormCommandBar)
                {
                    formElementTreeNode.Tag = menu;
                    // The command bar is inserted at index 0, so it is the first top-level node
                    // whatever its position in Elements.
                    treeViewMenuEvents.Nodes.Insert(0, formElementTreeNode);
                }
            }

            treeViewMenuEvents.ResumeLayout();
        }

        private static ImageList CreateFormElementsImageList()
        {
            // An unnamed blank 16x16 bitmap is at index 0, ahead of the four keyed images used for
            // menus, the command bar and enabled or disabled event handlers.
            ImageList imgList = new ImageList()
            {
                TransparentColor = Color.Transparent,
                ColorDepth = ColorDepth.Depth32Bit,
                Images =
                {
                    new Bitmap(16, 16),
                    { "contextmenu", Properties.Resources.Control_ContextMenu },
                    { "menu", Properties.Resources.Control_Menu },
                    { "function", Properties.Resources.function_normal },
                    { "function_disabled", Properties.Resources.function_disabled },
                }
            };

            return imgList;
        }

        /// <summary>
        /// FormMenu maps to "contextmenu" and FormCommandBar to "menu"; any other element gets null
        /// and so no keyed image.
        /// </summary>
        private string GetImageKey(FormElement element)
        {
            string imgKey = null;

            if (element is FormMenu)
                imgKey = "contextmenu";
            else if (element is FormCommandBar)
                imgKey = "menu";

            return imgKey;
        }

        /// <summary>
        /// Selects the node under the pointer on any button press, so right-click acts on that
        /// node; pressing on empty space clears the selection.
        /// </summary>
        private void treeViewFormElements_MouseDown(object sender, MouseEventArgs e)
        {
            TreeNode tn = treeViewMenuEvents.GetNodeAt(e.X, e.Y);
            treeViewMenuEvents.SelectedNode = tn;
        }

        /// <summary>
        /// Switches to the module tab first, then asks the code editor wrapper to open or position
        /// the handler for this event and element id.
        /// </summary>
        private void PositionHandlerCode(string elementId, EventProcedureTemplate eventProc)
        {
            if (tabControlMenuModule.SelectedTab != tabPageModule)
                tabControlMenuModule.SelectedTab = tabPageModule;

            CodeEditor.BeginEditEventHandler(eventProc, elementId);
        }

        private void treeViewFormElements_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only event child nodes carry an EventProcedureTemplate Tag; their parent's Name is
            // the element Id that the handler belongs to.
            if (e.Node.Tag is EventProcedureTemplate)
            {
                PositionHandlerCode(e.Node.Parent.Name, e.Node.Tag as EventProcedureTemplate);
            }
        }


        private void m_ModuleEdit_TextInserted(object sender, ScintillaNet.TextModifiedEventArgs e)
        {
            TextChanged();
        }

        /// <summary>
        ///  update events after edit module
        /// </summary>
        private void TextChanged()
        {
            // Refreshes the tree's handler state from the new text before the module is told its
            // text changed.
            UpdateEvents();

            if (GlobalMenuModule != null)
                GlobalMenuModule.NotifyModuleTextChanged();
        }

        /// <summary>
        /// update events after edit module
        /// </summary>
        private void UpdateEvents()
        {
            // Walks each top-level node and each of its event children; the node Name is the
            // element Id used both for the element lookup and for finding the handler in the
            // parsed text.
            foreach (TreeNode node in treeViewMenuEvents.Nodes)
            {
                foreach (TreeNode childNode in node.Nodes)
                {

                    FormElement element = null;

                    // Menu nodes are resolved through Elements by Id, because their Tag is the
                    // PopupMenu and not the FormMenu that owns the ScriptEventHandlers.
                    if (node.Tag is PopupMenu)
                        element = GlobalMenuModule.Elements.FirstOrDefault(fe => fe.Id == node.Name);
                    else if (node.Tag is FormCommandBar)
                        element = node.Tag as FormElement;

                    EventProcedureTemplate eventProc = (EventProcedureTemplate)childNode.Tag;
                    // Searches the editor's parsed module structure for a procedure handling this
                    // event for this element id.
                    var eventHandler = m_ModuleEdit.ModuleStructure.FindEventHandler(eventProc, node.Name);
                    // Picks the element's handler entry whose EventType is this template, the same
                    // object stored in the child node's Tag.
                    ScriptEventHandler handler = element.ScriptEventHandlers.FirstOrDefault(s => s.EventType == eventProc);

                    // A procedure found in the text lights the icon and copies its name into the
                    // model; otherwise the icon is greyed and the stored name cleared, so the
                    // model follows the text after every edit.
                    if (eventHandler != null)
                    {
                        childNode.ImageKey = "function";
                        childNode.SelectedImageKey = "function";

                        if (handler != null)
                            handler.EventHandler = eventHandler.Name;
                    }
                    else
                    {
                        childNode.ImageKey = "function_disabled";
                        childNode.SelectedImageKey = "function_disabled";

                        if (handler != null)
                            handler.EventHandler = null;
                    }
                }
            }
        }

        /// <summary>
        /// Inserted, deleted and modified text all lead to the same refresh through TextChanged.
        /// </summary>
        private void m_ModuleEdit_TextModified(object sender, Configurator.UI.Components.CodeEditor.TextModifiedEventArgs e)
        {
            TextChanged();
        }

        private void m_ModuleEdit_TextDeleted(object sender, ScintillaNet.TextModifiedEventArgs e)
        {
            TextChanged();
        }

        /// <summary>
        /// Writes the editor text to the file opened by the constructor; FormClosed always calls
        /// it.
        /// </summary>
        public void SaveAll()
        {
            m_ModuleEdit.SaveFile(ConfigurationDocument.Current.ModulesFolder + "\\" + GlobalMenuModule.Module);
        }

        /// <summary>
        /// Layout of the split container is suspended while the design container's visibility
        /// changes, then all four state events are raised so the main window re-reads undo, redo
        /// and bookmark state for the newly selected tab.
        /// </summary>
        private void tabControlMenuModule_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.splitContainer1.SuspendLayout();

            this.splitContainer3.Visible = this.tabControlMenuModule.SelectedTab.Name == "tabPageDesign";
            
            if (tabControlMenuModule.SelectedTab.Name == "tabPageModule")
            {
            	this.m_ModuleEdit.Focus();
            }
            else if (tabControlMenuModule.SelectedTab.Name == "tabPageDesign")
            {
                this.ClearStatusCursorPositionText();
            }

            this.splitContainer1.ResumeLayout();

            OnCanUndoChanged(EventArgs.Empty);
            OnCanRedoChanged(EventArgs.Empty);
            OnCanToggleBookmarkChanged(EventArgs.Empty);
            OnHasBookmarksChanged(EventArgs.Empty);
        }


        /// <summary>
        /// The stored distance is clamped to at least zero and applied without an immediate layout;
        /// Shown invalidates the whole form right after.
        /// </summary>
        private void SetSplitters()
        {
            this.splitContainer1.SuspendLayout();
            this.splitContainer1.SplitterDistance = Math.Max(0, Settings.Current.MenuEditorMSplitter);
            this.splitContainer1.ResumeLayout(false);
        }

        /// <summary>
        /// Forwarded whatever tab is selected; HasBookmarks itself returns false away from the
        /// module tab.
        /// </summary>
        private void m_ModuleEdit_HasBookmarksChanged(object sender, EventArgs e)
        {
            OnHasBookmarksChanged(EventArgs.Empty);
        }

        #region IBookmarkProvider Members

        /// <summary>
        /// These clipboard and bookmark members all act directly on the module editor, with no
        /// check of the selected tab.
        /// </summary>
        public void ClipPaste()
        {
            m_ModuleEdit.Paste();
        }

        public void ClipCopy()
        {
            m_ModuleEdit.Copy();
        }

        public void ClipCut()
        {
            m_ModuleEdit.Cut();
        }

        public void ToggleBookmark()
        {
            m_ModuleEdit.ToggleBookmark();
        }

        public void GoToNextBookmark()
        {
            m_ModuleEdit.GoToNextBookmark();
        }

        public void GoToPreviousBookmark()
        {
            m_ModuleEdit.GoToPreviousBookmark();
        }

        public void ClearAllBookmarks()
        {
            m_ModuleEdit.ClearAllBookmarks();
        }
        #endregion

        #region IUndoWindow Members

        /// <summary>
        /// Redo and undo changes are passed on only while the module tab is selected; switching
        /// tabs raises both events anyway.
        /// </summary>
        private void m_ModuleEdit_CanRedoChanged(object sender, EventArgs e)
        {
            if (tabControlMenuModule.SelectedTab.Name == "tabPageModule")
                OnCanRedoChanged(EventArgs.Empty);
        }

        private void m_ModuleEdit_CanUndoChanged(object sender, EventArgs e)
        {
            if (tabControlMenuModule.SelectedTab.Name == "tabPageModule")
                OnCanUndoChanged(EventArgs.Empty);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Rewrites the headers of the procedures that handle this menu's events so they match its
        /// Id. The text handlers are detached first so the header replacements do not run
        /// TextChanged and UpdateEvents mid-loop, and they are attached again at the end.
        /// </summary>
        private void RenameEvents(FormElement menu)
        {
            m_ModuleEdit.TextModified -= new EventHandler<Configurator.UI.Components.CodeEditor.TextModifiedEventArgs>(m_ModuleEdit_TextModified);
            m_ModuleEdit.TextInserted -= new EventHandler<ScintillaNet.TextModifiedEventArgs>(m_ModuleEdit_TextInserted);
            m_ModuleEdit.TextDeleted -= new EventHandler<ScintillaNet.TextModifiedEventArgs>(m_ModuleEdit_TextDeleted);

            for (int i = 0; i < m_ModuleEdit.FunctionDefinitions.Length; i++)
            {
                L9MethodDefinition def = m_ModuleEdit.FunctionDefinitions[i];
                foreach (var handler in menu.ScriptEventHandlers)
                {
                    // A procedure belongs to a handler when its name equals the name stored in the
                    // model, for example the old name of a renamed menu.
                    if (def.Name == handler.EventHandler)
                    {
                        // Selects the header, from its start position for HeaderLength characters,
                        // so that only the header text is replaced.
                        m_ModuleEdit.SelectionStart = def.RelativeLocation.BeginPosition;
                        m_ModuleEdit.SelectionEnd = def.RelativeLocation.BeginPosition + def.HeaderLength;
                        // The new name is the Id, an underscore and the event name; a menu renamed
                        // to "Popup2" with a "Click" event gets "Popup2_Click".
                        handler.EventHandler = menu.Id + "_" + handler.EventType.Name;
                        m_ModuleEdit.Selection.Range.Text = handler.EventType.ToString(menu.Id);
                    }
                }
            }

            m_ModuleEdit.TextModified += new EventHandler<Configurator.UI.Components.CodeEditor.TextModifiedEventArgs>(m_ModuleEdit_TextModified);
            m_ModuleEdit.TextInserted += new EventHandler<ScintillaNet.TextModifiedEventArgs>(m_ModuleEdit_TextInserted);
            m_ModuleEdit.TextDeleted += new EventHandler<ScintillaNet.TextModifiedEventArgs>(m_ModuleEdit_TextDeleted);
        }

        /// <summary>
        /// Opens the properties dialog for the selected node's Tag and, on OK, carries a changed Id
        /// into Elements, the tree and the module code; on Cancel a popup menu is rolled back to
        /// its items and old Id.
        /// </summary>
        private void tsmiMenuProperty_Click(object sender, EventArgs e)
        {
            TreeNode treeNode = treeViewMenuEvents.SelectedNode;
            object menu = treeNode.Tag;

            // Menu nodes whose Tag found no PopupMenu in Menus, and nodes without a Tag, stop
            // here.
            if (menu == null)
            {
                return;
            }

            PropertiesForm propForm = new PropertiesForm();

            string oldId;

            PopupMenuItemsRollback rollback = null;
            // For a popup menu, the old Id and a rollback of its items are taken before the dialog
            // can change them.
            if (menu is PopupMenu)
            {
                (menu as PopupMenu).IsConfigurationNode = false;
                oldId = (menu as PopupMenu).Id;
                rollback = new PopupMenuItemsRollback(menu as PopupMenu);
            }
            else
                oldId = (menu as FormElement).Id;

            propForm.Source = menu;
            // The module is made current while the dialog runs and reset to null afterwards on
            // both outcomes.
            Configurator.Configuration.ConfigurationModule.Current = GlobalMenuModule;
            if (propForm.ShowDialog() == DialogResult.OK)
            {
                string menuId;

                TreeNode newNode;
                if (menu is PopupMenu)
                {
                    menuId = (menu as PopupMenu).Id;

                    // The FormMenu is found by the old Id because the popup's Id may already hold
                    // the new one; its Id and event handlers are then copied from the popup.
                    var toChange = GlobalMenuModule.Elements.FirstOrDefault(fe => fe.Id == oldId) as FormMenu;
                    toChange.Id = menuId;
                    toChange.SetScriptEventHandlers = (menu as PopupMenu).MenuEvents;
                    newNode = CreateTreeNode(toChange);
                }
                else
                {
                    menuId = (menu as FormElement).Id;
                    newNode = CreateTreeNode(menu as FormElement);
                }
                // The node is found by its key, which is still the old Id; its text is cut with an
                // ellipsis at 256 characters.
                treeViewMenuEvents.Nodes[oldId].Name = menuId;
                treeViewMenuEvents.Nodes[oldId].Text = StringUtils.LimitWithElipses(menuId, 256);
                treeNode.Text = StringUtils.LimitWithElipses(menuId, 256);
                
                // Swaps in the rebuilt node and renames the handler procedures in the code to
                // match the new Id.
                ApplyMenuChangeInTree(menuId, newNode);
            }
            else
            {
                if (menu is PopupMenu)
                {
                    // Cancel restores the popup's items from the snapshot and puts back the Id
                    // taken before the dialog.
                    rollback.RollBack();
                    (menu as PopupMenu).Id = oldId;
                }
            }
            Configurator.Configuration.ConfigurationModule.Current = null;
        }

        /// <summary>
        /// Builds a top-level node for an element with one child per ScriptEventHandler, named
        /// after the event and tagged with its EventProcedureTemplate, which double-click and
        /// UpdateEvents rely on.
        /// </summary>
        private TreeNode CreateTreeNode(FormElement element)
        {
            TreeNode	formElementTreeNode = new TreeNode(element.Text)
		    {
		        Tag = element,
		        Name = element.Id,
		        ImageKey = GetImageKey(element),
		    };
		
		    formElementTreeNode.SelectedImageKey = formElementTreeNode.ImageKey;
            
            List<TreeNode> menuTreeNodes = new List<TreeNode>();

            foreach (var eventHandler in element.ScriptEventHandlers)
            {
                TreeNode menuTreeNode = new TreeNode();
                menuTreeNode.Text = eventHandler.EventType.Name;
                menuTreeNode.Name = eventHandler.EventType.Name;

                // The icon reflects only whether the model holds a handler name; UpdateEvents
                // later checks it against the code.
                if (!String.IsNullOrEmpty(eventHandler.EventHandler))
                {
                    menuTreeNode.ImageKey = "function";
                    menuTreeNode.SelectedImageKey = "function";
                }
                else
                {
                    menuTreeNode.ImageKey = "function_disabled";
                    menuTreeNode.SelectedImageKey = "function_disabled";
                }
                menuTreeNode.Tag = eventHandler.EventType;
                menuTreeNodes.Add(menuTreeNode);
            }

            // Children are sorted by event name with the default string comparer, so "OnOpen" and
            // "Click" appear as Click, then OnOpen.
            formElementTreeNode.Nodes.AddRange(menuTreeNodes
                .OrderBy(n => n.Text)
                .ToArray());

            // The Tag set above is replaced: a menu gets its PopupMenu from Menus (null when none
            // has the Id) and the command bar keeps the element itself.
            if (element is FormMenu)
            {
                formElementTreeNode.Tag = GlobalMenuModule.Menus.Find(pm => pm.Id == element.Id);
            }
            else if (element is FormCommandBar)
            {
                formElementTreeNode.Tag = element;
            }

            return formElementTreeNode;
        }

        /// <summary>
        /// Selects the node under the mouse and fits the items to it; with no node only adding
        /// remains usable, and any node other than a command bar or popup menu (such as an event
        /// child) cancels the menu.
        /// </summary>
        private void cmsGlobalMenu_Opening(object sender, CancelEventArgs e)
        {
            treeViewMenuEvents.SelectedNode = treeViewMenuEvents.GetNodeAt(treeViewMenuEvents.PointToClient(MousePosition));
            
            if(treeViewMenuEvents.SelectedNode == null)
            {
            	this.tsmiDeleteMenu.Enabled = false;
            	this.tsmiMenuStructure.Visible = false;
            	this.tsmiMenuProperty.Enabled = false;
            	return;
            }

            if (treeViewMenuEvents.SelectedNode.Tag is FormCommandBar)
            {
            	this.tsmiDeleteMenu.Enabled = false;
            	this.tsmiMenuStructure.Visible = false;
                this.tsmiMenuProperty.Enabled = true;
            }
            else if (treeViewMenuEvents.SelectedNode.Tag is PopupMenu)
            {
            	this.tsmiMenuStructure.Visible = true;
            	// Deleting is allowed only when the popup menu reports CanDelete; the command bar
            	// branch above never allows it.
            	this.tsmiDeleteMenu.Enabled = (treeViewMenuEvents.SelectedNode.Tag as PopupMenu).CanDelete;
                this.tsmiMenuProperty.Enabled = true;
            }
            else
           		e.Cancel = true;
        }

        #endregion

        #region IClipboardWindow Members

        public bool CanCopy
        {
            get
            {
                // Copy and cut need the editor to have focus and a non-empty selection.
                return this.m_ModuleEdit.Focused && this.m_ModuleEdit.SelectionLength > 0;
            }
        }

        public bool CanPaste
        {
            get
            {
                // Pasting needs editor focus and text on the clipboard.
                return this.m_ModuleEdit.Focused && ClipboardHelper.ContainsText();
            }
        }

        public bool CanCut
        {
            get
            {
                return this.m_ModuleEdit.Focused && this.m_ModuleEdit.SelectionLength > 0;
            }
        }

        public event EventHandler CanCopyChanged;
        /// <summary>
        /// Each of these checks for subscribers before raising, since an event with none is null.
        /// </summary>
        protected virtual void OnCanCopyChanged()
        {
            if (this.CanCopyChanged != null)
                this.CanCopyChanged(this, EventArgs.Empty);
        }

        public event EventHandler CanPasteChanged;
        protected virtual void OnCanPasteChanged()
        {
            if (this.CanPasteChanged != null)
                this.CanPasteChanged(this, EventArgs.Empty);
        }

        public event EventHandler CanCutChanged;
        protected virtual void OnCanCutChanged()
        {
            if (this.CanCutChanged != null)
                this.CanCutChanged(this, EventArgs.Empty);
        }

        public void Copy()
        {
            this.m_ModuleEdit.Copy();
        }

        public void Cut()
        {
            this.m_ModuleEdit.Cut();
        }

        public void Paste()
        {
            this.m_ModuleEdit.Paste();
        }

        #endregion

        #region IUndoWindow Members

        /// <summary>
        /// Raised from the editor's notifications while the module tab is shown, and on every tab
        /// change.
        /// </summary>
        public event EventHandler CanUndoChanged;
        public event EventHandler CanRedoChanged;

        protected virtual void OnCanUndoChanged(EventArgs e)
        {
            if (CanUndoChanged != null)
                CanUndoChanged(this, e);
        }
        protected virtual void OnCanRedoChanged(EventArgs e)
        {
            if (CanRedoChanged != null)
                CanRedoChanged(this, e);
        }

        public bool CanUndo
        {
            get
            {
                // Reads the editor directly, with no check of the selected tab.
                return this.m_ModuleEdit.CanUndo;
            }
        }

        public bool CanRedo
        {
            get
            {
                return this.m_ModuleEdit.CanRedo;
            }
        }


        public void Undo()
        {
            this.m_ModuleEdit.Undo();
        }

        public void Redo()
        {
            this.m_ModuleEdit.Redo();
        }

        #endregion

        private void tsmiAddMenu_Click(object sender, EventArgs e)
        {
            AddMenu();
        }

        /// <summary>
        /// Creates a popup menu with a fresh id and adds it only if the properties dialog is
        /// confirmed; Cancel leaves the module unchanged.
        /// </summary>
        private void AddMenu()
        {
            PopupMenu popup = new PopupMenu();
            // A blank FormMenu is passed to GetNewItemId, and the returned id names both the popup
            // and its menu tree.
            popup.Id = popup.MenuTree.Text = GlobalMenuModule.GetNewItemId(new FormMenu(""));

            if (WindowManager.EditElementProperties(GlobalMenuModule, popup, null))
            {
                // The FormMenu and the PopupMenu share one Id and the same events, and both go
                // into the module's lists, so each later lookup by Id finds the pair.
                var formMenu = new FormMenu(popup.Id, popup.MenuEvents);
                popup.FormMenu = formMenu;

                GlobalMenuModule.Elements.Add(formMenu);
                GlobalMenuModule.Menus.Add(popup);
                
                // The new node is added and selected; UpdateEvents then sets its icons from any
                // matching procedures already in the code.
                treeViewMenuEvents.Nodes.AddSelected(CreateTreeNode(formMenu), true);
                GlobalMenuModule.NotifyFormElementChanged();

                UpdateEvents();
            }
        }

        private void deleteMenuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // DeleteFromTree repeats this check, so the Delete key, which calls it directly, gets
            // the same rule.
            if (CanDeleteFromTree(treeViewMenuEvents.SelectedNode))
                DeleteFromTree();
        }

        private void DeleteFromTree()
        {
            // Nodes without a Tag, the command bar, non-deletable menus and Tags that are not
            // ConfigurationNodes all end the delete here.
            if (treeViewMenuEvents.SelectedNode == null || treeViewMenuEvents.SelectedNode.Tag == null)
                return;
            if (!CanDeleteFromTree(treeViewMenuEvents.SelectedNode))
                return;

            ConfigurationNode selectedNode = treeViewMenuEvents.SelectedNode.Tag as ConfigurationNode;
            if (selectedNode == null)
            {
                return;
            }

            // Holding only Shift skips the confirmation; Shift together with Ctrl or Alt still
            // asks.
            if (Control.ModifierKeys == Keys.Shift || WindowManager.ShowConfirmationMessage(Program.Language["GMEF_DeleteMessageText"], WindowManager.AdditionalInfoElementType.None))
            {
                // The FormMenu is removed from Elements by Id and the PopupMenu from Menus by
                // reference, then the node leaves the tree; handler procedures in the module text
                // are not touched.
                var deletedMenuId = selectedNode.Id;
                GlobalMenuModule.Elements.Remove(GlobalMenuModule.Elements.FirstOrDefault(fe => fe.Id == deletedMenuId));
                GlobalMenuModule.Menus.Remove(treeViewMenuEvents.SelectedNode.Tag as ConfigurationNode);
                GlobalMenuModule.NotifyFormElementChanged();
                treeViewMenuEvents.SelectedNode.Remove();

                // Every button that refers to the deleted menu is cleared. Every element of the
                // command bar is cast to FormCommandBarButton, so a different element type would
                // throw here.
                foreach (FormElement fe in (GlobalMenuModule.CommandBar as FormCommandBar).Elements)
                {
                    if ((fe as FormCommandBarButton).Menu != null && (fe as FormCommandBarButton).Menu.Id == deletedMenuId)
                    {
                        (fe as FormCommandBarButton).Menu = null;
                    }
                }
            }
        }

        /// <summary>
        /// Decides from the tree's selected node; both callers pass that same node.
        /// </summary>
        private bool CanDeleteFromTree(TreeNode treeNode)
        {
            if (treeViewMenuEvents.SelectedNode == null)
            {
                return false;
            }

            if (treeViewMenuEvents.SelectedNode.Tag is FormCommandBar)
            {
                return false;
            }
            else if (treeViewMenuEvents.SelectedNode.Tag is PopupMenu)
                return (treeViewMenuEvents.SelectedNode.Tag as PopupMenu).CanDelete;

            return false;
        }

        /// <summary>
        /// The target is taken again from the drop point, and the drop goes ahead only when
        /// DragOver allowed a Move and CanDrop still agrees.
        /// </summary>
        private void treeViewMenuEvents_DragDrop(object sender, DragEventArgs e)
        {
            Point point = treeViewMenuEvents.PointToClient(new Point(e.X, e.Y)); // Retrieve the client coordinates of the drag position.

            TreeNode dropTreeNode = treeViewMenuEvents.GetNodeAt(point); // The target node should be selected from the DragOver event.

            TreeNode dragTreeNode = (TreeNode)e.Data.GetData(typeof(TreeNode));

            if (dragTreeNode != null && dropTreeNode != null && (e.Effect == DragDropEffects.Move && CanDrop(dragTreeNode, dropTreeNode)))
            {
                treeViewMenuEvents.SuspendLayout();
                DoDrop(dragTreeNode, dropTreeNode);
                treeViewMenuEvents.ResumeLayout();
            }

            treeViewMenuEvents.Cursor = Cursors.Default;
            m_LblPos.Visible = false;
        }

        /// <summary>
        /// Moves the dragged menu to just after the drop target. The target's index is read after
        /// the removal, so it accounts for the shift: in Bar, A, B, C dragging A onto C gives Bar,
        /// B, C, A, and dragging C onto A gives Bar, A, C, B.
        /// </summary>
        private void DoDrop(TreeNode dragTreeNode, TreeNode dropTreeNode)
        {
            PopupMenu dragSettings = (PopupMenu)dragTreeNode.Tag;

            treeViewMenuEvents.Nodes.Remove(dragTreeNode);
            treeViewMenuEvents.Nodes.Insert(dropTreeNode.Index + 1, dragTreeNode);
            treeViewMenuEvents.SelectedNode = dragTreeNode;

            // Menus is reordered to match the tree; GlobalMenuModule.Elements keeps its order.
            GlobalMenuModule.Menus.Remove(dragSettings);
            int index = 0;
            // Dropping on the command bar, which has no PopupMenu, puts the menu first in Menus,
            // matching its place just after the bar in the tree; an IndexOf of -1 also ends up at
            // 0.
            if (dropTreeNode.Tag is PopupMenu)
            {
                index = GlobalMenuModule.Menus.IndexOf(dropTreeNode.Tag as PopupMenu) + 1;
            }
            GlobalMenuModule.Menus.Insert(index, dragSettings);
        }

        private void treeViewMenuEvents_DragLeave(object sender, EventArgs e)
        {
            treeViewMenuEvents.Cursor = Cursors.Default;
            m_LblPos.Visible = false;
        }

        /// <summary>
        /// Shows the move cursor and the insertion bar only when CanDrop accepts the target;
        /// otherwise the effect is None and the bar is hidden.
        /// </summary>
        private void treeViewMenuEvents_DragOver(object sender, DragEventArgs e)
        {
            Point point = treeViewMenuEvents.PointToClient(new Point(e.X, e.Y)); // Retrieve the client coordinates of the drag position.

            TreeNode dropTreeNode = treeViewMenuEvents.GetNodeAt(point); // The target node should be selected from the DragOver event.

            TreeNode dragTreeNode = (TreeNode)e.Data.GetData(typeof(TreeNode));

            #region Drag Cursor Managment

            if (dropTreeNode == null || dragTreeNode == null)
            {
                e.Effect = DragDropEffects.None;
                m_LblPos.Visible = false;
            }
            else
            {
                if (CanDrop(dragTreeNode, dropTreeNode))
                {
                    e.Effect = DragDropEffects.Move;

                    // The bar starts 20 pixels left of the target and sits on its bottom edge,
                    // marking the slot just after it.
                    m_LblPos.Left = dropTreeNode.Bounds.Left - 20;
                    m_LblPos.Top = dropTreeNode.Bounds.Bottom - 1;
                    m_LblPos.Visible = true;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                    m_LblPos.Visible = false;
                }
            }

            #endregion
        }

        /// <summary>
        /// Selects the node being dragged; only popup menu nodes start a drag, so the command bar
        /// and event children cannot be moved.
        /// </summary>
        private void treeViewMenuEvents_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode dragTreeNode = (TreeNode)e.Item; 
            if(dragTreeNode == null)
            {
            	return;
            }

            treeViewMenuEvents.SelectedNode = dragTreeNode;

            if (CanDrag(dragTreeNode))
            {
                // Move and Copy are both offered, but DragOver only ever sets Move, which is also
                // the only effect DragDrop accepts.
                treeViewMenuEvents.DoDragDrop(e.Item, DragDropEffects.Move | DragDropEffects.Copy);
            }
        }

        private bool CanDrag(TreeNode dragTreeNode)
        {
            if (!(dragTreeNode.Tag is PopupMenu))
                return false;
            return true;
        }

        /// <summary>
        /// A drop needs a top-level popup menu node as source and a different top-level node as
        /// target, so dropping on an event child is refused.
        /// </summary>
        private bool CanDrop(TreeNode dragTreeNode, TreeNode dropTreeNode)
        {
            if (!(dragTreeNode.Tag is PopupMenu))
                return false;
            // Nodes.Contains checks only the top-level collection.
            if (!treeViewMenuEvents.Nodes.Contains(dragTreeNode))
                return false;
            if (((PopupMenu)dragTreeNode.Tag) == null)
                return false;
            // A node dropped on itself stays where it is.
            if (dragTreeNode == dropTreeNode)
                return false;
            if (dropTreeNode.Level == 0)
                return true;
            
            return false;
        }

        #region IEditorContainerWindow Members

        Configurator.UI.Utils.Editors.ScintillaCodeEditor codeEditor;
        /// <summary>
        /// Created on first use and cached, so every editor request returns the same wrapper around
        /// the module editor and this form.
        /// </summary>
        ScintillaCodeEditor CodeEditor
        {
            get
            {
                if (codeEditor == null)
                    codeEditor = new ScintillaCodeEditor(m_ModuleEdit, this);
                return codeEditor;
            }
        }


        public IEditor GetActiveEditor()
        {
            return CodeEditor;
        }

        public IEnumerable<IEditor> GetAllEditors()
        {
            return new IEditor[] { CodeEditor };
        }
        
        public IEnumerable<IEditor> GetVisibleEditors()
        {
            return new IEditor[] { CodeEditor };
        }

        /// <summary>
        /// Adding or removing handlers does nothing; the active editor is always the one cached
        /// wrapper.
        /// </summary>
        public event EventHandler ActiveEditorChanged
        {
            add { }
            remove { }
        }

        #endregion

        #region ISupportsContextHelp Members

        public HelpCommand GetCommand()
        {
            // Follows ActiveControl through nested container controls to the innermost focused
            // control.
            Control control = this.ActiveControl;
            while ((control != null) && (control is ContainerControl))
            {
                control = ((ContainerControl)control).ActiveControl;
            }

            // See if our TreeView handles it
            if(control == treeViewMenuEvents)
            {
                HelpCommand command = null;
                // Walks from the selected node up through its parents, and the first Tag that
                // returns a help command wins; with none found, the editor's general topic is
                // used.
                for(TreeNode node = treeViewMenuEvents.SelectedNode; node != null; node = node.Parent)
                {
                    if(node.Tag is ISupportsContextHelp)
                    {
                        command = ((ISupportsContextHelp)node.Tag).GetCommand();
                        if(command != null)
                        {
                            break;
                        }
                    }
                }

                if(command != null)
                {
                    return command;
                }
            }
            
            return HelpCommand.CreateTopicCommand("GlobalMenuEditor");
        }
        #endregion

        /// <summary>
        /// Replaces the selected node with the rebuilt one at the same index, keeping its expanded
        /// state, then renames the handler procedures in the code and notifies the module; a node
        /// must be selected.
        /// </summary>
        private void ApplyMenuChangeInTree(string id, TreeNode newNode)
        {
            int treeIndex = treeViewMenuEvents.Nodes.IndexOf(treeViewMenuEvents.SelectedNode);
            treeViewMenuEvents.SuspendLayout();
            if(treeViewMenuEvents.SelectedNode.IsExpanded)
            {
            	newNode.Expand();
            }
            treeViewMenuEvents.Nodes.Remove(treeViewMenuEvents.SelectedNode);
            treeViewMenuEvents.Nodes.Insert(treeIndex, newNode);
            treeViewMenuEvents.SelectedNode = newNode;
            treeViewMenuEvents.ResumeLayout();

            RenameEvents(GlobalMenuModule.Elements.FirstOrDefault(fe => fe.Id == id));
            GlobalMenuModule.NotifyFormElementChanged();
        }

        /// <summary>
        /// Edits the selected popup menu's item tree in a modal dialog; on OK the FormMenu's
        /// handlers are reset from the menu's events and the node is rebuilt, and on Cancel the
        /// items are restored from the snapshot.
        /// </summary>
        private void tsmiMenuStructure_Click(object sender, EventArgs e)
        {
        	PopupMenu menu = treeViewMenuEvents.SelectedNode.Tag as PopupMenu;
        	// The flag is cleared and the snapshot taken before the dialog can change the items,
        	// in the same order as the properties path.
        	menu.IsConfigurationNode = false;
        	PopupMenuItemsRollback rollback = new PopupMenuItemsRollback(menu);
        	if(new MenuEditorForm(menu.MenuTree)
        	   {
        	   	Owner = MainForm.Current
        	   }.ShowDialog() == DialogResult.OK)
        	{
                var toChange = GlobalMenuModule.Elements.FirstOrDefault(fe => fe.Id == menu.Id) as FormMenu;
                toChange.SetScriptEventHandlers = menu.MenuEvents;
        		TreeNode newNode = CreateTreeNode(GlobalMenuModule.Elements.FirstOrDefault(fe => fe.Id == menu.Id));
        		
        		ApplyMenuChangeInTree(menu.Id, newNode);
                return;
            }
            else
            {
                rollback.RollBack();
            }
        }

        private void treeViewMenuEvents_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete works with any modifier; DeleteFromTree itself treats Shift alone as skipping
            // the confirmation.
            if (e.KeyCode == Keys.Delete)
            {
                DeleteFromTree();
                return;
            }

            if (e.Modifiers == 0)
            {
                // Enter with no modifiers opens the menu structure editor, but only for popup menu
                // nodes.
                if (e.KeyCode == Keys.Return)
                {
                    if (treeViewMenuEvents.SelectedNode != null && treeViewMenuEvents.SelectedNode.Tag is PopupMenu)
                    {
                        tsmiMenuStructure.PerformClick();
                        return;
                    }
                }
            }
        }

        private void treeViewMenuEvents_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // The tree is set to draw everything itself, so each node is painted here with the
            // form's image list.
            TreeViewHelper.DrawTreeNode((TreeView)sender, e, m_ElementsImageList);
        }
    }
}
