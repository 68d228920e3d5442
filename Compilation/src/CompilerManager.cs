/*
 * Drives a build: it optionally cleans the output, makes sure every listed script file exists,
 * selects the modules that need compiling and hands them to a Compiler. The file-name-to-id map
 * passed to the constructor decides which scripts exist. The static isCompilationRequire table,
 * keyed by lowercased module name, records whether each module needs compiling. Compiler and
 * CreateEmptyFileIfItNotExist also write that table, and GenerateScriptsInfo reads it to choose
 * what to build. The constructor also sets the static language that CompilationError reads, so
 * every instance changes it for all.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Common;
using System.IO;
using System.Collections;
using System.ComponentModel;

namespace Compilation
{
    public class CompilerManager
    {
        // Входные параметры
        private string     _compilerFileName;
        private string     _inputDir;
        private string     _outputDir;
        private string     _globalFileName;
        private string     _localFileName;
        private string     _currentDictFileName;
        private string     _moduleExtention;
        /// <summary>
        /// Static, so the last CompilerManager constructed decides the language for all error
        /// messages.
        /// </summary>
        static LanguageUtilities.Language _language;

        /// <summary>
        /// Maps script file name (key) to script id (value); this drives both file creation and
        /// script selection.
        /// </summary>
        private Hashtable _fileName_IdScript;


        private string CompilerFileName
        {
            get { return _compilerFileName;  }
        }
        private string InputDir
        {
            get { return _inputDir;  }
        }
        private string OutputDir
        {
            get { return _outputDir;  }
        }
        private string GlobalFileName
        {
            get { return _globalFileName;  }
        }
        private string LocalFileName
        {
            get { return _localFileName;  }
        }
        private string CurrentDictFileName
        {
            get { return _currentDictFileName;  }
        }
        private string ModuleExtention
        {
            get { return _moduleExtention; }
        }
        internal static LanguageUtilities.Language language
        {
            get { return _language; }
        }

        /// <summary>
        /// Maps a lowercased module name to a boxed bool, where true means the module must be
        /// compiled; a missing key is treated as true by GenerateScriptsInfo.
        /// </summary>
        public static Hashtable isCompilationRequire = new Hashtable(); 



        public CompilerManager(string compilerFileName, string inputDir, string outputDir, 
                               string globalFileName, string localFileName, string currentDictFileName,
                               Hashtable fileName_IdScript, string moduleExtention,
                               LanguageUtilities.Language language)
        {
            _compilerFileName   = compilerFileName;
            _inputDir           = inputDir;
            _outputDir          = outputDir;
            _globalFileName     = globalFileName;
            _localFileName      = localFileName;
            _currentDictFileName = currentDictFileName;
            _fileName_IdScript  = fileName_IdScript;
            _moduleExtention    = moduleExtention; 
            _language           = language;
        }


        /// <summary>
        /// Если файла не существует, создает его
        /// </summary>
        /// <param name="filePath"></param>
        public static void CreateEmptyFileIfItNotExist(string filePath)
        {
            if (!File.Exists(filePath))
            {
                // FileMode.CreateNew throws if the file appeared after the existence check.
                FileStream file = new FileStream(filePath, FileMode.CreateNew);
                new StreamWriter(file, Encoding.Unicode).Close();
                file.Close();
                // A newly created source file is always marked for compilation.
                CompilerManager.isCompilationRequire[Path.GetFileNameWithoutExtension(filePath).ToLower()] = true;
            }
        }
        /// <summary>
        /// Если какого-то скрипта не существует, создает его
        /// <see cref="CreateEmptyFileIfItNotExist(string)"/>.
        /// </summary>
        private void GuaranteeScriptsExist()
        {
            DirectoryInfo AllPathscript             = new DirectoryInfo(InputDir);
            // Only files with the module extension in the top folder are listed; subfolders are
            // not searched.
            FileInfo[]    AllSrcFilepaths           = AllPathscript.GetFiles("*" + ModuleExtention);

            IDictionaryEnumerator enumerator        = _fileName_IdScript.GetEnumerator();
            while (enumerator.MoveNext())
            {
                bool   fileExists                   = false;
                string scriptFileName               = enumerator.Key as string;
                // Only scripts missing from the input folder get a file created.
                foreach (FileInfo AllPathScriptFile in AllSrcFilepaths)
	            {
                    // Exact, case-sensitive string comparison; on no match,
                    // CreateEmptyFileIfItNotExist still checks the disk before creating anything.
                    if (scriptFileName == AllPathScriptFile.Name)
	                {
                        fileExists                  = true;
	                    break;
	                }
	            }

                if (!fileExists)
                {
                    CreateEmptyFileIfItNotExist(Path.Combine(InputDir, scriptFileName));
                }
            }
        }
        /// <summary>
        /// Возвращает имя бинарного файла (в выходном каталоге).
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <returns></returns>
        private string GetBinFileName(string sourceFile, string OutputDir)
        {
            // For example, "Input\a.l9" with output folder "Out" becomes "Out\a.bin".
            string fileNameWithoutExtension   = Path.GetFileNameWithoutExtension(sourceFile);
            string fileNameWithExtension      = fileNameWithoutExtension + CompilationSettings.BinaryExtention;
                   
            return Path.Combine(OutputDir, fileNameWithExtension);
        }
        private  Script GetScript(string scriptId, string scriptFileName)
        {
            string sourceFile           = Path.Combine(InputDir,  scriptFileName);
            string binFileName          = GetBinFileName(sourceFile, OutputDir);
            return new Script(scriptId, sourceFile, binFileName);
        }
        /// <summary>
        /// Генерирует частичную информацию о скриптах, которые нужно скомпилировать.
        /// </summary>
        /// <returns></returns>
        private Scripts GenerateScriptsInfo()
        {
            Scripts scripts                 = new Scripts();

            
            IDictionaryEnumerator enumerator = _fileName_IdScript.GetEnumerator();
            while (enumerator.MoveNext())
            {
                string fileName = enumerator.Key as string;
                string id       = enumerator.Value as string;


                string moduleKey = Path.GetFileNameWithoutExtension(fileName).ToLower();
                // Modules seen for the first time default to needing compilation.
                if (isCompilationRequire[moduleKey] == null)
                {
                    isCompilationRequire[moduleKey] = true;
                }

                
                
                
                
                // Only flagged modules are scheduled; for example, with {a: false} and scripts a
                // and b, only b is compiled.
                if ((bool)isCompilationRequire[moduleKey])
                {
                    Script script = GetScript(id, fileName);
                    scripts.Add(script);
                }
            }
            
            return scripts;
        }
        /// <summary>
        /// Удаляет все файлы из выходного каталога.
        /// </summary>
        private void DeleteAllBinaryFiles()
        {
            // Deletes every file in the output folder whatever its extension; subfolders are left
            // alone.
            foreach (string fileFullName in Directory.GetFiles(OutputDir))
            {
                File.Delete(fileFullName);
            }
        }
        /// <summary>
        /// Все модули взводят флаг isCompilationRequire.
        /// </summary>
        private void SetAllModulesIsRequireCompilation()
        {
            List<string> keyToBeChanged = new List<string>();
            
            
            

            // Keys are copied first because changing a Hashtable while enumerating it makes the
            // enumerator throw.
            IDictionaryEnumerator enumerator = isCompilationRequire.GetEnumerator();
            while (enumerator.MoveNext())
            {
                keyToBeChanged.Add((string)enumerator.Key);
            }
            foreach (string key in keyToBeChanged)
            {
                isCompilationRequire[key.ToLower()] = true;
            }
            
        }
        /// <summary>
        /// Deleting the binaries and flagging all modules go together, so that no module is left
        /// marked up to date without its output.
        /// </summary>
        private void CleanSolution()
        {
            DeleteAllBinaryFiles();
            SetAllModulesIsRequireCompilation();
        }


        /// <summary>
        /// A new Compiler is made for each build or single compile, so a missing compiler
        /// executable shows up as FileNotFoundException at that point.
        /// </summary>
        private Compiler GetCompiler()
        {
            return new Compiler(CompilerFileName, GlobalFileName, LocalFileName, CurrentDictFileName);
        }
        /// <summary>
        /// Returns an empty list both on cancellation and when every script compiles cleanly; the
        /// two cases cannot be told apart from the result.
        /// </summary>
        public CompilationErrorList CompileAll(BackgroundWorker compileWorker, bool isRebuild)
        {
            if (compileWorker.CancellationPending)
            {
                return new CompilationErrorList(); // empty CompilationErrorList
            }
            // A rebuild cleans before GuaranteeScriptsExist and GenerateScriptsInfo, so every
            // module is selected afterwards.
            if (isRebuild == true)
            {
                CleanSolution();
            }



            
            
            if (compileWorker.CancellationPending)
            {
                return new CompilationErrorList(); // empty CompilationErrorList
            }
            GuaranteeScriptsExist();
            if (compileWorker.CancellationPending)
            {
                return new CompilationErrorList(); // empty CompilationErrorList
            }
            Scripts scripts                             = GenerateScriptsInfo();
            if (compileWorker.CancellationPending)
            {
                return new CompilationErrorList(); // empty CompilationErrorList
            }
            Compiler compiler                           = GetCompiler();

            return compiler.CompileScriptList(scripts, compileWorker);
        }

        /// <summary>
        /// Уведомляет форму, что компиляция проходит успешно и 
        /// указывает процент выполнения компиляции.
        /// </summary>
        /// <param name="compileWorker"></param>
        /// <param name="percent"></param>
        public static void ReportProgress(BackgroundWorker compileWorker, int percent)
        {
            if (compileWorker != null)
            {
                // Values are clamped to 0..100; for example, 150 is sent as 100, and a null worker
                // gets nothing.
                if (percent < 0)
                {
                    percent = 0;
                }
                if (percent > 100)
                {
                    percent = 100;
                }

                compileWorker.ReportProgress(percent);
            }
        }
        /// <summary>
        /// Compiles one script whatever its flag says; the pair's key is the file name and its
        /// value the script id.
        /// </summary>
        public CompilationError CompileScript(KeyValuePair<string, string> name_id, BackgroundWorker compileWorker)
        {
            if (compileWorker.CancellationPending)
            {
                // Returns null on cancellation, unlike a clean compile, which returns an empty
                // CompilationError.
                return null;
            }

            string fileName                             = name_id.Key;
            string id                                   = name_id.Value;
            
            Script script                               = GetScript(id, fileName);
            if (compileWorker.CancellationPending)
            {
                return null;
            }

            // Progress for a single compile goes 45 here, then 60 and 80 inside
            // Compiler.CompileScript.
            ReportProgress(compileWorker, 45);
            Compiler compiler                           = GetCompiler();
            
            return compiler.CompileScript(script, compileWorker);
        }
    }
}
