/*
 * Message-box buttons as bit flags that can be combined, with None meaning no button.
 */
using System;

namespace Configurator.Utils
{
	[Flags]
	public enum MessageBoxButtonUAC
	{
		None = 0,
		OK = 0x02,
		Cancel = 0x04,
		Yes = 0x08,
		No = 0x10
	}
}
