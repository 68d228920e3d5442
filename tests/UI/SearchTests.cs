using System.IO;
using System.Linq;
using Configurator;
using Configurator.Configuration;
using Configurator.UI.Forms;
using Configurator.UI.Utils;
using Configurator.UI.Utils.EditorDocuments;
using Xunit;

namespace Tests.UI
{
    public class SearchTests
    {
        // SearchManager holds the WPF find window in static fields, so it can't load under Mono.
        // The search over the whole configuration is built here from the pieces that its
        // GetSearch joins: the configuration's module documents, searched one after another
        // (backward: last to first).
        static ConfigurationModule[] FindAll(string text, bool matchCase, bool backward)
        {
            var options = new SearchOptions(SearchMode.Find, SearchOptions.SearchArea.EntireConfiguration,
                text, matchCase, false, backward, false);
            var documents = EditorDocumentsManager.AllDocuments.OfType<ModuleDocument>();
            ISearch search = new ComplexSearch(options, documents.Select(d => d.BeginSearch(options, DocumentArea.All)).ToList());
            return Enumerable.Range(0, 4).Select(i => search.FindNext()).TakeWhile(f => f != null)
                .Select(f => ((ModuleDocument)f.Document).Module).ToArray();
        }

        [Fact]
        public void QuickSearchFindsTextAcrossTheConfigurationsModulesBothWays()
        {
            Program.LoadSettings();
            Program.Language = Program.LoadLanguage(null);
            // The documents read their text through the main window's thread. The main window
            // stays subscribed to the configuration's static events, so it is kept, not disposed.
            MainForm mainForm = MainForm.Current == null || MainForm.Current.IsDisposed ? new MainForm() : MainForm.Current;
            mainForm.Handle.ToString();
            var config = ConfigurationDocument.Create("SearchTest", "", "", "", "", "1.0", "Русский");
            ConfigurationDocument.Current = config;
            ConfigurationModule global = config.GetNodes<GlobalModule>().Single();
            ConfigurationModule menu = config.GetNodes<GlobalMenuModule>().Single();
            File.WriteAllText(Path.Combine(config.ModulesFolder, global.Module), "Процедура Старт()\r\n  Needle = 1;\r\nКонецПроцедуры\r\n");
            File.WriteAllText(Path.Combine(config.ModulesFolder, menu.Module), "// needle\r\n// needle\r\n");

            ConfigurationModule[] forward = FindAll("needle", false, false);
            ConfigurationModule[] backward = FindAll("needle", false, true);
            ConfigurationModule[] matchingCase = FindAll("needle", true, false);
            ConfigurationDocument.Current = null;

            Assert.Equal(new[] { global, menu, menu }, forward);
            Assert.Equal(forward.Reverse(), backward);
            Assert.Equal(new[] { menu, menu }, matchingCase);
        }
    }
}
