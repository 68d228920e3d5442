/*
 * Shows a configuration document as an editable tree in an MDI child window. The constructor
 * mounts the document's root TreeNode, and the tree's mouse, key and drag events, plus a context
 * menu rebuilt for each node by InitContextMenu, lead into the Add methods, Delete, EditProperties
 * and the methods that open editors. Most Add methods follow one pattern: find the target
 * collection from the selected node or its parent, create the item, get an Id from GetNewItemId
 * and show the properties dialog. Only when the dialog is confirmed is the item added, both to the
 * model's Nodes and to the TreeNode's Nodes, so the two hierarchies stay parallel. Drag-and-drop
 * moves, sorting and deletion also change the model and the view together, and a change of UI
 * language reapplies the menu captions and rebuilds the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Reflection;
using Configurator.Configuration;
using Configurator.Utils;
using Configurator.UI.Components;
using Configurator.UI.Utils;
using Configurator.UI.Utils.Editors;
using System.Windows.Interop;
using Group = Configurator.Configuration.Group;
using View = Configurator.Configuration.View;
using PropertyGridEx = Configurator.UI.Components.PropertyGridEx;

namespace Configurator.UI.Forms
{
	public partial class ConfigurationTreeForm : MdiChildBase, ISupportsContextHelp, IEditorContainerWindow
	{
		/// <summary>
		/// Both cursors are built once from cursor bytes stored in the program resources.
		/// GiveFeedback puts m_MoveCursor on the tree while a drag reports the Move effect, and
		/// MouseEnter restores the default cursor afterwards.
		/// </summary>
		private readonly Cursor m_CopyCursor;
		private readonly Cursor m_MoveCursor;
		/// <summary>
		/// Auto-scroll timer for drags. Its Tick handler scrolls the tree by one visible node when
		/// the pointer is within 30 pixels of the top or bottom edge, and DragDrop and DragLeave
		/// switch it off.
		/// </summary>
		private readonly Timer m_Timer;
		/// <summary>
		/// Drop-position marker: a thin bordered label placed just under the node that would
		/// receive a drop. DragOver shows it only while CanDrop accepts the target, and every other
		/// outcome hides it.
		/// </summary>
		private readonly Label m_LblPos;
		/// <summary>
		/// The document this form displays. Its TreeNode is the root mounted by UpdateTreeView, and
		/// it is also queried for form sizes, element usage and the main dictionaries.
		/// </summary>
		private readonly ConfigurationDocument m_Config;
		/// <summary>
		/// Balloon tooltip whose CurrentNode follows the node whose label or icon is under the
		/// pointer. It is reset to null when the pointer leaves the tree or the form is
		/// deactivated.
		/// </summary>
		private ConfigurationTreeFormBalloon tooltip;
		/// <summary>
		/// Image list that InitImageLists builds in code and assigns to the tree in place of the
		/// imageListTreeView created in InitializeComponent. A node's ImageIndex is a position in
		/// this list.
		/// </summary>
		private ImageList imageListTreeView_new;

		/// <summary>
		/// The order of the steps matters. InitializeComponent creates the controls that
		/// SetComponentText relabels and that InitImageLists gives images to, and the document gets
		/// its TreeForm back-reference before UpdateTreeView mounts its tree. Drag helpers, cursors
		/// and the tooltip come next, and the document's settings are applied last, once the tree
		/// exists.
		/// </summary>
		public ConfigurationTreeForm(ConfigurationDocument config)
		{
			InitializeComponent();
			SetComponentText();
			InitImageLists();
			// With this subscription, menu captions and the tree are refreshed whenever the
			// program language switches.
			Program.LanguageChanged += new EventHandler(Program_LanguageChanged);
			m_Config = config;
			config.TreeForm = this;
			if (config != null)
				UpdateTreeView();

			// A WinForms Timer starts disabled with the default 100 millisecond interval and
			// raises Tick on the UI thread, so timer_Tick can work with the tree directly.
			m_Timer = new Timer();
			m_Timer.Tick += new EventHandler(timer_Tick);
			m_LblPos = new Label();
			// Because the marker's parent is the tree, its Left and Top are tree client
			// coordinates, the same space as TreeNode.Bounds, which DragOver uses to place it.
			m_LblPos.Parent = treeViewConf;
			m_LblPos.BorderStyle = BorderStyle.FixedSingle;
			m_LblPos.Height = 4;
			m_LblPos.Width = 100;
			m_LblPos.Visible = false;
			// Cursor can be constructed from a stream of cursor file data, so each resource byte
			// array is wrapped in a MemoryStream.
			m_CopyCursor = new Cursor(new MemoryStream(Properties.Resources.copy));
			m_MoveCursor = new Cursor(new MemoryStream(Properties.Resources.move));
			tooltip = new ConfigurationTreeFormBalloon();
			config.ApplySettingsChanges();
		}

		/// <summary>
		/// Инициализирует - загружает картинки из ресурсов.
		/// </summary>
		private void InitImageLists()
		{
			// Each Images.Add appends to the list, so the call order fixes every image's index.
			// Configuration is 0 and CatalogGroupingMain is 38, the index that MakeMainGrouping
			// writes directly. Passing components places the list in the form's container, which
			// Dispose releases.
			imageListTreeView_new = new ImageList(components);
			imageListTreeView_new.TransparentColor = Color.Transparent;
			// A 32-bit colour depth keeps the per-pixel alpha of the images, so icons blend with
			// the background instead of relying on a transparent key colour.
			imageListTreeView_new.ColorDepth = ColorDepth.Depth32Bit;
			imageListTreeView_new.Images.Add("Configuration", Properties.Resources.IL_Configuration_0);
			imageListTreeView_new.Images.Add("Constants", Properties.Resources.IL_Constants_1);
			imageListTreeView_new.Images.Add("Catalogs", Properties.Resources.IL_Catalogs_2);
			imageListTreeView_new.Images.Add("Tables", Properties.Resources.IL_Tables_3);
			imageListTreeView_new.Images.Add("Group", Properties.Resources.IL_Group_4);
			imageListTreeView_new.Images.Add("Catalog", Properties.Resources.IL_Catalog_5);
			imageListTreeView_new.Images.Add("Requisite", Properties.Resources.IL_Requisite_6);
			imageListTreeView_new.Images.Add("Constant", Properties.Resources.IL_Constant_7);
			imageListTreeView_new.Images.Add("Table", Properties.Resources.IL_Table_8);
			imageListTreeView_new.Images.Add("Document", Properties.Resources.IL_Document_9);
			imageListTreeView_new.Images.Add("ElementHead", Properties.Resources.IL_ElementHead_10);
			imageListTreeView_new.Images.Add("ElementTable", Properties.Resources.IL_ElementTable_11);
            // An entry with an empty key cannot be fetched by name but still takes a slot, which
            // keeps every later image at its expected index.
            imageListTreeView_new.Images.Add("", Properties.Resources.IL_12);
            imageListTreeView_new.Images.Add("", Properties.Resources.IL_13);
			imageListTreeView_new.Images.Add("ElementFormGroup", Properties.Resources.IL_ElementFormGroup_14);
			imageListTreeView_new.Images.Add("FormSizesGroup", Properties.Resources.IL_FormSizesGroup_15);
			imageListTreeView_new.Images.Add("FormSize", Properties.Resources.IL_FormSize_16);
			imageListTreeView_new.Images.Add("ConfigurationForm", Properties.Resources.IL_ConfigurationForm_17);
			imageListTreeView_new.Images.Add("FormDesign", Properties.Resources.IL_FormDesign_18);
			imageListTreeView_new.Images.Add("ElementTableGroup", Properties.Resources.IL_ElementTableGroup_19);
			imageListTreeView_new.Images.Add("DialogFormGroup", Properties.Resources.IL_DialogFormGroup_20);
			imageListTreeView_new.Images.Add("ReportFormGroup", Properties.Resources.IL_ReportFormGroup_21);
            imageListTreeView_new.Images.Add("", Properties.Resources.IL_22);
			imageListTreeView_new.Images.Add("CodeRequisite", Properties.Resources.IL_CodeRequisite_23);
			imageListTreeView_new.Images.Add("Enumerations", Properties.Resources.IL_Enumerations_24);
			imageListTreeView_new.Images.Add("Enumeration", Properties.Resources.IL_Enumeration_25);
			imageListTreeView_new.Images.Add("EnumerationElement", Properties.Resources.IL_EnumerationElement_26);
			imageListTreeView_new.Images.Add("PrintFormGroup", Properties.Resources.IL_PrintFormGroup_27);
			imageListTreeView_new.Images.Add("PrintForm", Properties.Resources.IL_PrintForm_28);
			imageListTreeView_new.Images.Add("Numerators", Properties.Resources.IL_Numerators_29);
			imageListTreeView_new.Images.Add("NumeratorBlack", Properties.Resources.IL_NumeratorBlack_30);
			imageListTreeView_new.Images.Add("NumeratorRed", Properties.Resources.IL_NumeratorRed_31);
            imageListTreeView_new.Images.Add("", Properties.Resources.IL_32);
            imageListTreeView_new.Images.Add("", Properties.Resources.IL_33);
            imageListTreeView_new.Images.Add("", Properties.Resources.IL_34);
			imageListTreeView_new.Images.Add("CatalogGroupingGroup", Properties.Resources.IL_CatalogGroupingGroup_35);
			imageListTreeView_new.Images.Add("CatalogGrouping", Properties.Resources.IL_CatalogGrouping_36);
			imageListTreeView_new.Images.Add("CatalogElements", Properties.Resources.IL_CatalogElements_37);
			imageListTreeView_new.Images.Add("CatalogGroupingMain", Properties.Resources.IL_CatalogGroupingMain_38);
			imageListTreeView_new.Images.Add("Folder", Properties.Resources.IL_Folder_39);
			imageListTreeView_new.Images.Add("Resources", Properties.Resources.IL_Resources_40);
			imageListTreeView_new.Images.Add("Images", Properties.Resources.IL_Images_41);
			imageListTreeView_new.Images.Add("ConfigurationImage", Properties.Resources.IL_ConfigurationImage_42);
			imageListTreeView_new.Images.Add("Dictionaries", Properties.Resources.IL_Dictionaries_43);
			imageListTreeView_new.Images.Add("Dictionary", Properties.Resources.IL_Dictionary_44);
			imageListTreeView_new.Images.Add("DictionaryMain", Properties.Resources.IL_DictionaryMain_45);
			imageListTreeView_new.Images.Add("GlobalModule", Properties.Resources.IL_GlobalModule_46);
			imageListTreeView_new.Images.Add("Fonts", Properties.Resources.IL_Fonts_47);
			// From here on, every node icon resolves against the order set above.
			treeViewConf.ImageList = imageListTreeView_new;
		}
		/// <summary>
		/// Called when [program_ language changed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		void Program_LanguageChanged(object sender, EventArgs e)
		{
			// Captions are reapplied first, then the tree is rebuilt from the document so node
			// labels can pick up the new language. Without a document only the menu changes.
			SetComponentText();
			if (m_Config != null)
				UpdateTreeView();
		}

		#region Обработчики событий

        /// <summary>
        /// Wired to the Properties menu item. Alt+Enter in treeViewConf_KeyDown takes the same
        /// EditProperties path.
        /// </summary>
        private void toolStripMenuItemEdit_Click(object sender, EventArgs e)
        {
            EditProperties();
        }

		private void toolStripMenuItemDelete_Click(object sender, System.EventArgs e)
		{
			Delete();
		}

		/// <summary>
		/// Wired to the Add catalog menu item despite the handler's name.
		/// </summary>
		private void toolStripMenuItemAddDirectory_Click(object sender, System.EventArgs e)
		{
			AddCatalog();
		}

		private void toolStripMenuItemAddRequisite_Click(object sender, System.EventArgs e)
		{
			AddRequisite();
		}

		private void toolStripMenuItemAddConstant_Click(object sender, System.EventArgs e)
		{
			AddConstant();
		}

		private void toolStripMenuItemAddTable_Click(object sender, System.EventArgs e)
		{
			AddTable();
		}

		private void toolStripMenuItemAddDocument_Click(object sender, System.EventArgs e)
		{
			AddDocument();
		}

		private void toolStripMenuItemAddFormSize_Click(object sender, System.EventArgs e)
		{
			AddFormSize();
		}

		private void toolStripMenuItemAddFormSizeFromList_Click(object sender, EventArgs e)
		{
			AddFormSizesFromList();
		}

		private void toolStripMenuItemAddGlobalModule_Click(object sender, EventArgs e)
		{
			AddGlobalModule();
		}
		
		private void toolStripMenuItemAddForm_Click(object sender, System.EventArgs e)
		{
			AddForm();
		}

		private void toolStripMenuItemFormEditor_Click(object sender, System.EventArgs e)
		{
			FormEditor();
		}

		private void toolStripMenuItemAddFormDesign_Click(object sender, System.EventArgs e)
		{
			AddFormDesign();
		}

		/// <summary>
		/// Wired to the Add table part item and delegates to AddElementTable.
		/// </summary>
		private void toolStripMenuItemAddDocumentTable_Click(object sender, EventArgs e)
		{
			AddElementTable();
		}
        
        private void toolStripMenuItemAddName_Click(object sender, EventArgs e)
        {
            AddName();
        }

		private void toolStripMenuItemAddCode_Click(object sender, EventArgs e)
		{
			AddCode();
		}

		private void toolStripMenuItemAddEnumeration_Click(object sender, EventArgs e)
		{
			AddEnumeration();
		}
		private void toolStripMenuItemAddEnumerationElement_Click(object sender, EventArgs e)
		{
			AddEnumerationElement();
		}

        private void toolStripMenuItemAddPrintForm_Click(object sender, EventArgs e)
        {
            AddPrintForm();
        }

        private void toolStripMenuItemPrintFormEditor_Click(object sender, EventArgs e)
        {
            PrintFormEditor();
        }

		private void toolStripMenuItemAddNumerator_Click(object sender, EventArgs e)
		{
			AddNumerator();
		}

		private void toolStripMenuItemAddGrouping_Click(object sender, EventArgs e)
		{
			AddGrouping();
		}

		private void toolStripMenuItemMakeMain_Click(object sender, EventArgs e)
		{
			MakeMainGrouping();
		}

		/// <summary>
		/// Wired to the Add group menu item, which creates a Folder.
		/// </summary>
		private void toolStripMenuItemAddGroup_Click(object sender, EventArgs e)
		{
			AddFolder();
		}

		private void toolStripMenuItemAddImage_Click(object sender, EventArgs e)
		{
			AddImage();
		}

		/// <summary>
		/// The body is empty. The work of this item is done by its two sub-items, New and File.
		/// </summary>
		private void toolStripMenuItemAddDictionary_Click(object sender, EventArgs e)
		{
		}

		private void toolStripMenuItemAddNewDictionary_Click(object sender, EventArgs e)
		{
			AddNewDictionary();
		}

		private void toolStripMenuItemAddDictionaryFile_Click(object sender, EventArgs e)
		{
			AddDictionaryFile();
		}

		private void toolStripMenuItemMakeCurrent_Click(object sender, EventArgs e)
		{
			MakeCurrentDictionary();
		}

		private void toolStripMenuItemEditIndexes_Click(object sender, EventArgs e)
		{
			// Edit indexes is made visible only for INodeWithIndexes nodes; a node of another type
			// simply returns here.
			INodeWithIndexes indexedNode = treeViewConf.SelectedNode.Tag as INodeWithIndexes;
			if (indexedNode == null)
				return;

			IEnumerable<Index> indexes = indexedNode.Indexes;
			// IndexesWindow.Edit returns a sequence, and the node is updated only when that
			// sequence is a different instance from the one passed in. Getting the same reference
			// back leaves the indexes untouched.
			IEnumerable<Index> newIndexes = IndexesWindow.Edit(indexes, indexedNode);
			if (newIndexes != indexes)
				indexedNode.Indexes = newIndexes;

		}

		private void toolStripMenuItemExportDictionary_Click(object sender, EventArgs e)
		{
			// The Export item is shown only for Dictionary nodes, which is why the selected node's
			// tag is cast directly.
			Dictionary dict = (Dictionary)treeViewConf.SelectedNode.Tag;
			SaveFileDialog sd = new SaveFileDialog();
			// The filter has the "description|pattern" form: the localized label for dictionary
			// files, then a wildcard on the configured language extension. The suggested file name
			// is the dictionary's own FileName.
			sd.Filter = Program.Language["DictionaryFiles"] + "|*" + Settings.LanguageExtension;
			sd.FileName = dict.FileName;
			// The using block disposes the dialog whether or not the export runs.
			using (sd)
			{
				if (sd.ShowDialog() == DialogResult.OK)
				{
					dict.ExportToFile(sd.FileName);
				}
			}
		}

		private void toolStripMenuItemAddMenu_Click(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Редактор меню
		/// </summary>
		private void toolStripMenuItemMenuEditor_Click(object sender, EventArgs e)
		{
			FormMenuEditor();
		}

		/// <summary>
		/// Копирует строку человекопонятного id настройки в буфер обмена
		/// </summary>
		private void toolStripMenuItemCopyID_Click(object sender, EventArgs e)
		{
			// Copies the node's full path, joined with underscores and lower-cased. The Copy item
			// below copies the Id instead.
			CopyIdConfigNode(treeViewConf.SelectedNode.Tag as ConfigurationNode);
		}

		private void toolStripMenuItemCopy_Click(object sender, EventArgs e)
		{
			// Copy is shown only when CanCopyId accepts the node, the same test the Ctrl+C
			// shortcut uses.
			CopyId((ConfigurationNode)treeViewConf.SelectedNode.Tag);
		}

		private void toolStripMenuItemCollapseAll_Click(object sender, EventArgs e)
		{
			CollapseChildrenNodes();
		}

		private void toolStripMenuItemExpandAll_Click(object sender, EventArgs e)
		{
			ExpandChildrenNodes();
		}

		private void toolStripMenuItemSortInAlphabeticalOrder_Click(object sender, EventArgs e)
		{
			// Both sort items reorder the selected node's direct children in place; the boolean
			// chooses ascending or descending order.
			SortChildNodesAlphabetically(treeViewConf.SelectedNode, false);
		}

		private void toolStripMenuItemSortInReverseAlphabeticalOrder_Click(object sender, EventArgs e)
		{
			SortChildNodesAlphabetically(treeViewConf.SelectedNode, true);
		}
		/// <summary>
		/// Нажатие на кнопку в дереве настроек
		/// </summary>
		private void treeViewConf_KeyDown(object sender, KeyEventArgs e)
		{
			// Keys act on the selected node. With no selection, or a selected node with a null
			// tag, the keystroke is ignored.
			if (treeViewConf.SelectedNode == null)
				return;

			ConfigurationNode configNode = (ConfigurationNode)treeViewConf.SelectedNode.Tag;
			if (configNode == null)
				return;

			// Delete is tested before the modifier check, so Shift+Delete also reaches Delete,
			// which reads the Shift state itself to skip confirmation prompts.
			if (e.KeyCode == Keys.Delete)
				Delete();
			else if (e.Modifiers == Keys.None)
			{
				if (e.KeyCode == Keys.Insert)
				{
					// Insert goes through Add, which picks the kind of item to create from the
					// selected node.
					Add();
				}
				else if (e.KeyCode == Keys.F2)
				{
					// F2 starts in-place renaming of the property that serves as the node's id. It
					// needs a node that can be deleted or has no parent, and the property must
					// carry a PropertyAttribute that is not ReadOnly.
					PropertyInfo prop = GetIdProperty(configNode);

					if (configNode.CanDelete || configNode.Parent == null)
					{
						PropertyGridEx.PropertyAttribute attr = GetPropertyAttribute(prop);

						if (attr != null && !attr.ReadOnly)
						{
							// LabelEdit is switched on just for this edit, and AfterLabelEdit
							// switches it off again.
							treeViewConf.LabelEdit = true;
							//сохраняется текст который был, без доп. информации о типе дисп. элементов
							treeViewConf.SelectedNode.Text = prop.GetValue(configNode, null).ToString();

							// BeginEdit opens the label editor on the bare id text placed in the
							// node just above.
							treeViewConf.SelectedNode.BeginEdit();
						}
					}
				}
				else if (e.KeyCode == Keys.Return)
				{
					// Enter opens the node's own editor. The return value is ignored here, whereas
					// the double-click handler expands or collapses the node when no editor opens.
					configNode.ShowNodeEditor();
				}
			}
			else if (e.Modifiers == Keys.Alt && e.KeyCode == Keys.Return)
			{
				// InitContextMenu runs without showing the menu, so the enabled state of the
				// Properties item decides whether Alt+Enter may open the properties editor. The
				// key and the menu therefore follow the same rules.
				InitContextMenu(treeViewConf.SelectedNode);
				if (toolStripMenuItemProperties.Enabled)
				{
					EditProperties();
				}
			}
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
			{
				// Ctrl+C copies the id only for the node types CanCopyId lists.
				if (CanCopyId(configNode))
				{
					CopyId(configNode);
				}
			}
		}

		private static PropertyGridEx.PropertyAttribute GetPropertyAttribute(PropertyInfo idProp)
		{
			// Reads the first PropertyGridEx.PropertyAttribute on the id property, inherited
			// declarations included. The result is null when the property carries none.
			object[] attrs = null;
			if (idProp != null)
			{
				attrs = idProp.GetCustomAttributes(typeof(PropertyGridEx.PropertyAttribute), true);
			}
			PropertyGridEx.PropertyAttribute attr = null;
			if (attrs.Length > 0)
				attr = attrs[0] as PropertyGridEx.PropertyAttribute;
			return attr;
		}

		private static PropertyInfo GetIdProperty(ConfigurationNode node)
		{
			// Uses the node's runtime type, so an attribute on the concrete subclass decides which
			// property is the id.
			return GetIdProperty(node.GetType());
		}

		private static PropertyInfo GetIdProperty(Type nodeType)
		{
			// The id property defaults to the name "Id". A ConfigurationNodeMetadataAttribute on
			// the type, inherited ones included, can name another property, and GetProperty
			// returns null when the type has no public property with that name.
			object[] attrs = nodeType.GetCustomAttributes(typeof(ConfigurationNodeMetadataAttribute), true);
			string idProperty = "Id";
			if (attrs != null && attrs.Length > 0)
				idProperty = ((ConfigurationNodeMetadataAttribute)attrs[0]).IdProperty;

			return nodeType.GetProperty(idProperty);
		}

		/// <summary>
		/// Окончание редактирования имени настройки.
		/// </summary>
		private void treeViewConf_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			// The id property is looked up from the node's runtime type; it is the same property
			// whose value F2 put into the label before editing.
			PropertyInfo prop = GetIdProperty((ConfigurationNode)e.Node.Tag);

			// A null Label means the edit ended with no new text, for example when it was
			// cancelled. Nothing is validated then, and only the cleanup at the end runs.
			if ((e.Node.Tag is ConfigurationNode) && (e.Label != null))
			{
				string oldName;
				// Renaming to the current value is skipped. Otherwise the checks below run in
				// order, and the first one that fails shows its message and keeps the old name.
				if ((oldName = prop.GetValue(e.Node.Tag, null).ToString()) != e.Label)
				{
					IUniqItemCollection uic = null;
					// The uniqueness scope is the parent collection. For an item inside a folder
					// it is the folder's own parent, so a name must be unique across the whole
					// group, folders included.
					if (e.Node.Parent != null)
					{
						if (e.Node.Parent.Tag is Folder)
							uic = (e.Node.Parent.Tag as Folder).Parent as IUniqItemCollection;
						else
							uic = e.Node.Parent.Tag as IUniqItemCollection;
					}
					// CanAddItem refuses a name that is already used in that scope.
					if (uic != null && !uic.CanAddItem(e.Label))
					{
						WindowManager.ShowErrorMessage(String.Format(Program.Language["CTF_DuplicateId"], e.Label), WindowManager.AdditionalInfoElementType.None);
					}
					else if (uic != null && GetReservedChildIds(uic as ConfigurationNode).Any(id => String.Equals(id, e.Label, StringComparison.OrdinalIgnoreCase)))
					{
						// Reached when the new label equals, ignoring case, one of the
						// GetReservedChildIds of the scope. For a requisite in a catalog's
						// ElementHead, "code" is refused because "Code" is reserved there.
						WindowManager.ShowErrorMessage(String.Format(Program.Language["UN_ReservedNameMessage"], e.Label), WindowManager.AdditionalInfoElementType.None);
					}
					else
					{
						PropertyGridEx.PropertyAttribute pga = GetPropertyAttribute(prop);
						// The property's InputFilter regex is applied ignoring case and in
						// Singleline mode, and InputFilterMessage is the language key of the error
						// text.
						if (pga != null && !String.IsNullOrEmpty(pga.InputFilter) && !Regex.IsMatch(e.Label, pga.InputFilter, RegexOptions.IgnoreCase | RegexOptions.Singleline))
						{
							WindowManager.ShowErrorMessage(Program.Language[pga.InputFilterMessage], WindowManager.AdditionalInfoElementType.None);
						}
						else
						{
							// An accepted rename runs in this order: the property is set, form
							// elements bound to the old name are updated, and dependencies on the
							// old type name are renamed across the current document.
							prop.SetValue(e.Node.Tag, e.Label, null);
							((ConfigurationNode)e.Node.Tag).UpdateBindedFormElements(oldName);
							ConfigurationDocument.Current.RenameTypeDependencies(oldName, e.Label, e.Node.Tag.GetType());
						}
					}
				}
			}
			// Runs whether or not the rename was accepted. Editing mode is switched off,
			// CancelEdit stops the tree from keeping the typed label, and the node text is
			// restored from the model's Text, which can differ from the bare id F2 showed.
			treeViewConf.LabelEdit = false;
			e.CancelEdit = true;
			treeViewConf.SelectedNode.Text = ((ConfigurationNode)e.Node.Tag).Text;
		}

		/// <summary>
		/// Выбор новой ноды в дереве.
		/// </summary>
		private void treeViewConf_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Keeps the main window's status text in step with the selection.
			UpdateStatusBar(e.Node);
		}

		/// <summary>
		/// Двойной клик по ноде в дереве.
		/// </summary>
		private void treeViewConf_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// The clicked node is selected first so that the editor and the status bar act on it.
			// InitializeComponent sets ToggleNodeOnDoubleClick to false, so the node expands or
			// collapses only here, when ShowNodeEditor reports that no editor was opened.
			treeViewConf.SelectedNode = e.Node;
			if (!((ConfigurationNode)treeViewConf.SelectedNode.Tag).ShowNodeEditor())
				e.Node.Toggle();
			UpdateStatusBar(e.Node);
		}

		private void treeViewConf_MouseMove(object sender, MouseEventArgs e)
		{
			// Hides a drop marker left over from a drag once no node lies under the pointer.
			if (m_LblPos.Visible)
				if (treeViewConf.GetNodeAt(treeViewConf.PointToClient((new Point(e.X, e.Y)))) == null)
					m_LblPos.Visible = false;
			


			// GetNodeAt matches anywhere on a node's row, so the hit is kept only when the pointer
			// is on the label bounds or on the icon rectangle from GetTreeNodeImageRectangle.
			// Otherwise the tooltip is given null.
			TreeNode curNode = treeViewConf.GetNodeAt(e.X, e.Y);

			if (curNode != null)
				if (!curNode.Bounds.Contains(e.X, e.Y) && !GetTreeNodeImageRectangle(curNode).Contains(e.X, e.Y))
					curNode = null;

			tooltip.CurrentNode = curNode;
		}

		/// <summary>
		/// Right-click mouse handler.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event parameters.</param>
		private void treeViewConf_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// A right-click selects the node first, because menu actions read
			// treeViewConf.SelectedNode. The menu is then fitted to that node and shown at the
			// click point in tree coordinates.
			if (e.Button == MouseButtons.Right)
			{
				treeViewConf.SelectedNode = e.Node;
				InitContextMenu(e.Node);
				contextMenuStrip.Show((Control)sender, e.X, e.Y);
			}
		}

		#endregion

		#region DnD

		private void treeViewConf_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// The dragged node becomes the selection, and only node types accepted by CanDrag
			// start a drag. The TreeNode itself is the drag data, which DragOver and DragDrop read
			// back with GetData(typeof(TreeNode)).
			TreeNode tn = (TreeNode)e.Item;
			if (tn == null) return;
			treeViewConf.SelectedNode = tn;

			if (CanDrag(tn))
				treeViewConf.DoDragDrop(e.Item, DragDropEffects.Move);
		}

		private void treeViewConf_DragOver(object sender, DragEventArgs e)
		{
			// DragEventArgs gives screen coordinates, so they are converted to tree client
			// coordinates before the hit test.
			TreeNode targetNode = treeViewConf.GetNodeAt(treeViewConf.PointToClient(new Point(e.X, e.Y)));
			TreeNode sourceNode = (TreeNode)e.Data.GetData(typeof(TreeNode));

			// A drop is refused when nothing lies under the pointer or the data holds no TreeNode.
			if (targetNode == null || sourceNode == null)
			{
				e.Effect = DragDropEffects.None;
				m_LblPos.Visible = false;
				return;
			}

			if (CanDrop(sourceNode, targetNode))
			{
				e.Effect = DragDropEffects.Move;

				// The marker sits one pixel above the target's bottom edge and starts 20 pixels
				// left of its label.
				m_LblPos.Left = targetNode.Bounds.Left - 20;
				m_LblPos.Top = targetNode.Bounds.Bottom - 1;
				m_LblPos.Visible = true;
				// When the dragged node may go inside the target, the target is expanded so its
				// children are visible before the drop.
				if (CanInsertInto(sourceNode, targetNode))
				{
					targetNode.Expand();
				}
			}
			else
			{
				e.Effect = DragDropEffects.None;
				m_LblPos.Visible = false;
			}
		}

		private void treeViewConf_DragDrop(object sender, DragEventArgs e)
		{
			// Same conversion as in DragOver; the effect chosen there arrives here in e.Effect.
			TreeNode targetNode = treeViewConf.GetNodeAt(treeViewConf.PointToClient(new Point(e.X, e.Y)));
			TreeNode sourceNode = (TreeNode)e.Data.GetData(typeof(TreeNode));

			if (sourceNode != null && targetNode != null && e.Effect == DragDropEffects.Move)
			{
				// When both placements are allowed, inserting inside the target wins over
				// inserting after it.
				if (CanInsertInto(sourceNode, targetNode))
				{
					treeViewConf.SuspendLayout();
					InsertInto(sourceNode, targetNode);
					treeViewConf.ResumeLayout();
				}
				else if (CanInsertNear(sourceNode, targetNode))
				{
					treeViewConf.SuspendLayout();
					InsertNear(sourceNode, targetNode);
					treeViewConf.ResumeLayout();
				}
			}

			// Drag state is cleared on every drop, accepted or not.
			m_Timer.Enabled = false;
			treeViewConf.Cursor = Cursors.Default;
			m_LblPos.Visible = false;
		}

		private void treeViewConf_DragEnter(object sender, DragEventArgs e)
		{
		}

		private void treeViewConf_DragLeave(object sender, EventArgs e)
		{
			// Leaving the tree in the middle of a drag clears the same state as a drop.
			m_Timer.Enabled = false;
			treeViewConf.Cursor = Cursors.Default;
			m_LblPos.Visible = false;
		}

		private void treeViewConf_GiveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			// During a Move, the custom move cursor replaces the tree's cursor and the system
			// cursors are suppressed; any other effect falls back to the default cursors.
			if (e.Effect == DragDropEffects.Move)
			{
				e.UseDefaultCursors = false;
				treeViewConf.Cursor = m_MoveCursor;
			}
			else
				e.UseDefaultCursors = true;
		}

		private void treeViewConf_MouseEnter(object sender, EventArgs e)
		{
			// Restores the default cursor that GiveFeedback may have left on the tree after a
			// drag.
			treeViewConf.Cursor = Cursors.Default;
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			// The pointer is converted with the form's PointToClient, and the 30-pixel bands are
			// measured against the tree height. With the tree filling a 734 by 612 client area, a
			// Y of 590 lies past 582 and scrolls down one node.
			System.Drawing.Point pos = PointToClient(Control.MousePosition);

			TreeNode pnode = treeViewConf.GetNodeAt(pos);
			// With no node under the pointer there is nothing to scroll from.
			if (pnode == null) return;

			if (pos.Y < 30)
			{
				if (pnode.PrevVisibleNode != null)
				{
					// Calling EnsureVisible on the neighbouring visible node scrolls by one row,
					// and Invalidate repaints the tree.
					pnode = pnode.PrevVisibleNode;
					pnode.EnsureVisible();
					treeViewConf.Invalidate();

				}
			}
			else if (pos.Y > treeViewConf.Size.Height - 30)
			{
				if (pnode.NextVisibleNode != null)
				{
					pnode = pnode.NextVisibleNode;
					pnode.EnsureVisible();
					treeViewConf.Invalidate();

				}
			}
		}

		#endregion

		/// <summary>
		/// Можно ли перетаскивать заданный элемент.
		/// </summary>
		/// <remarks>
		/// Перетаскивать можно все структурные элементы кроме системных:
		/// - столбцов и строк справочника и документа
		/// - разделегателей групп форм
		/// - элементов таблицы в форме документа
		/// - заголовка и табличной части формы документа с предопределенными
		/// столбцом и строкой
		/// </remarks>
		private static bool CanDrag(TreeNode treeNode)
		{
			// A whitelist tested with is, so subclasses of each listed type can be dragged too.
			// Types absent from the list, such as main groups and groups, cannot start a drag.
			object obj = treeNode.Tag;
			if (obj is Constant) return true;
            if (obj is Folder) return true;
			if (obj is Catalog) return true;
			if (obj is Document) return true;
			if (obj is Table) return true;
			if (obj is Numerator) return true;
			if (obj is Enumeration) return true;
			if (obj is EnumerationElement) return true;
			if (obj is Requisite) return true;
			if (obj is FormDesign) return true;
			if (obj is FormSize) return true;
			if (obj is ConfigurationForm) return true;
			if (obj is ConfigurationImage) return true;
			if (obj is Dictionary) return true;
			if (obj is FontNode) return true;
            if (obj is Configurator.Configuration.FormElements.PopupMenu) return true;
			if (obj is ReportForm) return true;
			if (obj is ConfigurationImageList) return true;
			if (obj is ElementTable) return true;
			if (obj is SecondaryGlobalModule) return true;

			return false;
		}

		/// <summary>
		/// Можно ли перетащить один элемент в другой как субэлемент.
		/// </summary>
		/// <remarks>
		/// При переносе субэлемент удаляется из своего родителя и
		/// добавляется в родителя-коллекцию
		/// 
		/// Если перетаскивается элемент папки, то элемент может
		/// перенестись в мегагруппу при условии что элемент может там находиться
		/// или в родителя папки.
		/// Самой папки мегагруппа может переносится куда угодно.
		/// 
		/// Мегагруппы при этом не перетаскиваются
		/// </remarks>
		private static bool CanInsertInto(TreeNode dragTreeNode, TreeNode dropTreeNode)
		{
			if (!(dragTreeNode.Tag is INode) || !(dropTreeNode.Tag is INode))
				return false;

			// Both tags must be INode. A folder may be dropped only onto its own parent, which
			// moves it to the top of that parent, so this check never places a folder inside
			// another node.
			INode dragNode = (INode)dragTreeNode.Tag;
			INode targNode = (INode)dropTreeNode.Tag;

			//перетаскиваем папку
			if (dragNode is Folder)
			{
				//в родителя папки
				if (dragNode.Parent == targNode)
					return true;
				else
					return false;
			}

			//перетаскиваем элемент в папку который лежит в том же родителе
			if (targNode is Folder)
			{
				// Example: constant C and folder F both lie directly under the Constants group.
				// Dropping C on F is accepted because they share a parent.
				if (targNode.Parent == dragNode.Parent)
					return true;
			}

			//перетаскиваем элемент в папку которая лежит в том же родителе
			if (targNode is Folder)
				if (dragNode.Parent is Folder)
					if (dragNode.Parent.Parent == targNode.Parent)
						return true;

			//перетаскиваем элемент в папку которая лежит в папке родителе
			if (dragNode.Parent is Folder)
				if (dragNode.Parent.Parent == targNode)
					return true;

			//перетаскиваем элемент в родителя
			if (dragNode.Parent == targNode)
				return true;

			return false;
		}

		/// <summary>
		/// Можно ли перетащить один элемент рядом с другим.
		/// </summary>
		private static bool CanInsertNear(TreeNode dragTreeNode, TreeNode dropTreeNode)
		{
			// Accepts placing the dragged node after the target when both end up in the same
			// group. That covers plain siblings, items in two folders of one parent, an item
			// leaving its folder for a spot beside a member of the group, and an item entering a
			// folder beside one of its members.
			if (!(dragTreeNode.Tag is INode) || !(dropTreeNode.Tag is INode))
				return false;

			INode dragNode = (INode)dragTreeNode.Tag;
			INode targNode = (INode)dropTreeNode.Tag;

			if (dragNode == null || targNode == null)
				return false;

			if (dragNode.Parent is Folder && targNode.Parent is Folder)
			{
				INode dragFolder = dragNode.Parent;
				INode targFolder = targNode.Parent;

				// Two folders count as siblings only when both have a parent and it is the same
				// one.
				if (dragFolder.Parent != null && targFolder.Parent != null)
					if (dragFolder.Parent == targFolder.Parent)
						return true;
			}

			if (dragNode.Parent is Folder)
			{
				INode dragFolder = dragNode.Parent;
				if (dragFolder.Parent != null && dragFolder.Parent == targNode.Parent)
					return true;
			}

			if (targNode.Parent is Folder)
			{
				if (dragNode is Folder)
					return false;

				// A folder dropped beside a member of a folder is refused here before the
				// shared-parent test.
				INode targFolder = targNode.Parent;

				if (targFolder.Parent != null && targFolder.Parent == dragNode.Parent)
					return true;
			}

			if (dragNode.Parent == targNode.Parent)
				return true;

			return false;
		}

		private static void InsertInto(TreeNode dragTreeNode, TreeNode dropTreeNode)
		{
			// Model and view move together: each is detached from its old place and inserted at
			// index 0 of the target, so the child order stays identical in the TreeNode and the
			// configuration node.
			ConfigurationNode sourceNode = (ConfigurationNode)dragTreeNode.Tag;
			ConfigurationNode targetNode = (ConfigurationNode)dropTreeNode.Tag;

			if (sourceNode == null || targetNode == null)
				return;

			dragTreeNode.Remove();
			sourceNode.Remove();

			dropTreeNode.Nodes.Insert(0, dragTreeNode);
			targetNode.Nodes.Insert(0, sourceNode);

			// The target is expanded so the moved node is visible.
			dropTreeNode.Expand();
		}

		private static void InsertNear(TreeNode dragTreeNode, TreeNode dropTreeNode)
		{
			ConfigurationNode sourceNode = (ConfigurationNode)dragTreeNode.Tag;
			ConfigurationNode targetNode = (ConfigurationNode)dropTreeNode.Tag;

			if (sourceNode == null || targetNode == null)
				return;

			// The model's new parent is the target's model parent, and the view's new parent is
			// the target's TreeNode parent.
			ConfigurationNode targetNodeParent = (ConfigurationNode)targetNode.Parent;
			TreeNode dropTreeNodeParent = dropTreeNode.Parent;

			//если родитель не определен - выходим
			if (targetNodeParent == null && dropTreeNodeParent == null)
				return;

			dragTreeNode.Remove();
			sourceNode.Remove();

			// The index is read after the dragged node has been removed, so it is valid for both
			// lists as long as their orders match. Example: with siblings A, B, C, D and A dropped
			// on C, the list after removal is B, C, D with C at 1, so A goes to 2, giving B, C, A,
			// D in both lists.
			int index = dropTreeNodeParent.Nodes.IndexOf(dropTreeNode) + 1;
			dropTreeNodeParent.Nodes.Insert(index, dragTreeNode);
			targetNodeParent.Nodes.Insert(index, sourceNode);
		}


		/// <summary>
		/// Можно ли перетащить один элемент в другой.
		/// </summary>
		/// <remarks>Элемент можно перетащить в другой элемент если:
		///  - можно перетащить один элемент в другой как субэлемент
		///  - можно перетащить один элемент рядом с другим
		/// </remarks>
		private static bool CanDrop(TreeNode dragTreeNode, TreeNode dropTreeNode)
		{
			// Near is tried first, but either answer allows the drop; DragDrop decides the
			// placement and prefers Into.
			if (CanInsertNear(dragTreeNode, dropTreeNode)) return true;
			if (CanInsertInto(dragTreeNode, dropTreeNode)) return true;

			return false;
		}

		/// <summary>
		/// Проверяет, является ли элемент группой указанного типа.
		/// </summary>
		private static bool IsMainGroupOfType(object item, MainGroupType type)
		{
			// Returns false for anything that is not a MainGroup, null included.
			return ((item is MainGroup) && (((MainGroup)item).MainGroupType == type));
		}

		private static bool CanCopyId(ConfigurationNode node)
		{
			// Type whitelist that controls the Copy menu item and the Ctrl+C shortcut.
			return (node is ConfigurationDocument) || (node is ConfigurationModule) || (node is Constant) || (node is Catalog) || (node is Requisite) || (node is ElementTable)
				|| (node is CatalogGrouping) || (node is Document) || (node is Numerator) || (node is Enumeration) || (node is EnumerationElement) || (node is FormSize) || (node is FormDesign)
				|| (node is ConfigurationImageList) || (node is Dictionary) || (node is FontNode);
		}

		private static void CopyId(ConfigurationNode node)
		{
			// The copied text is the Id, except for the four predefined form ids listed, which are
			// replaced by their names in the current ConfigurationTreeLanguage.
			string id = node.Id;
			if (node is ConfigurationForm)
			{
				if (node.Id == "ElementForm")
					id = ConfigurationTreeLanguage.GetCurrentLanguage().CatalogElementForm;
				else if (node.Id == "ListForm")
					id = ConfigurationTreeLanguage.GetCurrentLanguage().CatalogListForm;
				else if (node.Id == "DocumentForm")
					id = ConfigurationTreeLanguage.GetCurrentLanguage().DocumentForm;
				else if (node.Id == "GroupForm")
					id = ConfigurationTreeLanguage.GetCurrentLanguage().CatalogGroupForm;
			}
			// The clipboard is cleared before the text is set.
			Configurator.Utils.ClipboardHelper.Clear();
			Configurator.Utils.ClipboardHelper.SetText(id);
		}

		/// <summary>
		/// Проверяет, является ли элемент группой указанного типа.
		/// </summary>
		private static bool IsGroupOfType(object item, GroupType type)
		{
			// Returns false for anything that is not a Group, null included.
			return ((item is Group) && (((Group)item).GroupType == type));
		}
		/// <summary>
		/// Находится ли объект в папке
		/// </summary>
		/// <param name="node">Объект</param>
		/// <returns>Возвращает значение - находится ли объект в папке</returns>
		private bool InFolder(TreeNode node)
		{
			// Walks the ancestors from the parent upward and stops before the root, which is not
			// examined; a match needs the exact type Folder, not a subclass. Example: a catalog in
			// a folder under the Catalogs group returns true, so InitContextMenu does not offer
			// Add group for it.
			for (TreeNode tn = node.Parent; tn.Parent != null; tn = tn.Parent)
			{
				if ((tn.Tag as ConfigurationNode).GetType() == typeof(Folder))
					return true;
			}
			return false;
		}

		#region Контекстное меню

		/// <summary>
		/// Инициализирует пункты контекстного меню в зависимости от выбранной ноды дерева.
		/// </summary>
		public void InitContextMenu(TreeNode clickedNode)
		{
			// Every item is reset to enabled and hidden, and the code below shows only what fits
			// the clicked node. Later assignments override earlier ones, so the order of these
			// statements is part of the rules.
			foreach (ToolStripItem menuItem in contextMenuStrip.Items)
			{
				menuItem.Enabled = true;
				menuItem.Visible = false;
			}

			// Delete, Properties, Expand all and Collapse all are shown for any node. The two sort
			// items and their separator appear only when CanSortChildNodes finds a child that can
			// be deleted.
			toolStripMenuItemDelete.Visible = true;
			toolStripMenuItemProperties.Visible = true;
			toolStripMenuItemCollapseAll.Visible = true;
			toolStripMenuItemExpandAll.Visible = true;
			toolStripMenuItemSortInAlphabeticalOrder.Visible = toolStripMenuItemSortInReverseAlphabeticalOrder.Visible = toolStripSeparator4.Visible = CanSortChildNodes(clickedNode);

			ConfigurationNode selectedObject = clickedNode.Tag as ConfigurationNode;

			// Level 0 is the document root and level 1 the top groups under it. The root only has
			// Delete disabled here, while the top groups allow neither Delete nor Properties.
			if (clickedNode.Level == 0)
				toolStripMenuItemDelete.Enabled = false;
			else if (clickedNode.Level == 1)
			{
				toolStripMenuItemDelete.Enabled = false;
				toolStripMenuItemProperties.Enabled = false;
			}
			else if (selectedObject == null || selectedObject.GetType() == typeof(ElementHead) || selectedObject.GetType() == typeof(ElementTableGroup)
				|| selectedObject.GetType() == typeof(FormSizesGroup) || selectedObject.GetType() == typeof(DialogFormGroup)
				|| selectedObject.GetType() == typeof(ReportFormGroup))
			{
				// Nodes without a ConfigurationNode tag, and the fixed container types listed, can
				// be neither deleted nor edited.
				toolStripMenuItemDelete.Enabled = false;
				toolStripMenuItemProperties.Enabled = false;
			}

			// Add requisite appears on a requisite container and on any child of one, such as an
			// existing requisite.
			if (selectedObject != null && selectedObject is RequisiteContainer)
				toolStripMenuItemAddRequisite.Visible = true;
			else if (clickedNode.Parent != null && clickedNode.Parent.Tag != null
				&& clickedNode.Parent.Tag is RequisiteContainer)
				toolStripMenuItemAddRequisite.Visible = true;

			// Edit indexes is offered for any node that carries indexes.
			if (selectedObject is INodeWithIndexes)
				toolStripMenuItemEditIndexes.Visible = true;

			// Режимы отображения меню
			if (selectedObject is MainGroup && ((MainGroup)selectedObject).MainGroupType == MainGroupType.Catalogs)
			{
				// From here an else-if chain tests the node's type. Only the first matching branch
				// runs, so a type tested earlier shadows later branches.
				toolStripMenuItemAddCatalog.Visible = true;
				if (!InFolder(clickedNode))
					toolStripMenuItemAddFolder.Visible = true;
			}
			else if (selectedObject is Catalog)
			{
				toolStripMenuItemAddCatalog.Visible = true;
				if (!InFolder(clickedNode))
					toolStripMenuItemAddFolder.Visible = true;
			}
			else if ((selectedObject is MainGroup && ((MainGroup)selectedObject).MainGroupType == MainGroupType.Constants)
				|| selectedObject is Constant)
			{
				toolStripMenuItemAddConstant.Visible = true;
				if (!InFolder(clickedNode))
					toolStripMenuItemAddFolder.Visible = true;
			}
			else if ((selectedObject is MainGroup && ((MainGroup)selectedObject).MainGroupType == MainGroupType.Tables)
				|| selectedObject is Configurator.Configuration.Table)
			{
				// Tables get their Add items shown but disabled.
				toolStripMenuItemAddTable.Enabled = false;
				toolStripMenuItemAddFolder.Enabled = false;
				toolStripMenuItemAddTable.Visible = true;
				if (!InFolder(clickedNode))
					toolStripMenuItemAddFolder.Visible = true;
				if (selectedObject is Configurator.Configuration.Table)
					toolStripMenuItemAddRequisite.Visible = true;
			}
			else if ((selectedObject is MainGroup && ((MainGroup)selectedObject).MainGroupType == MainGroupType.Documents)
				|| selectedObject is Configurator.Configuration.Document)
			{
				toolStripMenuItemAddDocument.Visible = true;
				if (!InFolder(clickedNode))
					toolStripMenuItemAddFolder.Visible = true;
			}
			else if (selectedObject is FormSizesGroup || selectedObject is FormSize)
			{
				toolStripMenuItemAddFormSize.Visible = true;
				toolStripMenuItemAddFormSizeFromList.Visible = true;
				// Only sizes added by the user, flagged by IsUserFormSize in AddFormSize, can be
				// edited or deleted. On the group itself Properties is disabled.
				toolStripMenuItemProperties.Enabled = selectedObject is FormSize && ((FormSize)selectedObject).IsUserFormSize;
				if (selectedObject is FormSize)
				{
					toolStripMenuItemDelete.Enabled = ((FormSize)selectedObject).IsUserFormSize;
				}
			}
			else if (selectedObject is DialogFormGroup)
			{
				toolStripMenuItemAddForm.Visible = true;
				// On the dialog form group, Add group is shown without the InFolder check used
				// elsewhere.
				toolStripMenuItemAddFolder.Visible = true;
			}
			else if (selectedObject is ReportFormGroup || selectedObject is ReportForm)
			{
				toolStripMenuItemAddForm.Visible = true;
				// Report form nodes show Add form, but disabled.
				toolStripMenuItemAddForm.Enabled = false;
			}
			else if (selectedObject is ConfigurationForm || selectedObject is ConfigurationElementForm)
			{
				// Copy Id to clipboard appears only for forms that sit directly in a folder or a
				// dialog form group.
				if (selectedObject.Parent != null)
				{
					if (selectedObject.Parent is Folder || selectedObject.Parent is DialogFormGroup)
					{
						toolStripMenuItemCopyID.Visible = true;
					}
				}
				toolStripMenuItemAddFormDesign.Visible = true;
			}
			else if (selectedObject is FormDesign)
			{
				toolStripMenuItemDesignEditor.Visible = true;
				toolStripMenuItemAddFormDesign.Visible = true;
			}
			else if (selectedObject is ElementTableGroup || selectedObject is ElementTable)
			{
				toolStripMenuItemAddTablePart.Visible = true;
			}

			else if (selectedObject is ElementFormGroup)
			{
				toolStripMenuItemDelete.Enabled = false;
				toolStripMenuItemProperties.Enabled = false;
			}

			else if (selectedObject is ElementHead && (clickedNode.Parent.Parent.Tag is Catalog || clickedNode.Parent.Parent.Parent.Tag is Catalog))
			{
				// For an ElementHead two or three levels below a Catalog, Add Name and Add Code
				// appear only while the head has no NameRequisite or CodeRequisite, so each can be
				// added once.
				ElementHead eh = (ElementHead)selectedObject;
				toolStripMenuItemAddName.Visible = !eh.Nodes.Any(n => n is NameRequisite);
				toolStripMenuItemAddCode.Visible = !eh.Nodes.Any(n => n is CodeRequisite);
			}

			else if (selectedObject is MainGroup && ((MainGroup)selectedObject).MainGroupType == MainGroupType.Enumerations)
			{
				toolStripMenuItemAddEnumeration.Visible = true;
				if (!InFolder(clickedNode))
					toolStripMenuItemAddFolder.Visible = true;
			}
			else if (selectedObject is Enumeration)
			{
				if (!InFolder(clickedNode))
					toolStripMenuItemAddFolder.Visible = true;
				toolStripMenuItemAddEnumeration.Visible = true;
				toolStripMenuItemAddEnumerationElement.Visible = true;
			}
			else if (selectedObject is EnumerationElement)
			{
				toolStripMenuItemAddEnumerationElement.Visible = true;
			}
			else if (selectedObject is PrintFormGroup)
			{
				toolStripMenuItemDelete.Enabled = false;
				toolStripMenuItemProperties.Enabled = false;
				toolStripMenuItemAddPrintForm.Visible = true;
				// Print form items are shown, but disabled.
				toolStripMenuItemAddPrintForm.Enabled = false;
			}
			else if (selectedObject is PrintForm)
			{
				toolStripMenuItemAddPrintForm.Visible = true;
				toolStripMenuItemPrintFormEditor.Visible = true;
				toolStripMenuItemAddPrintForm.Enabled = false;
				toolStripMenuItemPrintFormEditor.Enabled = false;
			}
			else if (selectedObject is MainGroup && ((MainGroup)selectedObject).MainGroupType == MainGroupType.Numerators)
			{
				toolStripMenuItemDelete.Enabled = false;
				toolStripMenuItemProperties.Enabled = false;
				toolStripMenuItemAddNumerator.Visible = true;
				if (!InFolder(clickedNode))
					toolStripMenuItemAddFolder.Visible = true;
			}
			else if (selectedObject is Numerator)
			{
				toolStripMenuItemAddNumerator.Visible = true;
				if (!InFolder(clickedNode))
					toolStripMenuItemAddFolder.Visible = true;
			}
			else if (selectedObject is CatalogGroupingGroup)
			{
				toolStripMenuItemDelete.Enabled = false;
				toolStripMenuItemProperties.Enabled = false;
				// On the groupings container, Add grouping is the only addition, and the container
				// itself can be neither deleted nor edited.
				toolStripMenuItemAddGrouping.Visible = true;
			}
			else if (selectedObject is CatalogGrouping)
			{
				toolStripMenuItemAddGrouping.Visible = true;
				// Each grouping offers Make Main.
				toolStripMenuItemMakeMain.Visible = true;
			}
			else if (selectedObject is Folder)
			{
				// For a folder, the Add item shown matches the group that owns the folder, so
				// adding from inside a folder creates that group's usual item type.
				if (selectedObject.Parent is MainGroup && ((MainGroup)selectedObject.Parent).MainGroupType == MainGroupType.Constants)
				{
					toolStripMenuItemAddConstant.Visible = true;
				}
				else if (selectedObject.Parent is MainGroup && ((MainGroup)selectedObject.Parent).MainGroupType == MainGroupType.Catalogs)
					toolStripMenuItemAddCatalog.Visible = true;
				else if (selectedObject.Parent is MainGroup && ((MainGroup)selectedObject.Parent).MainGroupType == MainGroupType.Documents)
					toolStripMenuItemAddDocument.Visible = true;
				else if (selectedObject.Parent is MainGroup && ((MainGroup)selectedObject.Parent).MainGroupType == MainGroupType.Numerators)
					toolStripMenuItemAddNumerator.Visible = true;
				else if (selectedObject.Parent is MainGroup && ((MainGroup)selectedObject.Parent).MainGroupType == MainGroupType.Tables)
					toolStripMenuItemAddTable.Visible = true;
				else if (selectedObject.Parent is MainGroup && ((MainGroup)selectedObject.Parent).MainGroupType == MainGroupType.Enumerations)
					toolStripMenuItemAddEnumeration.Visible = true;
				else if (selectedObject.Parent is MainGroup && ((MainGroup)selectedObject.Parent).MainGroupType == MainGroupType.GlobalModules)
					toolStripMenuItemAddGlobalModule.Visible = true;
				else if (selectedObject.Parent is Group && ((Group)selectedObject.Parent).GroupType == GroupType.Images)
					toolStripMenuItemAddImage.Visible = true;
				else if (selectedObject.Parent is Group && ((Group)selectedObject.Parent).GroupType == GroupType.Icons)
					toolStripMenuItemAddImageList.Visible = true;
				else if (selectedObject.Parent is Group && ((Group)selectedObject.Parent).GroupType == GroupType.Fonts)
					toolStripMenuItemAddFont.Visible = true;
				else if (selectedObject.Parent is DialogFormGroup)
					toolStripMenuItemAddForm.Visible = true;
			}

			else if (selectedObject is Group)
			{
				Group selectedGroup = selectedObject as Group;
				// Each group type handled here disables Delete and Properties, and the Add item
				// shown matches the group type.
				if (selectedGroup.GroupType == GroupType.Resources)
				{
					toolStripMenuItemDelete.Enabled = false;
					toolStripMenuItemProperties.Enabled = false;
				}
				else if (selectedGroup.GroupType == GroupType.Images)
				{
					toolStripMenuItemAddImage.Enabled = true;
					toolStripMenuItemAddFolder.Enabled = true;
					toolStripMenuItemDelete.Enabled = false;
					toolStripMenuItemProperties.Enabled = false;

					toolStripMenuItemAddImage.Visible = true;
					if (!InFolder(clickedNode))
						toolStripMenuItemAddFolder.Visible = true;
				}
				else if (selectedGroup.GroupType == GroupType.Dictionaries)
				{
					toolStripMenuItemDelete.Enabled = false;
					toolStripMenuItemProperties.Enabled = false;
					toolStripMenuItemAddDictionary.Visible = true;
				}
				else if (selectedGroup.GroupType == GroupType.Icons)
				{
					toolStripMenuItemDelete.Enabled = false;
					toolStripMenuItemProperties.Enabled = false;
					toolStripMenuItemAddImageList.Visible = true;
					if (!InFolder(clickedNode))
						toolStripMenuItemAddFolder.Visible = true;
				}
				else if (selectedGroup.GroupType == GroupType.Fonts)
				{
					toolStripMenuItemDelete.Enabled = false;
					toolStripMenuItemProperties.Enabled = false;
					toolStripMenuItemAddFont.Visible = true;
					if (!InFolder(clickedNode))
						toolStripMenuItemAddFolder.Visible = true;
				}
			}

			else if (selectedObject is ConfigurationImage)
			{
				toolStripMenuItemAddImage.Enabled = true;
				toolStripMenuItemAddFolder.Enabled = true;
				toolStripMenuItemDelete.Enabled = true;
				toolStripMenuItemProperties.Enabled = true;

				toolStripMenuItemAddImage.Visible = true;
				if (!InFolder(clickedNode))
					toolStripMenuItemAddFolder.Visible = true;
			}
			else if (selectedObject is ConfigurationImageList)
			{
				toolStripMenuItemAddImageList.Visible = true;
				if (!InFolder(clickedNode))
					toolStripMenuItemAddFolder.Visible = true;
			}
			else if (selectedObject is Dictionary)
			{
				toolStripMenuItemAddDictionary.Visible = true;
				tsmiDictionaryEditor.Visible = true;
				toolStripMenuItemExportDictionary.Visible = true;
				// The main dictionary cannot be deleted, the same rule Delete enforces.
				if (((Dictionary)selectedObject).Main)
					toolStripMenuItemDelete.Enabled = false;
			}
			else if (selectedObject is FontNode)
			{
				toolStripMenuItemAddFont.Enabled = true;
				toolStripMenuItemAddFolder.Enabled = true;
				toolStripMenuItemDelete.Enabled = true;
				toolStripMenuItemProperties.Enabled = true;
			}
			else if (selectedObject is GlobalModule)
			{
				// A GlobalModule cannot be deleted. A GlobalMenuModule cannot be deleted either
				// but offers its menu editor, and a SecondaryGlobalModule can be both edited and
				// deleted.
				toolStripMenuItemDelete.Enabled = false;
				toolStripMenuItemProperties.Enabled = true;
				toolStripMenuItemAddGlobalModule.Visible = true;
			}
			else if (selectedObject is GlobalMenuModule)
			{
				toolStripMenuItemMenuEditor.Visible = true;
				toolStripMenuItemCopyID.Visible = true;
				toolStripMenuItemDelete.Enabled = false;
				toolStripMenuItemAddGlobalModule.Visible = true;
			}
			else if (selectedObject is SecondaryGlobalModule)
			{
				toolStripMenuItemProperties.Enabled = true;
				toolStripMenuItemDelete.Enabled = true;
				toolStripMenuItemAddGlobalModule.Visible = true;
			}
			else if (selectedObject is MainGroup && ((MainGroup)selectedObject).MainGroupType == MainGroupType.GlobalModules)
			{
				toolStripMenuItemAddGlobalModule.Visible = true;
				toolStripMenuItemAddFolder.Visible = true;
			}


			// Predefined element forms keep Delete disabled whichever branch ran above.
			if (selectedObject is ConfigurationElementForm && ((ConfigurationElementForm)selectedObject).IsPredefined())
			{
				toolStripMenuItemDelete.Enabled = false;
			}

			// CanCopyId(null) is false, so a node without a configuration tag does not show Copy.
			if (CanCopyId(selectedObject))
			{
				toolStripMenuItemCopy.Visible = true;
			}

			// Separators test Available rather than Visible, because ToolStripItem.Visible reads
			// false while the strip itself is not shown, whereas Available reflects the value just
			// assigned. A separator shows only when some item in its section does.
			toolStripSeparator1.Visible = toolStripMenuItemMenuEditor.Available ||
				toolStripMenuItemAddFolder.Available || toolStripMenuItemAddImage.Available ||
				toolStripMenuItemAddDocument.Available || toolStripMenuItemAddTable.Available ||
				toolStripMenuItemAddConstant.Available || toolStripMenuItemAddCatalog.Available ||
				toolStripMenuItemAddRequisite.Available || toolStripMenuItemAddFormSize.Available ||
				toolStripMenuItemAddFormSizeFromList.Available || toolStripMenuItemDesignEditor.Available ||
				toolStripMenuItemPrintFormEditor.Available || toolStripMenuItemAddFormDesign.Available ||
				toolStripMenuItemAddTablePart.Available || toolStripMenuItemAddGrouping.Available ||
				toolStripMenuItemAddEnumeration.Available || toolStripMenuItemAddNumerator.Available ||
				toolStripMenuItemAddEnumerationElement.Available || toolStripMenuItemAddForm.Available ||
				toolStripMenuItemAddPrintForm.Available || toolStripMenuItemAddDictionary.Available ||
				toolStripMenuItemAddMenu.Available;


			toolStripSeparator2.Visible = toolStripMenuItemMakeCurrent.Available || toolStripMenuItemMakeMain.Available ||
				toolStripMenuItemAddName.Available || toolStripMenuItemAddCode.Available;
			toolStripSeparator3.Visible = toolStripMenuItemCollapseAll.Available || toolStripMenuItemExpandAll.Available;
		}


		#endregion


		/// <summary>
		/// Обновляет дерево согласно объектной модели.
		/// </summary>
		public virtual void UpdateTreeView()
		{
			// BeginUpdate and EndUpdate batch the rebuild into one repaint. The tree is cleared,
			// and the document's root TreeNode is mounted as the only top-level node.
			treeViewConf.BeginUpdate();
			treeViewConf.Nodes.Clear();
			treeViewConf.Nodes.Add(m_Config.TreeNode);

			// ToList takes a snapshot because nodes are removed inside the loop. The Tables main
			// group, and any report form group under Forms, are removed from the displayed
			// TreeNode hierarchy; the configuration objects are not touched here.
			foreach (TreeNode node in treeViewConf.Nodes[0].Nodes.Cast<TreeNode>().ToList())
			{
				if (node.Tag is MainGroup && ((MainGroup)node.Tag).MainGroupType == MainGroupType.Tables)
				{
					node.Remove();
				}
				else if (node.Tag is Configurator.Configuration.Forms)
				{
					foreach (TreeNode subNode in node.Nodes.Cast<TreeNode>().ToList())
					{
						if (subNode.Tag is ReportFormGroup)
						{
							subNode.Remove();
						}
					}
				}
			}
			treeViewConf.EndUpdate();

			// The root is expanded so the top groups show.
			if (treeViewConf.Nodes[0] != null)
				treeViewConf.Nodes[0].Expand();
		}

		/// <summary>
		/// Обновляет информацию в статусной строке, в зависимости от выбранного текущего объекта.
		/// </summary>
		/// <param name="node"> объект </param>
		public void UpdateStatusBar(TreeNode node)
		{
			// Nothing is shown for a missing node or tag. Outside an MDI parent the update is
			// skipped; inside one, the parent is cast to MainForm and given the node's ToString
			// text.
			if (node == null || node.Tag == null) return;
			if (MdiParent != null)
			{
				(MdiParent as MainForm).SetStatusInfoText((node.Tag as ConfigurationNode).ToString());
			}
		}

		#region Добавление настроек

		/// <summary>
		/// Добавляет настройку в группу.
		/// </summary>
		public void Add()
		{
			// The root, at level 0, accepts no additions.
			TreeNode node = treeViewConf.SelectedNode;
			if (node == null || node.Level == 0)
				return;

			// A selected folder is replaced by its parent, so Insert on a folder adds whatever its
			// group holds; the chosen Add method still re-reads SelectedNode and does its own
			// folder handling. The first matching case below wins: the Enumerations group adds an
			// enumeration, an Enumeration node adds an element to it, and unmatched types do
			// nothing.
			ConfigurationNode selectedObject = (ConfigurationNode)node.Tag;

			//пробразовываем из папки в её родителя
			if (selectedObject is Folder)
				selectedObject = (selectedObject as Folder).Parent as ConfigurationNode;

			if (IsMainGroupOfType(selectedObject, MainGroupType.Constants))
				AddConstant();
			else if (selectedObject is Constant)
				AddConstant();

			else if (IsMainGroupOfType(selectedObject, MainGroupType.Catalogs))
				AddCatalog();
			else if (selectedObject is Catalog)
				AddCatalog();

			else if (IsMainGroupOfType(selectedObject, MainGroupType.Documents))
				AddDocument();
			else if (selectedObject is Document)
				AddDocument();

			else if (IsMainGroupOfType(selectedObject, MainGroupType.Numerators))
				AddNumerator();
			else if (selectedObject is Numerator)
				AddNumerator();

			else if (IsMainGroupOfType(selectedObject, MainGroupType.Enumerations))
				AddEnumeration();

			else if (selectedObject is RequisiteContainer)
				AddRequisite();
			else if (selectedObject is Requisite)
				AddRequisite();

			else if (selectedObject is ElementTableGroup)
				AddElementTable();

			else if (selectedObject is CatalogGroupingGroup)
				AddGrouping();
			else if (selectedObject is CatalogGrouping)
				AddGrouping();

			else if (selectedObject is DialogFormGroup)
				AddForm();

			else if (IsMainGroupOfType(selectedObject, MainGroupType.GlobalModules))
				AddGlobalModule();
			else if (IsMainGroupOfType(selectedObject.Parent, MainGroupType.GlobalModules))
				AddGlobalModule();

			else if (selectedObject is ConfigurationForm)
				AddFormDesign();
			else if (selectedObject is FormDesign)
				AddFormDesign();

			else if (selectedObject is FormSizesGroup)
				AddFormSize();
			else if (selectedObject is FormSize)
				AddFormSize();

			else if (selectedObject is Enumeration)
				AddEnumerationElement();
			else if (selectedObject is EnumerationElement)
				AddEnumerationElement();
			else if (IsGroupOfType(selectedObject, GroupType.Icons))
				AddImageList();
			else if (selectedObject is ConfigurationImageList)
				AddImageList();
			else if (IsGroupOfType(selectedObject, GroupType.Dictionaries))
				AddNewDictionary();
			else if (selectedObject is Dictionary)
				AddNewDictionary();
			else if (selectedObject is FontNode)
				AddNewFont();
			else if (IsGroupOfType(selectedObject, GroupType.Fonts))
				AddNewFont();
		}

		/// <summary>
		/// Добавляение константы
		/// </summary>
		public void AddConstant()
		{
			// Follows the pattern most Add methods share. confNode receives the new item in the
			// model, confNodeParent is the main group that issues a unique Id and owns the
			// properties dialog, and NodeTreeCurrent is the TreeNode that receives the view node.
			TreeNode NodeTreeCurrent = treeViewConf.SelectedNode;
			if (NodeTreeCurrent == null || NodeTreeCurrent.Level == 0)
				return;

			ConfigurationNode parentNode = NodeTreeCurrent.Tag as ConfigurationNode;
			INode confNode;
			INode confNodeParent;
			//если выделенная нода константа или папка у константы
			if ((parentNode is MainGroup && ((MainGroup)parentNode).MainGroupType == MainGroupType.Constants) ||
				(parentNode is Folder && parentNode.Parent is MainGroup && ((MainGroup)parentNode.Parent).MainGroupType == MainGroupType.Constants))
			{
				// Example: with folder F under Constants selected, confNode is F and
				// confNodeParent is the Constants group. With a constant inside F selected, the
				// second branch moves both one level up and reaches the same result.
				confNode = parentNode;
				// то родитель это константа или родитель папки, если выделена папка
				if (parentNode is Folder)
					confNodeParent = parentNode.Parent;
				else
					confNodeParent = parentNode;
			}
			//если выделенная нода внутри константы или папки у константы
			else if (parentNode.Parent is MainGroup && ((MainGroup)parentNode.Parent).MainGroupType == MainGroupType.Constants ||
				(parentNode.Parent is Folder && ((Folder)parentNode.Parent).Parent is MainGroup && ((MainGroup)((Folder)parentNode.Parent).Parent).MainGroupType == MainGroupType.Constants))
			{ //то констаната это её родитель или папка
				confNode = parentNode.Parent;
				NodeTreeCurrent = NodeTreeCurrent.Parent; //узел в дереве который будем выделять = родительская нода
				if (parentNode.Parent is Folder)
					confNodeParent = parentNode.Parent.Parent; //родителель конфига родительской ноды - т.к. родительская нода - папка
				else
					confNodeParent = parentNode.Parent; //родителель конфига родительской ноды - т.к. родительская нода - константа
			}
			else
			{
				// Any other selection leaves without adding.
				return;
			}

			Constant newConst = Constant.Create();
			// Ids come from the main group, not the folder, so they stay unique across all folders
			// of the group; the view text starts as the id.
			newConst.Id = ((IUniqItemCollection)confNodeParent).GetNewItemId(newConst);
			newConst.View = new View(ViewType.Text, newConst.Id);

			// Nothing is added unless the properties dialog is confirmed. Then the model node and
			// its TreeNode are added under matching parents.
			if (WindowManager.EditElementProperties(confNodeParent, newConst))
			{
				confNode.Nodes.Add(newConst);

				NodeTreeCurrent.Nodes.AddSelected(newConst.TreeNode, true);
			}
		}

		/// <summary>
		/// Добавление папки
		/// </summary>
		public void AddFolder()
		{
			// A folder goes into a main group of the listed types, a dialog form group, or an
			// Images, Icons or Fonts group. Selecting such a container or one of its direct
			// children works, and the folder is created in the container itself in both cases.
			TreeNode NodeTreeCurrent = treeViewConf.SelectedNode;
			if (NodeTreeCurrent == null)
				return;

			ConfigurationNode node = NodeTreeCurrent.Tag as ConfigurationNode;
			INode confNodeParent = null;
			//если выделенная нода папка или констата
			if ((node is MainGroup && (((MainGroup)node).MainGroupType == MainGroupType.Catalogs || ((MainGroup)node).MainGroupType == MainGroupType.Constants
				|| ((MainGroup)node).MainGroupType == MainGroupType.Documents || ((MainGroup)node).MainGroupType == MainGroupType.Enumerations
				|| ((MainGroup)node).MainGroupType == MainGroupType.Numerators || ((MainGroup)node).MainGroupType == MainGroupType.Tables
				|| ((MainGroup)node).MainGroupType == MainGroupType.GlobalModules)) || node is DialogFormGroup)
			{
				confNodeParent = node;
			}//если выделенная нода внутри папки или константы
			else if ((node.Parent is MainGroup && (((MainGroup)node.Parent).MainGroupType == MainGroupType.Catalogs || ((MainGroup)node.Parent).MainGroupType == MainGroupType.Constants
				|| ((MainGroup)node.Parent).MainGroupType == MainGroupType.Documents || ((MainGroup)node.Parent).MainGroupType == MainGroupType.Enumerations
				|| ((MainGroup)node.Parent).MainGroupType == MainGroupType.GlobalModules
				|| ((MainGroup)node.Parent).MainGroupType == MainGroupType.Numerators || ((MainGroup)node.Parent).MainGroupType == MainGroupType.Tables)) || node.Parent is DialogFormGroup)
			{
				confNodeParent = node.Parent;
				NodeTreeCurrent = NodeTreeCurrent.Parent;
			}
			else if (node is Group)
			{
				if (((Group)node).GroupType == GroupType.Images || ((Group)node).GroupType == GroupType.Icons || ((Group)node).GroupType == GroupType.Fonts)
					confNodeParent = node;
			}
			else if (node.Parent is Group)
			{
				if (((Group)node.Parent).GroupType == GroupType.Images || ((Group)node.Parent).GroupType == GroupType.Icons || ((Group)node.Parent).GroupType == GroupType.Fonts)
				{
					confNodeParent = node.Parent;
					NodeTreeCurrent = NodeTreeCurrent.Parent;
				}
			}
			if (confNodeParent == null)
				return;

			Folder newFolder = new Folder();
			// A folder's id is made unique among the container's other items.
			newFolder.Id = ((IUniqItemCollection)confNodeParent).GetNewItemId(newFolder);
			newFolder.View = new View(ViewType.Text, newFolder.Id);

			if (WindowManager.EditElementProperties(confNodeParent, newFolder))
			{
				confNodeParent.Nodes.Add(newFolder);

				NodeTreeCurrent.Nodes.AddSelected(newFolder.TreeNode, true);
			}
		}

		/// <summary>
		/// Добавляение справочника
		/// </summary>
		public void AddCatalog()
		{
			// Same pattern as AddConstant, with the Catalogs main group as the id scope.
			TreeNode NodeTreeCurrent = treeViewConf.SelectedNode;
			if (NodeTreeCurrent == null)
				return;

			INode confNode;
			INode confNodeParent = null;
			ConfigurationNode parentNode = NodeTreeCurrent.Tag as ConfigurationNode;
			//если выделенная нода каталог или папка каталога
			if ((parentNode is MainGroup && ((MainGroup)parentNode).MainGroupType == MainGroupType.Catalogs)
				|| (parentNode is Folder && parentNode.Parent is MainGroup && ((MainGroup)parentNode.Parent).MainGroupType == MainGroupType.Catalogs))
			{
				confNode = parentNode;
				// то родитель это каталог или родитель папки, если выделена папка
				if (parentNode is Folder)
					confNodeParent = parentNode.Parent;
				else
					confNodeParent = parentNode;
			}
			//если выделенная нода внутри каталога или папки каталога
			else if (parentNode.Parent is MainGroup && ((MainGroup)parentNode.Parent).MainGroupType == MainGroupType.Catalogs ||
				(parentNode.Parent is Folder && ((Folder)parentNode.Parent).Parent is MainGroup && ((MainGroup)((Folder)parentNode.Parent).Parent).MainGroupType == MainGroupType.Catalogs))
			{ //то каталог это её родитель или папка
				confNode = parentNode.Parent;
				NodeTreeCurrent = NodeTreeCurrent.Parent; //узел в дереве который будем выделять = родительская нода
				if (parentNode.Parent is Folder)
					confNodeParent = parentNode.Parent.Parent; //родителель конфига родительской ноды - т.к. родительская нода - папка
				else
					confNodeParent = parentNode.Parent; //родителель конфига родительской ноды - т.к. родительская нода - каталог
			}
			else
			{
				return;
			}

				//добавляем новый справочник
                ConfigurationDocument doc = ConfigurationDocument.Current;
                // The document-wide CatalogNumber is incremented before the dialog, and the new
                // value numbers the catalog: a counter of 4 becomes 5, and Catalog.Create receives
                // 5.
                int catalogNumber = ++doc.CatalogNumber;
				Catalog newCat = Catalog.Create(catalogNumber);
				newCat.Id = ((IUniqItemCollection)confNodeParent).GetNewItemId(newCat);
				newCat.View = new View(ViewType.Text, newCat.Id); 

				if (WindowManager.EditElementProperties(confNodeParent, newCat))
				{
					confNode.Nodes.Add(newCat);

					NodeTreeCurrent.Nodes.AddSelected(newCat.TreeNode, true);
					// Settings are applied to the catalog once it is in the tree.
					newCat.ApplySettingsChanges();
				}
		}


		private IList<string> GetReservedChildIds(ConfigurationNode parent)
		{
			// Reserved names depend on the container. A catalog's element head or groupings
			// container below a Catalog or Group reserves the name and code requisite names in
			// both listed spellings, plus the ids of the catalog's predefined hidden requisites. A
			// document's element head reserves the document-number names plus the document's
			// hidden requisites, and anything else gets an empty list. Renames check these
			// ignoring case, and the Add dialogs receive them.
			List<string> result = new List<string>();
			if (parent is ElementHead || parent is CatalogGroupingGroup)
			{
				if (parent.FindParent<Catalog>(false) != null || parent.FindParent<Group>(false) != null)
				{
					result.Add("Name");
					result.Add("Наименование");
					result.Add("Code");
					result.Add("Код");

					result.AddRange(PredefinedHiddenRequisite.GetCatalogRequisites(parent.FindParent<ConfigurationDocument>(false)).Select(r => r.Id));
					return result;
				}
			}
			if (parent is ElementHead)
			{
				if (parent.FindParent<Document>(false) != null)
				{
					result.Add("DocNumber");
					result.Add("НомерДокумента");

					result.AddRange(PredefinedHiddenRequisite.GetDocumentRequisites(parent.FindParent<ConfigurationDocument>(false)).Select(r => r.Id));
				}
			}

			return result;
		}

		/// <summary>
		/// Добавление реквизита
		/// </summary>
		public void AddRequisite()
		{
			// The container is the selected RequisiteContainer or, when a child such as a
			// requisite is selected, that child's parent. Any other selection adds nothing.
			TreeNode NodeTreeCurrent = treeViewConf.SelectedNode;
			if (NodeTreeCurrent == null)
				return;

			ConfigurationNode parentNode = NodeTreeCurrent.Tag as ConfigurationNode;
			RequisiteContainer confNodeParent = null;
			//если выделенная нода каталог/документ или папка каталога/документа
			if ((parentNode is RequisiteContainer))
			{
				confNodeParent = (RequisiteContainer)parentNode;
			}
			//если выделенная нода внутри каталога/документа или папки каталога/документа
			else if (parentNode.Parent is RequisiteContainer)
			{ //то каталог/документ это её родитель или папка
				confNodeParent = (RequisiteContainer)parentNode.Parent;
				NodeTreeCurrent = NodeTreeCurrent.Parent; //узел в дереве который будем выделять = родительская нода
			}
			else
			{
				return;
			}

			Requisite newReq = null;
			// An ElementTable container gets a TableRequisite. The container's RequisiteNum is
			// incremented first, and its new value numbers the requisite.
			if (confNodeParent is ElementTable)
				newReq = TableRequisite.Create(++confNodeParent.RequisiteNum);
			else
				newReq = Requisite.Create(++confNodeParent.RequisiteNum);
			newReq.Id = ((IUniqItemCollection)confNodeParent).GetNewItemId(newReq);
			newReq.View = new View(ViewType.Text, newReq.Id);

			// The reserved ids go to the dialog so that it can refuse names that clash with
			// built-in requisites.
			if (WindowManager.EditElementProperties(confNodeParent, newReq, GetReservedChildIds(confNodeParent)))
			{
				confNodeParent.Nodes.Add(newReq);

				NodeTreeCurrent.Nodes.AddSelected(newReq.TreeNode, true);
			}
		}

		private void AddSpecialRequisite(Requisite requisite)
		{
			TreeNode NodeTreeCurrent = treeViewConf.SelectedNode;
			if (NodeTreeCurrent == null || NodeTreeCurrent.Level == 0)
				return;

			ConfigurationNode confNodeParent = null;
			// Only an exact ElementHead selection qualifies; subclasses and other nodes do
			// nothing.
			if ((NodeTreeCurrent.Tag as ConfigurationNode).GetType() ==
				   typeof(ElementHead))
				confNodeParent = (ElementHead)NodeTreeCurrent.Tag;

			if (confNodeParent != null)
			{
				try
				{
                    // The TreeNode is added first, then the model node, then the requisite's
                    // settings are applied. An ArgumentException raised along the way is shown as
                    // an information message instead of propagating.
                    NodeTreeCurrent.Nodes.AddSelected(requisite.GetTreeNode(), true);
					confNodeParent.Nodes.Add(requisite);
					requisite.ApplySettingsChanges();
				}
				catch (ArgumentException ex)
				{
					WindowManager.ShowInformationMessage(ex.Message, WindowManager.AdditionalInfoElementType.None);
				}
			}
		}
		public void AddName()
		{
			// AddName and AddCode both hand a fresh requisite to AddSpecialRequisite, which adds
			// it without a properties dialog.
			AddSpecialRequisite(new NameRequisite());
		}

		public void AddCode()
		{
			AddSpecialRequisite(new CodeRequisite(true));
		}

		/// <summary>
		/// Добавляение нумератора
		/// </summary>
		public void AddNumerator()
		{
			// Same pattern as AddConstant, for the Numerators group; no View is assigned to the
			// new numerator.
			TreeNode NodeTreeCurrent = treeViewConf.SelectedNode;
			if (NodeTreeCurrent == null)
				return;

			INode confNode = null;
			INode confNodeParent = null;
			ConfigurationNode parentNode = NodeTreeCurrent.Tag as ConfigurationNode;
			//если выделенная нода нумераторы или папка нумераторов
			if ((parentNode is MainGroup && ((MainGroup)parentNode).MainGroupType == MainGroupType.Numerators)
				|| (parentNode is Folder && parentNode.Parent is MainGroup && ((MainGroup)parentNode.Parent).MainGroupType == MainGroupType.Numerators))
			{
				confNode = parentNode;
				// то родитель это нумераторы или родитель папки, если выделена папка
				if (parentNode is Folder)
					confNodeParent = parentNode.Parent;
				else
					confNodeParent = parentNode;
			}
			//если выделенная нода внутри нумераторов или папки нумераторов
			else if (parentNode.Parent is MainGroup && ((MainGroup)parentNode.Parent).MainGroupType == MainGroupType.Numerators ||
				(parentNode.Parent is Folder && ((Folder)parentNode.Parent).Parent is MainGroup && ((MainGroup)((Folder)parentNode.Parent).Parent).MainGroupType == MainGroupType.Numerators))
			{ //то нумераторы это её родитель или папка
				confNode = parentNode.Parent;
				NodeTreeCurrent = NodeTreeCurrent.Parent; //узел в дереве который будем выделять = родительская нода
				if (parentNode.Parent is Folder)
					confNodeParent = parentNode.Parent.Parent; //родителель конфига родительской ноды - т.к. родительская нода - папка
				else
					confNodeParent = parentNode.Parent; //родителель конфига родительской ноды - т.к. родительская нода - нумераторы
			}
			Numerator newNumerator = Numerator.Create();
			newNumerator.Id = ((IUniqItemCollection)confNodeParent).GetNewItemId(newNumerator);

			if (WindowManager.EditElementProperties(confNodeParent, newNumerator))
			{
				confNode.Nodes.Add(newNumerator);

				NodeTreeCurrent.Nodes.AddSelected(newNumerator.TreeNode, true);
			}
		}

		/// <summary>
		/// Добавляение таблицы в мегагруппу
		/// </summary>
		public void AddTable()
		{
			// Same pattern, for the Tables group. The document's TableNumber numbers the new table
			// and is incremented only after confirmation: with TableNumber 3, Table.Create gets 3
			// and the counter becomes 4.
			TreeNode NodeTreeCurrent = treeViewConf.SelectedNode;
			if (NodeTreeCurrent == null || NodeTreeCurrent.Level == 0)
				return;

			INode confNode = null;
			INode confNodeParent = null;
			ConfigurationNode parentNode = NodeTreeCurrent.Tag as ConfigurationNode;
			//если выделенная нода таблица или папка таблицы
			if ((parentNode is MainGroup && ((MainGroup)parentNode).MainGroupType == MainGroupType.Tables)
				|| (parentNode is Folder && parentNode.Parent is MainGroup && ((MainGroup)parentNode.Parent).MainGroupType == MainGroupType.Tables))
			{
				confNode = parentNode;
				// то родитель это таблица или родитель папки, если выделена папка
				if (parentNode is Folder)
					confNodeParent = parentNode.Parent;
				else
					confNodeParent = parentNode;
			}
			//если выделенная нода внутри таблицы или папки таблицы
			else if (parentNode.Parent is MainGroup && ((MainGroup)parentNode.Parent).MainGroupType == MainGroupType.Tables ||
				(parentNode.Parent is Folder && ((Folder)parentNode.Parent).Parent is MainGroup && ((MainGroup)((Folder)parentNode.Parent).Parent).MainGroupType == MainGroupType.Tables))
			{ //то таблица это её родитель или папка
				confNode = parentNode.Parent;
				NodeTreeCurrent = NodeTreeCurrent.Parent; //узел в дереве который будем выделять = родительская нода
				if (parentNode.Parent is Folder)
					confNodeParent = parentNode.Parent.Parent; //родителель конфига родительской ноды - т.к. родительская нода - папка
				else
					confNodeParent = parentNode.Parent; //родителель конфига родительской ноды - т.к. родительская нода - таблица
			}

			//добавляем новую таблицу просто в мегагруппу
			Configurator.Configuration.Table newTable = Configurator.Configuration.Table.Create(ConfigurationDocument.Current.TableNumber);
			newTable.Id = ((IUniqItemCollection)confNodeParent).GetNewItemId(newTable);

			if (WindowManager.EditElementProperties(confNodeParent, newTable))
			{
				confNode.Nodes.Add(newTable);

				NodeTreeCurrent.Nodes.AddSelected(newTable.TreeNode, true);
                ConfigurationDocument.Current.TableNumber++;
			}
		}
		/// <summary>
		/// Добавляение перечисление
		/// </summary>
		public void AddEnumeration()
		{
			// Same pattern, for the Enumerations group.
			TreeNode NodeTreeCurrent = treeViewConf.SelectedNode;
			if (NodeTreeCurrent == null || NodeTreeCurrent.Level == 0)
				return;

			INode confNode = null;
			INode confNodeParent = null;
			ConfigurationNode parentNode = NodeTreeCurrent.Tag as ConfigurationNode;
			//если выделенная нода перечисление или папка перечисления
			if ((parentNode is MainGroup && ((MainGroup)parentNode).MainGroupType == MainGroupType.Enumerations)
				|| (parentNode is Folder && parentNode.Parent is MainGroup && ((MainGroup)parentNode.Parent).MainGroupType == MainGroupType.Enumerations))
			{
				confNode = parentNode;
				// то родитель это перечисление или родитель папки, если выделена папка
				if (parentNode is Folder)
					confNodeParent = parentNode.Parent;
				else
					confNodeParent = parentNode;
			}
			//если выделенная нода внутри перечисления или папки перечисления
			else if (parentNode.Parent is MainGroup && ((MainGroup)parentNode.Parent).MainGroupType == MainGroupType.Enumerations ||
				(parentNode.Parent is Folder && ((Folder)parentNode.Parent).Parent is MainGroup && ((MainGroup)((Folder)parentNode.Parent).Parent).MainGroupType == MainGroupType.Enumerations))
			{ //то перечисления это её родитель или папка
				confNode = parentNode.Parent;
				NodeTreeCurrent = NodeTreeCurrent.Parent; //узел в дереве который будем выделять = родительская нода
				if (parentNode.Parent is Folder)
					confNodeParent = parentNode.Parent.Parent; //родителель конфига родительской ноды - т.к. родительская нода - папка
				else
					confNodeParent = parentNode.Parent; //родителель конфига родительской ноды - т.к. родительская нода - перечисление
			}

			Configurator.Configuration.Enumeration newEnumeration = Configurator.Configuration.Enumeration.Create();
			newEnumeration.Id = ((IUniqItemCollection)confNodeParent).GetNewItemId(newEnumeration);
			newEnumeration.View = new View(ViewType.Text, newEnumeration.Id);

			if (WindowManager.EditElementProperties(confNodeParent, newEnumeration))
			{
				confNode.Nodes.Add(newEnumeration);

				NodeTreeCurrent.Nodes.AddSelected(newEnumeration.TreeNode, true);
			}
		}

		public void AddEnumerationElement()
		{
			// An Enumeration is both the model container and the id scope; when an element is
			// selected, its parent enumeration is used.
			TreeNode NodeTreeCurrent = treeViewConf.SelectedNode;
			if (NodeTreeCurrent == null || NodeTreeCurrent.Level == 0)
				return;

			INode confNode = null;
			ConfigurationNode parentNode = NodeTreeCurrent.Tag as ConfigurationNode;
			//если выделенная нода перечисление
			if (parentNode is Enumeration)
			{
				confNode = parentNode;
			}
			//если выделенная нода внутри элемента перечисления 
			else if (parentNode is EnumerationElement)
			{ //то перечисления это её родитель или папка
				confNode = parentNode.Parent;
				NodeTreeCurrent = NodeTreeCurrent.Parent; //узел в дереве который будем выделять = родительская нода
			}
			else
			{
				return;
			}

			EnumerationElement newEnumerationEl = EnumerationElement.Create();
			newEnumerationEl.Id = ((IUniqItemCollection)confNode).GetNewItemId(newEnumerationEl);
			newEnumerationEl.View = new View(ViewType.Text, newEnumerationEl.Id);

			if (WindowManager.EditElementProperties(confNode, newEnumerationEl))
			{
				confNode.Nodes.Add(newEnumerationEl);

				NodeTreeCurrent.Nodes.AddSelected(newEnumerationEl.TreeNode, true);
			}
		}


		/// <summary>
		/// Добавляение документа
		/// </summary>
		public void AddDocument()
		{
			// Same pattern, for Documents. As with CatalogNumber in AddCatalog, DocumentNumber is
			// incremented before the dialog and its new value numbers the document, and settings
			// are applied after insertion.
			TreeNode NodeTreeCurrent = treeViewConf.SelectedNode;
			if (NodeTreeCurrent == null || NodeTreeCurrent.Level == 0)
				return;

			INode confNode = null;
			INode confNodeParent = null;
			ConfigurationNode parentNode = NodeTreeCurrent.Tag as ConfigurationNode;
			//если выделенная нода документ или папка документа
			if ((parentNode is MainGroup && ((MainGroup)parentNode).MainGroupType == MainGroupType.Documents)
				|| (parentNode is Folder && parentNode.Parent is MainGroup && ((MainGroup)parentNode.Parent).MainGroupType == MainGroupType.Documents))
			{
				confNode = parentNode;
				// то родитель это документ или родитель папки, если выделена папка
				if (parentNode is Folder)
					confNodeParent = parentNode.Parent;
				else
					confNodeParent = parentNode;
			}
			//если выделенная нода внутри документа или папки документа
			else if (parentNode.Parent is MainGroup && ((MainGroup)parentNode.Parent).MainGroupType == MainGroupType.Documents ||
				(parentNode.Parent is Folder && ((Folder)parentNode.Parent).Parent is MainGroup && ((MainGroup)((Folder)parentNode.Parent).Parent).MainGroupType == MainGroupType.Documents))
			{ //то документ это её родитель или папка
				confNode = parentNode.Parent;
				NodeTreeCurrent = NodeTreeCurrent.Parent; //узел в дереве который будем выделять = родительская нода
				if (parentNode.Parent is Folder)
					confNodeParent = parentNode.Parent.Parent; //родителель конфига родительской ноды - т.к. родительская нода - папка
				else
					confNodeParent = parentNode.Parent; //родителель конфига родительской ноды - т.к. родительская нода - документ
			}

			ConfigurationDocument doc = ConfigurationDocument.Current;
			int docNumber = ++doc.DocumentNumber;
			Document newDoc = Document.Create(docNumber);
			newDoc.Id = ((IUniqItemCollection)confNodeParent).GetNewItemId(newDoc);
			newDoc.View = new View(ViewType.Text, newDoc.Id);

			if (WindowManager.EditElementProperties(confNodeParent, newDoc))
			{
				confNode.Nodes.Add(newDoc);

				NodeTreeCurrent.Nodes.AddSelected(newDoc.TreeNode, true);
				newDoc.ApplySettingsChanges();
			}
		}
		/// <summary>
		/// Добавление элемента в группу элементов размеров форм.
		/// </summary>
		public void AddFormSize()
		{
			// The size goes into the nearest form sizes group and is flagged as user-created,
			// which InitContextMenu requires before it allows edit or delete. Its TreeNode goes
			// under the group's own TreeNode, whichever node was selected.
			FormSizesGroup parentNode = GetNearestFormSizesGroup();
			if (parentNode != null)
			{
				FormSize formSize = new FormSize();
				formSize.IsUserFormSize = true;
				formSize.Id = parentNode.GetNewItemId(formSize);

				if (WindowManager.EditElementProperties(parentNode, formSize))
				{
					parentNode.Nodes.Add(formSize);

					parentNode.TreeNode.Nodes.AddSelected(formSize.TreeNode, true);
				}
			}
		}

		private FormSizesGroup GetNearestFormSizesGroup()
		{
			// The group is the selected node's tag or its direct parent's; anything else,
			// including the root, gives null.
			TreeNode NodeTreeCurrent = treeViewConf.SelectedNode;
			if (NodeTreeCurrent == null || NodeTreeCurrent.Level == 0)
				return null;

			FormSizesGroup parentNode = null;
			if (NodeTreeCurrent.Tag is FormSizesGroup)
				parentNode = (FormSizesGroup)NodeTreeCurrent.Tag;
			else if (NodeTreeCurrent.Parent != null && NodeTreeCurrent.Parent.Tag is FormSizesGroup)
				parentNode = (FormSizesGroup)NodeTreeCurrent.Parent.Tag;
			else
				return null;

			return parentNode;
		}

		private void AddFormSizesFromList()
		{
			FormSizesGroup parentNode = GetNearestFormSizesGroup();
			if (parentNode != null)
			{
				// The existing sizes are collected before the dialog and later used to rename any
				// clashing pick.
				FormSize[] formSizes = m_Config.GetSizes();
				CheckFormSizesWindow window = new CheckFormSizesWindow(Settings.GetUserFormSizes());
				// The picker is a WPF window, so WindowInteropHelper makes the WinForms main
				// window its owner. ShowDialog returns a nullable bool, and only true means
				// confirmed.
				new WindowInteropHelper(window).Owner = MainForm.Current.Handle;
				if (window.ShowDialog() == true)
				{
					foreach (FormSize formSize in window.CheckedSizes)
					{
						// Checked sizes are added without a properties dialog, each renamed by
						// GenerateName if its id is already taken, and the group is expanded to
						// show them.
						formSize.Id = GenerateName(formSizes, formSize.Id);
						parentNode.Nodes.Add(formSize);
						parentNode.TreeNode.Nodes.Add(formSize.TreeNode);
					}
					parentNode.TreeNode.Expand();
				}
			}
		}

		private string GenerateName(IList<INode> nodes, string name)
		{
			// Appends 1, 2, 3 and so on until the id is free. With A4 and A41 already present, the
			// name A4 tries A41 and returns A42; an unused name is returned as is.
			string id = name;
			int i = 1;
			while (nodes.Any(node => node.Id == id))
				id = name + (i++).ToString();

			return id;
		}
		/// <summary>
		/// Добавление формы
		/// </summary>
		public void AddForm()
		{
			// Forms can be added under the dialog form group, into a folder in it, or beside a
			// form already there.
			TreeNode NodeTreeCurrent = treeViewConf.SelectedNode;
			if (NodeTreeCurrent == null || NodeTreeCurrent.Level == 0)
				return;

			INode confNode = null;
			INode confNodeParent = null;
			ConfigurationNode parentNode = NodeTreeCurrent.Tag as ConfigurationNode;
			//если выделенная нода форма или папка документа
			if ((parentNode is DialogFormGroup)
				|| (parentNode is Folder && parentNode.Parent is DialogFormGroup))
			{
				confNode = parentNode;
				// то родитель это форма или родитель папки, если выделена папка
				if (parentNode is Folder)
					confNodeParent = parentNode.Parent;
				else
					confNodeParent = parentNode;
			}
			//если выделенная нода внутри формы или папки формы
			else if (parentNode.Parent is DialogFormGroup ||
				(parentNode.Parent is Folder && parentNode.Parent.Parent is DialogFormGroup))
			{ //то документ это её родитель или папка
				confNode = parentNode.Parent;
				NodeTreeCurrent = NodeTreeCurrent.Parent; //узел в дереве который будем выделять = родительская нода
				if (parentNode.Parent is Folder)
					confNodeParent = parentNode.Parent.Parent; //родителель конфига родительской ноды - т.к. родительская нода - папка
				else
					confNodeParent = parentNode.Parent; //родителель конфига родительской ноды - т.к. родительская нода - форма
			}

			ConfigurationNode newForm = null;
			// A report form group would get a ReportForm and every other container a
			// ConfigurationElementForm; the View is set through the ConfigurationForm cast.
			if (confNode is ReportFormGroup)
				newForm = ReportForm.Create();
			else
				newForm = ConfigurationElementForm.Create();
			// The id is made unique across the form group, while the dialog receives confNode,
			// which is the folder when one is selected.
			newForm.Id = ((IUniqItemCollection)confNodeParent).GetNewItemId(newForm);
			((ConfigurationForm)newForm).View = new View(ViewType.Text, newForm.Id);

			if (WindowManager.EditElementProperties(confNode, newForm))
			{
				confNode.Nodes.Add(newForm);

				NodeTreeCurrent.Nodes.AddSelected(newForm.TreeNode, true);
			}
		}

		/// <summary>
		/// Добавление глобального модуля
		/// </summary>
		public void AddGlobalModule()
		{
			// Same pattern, for the GlobalModules group; the module created is always a
			// SecondaryGlobalModule.
			TreeNode NodeTreeCurrent = treeViewConf.SelectedNode;
			if (NodeTreeCurrent == null || NodeTreeCurrent.Level == 0)
				return;

			INode confNode = null;
			INode confNodeParent = null;
			ConfigurationNode parentNode = NodeTreeCurrent.Tag as ConfigurationNode;
			//если выделенная нода группа модулей или её папка
			if ((parentNode is MainGroup && ((MainGroup)parentNode).MainGroupType == MainGroupType.GlobalModules)
				|| (parentNode is Folder && parentNode.Parent is MainGroup && ((MainGroup)parentNode.Parent).MainGroupType == MainGroupType.GlobalModules))
			{
				confNode = parentNode;
				// то родитель это группа модулей или родитель папки, если выделена папка
				if (parentNode is Folder)
					confNodeParent = parentNode.Parent;
				else
					confNodeParent = parentNode;
			}
			//если выделенная нода внутри группы модулей или её папки
			else if (parentNode.Parent is MainGroup && ((MainGroup)parentNode.Parent).MainGroupType == MainGroupType.GlobalModules ||
				(parentNode.Parent is Folder && parentNode.Parent.Parent is MainGroup && ((MainGroup)parentNode.Parent.Parent).MainGroupType == MainGroupType.GlobalModules))
			{
				confNode = parentNode.Parent;
				NodeTreeCurrent = NodeTreeCurrent.Parent; //узел в дереве который будем выделять = родительская нода
				confNodeParent = parentNode.Parent is Folder ? parentNode.Parent.Parent : parentNode.Parent;
			}

			ConfigurationNode newModule = null;
			newModule = Configurator.Configuration.SecondaryGlobalModule.Create();
			newModule.Id = ((IUniqItemCollection)confNodeParent).GetNewItemId(newModule);

			if (WindowManager.EditElementProperties(confNodeParent, newModule))
			{
				confNode.Nodes.Add(newModule);

				NodeTreeCurrent.Nodes.AddSelected(newModule.TreeNode, true);
			}
		}

		/// <summary>
		/// Добавление дизайна в форму
		/// </summary>
		public void AddFormDesign()
		{
			// The target form is the selected node when its tag is a ConfigurationForm. Otherwise
			// it is the parent, when the parent tag's type derives from ConfigurationForm;
			// IsSubclassOf excludes ConfigurationForm itself, while the is test accepts it.
			TreeNode formTreeNode = treeViewConf.SelectedNode;
			if (formTreeNode == null || formTreeNode.Level == 0)
				return;

			ConfigurationNode parentNode = null;
			if (formTreeNode.Tag is ConfigurationForm)
				parentNode = (ConfigurationNode)formTreeNode.Tag;
			else
			{
				if (formTreeNode.Parent != null &&
					formTreeNode.Parent.Tag.GetType().IsSubclassOf(typeof(ConfigurationForm)))
				{
					parentNode = (ConfigurationNode)formTreeNode.Parent.Tag;
					formTreeNode = formTreeNode.Parent;
				}
				else
					return;
			}

			FormDesign newDesign = new FormDesign();
			ConfigurationForm cf = (ConfigurationForm)parentNode;
			newDesign.ConfigurationForm = cf;
			// Sizes already used by the form's other designs are collected, the new design left
			// out, and the first document size not among them becomes the default. Example: sizes
			// S1, S2, S3 with designs on S1 and S2 give S3; if every size is taken, Size keeps its
			// default.
			IEnumerable<string> formSizes = cf.Nodes.OfType<FormDesign>().Except(new FormDesign[] { newDesign }).Select(d => d.Size);

			var formSize = ConfigurationDocument.Current.GetSizes().Where(s => !formSizes.Contains(s.Id)).FirstOrDefault();
			if (formSize != null)
				newDesign.Size = formSize.Id;

			newDesign.Id = parentNode.GetNewItemId(newDesign);

			if (WindowManager.EditElementProperties(parentNode, newDesign))
			{
				// After confirmation the design's document takes the chosen size's width and
				// height, when that size exists.
				FormSize size = ConfigurationDocument.Current.GetSize(newDesign.Size);
				if (size != null)
				{
					newDesign.Document.Width = size.Width;
					newDesign.Document.Height = size.Height;
				}

				parentNode.Nodes.Add(newDesign);

				formTreeNode.Nodes.AddSelected(newDesign.TreeNode, true);
				// The new design is selected, and each open DesignEditorForm rebuilds its list of
				// designs so that the new one appears there.
				treeViewConf.SelectedNode = newDesign.TreeNode;

				// It must rebuild FormDesigns list with new information .
				foreach (Form f in Application.OpenForms)
				    if (f is DesignEditorForm)
				        (f as DesignEditorForm).InitDesigns();
				
			}
		}
		/// <summary>
		/// Добавляение печатной формы
		/// </summary>
		public void AddPrintForm()
		{
			// The print form group is the selected node or its parent, compared by exact type.
			TreeNode NodeTreeCurrent = treeViewConf.SelectedNode;
			if (NodeTreeCurrent == null || NodeTreeCurrent.Level == 0)
				return;

			ConfigurationNode NodeConfigCurrent = null;
			if ((NodeTreeCurrent.Tag as ConfigurationNode).GetType() ==
				typeof(PrintFormGroup))
				NodeConfigCurrent = (ConfigurationNode)NodeTreeCurrent.Tag;
			else if ((NodeTreeCurrent.Parent.Tag as ConfigurationNode).GetType() ==
				typeof(PrintFormGroup))
			{
				NodeConfigCurrent = (ConfigurationNode)NodeTreeCurrent.Parent.Tag;
				NodeTreeCurrent = NodeTreeCurrent.Parent;
			}

			PrintForm newForm = PrintForm.Create();
			newForm.Id = ((IUniqItemCollection)NodeConfigCurrent).GetNewItemId(newForm);
			if (WindowManager.EditElementProperties(NodeConfigCurrent, newForm))
			{
				NodeConfigCurrent.Nodes.Add(newForm);

				NodeTreeCurrent.Nodes.AddSelected(newForm.TreeNode, true);

			}
		}
		/// <summary>
		/// Добавляение таблицы в табличную часть
		/// </summary>
		public void AddElementTable()
		{
			TreeNode NodeTreeCurrent = treeViewConf.SelectedNode;
			if (NodeTreeCurrent == null || NodeTreeCurrent.Level == 0)
				return;

			// The table part group is the selected node or its direct parent; otherwise nothing
			// happens.
			ConfigurationNode NodeConfigCurrent = null;
			if (NodeTreeCurrent.Tag is ElementTableGroup)
				NodeConfigCurrent = (ConfigurationNode)NodeTreeCurrent.Tag;
			else if (NodeTreeCurrent.Parent != null && NodeTreeCurrent.Parent.Tag is ElementTableGroup)
			{
				NodeConfigCurrent = (ConfigurationNode)NodeTreeCurrent.Parent.Tag;
				NodeTreeCurrent = NodeTreeCurrent.Parent;
			}
			else
				return;

			int catalogNumber = 0;
			int docNumber = 0;
			string id = "";
			// The code passed to ElementTable.Create joins a prefix, a literal 0, the owner number
			// and counters. Document 7 with TableNumber 2 gives DT07T2, catalog 12 with
			// TableNumber 1 gives CT012T1, and grouping 2 of catalog 3 with TableNumber 1 gives
			// CG03G2T1. The checks rely on fixed depths: the group's parent for documents and
			// groupings, its grandparent for catalogs.
			if (NodeTreeCurrent.Parent.Tag is Document)
			{
				Document doc = (Document)NodeTreeCurrent.Parent.Tag;
				docNumber = doc.DocumentNumber;
				
				string tableNumber = doc.TableNumber.ToString();
				id = "DT0" + docNumber.ToString() + "T" + tableNumber;
			}
			else if (NodeTreeCurrent.Parent.Parent.Tag is Catalog)
			{
				Catalog cat = (Catalog)NodeTreeCurrent.Parent.Parent.Tag;
				catalogNumber = cat.CatalogNumber;
				string tableNumber = cat.TableNumber.ToString();
				id = "CT0" + catalogNumber.ToString() + "T" + tableNumber;
			}
			else if (NodeTreeCurrent.Parent.Tag is CatalogGrouping)
			{
				Catalog cat = (Catalog)NodeTreeCurrent.Parent.Parent.Parent.Tag;
				CatalogGrouping catGroup = (CatalogGrouping)NodeTreeCurrent.Parent.Tag;
				catalogNumber = cat.CatalogNumber;
				string tableNumber = catGroup.TableNumber.ToString();
				string groupingNumber = catGroup.GroupingNumber.ToString();
				id = "CG0" + catalogNumber.ToString() + "G" + groupingNumber + "T" + tableNumber;
			}

			ElementTable newTable = ElementTable.Create(id);
			// The Id shown in the tree is generated separately from the code passed to Create.
			newTable.Id = ((IUniqItemCollection)NodeConfigCurrent).GetNewItemId(newTable);

			if (WindowManager.EditElementProperties(NodeConfigCurrent, newTable))
			{
				NodeConfigCurrent.Nodes.Add(newTable);

				NodeTreeCurrent.Nodes.AddSelected(newTable.TreeNode, true);

				// The owner's table counter advances only after confirmation, found through the
				// same depth tests as above.
				if (NodeTreeCurrent.Parent.Tag is Document)
				{
					Document doc = (Document)NodeTreeCurrent.Parent.Tag;
					doc.TableNumber++;
				}
				else if (NodeTreeCurrent.Parent.Parent.Tag is Catalog)
				{
					Catalog cat = (Catalog)NodeTreeCurrent.Parent.Parent.Tag;
					cat.TableNumber = cat.TableNumber + 1;
				}
				else if (NodeTreeCurrent.Parent.Tag is CatalogGrouping)
				{
					CatalogGrouping catGroup = (CatalogGrouping)NodeTreeCurrent.Parent.Tag;
					catGroup.TableNumber = catGroup.TableNumber + 1;
				}
			}
		}
		/// <summary>
		/// Добавление группировок
		/// </summary>
		public void AddGrouping()
		{
			TreeNode NodeTreeCurrent = treeViewConf.SelectedNode;
			if (NodeTreeCurrent == null || NodeTreeCurrent.Level == 0)
				return;

			ConfigurationNode NodeConfigCurrent = null;
			// The container must be exactly a CatalogGroupingGroup, either selected or the
			// selection's parent.
			if ((NodeTreeCurrent.Tag as ConfigurationNode).GetType() ==
				typeof(CatalogGroupingGroup))
				NodeConfigCurrent = (ConfigurationNode)NodeTreeCurrent.Tag;
			else if ((NodeTreeCurrent.Parent.Tag as ConfigurationNode).GetType() ==
				typeof(CatalogGroupingGroup))
			{
				NodeConfigCurrent = (ConfigurationNode)NodeTreeCurrent.Parent.Tag;
				NodeTreeCurrent = NodeTreeCurrent.Parent;
			}

			int catalogNumber = 0;
			int groupingNumber = 0;
			// The Catalog above the container supplies its number and its next grouping number;
			// without one, both stay 0.
			if (NodeTreeCurrent.Parent.Tag != null && NodeTreeCurrent.Parent.Tag is Catalog)
			{
				groupingNumber = ((Catalog)NodeTreeCurrent.Parent.Tag).GroupingNumber;
				catalogNumber = ((Catalog)NodeTreeCurrent.Parent.Tag).CatalogNumber;
			}

			// The first grouping added to an empty container becomes the main one.
			bool isFirst = false;
			if (NodeTreeCurrent.Nodes.Count == 0)
				isFirst = true;

			CatalogGrouping newGrouping = CatalogGrouping.Create(catalogNumber, groupingNumber);
			newGrouping.Id = ((IUniqItemCollection)NodeConfigCurrent).GetNewItemId(newGrouping);

			if (WindowManager.EditElementProperties(NodeConfigCurrent, newGrouping,
				GetReservedChildIds(NodeConfigCurrent)))
			{
				if (isFirst)
					newGrouping.Main = true;

				NodeConfigCurrent.Nodes.Add(newGrouping);

                NodeTreeCurrent.Nodes.AddSelected(newGrouping.TreeNode, true);
                // GroupingNumber advances only after confirmation, so a cancelled dialog leaves it
                // unchanged.
                newGrouping.ApplySettingsChanges();

					// for generate automatically new number of next grouping
					if (NodeTreeCurrent.Parent.Tag != null && NodeTreeCurrent.Parent.Tag is Catalog)
					{
						((Catalog)NodeTreeCurrent.Parent.Tag).GroupingNumber++;
					}
			}
		}
		/// <summary>
		/// Добавление словаря
		/// </summary>
		public void AddNewDictionary()
		{
			TreeNode treeNodeCurrent = treeViewConf.SelectedNode;
			if (treeNodeCurrent == null
				|| treeNodeCurrent.Level == 0) return;
			ConfigurationNode confNodeCurrent = null;
			ConfigurationNode nodeTag = treeNodeCurrent.Tag as ConfigurationNode;
			// The Dictionaries group is the selected node or its parent, and every child of that
			// group is cast to Dictionary below.
			if ((nodeTag is Group && (nodeTag as Group).GroupType == GroupType.Dictionaries))
				confNodeCurrent = nodeTag;
			else if ((nodeTag.Parent is Group && (nodeTag.Parent as Group).GroupType == GroupType.Dictionaries))
			{
				confNodeCurrent = (ConfigurationNode)nodeTag.Parent;
				treeNodeCurrent = treeNodeCurrent.Parent;
			}

			// The default language is the first one from CultureUtils.GetLanguagesOrdered that no
			// existing dictionary uses. When every language is taken, the new dictionary keeps its
			// own default.
			var usedLanguages = confNodeCurrent.Nodes.Cast<Dictionary>().Select(d => d.LangName);
			string langName = CultureUtils.GetLanguagesOrdered().FirstOrDefault(l => !usedLanguages.Contains(l));

			Dictionary newDictionary = new Dictionary();
			if (langName != null)
				newDictionary.LangName = langName;
			newDictionary.Id = ((IUniqItemCollection)confNodeCurrent).GetNewItemId(newDictionary);

			if (WindowManager.EditElementProperties(confNodeCurrent, newDictionary))
			{
				// On confirmation, a language file is created in the dictionaries folder under the
				// dictionary's FileName before the node is added.
				LanguageUtilities.Language.CreateLanguage(Path.Combine(ConfigurationDocument.Current.DictionariesFolder, newDictionary.FileName),
					newDictionary.LangName, false);
				confNodeCurrent.Nodes.Add(newDictionary);

				treeNodeCurrent.Nodes.AddSelected(newDictionary.TreeNode, true);
			}
		}
		/// <summary>
		/// Добавление шрифта
		/// </summary>
		public void AddNewFont()
		{
			TreeNode treeNodeCurrent = treeViewConf.SelectedNode;
			if (treeNodeCurrent == null
				|| treeNodeCurrent.Level == 0) return;

			ConfigurationNode confNodeCurrent = null;
			ConfigurationNode nodeTag = treeNodeCurrent.Tag as ConfigurationNode;
			// The target is resolved as follows: the Fonts group when it is selected; the folder
			// when a font inside a folder is selected; a folder directly under Fonts when that
			// folder is selected; the group when a font directly under it is selected.
			if ((nodeTag is Group && (nodeTag as Group).GroupType == GroupType.Fonts))
				confNodeCurrent = nodeTag;
			else if (nodeTag.Parent is Folder && nodeTag.Parent.Parent is Group && (nodeTag.Parent.Parent as Group).GroupType == GroupType.Fonts)
			{
				confNodeCurrent = (ConfigurationNode)nodeTag.Parent;
				treeNodeCurrent = treeNodeCurrent.Parent;
			}
			else if ((nodeTag.Parent is Group && (nodeTag.Parent as Group).GroupType == GroupType.Fonts))
			{
				if (nodeTag is Folder)
					confNodeCurrent = nodeTag;
				else
				{
					confNodeCurrent = (ConfigurationNode)nodeTag.Parent;
					treeNodeCurrent = treeNodeCurrent.Parent;
				}
			}
			
			// The id scope and dialog owner is the Fonts group, even when the font goes into a
			// folder.
			INode confNodeParent = null;
			if (confNodeCurrent is Folder)
				confNodeParent = confNodeCurrent.Parent;
			else
				confNodeParent = confNodeCurrent;
			FontNode newFontNode = new FontNode();
			newFontNode.Id = ((IUniqItemCollection)confNodeParent).GetNewItemId(newFontNode);

			if (WindowManager.EditElementProperties(confNodeParent, newFontNode))
			{
				confNodeCurrent.Nodes.Add(newFontNode);

				treeNodeCurrent.Nodes.AddSelected(newFontNode.GetTreeNode(), true);
			}
		}
		/// <summary>
		/// Добавление изображения
		/// </summary>
		public void AddImage()
		{
			TreeNode treeNodeCurrent = treeViewConf.SelectedNode;
			if (treeNodeCurrent == null
				|| treeNodeCurrent.Level == 0) return;

			ConfigurationNode confNodeCurrent = null;
			ConfigurationNode nodeTag = treeNodeCurrent.Tag as ConfigurationNode;
			// Same target resolution as AddNewFont, for the Images group.
			if ((nodeTag is Group && (nodeTag as Group).GroupType == GroupType.Images))
				confNodeCurrent = nodeTag;
			else if (nodeTag.Parent is Folder && nodeTag.Parent.Parent is Group && (nodeTag.Parent.Parent as Group).GroupType == GroupType.Images)
			{
				confNodeCurrent = (ConfigurationNode)nodeTag.Parent;
				treeNodeCurrent = treeNodeCurrent.Parent;
			}
			else if ((nodeTag.Parent is Group && (nodeTag.Parent as Group).GroupType == GroupType.Images))
			{
				if (nodeTag is Folder) confNodeCurrent = nodeTag;
				else
				{
					confNodeCurrent = (ConfigurationNode)nodeTag.Parent;
					treeNodeCurrent = treeNodeCurrent.Parent;
				}
            }
            
            INode confNodeParent = null;
            if (confNodeCurrent is Folder)
                confNodeParent = confNodeCurrent.Parent;
            else
                confNodeParent = confNodeCurrent;
            ConfigurationImage newConfigurationImage = new ConfigurationImage();
            newConfigurationImage.Id = ((IUniqItemCollection)confNodeParent).GetNewItemId(newConfigurationImage);

			if (WindowManager.EditElementProperties(confNodeParent, newConfigurationImage))
			{
				confNodeCurrent.Nodes.Add(newConfigurationImage);

                treeNodeCurrent.Nodes.AddSelected(newConfigurationImage.GetTreeNode(), true);
			}
		}

		/// <summary>
		/// Добавление списка изображений
		/// </summary>
		public void AddImageList()
		{
			TreeNode selectedNode = treeViewConf.SelectedNode;
			if (selectedNode == null || selectedNode.Level == 0)
				return;

			ConfigurationNode selectedObject = selectedNode.Tag as ConfigurationNode;
			// The Icons group is the selected group or the nearest Group above it; any other
			// location throws InvalidOperationException.
			Group parentNode = selectedObject as Group ?? selectedObject.FindParent<Group>(false);
			if (parentNode == null || parentNode.GroupType != GroupType.Icons)
				throw new InvalidOperationException("Image list could only be inserted inside of Icons group");

			// When the selection is neither the group nor a folder, the target becomes the nearest
			// enclosing folder or the group. selectedNode climbs the TreeNode chain until its tag
			// is that object, so the model and view targets match.
			if (!ReferenceEquals(selectedObject, parentNode) && !(selectedObject is Folder))
			{
				ConfigurationNode parentFolder = (selectedObject.FindParent<Folder>(false) ?? (ConfigurationNode)parentNode);
				selectedObject = parentFolder;
				while (!ReferenceEquals(selectedNode.Tag, selectedObject))
					selectedNode = selectedNode.Parent;
			}

			ConfigurationImageList newList = new ConfigurationImageList();
			// Ids are unique across the whole Icons group.
			newList.Id = ((IUniqItemCollection)parentNode).GetNewItemId(newList);

			if (WindowManager.EditElementProperties(parentNode, newList))
			{
				selectedObject.Nodes.Add(newList);

				selectedNode.Nodes.AddSelected(newList.GetTreeNode(), true);
			}
		}

		public void AddDictionaryFile()
		{
			// Imports an existing dictionary file; the Dictionaries group is the selection or its
			// parent.
			TreeNode treeNodeCurrent = treeViewConf.SelectedNode;
			if (treeNodeCurrent == null
				|| treeNodeCurrent.Level == 0) return;
			ConfigurationNode confNodeCurrent = null;
			ConfigurationNode nodeTag = treeNodeCurrent.Tag as ConfigurationNode;
			if ((nodeTag is Group && (nodeTag as Group).GroupType == GroupType.Dictionaries))
				confNodeCurrent = nodeTag;
			else if ((nodeTag.Parent is Group && (nodeTag.Parent as Group).GroupType == GroupType.Dictionaries))
			{
				confNodeCurrent = (ConfigurationNode)nodeTag.Parent;
				treeNodeCurrent = treeNodeCurrent.Parent;
			}
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = Program.Language["DictionaryFiles"] + "|*" + Settings.LanguageExtension;
			if (ofd.ShowDialog() == DialogResult.OK)
			{
				try
				{
					LanguageUtilities.Language lang = LanguageUtilities.Language.Load(ofd.FileName);
					// The file name without its extension becomes the id when it passes the
					// InputFilter of the Dictionary id and is still free in the group. Otherwise a
					// generated id is used and the properties dialog is shown so the user can name
					// it.
					string id = Path.GetFileNameWithoutExtension(ofd.FileName);

					PropertyGridEx.PropertyAttribute propertyAttribute = GetPropertyAttribute(GetIdProperty(typeof(Dictionary)));
					if (!Regex.IsMatch(id, propertyAttribute.InputFilter, RegexOptions.IgnoreCase))
						id = null;
					Dictionary dict = new Configurator.Configuration.Dictionary() { LangName = lang.Lang };
					if (!String.IsNullOrEmpty(id)) dict.Id = id;
					if (!UniqueHelper.CanAddUniqItem(confNodeCurrent, dict.Id, true))
					{
						dict.Id = confNodeCurrent.GetNewItemId(dict);
						id = null;
					}
					// A file flagged as main needs confirmation before it is imported.
					if (!lang.Main ||
						WindowManager.ShowConfirmationMessage(Program.Language["QuestionOpenMainLanguageFile"], WindowManager.AdditionalInfoElementType.None))
					{
						if (!String.IsNullOrEmpty(id) ||
							WindowManager.EditElementProperties(confNodeCurrent, dict))
						{
							// The main flag is cleared and the language is saved under the
							// dictionary's FileName in the dictionaries folder before the node is
							// added.
							lang.Main = false;
							lang.SaveAs(Path.Combine(ConfigurationDocument.Current.DictionariesFolder, dict.FileName));
							confNodeCurrent.Nodes.Add(dict);

							treeNodeCurrent.Nodes.AddSelected(dict.GetTreeNode(), true);
						}
					}
				}
				catch (LanguageUtilities.LanguageException ex)
				{
					// A LanguageException from loading or saving is logged and reported, and
					// nothing is added.
					Log.LogError(Log.Level.Error, "Error while opening dictionary file", ex);
					WindowManager.ShowErrorMessage(Program.Language["MsgCouldNotLoadDictionaryFile"], WindowManager.AdditionalInfoElementType.Log);
				}
			}
		}

		/// <summary>
		/// Открывает редактор выбранного словаря
		/// </summary>
		public void EditDictionary()
		{
			Dictionary dict = (Dictionary)treeViewConf.SelectedNode.Tag;
			// The main dictionary is edited through the two main dictionaries and its Prefix; any
			// other dictionary is loaded from its file in the dictionaries folder. Either editor
			// is modal and owned by the main window.
			if (dict.Main)
			{
				new DictionaryEditorForm(m_Config.MainDictionaryRU, m_Config.MainDictionaryENG, dict.Prefix) { Owner = MainForm.Current }.ShowDialog();
				return;
			}
			LanguageUtilities.Language lang = LanguageUtilities.Language.Load(Path.Combine(ConfigurationDocument.Current.DictionariesFolder, dict.FileName));
			new DictionaryEditorForm(m_Config.MainDictionaryRU, m_Config.MainDictionaryENG, lang) { Owner = MainForm.Current }.ShowDialog();
		}


		private void MakeMainGrouping()
		{
			TreeNode NodeTreeCurrent = treeViewConf.SelectedNode;
			if (NodeTreeCurrent == null || NodeTreeCurrent.Level == 0)
				return;
			// Each grouping among the selected node's siblings that is currently main loses the
			// flag and gets back its own ImageIndex. The selected node then takes index 38, the
			// CatalogGroupingMain image in InitImageLists, and becomes the main grouping.
			foreach (TreeNode node in NodeTreeCurrent.Parent.Nodes)
			{
				CatalogGrouping group = node.Tag as CatalogGrouping;
				if (group != null)
					if (group.Main)
					{
						node.ImageIndex = group.ImageIndex;
						node.SelectedImageIndex = group.ImageIndex;
						group.Main = false;
					}
			}
			NodeTreeCurrent.ImageIndex = 38;
			NodeTreeCurrent.SelectedImageIndex = 38;
			CatalogGrouping selectedGroup = NodeTreeCurrent.Tag as CatalogGrouping;
			if (selectedGroup != null)
				selectedGroup.Main = true;

		}

		/// <summary>
		/// Делает словарь текущим
		/// </summary>
		private void MakeCurrentDictionary()
		{
			TreeNode NodeTreeCurrent = treeViewConf.SelectedNode;
			if (NodeTreeCurrent == null || NodeTreeCurrent.Level == 0)
				return;
			// The dictionary's Id becomes the document's CurrentDictionary.
			m_Config.CurrentDictionary = ((Dictionary)NodeTreeCurrent.Tag).Id;
		}

		#endregion

		#region Удаление элемента

		public void Delete()
		{
			TreeNode selectedNode = treeViewConf.SelectedNode;
			// Holding Shift when Delete starts skips every confirmation prompt below; blocking
			// errors are still shown.
			bool removeWithoutConfirmation = Control.ModifierKeys == Keys.Shift;
			if (selectedNode == null)
			{
				WindowManager.ShowInformationMessage(Program.Language["ErrNothingToDelete"], WindowManager.AdditionalInfoElementType.None);
				return;
			}
			ConfigurationNode configNode = selectedNode.Tag as ConfigurationNode;
			if (configNode == null)
				return;

			// CanDelete is checked first, then the fixed nodes: the root, the top groups, the form
			// size, dialog and report form groups, and the main dictionary.
			if (!((ConfigurationNode)selectedNode.Tag).CanDelete)
			{
				WindowManager.ShowInformationMessage(Program.Language["ErrCanNotDelete"], WindowManager.AdditionalInfoElementType.None);
				return;
			}
			if (selectedNode.Level <= 1 || selectedNode.Tag.GetType() == typeof(FormSizesGroup)
				|| selectedNode.Tag.GetType() == typeof(DialogFormGroup)
				|| selectedNode.Tag.GetType() == typeof(ReportFormGroup)
				|| selectedNode.Tag is Dictionary && ((Dictionary)selectedNode.Tag).Main)
			{
				WindowManager.ShowInformationMessage(Program.Language["ErrCanNotDelete"], WindowManager.AdditionalInfoElementType.None);
				return;
			}
			// The parent's configuration node is needed for the final removal.
			ConfigurationNode parentNode = selectedNode.Parent.Tag as ConfigurationNode;
			if (parentNode == null)
				return;

			// Hard stops: a form size used by forms reports their tree paths; enumerations,
			// documents, catalogs and numerators used elsewhere in the document, and code
			// requisites two or three levels below a document, cannot be deleted.
			if (selectedNode.Tag.GetType() == typeof(FormSize))
			{
				string usage = GetSizeDependenciesStr((FormSize)selectedNode.Tag);
				if (!String.IsNullOrEmpty(usage))
				{
					WindowManager.ShowInformationMessage(Program.Language["ErrSizeUsed"] + "\r\n" + usage, WindowManager.AdditionalInfoElementType.None);
					return;
				}
			}
			else if (selectedNode.Tag is Enumeration || selectedNode.Tag is Document || selectedNode.Tag is Catalog || selectedNode.Tag is Numerator)
			{
				if (m_Config.IsElementUsed((ConfigurationNode)selectedNode.Tag))
				{
					WindowManager.ShowInformationMessage(Program.Language["ErrDeleteUsedElement"], WindowManager.AdditionalInfoElementType.None);
					return;
				}
			}
			else if (selectedNode.Tag is CodeRequisite)
			{
				if (selectedNode.Parent.Parent.Tag is Document ||
					selectedNode.Parent.Parent.Parent.Tag is Document)
				{
					WindowManager.ShowInformationMessage(Program.Language["ErrCanNotDelete"], WindowManager.AdditionalInfoElementType.None);
					return;
				}
			}
			// Deleting the last grouping of a catalog asks for a dedicated confirmation.
			if (selectedNode.Tag is CatalogGrouping && (selectedNode.Tag as ConfigurationNode).Parent.Nodes.Count == 1)
			{
				if (!removeWithoutConfirmation && !WindowManager.ShowConfirmationMessage(Program.Language["MsgConfirmDeleteLastCatalogGrouping"],
					WindowManager.AdditionalInfoElementType.None))
				{
					return;
				}
			}
			else if (selectedNode.Tag is Folder && (selectedNode.Tag as ConfigurationNode).Nodes.Count > 0)
			{
				// Non-empty folders: under Icons with a linked image list inside, confirmation
				// forces the relations off on each image list in the folder; under Fonts, the file
				// of each direct child font is deleted; any other folder asks a generic group
				// confirmation. These side effects happen before the node is removed.
				if ((selectedNode.Tag as ConfigurationNode).Parent is Group && ((selectedNode.Tag as ConfigurationNode).Parent as Group).GroupType == GroupType.Icons
					&& IsImageListsFolderDeletingSuppressed(selectedNode))
				{
					if (removeWithoutConfirmation ||
						WindowManager.ShowConfirmationMessage(Program.Language["MsgConfirmDeleteGroupOfLinkedImageLists"], WindowManager.AdditionalInfoElementType.None))
					{
						foreach (TreeNode node in selectedNode.Nodes)
						{
							if (node.Tag is ConfigurationImageList)
								(node.Tag as ConfigurationImageList).ForceDeleteRelations();
						}
					}
					else
						return;
				}
				else if ((selectedNode.Tag as ConfigurationNode).Parent is Group && ((selectedNode.Tag as ConfigurationNode).Parent as Group).GroupType == GroupType.Fonts)
				{
					if (removeWithoutConfirmation ||
						WindowManager.ShowConfirmationMessage(Program.Language["MsgConfirmDeleteElement"], WindowManager.AdditionalInfoElementType.None))
					{
						foreach (TreeNode node in selectedNode.Nodes)
						{
							if (node.Tag is FontNode)
								(node.Tag as FontNode).FileDelete();
						}
					}
					else
						return;
				}
				else if (!removeWithoutConfirmation && !WindowManager.ShowConfirmationMessage(Program.Language["MsgConfirmDeleteGroup"],
					WindowManager.AdditionalInfoElementType.None))
				{
					return;
				}
			}
			else if (selectedNode.Tag is ConfigurationImageList && (selectedNode.Tag as ConfigurationImageList).IsDeletingSuppressed())
			{
				// A linked image list has its relations forced off after confirmation.
				if (removeWithoutConfirmation ||
					WindowManager.ShowConfirmationMessage(Program.Language["MsgConfirmDeleteLinkedImageList"], WindowManager.AdditionalInfoElementType.None))
				{
					(selectedNode.Tag as ConfigurationImageList).ForceDeleteRelations();
				}
				else
					return;
			}
			else if (selectedNode.Tag is FontNode)
			{
				// A font's file is deleted after confirmation.
				if (removeWithoutConfirmation || WindowManager.ShowConfirmationMessage(Program.Language["MsgConfirmDeleteElement"], WindowManager.AdditionalInfoElementType.None))
					(selectedNode.Tag as FontNode).FileDelete();
				else
					return;
			}
			else if ((selectedNode.Tag as ConfigurationNode).GetBindedElements().Any())
			{
				// Form elements bound to the node have their DataSource cleared, and open design
				// editors reload their form elements.
				if (removeWithoutConfirmation || WindowManager.ShowConfirmationMessage(Program.Language["MsgConfirmDeleteUsedObject"], WindowManager.AdditionalInfoElementType.None))
				{
					foreach (Configurator.Configuration.FormElements.IBindable formElement in (selectedNode.Tag as ConfigurationNode).GetBindedElements())
					{
						formElement.DataSource = null;
					}
					WindowManager.InitFormElementsInDesignEditors();
				}
				else
					return;
			}
			else if (GetWindowsEditingObject((ConfigurationNode)selectedNode.Tag).Any())
			{
				// Open design editors that show the node, or forms beneath it, are closed. ToList
				// takes a snapshot first, because closing a form changes Application.OpenForms.
				if (removeWithoutConfirmation || WindowManager.ShowConfirmationMessage(Program.Language["MsgConfirmDeleteEditingObject"], WindowManager.AdditionalInfoElementType.None))
				{
					foreach (DesignEditorForm window in GetWindowsEditingObject((ConfigurationNode)selectedNode.Tag).ToList())
					{
						window.Close();
					}
				}
				else
					return;
			}
			else if (configNode.HasParent<INodeWithIndexes>())
			{
				// For a node inside an indexed parent, indexNumbers holds the 1-based positions of
				// the indexes containing it. They appear in the message, and minus one they locate
				// those indexes again.
				List<int> indexNumbers = configNode.FindParent<INodeWithIndexes>(false).Indexes.Select((index, i) => new { index, i })
					.Where(index => index.index.Contains(configNode)).Select(index => index.i + 1).ToList();
				if (indexNumbers.Count != 0)
				{
					// s gets one value for a single index and another for several; it and the
					// comma-joined positions fill in the confirmation message.
					string s = "е";
					if (indexNumbers.Count > 1)
						s = "ах";
					string indexes = "";
					for (int i = 0; i < indexNumbers.Count; i++)
					{
						if (i > 0)
							indexes += ", ";
						indexes += indexNumbers[i].ToString();
					}
					if (!removeWithoutConfirmation && !WindowManager.ShowConfirmationMessage(String.Format(Program.Language["MsgConfirmDeleteRequisite"], s, indexes),
						WindowManager.AdditionalInfoElementType.None))
					{
						return;
					}
					var oldIndexes = configNode.FindParent<INodeWithIndexes>(false).Indexes.ToList();
					List<Index> newIndexes = new List<Index>(oldIndexes);
					for (int i = 0; i < indexNumbers.Count; i++)
					{
						// An index that contains only this node is dropped; a larger one has the
						// node removed from that same Index object. Indexes that then compare
						// Equal are reduced to the first. Example: with indexes {A}, {A,B}, {B},
						// deleting A gives positions 1 and 2; {A} goes, {A,B} becomes {B}, and one
						// {B} remains if the two compare Equal.
						Index index = oldIndexes[indexNumbers[i] - 1];
						if (index.Count == 1)
						{
							newIndexes.Remove(index);
						}
						else index.Remove(configNode);
					}

					for (int i = 0; i < newIndexes.Count; i++)
					{
						for (int j = i + 1; j < newIndexes.Count; j++)
							if (newIndexes[i].Equals(newIndexes[j]))
							{
								newIndexes.Remove(newIndexes[j]);
								// j steps back after a removal so that the element shifted into
								// position j is compared too.
								j--;
							}
					}

					// The cleaned list is assigned back through the Indexes setter.
					configNode.FindParent<INodeWithIndexes>(false).Indexes = newIndexes;
				}
				else if (!removeWithoutConfirmation && !WindowManager.ShowConfirmationMessage(Program.Language["MsgConfirmDeleteElement"],
					WindowManager.AdditionalInfoElementType.None))
				{
					return;
				}
			}
			else if (!removeWithoutConfirmation && !WindowManager.ShowConfirmationMessage(Program.Language["MsgConfirmDeleteElement"],
					WindowManager.AdditionalInfoElementType.None))
			{
				return;
			}

			// The model node is removed first, then the TreeNode; deleting a design also makes
			// open design editors reload their design lists.
			parentNode.Nodes.Remove((ConfigurationNode)selectedNode.Tag);
			selectedNode.Remove();
			if (selectedNode.Tag is FormDesign)
			{
				WindowManager.InitDesignsInDesignEditors();
			}
		}

		//Редактировать свойства элемента конфигурации
		private void EditProperties()
		{
			// For a form size used by forms, a confirmation listing them comes before its editor
			// opens.
			if (treeViewConf.SelectedNode != null)
			{
				ConfigurationNode node = treeViewConf.SelectedNode.Tag as ConfigurationNode;
				if (node != null)
				{
					if(node is FormSize)
					{
						string usage = GetSizeDependenciesStr((FormSize)node);
						if(!String.IsNullOrEmpty(usage) && !WindowManager.ShowConfirmationMessage(String.Format(Program.Language["MsgEditUsedSize"], usage), 
							WindowManager.AdditionalInfoElementType.None))
						{
							return;
						}
					}
					node.ShowPropertiesEditor();
				}
			}
		}

		private string GetSizeDependenciesStr(FormSize size)
		{
			// The FullPath of each dependent form's TreeNode is joined with line breaks, and these
			// paths use the tree's PathSeparator, a dot. An unused size gives null, which callers
			// treat as unused.
			ConfigurationForm[] result = size.GetSizeDependencies();
			if (result.Length != 0)
				return String.Join("\r\n", result.Select(form => form.TreeNode.FullPath).ToArray());
			return null;
		}

		//Открыть редактор глобального модуля
		private void EditGlobalModule()
		{
			((MainForm)MdiParent).NewGlobalModuleEditor((GlobalModule)treeViewConf.SelectedNode.Tag);
		}

		private IEnumerable<DesignEditorForm> GetWindowsEditingObject(ConfigurationNode node)
		{
			// The forms of interest are the node itself when it is a form, otherwise every
			// ConfigurationForm among the nodes GetNodes returns.
			List<ConfigurationForm> configurationForms;
			if (node is ConfigurationForm)
				configurationForms = new List<ConfigurationForm> { (ConfigurationForm)node };
			else
			{
				configurationForms = node.GetNodes().Where(n=>n is ConfigurationForm).Cast<ConfigurationForm>().ToList();
			}

			// The result is lazy, so Application.OpenForms is read only when it is enumerated.
			return Application.OpenForms.OfType<DesignEditorForm>().Where(f=>configurationForms.Contains(f.ConfigurationForm));
		}

		private static bool IsImageListsFolderDeletingSuppressed(TreeNode selectedNode)
		{
			// Only direct children are examined, and the first image list whose deletion is
			// suppressed ends the search.
			bool result = false;
			foreach (ConfigurationNode node in (selectedNode.Tag as ConfigurationNode).Nodes)
			{
				if (node is ConfigurationImageList && (node as ConfigurationImageList).IsDeletingSuppressed())
				{
					result = true;
					break;
				}
			}
			return result;
		}
		#endregion

		#region Настройки меню

		public void FormEditor()
		{
			// The MDI parent is cast to MainForm, which opens a design editor for the selected
			// design.
			FormDesign formDesign = (FormDesign)treeViewConf.SelectedNode.Tag;
			((MainForm)MdiParent).NewDesignEditor((FormDesign)treeViewConf.SelectedNode.Tag); 
		}

        /// <summary>
        /// The node two levels above the print form is passed along with it.
        /// </summary>
        public void PrintFormEditor()
        {
            ((MainForm)MdiParent).NewPrintFormDesigner(
                (ConfigurationNode)treeViewConf.SelectedNode.Parent.Parent.Tag,
                (PrintForm)treeViewConf.SelectedNode.Tag);
        }

		private void FormMenuEditor()
		{
			// The MDI parent is cast to MainForm, which opens the menu editor for the selected
			// module.
			ConfigurationNode module = (ConfigurationNode)treeViewConf.SelectedNode.Tag;
			((MainForm)MdiParent).NewGlobalMenuEditor(module);
		}

		private void CopyIdConfigNode(ConfigurationNode confNode)
		{
			// The full path uses "_" as separator, is lower-cased and is placed on the clipboard
			// as Unicode text.
			ClipboardHelper.SetText(confNode.GetFullPath("_").ToLower(), TextDataFormat.UnicodeText); 
		}
		#endregion

		#region Получение прямоугольника TreeNode, где расположаются иконки ноды
		/// <summary>
		/// Calculates node bounds to get area with its icon, excluding buttons and lines
		/// </summary>
		private Rectangle GetTreeNodeImageRectangle(TreeNode node)
		{
			// The icon is drawn left of the label bounds, so its centre is placed 3 pixels plus
			// half an image width left of Bounds.Left, at the label's vertical midpoint, and
			// Inflate grows the empty rectangle by half the image size each way. Example: 16 by 16
			// images and bounds from x 60, y 20 to 38 give a centre at 49,29 and a 16 by 16
			// rectangle starting at 41,21.
			int width = treeViewConf.ImageList.ImageSize.Width;
			int height = treeViewConf.ImageList.ImageSize.Height;
			int left = node.Bounds.Left - 3 - width / 2;
			int top = (node.Bounds.Top + node.Bounds.Bottom) / 2;
			Rectangle rectangle = new Rectangle(left, top, 0, 0);
			rectangle.Inflate(width / 2, height / 2);
			return rectangle;
		}
		#endregion
		#region language

		/// <summary>
		/// Sets the component text.
		/// </summary>
		protected void SetComponentText()
		{
			// Captions are looked up by key in Program.Language; this runs at construction and
			// again on each language change.
			toolStripMenuItemDelete.Text = Program.Language["TreeMenuDelete"];
			toolStripMenuItemProperties.Text = Program.Language["TreeMenuProperties"];

			toolStripMenuItemEditIndexes.Text = Program.Language["TreeMenuEditIndexes"];

			toolStripMenuItemMakeCurrent.Text = Program.Language["TreeMenuMakeCurrent"];
			toolStripMenuItemMakeMain.Text = Program.Language["TreeMenuMakeMain"];
			toolStripMenuItemAddName.Text = Program.Language["TreeMenuAddName"];
			toolStripMenuItemAddCode.Text = Program.Language["TreeMenuAddCode"];

			toolStripMenuItemAddFolder.Text = Program.Language["TreeMenuAddFolder"];
			toolStripMenuItemAddImage.Text = Program.Language["TreeMenuAddImage"];
			toolStripMenuItemAddDocument.Text = Program.Language["TreeMenuAddDocument"];
			toolStripMenuItemAddTable.Text = Program.Language["TreeMenuAddTable"];
			toolStripMenuItemAddConstant.Text = Program.Language["TreeMenuAddConstant"];
			toolStripMenuItemAddCatalog.Text = Program.Language["TreeMenuAddCatalog"];
			toolStripMenuItemAddRequisite.Text = Program.Language["TreeMenuAddRequisite"];

			toolStripMenuItemAddFormSize.Text = Program.Language["TreeMenuAddFormSize"];
			toolStripMenuItemAddFormSizeFromList.Text = Program.Language["TreeMenuAddFormSizeFromList"];
			toolStripMenuItemDesignEditor.Text = Program.Language["TreeMenuDesignEditor"];
			toolStripMenuItemPrintFormEditor.Text = Program.Language["TreeMenuPrintFormEditor"];
			toolStripMenuItemAddFormDesign.Text = Program.Language["TreeMenuAddFormDesign"];



			toolStripMenuItemAddTablePart.Text = Program.Language["TreeMenuAddTablePart"];
			toolStripMenuItemAddGrouping.Text = Program.Language["TreeMenuAddGrouping"];

			toolStripMenuItemAddEnumeration.Text = Program.Language["TreeMenuAddEnumeration"];
			toolStripMenuItemAddNumerator.Text = Program.Language["TreeMenuAddNumerator"];
			toolStripMenuItemAddEnumerationElement.Text = Program.Language["TreeMenuAddEnumerationElement"];
			toolStripMenuItemAddForm.Text = Program.Language["TreeMenuAddForm"];
			toolStripMenuItemAddGlobalModule.Text = Program.Language["TreeMenuAddGlobalModule"];
			toolStripMenuItemAddPrintForm.Text = Program.Language["TreeMenuAddPrintForm"];

			toolStripMenuItemAddDictionary.Text = Program.Language["TreeMenuAddDictionary"];
			toolStripMenuItemExportDictionary.Text = Program.Language["TreemenuExportDictionary"];
			toolStripMenuItemAddFont.Text = Program.Language["TreeMenuAddFont"];
			tsmiDictionaryEditor.Text = Program.Language["TreeMenuEditorDictionary"];
			toolStripMenuItemCopyID.Text = Program.Language["TreeMenuEditorCopyID"];
			toolStripMenuItemCopy.Text = Program.Language["TreeMenuEditorCopy"];
			toolStripMenuItemAddImageList.Text = Program.Language["TreeMenuAddImageList"];

			toolStripMenuItemAddMenu.Text = Program.Language["TreeMenuAddMenu"];
			toolStripMenuItemMenuEditor.Text = Program.Language["TreeMenuEditorMenu"];
			toolStripMenuItemAddNewDictionary.Text = Program.Language["TreeMenuNewDictionary"];
			toolStripMenuItemAddDictionaryFile.Text = Program.Language["TreeMenuExistDictionary"];

			toolStripMenuItemExpandAll.Text = Program.Language["TreeMenuExpandChildrenNodes"];
			toolStripMenuItemCollapseAll.Text = Program.Language["TreeMenuCollapseChildrenNodes"];
			toolStripMenuItemSortInAlphabeticalOrder.Text = Program.Language["TreeMenuSortInAlphabeticalOrder"];
			toolStripMenuItemSortInReverseAlphabeticalOrder.Text = Program.Language["TreeMenuSortInReverseAlphabeticalOrder"];
		}
		#endregion

		public void FindForward(string Search)
		{
			// Search is a case-insensitive regular expression, not literal text, and the nodes
			// come in the pre-order list from GetTreeNodes, starting after the selection. The root
			// is not in that list, so with the root selected IndexOf gives -1 and the search
			// starts at the first node. There is no wrap-around: with no later match the selection
			// stays.
			if (String.IsNullOrEmpty(Search)) return;
			TreeNode selected = treeViewConf.SelectedNode;
			Regex reg = new Regex(Search, RegexOptions.IgnoreCase);
			List<TreeNode> lnodes = GetTreeNodes(treeViewConf.Nodes[0]);
			int i = 0;
			if (selected != null)
				i = lnodes.IndexOf(selected);
			if (lnodes.Count > i + 1)
				for (int num = i + 1; num < lnodes.Count; num++)
				{
					if (reg.IsMatch(lnodes[num].Text))
					{
						treeViewConf.SelectedNode = lnodes[num];
						break;
					}
				}
			// Focus returns to the tree so the new selection is highlighted.
			treeViewConf.Focus();
		}

		public void FindBackward(string Search)
		{
			// The backward search starts just before the selection. A selection that is not in the
			// list, the root included, starts it from the last node.
			if (Search == "") return;
			TreeNode selected = treeViewConf.SelectedNode;
			Regex reg = new Regex(Search, RegexOptions.IgnoreCase);
			List<TreeNode> lnodes = GetTreeNodes(treeViewConf.Nodes[0]);
			int i = lnodes.Count - 1;
			if (selected != null)
				i = lnodes.IndexOf(selected);
			if (i == -1) i = lnodes.Count;
			for (int num = i - 1; num >= 0; num--)
			{
				if (reg.IsMatch(lnodes[num].Text))
				{
					treeViewConf.SelectedNode = lnodes[num];
					break;
				}
			}
			treeViewConf.Focus();
		}

		public List<TreeNode> GetTreeNodes(TreeNode node)
		{
			// Pre-order recursion that leaves out the start node: a root with children A (a1, a2)
			// and B gives A, a1, a2, B, collapsed branches included.
			List<TreeNode> list = new List<TreeNode>();
			foreach (TreeNode tn in node.Nodes)
			{
				list.Add(tn);
				List<TreeNode> listSub = GetTreeNodes(tn);
				list.AddRange(listSub);
			}
			return list;
		}

		#region IXmlNodeCollection Members
		/// <summary>
		/// Called when [config tree form_ deactivate].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void ConfigurationTreeForm_Deactivate(object sender, EventArgs e)
		{
			// Deactivating the form hides the tooltip.
			tooltip.CurrentNode = null;
		}
		#endregion


		private void treeViewConf_MouseLeave(object sender, EventArgs e)
		{
			tooltip.CurrentNode = null;
		}

		private void tsmiDictionaryEditor_Click(object sender, EventArgs e)
		{
			// The editor opens only when the selected tag is a Dictionary.
			if (treeViewConf.SelectedNode.Tag is Dictionary)
				EditDictionary();
		}

		private void toolStripMenuItemAddImageList_Click(object sender, EventArgs e)
		{
			AddImageList();
		}

		/// <summary>
		/// Gets the configuration tree.
		/// </summary>
		/// <value>The configuration tree.</value>
		public TreeViewEx ConfigurationTree
		{
			get { return treeViewConf; }
		}

		#region ISupportsContextHelp Members

		public HelpCommand GetCommand()
		{
			// Help comes from the selected node's FindHelpCommandNode; with no selection or no
			// command, the ConfigurationTree topic is used.
			HelpCommand result = null;
			if (treeViewConf.SelectedNode != null)
				result = (treeViewConf.SelectedNode.Tag as ConfigurationNode).FindHelpCommandNode();
			return result ?? HelpCommand.CreateTopicCommand("ConfigurationTree");
		}

		#endregion
		protected internal override void UpdateStatusInfo()
		{
			// After the base update, the status text is refreshed for the current selection.
			base.UpdateStatusInfo();
			UpdateStatusBar(treeViewConf.SelectedNode);
		}

		#region Expanding - Collapsing
		public void CollapseChildrenNodes()
		{
			if (treeViewConf.SelectedNode != null)
			{
				// Each direct child is collapsed and the selected node is expanded, leaving its
				// first level of children visible.
				treeViewConf.SuspendLayout();
				foreach(TreeNode node in treeViewConf.SelectedNode.Nodes)
				{
					node.Collapse();
				}
				treeViewConf.SelectedNode.Expand();
				treeViewConf.ResumeLayout();
			}
		}
		public void ExpandChildrenNodes()
		{
			if (treeViewConf.SelectedNode != null)
			{
				treeViewConf.SuspendLayout();
				// Expands the whole subtree and scrolls the selected node into view.
				treeViewConf.SelectedNode.ExpandAll();
				treeViewConf.SelectedNode.EnsureVisible();
				treeViewConf.ResumeLayout();
			}
		}
		#endregion

		#region Sorting

		private bool CanSortChildNodes(TreeNode parent)
		{
			// Sorting is offered when at least one child can be deleted, so containers holding
			// only fixed children do not offer it.
			if (parent == null)
				return false;
			ConfigurationNode configNode = parent.Tag as ConfigurationNode;
			if (configNode == null)
				return false;

			return configNode.Nodes.Any(n => ((ConfigurationNode)n).CanDelete);
		}

		public bool CanSortChildNodes()
		{
			return CanSortChildNodes(treeViewConf.SelectedNode);
		}

		public void SortChildNodesInAlphabeticalOrder()
		{
			SortChildNodesAlphabetically(treeViewConf.SelectedNode, false);
		}

		public void SortChildNodesInReverseAlphabeticalOrder()
		{
			SortChildNodesAlphabetically(treeViewConf.SelectedNode, true);
		}

		private void SortChildNodesAlphabetically(TreeNode parent, bool reverseOrder)
		{
			// Insertion sort on Text using string.CompareTo, a culture-sensitive comparison. The
			// strict comparisons keep equally named nodes in their original order.
			Func<TreeNode, TreeNode, bool> comparer = (reverseOrder) ?
				((n1, n2) => n1.Text.CompareTo(n2.Text) > 0) :
				((n1, n2) => n1.Text.CompareTo(n2.Text) < 0);
			// Each move is repeated in the model at the same index, which relies on the model's
			// child order matching the tree's. Example: C, A, B becomes A, C, B when A moves
			// before C, then A, B, C when B lands after A.
			ConfigurationNode configNode = (ConfigurationNode)parent.Tag;
			for (int i = 1; i < parent.Nodes.Count; i++)
			{
				TreeNode tn = parent.Nodes[i];
				ConfigurationNode cn = (ConfigurationNode)tn.Tag;
				int j;
				for (j = i - 1; j >= 0 && comparer(tn, parent.Nodes[j]); j--) ;
				parent.Nodes.Remove(tn);
				parent.Nodes.Insert(j + 1, tn);
				configNode.Nodes.Remove(cn);
				configNode.Nodes.Insert(j + 1, cn);
			}
			parent.Expand();
		}

		#endregion

		#region IEditorContainerWindow Members

		private ConfigurationTreeFormEditor _editor;
		private ConfigurationTreeFormEditor Editor
		{
			get
			{
				// Created on first use; all three editor queries return this single instance.
				if (_editor == null)
					_editor = new ConfigurationTreeFormEditor(this);
				return _editor;
			}
		}

		public IEditor GetActiveEditor()
		{
			return Editor;
		}
		public event EventHandler ActiveEditorChanged;

		public IEnumerable<IEditor> GetAllEditors()
		{
			return new[] { Editor };
		}

		public IEnumerable<IEditor> GetVisibleEditors()
		{
			return new[] { Editor };
		}

		#endregion

        private void toolStripMenuItemAddFont_Click(object sender, EventArgs e)
        {
            // Wired to the Add font menu item.
            AddNewFont();
        }
	}
}
