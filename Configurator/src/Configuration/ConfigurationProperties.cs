/*
 * Holds configuration-wide descriptive metadata shown in the property grid: description, author
 * and version text, plus the name of the main language. Description and author each have a
 * separate EN property. The setters are plain auto-properties, so unlike the node setters in the
 * other files, editing them raises no change notification.
 */
using System;
using Configurator.UI.Components.PropertyGridEx;
using System.ComponentModel;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;

namespace Configurator.Configuration
{
    public class ConfigurationProperties : ConfigurationNode
    {
        [Property(DisplayName = "Prop_Description", Category = "Prop_Identification", Description = "Prop_DescriptionDescription", Editor = typeof(MultilineStringEditor))]
        public string Description { get; set; }

        [Property(DisplayName = "Prop_DescriptionEN", Category = "Prop_Identification", Description = "Prop_DescriptionDescriptionEN", Editor = typeof(MultilineStringEditor))]
        public string DescriptionEN { get; set; }

        [Property(DisplayName = "Prop_Author", Category = "Prop_Identification", Description = "Prop_AuthorDescription")]
        public string Author { get; set; }

        [Property(DisplayName = "Prop_AuthorEN", Category = "Prop_Identification", Description = "Prop_AuthorDescriptionEN")]
        public string AuthorEN { get; set; }

        [Property(DisplayName = "Prop_Version", Category = "Prop_Identification", Description = "Prop_VersionDescription")]
        public string Version { get; set; }

        /// <summary>
        /// The only required property here. The grid fills its choices from
        /// LanguageNamesTypeConverter.
        /// </summary>
        [Property(DisplayName = "Prop_LanguageName", Category = "Prop_Language", Description = "Prop_MainLanguageDescription", TypeConverter = typeof(LanguageNamesTypeConverter), Required = true)]
        public string NameMainLanguage { get; set; }
    }
}
