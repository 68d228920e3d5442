/*
 * Base for type members such as variables and methods. Each member reports, through GetReturnType,
 * the type of the value it yields.
 */
namespace Configurator.UI.Utils.ProgramElements
{
	public abstract class L9TypeMember: NamedElement
	{
		protected L9TypeMember(ProgramElementPurpose memberPurpose, string name)
			: base(memberPurpose, name)
		{
		}

		protected L9TypeMember(ProgramElementPurpose memberPurpose, string englishName, string russianName, string descriptionKey = null)
			: base(memberPurpose, englishName, russianName, descriptionKey)
		{
		}

		public abstract L9Type GetReturnType();
	}
}
