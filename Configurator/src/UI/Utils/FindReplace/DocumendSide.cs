/*
 * Names the start or end edge of a document, under the spelling DocumendSide.
 */
namespace Configurator.UI.Utils.FindReplace
{
	public enum DocumendSide
	{
		Start,
		End
	}
}
