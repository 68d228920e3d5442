/*
 * Carries the version string and download URL from an update check.
 */
using System;

namespace Configurator.Utils
{
    public class VersionEventArgs : EventArgs
    {
        public string VersionString { get; set; }

        public string UpdateUrl { get; set; }
    }
}
