/*
 * Lets the property grid show a menu reference as its identifier and pick it from the menus of the
 * current module. ConvertFrom looks the typed identifier up among GetMenus, and ConvertTo shows
 * the menu's Id or the localized null text. GetStandardValues offers null followed by every menu,
 * and the values are exclusive, so only listed entries can be chosen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Configurator.Configuration;
using Configurator.Configuration.FormElements;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Picks a button's menu among the menus of the module being edited, by identifier.
    /// </summary>
    public class PopupMenuIdTypeConverter : TypeConverter
    {
        private static IEnumerable<FormMenu> GetMenus()
        {
            // With no current module the list is empty, so any identifier converts to null instead
            // of throwing.
            return ConfigurationModule.Current == null
                ? Enumerable.Empty<FormMenu>()
                : ConfigurationModule.Current.Elements.OfType<FormMenu>();
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var id = value as string;
            if (id == null)
                return base.ConvertFrom(context, culture, value);
            // An identifier that matches no menu gives null; if two menus share an identifier, the
            // first one in element order wins.
            return GetMenus().FirstOrDefault(m => m.Id == id);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
                return value == null ? Program.Language["SPV_Null"] : ((FormMenu)value).Id;
            return base.ConvertTo(context, culture, value, destinationType);
        }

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
            // The leading null entry lets the user clear the reference, and ConvertTo shows it as
            // the SPV_Null text.
            return new StandardValuesCollection(new FormMenu[] { null }.Concat(GetMenus()).ToArray());
        }
    }
}
