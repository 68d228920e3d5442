using System.Windows.Forms;
using Configurator.UI.Forms;

namespace Configurator.UI.Components.CodeEditor
{
    partial class FunctionHistoryControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ImageList funcImageList;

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

        #region Component Designer generated code

        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FunctionHistoryControl));
			this.funcImageList = new System.Windows.Forms.ImageList(this.components);
			// 
			// funcImageList
			// 
			this.funcImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("funcImageList.ImageStream")));
			this.funcImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.funcImageList.Images.SetKeyName(0, "func.png");
			this.funcImageList.Images.SetKeyName(1, "proc.png");
			// 
			// FunctionHistoryControl
			// 
			this.Click += new System.EventHandler(this.FunctionHistoryControl_DropDownOpening);
        }
		#endregion
	}
}
