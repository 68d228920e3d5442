/*
 * Describes one entry of the code-completion list, together with the WPF converter that picks its
 * icon. An item pairs the displayed word with a program element and derives from it the text to
 * insert, the selection inside an inserted construction body, a declaration line, a localized
 * description and parameter child items. Several of these read the global settings (syntax
 * language, bracket style, construction autocompletion) each time they are called, while the
 * construction body is chosen once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Configurator.UI.Utils.ProgramElements;
using Configurator.Utils;

namespace Configurator.UI.Utils
{
    public class IntellisenceItem
    {
        /// <summary>
        /// _word is what the list shows; _text is what Tab inserts, which is the construction body
        /// for L9Construction elements and otherwise the word itself.
        /// </summary>
        private readonly string _word;
        private readonly string _text;
        private readonly NamedElement _element;

        public string Word
        {
            get { return _word; }
        }

        /// <summary>
        /// Yields the construction body only when construction autocompletion is on and the item
        /// was chosen with Tab; with Return, the default key, or with autocompletion off, only the
        /// word is inserted.
        /// </summary>
        public string Text
        {
            get
            {
                if(Configurator.Utils.Settings.Current.AutoCompleteConstructions && SelectionKey == Keys.Tab)
                    return _text;
                else
                    return _word;
            }
        }

        public NamedElement AssociatedElement
        {
            get { return _element; }
        }

        public ProgramElementPurpose ElementPurpose
        {
            get { return AssociatedElement.Purpose; }
        }

        /// <summary>
        /// Holds the key that accepted the item; Text and both selection positions depend on it.
        /// </summary>
        private Keys _selectionKey = Keys.Return;

        public Keys SelectionKey 
        {
            get { return _selectionKey; }
            set { _selectionKey = value; }
        }

        /// <summary>
        /// Start of the range to select inside the inserted body, read from the construction's
        /// selection that matches the current language and bracket style, the same choice the
        /// constructor made for _text. Outside the Tab-with-autocompletion case, for
        /// non-constructions, or for an unlisted language it is 0, and so is SelectionEndPosition,
        /// which gives the empty range 0..0.
        /// </summary>
        public int SelectionStartPosition
        {
            get 
            {
                if(!Configurator.Utils.Settings.Current.AutoCompleteConstructions || SelectionKey != Keys.Tab)
                    return 0;

                var construction = AssociatedElement as L9Construction;

                if(construction == null)
                    return 0;

                switch(Configurator.Utils.Settings.Current.SyntaxLanguage)
                {
                    case SyntaxLanguage.Russian:
                        if(Configurator.Utils.Settings.Current.FunctionBracketsType == FunctionBrackets.BeginEndOperators)
                            return construction.RussianBodySelection.Begin;
                        else
                            return construction.RussianBodyAltSelection.Begin;
                    case SyntaxLanguage.English:
                        if(Configurator.Utils.Settings.Current.FunctionBracketsType == FunctionBrackets.BeginEndOperators)
                            return construction.EnglishBodySelection.Begin;
                        else
                            return construction.EnglishBodyAltSelection.Begin;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Mirrors SelectionStartPosition with the End of the same selection pair, so the two
        /// describe one range as long as the settings do not change between the two reads.
        /// </summary>
        public int SelectionEndPosition
        {
            get
            {
                if(!Configurator.Utils.Settings.Current.AutoCompleteConstructions || SelectionKey != Keys.Tab)
                    return 0;

                var construction = AssociatedElement as L9Construction;

                if(construction == null)
                    return 0;

                switch(Configurator.Utils.Settings.Current.SyntaxLanguage)
                {
                    case SyntaxLanguage.Russian:
                        if(Configurator.Utils.Settings.Current.FunctionBracketsType == FunctionBrackets.BeginEndOperators)
                            return construction.RussianBodySelection.End;
                        else
                            return construction.RussianBodyAltSelection.End;
                    case SyntaxLanguage.English:
                        if(Configurator.Utils.Settings.Current.FunctionBracketsType == FunctionBrackets.BeginEndOperators)
                            return construction.EnglishBodySelection.End;
                        else
                            return construction.EnglishBodyAltSelection.End;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// For methods, builds a one-line signature from the localized procedure or function
        /// keyword, the word and the parameter names. Any language other than English uses the
        /// Russian keyword and names.
        /// </summary>
        public string Declaration
        {
            get
            {
                if(AssociatedElement is L9Method)
                {
                    var method = (L9Method)AssociatedElement;

                    string procedureOrFunctionString;

                    if(method is L9Function)
                    {
                        if(Configurator.Utils.Settings.Current.SyntaxLanguage == SyntaxLanguage.English)
                            procedureOrFunctionString = Properties.Resources.FunctionEnglishName;
                        else
                            procedureOrFunctionString = Properties.Resources.FunctionRussianName;
                    }
                    else
                    {
                        if(Configurator.Utils.Settings.Current.SyntaxLanguage == SyntaxLanguage.English)
                            procedureOrFunctionString = Properties.Resources.ProcedureEnglishName;
                        else
                            procedureOrFunctionString = Properties.Resources.ProcedureRussianName;
                    }

                    var sb = new StringBuilder();

                    sb.Append(procedureOrFunctionString);
                    sb.Append(' ');
                    sb.Append(Word);
                    sb.Append('(');

                    var parameters = method.GetParameters();

                    if(Configurator.Utils.Settings.Current.SyntaxLanguage == SyntaxLanguage.English)
                    {
                        // Appends every parameter except the last with a trailing ", " and then
                        // the last one alone, so a, b, c gives "(a, b, c)" and no parameters give
                        // "()".
                        for(int i = 0; i < parameters.Length - 1; i++)
                        {
                            sb.Append(parameters[i].EnglishName);
                            sb.Append(", ");
                        }
                        if(parameters.Length > 0)
                            sb.Append(parameters[parameters.Length - 1].EnglishName);
                    }
                    else
                    {
                        for(int i = 0; i < parameters.Length - 1; i++)
                        {
                            sb.Append(parameters[i].RussianName);
                            sb.Append(", ");
                        }
                        if(parameters.Length > 0)
                            sb.Append(parameters[parameters.Length - 1].RussianName);
                    }

                    sb.Append(')');

                    return sb.ToString();
                }
                else
                {
                    return Word;
                }
            }
        }

        /// <summary>
        /// Looks up the element's description key in Program.Language and returns null when the key
        /// is null, missing, or maps to empty text, so callers need to test only for null.
        /// </summary>
        public string Description
        {
            get
            {
                var result = new StringBuilder();
                if(AssociatedElement.DescriptionKey != null && Program.Language.IsExist(AssociatedElement.DescriptionKey))
                {
                    result.Append(Program.Language[AssociatedElement.DescriptionKey]);
                }

                if(result.Length > 0)
                    return result.ToString();
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns the parameters of a method as child items named in the current language; other
        /// elements have no children. The query is lazy, so each enumeration creates new items,
        /// while the language branch is fixed when the property is read.
        /// </summary>
        public IEnumerable<IntellisenceItem> Children
        {
            get
            {
                var method = AssociatedElement as L9Method;

                if(method == null)
                    return new IntellisenceItem[0];

                if(Configurator.Utils.Settings.Current.SyntaxLanguage == SyntaxLanguage.English)
                    return from parameter in method.GetParameters()
                           select new IntellisenceItem(parameter.EnglishName, parameter);
                else
                    return from parameter in method.GetParameters()
                           select new IntellisenceItem(parameter.RussianName, parameter);
            }
        }

        /// <summary>
        /// The body is fixed here from the settings at construction time. Later changes to language
        /// or bracket style do not alter _text, while Text and the selection positions still read
        /// the settings on every call.
        /// </summary>
        public IntellisenceItem(string word, NamedElement associatedElement)
        {
            _word = word;
            _element = associatedElement;

            if(associatedElement is L9Construction)
                switch(Configurator.Utils.Settings.Current.SyntaxLanguage)
                {
                    case SyntaxLanguage.Russian:
                        if(Configurator.Utils.Settings.Current.FunctionBracketsType == FunctionBrackets.BeginEndOperators)
                            _text = ((L9Construction)associatedElement).RussianBody;
                        else
                            _text = ((L9Construction)associatedElement).RussianBodyAlt;
                        break;

                    case SyntaxLanguage.English:
                        if(Configurator.Utils.Settings.Current.FunctionBracketsType == FunctionBrackets.BeginEndOperators)
                            _text = ((L9Construction)associatedElement).EnglishBody;
                        else
                            _text = ((L9Construction)associatedElement).EnglishBodyAlt;
                        break;
                }
            else
                _text = word;
        }
    }

    /// <summary>
    /// Maps a ProgramElementPurpose to an icon loaded from the application's packed WPF resources,
    /// for one-way bindings.
    /// </summary>
    public class PurposeToImageSourceConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// The value must be a boxed ProgramElementPurpose, because the cast throws otherwise.
        /// Construction reuses the Keyword icon, other purposes give null, and each call creates a
        /// new BitmapImage.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch((ProgramElementPurpose)value)
            {
                case ProgramElementPurpose.Function:
                    return new BitmapImage(new Uri("/Configurator;component/ImagesForWPF/Function.png", UriKind.RelativeOrAbsolute));
                case ProgramElementPurpose.Procedure:
                    return new BitmapImage(new Uri("/Configurator;component/ImagesForWPF/Procedure.png", UriKind.RelativeOrAbsolute));
                case ProgramElementPurpose.Variable:
                    return new BitmapImage(new Uri("/Configurator;component/ImagesForWPF/Variable.png", UriKind.RelativeOrAbsolute));
                case ProgramElementPurpose.Keyword:
                    return new BitmapImage(new Uri("/Configurator;component/ImagesForWPF/Keyword.png", UriKind.RelativeOrAbsolute));
                case ProgramElementPurpose.Construction:
                    return new BitmapImage(new Uri("/Configurator;component/ImagesForWPF/Keyword.png", UriKind.RelativeOrAbsolute));
            }

            return null;
        }

        /// <summary>
        /// Always throws, so bindings that use this converter must not write values back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
