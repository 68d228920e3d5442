/*
 * Empty user control whose constructor only runs the designer-generated initialisation.
 */
using System.Windows.Forms;

namespace Configurator.UI.Components
{
    public partial class HTMLDocControl : UserControl
    {
        public HTMLDocControl()
        {
            InitializeComponent();
        }
    }
}
