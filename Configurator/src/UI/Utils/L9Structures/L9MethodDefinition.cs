/*
 * Models one method in a module's source text: the header, the body whose end FindBody locates,
 * and the nested constructions that an L9ConstructionsUpdater builds from the body text. The
 * constructor measures the body first and only then gives the updater text cut to
 * RelativeLocation.Length. TryUpdateConstructions handles an edit locally by measuring the body
 * again and rerunning the updater from the edit offset. It returns false for edits it cannot place
 * inside this method. NestedConstructions reads the updater's latest result under a lock.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Configurator.Configuration;
using Configurator.UI.Utils.ProgramElements;
using L9Analysis;

namespace Configurator.UI.Utils.L9Structures
{
    public class L9MethodDefinition : L9Constructon
    {
        /// <summary>
        /// Guards the rebuild of the inherited nested-construction list so that concurrent readers
        /// do not interleave Clear and AddRange.
        /// </summary>
        private readonly object _syncNestedConstructions = new object();
        private readonly L9ConstructionsUpdater _updater;

        /// <summary>
        /// text begins at the method header, and the first update starts at the end of the header,
        /// so the header itself is not parsed again.
        /// </summary>
        public L9MethodDefinition(L9MethodHeader header, string text, bool intellisencePriority)
            : base(header.GetAbsoluteLocation(), new[] {header})
        {
            Header = header;
            // Must run before the updater is created: it sets RelativeLocation.Length, which both
            // calls below use to cut the text down to the method.
            FindBody(text);

            _updater = new L9ConstructionsUpdater(this,
                                                  text.Substring(0, RelativeLocation.Length), 
                                                  Header.RelativeLocation.EndPosition,
                                                  Header.RelativeLocation.EndPosition,
                                                  Header.RelativeLocation.LastLine);

            // intellisencePriority is passed on as the updater's urgency flag; later edits through
            // TryUpdateConstructions always run urgently.
            UpdateConstructions(text.Substring(0, RelativeLocation.Length), Header.RelativeLocation.EndPosition, intellisencePriority);
        }

        public L9MethodHeader Header { get; private set; }

        public int HeaderLength { get { return Header.RelativeLocation.Length; } }

        public bool Export { get { return Header.Export; } }

        public string Name { get { return Header.Name; } }

        public bool IsProcedure { get { return Header.IsProcedure; } }

        public string FunctionKeyword { get { return Header.FunctionKeyword; } }

        public IEnumerable<string> Parameters { get { return Header.Parameters; } }
        
        public L9Method DefinedMethod { get { return Header.DefinedMethod; } }

        

        /// <summary>
        /// With \b and IgnoreCase, "EndProcedure" matches but "EndProcedureX" does not, since there
        /// is no word boundary inside it.
        /// </summary>
        private static readonly string _functionEndKeyword = 
                    "endprocedure|конецпроцедуры|endfunction|конецфункции";
        
        private static readonly string _endOfFunctionByKeyword =
            string.Format(@"\b(?:{0})\b", _functionEndKeyword);

        private static readonly Regex _endOfFunctionByKeywordRegex =
            new Regex(_endOfFunctionByKeyword, RegexOptions.IgnoreCase | RegexOptions.Compiled);


        /// <summary>
        /// Sets RelativeLocation to cover the header plus the body. If no end marker is found,
        /// relLength keeps the whole remainder, so the method runs to the end of text.
        /// </summary>
        private void FindBody(string text)
        {
            string stringAfterFunctionEnd = text.Substring(Header.GetAbsoluteLocation().Length);
            int relLength = stringAfterFunctionEnd.Length;

            if (Header.Slash) // Function begins with //
            {
                // Slash-style methods nest: sum counts open blocks and starts at 1 for this
                // method. A line starting with a single '/' opens one more block, a line starting
                // with '//' is ignored, and a line starting with '\' closes one. Example: the
                // lines "/If", "\", "\" give sum 2, 1, 0, so the body ends on the third line.
                string[] strings = stringAfterFunctionEnd.Split('\n');
                int sum = 1;
                var currPos = 0;
                for (int i = 0; i < strings.Length; i++)
                {
                    // currPos is the offset just past this line's '\n', so currPos - 1 below is
                    // the end of the closing line without its newline.
                    currPos += strings[i].Length + 1;
                    // Surrounding spaces, tabs and '\r' are dropped so that indented markers and
                    // CRLF line endings are still recognised.
                    string stringEqualSpacesTabs = strings[i].Trim(' ', '\t', '\r');
                    if (stringEqualSpacesTabs.Length > 0)
                    {
                        if (stringEqualSpacesTabs[0] == '/' && (stringEqualSpacesTabs.Length == 1))
                            sum++;
                        else if (stringEqualSpacesTabs[0] == '/' && (stringEqualSpacesTabs[1] != '/'))
                            sum++;
                        else if (stringEqualSpacesTabs[0] == '\\')
                        {
                            sum--;
                            if (sum <= 0)
                            {
                                relLength = currPos - 1;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // Only the first end keyword after the header counts, and the body ends just after
                // it, with the keyword included.
                Match match = _endOfFunctionByKeywordRegex.Match(stringAfterFunctionEnd);
                if (match != null && match.Success)
                {
                    relLength = match.Index + match.Length;
                }
            }

            RelativeLocation = RelativeLocation.ChangeLength(text.Substring(0, HeaderLength + relLength));
        }

        private void UpdateConstructions(string text, int beginUpdatePosition, bool urgently)
        {
            _updater.UpdateConstructions(text, beginUpdatePosition, Header.RelativeLocation.EndPosition, Header.RelativeLocation.LastLine, urgently);
        }

        /// <summary>
        /// Returns true when the edit at beginUpdatePosition could be absorbed by this method
        /// alone. The text taken from moduleText runs from the method's start to
        /// nextFunctionPositionAfterUpdate. If a function header appears in it after this header,
        /// false is returned.
        /// </summary>
        public bool TryUpdateConstructions(string moduleText, int beginUpdatePosition, int updateLength,
                                           bool afterDelete, int nextFunctionPositionAfterUpdate, Regex functionHeaderRegex)
        {
            if (beginUpdatePosition < Header.GetAbsoluteLocation().EndPosition)
                return false; // Constructions before header.

            if (beginUpdatePosition > RelativeLocation.EndPosition)
                return false; // Constructions after method.

            // A deletion reaching past the method's end would join the method to the text that
            // follows, so it is refused.
            if (afterDelete)
            {
                if (beginUpdatePosition + updateLength > RelativeLocation.EndPosition)
                {   // Protection hook: don't permit delete method first line and begin second line of other method...
                    return false;                    
                }
            }

            string str = moduleText.Substring(RelativeLocation.BeginPosition, nextFunctionPositionAfterUpdate - RelativeLocation.BeginPosition);
            if (functionHeaderRegex.Match(str.Substring(HeaderLength)).Success)
                return false; // New function.

            // str starts where the method begins, so the body is measured against the edited text
            // and the update offset becomes relative to the method.
            FindBody(str);
            UpdateConstructions(str.Substring(0, RelativeLocation.Length), beginUpdatePosition - RelativeLocation.BeginPosition, true);
            return true;
        }        
        
        /// <summary>
        /// Rebuilt on each read, with the header first and then the updater's latest constructions.
        /// The loop spins until the updater reports Updated.
        /// </summary>
        public override IEnumerable<IL9Construction> NestedConstructions 
        { 
            get
            {
                lock (_syncNestedConstructions)
                {
                    while (!_updater.Updated);
                    _nestedConstructions.Clear();
                    _nestedConstructions.Add(Header);
                    _nestedConstructions.AddRange(_updater.GetLastUpdatedConstructions());
                }

                return base.NestedConstructions;
            }
        }

        /// <summary>
        /// Builds a signature. Example: keyword "Function", name "Sum" and parameters a and b give
        /// "Function Sum(a, b)"; with no parameters it gives "Function Sum()".
        /// </summary>
        public override string ToString()
        {
            string result = FunctionKeyword + " " + Name + "(";
            bool separate = false;
            foreach (string parameter in Parameters)
            {
                if (separate) result += ", ";
                result += parameter;
                separate = true;
            }
            result += ")";

            return result;
        }
    }
}
