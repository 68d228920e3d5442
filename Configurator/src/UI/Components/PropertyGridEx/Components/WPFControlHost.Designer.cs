namespace Configurator.UI.Components.PropertyGridEx.Components
{
	partial class WPFControlHost
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.controlHost = new System.Windows.Forms.Integration.ElementHost();
			this.SuspendLayout();
			// 
			// controlHost
			// 
			this.controlHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.controlHost.Location = new System.Drawing.Point(0, 0);
			this.controlHost.Name = "controlHost";
			this.controlHost.Size = new System.Drawing.Size(216, 179);
			this.controlHost.TabIndex = 0;
			// 
			// WPFControlHost
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.controlHost);
			this.Name = "WPFControlHost";
			this.Size = new System.Drawing.Size(216, 179);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Integration.ElementHost controlHost;
		private IconSelectorControl iconSelectorControl1;
	}
}
