/*
 * Stock icon identifiers held as unsigned ints, here only the shield icon.
 */
namespace Configurator.Utils
{
	public enum StockIconIdentifier : uint
	{
		Shield = 0x0000004D
	}
}
