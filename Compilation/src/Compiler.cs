/*
 * Runs an external compiler process for each script and turns its output into CompilationError
 * objects. The constructor quotes all paths and checks that the compiler executable exists.
 * CompileScript builds the argument line from Script and ParamsCompilation, starts the process,
 * reads only the first line of its standard output, and records in the shared
 * CompilerManager.isCompilationRequire table whether that module still needs compiling.
 * CompileScriptList calls CompileScript for each script in turn, checks for cancellation between
 * scripts and reports overall progress.
 */
using System;
using System.Diagnostics;
using System.IO;
using Common;
using System.ComponentModel;



namespace Compilation
{
    internal class Compiler
    {
       
        private string  _compilerFileName;
        private string  _inputDir;
        private string  _outputDir;
        private string  _globalName_FileName;
        private string  _localName_FileName;
        private string  _currentDictFileName;



        
        private string CompilerFileName 
        {
            get { return _compilerFileName;  }
        }
        private string InputDir
        {
            get { return _inputDir; }
        }
        private string OutputDir
        {
            get { return _outputDir; }
        }
        private string GlobalName_FileName
        {
            get { return _globalName_FileName; }
        }
        private string LocalName_FileName
        {
            get { return _localName_FileName; }
        }
        private string CurrentDictFileName
        {
            get { return _currentDictFileName; }
        }

        public Compiler(string compilerFileName, string globalName_FileName, string localName_FileName, 
            string currentDictFileName)
        {

            // Paths are stored already quoted because they are pasted straight into the argument
            // string; the existence check below uses the unquoted original.
            _compilerFileName       = Common.CommandLine.Enquote(compilerFileName);
            _globalName_FileName    = Common.CommandLine.Enquote(globalName_FileName);
            _localName_FileName     = Common.CommandLine.Enquote(localName_FileName);
            _currentDictFileName    = Common.CommandLine.Enquote(currentDictFileName);


            if (!File.Exists(compilerFileName))
            {
                throw new FileNotFoundException(
                    string.Format("{0}:\"{1}\"", "Не найден файл компилятора", _compilerFileName)
                    );
            }
        }
        
        /// <summary>
        /// ParamsCompilation.ToString starts with its own space, so source, binary and options are
        /// separated even when no option is present.
        /// </summary>
        private string GetParamString(string sourceFile, string binFile, ParamsCompilation paramsCL)
        {
            return string.Format("{0} {1} {2}", sourceFile, binFile, paramsCL.ToString());
        }
        private string GetByteCodeFileName(string OutputDirectory, string L9File)
        {
            return Path.Combine(OutputDirectory, Path.GetFileNameWithoutExtension(L9File) + ".bin");
        }
        private void ReportProgress(BackgroundWorker compileWorker, int percent)
        {
            CompilerManager.ReportProgress(compileWorker, percent);
        }

        public  CompilationError CompileScript(Script script, BackgroundWorker compileWorker)
        {
            Process compilerProcess                  = new Process();
            string localPathForThisModule            = LocalName_FileName;


            // Only the file name part, lowercased, is used to single out "main.l9" and to build
            // the table key below.
            string filename                         = Path.GetFileName(CommandLine.TrimQuotes(script.SourceFileName)).ToLower();
            if (filename == "main.l9")
            {
                // A null local path makes ParamsCompilation leave out the "l" option altogether
                // for this module.
                localPathForThisModule = null;
            }
            ParamsCompilation paramsCompilation = new ParamsCompilation(GlobalName_FileName, 
                                                            localPathForThisModule, CurrentDictFileName, script.ModuleName);
            string paramString              = GetParamString(script.SourceFileName, script.BinFileName, paramsCompilation);


            // The file name goes over unquoted; only the arguments form a command line.
            ProcessStartInfo startInfo  = new ProcessStartInfo(CommandLine.TrimQuotes(CompilerFileName), paramString);
            // UseShellExecute must be false for RedirectStandardOutput to be allowed.
            startInfo.UseShellExecute        = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.CreateNoWindow         = true;


            
            compilerProcess.StartInfo   = startInfo;
            ReportProgress(compileWorker, 60);
            compilerProcess.Start();
            ReportProgress(compileWorker, 80);

            
            
            
            
            
            // ReadLine blocks until the compiler writes a line or closes its output; only that
            // first line is examined, and null means no output at all.
            string strCompilerOutput    = compilerProcess.StandardOutput.ReadLine();
            compilerProcess.Close();
            

            
            // The table is static and shared with CompilerManager, so writes are made under a lock
            // on the table itself.
            lock (CompilerManager.isCompilationRequire)
            {
                // The key is the lowercased name without extension, the same form
                // GenerateScriptsInfo and CreateEmptyFileIfItNotExist use.
                string fileName     = Path.GetFileNameWithoutExtension(filename).ToLower();            
                if (strCompilerOutput == null)
                {
                    // No output counts as success: the module is marked as up to date and an empty
                    // error is returned.
                    CompilerManager.isCompilationRequire[fileName] = false;
                    return new CompilationError();
                }
                else
                {
                    // Any output is treated as an error: the module stays marked for recompilation
                    // and the line is parsed against the script id.
                    CompilerManager.isCompilationRequire[fileName] = true;
                    return new CompilationError(strCompilerOutput, script.Id);
                }
            }
        }

        public CompilationErrorList CompileScriptList(Scripts scripts, BackgroundWorker compileWorker)
        {
            CompilationErrorList compilationErrorList = new CompilationErrorList();

            
            
            // When the list is empty the loop does not run and an empty error list is returned.
            for (int i = 0; i < scripts.Count; i++)
            {
                // On cancellation the errors gathered so far are returned and the remaining
                // scripts are skipped.
                if (compileWorker.CancellationPending)
                {
                    return compilationErrorList;
                }

                #region Перекомпиляция Всего решения

                // A null worker makes the per-script 60/80 progress reports do nothing, so only
                // the overall percentage below reaches the worker.
                CompilationError currentCompilationInfo = CompileScript(scripts[i], null);

                
                
                
                
                
                // The percentage counts finished scripts; for example, with 3 scripts it reports
                // 33, 66, then 100.
                int progress                       = (int)((100.0 * (i + 1))/scripts.Count);
                ReportProgress(compileWorker, progress);
                    

                if (!currentCompilationInfo.isEmpty)
                {
                    
                    compilationErrorList.Add(currentCompilationInfo);
                }
            

                #endregion
            }

            return compilationErrorList;
            
        }
    }
}
