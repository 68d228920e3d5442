/*
 * Splits a 32-bit int into its upper and lower 16-bit halves.
 */
namespace Configurator.UI.Utils
{
	public class Bit
	{
		public static int HiWord(int iValue)
		{
			return ((iValue >> 16) & 0xFFFF);
		}
		
		public static int LoWord(int iValue)
		{
			return (iValue & 0xFFFF);
		}
	}
}
