/*
 * Writes a bookmarks file by hand and loads it into a new configuration's bookmarks. It then saves
 * them, loads a file that does not exist, and loads the saved copy. After each step it checks
 * every module's line numbers and how many times IsEmptyChanged has fired. The hand-written file
 * checks three rules: a module path matches whatever its case or separator, line numbers come back
 * sorted, and lines naming no existing module are dropped.
 */
using System.IO;
using System.Linq;
using Configurator;
using Configurator.Configuration;
using Configurator.UI.Utils;
using Xunit;

namespace Tests.Code
{
    public class BookmarksTests
    {
        [Fact]
        public void BookmarksOfEachModuleSurviveSaveAndLoadSorted()
        {
            Program.LoadSettings();
            Program.Language = Program.LoadLanguage(null);
            var config = ConfigurationDocument.Create("BookmarksTest", "", "", "", "", "1.0", "Русский");
            ConfigurationModule global = config.GetNodes<GlobalModule>().Single();
            ConfigurationModule menu = config.GetNodes<GlobalMenuModule>().Single();
            string first = Path.Combine(config.ConfigurationFolder, "first.bookmarks");
            string saved = Path.Combine(config.ConfigurationFolder, "saved.bookmarks");
            // One line a module: its node path (the configuration's own id first), then line numbers.
            // Lines of modules renamed or deleted since are skipped.
            File.WriteAllText(first, global.GetFullPath("_") + " 12 3\r\n" + menu.GetFullPath("_").ToUpper() + "\t7\r\n"
                + global.GetFullPath("_") + "_Gone 5\r\nX_NoGroup_NoModule 2\r\n");
            // The counter is read into before only after the first load, so just the next two
            // loads are checked. Each of them must fire exactly once: emptying on the missing
            // file, and filling again from the saved one.
            var changes = 0;
            config.Bookmarks.IsEmptyChanged += (s, e) => changes++;

            config.Bookmarks.Load(first, config);
            // "12 3" in the file comes back as 3, 12, so the lists are sorted. The lines for
            // "_Gone" and "X_NoGroup_NoModule" add nothing to either module.
            Assert.Equal(new[] { 3, 12 }, config.Bookmarks.ForModule(global));
            // The menu's line is upper-cased and tab-separated, yet it still reaches its module.
            Assert.Equal(new[] { 7 }, config.Bookmarks.ForModule(menu));
            Assert.False(config.Bookmarks.IsEmpty);
            int before = changes;

            config.Bookmarks.Save(saved);
            // A configuration without a bookmarks file opens with none.
            config.Bookmarks.Load(Path.Combine(config.ConfigurationFolder, "missing.bookmarks"), config);
            Assert.True(config.Bookmarks.IsEmpty);
            Assert.Empty(config.Bookmarks.ForModule(global));
            Assert.Equal(before + 1, changes);

            // Loading the saved file must give the same lists, so Save writes what Load reads
            // back.
            config.Bookmarks.Load(saved, config);
            Assert.Equal(new[] { 3, 12 }, config.Bookmarks.ForModule(global));
            Assert.Equal(new[] { 7 }, config.Bookmarks.ForModule(menu));
            Assert.Equal(before + 2, changes);
        }
    }
}
