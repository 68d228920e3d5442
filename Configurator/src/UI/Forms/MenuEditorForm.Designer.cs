namespace Configurator.UI.Forms
{
    partial class MenuEditorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuEditorForm));
            this.contextMenuStripMenuEditor = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAddItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddSubItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddSeparator = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiProperty = new System.Windows.Forms.ToolStripMenuItem();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbtnAddItem = new System.Windows.Forms.ToolStripButton();
            this.tsbtnAddSubitem = new System.Windows.Forms.ToolStripButton();
            this.tsbtnAddSeparator = new System.Windows.Forms.ToolStripButton();
            this.tsbtnProperties = new System.Windows.Forms.ToolStripButton();
            this.tsbtnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnLeft = new System.Windows.Forms.ToolStripButton();
            this.btnRight = new System.Windows.Forms.ToolStripButton();
            this.btnUp = new System.Windows.Forms.ToolStripButton();
            this.btnDown = new System.Windows.Forms.ToolStripButton();
            this.treeViewMenu = new Configurator.UI.Components.TreeViewEx();
            this.contextMenuStripMenuEditor.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStripMenuEditor
            // 
            this.contextMenuStripMenuEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddItem,
            this.tsmiAddSubItem,
            this.tsmiAddSeparator,
            this.toolStripSeparator1,
            this.tsmiDelete,
            this.tsmiProperty});
            this.contextMenuStripMenuEditor.Name = "contextMenuStripMenuEditor";
            this.contextMenuStripMenuEditor.Size = new System.Drawing.Size(212, 142);
            this.contextMenuStripMenuEditor.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripMenuEditor_Opening);
            // 
            // tsmiAddItem
            // 
            this.tsmiAddItem.Name = "tsmiAddItem";
            this.tsmiAddItem.ShortcutKeyDisplayString = "Insert";
            this.tsmiAddItem.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.tsmiAddItem.Size = new System.Drawing.Size(211, 22);
            this.tsmiAddItem.Text = "Add item";
            this.tsmiAddItem.Click += new System.EventHandler(this.tsmiAddItem_Click);
            // 
            // tsmiAddSubItem
            // 
            this.tsmiAddSubItem.Name = "tsmiAddSubItem";
            this.tsmiAddSubItem.ShortcutKeyDisplayString = "Ctrl + Insert";
            this.tsmiAddSubItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert)));
            this.tsmiAddSubItem.Size = new System.Drawing.Size(211, 22);
            this.tsmiAddSubItem.Text = "Add subitem";
            this.tsmiAddSubItem.Click += new System.EventHandler(this.tsmiAddSubItem_Click);
            // 
            // tsmiAddSeparator
            // 
            this.tsmiAddSeparator.Name = "tsmiAddSeparator";
            this.tsmiAddSeparator.Size = new System.Drawing.Size(211, 22);
            this.tsmiAddSeparator.Text = "Add separator";
            this.tsmiAddSeparator.Click += new System.EventHandler(this.tsmiAddSeparator_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(208, 6);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.ShortcutKeyDisplayString = "Delete";
            this.tsmiDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.tsmiDelete.Size = new System.Drawing.Size(211, 22);
            this.tsmiDelete.Text = "Delete";
            this.tsmiDelete.Click += new System.EventHandler(this.tsmiDelete_Click);
            // 
            // tsmiProperty
            // 
            this.tsmiProperty.Name = "tsmiProperty";
            this.tsmiProperty.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Enter)));
            this.tsmiProperty.Size = new System.Drawing.Size(211, 22);
            this.tsmiProperty.Text = "Properties";
            this.tsmiProperty.Click += new System.EventHandler(this.tsmiProperty_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(409, 313);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(490, 313);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnAddItem,
            this.tsbtnAddSubitem,
            this.tsbtnAddSeparator,
            this.tsbtnProperties,
            this.tsbtnDelete,
            this.toolStripSeparator2,
            this.btnLeft,
            this.btnRight,
            this.btnUp,
            this.btnDown});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(577, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbtnAddItem
            // 
            this.tsbtnAddItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnAddItem.Image = global::Configurator.Properties.Resources.MenuEditor_AddMenuItem;
            this.tsbtnAddItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnAddItem.Name = "tsbtnAddItem";
            this.tsbtnAddItem.Size = new System.Drawing.Size(23, 22);
            this.tsbtnAddItem.Click += new System.EventHandler(this.tsbtnAddItem_Click);
            // 
            // tsbtnAddSubitem
            // 
            this.tsbtnAddSubitem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnAddSubitem.Image = global::Configurator.Properties.Resources.MenuEditor_AddSubItem;
            this.tsbtnAddSubitem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnAddSubitem.Name = "tsbtnAddSubitem";
            this.tsbtnAddSubitem.Size = new System.Drawing.Size(23, 22);
            this.tsbtnAddSubitem.Click += new System.EventHandler(this.tsbtnAddSubitem_Click);
            // 
            // tsbtnAddSeparator
            // 
            this.tsbtnAddSeparator.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnAddSeparator.Image = global::Configurator.Properties.Resources.MenuEditor_AddSeparator;
            this.tsbtnAddSeparator.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnAddSeparator.Name = "tsbtnAddSeparator";
            this.tsbtnAddSeparator.Size = new System.Drawing.Size(23, 22);
            this.tsbtnAddSeparator.Click += new System.EventHandler(this.tsbtnAddSeparator_Click);
            // 
            // tsbtnProperties
            // 
            this.tsbtnProperties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnProperties.Image = global::Configurator.Properties.Resources.MenuEditor_ItemProperty;
            this.tsbtnProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnProperties.Name = "tsbtnProperties";
            this.tsbtnProperties.Size = new System.Drawing.Size(23, 22);
            this.tsbtnProperties.Click += new System.EventHandler(this.tsbtnProperties_Click);
            // 
            // tsbtnDelete
            // 
            this.tsbtnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnDelete.Image = global::Configurator.Properties.Resources.MenuEditor_DeleteMenuItem;
            this.tsbtnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnDelete.Name = "tsbtnDelete";
            this.tsbtnDelete.Size = new System.Drawing.Size(23, 22);
            this.tsbtnDelete.Click += new System.EventHandler(this.tsbtnDelete_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // btnLeft
            // 
            this.btnLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnLeft.Image = global::Configurator.Properties.Resources.MenuEditor_ItemLeft;
            this.btnLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(23, 22);
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // btnRight
            // 
            this.btnRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRight.Image = global::Configurator.Properties.Resources.MenuEditor_ItemRight;
            this.btnRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(23, 22);
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // btnUp
            // 
            this.btnUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnUp.Image = global::Configurator.Properties.Resources.MenuEditor_ItemUp;
            this.btnUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(23, 22);
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDown.Image = global::Configurator.Properties.Resources.MenuEditor_ItemDown;
            this.btnDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(23, 22);
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // treeViewMenu
            // 
            this.treeViewMenu.AllowDrop = true;
            this.treeViewMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewMenu.ContextMenuStrip = this.contextMenuStripMenuEditor;
            this.treeViewMenu.Location = new System.Drawing.Point(0, 28);
            this.treeViewMenu.Name = "treeViewMenu";
            this.treeViewMenu.Size = new System.Drawing.Size(577, 279);
            this.treeViewMenu.TabIndex = 0;
            this.treeViewMenu.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewMenu_AfterLabelEdit);
            this.treeViewMenu.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewMenu_ItemDrag);
            this.treeViewMenu.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewMenu_AfterSelect);
            this.treeViewMenu.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewMenu_NodeMouseDoubleClick);
            this.treeViewMenu.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewMenu_DragDrop);
            this.treeViewMenu.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewMenu_DragEnter);
            this.treeViewMenu.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewMenu_DragOver);
            this.treeViewMenu.DragLeave += new System.EventHandler(this.treeViewMenu_DragLeave);
            this.treeViewMenu.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.treeViewMenu_GiveFeedback);
            this.treeViewMenu.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewMenu_KeyDown);
            this.treeViewMenu.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeViewMenu_MouseClick);
            // 
            // MenuEditorForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(577, 345);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.treeViewMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MenuEditorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MenuEditorForm";
            this.contextMenuStripMenuEditor.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Configurator.UI.Components.TreeViewEx treeViewMenu;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripMenuEditor;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddSeparator;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddSubItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelete;
        private System.Windows.Forms.ToolStripMenuItem tsmiProperty;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnLeft;
        private System.Windows.Forms.ToolStripButton btnRight;
        private System.Windows.Forms.ToolStripButton btnUp;
        private System.Windows.Forms.ToolStripButton btnDown;
        private System.Windows.Forms.ToolStripButton tsbtnAddItem;
        private System.Windows.Forms.ToolStripButton tsbtnAddSubitem;
        private System.Windows.Forms.ToolStripButton tsbtnAddSeparator;
        private System.Windows.Forms.ToolStripButton tsbtnDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbtnProperties;
    }
}
