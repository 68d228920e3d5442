/*
 * Internal window contract that lists the active, all and visible editors, with an event for when
 * the active one changes.
 */
using System;
using System.Collections.Generic;
using Configurator.UI.Utils.Editors;

namespace Configurator.UI.Utils
{
    internal interface IEditorContainerWindow
    {
        IEditor GetActiveEditor();

        IEnumerable<IEditor> GetAllEditors();

        IEnumerable<IEditor> GetVisibleEditors();

        event EventHandler ActiveEditorChanged;
    }
}
