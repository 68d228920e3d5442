/*
 * Limits a string property to a closed drop-down of the ids of the open configuration's screen
 * sizes.
 */
using System.ComponentModel;
using System.Linq;
using Configurator.Configuration;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Offers the screen sizes of the current configuration.
    /// </summary>
    public class DesignSizeTypeConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The list is rebuilt from ConfigurationDocument.Current each time the grid asks, so
            // sizes added later appear without further steps.
            return new StandardValuesCollection(ConfigurationDocument.Current.GetSizes().Select(s => s.Id).ToArray());
        }
    }
}
