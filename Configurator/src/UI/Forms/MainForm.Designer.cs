using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using SolvoRia.Controls;
using Configurator.Properties;
using Configurator.UI.Components.CodeEditor;

namespace Configurator.UI.Forms
{
	public partial class MainForm
	{
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof (MainForm));
			toolStripMain = new ToolStripEx();
			toolStripButtonNew = new ToolStripButton();
			toolStripButtonOpen = new ToolStripButton();
			toolStripButtonSave = new ToolStripButton();
			toolStripSeparator1 = new ToolStripSeparator();
			toolStripButtonShowConfigurationTree = new ToolStripButton();
			toolStripButtonExpandChildren = new ToolStripButton();
			toolStripButtonCollapseChildren = new ToolStripButton();
			toolStripButtonSortChildNodesInAlphabeticalOrder = new ToolStripButton();
			toolStripButtonSortChildNodesInReverseAlphabeticalOrder = new ToolStripButton();
			toolStripSeparator8 = new ToolStripSeparator();
			toolStripButtonCutToClipBoard = new ToolStripButton();
			toolStripButtonCopyToClipBoard = new ToolStripButton();
			toolStripButtonPasteFromClipBoard = new ToolStripButton();
			toolStripSeparator3 = new ToolStripSeparator();
			toolStripButtonUndo = new ToolStripButton();
			toolStripButtonRedo = new ToolStripButton();
			toolStripSeparator6 = new ToolStripSeparator();
			toolStripButtonFind = new ToolStripButton();
			toolStripComboBoxFind = new ToolStripComboBox();
			toolStripButtonFindBackward = new ToolStripButton();
			toolStripButtonFindForward = new ToolStripButton();
			toolStripSeparator7 = new ToolStripSeparator();
			tbtnCompileCurrentScript = new ToolStripButton();
			tbtnRun = new ToolStripButton();
			tbtnCreateInstaller = new ToolStripButton();
			toolStripSeparator11 = new ToolStripSeparator();
			toolStripFormDesigner = new ToolStrip();
			toolStripButtonAlignLeft = new ToolStripButton();
			toolStripButtonAlignRight = new ToolStripButton();
			toolStripButtonAlignTop = new ToolStripButton();
			toolStripButtonAlignBottom = new ToolStripButton();
			toolStripSeparator4 = new ToolStripSeparator();
			toolStripButtonCenterHor = new ToolStripButton();
			toolStripButtonCenterVert = new ToolStripButton();
			toolStripSeparator5 = new ToolStripSeparator();
			toolStripButtonSameWidth = new ToolStripButton();
			toolStripButtonSameHeight = new ToolStripButton();
			toolStripButtonSameSize = new ToolStripButton();
			toolStripSeparator20 = new ToolStripSeparator();
			toolStripButtonHorizontalSpacingEqual = new ToolStripButton();
			toolStripButtonVerticalSpacingEqual = new ToolStripButton();
			menuStripMain = new MenuStripEx();
			miFile = new ToolStripMenuItem();
			miNew = new ToolStripMenuItem();
			miOpen = new ToolStripMenuItem();
			miSave = new ToolStripMenuItem();
			miSaveAs = new ToolStripMenuItem();
			miRecentSeparatorBegin = new ToolStripSeparator();
			miRecentSeparatorEnd = new ToolStripSeparator();
			miExit = new ToolStripMenuItem();
			tsmiEdit = new ToolStripMenuItem();
			tsmiUndo = new ToolStripMenuItem();
			tsmiRedo = new ToolStripMenuItem();
			toolStripSeparator13 = new ToolStripSeparator();
			tsmiCut = new ToolStripMenuItem();
			tsmiCopy = new ToolStripMenuItem();
			tsmiPaste = new ToolStripMenuItem();
			toolStripSeparator14 = new ToolStripSeparator();
			tsmiFindGlobal = new ToolStripMenuItem();
			tsmiFind = new ToolStripMenuItem();
			tsmiReplace = new ToolStripMenuItem();
			toolStripSeparator15 = new ToolStripSeparator();
			tsmiGoTo = new ToolStripMenuItem();
			tsmiComment = new ToolStripMenuItem();
			tsmiUncomment = new ToolStripMenuItem();
			tsmiToUpperCase = new ToolStripMenuItem();
			tsmiToLowerCase = new ToolStripMenuItem();
			tsmiFormat = new ToolStripMenuItem();
			tsmiCodeBlocks = new ToolStripMenuItem();
			tsmiCollapseAllCodeBlocks = new ToolStripMenuItem();
			tsmiExpandAllCodeBlocks = new ToolStripMenuItem();
			toolStripMenuItem1 = new ToolStripSeparator();
			tsmiExpandChildren = new ToolStripMenuItem();
			tsmiCollapseChildren = new ToolStripMenuItem();
			tsmiSortChildNodesInAlphabeticalOrder = new ToolStripMenuItem();
			tsmiSortChildNodesInReverseAlphabeticalOrder = new ToolStripMenuItem();
			miProject = new ToolStripMenuItem();
			miCompileCur = new ToolStripMenuItem();
			miCompileAll = new ToolStripMenuItem();
			miRebuildAll = new ToolStripMenuItem();
			miRunProject = new ToolStripMenuItem();
			miCancelCompilation = new ToolStripMenuItem();
			miCreateInstaller = new ToolStripMenuItem();
			miOptions = new ToolStripMenuItem();
			miService = new ToolStripMenuItem();
			tsmiConfigurationRecovery = new ToolStripMenuItem();
			toolStripSeparator16 = new ToolStripSeparator();
			miUserFormSizes = new ToolStripMenuItem();
			miSettings = new ToolStripMenuItem();
			miWindows = new ToolStripMenuItem();
			miCascade = new ToolStripMenuItem();
			miTileHorizontal = new ToolStripMenuItem();
			miTileVertical = new ToolStripMenuItem();
			toolStripSeparator9 = new ToolStripSeparator();
			miInformationWindow = new ToolStripMenuItem();
			miHelp = new ToolStripMenuItem();
			miShowHelp = new ToolStripMenuItem();
			toolStripSeparator2 = new ToolStripSeparator();
			tsmiCheckForUpdates = new ToolStripMenuItem();
			tsmiSendBugReport = new ToolStripMenuItem();
			toolStripSeparator10 = new ToolStripSeparator();
			miAbout = new ToolStripMenuItem();
			toolStrip1 = new ToolStrip();
			tsLbStatusInfoText = new ToolStripLabel();
			tsLbStatusCursorPosition = new ToolStripLabel();
			toolStripSeparator12 = new ToolStripSeparator();
			tsLbSearchStatus = new ToolStripLabel();
			progBar = new ToolStripProgressBar();
			toolStripLabel = new ToolStripLabel();
			toolStripCodeEditor = new ToolStrip();
			toolStripButtonDecreaseIndent = new ToolStripButton();
			toolStripButtonIncreaseIndent = new ToolStripButton();
			toolStripSeparator17 = new ToolStripSeparator();
			toolStripButtonComment = new ToolStripButton();
			toolStripButtonUncomment = new ToolStripButton();
			toolStripButtonExpandAllCodeBlocks = new ToolStripButton();
			toolStripButtonCollapseAllCodeBlocks = new ToolStripButton();
			toolStripSeparator18 = new ToolStripSeparator();
			toolStripButtonToggleBookmark = new ToolStripButton();
			toolStripButtonPreviousBookmark = new ToolStripButton();
			toolStripButtonNextBookmark = new ToolStripButton();
			toolStripButtonGoToPrevLocalBookmark = new ToolStripButton();
			toolStripButtonGoToNextLocalBookmark = new ToolStripButton();
			toolStripButtonClearBookmarks = new ToolStripButton();
			toolStripSeparator19 = new ToolStripSeparator();
			toolStripLabelCurrentMethod = new ToolStripLabel();
			functionSelectorControl = new FunctionSelectorControl();
			functionHistoryControl = new FunctionHistoryControl();
			toolStripMain.SuspendLayout();
			toolStripFormDesigner.SuspendLayout();
			menuStripMain.SuspendLayout();
			toolStrip1.SuspendLayout();
			toolStripCodeEditor.SuspendLayout();
			SuspendLayout();
			mdiTabControl.Location = new Point(0, 49);
			mdiTabControl.Size = new Size(905, 23);
			// 
			// toolStripMain
			// 
			toolStripMain.ClickThrough = true;
			toolStripMain.Items.AddRange (new ToolStripItem[] {
            toolStripButtonNew,
            toolStripButtonOpen,
            toolStripButtonSave,
            toolStripSeparator1,
            toolStripButtonShowConfigurationTree,
            toolStripButtonExpandChildren,
            toolStripButtonCollapseChildren,
            toolStripButtonSortChildNodesInAlphabeticalOrder,
            toolStripButtonSortChildNodesInReverseAlphabeticalOrder,
            toolStripSeparator8,
            toolStripButtonCutToClipBoard,
            toolStripButtonCopyToClipBoard,
            toolStripButtonPasteFromClipBoard,
            toolStripSeparator3,
            toolStripButtonUndo,
            toolStripButtonRedo,
            toolStripSeparator6,
            toolStripButtonFind,
            toolStripComboBoxFind,
            toolStripButtonFindBackward,
            toolStripButtonFindForward,
            toolStripSeparator7,
            tbtnCompileCurrentScript,
            tbtnRun,
            tbtnCreateInstaller,
            toolStripSeparator11});
			toolStripMain.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			toolStripMain.Location = new Point(0, 24);
			toolStripMain.Name = "toolStripMain";
			toolStripMain.RenderMode = ToolStripRenderMode.Professional;
			toolStripMain.Size = new Size(905, 25);
			toolStripMain.TabIndex = 1;
			// 
			// toolStripButtonNew
			// 
			toolStripButtonNew.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonNew.Image = Resources.MainToolbar_New;
			toolStripButtonNew.ImageTransparentColor = Color.Magenta;
			toolStripButtonNew.Name = "toolStripButtonNew";
			toolStripButtonNew.Size = new Size(23, 22);
			toolStripButtonNew.Text = "New";
			toolStripButtonNew.Click += toolStripButtonNew_Click;
			// 
			// toolStripButtonOpen
			// 
			toolStripButtonOpen.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonOpen.Image = Resources.MainToolbar_Open;
			toolStripButtonOpen.ImageTransparentColor = Color.Magenta;
			toolStripButtonOpen.Name = "toolStripButtonOpen";
			toolStripButtonOpen.Size = new Size(23, 22);
			toolStripButtonOpen.Text = "Open";
			toolStripButtonOpen.Click += toolStripButtonOpen_Click;
			// 
			// toolStripButtonSave
			// 
			toolStripButtonSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonSave.Enabled = false;
			toolStripButtonSave.Image = Resources.MainToolbar_Save;
			toolStripButtonSave.ImageTransparentColor = Color.Magenta;
			toolStripButtonSave.Name = "toolStripButtonSave";
			toolStripButtonSave.Size = new Size(23, 22);
			toolStripButtonSave.Text = "Save";
			toolStripButtonSave.Click += toolStripButtonSave_Click;
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new Size(6, 25);
			// 
			// toolStripButtonShowConfigurationTree
			// 
			toolStripButtonShowConfigurationTree.CheckOnClick = true;
			toolStripButtonShowConfigurationTree.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonShowConfigurationTree.Enabled = false;
			toolStripButtonShowConfigurationTree.Image = Resources.MainToolbar_ConfigurationTree;
			toolStripButtonShowConfigurationTree.ImageTransparentColor = Color.Magenta;
			toolStripButtonShowConfigurationTree.Name = "toolStripButtonShowConfigurationTree";
			toolStripButtonShowConfigurationTree.Size = new Size(23, 22);
			toolStripButtonShowConfigurationTree.CheckedChanged += toolStripButtonShowConfigurationTree_CheckedChanged;
			// 
			// toolStripButtonExpandChildren
			// 
			toolStripButtonExpandChildren.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonExpandChildren.Enabled = false;
			toolStripButtonExpandChildren.Image = Resources.expandall;
			toolStripButtonExpandChildren.ImageTransparentColor = Color.Magenta;
			toolStripButtonExpandChildren.Name = "toolStripButtonExpandChildren";
			toolStripButtonExpandChildren.Size = new Size(23, 22);
			toolStripButtonExpandChildren.Text = "Expand children";
			toolStripButtonExpandChildren.Click += miExpandChildren_Click;
			// 
			// toolStripButtonCollapseChildren
			// 
			toolStripButtonCollapseChildren.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonCollapseChildren.Enabled = false;
			toolStripButtonCollapseChildren.Image = Resources.collapseall;
			toolStripButtonCollapseChildren.ImageTransparentColor = Color.Magenta;
			toolStripButtonCollapseChildren.Name = "toolStripButtonCollapseChildren";
			toolStripButtonCollapseChildren.Size = new Size(23, 22);
			toolStripButtonCollapseChildren.Text = "Collapse children";
			toolStripButtonCollapseChildren.Click += miCollapseChildren_Click;
			// 
			// toolStripButtonSortChildNodesInAlphabeticalOrder
			// 
			toolStripButtonSortChildNodesInAlphabeticalOrder.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonSortChildNodesInAlphabeticalOrder.Enabled = false;
			toolStripButtonSortChildNodesInAlphabeticalOrder.Image = Resources.SortA_Z;
			toolStripButtonSortChildNodesInAlphabeticalOrder.ImageTransparentColor = Color.Magenta;
			toolStripButtonSortChildNodesInAlphabeticalOrder.Name = "toolStripButtonSortChildNodesInAlphabeticalOrder";
			toolStripButtonSortChildNodesInAlphabeticalOrder.Size = new Size(23, 22);
			toolStripButtonSortChildNodesInAlphabeticalOrder.Text = "SortChildNodesInAlphabeticalOrder";
			// 
			// toolStripButtonSortChildNodesInReverseAlphabeticalOrder
			// 
			toolStripButtonSortChildNodesInReverseAlphabeticalOrder.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonSortChildNodesInReverseAlphabeticalOrder.Enabled = false;
			toolStripButtonSortChildNodesInReverseAlphabeticalOrder.Image = Resources.SortZ_A;
			toolStripButtonSortChildNodesInReverseAlphabeticalOrder.ImageTransparentColor = Color.Magenta;
			toolStripButtonSortChildNodesInReverseAlphabeticalOrder.Name = "toolStripButtonSortChildNodesInReverseAlphabeticalOrder";
			toolStripButtonSortChildNodesInReverseAlphabeticalOrder.Size = new Size(23, 22);
			toolStripButtonSortChildNodesInReverseAlphabeticalOrder.Text = "SortChildNodesInReverseAlphabeticalOrder";
			// 
			// toolStripSeparator8
			// 
			toolStripSeparator8.Name = "toolStripSeparator8";
			toolStripSeparator8.Size = new Size(6, 25);
			// 
			// toolStripButtonCutToClipBoard
			// 
			toolStripButtonCutToClipBoard.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonCutToClipBoard.Enabled = false;
			toolStripButtonCutToClipBoard.Image = Resources.MainToolbar_Cut;
			toolStripButtonCutToClipBoard.ImageTransparentColor = Color.Magenta;
			toolStripButtonCutToClipBoard.Name = "toolStripButtonCutToClipBoard";
			toolStripButtonCutToClipBoard.Size = new Size(23, 22);
			toolStripButtonCutToClipBoard.Text = "Cut";
			toolStripButtonCutToClipBoard.Click += toolStripButtonCutToClipBoard_Click;
			// 
			// toolStripButtonCopyToClipBoard
			// 
			toolStripButtonCopyToClipBoard.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonCopyToClipBoard.Enabled = false;
			toolStripButtonCopyToClipBoard.Image = Resources.MainToolbar_Copy;
			toolStripButtonCopyToClipBoard.ImageTransparentColor = Color.Magenta;
			toolStripButtonCopyToClipBoard.Name = "toolStripButtonCopyToClipBoard";
			toolStripButtonCopyToClipBoard.Size = new Size(23, 22);
			toolStripButtonCopyToClipBoard.Text = "Copy";
			toolStripButtonCopyToClipBoard.Click += toolStripButtonCopyToClipBoard_Click;
			// 
			// toolStripButtonPasteFromClipBoard
			// 
			toolStripButtonPasteFromClipBoard.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonPasteFromClipBoard.Enabled = false;
			toolStripButtonPasteFromClipBoard.Image = Resources.MainToolbar_PasteFromClipBoard;
			toolStripButtonPasteFromClipBoard.ImageTransparentColor = Color.Magenta;
			toolStripButtonPasteFromClipBoard.Name = "toolStripButtonPasteFromClipBoard";
			toolStripButtonPasteFromClipBoard.Size = new Size(23, 22);
			toolStripButtonPasteFromClipBoard.Text = "Paste";
			toolStripButtonPasteFromClipBoard.Click += toolStripButtonPasteFromClipBoard_Click;
			// 
			// toolStripSeparator3
			// 
			toolStripSeparator3.Name = "toolStripSeparator3";
			toolStripSeparator3.Size = new Size(6, 25);
			// 
			// toolStripButtonUndo
			// 
			toolStripButtonUndo.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonUndo.Enabled = false;
			toolStripButtonUndo.Image = Resources.MainToolbar_Undo;
			toolStripButtonUndo.ImageTransparentColor = Color.Transparent;
			toolStripButtonUndo.Name = "toolStripButtonUndo";
			toolStripButtonUndo.Size = new Size(23, 22);
			toolStripButtonUndo.Text = "Cancel";
			toolStripButtonUndo.Click += toolStripButtonUndo_Click;
			// 
			// toolStripButtonRedo
			// 
			toolStripButtonRedo.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonRedo.Enabled = false;
			toolStripButtonRedo.Image = Resources.MainToolbar_Redo;
			toolStripButtonRedo.ImageTransparentColor = Color.Transparent;
			toolStripButtonRedo.Name = "toolStripButtonRedo";
			toolStripButtonRedo.Size = new Size(23, 22);
			toolStripButtonRedo.Text = "Redo";
			toolStripButtonRedo.Click += toolStripButtonRedo_Click;
			// 
			// toolStripSeparator6
			// 
			toolStripSeparator6.Name = "toolStripSeparator6";
			toolStripSeparator6.Size = new Size(6, 25);
			// 
			// toolStripButtonFind
			// 
			toolStripButtonFind.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonFind.Enabled = false;
			toolStripButtonFind.Image = (Image) (resources.GetObject ("toolStripButtonFind.Image"));
			toolStripButtonFind.ImageTransparentColor = Color.Magenta;
			toolStripButtonFind.Name = "toolStripButtonFind";
			toolStripButtonFind.Size = new Size(23, 22);
			toolStripButtonFind.Text = "Find";
			toolStripButtonFind.Click += toolStripButtonFind_Click;
			// 
			// toolStripComboBoxFind
			// 
			toolStripComboBoxFind.Enabled = false;
			toolStripComboBoxFind.MaxLength = 4000;
			toolStripComboBoxFind.Name = "toolStripComboBoxFind";
			toolStripComboBoxFind.Size = new Size(150, 25);
			toolStripComboBoxFind.KeyDown += toolStripComboBoxFind_KeyDown;
			// 
			// toolStripButtonFindBackward
			// 
			toolStripButtonFindBackward.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonFindBackward.Enabled = false;
			toolStripButtonFindBackward.Image = (Image) (resources.GetObject ("toolStripButtonFindBackward.Image"));
			toolStripButtonFindBackward.ImageTransparentColor = Color.Magenta;
			toolStripButtonFindBackward.Name = "toolStripButtonFindBackward";
			toolStripButtonFindBackward.Size = new Size(23, 22);
			toolStripButtonFindBackward.Text = "Find forward";
			toolStripButtonFindBackward.Click += toolStripButtonFindBackward_Click;
			// 
			// toolStripButtonFindForward
			// 
			toolStripButtonFindForward.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonFindForward.Enabled = false;
			toolStripButtonFindForward.Image = Resources.MainToolbar_FindForward1;
			toolStripButtonFindForward.ImageTransparentColor = Color.Magenta;
			toolStripButtonFindForward.Name = "toolStripButtonFindForward";
			toolStripButtonFindForward.Size = new Size(23, 22);
			toolStripButtonFindForward.Text = "Find backward";
			toolStripButtonFindForward.Click += toolStripButtonFindForward_Click;
			// 
			// toolStripSeparator7
			// 
			toolStripSeparator7.Name = "toolStripSeparator7";
			toolStripSeparator7.Size = new Size(6, 25);
			// 
			// tbtnCompileCurrentScript
			// 
			tbtnCompileCurrentScript.DisplayStyle = ToolStripItemDisplayStyle.Image;
			tbtnCompileCurrentScript.Enabled = false;
			tbtnCompileCurrentScript.Image = Resources.compileCur;
			tbtnCompileCurrentScript.ImageTransparentColor = Color.Magenta;
			tbtnCompileCurrentScript.Name = "tbtnCompileCurrentScript";
			tbtnCompileCurrentScript.Size = new Size(23, 22);
			tbtnCompileCurrentScript.Text = "Check module";
			tbtnCompileCurrentScript.Click += tbtnCompileCurrentScript_Click;
			// 
			// tbtnRun
			// 
			tbtnRun.DisplayStyle = ToolStripItemDisplayStyle.Image;
			tbtnRun.Enabled = false;
			tbtnRun.Image = Resources.run;
			tbtnRun.ImageTransparentColor = Color.Magenta;
			tbtnRun.Name = "tbtnRun";
			tbtnRun.Size = new Size(23, 22);
			tbtnRun.Text = "toolStripButton1";
			tbtnRun.Click += tbtnRun_Click;
			// 
			// tbtnCreateInstaller
			// 
			tbtnCreateInstaller.DisplayStyle = ToolStripItemDisplayStyle.Image;
			tbtnCreateInstaller.Enabled = false;
			tbtnCreateInstaller.Image = Resources.CreateInstaller;
			tbtnCreateInstaller.ImageTransparentColor = Color.Magenta;
			tbtnCreateInstaller.Name = "tbtnCreateInstaller";
			tbtnCreateInstaller.Size = new Size(23, 22);
			tbtnCreateInstaller.Text = "toolStripButton1";
			tbtnCreateInstaller.Click += tbtnCreateInstaller_Click;
			// 
			// toolStripSeparator11
			// 
			toolStripSeparator11.Name = "toolStripSeparator11";
			toolStripSeparator11.Size = new Size(6, 25);
			// 
			// toolStripFormDesigner
			// 
			toolStripFormDesigner.Dock = DockStyle.Bottom;
			toolStripFormDesigner.Items.AddRange (new ToolStripItem[] {
            toolStripButtonAlignLeft,
            toolStripButtonAlignRight,
            toolStripButtonAlignTop,
            toolStripButtonAlignBottom,
            toolStripSeparator4,
            toolStripButtonCenterHor,
            toolStripButtonCenterVert,
            toolStripSeparator5,
            toolStripButtonSameWidth,
            toolStripButtonSameHeight,
            toolStripButtonSameSize,
            toolStripSeparator20,
            toolStripButtonHorizontalSpacingEqual,
            toolStripButtonVerticalSpacingEqual});
			toolStripFormDesigner.Location = new Point(0, 510);
			toolStripFormDesigner.Name = "toolStripFormDesigner";
			toolStripFormDesigner.RenderMode = ToolStripRenderMode.System;
			toolStripFormDesigner.Size = new Size(905, 25);
			toolStripFormDesigner.TabIndex = 5;
			toolStripFormDesigner.Text = "toolStrip1";
			toolStripFormDesigner.Visible = false;
			// 
			// toolStripButtonAlignLeft
			// 
			toolStripButtonAlignLeft.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonAlignLeft.Image = Resources.DesignerToolBar_AlignLeft;
			toolStripButtonAlignLeft.ImageTransparentColor = Color.Magenta;
			toolStripButtonAlignLeft.Name = "toolStripButtonAlignLeft";
			toolStripButtonAlignLeft.Size = new Size(23, 22);
			toolStripButtonAlignLeft.Text = "Align left";
			toolStripButtonAlignLeft.Click += toolStripButtonDesignEditor_Click;
			// 
			// toolStripButtonAlignRight
			// 
			toolStripButtonAlignRight.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonAlignRight.Image = Resources.DesignerToolBar_AlignRight;
			toolStripButtonAlignRight.ImageTransparentColor = Color.Magenta;
			toolStripButtonAlignRight.Name = "toolStripButtonAlignRight";
			toolStripButtonAlignRight.Size = new Size(23, 22);
			toolStripButtonAlignRight.Text = "Align right";
			toolStripButtonAlignRight.Click += toolStripButtonDesignEditor_Click;
			// 
			// toolStripButtonAlignTop
			// 
			toolStripButtonAlignTop.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonAlignTop.Image = Resources.DesignerToolBar_AlignTop;
			toolStripButtonAlignTop.ImageTransparentColor = Color.Magenta;
			toolStripButtonAlignTop.Name = "toolStripButtonAlignTop";
			toolStripButtonAlignTop.Size = new Size(23, 22);
			toolStripButtonAlignTop.Text = "Align Top";
			toolStripButtonAlignTop.Click += toolStripButtonDesignEditor_Click;
			// 
			// toolStripButtonAlignBottom
			// 
			toolStripButtonAlignBottom.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonAlignBottom.Image = Resources.DesignerToolBar_AlignBottom;
			toolStripButtonAlignBottom.ImageTransparentColor = Color.Magenta;
			toolStripButtonAlignBottom.Name = "toolStripButtonAlignBottom";
			toolStripButtonAlignBottom.Size = new Size(23, 22);
			toolStripButtonAlignBottom.Text = "Align bottom";
			toolStripButtonAlignBottom.Click += toolStripButtonDesignEditor_Click;
			// 
			// toolStripSeparator4
			// 
			toolStripSeparator4.Name = "toolStripSeparator4";
			toolStripSeparator4.Size = new Size(6, 25);
			// 
			// toolStripButtonCenterHor
			// 
			toolStripButtonCenterHor.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonCenterHor.Image = Resources.DesignerToolBar_CenterHor;
			toolStripButtonCenterHor.ImageTransparentColor = Color.Magenta;
			toolStripButtonCenterHor.Name = "toolStripButtonCenterHor";
			toolStripButtonCenterHor.Size = new Size(23, 22);
			toolStripButtonCenterHor.Text = "Center horizontal";
			toolStripButtonCenterHor.Click += toolStripButtonDesignEditor_Click;
			// 
			// toolStripButtonCenterVert
			// 
			toolStripButtonCenterVert.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonCenterVert.Image = Resources.DesignerToolBar_CenterVert;
			toolStripButtonCenterVert.ImageTransparentColor = Color.Magenta;
			toolStripButtonCenterVert.Name = "toolStripButtonCenterVert";
			toolStripButtonCenterVert.Size = new Size(23, 22);
			toolStripButtonCenterVert.Text = "Center vertical";
			toolStripButtonCenterVert.Click += toolStripButtonDesignEditor_Click;
			// 
			// toolStripSeparator5
			// 
			toolStripSeparator5.Name = "toolStripSeparator5";
			toolStripSeparator5.Size = new Size(6, 25);
			// 
			// toolStripButtonSameWidth
			// 
			toolStripButtonSameWidth.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonSameWidth.Image = Resources.DesignerToolBar_SameWidth;
			toolStripButtonSameWidth.ImageTransparentColor = Color.Magenta;
			toolStripButtonSameWidth.Name = "toolStripButtonSameWidth";
			toolStripButtonSameWidth.Size = new Size(23, 22);
			toolStripButtonSameWidth.Text = "Same width";
			toolStripButtonSameWidth.Click += toolStripButtonDesignEditor_Click;
			// 
			// toolStripButtonSameHeight
			// 
			toolStripButtonSameHeight.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonSameHeight.Image = Resources.DesignerToolBar_SameHeight;
			toolStripButtonSameHeight.ImageTransparentColor = Color.Magenta;
			toolStripButtonSameHeight.Name = "toolStripButtonSameHeight";
			toolStripButtonSameHeight.Size = new Size(23, 22);
			toolStripButtonSameHeight.Text = "Same height";
			toolStripButtonSameHeight.Click += toolStripButtonDesignEditor_Click;
			// 
			// toolStripButtonSameSize
			// 
			toolStripButtonSameSize.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonSameSize.Image = Resources.DesignerToolBar_SameSize;
			toolStripButtonSameSize.ImageTransparentColor = Color.Magenta;
			toolStripButtonSameSize.Name = "toolStripButtonSameSize";
			toolStripButtonSameSize.Size = new Size(23, 22);
			toolStripButtonSameSize.Text = "Same size";
			toolStripButtonSameSize.Click += toolStripButtonDesignEditor_Click;
			// 
			// toolStripSeparator20
			// 
			toolStripSeparator20.Name = "toolStripSeparator20";
			toolStripSeparator20.Size = new Size(6, 25);
			// 
			// toolStripButtonHorizontalSpacingEqual
			// 
			toolStripButtonHorizontalSpacingEqual.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonHorizontalSpacingEqual.Image = Resources.distrub_ver;
			toolStripButtonHorizontalSpacingEqual.ImageTransparentColor = Color.Magenta;
			toolStripButtonHorizontalSpacingEqual.Name = "toolStripButtonHorizontalSpacingEqual";
			toolStripButtonHorizontalSpacingEqual.Size = new Size(23, 22);
			toolStripButtonHorizontalSpacingEqual.Text = "toolStripButton1";
			toolStripButtonHorizontalSpacingEqual.Click += toolStripButtonDesignEditor_Click;
			// 
			// toolStripButtonVerticalSpacingEqual
			// 
			toolStripButtonVerticalSpacingEqual.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonVerticalSpacingEqual.Image = Resources.distrub_gor;
			toolStripButtonVerticalSpacingEqual.ImageTransparentColor = Color.Magenta;
			toolStripButtonVerticalSpacingEqual.Name = "toolStripButtonVerticalSpacingEqual";
			toolStripButtonVerticalSpacingEqual.Size = new Size(23, 22);
			toolStripButtonVerticalSpacingEqual.Text = "toolStripButton2";
			toolStripButtonVerticalSpacingEqual.Click += toolStripButtonDesignEditor_Click;
			// 
			// menuStripMain
			// 
			menuStripMain.ClickThrough = true;
			menuStripMain.Items.AddRange (new ToolStripItem[] {
            miFile,
            tsmiEdit,
            miProject,
            miService,
            miWindows,
            miHelp});
			menuStripMain.Location = new Point(0, 0);
			menuStripMain.Name = "menuStripMain";
			menuStripMain.RenderMode = ToolStripRenderMode.Professional;
			menuStripMain.Size = new Size(905, 24);
			menuStripMain.TabIndex = 6;
			menuStripMain.Text = "menuStrip1";
			// 
			// miFile
			// 
			miFile.DropDownItems.AddRange (new ToolStripItem[] {
            miNew,
            miOpen,
            miSave,
            miSaveAs,
            miRecentSeparatorBegin,
            miRecentSeparatorEnd,
            miExit});
			miFile.Name = "miFile";
			miFile.Size = new Size(37, 20);
			miFile.Text = "File";
			// 
			// miNew
			// 
			miNew.Name = "miNew";
			miNew.ShortcutKeys = Keys.N|Keys.Control;
			miNew.Size = new Size(155, 22);
			miNew.Text = "New...";
			miNew.Click += miNew_Click;
			// 
			// miOpen
			// 
			miOpen.Name = "miOpen";
			miOpen.ShortcutKeys = Keys.O|Keys.Control;
			miOpen.Size = new Size(155, 22);
			miOpen.Text = "Open...";
			miOpen.Click += miOpen_Click;
			// 
			// miSave
			// 
			miSave.Enabled = false;
			miSave.Name = "miSave";
			miSave.ShortcutKeys = Keys.S|Keys.Control;
			miSave.Size = new Size(155, 22);
			miSave.Text = "Save";
			miSave.Click += miSave_Click;
			// 
			// miSaveAs
			// 
			miSaveAs.Enabled = false;
			miSaveAs.Name = "miSaveAs";
			miSaveAs.Size = new Size(155, 22);
			miSaveAs.Text = "Save as...";
			miSaveAs.Click += miSaveAs_Click;
			// 
			// miRecentSeparatorBegin
			// 
			miRecentSeparatorBegin.Name = "miRecentSeparatorBegin";
			miRecentSeparatorBegin.Size = new Size(152, 6);
			miRecentSeparatorBegin.Visible = false;
			// 
			// miRecentSeparatorEnd
			// 
			miRecentSeparatorEnd.Name = "miRecentSeparatorEnd";
			miRecentSeparatorEnd.Size = new Size(152, 6);
			// 
			// miExit
			// 
			miExit.Name = "miExit";
			miExit.Size = new Size(155, 22);
			miExit.Text = "Exit";
			miExit.Click += miExit_Click;
			// 
			// tsmiEdit
			// 
			tsmiEdit.DropDownItems.AddRange (new ToolStripItem[] {
            tsmiUndo,
            tsmiRedo,
            toolStripSeparator13,
            tsmiCut,
            tsmiCopy,
            tsmiPaste,
            toolStripSeparator14,
            tsmiFindGlobal,
            tsmiFind,
            tsmiReplace,
            toolStripSeparator15,
            tsmiGoTo,
            tsmiComment,
            tsmiUncomment,
            tsmiToUpperCase,
            tsmiToLowerCase,
            tsmiFormat,
            tsmiCodeBlocks,
            toolStripMenuItem1,
            tsmiExpandChildren,
            tsmiCollapseChildren,
            tsmiSortChildNodesInAlphabeticalOrder,
            tsmiSortChildNodesInReverseAlphabeticalOrder});
			tsmiEdit.Name = "tsmiEdit";
			tsmiEdit.Size = new Size(39, 20);
			tsmiEdit.Text = "Edit";
			// 
			// tsmiUndo
			// 
			tsmiUndo.Enabled = false;
			tsmiUndo.Name = "tsmiUndo";
			tsmiUndo.ShortcutKeys = Keys.Z|Keys.Control;
			tsmiUndo.Size = new Size(303, 22);
			tsmiUndo.Text = "Undo";
			tsmiUndo.Click += tsmiUndo_Click;
			// 
			// tsmiRedo
			// 
			tsmiRedo.Enabled = false;
			tsmiRedo.Name = "tsmiRedo";
			tsmiRedo.ShortcutKeys = Keys.Y|Keys.Control;
			tsmiRedo.Size = new Size(303, 22);
			tsmiRedo.Text = "Redo";
			tsmiRedo.Click += tsmiRedo_Click;
			// 
			// toolStripSeparator13
			// 
			toolStripSeparator13.Name = "toolStripSeparator13";
			toolStripSeparator13.Size = new Size(300, 6);
			// 
			// tsmiCut
			// 
			tsmiCut.Enabled = false;
			tsmiCut.Name = "tsmiCut";
			tsmiCut.ShortcutKeys = Keys.X|Keys.Control;
			tsmiCut.Size = new Size(303, 22);
			tsmiCut.Text = "Cut";
			tsmiCut.Click += tsmiCut_Click;
			// 
			// tsmiCopy
			// 
			tsmiCopy.Enabled = false;
			tsmiCopy.Name = "tsmiCopy";
			tsmiCopy.ShortcutKeys = Keys.C|Keys.Control;
			tsmiCopy.Size = new Size(303, 22);
			tsmiCopy.Text = "Copy";
			tsmiCopy.Click += tsmiCopy_Click;
			// 
			// tsmiPaste
			// 
			tsmiPaste.Enabled = false;
			tsmiPaste.Name = "tsmiPaste";
			tsmiPaste.ShortcutKeys = Keys.V|Keys.Control;
			tsmiPaste.Size = new Size(303, 22);
			tsmiPaste.Text = "Paste";
			tsmiPaste.Click += tsmiPaste_Click;
			// 
			// toolStripSeparator14
			// 
			toolStripSeparator14.Name = "toolStripSeparator14";
			toolStripSeparator14.Size = new Size(300, 6);
			// 
			// tsmiFindGlobal
			// 
			tsmiFindGlobal.Enabled = false;
			tsmiFindGlobal.Name = "tsmiFindGlobal";
			tsmiFindGlobal.ShortcutKeys = Keys.F|Keys.Shift|Keys.Control;
			tsmiFindGlobal.Size = new Size(303, 22);
			tsmiFindGlobal.Text = "Find global...";
			tsmiFindGlobal.Click += tsmiFindGlobal_Click;
			// 
			// tsmiFind
			// 
			tsmiFind.Enabled = false;
			tsmiFind.Name = "tsmiFind";
			tsmiFind.ShortcutKeys = Keys.F|Keys.Control;
			tsmiFind.Size = new Size(303, 22);
			tsmiFind.Text = "Find...";
			tsmiFind.Click += tsmiFind_Click;
			// 
			// tsmiReplace
			// 
			tsmiReplace.Enabled = false;
			tsmiReplace.Name = "tsmiReplace";
			tsmiReplace.ShortcutKeys = Keys.H|Keys.Control;
			tsmiReplace.Size = new Size(303, 22);
			tsmiReplace.Text = "Replace...";
			tsmiReplace.Click += tsmiReplace_Click;
			// 
			// toolStripSeparator15
			// 
			toolStripSeparator15.Name = "toolStripSeparator15";
			toolStripSeparator15.Size = new Size(300, 6);
			// 
			// tsmiGoTo
			// 
			tsmiGoTo.Enabled = false;
			tsmiGoTo.Name = "tsmiGoTo";
			tsmiGoTo.ShortcutKeys = Keys.G|Keys.Control;
			tsmiGoTo.Size = new Size(303, 22);
			tsmiGoTo.Text = "Go To...";
			// 
			// tsmiComment
			// 
			tsmiComment.Enabled = false;
			tsmiComment.Name = "tsmiComment";
			tsmiComment.ShortcutKeyDisplayString = "Ctrl + /";
			tsmiComment.ShortcutKeys = Keys.Divide|Keys.Control;
			tsmiComment.Size = new Size(303, 22);
			tsmiComment.Text = "Comment";
			// 
			// tsmiUncomment
			// 
			tsmiUncomment.Enabled = false;
			tsmiUncomment.Name = "tsmiUncomment";
			tsmiUncomment.ShortcutKeyDisplayString = "Ctrl + Shift + /";
			tsmiUncomment.ShortcutKeys = Keys.Divide|Keys.Shift|Keys.Control;
			tsmiUncomment.Size = new Size(303, 22);
			tsmiUncomment.Text = "Uncomment";
			// 
			// tsmiToUpperCase
			// 
			tsmiToUpperCase.Name = "tsmiToUpperCase";
			tsmiToUpperCase.ShortcutKeys = Keys.U|Keys.Shift|Keys.Control;
			tsmiToUpperCase.Size = new Size(303, 22);
			tsmiToUpperCase.Text = "To upper case";
			// 
			// tsmiToLowerCase
			// 
			tsmiToLowerCase.Name = "tsmiToLowerCase";
			tsmiToLowerCase.ShortcutKeys = Keys.U|Keys.Control;
			tsmiToLowerCase.Size = new Size(303, 22);
			tsmiToLowerCase.Text = "To lower case";
			// 
			// tsmiFormat
			// 
			tsmiFormat.Enabled = false;
			tsmiFormat.Name = "tsmiFormat";
			tsmiFormat.ShortcutKeys = Keys.F|Keys.Shift|Keys.Alt;
			tsmiFormat.Size = new Size(303, 22);
			tsmiFormat.Text = "Format";
			// 
			// tsmiCodeBlocks
			// 
			tsmiCodeBlocks.DropDownItems.AddRange (new ToolStripItem[] {
            tsmiCollapseAllCodeBlocks,
            tsmiExpandAllCodeBlocks});
			tsmiCodeBlocks.Name = "tsmiCodeBlocks";
			tsmiCodeBlocks.Size = new Size(303, 22);
			tsmiCodeBlocks.Text = "Code blocks";
			// 
			// tsmiCollapseAllCodeBlocks
			// 
			tsmiCollapseAllCodeBlocks.Enabled = false;
			tsmiCollapseAllCodeBlocks.Name = "tsmiCollapseAllCodeBlocks";
			tsmiCollapseAllCodeBlocks.ShortcutKeyDisplayString = "Ctrl + Shift + -";
			tsmiCollapseAllCodeBlocks.ShortcutKeys = Keys.Subtract|Keys.Shift|Keys.Control;
			tsmiCollapseAllCodeBlocks.Size = new Size(287, 22);
			tsmiCollapseAllCodeBlocks.Text = "Collapse All Code Blocks";
			// 
			// tsmiExpandAllCodeBlocks
			// 
			tsmiExpandAllCodeBlocks.Enabled = false;
			tsmiExpandAllCodeBlocks.Name = "tsmiExpandAllCodeBlocks";
			tsmiExpandAllCodeBlocks.ShortcutKeyDisplayString = "Ctrl + Shift + +";
			tsmiExpandAllCodeBlocks.ShortcutKeys = Keys.Add|Keys.Shift|Keys.Control;
			tsmiExpandAllCodeBlocks.Size = new Size(287, 22);
			tsmiExpandAllCodeBlocks.Text = "Expand All Code Blocks";
			// 
			// toolStripMenuItem1
			// 
			toolStripMenuItem1.Name = "toolStripMenuItem1";
			toolStripMenuItem1.Size = new Size(300, 6);
			// 
			// tsmiExpandChildren
			// 
			tsmiExpandChildren.Enabled = false;
			tsmiExpandChildren.Image = Resources.expandall;
			tsmiExpandChildren.Name = "tsmiExpandChildren";
			tsmiExpandChildren.ShortcutKeyDisplayString = "Ctrl + Alt + +";
			tsmiExpandChildren.ShortcutKeys = Keys.Add|Keys.Control|Keys.Alt;
			tsmiExpandChildren.Size = new Size(303, 22);
			tsmiExpandChildren.Text = "Expand children";
			// 
			// tsmiCollapseChildren
			// 
			tsmiCollapseChildren.Enabled = false;
			tsmiCollapseChildren.Image = Resources.collapseall;
			tsmiCollapseChildren.Name = "tsmiCollapseChildren";
			tsmiCollapseChildren.ShortcutKeyDisplayString = "Ctrl + Alt + -";
			tsmiCollapseChildren.ShortcutKeys = Keys.Subtract|Keys.Control|Keys.Alt;
			tsmiCollapseChildren.Size = new Size(303, 22);
			tsmiCollapseChildren.Text = "Collapse children";
			// 
			// tsmiSortChildNodesInAlphabeticalOrder
			// 
			tsmiSortChildNodesInAlphabeticalOrder.Name = "tsmiSortChildNodesInAlphabeticalOrder";
			tsmiSortChildNodesInAlphabeticalOrder.Size = new Size(303, 22);
			tsmiSortChildNodesInAlphabeticalOrder.Text = "SortChildNodesInAlphabeticalOrder";
			// 
			// tsmiSortChildNodesInReverseAlphabeticalOrder
			// 
			tsmiSortChildNodesInReverseAlphabeticalOrder.Name = "tsmiSortChildNodesInReverseAlphabeticalOrder";
			tsmiSortChildNodesInReverseAlphabeticalOrder.Size = new Size(303, 22);
			tsmiSortChildNodesInReverseAlphabeticalOrder.Text = "SortChildNodesInReverseAlphabeticalOrder";
			// 
			// miProject
			// 
			miProject.DropDownItems.AddRange (new ToolStripItem[] {
            miCompileCur,
            miCompileAll,
            miRebuildAll,
            miRunProject,
            miCancelCompilation,
            miCreateInstaller,
            miOptions});
			miProject.Name = "miProject";
			miProject.Size = new Size(56, 20);
			miProject.Text = "Project";
			// 
			// miCompileCur
			// 
			miCompileCur.Enabled = false;
			miCompileCur.Image = Resources.compileCur;
			miCompileCur.Name = "miCompileCur";
			miCompileCur.ShortcutKeys = Keys.C|Keys.Shift|Keys.Control;
			miCompileCur.Size = new Size(225, 22);
			miCompileCur.Text = "Check module";
			miCompileCur.Click += CompileCurMenuItem_Click;
			// 
			// miCompileAll
			// 
			miCompileAll.Enabled = false;
			miCompileAll.Image = (Image) (resources.GetObject ("miCompileAll.Image"));
			miCompileAll.Name = "miCompileAll";
			miCompileAll.ShortcutKeys = Keys.B|Keys.Shift|Keys.Control;
			miCompileAll.Size = new Size(225, 22);
			miCompileAll.Text = "Compile";
			miCompileAll.Click += CompileAllMenuItem_Click;
			// 
			// miRebuildAll
			// 
			miRebuildAll.Enabled = false;
			miRebuildAll.Image = Resources.rebuildAll;
			miRebuildAll.Name = "miRebuildAll";
			miRebuildAll.ShortcutKeys = Keys.R|Keys.Shift|Keys.Control;
			miRebuildAll.Size = new Size(225, 22);
			miRebuildAll.Text = "Rebuild";
			miRebuildAll.Click += RebuildAllMenuItem_Click;
			// 
			// miRunProject
			// 
			miRunProject.Enabled = false;
			miRunProject.Image = Resources.run;
			miRunProject.Name = "miRunProject";
			miRunProject.ShortcutKeys = Keys.F5;
			miRunProject.Size = new Size(225, 22);
			miRunProject.Text = "Run";
			miRunProject.Click += miRunProject_Click;
			// 
			// miCancelCompilation
			// 
			miCancelCompilation.Enabled = false;
			miCancelCompilation.Name = "miCancelCompilation";
			miCancelCompilation.Size = new Size(225, 22);
			miCancelCompilation.Text = "Cancel Compilation";
			miCancelCompilation.Click += miCancelCompilation_Click;
			// 
			// miCreateInstaller
			// 
			miCreateInstaller.Enabled = false;
			miCreateInstaller.Name = "miCreateInstaller";
			miCreateInstaller.Size = new Size(225, 22);
			miCreateInstaller.Text = "Create installer";
			miCreateInstaller.Click += miCreateInstaller_Click;
			// 
			// miOptions
			// 
			miOptions.Name = "miOptions";
			miOptions.Size = new Size(225, 22);
			miOptions.Text = "Options";
			miOptions.Click += miOptions_Click;
			// 
			// miService
			// 
			miService.DropDownItems.AddRange (new ToolStripItem[] {
            tsmiConfigurationRecovery,
            toolStripSeparator16,
            miUserFormSizes,
            miSettings});
			miService.Name = "miService";
			miService.Size = new Size(56, 20);
			miService.Text = "Service";
			// 
			// tsmiConfigurationRecovery
			// 
			tsmiConfigurationRecovery.Name = "tsmiConfigurationRecovery";
			tsmiConfigurationRecovery.Size = new Size(196, 22);
			tsmiConfigurationRecovery.Text = "Configuration recovery";
			tsmiConfigurationRecovery.Click += tsmiConfigurationRecovery_Click;
			// 
			// toolStripSeparator16
			// 
			toolStripSeparator16.Name = "toolStripSeparator16";
			toolStripSeparator16.Size = new Size(193, 6);
			// 
			// miUserFormSizes
			// 
			miUserFormSizes.Name = "miUserFormSizes";
			miUserFormSizes.Size = new Size(196, 22);
			miUserFormSizes.Text = "Edit User Form Sizes";
			miUserFormSizes.Click += miUserFormSizes_Click;
			// 
			// miSettings
			// 
			miSettings.Name = "miSettings";
			miSettings.Size = new Size(196, 22);
			miSettings.Text = "Settings";
			miSettings.Click += miSettings_Click;
			// 
			// miWindows
			// 
			miWindows.DropDownItems.AddRange (new ToolStripItem[] {
            miCascade,
            miTileHorizontal,
            miTileVertical,
            toolStripSeparator9,
            miInformationWindow});
			miWindows.Name = "miWindows";
			miWindows.Size = new Size(68, 20);
			miWindows.Text = "Windows";
			// 
			// miCascade
			// 
			miCascade.Name = "miCascade";
			miCascade.Size = new Size(248, 22);
			miCascade.Text = "Cascade";
			miCascade.Click += miCascade_Click;
			// 
			// miTileHorizontal
			// 
			miTileHorizontal.Name = "miTileHorizontal";
			miTileHorizontal.Size = new Size(248, 22);
			miTileHorizontal.Text = "Tile horizontal";
			miTileHorizontal.Click += miTileHorizontal_Click;
			// 
			// miTileVertical
			// 
			miTileVertical.Name = "miTileVertical";
			miTileVertical.Size = new Size(248, 22);
			miTileVertical.Text = "Tile vertical";
			miTileVertical.Click += miTileVertical_Click;
			// 
			// toolStripSeparator9
			// 
			toolStripSeparator9.Name = "toolStripSeparator9";
			toolStripSeparator9.Size = new Size(245, 6);
			// 
			// miInformationWindow
			// 
			miInformationWindow.CheckOnClick = true;
			miInformationWindow.Name = "miInformationWindow";
			miInformationWindow.ShortcutKeys = Keys.O|Keys.Control|Keys.Alt;
			miInformationWindow.Size = new Size(248, 22);
			miInformationWindow.Text = "Information window";
			miInformationWindow.CheckedChanged += miInformationWindow_CheckedChanged;
			// 
			// miHelp
			// 
			miHelp.DropDownItems.AddRange (new ToolStripItem[] {
            miShowHelp,
            toolStripSeparator2,
            tsmiCheckForUpdates,
            tsmiSendBugReport,
            toolStripSeparator10,
            miAbout});
			miHelp.Name = "miHelp";
			miHelp.Size = new Size(44, 20);
			miHelp.Text = "Help";
			// 
			// miShowHelp
			// 
			miShowHelp.Name = "miShowHelp";
			miShowHelp.ShortcutKeys = Keys.F1;
			miShowHelp.Size = new Size(170, 22);
			miShowHelp.Text = "Show help";
			miShowHelp.Click += miShowHelp_Click;
			// 
			// toolStripSeparator2
			// 
			toolStripSeparator2.Name = "toolStripSeparator2";
			toolStripSeparator2.Size = new Size(167, 6);
			// 
			// tsmiCheckForUpdates
			// 
			tsmiCheckForUpdates.Name = "tsmiCheckForUpdates";
			tsmiCheckForUpdates.Size = new Size(170, 22);
			tsmiCheckForUpdates.Text = "Check for updates";
			tsmiCheckForUpdates.Click += tsmiCheckForUpdates_Click;
			// 
			// tsmiSendBugReport
			// 
			tsmiSendBugReport.Name = "tsmiSendBugReport";
			tsmiSendBugReport.Size = new Size(170, 22);
			tsmiSendBugReport.Text = "Send bug report...";
			tsmiSendBugReport.Click += tsmiSendBugReport_Click;
			// 
			// toolStripSeparator10
			// 
			toolStripSeparator10.Name = "toolStripSeparator10";
			toolStripSeparator10.Size = new Size(167, 6);
			// 
			// miAbout
			// 
			miAbout.Name = "miAbout";
			miAbout.Size = new Size(170, 22);
			miAbout.Text = "About";
			miAbout.Click += miAbout_Click;
			// 
			// toolStrip1
			// 
			toolStrip1.Dock = DockStyle.Bottom;
			toolStrip1.Items.AddRange (new ToolStripItem[] {
            tsLbStatusInfoText,
            tsLbStatusCursorPosition,
            toolStripSeparator12,
            tsLbSearchStatus,
            progBar,
            toolStripLabel});
			toolStrip1.Location = new Point(0, 535);
			toolStrip1.Name = "toolStrip1";
			toolStrip1.RenderMode = ToolStripRenderMode.System;
			toolStrip1.Size = new Size(905, 25);
			toolStrip1.TabIndex = 7;
			toolStrip1.Text = "toolStrip1";
			// 
			// tsLbStatusInfoText
			// 
			tsLbStatusInfoText.Name = "tsLbStatusInfoText";
			tsLbStatusInfoText.Size = new Size(0, 22);
			tsLbStatusInfoText.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// tsLbStatusCursorPosition
			// 
			tsLbStatusCursorPosition.Alignment = ToolStripItemAlignment.Right;
			tsLbStatusCursorPosition.Name = "tsLbStatusCursorPosition";
			tsLbStatusCursorPosition.Size = new Size(52, 22);
			tsLbStatusCursorPosition.Text = "               ";
			tsLbStatusCursorPosition.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// toolStripSeparator12
			// 
			toolStripSeparator12.Alignment = ToolStripItemAlignment.Right;
			toolStripSeparator12.AutoSize = false;
			toolStripSeparator12.MergeAction = MergeAction.Remove;
			toolStripSeparator12.Name = "toolStripSeparator12";
			toolStripSeparator12.Overflow = ToolStripItemOverflow.Never;
			toolStripSeparator12.Size = new Size(6, 25);
			// 
			// tsLbSearchStatus
			// 
			tsLbSearchStatus.Alignment = ToolStripItemAlignment.Right;
			tsLbSearchStatus.BackColor = SystemColors.Highlight;
			tsLbSearchStatus.DisplayStyle = ToolStripItemDisplayStyle.Text;
			tsLbSearchStatus.Name = "tsLbSearchStatus";
			tsLbSearchStatus.Size = new Size(0, 22);
			tsLbSearchStatus.Visible = false;
			// 
			// progBar
			// 
			progBar.Alignment = ToolStripItemAlignment.Right;
			progBar.AutoSize = false;
			progBar.MergeAction = MergeAction.Insert;
			progBar.Name = "progBar";
			progBar.Overflow = ToolStripItemOverflow.Never;
			progBar.Size = new Size(100, 15);
			progBar.Visible = false;
			// 
			// toolStripLabel
			// 
			toolStripLabel.Alignment = ToolStripItemAlignment.Right;
			toolStripLabel.Name = "toolStripLabel";
			toolStripLabel.Size = new Size(0, 22);
			// 
			// toolStripCodeEditor
			// 
			toolStripCodeEditor.Items.AddRange (new ToolStripItem[] {
            toolStripButtonDecreaseIndent,
            toolStripButtonIncreaseIndent,
            toolStripSeparator17,
            toolStripButtonComment,
            toolStripButtonUncomment,
            toolStripButtonExpandAllCodeBlocks,
            toolStripButtonCollapseAllCodeBlocks,
            toolStripSeparator18,
            toolStripButtonToggleBookmark,
            toolStripButtonPreviousBookmark,
            toolStripButtonNextBookmark,
            toolStripButtonGoToPrevLocalBookmark,
            toolStripButtonGoToNextLocalBookmark,
            toolStripButtonClearBookmarks,
            toolStripSeparator19,
            toolStripLabelCurrentMethod,
            functionSelectorControl,
            functionHistoryControl});
			toolStripCodeEditor.Location = new Point(0, 49);
			toolStripCodeEditor.Name = "toolStripCodeEditor";
			toolStripCodeEditor.Size = new Size(905, 25);
			toolStripCodeEditor.TabIndex = 9;
			toolStripCodeEditor.Visible = false;
			// 
			// toolStripButtonDecreaseIndent
			// 
			toolStripButtonDecreaseIndent.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonDecreaseIndent.Image = Resources.CodeEditor_IndentDecrease;
			toolStripButtonDecreaseIndent.ImageTransparentColor = Color.Magenta;
			toolStripButtonDecreaseIndent.Name = "toolStripButtonDecreaseIndent";
			toolStripButtonDecreaseIndent.Size = new Size(23, 22);
			toolStripButtonDecreaseIndent.Text = "<-";
			// 
			// toolStripButtonIncreaseIndent
			// 
			toolStripButtonIncreaseIndent.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonIncreaseIndent.Image = Resources.CodeEditor_IndentIncrease;
			toolStripButtonIncreaseIndent.ImageTransparentColor = Color.Magenta;
			toolStripButtonIncreaseIndent.Name = "toolStripButtonIncreaseIndent";
			toolStripButtonIncreaseIndent.Size = new Size(23, 22);
			toolStripButtonIncreaseIndent.Text = "->";
			toolStripButtonIncreaseIndent.ToolTipText = "Increase Indent";
			// 
			// toolStripSeparator17
			// 
			toolStripSeparator17.Name = "toolStripSeparator17";
			toolStripSeparator17.Size = new Size(6, 25);
			// 
			// toolStripButtonComment
			// 
			toolStripButtonComment.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonComment.Image = Resources.CodeEditor_Comment;
			toolStripButtonComment.ImageTransparentColor = Color.Magenta;
			toolStripButtonComment.Name = "toolStripButtonComment";
			toolStripButtonComment.Size = new Size(23, 22);
			toolStripButtonComment.Text = "//";
			toolStripButtonComment.ToolTipText = "Comment";
			// 
			// toolStripButtonUncomment
			// 
			toolStripButtonUncomment.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonUncomment.Image = Resources.CodeEditor_Uncomment;
			toolStripButtonUncomment.ImageTransparentColor = Color.Magenta;
			toolStripButtonUncomment.Name = "toolStripButtonUncomment";
			toolStripButtonUncomment.Size = new Size(23, 22);
			toolStripButtonUncomment.Text = "//x";
			toolStripButtonUncomment.ToolTipText = "Uncomment";
			// 
			// toolStripButtonExpandAllCodeBlocks
			// 
			toolStripButtonExpandAllCodeBlocks.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonExpandAllCodeBlocks.Image = Resources.CodeEditor_ExpandAll;
			toolStripButtonExpandAllCodeBlocks.ImageTransparentColor = Color.Magenta;
			toolStripButtonExpandAllCodeBlocks.Name = "toolStripButtonExpandAllCodeBlocks";
			toolStripButtonExpandAllCodeBlocks.Size = new Size(23, 22);
			toolStripButtonExpandAllCodeBlocks.Text = "Expand All Code Blocks";
			// 
			// toolStripButtonCollapseAllCodeBlocks
			// 
			toolStripButtonCollapseAllCodeBlocks.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonCollapseAllCodeBlocks.Image = Resources.CodeEditor_CollapseAll;
			toolStripButtonCollapseAllCodeBlocks.ImageTransparentColor = Color.Magenta;
			toolStripButtonCollapseAllCodeBlocks.Name = "toolStripButtonCollapseAllCodeBlocks";
			toolStripButtonCollapseAllCodeBlocks.Size = new Size(23, 22);
			toolStripButtonCollapseAllCodeBlocks.Text = "Collapse All Code Blocks";
			// 
			// toolStripSeparator18
			// 
			toolStripSeparator18.Name = "toolStripSeparator18";
			toolStripSeparator18.Size = new Size(6, 25);
			// 
			// toolStripButtonToggleBookmark
			// 
			toolStripButtonToggleBookmark.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonToggleBookmark.Image = Resources.CodeEditor_BookmarkToggle;
			toolStripButtonToggleBookmark.ImageTransparentColor = Color.Magenta;
			toolStripButtonToggleBookmark.Name = "toolStripButtonToggleBookmark";
			toolStripButtonToggleBookmark.Size = new Size(23, 22);
			toolStripButtonToggleBookmark.Text = "Toggle Bookmark";
			// 
			// toolStripButtonPreviousBookmark
			// 
			toolStripButtonPreviousBookmark.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonPreviousBookmark.Image = Resources.CodeEditor_BookmarkPrev;
			toolStripButtonPreviousBookmark.ImageTransparentColor = Color.Magenta;
			toolStripButtonPreviousBookmark.Name = "toolStripButtonPreviousBookmark";
			toolStripButtonPreviousBookmark.Size = new Size(23, 22);
			toolStripButtonPreviousBookmark.Text = "Previous Bookmark";
			// 
			// toolStripButtonNextBookmark
			// 
			toolStripButtonNextBookmark.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonNextBookmark.Image = Resources.CodeEditor_BookmarkNext;
			toolStripButtonNextBookmark.ImageTransparentColor = Color.Magenta;
			toolStripButtonNextBookmark.Name = "toolStripButtonNextBookmark";
			toolStripButtonNextBookmark.Size = new Size(23, 22);
			toolStripButtonNextBookmark.Text = "Next Bookmark";
			// 
			// toolStripButtonGoToPrevLocalBookmark
			// 
			toolStripButtonGoToPrevLocalBookmark.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonGoToPrevLocalBookmark.Image = Resources.bookmark_doc_left;
			toolStripButtonGoToPrevLocalBookmark.ImageTransparentColor = Color.Magenta;
			toolStripButtonGoToPrevLocalBookmark.Name = "toolStripButtonGoToPrevLocalBookmark";
			toolStripButtonGoToPrevLocalBookmark.Size = new Size(23, 22);
			// 
			// toolStripButtonGoToNextLocalBookmark
			// 
			toolStripButtonGoToNextLocalBookmark.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonGoToNextLocalBookmark.Image = Resources.bookmark_doc_right;
			toolStripButtonGoToNextLocalBookmark.ImageTransparentColor = Color.Magenta;
			toolStripButtonGoToNextLocalBookmark.Name = "toolStripButtonGoToNextLocalBookmark";
			toolStripButtonGoToNextLocalBookmark.Size = new Size(23, 22);
			// 
			// toolStripButtonClearBookmarks
			// 
			toolStripButtonClearBookmarks.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonClearBookmarks.Image = Resources.CodeEditor_BookmarkClearAll;
			toolStripButtonClearBookmarks.ImageTransparentColor = Color.Magenta;
			toolStripButtonClearBookmarks.Name = "toolStripButtonClearBookmarks";
			toolStripButtonClearBookmarks.Size = new Size(23, 22);
			toolStripButtonClearBookmarks.Text = "Delete All Bookmarks";
			// 
			// toolStripSeparator19
			// 
			toolStripSeparator19.Name = "toolStripSeparator19";
			toolStripSeparator19.Size = new Size(6, 25);
			// 
			// toolStripLabelCurrentMethod
			// 
			toolStripLabelCurrentMethod.Name = "toolStripLabelCurrentMethod";
			toolStripLabelCurrentMethod.Size = new Size(95, 22);
			toolStripLabelCurrentMethod.Text = "Current method:";
			// 
			// functionSelectorControl
			// 
			functionSelectorControl.CodeEditor = null;
			functionSelectorControl.Enabled = false;
			functionSelectorControl.ImageTransparentColor = Color.Magenta;
			functionSelectorControl.Name = "functionSelectorControl";
			functionSelectorControl.Size = new Size(67, 22);
			functionSelectorControl.Text = "Methods";
			// 
			// functionHistoryControl
			// 
			functionHistoryControl.CodeEditor = null;
			functionHistoryControl.Enabled = false;
			functionHistoryControl.ImageTransparentColor = Color.Magenta;
			functionHistoryControl.Name = "functionHistoryControl";
			functionHistoryControl.Size = new Size(67, 22);
			functionHistoryControl.Text = "Methods";
			functionHistoryControl.ToolTipText = "Methods history";
			// 
			// MainForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(905, 560);
			Controls.Add(toolStripFormDesigner);
			Controls.Add(toolStripCodeEditor);
			Controls.Add(toolStripMain);
			Controls.Add(menuStripMain);
			Controls.Add(toolStrip1);
			Icon = ((Icon) (resources.GetObject("$this.Icon")));
			MainMenuStrip = menuStripMain;
			MinimumSize = new Size(300, 300);
			Name = "MainForm";
			Text = "Configuartor";
			Activated += MainForm_Activated;
			FormClosing += MainForm_FormClosing;
			FormClosed += MainForm_FormClosed;
			Load += MainFormForm_Load;
			MdiChildActivate += MdiParentForm_MdiChildActivate;
			Shown += MainForm_Shown;
			LocationChanged += MainForm_LocationChanged;
			Resize += MainForm_Resize;
			Controls.SetChildIndex(toolStrip1, 0);
			Controls.SetChildIndex(menuStripMain, 0);
			Controls.SetChildIndex(toolStripMain, 0);
			Controls.SetChildIndex(toolStripCodeEditor, 0);
			Controls.SetChildIndex(toolStripFormDesigner, 0);
			Controls.SetChildIndex(mdiTabControl, 0);
			toolStripMain.ResumeLayout(false);
			toolStripMain.PerformLayout();
			toolStripFormDesigner.ResumeLayout(false);
			toolStripFormDesigner.PerformLayout();
			menuStripMain.ResumeLayout(false);
			menuStripMain.PerformLayout();
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			toolStripCodeEditor.ResumeLayout(false);
			toolStripCodeEditor.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
