namespace Configurator.UI.Forms
{
	partial class MdiChildBase
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MdiChildBase));
			this.SuspendLayout();
			// 
			// MdiChildBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(278, 184);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MdiChildBase";
			this.Text = "CfgMdiChildForm";
			this.Load += new System.EventHandler(this.MdiChildBase_Load);
			this.Shown += new System.EventHandler(this.MdiChildBase_Shown);
			this.Resize += new System.EventHandler(this.MdiChildBase_Resize);
			this.ResumeLayout(false);
		}
	}
}
