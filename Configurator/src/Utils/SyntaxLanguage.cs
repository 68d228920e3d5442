/*
 * The language used for syntax keywords, Russian or English.
 */
namespace Configurator.Utils
{
	public enum SyntaxLanguage
	{
		Russian,
		English
	}
}
