/*
 * Command contract in which Do returns an ICommand; the derived interface also lists the
 * DesignElement objects the command affects.
 */
using Configurator.Configuration.Design;
using System.Collections.Generic;

namespace Configurator.Configuration.Components.DesignEditor.UndoUtils
{
    public interface ICommand
    {
        ICommand Do();
    }

    public interface IDesignElementsCommand : ICommand
    {
        IEnumerable<DesignElement> GetAffectedElements();
    }
}
