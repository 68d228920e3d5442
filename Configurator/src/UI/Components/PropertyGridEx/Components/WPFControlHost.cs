/*
 * Wraps a WPF control in a docked WinForms ElementHost at the given initial size, so WinForms code
 * can show it.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace Configurator.UI.Components.PropertyGridEx.Components
{
	public partial class WPFControlHost : UserControl
	{
		public WPFControlHost(System.Windows.Controls.Control hostedControl, Size initialSize)
		{
			InitializeComponent();
			this.Size = initialSize;
			this.controlHost.Focus();
			this.controlHost.Child = hostedControl;
		}
	}
}
