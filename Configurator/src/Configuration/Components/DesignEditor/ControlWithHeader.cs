/*
 * Wraps a given control under a 16-pixel header strip that shows an icon and a caption on a fixed
 * blue background. The constructor stores the control, caption and image, then builds the layout
 * once in InitComponents. Text later changes only the caption.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Configurator.Configuration.Components.DesignEditor
{
    public class ControlWithHeader : UserControl
    {
        readonly Label m_HeaderLabel = new Label();

        readonly Panel m_HeaderPanel = new Panel();
        readonly PictureBox m_HeaderImage = new PictureBox();
        private readonly Control m_Ctrl;
        private readonly string m_Text;
        readonly Bitmap m_Image;

        /// <summary>
        /// The panel and the image box share this color, so the icon's background matches the
        /// strip.
        /// </summary>
        readonly Color m_HeaderColor = Color.FromArgb(0, 64, 227);

        /// <summary>
        /// Layout is suspended on the panel and on this control while children are placed, then
        /// resumed without forcing an immediate layout pass.
        /// </summary>
        private void InitComponents()
        {
            m_HeaderPanel.SuspendLayout();
            SuspendLayout();

            // The control sits 16 pixels down, which is the header height, and is anchored on all
            // sides. In the 150x100 wrapper it spans y 16 to 99 and stretches when the wrapper is
            // resized.
            m_Ctrl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left | AnchorStyles.Right;
            m_Ctrl.Location = new Point(0, 16);
            m_Ctrl.Size = new Size(150, 83);
            m_Ctrl.TabIndex = 0;

            m_HeaderLabel.Dock = DockStyle.None;
            m_HeaderLabel.ForeColor = Color.White;
            m_HeaderLabel.Location = new Point(16, 0);
            m_HeaderLabel.Size = new Size(150, 16);
            m_HeaderLabel.TabIndex = 1;
            m_HeaderLabel.Text = m_Text;
            m_HeaderLabel.TextAlign = ContentAlignment.MiddleLeft;

            // Stores a 16x16 scaled copy, so the source image can be any size.
            m_HeaderImage.Image = new Bitmap(m_Image, new Size(16, 16));
            m_HeaderImage.Location = new Point(0, 0);
            m_HeaderImage.Size = new Size(16, 16);
            m_HeaderImage.BackColor = m_HeaderColor;


            m_HeaderPanel.BackColor = m_HeaderColor;
            m_HeaderPanel.Controls.Add(m_HeaderLabel);
            m_HeaderPanel.Controls.Add(m_HeaderImage);
            // The label starts at x 16, beside the image; bringing the image forward keeps it
            // drawn above the label wherever they overlap.
            m_HeaderImage.BringToFront();
            
            m_HeaderPanel.Dock = DockStyle.Top;
            m_HeaderPanel.Location = new Point(0, 0);
            // A new Panel's BorderStyle is None, so this yields 16; only a bordered panel would
            // get 18.
            m_HeaderPanel.Size = m_HeaderPanel.BorderStyle == BorderStyle.None ?  new Size(150, 16) : new Size(150, 18);
            m_HeaderPanel.TabIndex = 2;

            Controls.Add(m_HeaderPanel);

            

            Controls.Add(m_Ctrl);
            Size = new Size(150, 100);
            Name = "ControlWithHeader";
            m_HeaderPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Hides the inherited Text and reads or writes the caption label; m_Text only seeds the
        /// label at construction.
        /// </summary>
        public string Text
        {
            get { return m_HeaderLabel.Text; }
            set { m_HeaderLabel.Text = value; }
        }
        public Control Ctrl
        {
            get { return m_Ctrl; }
        }
        public ControlWithHeader(Control ctrl, string text, Bitmap image)
        {
            m_Ctrl = ctrl;
            m_Text = text;
            m_Image = image;

            InitComponents();
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // ControlWithHeader
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Control;
            Name = "ControlWithHeader";
            ResumeLayout(false);
        }

        #endregion
    }
}
