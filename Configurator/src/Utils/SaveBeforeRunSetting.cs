/*
 * Whether to save before running: never, after asking the user, or always.
 */
namespace Configurator.Utils
{
	public enum SaveBeforeRunSetting
	{
		No,
		Request,
		Yes
	}
}
