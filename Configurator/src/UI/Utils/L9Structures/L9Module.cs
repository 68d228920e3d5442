/*
 * Keeps an index of one module's text that can be updated after each edit: method definitions and
 * variable declarations found by two regular expressions, each with character range and line
 * numbers, plus further code constructions kept by an updater. Update is the entry point for every
 * edit. It lets the method at the edit try to absorb the change and drops the constructions the
 * edit overlaps. It shifts the positions and lines of the later ones and rescans only the gap left
 * behind for new headers or declarations. Both lists are kept in text order, which the index
 * searches rely on, and Updated is raised at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using L9Analysis;
using Configurator.Configuration.Design;
using Configurator.Properties;
using Configurator.UI.Utils.ProgramElements;

namespace Configurator.UI.Utils.L9Structures
{
    public class L9Module
    {
        /// <summary>
        /// Alternation of the procedure and function keywords taken from resources, so a header may
        /// start with either language's word.
        /// </summary>
        private static readonly string _functionKeyword = string.Format("{0}|{1}|{2}|{3}", Resources.ProcedureEnglishName, Resources.ProcedureRussianName, Resources.FunctionEnglishName, Resources.FunctionRussianName);
        private static readonly string _identifier = @"[A-zА-яЁё_][A-zА-яЁё0-9_]*";
        /// <summary>
        /// This text and the next one begin with a group name and only form a valid pattern once
        /// the format strings below wrap them in parentheses, giving the named groups Export and
        /// Slash.
        /// </summary>
        private static readonly string _exportKeyword = "?<Export>(export|экспорт)";
        private static readonly string _slash = @"?<Slash>(/)";
        private static readonly string _valKeyword = @"val|знач";
        private static readonly string _numericConstant = @"(\+|-)?[0-9]+(.[0-9]+((e|е)(-)?[0-9]+)?)?";
        private static readonly string _stringConstant = @"""[^""\r\n]*""";
        private static readonly string _dateConstant = @"'[^'\r\n]*'";        
        private static readonly string _constant = string.Format("{0}|{1}|{2}|true|истина|false|ложь|undefined|неопределено", _numericConstant, _stringConstant, _dateConstant);
        /// <summary>
        /// One parameter: an optional val keyword, the name captured as FunctionParameter, then an
        /// optional default value made of an optional sign and a constant.
        /// </summary>
        private static readonly string _functionParameter = string.Format(@"(({1})\s+)?(?<FunctionParameter>{0})(\s*=\s*((\+|-)\s*)?({2}))?", _identifier, _valKeyword, _constant);
        /// <summary>
        /// Zero or more comma-separated parameters; each name becomes a separate capture of the
        /// FunctionParameter group, which GetFunctionHeaders reads in order.
        /// </summary>
        private static readonly string _functionParameters = string.Format(@"(({0})(\s*,\s*({0}))*)?", _functionParameter);
        /// <summary>
        /// The lookbehind ties a header to the start of the text or a line, with only spaces or
        /// tabs before the keyword; then come the name, the parenthesised parameters and an
        /// optional export and slash.
        /// </summary>
        private static readonly string _functionHeader = string.Format(@"(?<=(\r|\n|^))(?<MethodHeader>( |\t)*(?<MethodKeyword>{0})\s*(?<MethodName>{1})\s*\(\s*{2}\s*\)(\s*({3}))?(\s*({4}))?)", _functionKeyword, _identifier, _functionParameters, _exportKeyword, _slash);
        private static readonly string _variableKeyword = @"var|перем";
        private static readonly string _variableName = string.Format(@"(?<VariableName>{0})(\s+({1}))?", _identifier, _exportKeyword);
        /// <summary>
        /// A var statement with one or more comma-separated names, each optionally marked export,
        /// ended by a semicolon; the lookbehind needs a non-word character or the text start before
        /// the keyword.
        /// </summary>
        private static readonly string _variableDefinition = string.Format(@"(?<=(\W|^))({0})\s+({1})\s*(,\s*({1})\s*)*;", _variableKeyword, _variableName);
        private static readonly Regex _functionHeaderRegex = new Regex(_functionHeader, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly Regex _variablesRegex = new Regex(_variableDefinition, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private readonly string _name;
        private int _textLength;
        private readonly List<L9MethodDefinition> _functions;        
        private readonly List<L9VariablesDefinition> _variables;
        private readonly L9ConstructionsUpdater _codeConstructionsUpdater = new L9ConstructionsUpdater(null);
        
        /// <summary>
        /// Counts the pieces left by splitting on '\n', so the result is never below 1: an empty
        /// span gives 1 and "a\nb" gives 2. Callers subtract 1 to get a line offset.
        /// </summary>
        private static int GetLinesNumber(string text, int beginning, int length)
        {
            return text.Substring(beginning, length).Split('\n').Length;
        }

        private static List<L9MethodHeader> GetFunctionHeaders(string text, int beginning, int length, int firstLineNumber)
        {
            var headers = new List<L9MethodHeader>();
            for (var current = _functionHeaderRegex.Match(text, beginning, length); current.Success; current = current.NextMatch())
            {
                var isProcedure = string.Compare(current.Result("${MethodKeyword}"), Resources.ProcedureEnglishName, true) == 0 || string.Compare(current.Result("${MethodKeyword}"), Resources.ProcedureRussianName, true) == 0;
                var firstLine = firstLineNumber + GetLinesNumber(text, beginning, current.Index-beginning) - 1;
                var parameters = current.Groups["FunctionParameter"].Captures.Cast<System.Text.RegularExpressions.Capture>().Select(c => c.Value).ToList();
                var export = current.Groups["Export"].Success;
                var slash = current.Groups["Slash"].Success;
                headers.Add(new L9MethodHeader(current.Result("${MethodName}"), isProcedure, 
                                          new CodeConstructionLocation(current.Index, current.Length, firstLine, firstLine + GetLinesNumber(text, current.Index, current.Length) - 1),
                                          current.Result("${MethodKeyword}"), parameters, export, slash));
            }

            return headers;
        }

        private static List<L9VariablesDefinition> GetVariablesMetadata(string text, int beginning, int length, int firstLineNumber)
        {
            var variables = new List<L9VariablesDefinition>();
            for (var current = _variablesRegex.Match(text, beginning, length); current.Success; current = current.NextMatch())
            {
                var firstLine = firstLineNumber + GetLinesNumber(text, beginning, current.Index - beginning) - 1;
                // The last line is counted from the match's own text, so a declaration spread over
                // three lines ends two lines after it starts.
                var lastLine = firstLine + GetLinesNumber(current.Value, 0, current.Value.Length) - 1;
                var parameters = current.Groups["VariableName"].Captures.Cast<System.Text.RegularExpressions.Capture>().Select(c => c.Value).ToList();
                var export = current.Groups["Export"].Success;
                variables.Add(new L9VariablesDefinition(parameters, new CodeConstructionLocation(current.Index, current.Length, firstLine, lastLine), export));
            }

            return variables;
        }

        public L9MethodDefinition FindEventHandler(EventProcedureTemplate handlerTemplate, string elementId)
        {
            // Form handlers may use the English or Russian form prefix with either language's
            // event name, so four names are tried. Other elements use elementId as the prefix. The
            // first match in list order is returned, or null.
            if (elementId == Resources.FormEnglishName || elementId == Resources.FormRussianName)
            {
                return _functions.FirstOrDefault(function => function.Name == Resources.FormEnglishName + "_" + handlerTemplate.RussianName || function.Name == Resources.FormEnglishName + "_" + handlerTemplate.EnglishName ||
                                                            function.Name == Resources.FormRussianName + "_" + handlerTemplate.RussianName || function.Name == Resources.FormRussianName + "_" + handlerTemplate.EnglishName);
            }

            return _functions.FirstOrDefault(function => function.Name == elementId + "_" + handlerTemplate.RussianName || function.Name == elementId + "_" + handlerTemplate.EnglishName);
        }

        /// <summary>
        /// Each new method's text runs from its header to the next new header; the last one runs up
        /// to the start of the existing method at index, or to the end of the text. Anything
        /// between two headers therefore belongs to the earlier method.
        /// </summary>
        private IEnumerable<L9MethodDefinition> GetFunctionsToInsert(IList<L9MethodHeader> headers, string text, int index, bool intellisencePriority)
        {
            //знание конечной границы методов
            var end = index < _functions.Count ? _functions[index].RelativeLocation.BeginPosition : text.Length;
            var functions = new List<L9MethodDefinition>();
            for (int i = 0; i < headers.Count; i++)
            {
                int start = headers[i].RelativeLocation.BeginPosition;
                int nextEnd = i < headers.Count - 1 ? headers[i + 1].RelativeLocation.BeginPosition : end;
                string methodText = text.Substring(start, nextEnd - start);
                functions.Add(new L9MethodDefinition(headers[i], methodText, intellisencePriority));
            }

            return functions;
        }

        /// <summary>
        /// Returns true when the name is one of the method's parameters, false when it is declared
        /// among the module's variables, and true otherwise.
        /// </summary>
        public bool findLocalVariable(string text, string variable, IEnumerable<string> funcParameters)
        {
            if (funcParameters.Contains(variable))
            {
                return true;
            }
            foreach (var definition in _variables)
            {
                foreach (var name in definition.Names)
                {
                    if (name == variable)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Rescans only the gap between the method before index and the method at index, numbering
        /// lines from the previous method's last line. The headers found go in at index, so the
        /// list stays in text order.
        /// </summary>
        private void InsertNewFunctions(string text, int index, bool urgently)
        {
            //знание начальной границы методов
            var start = index == 0 ? 0 : _functions[index - 1].RelativeLocation.EndPosition;
            //знание конечной границы методов
            var end = index < _functions.Count ? _functions[index].RelativeLocation.BeginPosition : text.Length;

            var startLine = index == 0 ? 0 : _functions[index-1].RelativeLocation.LastLine;

            var headers = GetFunctionHeaders(text, start, end - start, startLine);

            var functionsToInsert = GetFunctionsToInsert(headers, text, index, urgently).ToList();

            _functions.InsertRange(index, functionsToInsert);
        }

        /// <summary>
        /// The gap is capped at the first method's start when no later declaration exists, so var
        /// statements inside methods are never taken as module variables.
        /// </summary>
        private void InsertNewVariables(string text, int index)
        {
            //знание начальной границы методов
            var start = index == 0 ? 0 : _variables[index - 1].RelativeLocation.EndPosition;
            //знание конечной границы методов
            var end = index < _variables.Count 
                ? _variables[index].RelativeLocation.BeginPosition 
                : _functions.Count > 0 ? _functions[0].RelativeLocation.BeginPosition : text.Length;

            var startLine = index == 0 ? 0 : _variables[index - 1].RelativeLocation.LastLine;

            var variables = GetVariablesMetadata(text, start, end - start, startLine);            

            _variables.InsertRange(index, variables);
        }

        /// <summary>
        /// Finds the first construction ending at or after the edit; if there is none, it returns
        /// Count so new items are appended. On delete it removes every construction from there that
        /// begins within position..position+length. On insert it removes that one construction only
        /// if the insertion point is at or after its start. The remaining later constructions are
        /// moved by the edit, and the index where rescanned items belong is returned.
        /// </summary>
        private int PrepareToInsertNewConstructions<TConstruction>(string updatedText, int position, int length, 
                                                                    bool afterDelete, List<TConstruction> currentConstructions) where TConstruction : L9Constructon
        {
            var index = currentConstructions.FindIndex(f => f.RelativeLocation.EndPosition >= position);
            if (index < 0)
            {
                return currentConstructions.Count;
            }
            if (afterDelete)
            {
                // Example: deleting 20 characters at 50 drops, from index onward, every
                // construction that begins at or before 70.
                while (currentConstructions.Count > index && currentConstructions[index].RelativeLocation.BeginPosition <= position + length)
                {
                    currentConstructions.RemoveAt(index);
                }
            }
            else
            {
                if (currentConstructions[index].RelativeLocation.BeginPosition <= position)
                {
                    currentConstructions.RemoveAt(index);
                }
            }
            // Nothing is left after the removed items, so there is nothing to shift.
            if (index == currentConstructions.Count)
            {
                return index;
            }

            var lengthDifference = afterDelete ? (-length) : length;

            int lineNumbersDifference;
            if (afterDelete)
            {
                var deleteStart = index > 0 ? currentConstructions[index - 1].RelativeLocation.EndPosition : 0;
                var deleteStartLine = index > 0 ? currentConstructions[index - 1].RelativeLocation.LastLine : 0;

                var lastLine = GetLinesNumber(updatedText, deleteStart, currentConstructions[index].RelativeLocation.BeginPosition + lengthDifference - deleteStart);
                var firstLine = currentConstructions[index].RelativeLocation.FirstLine - deleteStartLine + 1;
                lineNumbersDifference = lastLine - firstLine;
            }
            else
            {
                //new line symbol should not be added if position is in the end of the construction
                lineNumbersDifference = GetLinesNumber(updatedText, position, length) - 1;
            }
            for (var i = index; i < currentConstructions.Count; i++)
            {
                currentConstructions[i].RelativeLocation = currentConstructions[i].RelativeLocation.Moove(lengthDifference, lineNumbersDifference);
            }

            return index;
        }

        public L9Module(string name)
        {
            _functions = new List<L9MethodDefinition>();
            _variables = new List<L9VariablesDefinition>();
            _textLength = 0;
            _name = name;
        }

        public string Name
        { 
            get { return _name; }
        }

        public int TextLength
        {
            get { return _textLength; }
        }

        public IEnumerable<L9MethodDefinition> Functions
        {
            get { return _functions.AsEnumerable(); }
        }

        public IEnumerable<L9VariablesDefinition> VariableDefinitions
        {
            get { return _variables.AsReadOnly(); }
        }

        public IEnumerable<IL9Construction> CodeConstructions
        {
            get { return _codeConstructionsUpdater.GetLastUpdatedConstructions(); }
        }

        private CodeConstructionLocation GetVariablesLocation()
        {
            // All declarations merged into one span; with none, an empty span at the very start.
            return _variables.Count > 0 ? CodeConstructionLocation.Union(_variables.Select(v => v.RelativeLocation).ToList()) 
                                        : new CodeConstructionLocation(0, 0, 0, 0);
        }

        public CodeConstructionLocation GetFunctionsLocation()
        {
            if (_functions.Count > 0)
            {
                return CodeConstructionLocation.Union(_functions.Select(f => f.RelativeLocation).ToList());
            }

            // With no methods, an empty span placed right after the last variable declaration
            // marks where methods would begin.
            var lastVariable = GetVariablesLocation();
            return new CodeConstructionLocation(lastVariable.EndPosition, 0, lastVariable.LastLine, lastVariable.LastLine);
        }

        public event EventHandler Updated;

        public void Update(string updatedText, int position, int length, bool afterDelete, bool urgently)
        {
            _textLength = updatedText.Length;

            L9MethodDefinition updated = null;
            // The method that contains the edit or comes after it, judged by old positions.
            var functionIndex = _functions.FindIndex(f => f.RelativeLocation.EndPosition >= position);

            if (functionIndex >= 0)
            {
                int functionEndPosition;
                // The last method may reach the end of the new text. Any other method ends where
                // the next one starts, and that start is still an old position, so it is moved by
                // the edit length.
                if (functionIndex == _functions.Count - 1)
                {
                    functionEndPosition = updatedText.Length;
                }
                else
                {
                    functionEndPosition = _functions[functionIndex + 1].RelativeLocation.BeginPosition;
                    if (afterDelete)
                    {
                        functionEndPosition -= length;
                    }
                    else
                    {
                        functionEndPosition += length;
                    }
                }
                // If the method can absorb the edit itself, it is kept and put back at the index
                // returned below instead of rescanning that gap for headers.
                if (_functions[functionIndex].TryUpdateConstructions(updatedText, position, length, afterDelete, functionEndPosition, _functionHeaderRegex))
                {
                    updated = _functions[functionIndex];
                }
            }

            var index = PrepareToInsertNewConstructions(updatedText, position, length, afterDelete, _functions);
            if (updated != null)
            {
                _functions.Insert(index, updated);
            }
            else if (index >= 0)
            {
                InsertNewFunctions(updatedText, index, urgently);
            }
            // Variable declarations are looked for only before the first method, so they are
            // rescanned only when there are no methods or the edit starts before the first one.
            if (_functions.Count == 0 || position < _functions[0].RelativeLocation.BeginPosition)
            {
                index = PrepareToInsertNewConstructions(updatedText, position, length, afterDelete, _variables);
                if (index >= 0)
                {
                    InsertNewVariables(updatedText, index);
                }
            }

            // The last method, or the last variable declaration when there are no methods, marks
            // where the updater's trailing code starts.
            var lastCodeConstruction = (IL9Construction)_functions.LastOrDefault() ?? _variables.LastOrDefault();
            var firstCodeConstruction = CodeConstructions.FirstOrDefault();
            int lastPosition = lastCodeConstruction == null ? 0 : lastCodeConstruction.RelativeLocation.EndPosition;
            int lastLine = lastCodeConstruction == null ? 0 : lastCodeConstruction.RelativeLocation.LastLine;
            // The updater runs when the edit reaches past that point, or when its first
            // construction starts at or before the last method or declaration ends.
            if (position + length > lastPosition ||
                (lastCodeConstruction != null && firstCodeConstruction != null && lastCodeConstruction.RelativeLocation.EndPosition >= firstCodeConstruction.RelativeLocation.BeginPosition))
            {
                _codeConstructionsUpdater.UpdateConstructions(updatedText, position, lastPosition, lastLine, urgently);
            }            

            OnUpdated();
        }

        private void OnUpdated()
        {
            if (Updated != null)
            {
                Updated(this, EventArgs.Empty);
            }
        }
    }
}
