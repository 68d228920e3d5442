using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Configurator;
using Configurator.Configuration;
using Configurator.UI.Forms;
using Configurator.Utils;
using Xunit;

namespace Tests.Windows
{
    public class WindowsTests
    {
        private readonly MainForm _mainForm;

        public WindowsTests()
        {
            Program.LoadSettings();
            Program.Language = Program.LoadLanguage(null);
            // The main window stays subscribed to the configuration's static events, so it is kept, not disposed.
            _mainForm = MainForm.Current == null || MainForm.Current.IsDisposed ? new MainForm() : MainForm.Current;
            Assert.NotEqual(IntPtr.Zero, _mainForm.Handle);
        }

        private static void Call(Type type, object target, string method, params object[] args)
        {
            type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        [Fact]
        public void ChildWindowsGetTabsAndCtrlTabGoesToTheOneUsedBefore()
        {
            // File › New: the open configuration is closed, the new one's tree is the first child window.
            Call(typeof(MainForm), _mainForm, "CloseConfiguration");
            ConfigurationDocument config = ConfigurationDocument.Create("Windows", "", "", "", "", "1.0", "English");
            _mainForm.SetConfigurationDocument(config);
            ConfigurationTreeForm tree = _mainForm.ConfigurationTreeForm;
            // The editors that MainForm.NewX add the same way name WPF types (their code editor), so their base stands for one.
            var editor = new MdiChildBase { Text = "Editor", Image = Configurator.Properties.Resources.FormEditor };
            Call(typeof(MdiParentBase), _mainForm, "AddMdiChildForm", editor);
            var tabs = (TabControl)editor.TabPage.Parent;
            Assert.Equal(new[] { tree.TabPage, editor.TabPage }, tabs.TabPages.Cast<TabPage>());
            Assert.Equal("Editor", editor.TabPage.Text);
            // A click on its tab brings the editor forward (Mono activates no child of a main window that isn't shown).
            tabs.SelectedTab = editor.TabPage;

            // Ctrl+Tab, as TabSwitchMessageFilter raises it (Mono lets no test hold Ctrl): each press and
            // release goes to the window used before.
            Call(typeof(MdiParentBase), _mainForm, "tabSwitchFilter_NextTab", null, EventArgs.Empty);
            Call(typeof(MdiParentBase), _mainForm, "tabSwitchFilter_TabSwitchEnd", null, EventArgs.Empty);
            Assert.Same(tree.TabPage, tabs.SelectedTab);
            Call(typeof(MdiParentBase), _mainForm, "tabSwitchFilter_NextTab", null, EventArgs.Empty);
            Call(typeof(MdiParentBase), _mainForm, "tabSwitchFilter_TabSwitchEnd", null, EventArgs.Empty);
            Assert.Same(editor.TabPage, tabs.SelectedTab);

            // A closed window takes its tab with it; the tree's toolbar button takes the tree away.
            // The window gets its handle as a shown main window would give it; Close needs one to raise FormClosed.
            Assert.NotEqual(IntPtr.Zero, editor.Handle);
            editor.Close();
            Assert.Equal(new[] { tree.TabPage }, tabs.TabPages.Cast<TabPage>());
            _mainForm.ShowConfigurationTree = false;
            Assert.Equal(0, tabs.TabCount);
            ConfigurationDocument.Current = null;
            config.RemoveFolders();
        }

        [Fact]
        public void InformationWindowDocksBelowTheChildWindowsAndItsMenuFloatsItOverTheMainWindow()
        {
            var info = (InfoWindowForm)typeof(MainForm).GetField("m_InformationWindow", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_mainForm);
            // As MainForm's Load, which Mono can't run (it names WPF types), with the default settings: docked.
            Settings.Current.InfoWindowDocked = true;
            info.SetParent(_mainForm);
            Call(typeof(MainForm), _mainForm, "InitInformationWindowLocation");
            _mainForm.PerformLayout();
            MdiClient client = _mainForm.Controls.OfType<MdiClient>().Single();
            Assert.True(info.Docked);
            Assert.Same(_mainForm, info.Parent);
            Assert.Equal(client.Bottom, info.Top);

            // Its menu's "Docked" item floats it, owned by the main window, and docks it again.
            ToolStripItem dock = info.InfoGrid.ContextMenuStrip.Items[0];
            dock.PerformClick();
            Assert.False(info.Docked);
            Assert.Same(_mainForm, info.Owner);
            Assert.DoesNotContain(info, _mainForm.Controls.Cast<Control>());
            dock.PerformClick();
            Assert.True(info.Docked);
            Assert.Same(_mainForm, info.Parent);
        }
    }
}
