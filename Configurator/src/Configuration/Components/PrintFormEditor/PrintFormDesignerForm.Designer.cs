namespace Configurator.Configuration.Components.PrintFormEditor
{
	partial class PrintFormDesignerForm
	{
		private System.ComponentModel.IContainer components;

		public System.Windows.Forms.TabControl printFormTabControl;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.printFormTabControl = new System.Windows.Forms.TabControl();
			this.SuspendLayout();
			// 
			// printFormTabControl
			// 
			this.printFormTabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.printFormTabControl.AllowDrop = true;
			this.printFormTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.printFormTabControl.HotTrack = true;
			this.printFormTabControl.Location = new System.Drawing.Point(0, 0);
			this.printFormTabControl.Name = "printFormTabControl";
			this.printFormTabControl.SelectedIndex = 0;
			this.printFormTabControl.Size = new System.Drawing.Size(692, 423);
			this.printFormTabControl.TabIndex = 0;
			this.printFormTabControl.SelectedIndexChanged += new System.EventHandler(this.printFormTabControl_SelectedIndexChanged);
			// 
			// PrintFormDesignerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(692, 423);
			this.Controls.Add(this.printFormTabControl);
			this.Name = "PrintFormDesignerForm";
			this.Text = "PrintFormDesignerForm";
			this.Activated += new System.EventHandler(this.PrintFormDesignerForm_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrintFormDesignerForm_FormClosing);
			this.ResumeLayout(false);
		}
	}
}
