/*
 * Holds the command name strings that processes pass to each other, here only Associate.
 */
namespace Configurator.Utils
{
	public static class ProcessCommands
	{
		public const string Associate = "Associate";
	}
}
