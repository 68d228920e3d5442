/*
 * Target platforms, with NONE meaning no platform has been chosen.
 */
namespace Configurator.Utils
{
	public enum Platform
	{
		NONE,
		WinMobile,
		Android
	}
}
