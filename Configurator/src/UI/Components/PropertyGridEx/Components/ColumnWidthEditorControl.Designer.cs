namespace Configurator.UI.Components.PropertyGridEx.Components
{
	partial class ColumnWidthEditorControl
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
			this.rbAbsolute = new System.Windows.Forms.RadioButton();
			this.rbPercent = new System.Windows.Forms.RadioButton();
			this.nUDAbs = new System.Windows.Forms.NumericUpDown();
			this.nUDPerc = new System.Windows.Forms.NumericUpDown();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.nUDAbs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nUDPerc)).BeginInit();
			this.SuspendLayout();
			// 
			// rbAbsolute
			// 
			this.rbAbsolute.AutoSize = true;
			this.rbAbsolute.Location = new System.Drawing.Point(3, 12);
			this.rbAbsolute.Name = "rbAbsolute";
			this.rbAbsolute.Size = new System.Drawing.Size(66, 17);
			this.rbAbsolute.TabIndex = 0;
			this.rbAbsolute.TabStop = true;
			this.rbAbsolute.Text = "Absolute";
			this.rbAbsolute.UseVisualStyleBackColor = true;
			this.rbAbsolute.CheckedChanged += new System.EventHandler(this.rbAbsolute_CheckedChanged);
			// 
			// rbPercent
			// 
			this.rbPercent.AutoSize = true;
			this.rbPercent.Location = new System.Drawing.Point(3, 45);
			this.rbPercent.Name = "rbPercent";
			this.rbPercent.Size = new System.Drawing.Size(62, 17);
			this.rbPercent.TabIndex = 1;
			this.rbPercent.TabStop = true;
			this.rbPercent.Text = "Percent";
			this.rbPercent.UseVisualStyleBackColor = true;
			this.rbPercent.CheckedChanged += new System.EventHandler(this.rbAbsolute_CheckedChanged);
			// 
			// nUDAbs
			// 
			this.nUDAbs.Enabled = false;
			this.nUDAbs.Location = new System.Drawing.Point(98, 12);
			this.nUDAbs.Name = "nUDAbs";
			this.nUDAbs.Size = new System.Drawing.Size(59, 20);
			this.nUDAbs.TabIndex = 2;
			this.nUDAbs.ValueChanged += new System.EventHandler(this.nUDAbs_ValueChanged);
			// 
			// nUDPerc
			// 
			this.nUDPerc.Enabled = false;
			this.nUDPerc.Location = new System.Drawing.Point(98, 45);
			this.nUDPerc.Name = "nUDPerc";
			this.nUDPerc.Size = new System.Drawing.Size(59, 20);
			this.nUDPerc.TabIndex = 3;
			this.nUDPerc.ValueChanged += new System.EventHandler(this.nUDProc_ValueChanged);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(3, 77);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(84, 77);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// ColumnWidthEditorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.nUDPerc);
			this.Controls.Add(this.nUDAbs);
			this.Controls.Add(this.rbPercent);
			this.Controls.Add(this.rbAbsolute);
			this.Name = "ColumnWidthEditorControl";
			this.Size = new System.Drawing.Size(164, 105);
			((System.ComponentModel.ISupportInitialize)(this.nUDAbs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nUDPerc)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.RadioButton rbAbsolute;
		private System.Windows.Forms.RadioButton rbPercent;
		private System.Windows.Forms.NumericUpDown nUDAbs;
		private System.Windows.Forms.NumericUpDown nUDPerc;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
