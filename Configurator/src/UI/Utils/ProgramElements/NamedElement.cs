/*
 * Base of the program elements: an English and a Russian name, a purpose and an optional
 * description key. The one-name constructor uses the same name for both languages. Names and
 * purpose are fixed at construction, while subclasses may still change the description key.
 */
using System.Diagnostics.CodeAnalysis;

namespace Configurator.UI.Utils.ProgramElements
{
	[SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
	public abstract class NamedElement
	{
		private readonly string _russianName;
		private readonly string _englishName;
		private readonly ProgramElementPurpose _purpose;
		private string _descriptionKey;

		protected NamedElement(ProgramElementPurpose purpose, string name) : this(purpose, name, name)
		{
		}
		protected NamedElement(ProgramElementPurpose purpose, string englishName, string russianName, string descriptionKey = null)
		{
			_purpose = purpose;
			_englishName = englishName;
			_russianName = russianName;
			_descriptionKey = descriptionKey;
		}

		public string RussianName
		{
			get { return _russianName; }
		}

		public string EnglishName
		{
			get { return _englishName; }
		}

		public ProgramElementPurpose Purpose
		{
			get { return _purpose; }
		}

		public string DescriptionKey
		{
			get { return _descriptionKey; }
			protected set { _descriptionKey = value; }
		}
	}
}
