/*
 * Holds the compiler options for one run and renders them as command-line switches. ToString puts
 * the switches in a fixed order: g, d, m, u, l. A switch is left out whenever its value is null or
 * empty. Single values pass through CommandLine.Enquote; list items are added as they are.
 */
using System;
using Common;



namespace Compilation
{
    internal class ParamsCompilation
    {
        
        private string _globalPath;
        private string _localPath;
        private string _dictionaryPath;
        private string _moduleName;
        /// <summary>
        /// Extra items for the "u" switch; Compiler uses the four-argument constructor, so this
        /// stays null and "u" is left out.
        /// </summary>
        private string[] _vars;

        public string GlobalPath
        {
            get { return _globalPath; }
            set { _globalPath = value; }
        }

        public string LocalPath
        {
            get { return _localPath; }
            set { _localPath = value; }
        }
        public string DictionaryPath
        {
            get { return _dictionaryPath; }
            set { _dictionaryPath = value; }
        }
        public string ModuleName
        {
            get { return _moduleName; }
            set { _moduleName = value; }
        }
        public string[] Vars
        {
            get { return _vars; }
            set { _vars = value; }
        }
        
        private void InitConstructor(string globalPath, string localPath, string dictionaryPath)
        {
            this._globalPath     = globalPath;
            this._localPath      = localPath;
            this._dictionaryPath = dictionaryPath;
        }

        
        public ParamsCompilation()
        { }
        public ParamsCompilation(string globalPath, string localPath, string dictionaryPath)
        {
            InitConstructor(globalPath, localPath, dictionaryPath);
        }
        public ParamsCompilation(string globalPath, string localPath, string dictionaryPath, string moduleName)
        {
            InitConstructor(globalPath, localPath, dictionaryPath);
            this._moduleName = moduleName;
        }
        public ParamsCompilation(string globalPath, string localPath, string dictionaryPath, 
            string moduleName, string[] vars)
        {
            InitConstructor(globalPath, localPath, dictionaryPath);
            this._moduleName = moduleName;
            this._vars = vars;
        }

        /// <summary>
        /// Returns " key value" with the value enquoted, or an empty string for null or empty, so
        /// absent options add nothing.
        /// </summary>
        private string getParamStr(string key, string param)
        {
            if (!String.IsNullOrEmpty(param))
            {
                param = Common.CommandLine.Enquote(param);
                return string.Format(" {0} {1}", key, param);
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Produces a leading space and the key followed by the items, each preceded by a space.
        /// </summary>
        private string getParamStr(string key, string[] param)
        {
            if ((param == null) || (param.Length == 0))
            {
                return string.Empty;
            }
            string result = string.Empty;
            // Items are added without quoting; for example, key "u" with {"x","y"} gives " u x y".
            result = " " + key;
            for (int i = 0; i < param.Length; i++)
            {
                result += " " + param[i];
            }
            return result;
        }
        /// <summary>
        /// For example, with only global path and module name set, the result is " g " plus the
        /// enquoted path, then " m " plus the enquoted name.
        /// </summary>
        public override string ToString()
        {
            return  getParamStr("g", this.GlobalPath)   + 
                    getParamStr("d", this.DictionaryPath)   +
                    getParamStr("m", this.ModuleName)   +
                    getParamStr("u", this.Vars)         +
                    getParamStr("l", this.LocalPath);
        }
    }
}
