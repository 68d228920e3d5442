/*
 * Builds a new configuration and adds two text items to its global popup menu. It then rearranges
 * the items with the menu editor's toolbar, saves the configuration and reads the saved XML back
 * to check the result. The editor is never shown. Its tree selection is set in code and its
 * buttons are clicked with PerformClick.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Configurator;
using Configurator.Configuration;
using Configurator.Configuration.FormElements;
using Configurator.UI.Forms;
using Configurator.Utils;
using Xunit;
using View = Configurator.Configuration.View;

namespace Tests.UI
{
    public class MenuEditorTests
    {
        // The menu editor's tree paints through Win32 calls that Mono lacks, so the editor is
        // driven without being shown.
        [Fact]
        public void MovedItemsShapeTheGlobalMenuSavedWithTheConfiguration()
        {
            // Settings and language are loaded first because the editor and the configuration read
            // them.
            Program.LoadSettings();
            Program.Language = Program.LoadLanguage(null);
            var config = ConfigurationDocument.Create("MenuTest", "", "", "", "", "1.0", "Русский");
            ConfigurationDocument.Current = config;
            // The new configuration's global menu module already holds a popup menu whose first
            // entry is "File", so the two added items come after it.
            var module = config.GetNodes<GlobalMenuModule>().Single();
            var menu = (PopupMenu)module.Menus[0];
            menu.Nodes.Add(new PopupMenuItem("First") { View = new View(ViewType.Text, "First") });
            menu.Nodes.Add(new PopupMenuItem("Second") { View = new View(ViewType.Text, "Second") });

            using (var editor = new MenuEditorForm(menu.MenuTree))
            {
                var tree = (TreeView)editor.Controls.Find("treeViewMenu", true)[0];
                ToolStripItemCollection toolbar = ((ToolStrip)editor.Controls.Find("toolStrip1", true)[0]).Items;
                // Starting order is File, First, Second; moving "Second" up gives File, Second,
                // First.
                tree.SelectedNode = tree.Nodes[0].Nodes["Second"];
                toolbar["btnUp"].PerformClick();
                tree.SelectedNode = tree.Nodes[0].Nodes["First"];
                // Moving "First" right puts it under the item above it, so "Second" becomes a
                // submenu holding "First", which the assertions below check.
                toolbar["btnRight"].PerformClick();
                // A key pressed while no item is selected, as with the focus on OK, moves nothing.
                tree.SelectedNode = null;
                var key = new Message();
                // ProcessCmdKey is protected, so it is reached by reflection; it reports Ctrl+Up
                // as handled even with no node selected.
                Assert.True((bool)typeof(MenuEditorForm).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(editor, new object[] { key, Keys.Control | Keys.Up }));
            }
            // The configuration is saved after the editor is disposed, and only then is Current
            // cleared.
            config.SaveXMLCofiguration(config);
            ConfigurationDocument.Current = null;

            // The saved popup menu is picked out by the menu's Id, since the main file may hold
            // other POPUPMENU elements.
            XElement saved = XDocument.Load(Path.Combine(config.ConfigurationFolder, Settings.MainFile))
                .Descendants("POPUPMENU").Single(m => (string)m.Attribute("ID") == menu.Id);
            string[] top = saved.Elements().Select(e => (string)e.Attribute("ID")).ToArray();
            Assert.Equal(new[] { "File", "Second" }, top);
            XElement second = saved.Elements().Last();
            Assert.Equal("SUBMENU", second.Name.LocalName);
            Assert.Equal("First", (string)second.Elements().Single().Attribute("ID"));
        }
    }
}
