namespace Configurator.UI.Forms
{
	partial class ConfigurationTreeForm
	{
		private System.ComponentModel.IContainer components;
		public Configurator.UI.Components.TreeViewEx treeViewConf;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddCatalog;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemProperties;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDelete;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddRequisite;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddConstant;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddTable;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddDocument;
		private System.Windows.Forms.ImageList imageListDrag;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddFormSize;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddForm;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDesignEditor;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddFormDesign;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddTablePart;
		private System.Windows.Forms.ImageList imageListTreeView;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddName;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddCode;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddEnumeration;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddEnumerationElement;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddPrintForm;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPrintFormEditor;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddNumerator;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddGrouping;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMakeMain;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddFolder;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddImage;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddDictionary;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddNewDictionary;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddDictionaryFile;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMakeCurrent;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddMenu;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMenuEditor;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopyID;
		private System.Windows.Forms.ToolStripMenuItem tsmiDictionaryEditor;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddImageList;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCollapseAll;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExpandAll;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSortInAlphabeticalOrder;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSortInReverseAlphabeticalOrder;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExportDictionary;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddFormSizeFromList;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopy;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemEditIndexes;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddGlobalModule;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddFont;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		protected virtual void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationTreeForm));
			this.treeViewConf = new Configurator.UI.Components.TreeViewEx();
			this.imageListTreeView = new System.Windows.Forms.ImageList(this.components);
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemCopyID = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemEditIndexes = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemMakeCurrent = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemMakeMain = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddName = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddCode = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemAddImageList = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddImage = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddDocument = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddTable = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddConstant = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddCatalog = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddRequisite = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddFormSize = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddFormSizeFromList = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddFont = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDesignEditor = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemMenuEditor = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemPrintFormEditor = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiDictionaryEditor = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddFormDesign = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddTablePart = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddGrouping = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddEnumeration = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddNumerator = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddEnumerationElement = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddGlobalModule = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddForm = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddPrintForm = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddDictionary = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddNewDictionary = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddDictionaryFile = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemExportDictionary = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemExpandAll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemSortInAlphabeticalOrder = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSortInReverseAlphabeticalOrder = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.imageListDrag = new System.Windows.Forms.ImageList(this.components);
			this.contextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeViewConf
			// 
			this.treeViewConf.AllowDrop = true;
			this.treeViewConf.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.treeViewConf.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeViewConf.HideSelection = false;
			this.treeViewConf.Indent = 19;
			this.treeViewConf.ItemHeight = 18;
			this.treeViewConf.Location = new System.Drawing.Point(0, 0);
			this.treeViewConf.Name = "treeViewConf";
			this.treeViewConf.PathSeparator = ".";
			this.treeViewConf.ShowNodeToolTips = true;
			this.treeViewConf.Size = new System.Drawing.Size(734, 612);
			this.treeViewConf.TabIndex = 0;
			this.treeViewConf.ToggleNodeOnDoubleClick = false;
			this.treeViewConf.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewConf_AfterLabelEdit);
			this.treeViewConf.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewConf_ItemDrag);
			this.treeViewConf.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewConf_AfterSelect);
			this.treeViewConf.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewConf_NodeMouseClick);
			this.treeViewConf.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewConf_NodeMouseDoubleClick);
			this.treeViewConf.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewConf_DragDrop);
			this.treeViewConf.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewConf_DragEnter);
			this.treeViewConf.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewConf_DragOver);
			this.treeViewConf.DragLeave += new System.EventHandler(this.treeViewConf_DragLeave);
			this.treeViewConf.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.treeViewConf_GiveFeedback);
			this.treeViewConf.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewConf_KeyDown);
			this.treeViewConf.MouseEnter += new System.EventHandler(this.treeViewConf_MouseEnter);
			this.treeViewConf.MouseLeave += new System.EventHandler(this.treeViewConf_MouseLeave);
			this.treeViewConf.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeViewConf_MouseMove);
			// 
			// imageListTreeView
			// 
			this.imageListTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTreeView.ImageStream")));
			this.imageListTreeView.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListTreeView.Images.SetKeyName(0, "");
			this.imageListTreeView.Images.SetKeyName(1, "");
			this.imageListTreeView.Images.SetKeyName(2, "");
			this.imageListTreeView.Images.SetKeyName(3, "");
			this.imageListTreeView.Images.SetKeyName(4, "");
			this.imageListTreeView.Images.SetKeyName(5, "");
			this.imageListTreeView.Images.SetKeyName(6, "");
			this.imageListTreeView.Images.SetKeyName(7, "");
			this.imageListTreeView.Images.SetKeyName(8, "");
			this.imageListTreeView.Images.SetKeyName(9, "");
			this.imageListTreeView.Images.SetKeyName(10, "");
			this.imageListTreeView.Images.SetKeyName(11, "");
			this.imageListTreeView.Images.SetKeyName(12, "");
			this.imageListTreeView.Images.SetKeyName(13, "");
			this.imageListTreeView.Images.SetKeyName(14, "");
			this.imageListTreeView.Images.SetKeyName(15, "");
			this.imageListTreeView.Images.SetKeyName(16, "");
			this.imageListTreeView.Images.SetKeyName(17, "");
			this.imageListTreeView.Images.SetKeyName(18, "");
			this.imageListTreeView.Images.SetKeyName(19, "");
			this.imageListTreeView.Images.SetKeyName(20, "");
			this.imageListTreeView.Images.SetKeyName(21, "");
			this.imageListTreeView.Images.SetKeyName(22, "");
			this.imageListTreeView.Images.SetKeyName(23, "");
			this.imageListTreeView.Images.SetKeyName(24, "");
			this.imageListTreeView.Images.SetKeyName(25, "");
			this.imageListTreeView.Images.SetKeyName(26, "");
			this.imageListTreeView.Images.SetKeyName(27, "");
			this.imageListTreeView.Images.SetKeyName(28, "");
			this.imageListTreeView.Images.SetKeyName(29, "");
			this.imageListTreeView.Images.SetKeyName(30, "");
			this.imageListTreeView.Images.SetKeyName(31, "");
			this.imageListTreeView.Images.SetKeyName(32, "");
			this.imageListTreeView.Images.SetKeyName(33, "");
			this.imageListTreeView.Images.SetKeyName(34, "");
			this.imageListTreeView.Images.SetKeyName(35, "");
			this.imageListTreeView.Images.SetKeyName(36, "");
			this.imageListTreeView.Images.SetKeyName(37, "");
			this.imageListTreeView.Images.SetKeyName(38, "");
			this.imageListTreeView.Images.SetKeyName(39, "");
			this.imageListTreeView.Images.SetKeyName(40, "");
			this.imageListTreeView.Images.SetKeyName(41, "");
			this.imageListTreeView.Images.SetKeyName(42, "");
			this.imageListTreeView.Images.SetKeyName(43, "dictionaries.png");
			this.imageListTreeView.Images.SetKeyName(44, "subDict.png");
			this.imageListTreeView.Images.SetKeyName(45, "mainDict.png");
			this.imageListTreeView.Images.SetKeyName(46, "1.png");
			// 
			// contextMenuStrip
			// 
			this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItemCopyID,
			this.toolStripMenuItemCopy,
			this.toolStripMenuItemEditIndexes,
			this.toolStripMenuItemMakeCurrent,
			this.toolStripMenuItemMakeMain,
			this.toolStripMenuItemAddName,
			this.toolStripMenuItemAddCode,
			this.toolStripSeparator2,
			this.toolStripMenuItemAddImageList,
			this.toolStripMenuItemAddImage,
			this.toolStripMenuItemAddMenu,
			this.toolStripMenuItemAddDocument,
			this.toolStripMenuItemAddTable,
			this.toolStripMenuItemAddConstant,
			this.toolStripMenuItemAddCatalog,
			this.toolStripMenuItemAddRequisite,
			this.toolStripMenuItemAddFormSize,
			this.toolStripMenuItemAddFormSizeFromList,
			this.toolStripMenuItemAddFont,
			this.toolStripMenuItemDesignEditor,
			this.toolStripMenuItemMenuEditor,
			this.toolStripMenuItemPrintFormEditor,
			this.tsmiDictionaryEditor,
			this.toolStripMenuItemAddFormDesign,
			this.toolStripMenuItemAddTablePart,
			this.toolStripMenuItemAddGrouping,
			this.toolStripMenuItemAddEnumeration,
			this.toolStripMenuItemAddNumerator,
			this.toolStripMenuItemAddEnumerationElement,
			this.toolStripMenuItemAddGlobalModule,
			this.toolStripMenuItemAddForm,
			this.toolStripMenuItemAddPrintForm,
			this.toolStripMenuItemAddDictionary,
			this.toolStripMenuItemExportDictionary,
			this.toolStripMenuItemAddFolder,
			this.toolStripSeparator1,
			this.toolStripMenuItemExpandAll,
			this.toolStripMenuItemCollapseAll,
			this.toolStripSeparator4,
			this.toolStripMenuItemSortInAlphabeticalOrder,
			this.toolStripMenuItemSortInReverseAlphabeticalOrder,
			this.toolStripSeparator3,
			this.toolStripMenuItemProperties,
			this.toolStripMenuItemDelete});
			this.contextMenuStrip.Name = "contextMenuStrip1";
			this.contextMenuStrip.Size = new System.Drawing.Size(242, 930);
			// 
			// toolStripMenuItemCopyID
			// 
			this.toolStripMenuItemCopyID.Name = "toolStripMenuItemCopyID";
			this.toolStripMenuItemCopyID.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemCopyID.Text = "Copy Id to clipboard";
			this.toolStripMenuItemCopyID.Click += new System.EventHandler(this.toolStripMenuItemCopyID_Click);
			// 
			// toolStripMenuItemCopy
			// 
			this.toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
			this.toolStripMenuItemCopy.ShortcutKeyDisplayString = "Ctrl+C";
			this.toolStripMenuItemCopy.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemCopy.Text = "Copy";
			this.toolStripMenuItemCopy.Click += new System.EventHandler(this.toolStripMenuItemCopy_Click);
			// 
			// toolStripMenuItemEditIndexes
			// 
			this.toolStripMenuItemEditIndexes.Name = "toolStripMenuItemEditIndexes";
			this.toolStripMenuItemEditIndexes.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemEditIndexes.Text = "Edit indexes";
			this.toolStripMenuItemEditIndexes.Visible = false;
			this.toolStripMenuItemEditIndexes.Click += new System.EventHandler(this.toolStripMenuItemEditIndexes_Click);
			// 
			// toolStripMenuItemMakeCurrent
			// 
			this.toolStripMenuItemMakeCurrent.Name = "toolStripMenuItemMakeCurrent";
			this.toolStripMenuItemMakeCurrent.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemMakeCurrent.Text = "Make current";
			this.toolStripMenuItemMakeCurrent.Visible = false;
			this.toolStripMenuItemMakeCurrent.Click += new System.EventHandler(this.toolStripMenuItemMakeCurrent_Click);
			// 
			// toolStripMenuItemMakeMain
			// 
			this.toolStripMenuItemMakeMain.Name = "toolStripMenuItemMakeMain";
			this.toolStripMenuItemMakeMain.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemMakeMain.Text = "Make Main";
			this.toolStripMenuItemMakeMain.Click += new System.EventHandler(this.toolStripMenuItemMakeMain_Click);
			// 
			// toolStripMenuItemAddName
			// 
			this.toolStripMenuItemAddName.Name = "toolStripMenuItemAddName";
			this.toolStripMenuItemAddName.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddName.Text = "Add Name";
			this.toolStripMenuItemAddName.Click += new System.EventHandler(this.toolStripMenuItemAddName_Click);
			// 
			// toolStripMenuItemAddCode
			// 
			this.toolStripMenuItemAddCode.Name = "toolStripMenuItemAddCode";
			this.toolStripMenuItemAddCode.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddCode.Text = "Add Code";
			this.toolStripMenuItemAddCode.Click += new System.EventHandler(this.toolStripMenuItemAddCode_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(238, 6);
			// 
			// toolStripMenuItemAddImageList
			// 
			this.toolStripMenuItemAddImageList.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddImageList.Image")));
			this.toolStripMenuItemAddImageList.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddImageList.Name = "toolStripMenuItemAddImageList";
			this.toolStripMenuItemAddImageList.ShortcutKeyDisplayString = "Insert";
			this.toolStripMenuItemAddImageList.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddImageList.Text = "Add image list";
			this.toolStripMenuItemAddImageList.Click += new System.EventHandler(this.toolStripMenuItemAddImageList_Click);
			// 
			// toolStripMenuItemAddImage
			// 
			this.toolStripMenuItemAddImage.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddImage.Image")));
			this.toolStripMenuItemAddImage.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddImage.Name = "toolStripMenuItemAddImage";
			this.toolStripMenuItemAddImage.ShortcutKeyDisplayString = "Insert";
			this.toolStripMenuItemAddImage.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddImage.Text = "Add image";
			this.toolStripMenuItemAddImage.Click += new System.EventHandler(this.toolStripMenuItemAddImage_Click);
			// 
			// toolStripMenuItemAddMenu
			// 
			this.toolStripMenuItemAddMenu.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddMenu.Image")));
			this.toolStripMenuItemAddMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddMenu.Name = "toolStripMenuItemAddMenu";
			this.toolStripMenuItemAddMenu.ShortcutKeyDisplayString = "Insert";
			this.toolStripMenuItemAddMenu.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddMenu.Text = "Add menu";
			this.toolStripMenuItemAddMenu.Visible = false;
			this.toolStripMenuItemAddMenu.Click += new System.EventHandler(this.toolStripMenuItemAddMenu_Click);
			// 
			// toolStripMenuItemAddDocument
			// 
			this.toolStripMenuItemAddDocument.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddDocument.Image")));
			this.toolStripMenuItemAddDocument.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddDocument.Name = "toolStripMenuItemAddDocument";
			this.toolStripMenuItemAddDocument.ShortcutKeyDisplayString = "Insert";
			this.toolStripMenuItemAddDocument.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddDocument.Text = "Add document";
			this.toolStripMenuItemAddDocument.Click += new System.EventHandler(this.toolStripMenuItemAddDocument_Click);
			// 
			// toolStripMenuItemAddTable
			// 
			this.toolStripMenuItemAddTable.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddTable.Image")));
			this.toolStripMenuItemAddTable.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddTable.Name = "toolStripMenuItemAddTable";
			this.toolStripMenuItemAddTable.ShortcutKeyDisplayString = "Insert";
			this.toolStripMenuItemAddTable.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddTable.Text = "Add table";
			this.toolStripMenuItemAddTable.Click += new System.EventHandler(this.toolStripMenuItemAddTable_Click);
			// 
			// toolStripMenuItemAddConstant
			// 
			this.toolStripMenuItemAddConstant.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddConstant.Image")));
			this.toolStripMenuItemAddConstant.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddConstant.Name = "toolStripMenuItemAddConstant";
			this.toolStripMenuItemAddConstant.ShortcutKeyDisplayString = "Insert";
			this.toolStripMenuItemAddConstant.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddConstant.Text = "Add constant";
			this.toolStripMenuItemAddConstant.Click += new System.EventHandler(this.toolStripMenuItemAddConstant_Click);
			// 
			// toolStripMenuItemAddCatalog
			// 
			this.toolStripMenuItemAddCatalog.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddCatalog.Image")));
			this.toolStripMenuItemAddCatalog.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddCatalog.Name = "toolStripMenuItemAddCatalog";
			this.toolStripMenuItemAddCatalog.ShortcutKeyDisplayString = "Insert";
			this.toolStripMenuItemAddCatalog.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddCatalog.Text = "Add catalog";
			this.toolStripMenuItemAddCatalog.Click += new System.EventHandler(this.toolStripMenuItemAddDirectory_Click);
			// 
			// toolStripMenuItemAddRequisite
			// 
			this.toolStripMenuItemAddRequisite.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddRequisite.Image")));
			this.toolStripMenuItemAddRequisite.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddRequisite.Name = "toolStripMenuItemAddRequisite";
			this.toolStripMenuItemAddRequisite.ShortcutKeyDisplayString = "Insert";
			this.toolStripMenuItemAddRequisite.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddRequisite.Text = "Add requisite";
			this.toolStripMenuItemAddRequisite.Click += new System.EventHandler(this.toolStripMenuItemAddRequisite_Click);
			// 
			// toolStripMenuItemAddFormSize
			// 
			this.toolStripMenuItemAddFormSize.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddFormSize.Image")));
			this.toolStripMenuItemAddFormSize.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddFormSize.Name = "toolStripMenuItemAddFormSize";
			this.toolStripMenuItemAddFormSize.ShortcutKeyDisplayString = "Insert";
			this.toolStripMenuItemAddFormSize.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddFormSize.Text = "Add form size";
			this.toolStripMenuItemAddFormSize.Click += new System.EventHandler(this.toolStripMenuItemAddFormSize_Click);
			// 
			// toolStripMenuItemAddFormSizeFromList
			// 
			this.toolStripMenuItemAddFormSizeFromList.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddFormSizeFromList.Image")));
			this.toolStripMenuItemAddFormSizeFromList.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddFormSizeFromList.Name = "toolStripMenuItemAddFormSizeFromList";
			this.toolStripMenuItemAddFormSizeFromList.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddFormSizeFromList.Text = "Add form size from list";
			this.toolStripMenuItemAddFormSizeFromList.Click += new System.EventHandler(this.toolStripMenuItemAddFormSizeFromList_Click);
			// 
			// toolStripMenuItemAddFont
			// 
			this.toolStripMenuItemAddFont.Image = Configurator.Properties.Resources.add;
			this.toolStripMenuItemAddFont.Name = "toolStripMenuItemAddFont";
			this.toolStripMenuItemAddFont.ShortcutKeyDisplayString = "Insert";
			this.toolStripMenuItemAddFont.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddFont.Text = "Add font";
			this.toolStripMenuItemAddFont.Click += new System.EventHandler(this.toolStripMenuItemAddFont_Click);
			// 
			// toolStripMenuItemDesignEditor
			// 
			this.toolStripMenuItemDesignEditor.Image = Configurator.Properties.Resources.FormEditor;
			this.toolStripMenuItemDesignEditor.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.toolStripMenuItemDesignEditor.Name = "toolStripMenuItemDesignEditor";
			this.toolStripMenuItemDesignEditor.ShortcutKeyDisplayString = "Enter";
			this.toolStripMenuItemDesignEditor.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemDesignEditor.Text = "Design editor";
			this.toolStripMenuItemDesignEditor.Click += new System.EventHandler(this.toolStripMenuItemFormEditor_Click);
			// 
			// toolStripMenuItemMenuEditor
			// 
			this.toolStripMenuItemMenuEditor.Image = Configurator.Properties.Resources.FormEditor;
			this.toolStripMenuItemMenuEditor.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.toolStripMenuItemMenuEditor.Name = "toolStripMenuItemMenuEditor";
			this.toolStripMenuItemMenuEditor.ShortcutKeyDisplayString = "Enter";
			this.toolStripMenuItemMenuEditor.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemMenuEditor.Text = "Menu Editor";
			this.toolStripMenuItemMenuEditor.Click += new System.EventHandler(this.toolStripMenuItemMenuEditor_Click);
			// 
			// toolStripMenuItemPrintFormEditor
			// 
			this.toolStripMenuItemPrintFormEditor.Image = Configurator.Properties.Resources.PrintFormEditor;
			this.toolStripMenuItemPrintFormEditor.Name = "toolStripMenuItemPrintFormEditor";
			this.toolStripMenuItemPrintFormEditor.ShortcutKeyDisplayString = "Enter";
			this.toolStripMenuItemPrintFormEditor.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemPrintFormEditor.Text = "Print form designer";
			this.toolStripMenuItemPrintFormEditor.Click += new System.EventHandler(this.toolStripMenuItemPrintFormEditor_Click);
			// 
			// tsmiDictionaryEditor
			// 
			this.tsmiDictionaryEditor.Name = "tsmiDictionaryEditor";
			this.tsmiDictionaryEditor.ShortcutKeyDisplayString = "Enter";
			this.tsmiDictionaryEditor.Size = new System.Drawing.Size(241, 22);
			this.tsmiDictionaryEditor.Text = "Dictionary editor";
			this.tsmiDictionaryEditor.Click += new System.EventHandler(this.tsmiDictionaryEditor_Click);
			// 
			// toolStripMenuItemAddFormDesign
			// 
			this.toolStripMenuItemAddFormDesign.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddFormDesign.Image")));
			this.toolStripMenuItemAddFormDesign.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddFormDesign.Name = "toolStripMenuItemAddFormDesign";
			this.toolStripMenuItemAddFormDesign.ShortcutKeyDisplayString = "Insert";
			this.toolStripMenuItemAddFormDesign.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddFormDesign.Text = "Add design";
			this.toolStripMenuItemAddFormDesign.Click += new System.EventHandler(this.toolStripMenuItemAddFormDesign_Click);
			// 
			// toolStripMenuItemAddTablePart
			// 
			this.toolStripMenuItemAddTablePart.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddTablePart.Image")));
			this.toolStripMenuItemAddTablePart.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddTablePart.Name = "toolStripMenuItemAddTablePart";
			this.toolStripMenuItemAddTablePart.ShortcutKeyDisplayString = "Insert";
			this.toolStripMenuItemAddTablePart.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddTablePart.Text = "Add table part";
			this.toolStripMenuItemAddTablePart.Click += new System.EventHandler(this.toolStripMenuItemAddDocumentTable_Click);
			// 
			// toolStripMenuItemAddGrouping
			// 
			this.toolStripMenuItemAddGrouping.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddGrouping.Image")));
			this.toolStripMenuItemAddGrouping.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddGrouping.Name = "toolStripMenuItemAddGrouping";
			this.toolStripMenuItemAddGrouping.ShortcutKeyDisplayString = "Insert";
			this.toolStripMenuItemAddGrouping.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddGrouping.Text = "Add grouping";
			this.toolStripMenuItemAddGrouping.Click += new System.EventHandler(this.toolStripMenuItemAddGrouping_Click);
			// 
			// toolStripMenuItemAddEnumeration
			// 
			this.toolStripMenuItemAddEnumeration.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddEnumeration.Image")));
			this.toolStripMenuItemAddEnumeration.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddEnumeration.Name = "toolStripMenuItemAddEnumeration";
			this.toolStripMenuItemAddEnumeration.ShortcutKeyDisplayString = "Insert";
			this.toolStripMenuItemAddEnumeration.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddEnumeration.Text = "Add enumeration";
			this.toolStripMenuItemAddEnumeration.Click += new System.EventHandler(this.toolStripMenuItemAddEnumeration_Click);
			// 
			// toolStripMenuItemAddNumerator
			// 
			this.toolStripMenuItemAddNumerator.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddNumerator.Image")));
			this.toolStripMenuItemAddNumerator.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddNumerator.Name = "toolStripMenuItemAddNumerator";
			this.toolStripMenuItemAddNumerator.ShortcutKeyDisplayString = "Insert";
			this.toolStripMenuItemAddNumerator.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddNumerator.Text = "Add numerator";
			this.toolStripMenuItemAddNumerator.Click += new System.EventHandler(this.toolStripMenuItemAddNumerator_Click);
			// 
			// toolStripMenuItemAddEnumerationElement
			// 
			this.toolStripMenuItemAddEnumerationElement.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddEnumerationElement.Image")));
			this.toolStripMenuItemAddEnumerationElement.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddEnumerationElement.Name = "toolStripMenuItemAddEnumerationElement";
			this.toolStripMenuItemAddEnumerationElement.ShortcutKeyDisplayString = "Insert";
			this.toolStripMenuItemAddEnumerationElement.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddEnumerationElement.Text = "Add value";
			this.toolStripMenuItemAddEnumerationElement.Click += new System.EventHandler(this.toolStripMenuItemAddEnumerationElement_Click);
			// 
			// toolStripMenuItemAddGlobalModule
			// 
			this.toolStripMenuItemAddGlobalModule.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddGlobalModule.Image")));
			this.toolStripMenuItemAddGlobalModule.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddGlobalModule.Name = "toolStripMenuItemAddGlobalModule";
			this.toolStripMenuItemAddGlobalModule.ShortcutKeyDisplayString = "Insert";
			this.toolStripMenuItemAddGlobalModule.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddGlobalModule.Text = "Add global module";
			this.toolStripMenuItemAddGlobalModule.Click += new System.EventHandler(this.toolStripMenuItemAddGlobalModule_Click);
			// 
			// toolStripMenuItemAddForm
			// 
			this.toolStripMenuItemAddForm.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddForm.Image")));
			this.toolStripMenuItemAddForm.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddForm.Name = "toolStripMenuItemAddForm";
			this.toolStripMenuItemAddForm.ShortcutKeyDisplayString = "Insert";
			this.toolStripMenuItemAddForm.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddForm.Text = "Add form";
			this.toolStripMenuItemAddForm.Click += new System.EventHandler(this.toolStripMenuItemAddForm_Click);
			// 
			// toolStripMenuItemAddPrintForm
			// 
			this.toolStripMenuItemAddPrintForm.Enabled = false;
			this.toolStripMenuItemAddPrintForm.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddPrintForm.Image")));
			this.toolStripMenuItemAddPrintForm.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddPrintForm.Name = "toolStripMenuItemAddPrintForm";
			this.toolStripMenuItemAddPrintForm.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddPrintForm.Text = "Add print form";
			this.toolStripMenuItemAddPrintForm.Click += new System.EventHandler(this.toolStripMenuItemAddPrintForm_Click);
			// 
			// toolStripMenuItemAddDictionary
			// 
			this.toolStripMenuItemAddDictionary.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItemAddNewDictionary,
			this.toolStripMenuItemAddDictionaryFile});
			this.toolStripMenuItemAddDictionary.Image = Configurator.Properties.Resources.add;
			this.toolStripMenuItemAddDictionary.Name = "toolStripMenuItemAddDictionary";
			this.toolStripMenuItemAddDictionary.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddDictionary.Text = "Add dictionary";
			this.toolStripMenuItemAddDictionary.Click += new System.EventHandler(this.toolStripMenuItemAddDictionary_Click);
			// 
			// toolStripMenuItemAddNewDictionary
			// 
			this.toolStripMenuItemAddNewDictionary.Name = "toolStripMenuItemAddNewDictionary";
			this.toolStripMenuItemAddNewDictionary.ShortcutKeyDisplayString = "Insert";
			this.toolStripMenuItemAddNewDictionary.Size = new System.Drawing.Size(134, 22);
			this.toolStripMenuItemAddNewDictionary.Text = "New";
			this.toolStripMenuItemAddNewDictionary.Click += new System.EventHandler(this.toolStripMenuItemAddNewDictionary_Click);
			// 
			// toolStripMenuItemAddDictionaryFile
			// 
			this.toolStripMenuItemAddDictionaryFile.Name = "toolStripMenuItemAddDictionaryFile";
			this.toolStripMenuItemAddDictionaryFile.Size = new System.Drawing.Size(134, 22);
			this.toolStripMenuItemAddDictionaryFile.Text = "File";
			this.toolStripMenuItemAddDictionaryFile.Click += new System.EventHandler(this.toolStripMenuItemAddDictionaryFile_Click);
			// 
			// toolStripMenuItemExportDictionary
			// 
			this.toolStripMenuItemExportDictionary.Name = "toolStripMenuItemExportDictionary";
			this.toolStripMenuItemExportDictionary.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemExportDictionary.Text = "Export dictionary";
			this.toolStripMenuItemExportDictionary.Click += new System.EventHandler(this.toolStripMenuItemExportDictionary_Click);
			// 
			// toolStripMenuItemAddFolder
			// 
			this.toolStripMenuItemAddFolder.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddFolder.Image")));
			this.toolStripMenuItemAddFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemAddFolder.Name = "toolStripMenuItemAddFolder";
			this.toolStripMenuItemAddFolder.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemAddFolder.Text = "Add group";
			this.toolStripMenuItemAddFolder.Click += new System.EventHandler(this.toolStripMenuItemAddGroup_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(238, 6);
			// 
			// toolStripMenuItemExpandAll
			// 
			this.toolStripMenuItemExpandAll.Image = Configurator.Properties.Resources.expandall;
			this.toolStripMenuItemExpandAll.Name = "toolStripMenuItemExpandAll";
			this.toolStripMenuItemExpandAll.ShortcutKeyDisplayString = "Ctrl+Alt++";
			this.toolStripMenuItemExpandAll.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemExpandAll.Text = "Expand all";
			this.toolStripMenuItemExpandAll.Click += new System.EventHandler(this.toolStripMenuItemExpandAll_Click);
			// 
			// toolStripMenuItemCollapseAll
			// 
			this.toolStripMenuItemCollapseAll.Image = Configurator.Properties.Resources.collapseall;
			this.toolStripMenuItemCollapseAll.Name = "toolStripMenuItemCollapseAll";
			this.toolStripMenuItemCollapseAll.ShortcutKeyDisplayString = "Ctrl+Alt+-";
			this.toolStripMenuItemCollapseAll.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemCollapseAll.Text = "Collapse all";
			this.toolStripMenuItemCollapseAll.Click += new System.EventHandler(this.toolStripMenuItemCollapseAll_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(238, 6);
			// 
			// toolStripMenuItemSortInAlphabeticalOrder
			// 
			this.toolStripMenuItemSortInAlphabeticalOrder.Image = Configurator.Properties.Resources.SortA_Z;
			this.toolStripMenuItemSortInAlphabeticalOrder.Name = "toolStripMenuItemSortInAlphabeticalOrder";
			this.toolStripMenuItemSortInAlphabeticalOrder.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemSortInAlphabeticalOrder.Text = "SortInAlphabeticalOrder";
			this.toolStripMenuItemSortInAlphabeticalOrder.Click += new System.EventHandler(this.toolStripMenuItemSortInAlphabeticalOrder_Click);
			// 
			// toolStripMenuItemSortInReverseAlphabeticalOrder
			// 
			this.toolStripMenuItemSortInReverseAlphabeticalOrder.Image = Configurator.Properties.Resources.SortZ_A;
			this.toolStripMenuItemSortInReverseAlphabeticalOrder.Name = "toolStripMenuItemSortInReverseAlphabeticalOrder";
			this.toolStripMenuItemSortInReverseAlphabeticalOrder.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemSortInReverseAlphabeticalOrder.Text = "SortInReverseAlphabeticalOrder";
			this.toolStripMenuItemSortInReverseAlphabeticalOrder.Click += new System.EventHandler(this.toolStripMenuItemSortInReverseAlphabeticalOrder_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(238, 6);
			// 
			// toolStripMenuItemProperties
			// 
			this.toolStripMenuItemProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemProperties.Name = "toolStripMenuItemProperties";
			this.toolStripMenuItemProperties.ShortcutKeyDisplayString = "Alt+Enter";
			this.toolStripMenuItemProperties.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemProperties.Text = "Properties";
			this.toolStripMenuItemProperties.Click += new System.EventHandler(this.toolStripMenuItemEdit_Click);
			// 
			// toolStripMenuItemDelete
			// 
			this.toolStripMenuItemDelete.Image = Configurator.Properties.Resources.MainToolbar_del;
			this.toolStripMenuItemDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
			this.toolStripMenuItemDelete.ShortcutKeyDisplayString = "Delete";
			this.toolStripMenuItemDelete.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItemDelete.Text = "Delete";
			this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
			// 
			// imageListDrag
			// 
			this.imageListDrag.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListDrag.ImageStream")));
			this.imageListDrag.TransparentColor = System.Drawing.Color.Magenta;
			this.imageListDrag.Images.SetKeyName(0, "");
			this.imageListDrag.Images.SetKeyName(1, "");
			this.imageListDrag.Images.SetKeyName(2, "");
			this.imageListDrag.Images.SetKeyName(3, "");
			this.imageListDrag.Images.SetKeyName(4, "");
			this.imageListDrag.Images.SetKeyName(5, "");
			this.imageListDrag.Images.SetKeyName(6, "");
			this.imageListDrag.Images.SetKeyName(7, "");
			this.imageListDrag.Images.SetKeyName(8, "");
			this.imageListDrag.Images.SetKeyName(9, "");
			this.imageListDrag.Images.SetKeyName(10, "");
			this.imageListDrag.Images.SetKeyName(11, "");
			this.imageListDrag.Images.SetKeyName(12, "");
			this.imageListDrag.Images.SetKeyName(13, "");
			// 
			// ConfigurationTreeForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(734, 612);
			this.Controls.Add(this.treeViewConf);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Image = Configurator.Properties.Resources.Configuration;
			this.Name = "ConfigurationTreeForm";
			this.Deactivate += new System.EventHandler(this.ConfigurationTreeForm_Deactivate);
			this.contextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
