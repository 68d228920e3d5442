/*
 * Marks which parts of an editor document to cover relative to the selection, as combinable bits;
 * for example All is 0x01 | 0x02 | 0x04 = 0x07.
 */
using System;


namespace Configurator.UI.Utils.EditorDocuments
{
	[Flags]
	internal enum DocumentArea
	{
		Selection = 0x01,
		BeforeSelection = 0x02,
		AfterSelection = 0x04,
		Empty = 0x00,
		All = Selection | BeforeSelection | AfterSelection,
		SelectionAndBefore = Selection | BeforeSelection,
		SelectionAndAfter = Selection | AfterSelection,
		ExceptSelection = BeforeSelection | AfterSelection
	}
}
