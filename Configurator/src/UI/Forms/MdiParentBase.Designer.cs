namespace Configurator.UI.Forms
{
	partial class MdiParentBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStripMenuItem miClose;
		private System.Windows.Forms.ToolStripMenuItem miCloseAll;
		private System.Windows.Forms.ToolStripMenuItem miCloseAllButThis;
		protected System.Windows.Forms.TabControl mdiTabControl;
		private System.Windows.Forms.ImageList imageListTabs;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MdiParentBase));
			this.mdiTabControl = new System.Windows.Forms.TabControl();
			this.imageListTabs = new System.Windows.Forms.ImageList(this.components);
			this.miClose = new System.Windows.Forms.ToolStripMenuItem();
			this.miCloseAll = new System.Windows.Forms.ToolStripMenuItem();
			this.miCloseAllButThis = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.SuspendLayout();
			// 
			// mdiTabControl
			// 
			this.mdiTabControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.mdiTabControl.HotTrack = true;
			this.mdiTabControl.ImageList = this.imageListTabs;
			this.mdiTabControl.Location = new System.Drawing.Point(0, 0);
			this.mdiTabControl.Name = "mdiTabControl";
			this.mdiTabControl.SelectedIndex = 0;
			this.mdiTabControl.Size = new System.Drawing.Size(429, 23);
			this.mdiTabControl.TabIndex = 1;
			this.mdiTabControl.Visible = false;
			this.mdiTabControl.SelectedIndexChanged += new System.EventHandler(this.mdiTabControl_SelectedIndexChanged);
			this.mdiTabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.mdiTabControl_Selected);
			this.mdiTabControl.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.mdiTabControl_ControlAdded);
			this.mdiTabControl.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.mdiTabControl_ControlRemoved);
			this.mdiTabControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mdiTabControl_MouseDown);
			this.mdiTabControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mdiTabControl_MouseMove);
			this.mdiTabControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mdiTabControl_MouseUp);
			// 
			// imageListTabs
			// 
			this.imageListTabs.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListTabs.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListTabs.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// miClose
			// 
			this.miClose.Name = "miClose";
			this.miClose.Size = new System.Drawing.Size(207, 22);
			this.miClose.Text = "Close";
			this.miClose.Click += new System.EventHandler(this.miClose_Click);
			// 
			// miCloseAll
			// 
			this.miCloseAll.Name = "miCloseAll";
			this.miCloseAll.Size = new System.Drawing.Size(207, 22);
			this.miCloseAll.Text = "Close all";
			this.miCloseAll.Click += new System.EventHandler(this.miCloseAll_Click);
			// 
			// miCloseAllButThis
			// 
			this.miCloseAllButThis.Name = "miCloseAllButThis";
			this.miCloseAllButThis.Size = new System.Drawing.Size(207, 22);
			this.miCloseAllButThis.Text = "Close all but this";
			this.miCloseAllButThis.Click += new System.EventHandler(this.miCloseAllButThis_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(204, 6);
			// 
			// MdiParentBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(429, 273);
			this.Controls.Add(this.mdiTabControl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Name = "MdiParentBase";
			this.Text = "CfgMdiParentForm";
			this.Load += new System.EventHandler(this.MdiParent_Load);
			this.ResumeLayout(false);
		}
	}
}
