/*
 * The ways a form background can be filled: color, picture or pattern.
 */
namespace Configurator.Utils
{
	public enum FormFillType
	{
		Color,
		Picture,
		Pattern
	}
}
