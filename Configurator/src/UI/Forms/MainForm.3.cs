using System.Windows.Forms;
using Configurator.UI.Utils;
using NLog;
using System.Windows;
using Configurator.UI.Components;
using Configurator.UI.Utils.Editors;
using System.ComponentModel.Design;

namespace Configurator.UI.Forms
{
    public partial class MainForm : MdiParentBase, ISupportsContextHelp
    {
    }
}
