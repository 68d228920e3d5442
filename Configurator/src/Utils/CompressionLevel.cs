/*
 * Four compression settings, ordered from no compression up to maximum.
 */
namespace Configurator.Utils
{
	public enum CompressionLevel
	{
		NoCompression,
		Fastest,
		Normal,
		Maximum
	}
}
