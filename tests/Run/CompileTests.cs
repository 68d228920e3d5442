/*
 * Compiles two small modules through CompilerManager into a temporary folder: one that compiles
 * and one with a fault on its third line. The tests check the error list, the binaries written and
 * the per-module recompile flags. Each test gets fresh Modules and Bin folders from the
 * constructor. The flags live in the static CompilerManager.isCompilationRequire, so both modules'
 * entries are removed first. The Run collection keeps these tests from running alongside others
 * that share that state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Compilation;
using Configurator.Utils;
using LanguageUtilities;
using Xunit;

namespace Tests.Run
{
    /// <summary>
    /// The run tests share the program's static state (compile flags, current configuration, settings), so they run alone.
    /// </summary>
    [CollectionDefinition("Run", DisableParallelization = true)]
    public class RunCollection
    {
    }

    /// <summary>
    /// Compiling through Compilation's CompilerManager with the compiler stand-in l9cl.exe that the build puts beside the program.
    /// </summary>
    [Collection("Run")]
    public class CompileTests : IDisposable
    {
        private const string Sound = "var total;\r\nfunction Form_OnOpen(sender)\r\n/\r\n\\\ttotal = 1;\r\n\treturn 0;\r\n";
        private const string Faulty = "var count;\r\ncount = 1;\r\ncount = ;\r\n";

        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// Maps each module file name to the module id that errors report.
        /// </summary>
        private readonly Hashtable _modules = new Hashtable { { "sound.l9", "Forms_Sound" }, { "faulty.l9", "Forms_Faulty" } };
        private readonly BackgroundWorker _worker = new BackgroundWorker { WorkerReportsProgress = true };

        public CompileTests()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "Modules"));
            Directory.CreateDirectory(Path.Combine(_folder, "Bin"));
            File.WriteAllText(Path.Combine(_folder, "Modules", "sound.l9"), Sound);
            File.WriteAllText(Path.Combine(_folder, "Modules", "faulty.l9"), Faulty);
            // Removes any flags left in the shared static table, so the results don't depend on
            // earlier tests.
            CompilerManager.isCompilationRequire.Remove("sound");
            CompilerManager.isCompilationRequire.Remove("faulty");
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private string Bin(string module)
        {
            return Path.Combine(_folder, "Bin", module + CompilationSettings.BinaryExtention);
        }

        /// <summary>
        /// Builds a new manager on each call, with all paths inside the temporary folder. The
        /// compiler comes from beside the program, and messages come from default.lng.
        /// </summary>
        private CompilerManager Manager()
        {
            string programFolder = AppDomain.CurrentDomain.BaseDirectory;
            return new CompilerManager(Path.Combine(programFolder, "l9cl.exe"), Path.Combine(_folder, "Modules"), Path.Combine(_folder, "Bin"),
                Path.Combine(_folder, "globals"), Path.Combine(_folder, "locals"), Path.Combine(_folder, "main.lng"),
                _modules, Settings.ModuleExtension, Language.Load(Path.Combine(programFolder, "default.lng")));
        }

        [Fact]
        public void CompileAllListsTheFaultWithModuleAndLineWritesTheSoundModuleAndNextTimeSkipsIt()
        {
            // With false, only modules flagged or not yet seen are compiled. With true, further
            // down, the sound module is rebuilt even though it is unchanged.
            CompilationErrorList errors = Manager().CompileAll(_worker, false);

            CompilationError error = errors.Single();
            Assert.Equal("Forms_Faulty", error.ModuleId);
            Assert.Equal(3, error.ErrorLine);
            Assert.Equal(1, error.ErrorNum);
            // The message must not carry raw <Id: markers. The module id is reported in its own
            // field.
            Assert.DoesNotContain("<Id:", error.Message);
            Assert.True(File.Exists(Bin("sound")));
            Assert.False(File.Exists(Bin("faulty")));

            // Only modules that failed or changed are compiled again.
            File.Delete(Bin("sound"));
            Assert.Equal("Forms_Faulty", Manager().CompileAll(_worker, false).Single().ModuleId);
            Assert.False(File.Exists(Bin("sound")));

            Assert.Single(Manager().CompileAll(_worker, true));
            Assert.True(File.Exists(Bin("sound")));
        }

        [Fact]
        public void CompileCurrentModuleWritesItsBinaryOrGivesItsFault()
        {
            CompilationError sound = Manager().CompileScript(new KeyValuePair<string, string>("sound.l9", "Forms_Sound"), _worker);
            Assert.True(sound.isEmpty);
            Assert.True(File.Exists(Bin("sound")));
            // A successful compile clears the module's flag and a failed one sets it. The flags
            // are keyed by file name without the extension.
            Assert.Equal(false, CompilerManager.isCompilationRequire["sound"]);

            CompilationError faulty = Manager().CompileScript(new KeyValuePair<string, string>("faulty.l9", "Forms_Faulty"), _worker);
            Assert.False(faulty.isEmpty);
            Assert.Equal(3, faulty.ErrorLine);
            Assert.Equal(true, CompilerManager.isCompilationRequire["faulty"]);
        }
    }
}
