using System;
using Configurator.UI.Utils;
using Configurator.Utils;

namespace Configurator.Configuration.Design
{
	/// <summary>
	/// Шаблон обработчика события.
	/// </summary>
	[Serializable]
	public class EventProcedureTemplate
	{
		/// <summary>
		/// Both parameter arrays are passed to String.Join when a definition is generated, so they
		/// should hold an array, possibly empty, rather than null.
		/// </summary>
		private string[] m_RussianParameters;
		private string[] m_EnglishParameters;
		/// <summary>
		/// These start as empty strings so an instance made by the parameterless constructor still
		/// yields strings from its name properties.
		/// </summary>
		private readonly string m_XmlAttribute = "";
		private readonly string m_RussianName = "";
		private readonly string m_EnglishName = "";

		/// <summary>
		/// Конструктор шаблона обработчика события.
		/// </summary>
		public EventProcedureTemplate()
		{
		}

		/// <summary>
		/// Конструктор шаблона обработчика события.
		/// </summary>
		/// <param name="englishName">Английское имя процедуры обработчика</param>
		/// <param name="russianName">Русско имя процедуры обработчика</param>
		/// <param name="xmlAttribute">xml-атрибут</param>
		public EventProcedureTemplate(string englishName, string russianName, string xmlAttribute)
			: this(englishName, russianName, xmlAttribute, new string[0], new string[0])
		{
		}

		/// <summary>
		/// Конструктор шаблона обработчика события.
		/// </summary>
		/// <param name="englishName">Английское имя процедуры обработчика</param>
		/// <param name="russianName">Русско имя процедуры обработчика</param>
		/// <param name="xmlAttribute">xml-атрибут</param>
		/// <param name="russianParameters">Русские параметры</param>
		/// <param name="englishParameters">Английские параметры</param>
		public EventProcedureTemplate(
			string englishName,
			string russianName,
			string xmlAttribute, string[] russianParameters, string[] englishParameters)
		{
			m_EnglishName = englishName;
			m_RussianName = russianName;
			m_RussianParameters = russianParameters;
			m_EnglishParameters = englishParameters;
			m_XmlAttribute = xmlAttribute;
		}

		/// <summary>
		/// xml-атрибут.
		/// </summary>
		public string XMLAttribute
		{
			get { return m_XmlAttribute; }
		}

		/// <summary>
		/// Русское имя процедуры обработчика.
		/// </summary>
		public string RussianName
		{
			get { return m_RussianName; }
		}

		/// <summary>
		/// Английское имя процедуры обработчика.
		/// </summary>
		public string EnglishName
		{
			get { return m_EnglishName; }
		}

		/// <summary>
		/// Русские параметры.
		/// </summary>
		public string[] RussianParameters
		{
			get { return m_RussianParameters; }
			set { m_RussianParameters = value; }
		}

		/// <summary>
		/// Английские параметры.
		/// </summary>
		public string[] EnglishParameters
		{
			get { return m_EnglishParameters; }
			set { m_EnglishParameters = value; }
		}

		/// <summary>
		/// Соответствующее текущему языку имя процедуры обработчика.
		/// </summary>
		public string Name
		{
			get
			{
			    // The name follows the syntax language current at the moment of the call, so the
			    // same template can give different names over a session.
			    if (Settings.Current.SyntaxLanguage == SyntaxLanguage.Russian)
			    {
                    return m_RussianName;
			    }
			    if (Settings.Current.SyntaxLanguage == SyntaxLanguage.English)
			    {
			        return m_EnglishName;
			    }
			    // Any syntax language other than Russian or English gives an empty name.
			    return String.Empty;
			}
		}

		/// <summary>
		/// Генарирем определение процедуры обработчика.
		/// </summary>
		/// <param name="namePrefix">Префикс конкретной процедуры обработчика</param>
		/// <returns> Определение процедуры обработчика </returns>
		public string ToString(string namePrefix)
		{
			// The result has the form "<keyword> <prefix>_<name>(<p1>, <p2>)", with the keyword
			// taken from resources for the current language.
			if (Settings.Current.SyntaxLanguage == SyntaxLanguage.Russian)
			{
				return Configurator.Properties.Resources.FunctionRussianName + " " + namePrefix + "_" + RussianName +
					   "(" + String.Join(", ", RussianParameters) + ")";
			}
			else
				if (Settings.Current.SyntaxLanguage == SyntaxLanguage.English)
				{
					return Configurator.Properties.Resources.FunctionEnglishName + " " + namePrefix + "_" + EnglishName + "(" +
						   String.Join(", ", EnglishParameters) + ")";
				}
			// Any other syntax language gives an empty definition, which GetFunctionDescription
			// then extends with its body.
			return String.Empty;
		}

        /// <summary>
        /// Генарирем определение процедуры обработчика.
        /// </summary>
        /// <returns> Определение процедуры обработчика </returns>
        public override string ToString()
        {
            // Same form as the prefixed overload but without "<prefix>_", so it describes the
            // template rather than a concrete handler.
            if (Settings.Current.SyntaxLanguage == SyntaxLanguage.Russian)
            {
                return Configurator.Properties.Resources.FunctionRussianName + " " + RussianName +
                       "(" + String.Join(", ", RussianParameters) + ")";
            }
            else
                if (Settings.Current.SyntaxLanguage == SyntaxLanguage.English)
                {
                    return Configurator.Properties.Resources.FunctionEnglishName + " " + EnglishName + "(" +
                           String.Join(", ", EnglishParameters) + ")";
                }
            return String.Empty;
        }

        /// <summary>
        /// Получить описание процедуры обработчика.
        /// </summary>
        /// <param name="elementId">Префикс процедуры обработчика.</param>
        /// <returns>Описание процедуры обработчика.</returns>
        public string GetFunctionDescription(string elementId)
        {
            string fnDescription = ToString(elementId);

            // Here any language that is not Russian falls back to the English return word, unlike
            // Name and ToString, which give an empty string.
            string returnWord = Settings.Current.SyntaxLanguage == SyntaxLanguage.Russian
                                    ? Configurator.Properties.Resources.ReturnRussianName
                                    : Configurator.Properties.Resources.ReturnEnglishName;

            // The stub body always returns 0. With Slashes the return goes between the
            // bracket lines; with BeginEndOperators an end keyword is added after it. With any
            // other bracket type only the definition line is returned.
            if (Settings.Current.FunctionBracketsType == FunctionBrackets.Slashes)
                fnDescription += "\n/\n" + "\t" + returnWord + " 0;" + "\n\\";
            else if (Settings.Current.FunctionBracketsType == FunctionBrackets.BeginEndOperators)
                fnDescription += "\n\t" + returnWord + " 0;" + "\n" + GetEndFunctionWord();

            return fnDescription;
        }

		private string GetEndFunctionWord()
		{
			// Gives the end-of-function keyword for the current language, or an empty string for
			// any other language.
			return Settings.Current.SyntaxLanguage == SyntaxLanguage.Russian
					? Configurator.Properties.Resources.EndFunctionRussianName
				       : Settings.Current.SyntaxLanguage == SyntaxLanguage.English
				       	 ? Configurator.Properties.Resources.EndFunctionEnglishName
				       	 : String.Empty;
		}
	}
}
