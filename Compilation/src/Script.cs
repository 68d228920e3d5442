/*
 * Describes one script to compile: its id plus source and binary paths. The paths are quoted again
 * on every read. ModuleName turns the id into a name of letters, digits and underscores for the
 * compiler's m switch.
 */
using System;

namespace Compilation
{
    internal class Script
    {
        string _id;
        string _sourceFileName;
        string _binFileName;

        public string Id
        {
            get { return _id; }
        }
        public string SourceFileName
        {
            get
            {
                // Quoted on every read; Compiler trims the quotes again where it needs a plain
                // file name.
                return Common.CommandLine.Enquote(_sourceFileName);
            }
        }

        public string BinFileName
        {
            get
            {
                return Common.CommandLine.Enquote(_binFileName);
            }
        }

        
        public string ModuleName
        {
            get
            {
                string moduleName = _id;

                // Throws rather than producing an empty module name.
                if (String.IsNullOrEmpty(moduleName))
                {
                    throw new Exception("Идентификатор не определен");
                }

                // A leading digit gets an "a" prefix; for example, "1my-mod.x" becomes
                // "a1my-mod.x".
                if (char.IsDigit(moduleName[0]))
                {
                    moduleName = moduleName.Insert(0, "a");
                }

                for (int i = 0; i < moduleName.Length; i++)
                {
                    if (!char.IsLetterOrDigit(moduleName[i]))
                    {
                        // Replace changes every copy of that character at once and keeps the
                        // length, so the index stays valid; "a1my-mod.x" ends up as "a1my_mod_x".
                        moduleName = moduleName.Replace(moduleName[i], '_');
                    }
                }
                return moduleName;
            }
        }

        
        public Script(string id, string sourceFileName, string binFileName)
        {
            _id             = id;
            _sourceFileName = sourceFileName;
            _binFileName    = binFileName;
        }
    }
}
