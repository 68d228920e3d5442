/*
 * A command with an execute action and an availability flag that notifies on change.
 */
using System;

namespace Configurator.UI.Utils.GlobalCommands
{
	internal interface IGlobalCommand
	{
		void Execute();
		bool CanExecute { get; }
		event EventHandler CanExecuteChanged;
	}
}
