using System.IO;
using System.Linq;
using Compilation;
using Configurator;
using Configurator.UI.Forms;
using Configurator.Utils;
using Xunit;

namespace Tests.Start
{
    public class StartTests
    {
        [Fact]
        public void MissingSettingsFileIsCreatedWithDefaults()
        {
            // File.Delete doesn't throw when the file is already missing. CorruptedFile is static
            // and may have been left set by another test.
            File.Delete(Settings.SettingsFilePath);
            Settings.CorruptedFile = false;

            Program.LoadSettings();

            Assert.True(File.Exists(Settings.SettingsFilePath));
            Assert.False(Settings.CorruptedFile);
            Assert.Equal(Settings.DefaultLanguageFileName, Settings.Current.LanguageFileName);
        }

        [Fact]
        public void CorruptedSettingsFileIsFlaggedAndReplacedByDefaults()
        {
            // Loading once makes sure the settings file exists before it is overwritten with
            // broken XML.
            Program.LoadSettings();
            File.WriteAllText(Settings.SettingsFilePath, "<Settings><broken");

            Program.LoadSettings();

            Assert.True(Settings.CorruptedFile);
            Assert.Equal(Settings.DefaultLanguageFileName, Settings.Current.LanguageFileName);
            // Reset because the flag is static and other tests check it.
            Settings.CorruptedFile = false;
        }

        [Fact]
        public void MissingLanguageFileFallsBackToTheShippedOneCopiedToTheLanguagesFolder()
        {
            Program.LoadSettings();
            // A fresh profile has no languages folder.
            if (Directory.Exists(Settings.LanguagesFolder))
                Directory.Delete(Settings.LanguagesFolder, true);

            Program.Language = Program.LoadLanguage(Path.Combine(Path.GetTempPath(), "missing.lng"));

            Assert.Equal(Settings.DefaultLanguageFilePath, Program.Language.Path);
            // Where the settings window lists the languages.
            Assert.Contains(Settings.DefaultLanguageFileName, Directory.GetFiles(Settings.LanguagesFolder, "*.lng").Select(Path.GetFileName));
            Assert.Equal("Configurator", Program.Language["MainWindowText"]);
            Assert.Equal(Settings.DefaultLanguageFileName, Settings.Current.LanguageFileName);
        }

        [Fact]
        public void InformationWindowListsACompilerError()
        {
            Program.LoadSettings();
            Program.Language = Program.LoadLanguage(null);
            var error = new CompilationError("unexpected end of file", "Catalog1_Form");

            using (var window = new InfoWindowForm())
            {
                window.AddMessage(InfoWindowForm.MessageType.ScriptCompilationFailed, error, error.Message);

                Assert.Equal(1, window.InfoGrid.Rows.Count);
                // The row keeps the error itself in its Tag, and its message goes in the second
                // cell.
                Assert.Same(error, window.InfoGrid.Rows[0].Tag);
                Assert.Equal(error.Message, window.InfoGrid.Rows[0].Cells[1].Value);
            }
        }
    }
}
