/*
 * Read-only lookup of property values by name, plus a PropertyChanged event.
 */
using System;
using Configurator.Configuration.Design;

namespace Configurator.Configuration
{
    public interface ICommonPropertyProvider
    {
        object this[string propName] { get; }

        event EventHandler<PropertyChangedEventArgs> PropertyChanged;
    }
}
