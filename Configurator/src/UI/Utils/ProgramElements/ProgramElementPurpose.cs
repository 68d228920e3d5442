/*
 * Kinds of program elements, from keywords and variables to types and constructions.
 */
namespace Configurator.UI.Utils.ProgramElements
{
	public enum ProgramElementPurpose
	{
		Keyword,
		Variable,
		Function,
		Procedure,
		Type,
		Construction
	}
}
