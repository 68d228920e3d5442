/*
 * Turns one line of compiler output into a user-facing error message tied to a module. The
 * two-argument constructor stores the raw line and module id and then parses it. Parsing pulls the
 * error number, an optional item and the line number out of the text. It looks up localized
 * wording through the shared CompilerManager.language, so that language must be set before any
 * error is built. The other two constructors skip parsing and mark the error as empty; Compiler
 * uses that empty state to mean the script compiled without output.
 */
using System;
using System.Text.RegularExpressions;


namespace Compilation
{
    public class CompilationError
    {
        /// <summary>
        /// The raw compiler output line, kept so that unparsed text can still be shown in Message.
        /// </summary>
        private string      _initMessage;

        private int         _errorNum;
        private int         _errorLine;

        private string      _moduleId;
        


        

        
        private string      _message;

        /// <summary>
        /// True for errors made by the parameterless or one-argument constructor; CompileScriptList
        /// drops empty errors from its result.
        /// </summary>
        private bool        _isEmpty;
        public bool isEmpty
        { 
            get { return _isEmpty;}
        }
        
        

        




        
        
        private string InitMessage
        {
            get { return _initMessage;  }
        }
       

        public int ErrorNum
        {
            get { return  _errorNum;  }
            set { _errorNum = value;  }

        }
        public int ErrorLine
        {
            get { return  _errorLine;  }
        }
        public string ModuleId
        {
            get { return  _moduleId;  }
        }

        
        
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public string ModuleIdName
        {
            get { return ModuleId;  }
        }

        /// <summary>
        /// Resets number and line to -1 and Message to empty, then fills them from the first regex
        /// match if there is one.
        /// </summary>
        private void ParseCompileMessage()
        {
            string message      = InitMessage;
            _errorNum           = -1;
            _errorLine          = -1;
            Message             = string.Empty;

            // Group 1 is the error number, group 2 an optional item followed by one space, group 3
            // the line; for example, "Error 12 foo line:7" gives "12", "foo " and "7".
            string pattern      =  @"\bError (\S+) (\S+ )?line:(\S+)\b";

            MatchCollection mc  = Regex.Matches(message, pattern);
            
            string strLine      = string.Empty;
            if (mc.Count != 0)
            {
                string strErrNum    = mc[0].Groups[1].Value;
                string strForItem   = mc[0].Groups[2].Value;
                       strLine      = mc[0].Groups[3].Value;

                // Convert.ToInt32 throws FormatException if the captured number or line text is
                // not an integer.
                _errorNum           = System.Convert.ToInt32(strErrNum);
                _errorLine          = System.Convert.ToInt32(strLine);
                
                // The description key is built from the raw number text; for example, "12" looks
                // up "CompilationError_12".
                string strCompilerErrorDescription = CompilerManager.language["CompilationError_" + strErrNum];
                string strLine_Str                 = CompilerManager.language["CompilationError_Line"];
                
                if (strForItem == string.Empty)
                {
                    Message = string.Format("{0}:\"{1}\" [{2}: {3}]",
                        ModuleIdName, strCompilerErrorDescription, strLine_Str, ErrorLine);
                }
                else
                {
                    // Drops the trailing space that the regex captured with the item, so "foo "
                    // becomes "foo" before it goes inside the parentheses.
                    strForItem = strForItem.Remove(strForItem.Length - 1);
                    Message = string.Format("{0}:\"{1}({2})\" [{3}: {4}]",
                        ModuleIdName, strCompilerErrorDescription, strForItem, strLine_Str, ErrorLine);
                }
            }
            else
            {
                // With no match, the raw output is shown as-is after the module id, and number and
                // line stay at -1.
                Message = string.Format("{0}:\"{1}\"", ModuleIdName, _initMessage);
            }
        }

        /// <summary>
        /// Leaves Message null, so ToString on this instance returns null.
        /// </summary>
        public CompilationError()
        {
            _isEmpty = true;
        }
        /// <summary>
        /// Keeps the text as Message without parsing it and still counts as empty.
        /// </summary>
        public CompilationError(string errorMessage)
        {
            _isEmpty        = true;
            _initMessage    = errorMessage;
            _message        = errorMessage;
        }
        public CompilationError(string errorMessage, string moduleId)
        {
            _initMessage    = errorMessage;
            _moduleId       = moduleId;


            
            
            ParseCompileMessage();
        }
        

        public override string ToString()
        {
            return Message;
        }
    }
}
