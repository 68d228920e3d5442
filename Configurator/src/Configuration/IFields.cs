/*
 * Delegate for events whose handlers return a bool result to the code that raised them.
 */
using Configurator.Configuration.Design;

namespace Configurator.Configuration
{
    public delegate bool SuppressDeletingEventHandler(object sender, System.EventArgs e);
}
