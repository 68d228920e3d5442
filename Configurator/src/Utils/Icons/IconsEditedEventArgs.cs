/*
 * Event data that hands handlers a list of ConfigurationIconWrapper objects, kept as passed to the
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace Configurator.Utils.Icons
{
    public class IconsEditedEventArgs : EventArgs
    {
        public readonly IList<ConfigurationIconWrapper> NewIcons;

        public IconsEditedEventArgs(IList<ConfigurationIconWrapper> newIcons)
        {
            NewIcons = newIcons;
        }
    }
}
