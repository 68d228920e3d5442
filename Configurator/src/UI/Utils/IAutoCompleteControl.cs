/*
 * Internal autocomplete contract: Show takes coordinates, a typed word part and IntellisenceItem
 * candidates, Update refreshes them, and key presses go through ProcessKeyboardInput, which
 * returns a bool.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Configurator.UI.Utils
{
    internal interface IAutoCompleteControl
    {
        bool IsVisible { get; }

        bool Show(double x, double y, string wordPart, IEnumerable<IntellisenceItem> allVariants, bool autoselectSingle = false);

        void Hide();

        void Update(string wordPart, IEnumerable<IntellisenceItem> allVariants);

        IntellisenceItem SelectedValue { get; }

        event EventHandler Selected;

        bool ProcessKeyboardInput(Keys keyCode, bool control, bool alt, bool shift);
    }
}
