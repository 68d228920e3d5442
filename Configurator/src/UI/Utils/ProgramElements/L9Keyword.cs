/*
 * A language keyword carrying a purpose value; since PurposeType is a flags enum, Other and
 * EndBlock can be combined into one value.
 */
using System;

namespace Configurator.UI.Utils.ProgramElements
{
	class L9Keyword: NamedElement
	{
		[Flags]
		public enum PurposeType
		{
			Other = 1,
			EndBlock = 2,
		}

		private readonly PurposeType _keywordPurpose;

		public L9Keyword(string englishName, string russianName, PurposeType keywordPurpose, string descriptionKey = null) : base(ProgramElementPurpose.Keyword, englishName, russianName, descriptionKey)
		{
			_keywordPurpose = keywordPurpose;
		}

		public PurposeType KeywordPurpose
		{
			get { return _keywordPurpose; }
		}
	}
}
