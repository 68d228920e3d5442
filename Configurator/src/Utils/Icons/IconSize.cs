/*
 * Each icon size's value equals its side in pixels, so (int)IconSize.Icon48x48 is 48.
 */
namespace Configurator.Utils.Icons
{
	public enum IconSize
	{
		Icon16x16 = 16,
		Icon32x32 = 32,
		Icon48x48 = 48,
		Icon72x72 = 72,
		Icon96x96 = 96,
		Icon144x144 = 144
	}
}
