/*
 * Binding contract made of a settable DataSource string, a read-only SourceNodeType and the
 * available INode candidates.
 */
using System.Collections.Generic;
using Configurator.Configuration.FormElements;

namespace Configurator.Configuration.FormElements
{
    public interface IBindable
    {
        string DataSource { get; set; }

        SourceNodeType SourceNodeType { get;}

        IEnumerable<INode> AvailableDataSources { get;}
    }
}
