/*
 * Base form for MDI children: it mirrors its caption onto an attached tab page, turns an assigned
 * image into a 16-pixel window icon, and remembers whether the user last left MDI windows
 * maximized or normal. Load applies the saved maximized state. Resize writes it back only after
 * Shown has fired, so window-state changes made during Load are not stored. Activate sends
 * maximized windows through ActivateMaximized, which asks the MDI client to switch windows instead
 * of using plain activation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Configurator.UI.Utils;
using Configurator.Utils;


namespace Configurator.UI.Forms
{
	public partial class MdiChildBase : Form
	{
		/// <summary>
		/// Message sent to the MDI client to activate the child next to or before a given child
		/// window.
		/// </summary>
		private const int WM_MDINEXT = 0x0224;

		private TabPage m_TabPage;
		private Image m_Image;

		public MdiChildBase()
		{
			InitializeComponent();
		}

		public TabPage TabPage
		{
			get { return m_TabPage; }
			set { m_TabPage = value; }
		}

		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				// The page is null until the parent form attaches one, so captions set before then
				// reach only the form.
				if (m_TabPage != null)
					m_TabPage.Text = value;
			}
		}

		protected virtual void OnActivatedMaximized()
		{
		}

		public void ActivateMaximized()
		{
			// Assumes the form is already hosted in an MdiClient; any other parent makes this cast
			// throw.
			MdiClient parent = (MdiClient)Parent;
			Control otherForm = null;
			int index = parent.Controls.GetChildIndex(this);

			if (index < 0)
				throw new InvalidOperationException("MDIChild not found");

			if (parent.Controls.Count == 1)
			{
				base.Activate();
				return;
			}

			// Picks a neighbouring child as the reference window: the form at index 0 uses index
			// 1, any other form uses the one before it.
			if (index == 0)
				otherForm = parent.Controls[1];
			else
				otherForm = parent.Controls[index - 1];

			// WM_MDINEXT takes the reference child in wParam and a direction flag in lParam, which
			// is 1 only when this form is first in the control list.
			Win32.SendMessage(parent.Handle, (IntPtr)WM_MDINEXT, otherForm.Handle, (IntPtr)(index == 0 ? 1 : 0));
			Focus();
			OnActivatedMaximized();
		}

		public new void Activate()
		{
			GetCreateParams();

			if (WindowState == FormWindowState.Maximized)
				ActivateMaximized();
			else
				base.Activate();
		}

		private CreateParams GetCreateParams()
		{
			return CreateParams;
		}

		public Image Image
		{
			get { return m_Image; }
			set
			{
				m_Image = value;
				if (m_Image != null)
					Icon = MakeIcon(m_Image, 16, true);
			}
		}

		private Icon MakeIcon(Image img, int size, bool keepAspectRatio)
		{
			var target = new Bitmap(size, size);
			var graph = Graphics.FromImage(target);

			int dstX, dstY, dstW, dstH;
			if (!keepAspectRatio || img.Height == img.Width)
			{
				dstX = dstY = 0;
				dstW = dstH = size;
			}
			else
			{
				// Fits the longer side to the icon and centres the shorter one, e.g. a 32x16 image
				// gives ratio 2, a 16x8 drawing at y 4.
				var ratio = (float)img.Width / img.Height;
				if (ratio > 1)
				{
					dstW = size;
					dstH = (int)(size / ratio);
					dstX = 0;
					dstY = (size - dstH) / 2;
				}
				else
				{
					dstW = (int)(size * ratio);
					dstH = size;
					dstY = 0;
					dstX = (size - dstW) / 2;
				}
			}

			graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			graph.DrawImage(img, dstX, dstY, dstW, dstH);
			graph.Flush();
			return Icon.FromHandle(target.GetHicon());
		}

		protected internal virtual void UpdateStatusInfo()
		{
			var mainForm = MdiParent as MainForm;
			if (mainForm != null)
				mainForm.SetStatusInfoText(null);
		}

		private bool _hasBeenShown;

		private void MdiChildBase_Resize(object sender, EventArgs e)
		{
			// Ignores resizes before the first Shown, so setting WindowState in Load never
			// overwrites the stored preference.
			if (!_hasBeenShown)
				return;

			if (WindowState == FormWindowState.Maximized)
				Settings.Current.MdiWindowsMaximized = true;
			else if (WindowState == FormWindowState.Normal)
				Settings.Current.MdiWindowsMaximized = false;
		}

		private void MdiChildBase_Load(object sender, EventArgs e)
		{
			if (Settings.Current != null && Settings.Current.MdiWindowsMaximized)
				WindowState = FormWindowState.Maximized;
		}

		private void MdiChildBase_Shown(object sender, EventArgs e)
		{
			_hasBeenShown = true;
		}
	}
}
