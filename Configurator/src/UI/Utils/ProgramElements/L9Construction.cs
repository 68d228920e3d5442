/*
 * Holds a code template in English and Russian, each with an alternative body. On construction,
 * ExtractSelectionPos decodes each body: it turns \n, \t and \\ escapes into characters, removes
 * the first '[' and the first ']', and records the span between them as a Selection.
 */
using System.Text;
using Configurator.Utils;

namespace Configurator.UI.Utils.ProgramElements
{
    internal class L9Construction : NamedElement
    {
        private string _englishBody, _englishBodyAlt, _russianBody, _russianBodyAlt;

        private Selection _englishBodySel, _englishBodyAltSel, _russianBodySel, _russianBodyAltSel;

        public string EnglishBody { get { return _englishBody; } }

        public string EnglishBodyAlt { get { return _englishBodyAlt; } }

        public string RussianBody { get { return _russianBody; } }

        public string RussianBodyAlt { get { return _russianBodyAlt; } }

        public Selection EnglishBodySelection { get { return _englishBodySel; } }

        public Selection EnglishBodyAltSelection { get { return _englishBodyAltSel; } }

        public Selection RussianBodySelection { get { return _russianBodySel; } }

        public Selection RussianBodyAltSelection { get { return _russianBodyAltSel; } }

        public L9Construction(string englishName, string russianName, string englishBody, string englishBodyAlt,
                              string russianBody, string russianBodyAlt, string descriptionKey = null)
            : base(ProgramElementPurpose.Construction, englishName, russianName, descriptionKey)
        {
            _englishBody = englishBody;
            _englishBodySel = ExtractSelectionPos(ref _englishBody);

            _englishBodyAlt = englishBodyAlt;
            _englishBodyAltSel = ExtractSelectionPos(ref _englishBodyAlt);

            _russianBody = russianBody;
            _russianBodySel = ExtractSelectionPos(ref _russianBody);

            _russianBodyAlt = russianBodyAlt;
            _russianBodyAltSel = ExtractSelectionPos(ref _russianBodyAlt);
        }

        /// <summary>
        /// Escapes are decoded before the brackets are searched, so positions refer to the final
        /// text. Removing '[' shifts ']' left by one, so end - 1 is both the removal index and the
        /// exclusive end. Example: "If [x] Then" gives begin 3 and end 5, which yields Selection(3,
        /// 4) and the text "If x Then", where x is at index 3.
        /// </summary>
        private Selection ExtractSelectionPos(ref string text)
        {
            var converted = new StringBuilder(text);

            converted.Replace(@"\n", "\n");
            converted.Replace(@"\t", "\t");
            converted.Replace(@"\\", @"\");

            int begin = converted.ToString().IndexOf('[');
            int end = converted.ToString().IndexOf(']');
            var sel = new Selection(begin, end - 1);

            converted.Remove(begin, 1);
            converted.Remove(end - 1, 1);

            text = converted.ToString();

            return sel;
        }

        /// <summary>
        /// Begin is the first selected index and End the index just past the selection, both within
        /// the decoded body.
        /// </summary>
        public struct Selection
        {
            public int Begin, End;
            public Selection(int begin, int end)
            {
                Begin = begin;
                End = end;
            }
        }
    }
}
