using System.Windows.Forms;
using Configurator.UI.Forms.Dialogs;
using Configurator.UI.Forms.Modal;
using Configurator.UI.Settings;
using Configurator.UI.StandardExceptionsHandling;
using Configurator.UI.Utils;
using Configurator.UI.Utils.Editors.Bin;
using Configurator.UI.Utils.Editors.L9;
using Configurator.UI.Utils.Editors.L9SQL;
using Configurator.UI.Utils.Editors.Profile;
using Configurator.UI.Utils.Editors.Rec;
using Configurator.UI.Utils.Editors.Table;
using Configurator.UI.Utils.Editors.Texts;
using Configurator.UI.Utils.HTTPUpdate;
using Configurator.UI.Utils;
using L9.Controls.UI;
using NLog;
using Configurator.UI.Language;
using System.Windows;
using Configurator.UI.Components;
using Configurator.UI.Utils.Editors;
using Configurator.UI.Components.WinformsComponents;
using Configurator.UI.Utils.Editors.L9Resource;
using L9.Controls.PropertyGridEx;
using System.ComponentModel.Design;
using Configurator.UI.Utils.Editors.ATB;
using Configurator.UI.Utils.Editors.Icons;

namespace Configurator.UI.Forms
{
    public partial class MainForm : MdiParentBase, ISupportsContextHelp
    {
    }
}
