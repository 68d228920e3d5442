/*
 * A settable Index list plus candidate items for indexes; groupings are included unless
 * withGroupings is passed as false.
 */
using System.Collections.Generic;

namespace Configurator.Configuration
{
    public interface INodeWithIndexes
    {
        IEnumerable<Index> Indexes { get; set; }

        IEnumerable<ConfigurationNode> GetAvailableIndexItems(bool withGroupings = true);
    }
}
