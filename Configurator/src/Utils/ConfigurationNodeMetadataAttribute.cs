using System;

namespace Configurator.Utils
{
    /// <summary>
    /// Attribute for configuration object's metadata 
    /// </summary>
    [AttributeUsage(AttributeTargets.Class,AllowMultiple=false,Inherited=true)]
    public class ConfigurationNodeMetadataAttribute : Attribute
    {
        /// <summary>
        /// Creates new instance
        /// </summary>
        /// <param name="idProperty">string with property name separated by dots</param>
        public ConfigurationNodeMetadataAttribute(string idProperty)
        {
            _idProperty = idProperty;
        }

        /// <summary>
        /// Name of the property, containing unique ID of the node which has this metadata object
        /// </summary>
        public string IdProperty
        {
            get { return _idProperty; }
        }

        string _idProperty;
    }
}
