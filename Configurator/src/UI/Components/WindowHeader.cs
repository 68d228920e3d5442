/*
 * A 16-pixel caption strip docked to the top of its parent. It fills with the active or inactive
 * caption colour and draws the parent's text. It hooks the parent's TextChanged, Enter and Leave
 * to follow its text and focus. Its close button raises ButtonCloseClicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Configurator.UI.Components
{

	public class WindowHeader : UserControl
	{
		/// <summary>
		/// The parent whose events are currently hooked, kept so they can be unhooked when the
		/// header moves to another parent.
		/// </summary>
		private Control m_Parent = null;
		private bool m_bActivated = false;

		private System.ComponentModel.IContainer components = null;
		private WindowHeaderButton btnClose;

		public WindowHeader()
		{
			InitializeComponent();
			Dock = DockStyle.Top;
		}

		public event EventHandler ButtonCloseClicked;

		public bool Activated
		{
			get { return m_bActivated; }
			// Invalidate so the caption colour changes right away.
			set { m_bActivated = value; Invalidate(); }
		}

		public bool ButtonClose
		{
			get { return btnClose.Visible; }
			set { btnClose.Visible = value; }
		}

		[Browsable(true)]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			Invalidate();
			base.OnTextChanged(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// The height is forced back to 16 after every resize. Setting the same value raises no
			// further size change, so this does not recurse.
			Height = 16;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			if (m_bActivated)
			{
				g.FillRectangle(new SolidBrush(SystemColors.ActiveCaption), ClientRectangle);
			}
			else
			{
				g.FillRectangle(new SolidBrush(SystemColors.InactiveCaption), ClientRectangle);
			}

			// Text is drawn at (1,1) in a light colour over the caption fill.
			g.DrawString(Text, Font, new SolidBrush(SystemColors.ControlLightLight), new PointF(1, 1));

			base.OnPaint(e);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			// Handlers are removed from the old parent before being added to the new one.
			// Otherwise a former parent would still drive this header.
			if (m_Parent != null)
			{
				m_Parent.TextChanged -= new EventHandler(Parent_TextChanged);
				m_Parent.Enter -= new EventHandler(Parent_Enter);
				m_Parent.Leave -= new EventHandler(Parent_Leave);
			}

			if (Parent != null)
			{
				Parent.TextChanged += new EventHandler(Parent_TextChanged);
				Parent.Enter += new EventHandler(Parent_Enter);
				Parent.Leave += new EventHandler(Parent_Leave);
			}

			m_Parent = Parent;
			base.OnParentChanged(e);
		}

		private void Parent_Leave(object sender, EventArgs e)
		{
			Activated = false;
		}

		private void Parent_Enter(object sender, EventArgs e)
		{
			Activated = true;
		}

		private void Parent_TextChanged(object sender, EventArgs e)
		{
			// Parent is read rather than sender, which is the same object because handlers are
			// attached only to the current parent.
			Text = Parent.Text;
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			if (ButtonCloseClicked != null)
			{
				ButtonCloseClicked(this, EventArgs.Empty);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The button is 14 pixels wide at x=135 in a 150-pixel control, so it ends 1 pixel from
		/// the right edge. The right anchor keeps that gap when the width changes.
		/// </summary>
		private void InitializeComponent()
		{
			btnClose = new WindowHeaderButton();
			this.SuspendLayout();
			btnClose.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			btnClose.BackColor = System.Drawing.Color.Transparent;
			btnClose.Location = new System.Drawing.Point(135, 1);
			btnClose.Name = "btnClose";
			btnClose.Size = new System.Drawing.Size(14, 14);
			btnClose.TabIndex = 1;
			btnClose.Click += new System.EventHandler(btnClose_Click);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(btnClose);
			this.DoubleBuffered = true;
			this.Name = "WindowHeader";
			this.Size = new System.Drawing.Size(150, 16);
			this.ResumeLayout(false);

		}
	}
}
