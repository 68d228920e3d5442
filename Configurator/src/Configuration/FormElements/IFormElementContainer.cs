/*
 * Contract for containers that expose their child controls as a FormControlCollection.
 */
using Configurator.Configuration.Design;

namespace Configurator.Configuration.FormElements
{
    public interface IFormElementContainer
    {
        FormControlCollection Elements { get; }
    }
}
