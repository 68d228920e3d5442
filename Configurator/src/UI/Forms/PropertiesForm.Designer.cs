namespace Configurator.UI.Forms
{
    partial class PropertiesForm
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageSource = new System.Windows.Forms.TabPage();
            this.propertyGridSource = new Configurator.UI.Components.PropertyGridEx.PropertyGridEx();
            this.tabPageAlternative = new System.Windows.Forms.TabPage();
            this.propertyGridAlternative = new Configurator.UI.Components.PropertyGridEx.PropertyGridEx();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabPageSource.SuspendLayout();
            this.tabPageAlternative.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageSource);
            this.tabControl.Controls.Add(this.tabPageAlternative);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(384, 421);
            this.tabControl.TabIndex = 0;
            // 
            // tabPageSource
            // 
            this.tabPageSource.Controls.Add(this.propertyGridSource);
            this.tabPageSource.Location = new System.Drawing.Point(4, 22);
            this.tabPageSource.Name = "tabPageSource";
            this.tabPageSource.Size = new System.Drawing.Size(376, 395);
            this.tabPageSource.TabIndex = 0;
            // 
            // propertyGridSource
            // 
            this.propertyGridSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridSource.Location = new System.Drawing.Point(0, 0);
            this.propertyGridSource.Name = "propertyGridSource";
            this.propertyGridSource.Size = new System.Drawing.Size(376, 395);
            this.propertyGridSource.TabIndex = 0;
            this.propertyGridSource.ToolbarVisible = false;
            this.propertyGridSource.PropertySortChanged += new System.EventHandler(this.propertyGrid_PropertySortChanged);
            // 
            // tabPageAlternative
            // 
            this.tabPageAlternative.Controls.Add(this.propertyGridAlternative);
            this.tabPageAlternative.Location = new System.Drawing.Point(4, 22);
            this.tabPageAlternative.Name = "tabPageAlternative";
            this.tabPageAlternative.Size = new System.Drawing.Size(376, 395);
            this.tabPageAlternative.TabIndex = 1;
            // 
            // propertyGridAlternative
            // 
            this.propertyGridAlternative.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridAlternative.Location = new System.Drawing.Point(0, 0);
            this.propertyGridAlternative.Name = "propertyGridAlternative";
            this.propertyGridAlternative.Size = new System.Drawing.Size(376, 395);
            this.propertyGridAlternative.TabIndex = 0;
            this.propertyGridAlternative.ToolbarVisible = false;
            this.propertyGridAlternative.PropertySortChanged += new System.EventHandler(this.propertyGrid_PropertySortChanged);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnOk);
            this.panelButtons.Controls.Add(this.btnCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 421);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(384, 40);
            this.panelButtons.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(216, 9);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // PropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 461);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panelButtons);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "PropertiesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PropertiesForm_KeyDown);
            this.tabControl.ResumeLayout(false);
            this.tabPageSource.ResumeLayout(false);
            this.tabPageAlternative.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageSource;
        private Configurator.UI.Components.PropertyGridEx.PropertyGridEx propertyGridSource;
        private System.Windows.Forms.TabPage tabPageAlternative;
        private Configurator.UI.Components.PropertyGridEx.PropertyGridEx propertyGridAlternative;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
