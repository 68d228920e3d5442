namespace Configurator.UI.Forms
{
    partial class GlobalMenuEditorForm
    {

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code


        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(GlobalMenuEditorForm));
            splitContainer1 = new global::System.Windows.Forms.SplitContainer();
            splitContainer2 = new global::System.Windows.Forms.SplitContainer();
            panelTree = new global::Configurator.UI.Components.PanelEx();
            treeViewMenuEvents = new global::Configurator.UI.Components.TreeViewEx();
            cmsGlobalMenu = new global::System.Windows.Forms.ContextMenuStrip(components);
            tsmiAddMenu = new global::System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new global::System.Windows.Forms.ToolStripSeparator();
            tsmiMenuStructure = new global::System.Windows.Forms.ToolStripMenuItem();
            tsmiMenuProperty = new global::System.Windows.Forms.ToolStripMenuItem();
            tsmiDeleteMenu = new global::System.Windows.Forms.ToolStripMenuItem();
            windowHeader2 = new global::Configurator.UI.Components.WindowHeader();
            splitContainer3 = new global::System.Windows.Forms.SplitContainer();
            tabControlMenuModule = new global::System.Windows.Forms.TabControl();
            tabPageModule = new global::System.Windows.Forms.TabPage();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            panelTree.SuspendLayout();
            cmsGlobalMenu.SuspendLayout();
            splitContainer3.SuspendLayout();
            tabControlMenuModule.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            splitContainer1.FixedPanel = global::System.Windows.Forms.FixedPanel.Panel1;
            splitContainer1.Location = new global::System.Drawing.Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(splitContainer3);
            splitContainer1.Panel2.Controls.Add(tabControlMenuModule);
            splitContainer1.Size = new global::System.Drawing.Size(734, 612);
            splitContainer1.SplitterDistance = 141;
            splitContainer1.SplitterWidth = 5;
            splitContainer1.TabIndex = 4;
            // 
            // splitContainer2
            // 
            splitContainer2.Dock = global::System.Windows.Forms.DockStyle.Fill;
            splitContainer2.FixedPanel = global::System.Windows.Forms.FixedPanel.Panel2;
            splitContainer2.Location = new global::System.Drawing.Point(0, 0);
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Orientation = global::System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            splitContainer2.Panel1Collapsed = true;
            splitContainer2.Panel1MinSize = 0;
            // 
            // splitContainer2.Panel2
            // 
            splitContainer2.Panel2.Controls.Add(panelTree);
            splitContainer2.Size = new global::System.Drawing.Size(141, 612);
            splitContainer2.SplitterDistance = 4;
            splitContainer2.SplitterWidth = 1;
            splitContainer2.TabIndex = 0;
            // 
            // panelTree
            // 
            panelTree.BorderColor = global::System.Drawing.SystemColors.ControlDark;
            panelTree.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            panelTree.Controls.Add(treeViewMenuEvents);
            panelTree.Controls.Add(windowHeader2);
            panelTree.Dock = global::System.Windows.Forms.DockStyle.Fill;
            panelTree.Location = new global::System.Drawing.Point(0, 0);
            panelTree.Name = "panelTree";
            panelTree.Size = new global::System.Drawing.Size(141, 612);
            panelTree.TabIndex = 0;
            // 
            // treeViewMenuEvents
            // 
            treeViewMenuEvents.AllowDrop = true;
            treeViewMenuEvents.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
            treeViewMenuEvents.ContextMenuStrip = cmsGlobalMenu;
            treeViewMenuEvents.Dock = global::System.Windows.Forms.DockStyle.Fill;
            treeViewMenuEvents.DrawMode = global::System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            treeViewMenuEvents.Indent = 19;
            treeViewMenuEvents.ItemHeight = 17;
            treeViewMenuEvents.Location = new global::System.Drawing.Point(0, 16);
            treeViewMenuEvents.Name = "treeViewMenuEvents";
            treeViewMenuEvents.Size = new global::System.Drawing.Size(139, 594);
            treeViewMenuEvents.TabIndex = 6;
            treeViewMenuEvents.DrawNode += new global::System.Windows.Forms.DrawTreeNodeEventHandler(treeViewMenuEvents_DrawNode);
            treeViewMenuEvents.ItemDrag += new global::System.Windows.Forms.ItemDragEventHandler(treeViewMenuEvents_ItemDrag);
            treeViewMenuEvents.NodeMouseDoubleClick += new global::System.Windows.Forms.TreeNodeMouseClickEventHandler(treeViewFormElements_NodeMouseDoubleClick);
            treeViewMenuEvents.DragDrop += new global::System.Windows.Forms.DragEventHandler(treeViewMenuEvents_DragDrop);
            treeViewMenuEvents.DragOver += new global::System.Windows.Forms.DragEventHandler(treeViewMenuEvents_DragOver);
            treeViewMenuEvents.DragLeave += new global::System.EventHandler(treeViewMenuEvents_DragLeave);
            treeViewMenuEvents.KeyDown += new global::System.Windows.Forms.KeyEventHandler(treeViewMenuEvents_KeyDown);
            treeViewMenuEvents.MouseDown += new global::System.Windows.Forms.MouseEventHandler(treeViewFormElements_MouseDown);
            // 
            // cmsGlobalMenu
            // 
            cmsGlobalMenu.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] { tsmiAddMenu, toolStripSeparator1, tsmiMenuStructure, tsmiMenuProperty, tsmiDeleteMenu });
            cmsGlobalMenu.Name = "cmsGlobalMenu";
            cmsGlobalMenu.Size = new global::System.Drawing.Size(190, 120);
            cmsGlobalMenu.Opening += new global::System.ComponentModel.CancelEventHandler(cmsGlobalMenu_Opening);
            // 
            // tsmiAddMenu
            // 
            tsmiAddMenu.Name = "tsmiAddMenu";
            tsmiAddMenu.ShortcutKeyDisplayString = "Insert";
            tsmiAddMenu.ShortcutKeys = global::System.Windows.Forms.Keys.Insert;
            tsmiAddMenu.Size = new global::System.Drawing.Size(189, 22);
            tsmiAddMenu.Text = "Add menu";
            tsmiAddMenu.Click += new global::System.EventHandler(tsmiAddMenu_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new global::System.Drawing.Size(186, 6);
            // 
            // tsmiMenuStructure
            // 
            tsmiMenuStructure.Name = "tsmiMenuStructure";
            tsmiMenuStructure.ShortcutKeyDisplayString = "Enter";
            tsmiMenuStructure.Size = new global::System.Drawing.Size(189, 22);
            tsmiMenuStructure.Text = "Menu structure";
            tsmiMenuStructure.Click += new global::System.EventHandler(tsmiMenuStructure_Click);
            // 
            // tsmiMenuProperty
            // 
            tsmiMenuProperty.Name = "tsmiMenuProperty";
            tsmiMenuProperty.ShortcutKeys = global::System.Windows.Forms.Keys.LButton | global::System.Windows.Forms.Keys.MButton | global::System.Windows.Forms.Keys.Back | global::System.Windows.Forms.Keys.Alt;
            tsmiMenuProperty.Size = new global::System.Drawing.Size(189, 22);
            tsmiMenuProperty.Text = "Properties";
            tsmiMenuProperty.Click += new global::System.EventHandler(tsmiMenuProperty_Click);
            // 
            // tsmiDeleteMenu
            // 
            tsmiDeleteMenu.Name = "tsmiDeleteMenu";
            tsmiDeleteMenu.ShortcutKeyDisplayString = "Delete";
            tsmiDeleteMenu.ShortcutKeys = global::System.Windows.Forms.Keys.Delete;
            tsmiDeleteMenu.Size = new global::System.Drawing.Size(189, 22);
            tsmiDeleteMenu.Text = "Delete menu";
            tsmiDeleteMenu.Click += new global::System.EventHandler(deleteMenuToolStripMenuItem_Click);
            // 
            // windowHeader2
            // 
            windowHeader2.Activated = false;
            windowHeader2.ButtonClose = false;
            windowHeader2.Dock = global::System.Windows.Forms.DockStyle.Top;
            windowHeader2.Location = new global::System.Drawing.Point(0, 0);
            windowHeader2.Name = "windowHeader2";
            windowHeader2.Size = new global::System.Drawing.Size(139, 16);
            windowHeader2.TabIndex = 5;
            // 
            // splitContainer3
            // 
            splitContainer3.Dock = global::System.Windows.Forms.DockStyle.Fill;
            splitContainer3.FixedPanel = global::System.Windows.Forms.FixedPanel.Panel2;
            splitContainer3.Location = new global::System.Drawing.Point(0, 0);
            splitContainer3.Name = "splitContainer3";
            splitContainer3.Orientation = global::System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel2
            // 
            splitContainer3.Panel2Collapsed = true;
            splitContainer3.Panel2MinSize = 0;
            splitContainer3.Size = new global::System.Drawing.Size(588, 589);
            splitContainer3.SplitterDistance = 530;
            splitContainer3.SplitterWidth = 1;
            splitContainer3.TabIndex = 7;
            // 
            // tabControlMenuModule
            // 
            tabControlMenuModule.Alignment = global::System.Windows.Forms.TabAlignment.Bottom;
            tabControlMenuModule.Controls.Add(tabPageModule);
            tabControlMenuModule.Dock = global::System.Windows.Forms.DockStyle.Bottom;
            tabControlMenuModule.Location = new global::System.Drawing.Point(0, 589);
            tabControlMenuModule.Name = "tabControlMenuModule";
            tabControlMenuModule.SelectedIndex = 0;
            tabControlMenuModule.Size = new global::System.Drawing.Size(588, 23);
            tabControlMenuModule.TabIndex = 6;
            tabControlMenuModule.SelectedIndexChanged += new global::System.EventHandler(tabControlMenuModule_SelectedIndexChanged);
            // 
            // tabPageModule
            // 
            tabPageModule.Location = new global::System.Drawing.Point(4, 4);
            tabPageModule.Name = "tabPageModule";
            tabPageModule.Padding = new global::System.Windows.Forms.Padding(3);
            tabPageModule.Size = new global::System.Drawing.Size(580, 0);
            tabPageModule.TabIndex = 0;
            tabPageModule.Text = "Module";
            tabPageModule.UseVisualStyleBackColor = true;
            // 
            // GlobalMenuEditorForm
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(734, 612);
            this.Controls.Add(splitContainer1);
            this.Icon = (global::System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Image = global::Configurator.Properties.Resources.FormEditor;
            this.Name = "GlobalMenuEditorForm";
            this.Activated += new global::System.EventHandler(this.GlobalMenuEditorForm_Activated);
            this.FormClosed += new global::System.Windows.Forms.FormClosedEventHandler(this.GlobalMenuEditorForm_FormClosed);
            this.Load += new global::System.EventHandler(this.GlobalMenuEditorForm_Load);
            this.Shown += new global::System.EventHandler(this.GlobalMenuEditorForm_Shown);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            splitContainer2.ResumeLayout(false);
            panelTree.ResumeLayout(false);
            cmsGlobalMenu.ResumeLayout(false);
            splitContainer3.ResumeLayout(false);
            tabControlMenuModule.ResumeLayout(false);
            this.ResumeLayout(false);
        }



        #endregion

        #region Private field declarations


        private global::System.Windows.Forms.SplitContainer splitContainer1;
        private global::System.Windows.Forms.SplitContainer splitContainer2;
        private global::System.Windows.Forms.ContextMenuStrip cmsGlobalMenu;
        private global::System.Windows.Forms.ToolStripMenuItem tsmiMenuProperty;
        private global::System.Windows.Forms.ToolStripMenuItem tsmiMenuStructure;
        private global::System.Windows.Forms.ToolStripMenuItem tsmiAddMenu;
        private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private global::Configurator.UI.Components.TreeViewEx treeViewMenuEvents;
        private global::System.Windows.Forms.ToolStripMenuItem tsmiDeleteMenu;
        private global::System.Windows.Forms.TabPage tabPageModule;
        private global::Configurator.UI.Components.WindowHeader windowHeader2;

        private global::Configurator.UI.Components.PanelEx panelTree;
        private global::System.ComponentModel.IContainer components;

        private global::System.Windows.Forms.SplitContainer splitContainer3;

        #endregion
        public global::System.Windows.Forms.TabControl tabControlMenuModule;


    }
}
