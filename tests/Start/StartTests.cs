/*
 * xUnit tests for the configurator's startup. They cover loading settings when the file is missing
 * or corrupted, falling back to the shipped language file, dropping language bindings whose target
 * is gone, and listing a compiler error in the information window. The tests share static state on
 * Settings and Program: the settings file on disk, the current language and the CorruptedFile
 * flag. So tests reload settings before asserting and reset the flag they change.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Markup;
using Compilation;
using Configurator;
using Configurator.UI.Forms;
using Configurator.UI.Utils;
using Configurator.Utils;
using Xunit;

namespace Tests.Start
{
    public class StartTests
    {
        [Fact]
        public void MissingSettingsFileIsCreatedWithDefaults()
        {
            // Removing the file and clearing the flag means the assertions reflect only this load.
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
            // This load makes sure a valid file exists; it is then overwritten with truncated XML.
            Program.LoadSettings();
            File.WriteAllText(Settings.SettingsFilePath, "<Settings><broken");

            Program.LoadSettings();

            Assert.True(Settings.CorruptedFile);
            Assert.Equal(Settings.DefaultLanguageFileName, Settings.Current.LanguageFileName);
            // The flag is static, so clearing it keeps later tests from seeing it set.
            Settings.CorruptedFile = false;
        }

        [Fact]
        public void MissingLanguageFileFallsBackToTheShippedOneCopiedToTheLanguagesFolder()
        {
            Program.LoadSettings();
            // A fresh profile has no languages folder.
            if (Directory.Exists(Settings.LanguagesFolder))
                Directory.Delete(Settings.LanguagesFolder, true);

            // This path in the temp folder does not exist, which forces the fallback to the
            // default language file.
            Program.Language = Program.LoadLanguage(Path.Combine(Path.GetTempPath(), "missing.lng"));

            Assert.Equal(Settings.DefaultLanguageFilePath, Program.Language.Path);
            // Where the settings window lists the languages.
            Assert.Contains(Settings.DefaultLanguageFileName, Directory.GetFiles(Settings.LanguagesFolder, "*.lng").Select(Path.GetFileName));
            Assert.Equal("Configurator", Program.Language["MainWindowText"]);
            Assert.Equal(Settings.DefaultLanguageFileName, Settings.Current.LanguageFileName);
        }

        /// <summary>
        /// Returns itself for every service type, so ProvideValue receives an IProvideValueTarget
        /// whose target object nothing else references.
        /// </summary>
        private class Target : IServiceProvider, IProvideValueTarget
        {
            public object TargetObject { get; } = new object();
            public object TargetProperty { get { return null; } }
            public object GetService(Type serviceType) { return this; }
        }

        /// <summary>
        /// NoInlining keeps the binding and its target in their own frame, so they are unreachable
        /// once this returns and GC.Collect can reclaim them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BindInAWindowThatIsThenClosed()
        {
            var binding = new LanguageBinding { Key = "btnOk" };
            Assert.Equal(Program.Language["btnOk"], binding.ProvideValue(new Target()));
        }

        [Fact]
        public void ALanguageBindingWhoseWindowIsGoneLetsGoOnTheNextLanguageChange()
        {
            Program.LoadSettings();
            Program.Language = Program.LoadLanguage(null);
            BindInAWindowThatIsThenClosed();
            GC.Collect();
            GC.WaitForPendingFinalizers();

            Program.Language = Program.LoadLanguage(null);

            // Reads the private static LanguageChanged event field by reflection. Null means no
            // handlers, which is treated as an empty list.
            var handlers = (Delegate)typeof(Program).GetField("LanguageChanged", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.DoesNotContain(handlers == null ? new Delegate[0] : handlers.GetInvocationList(), handler => handler.Target is LanguageBinding);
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
                Assert.Same(error, window.InfoGrid.Rows[0].Tag);
                // The message text sits in the second cell of the row.
                Assert.Equal(error.Message, window.InfoGrid.Rows[0].Cells[1].Value);
            }
        }
    }
}
