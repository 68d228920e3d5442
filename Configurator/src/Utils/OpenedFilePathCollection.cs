/*
 * Keeps the collection fed with configuration paths: whenever the current ConfigurationDocument is
 * replaced, or the current one's path changes, its PathConfiguration is passed to Add. The
 * path-change handler is moved from the outgoing document to the incoming one around each switch,
 * so only the current document feeds the collection.
 */
using System;
using Configurator.Configuration;

namespace Configurator.Utils
{
    public class OpenedFilePathCollection : FilePathCollection
    {
        public OpenedFilePathCollection()
        {
            ConfigurationDocument.BeforeCurrentConfigurationChanged += ConfigurationDocument_BeforeCurrentConfigurationChanged;
            ConfigurationDocument.CurrentConfigurationChanged += ConfigurationDocument_CurrentConfigurationChanged;
            // Registered after the resubscribe handler, so the new document is already hooked by
            // the time its path is added.
            ConfigurationDocument.CurrentConfigurationChanged += ConfigurationChanged;
            SubscribeForEvents();
        }

        /// <summary>
        /// Runs while the old document is still Current, so the unsubscribe reaches it rather than
        /// its replacement.
        /// </summary>
        void ConfigurationDocument_BeforeCurrentConfigurationChanged(object sender, EventArgs e)
        {
            UnsubscribeFromEvents();
        }

        void ConfigurationDocument_CurrentConfigurationChanged(object sender, EventArgs e)
        {
            SubscribeForEvents();
        }

        private void ConfigurationChanged(object sender, EventArgs e)
        {
            if (ConfigurationDocument.Current !=  null)
                Add(ConfigurationDocument.Current.PathConfiguration);
        }

        private void SubscribeForEvents()
        {
            if(ConfigurationDocument.Current != null)
            ConfigurationDocument.Current.PathConfigurationChanged += ConfigurationChanged;
        }

        private void UnsubscribeFromEvents()
        {
            if (ConfigurationDocument.Current != null)
                ConfigurationDocument.Current.PathConfigurationChanged -= ConfigurationChanged;
        }
    }
}
