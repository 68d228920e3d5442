/*
 * Turns a dot-separated path into a node of the current configuration. The first segment is
 * matched against the English, then the Russian, root names of ConfigurationTreeLanguage and
 * mapped to a fixed collection of ConfigurationDocument.Current. Each further segment selects the
 * first child whose Id equals it. Any unmatched segment, or no current document, yields null.
 */
using System;
using System.Linq;
using Configurator.Configuration;

namespace Configurator.Utils
{
    static class StringConverter
    {
        /// <summary>
        /// Example: for "C.Y", where C is the Catalogs root name, the loop runs once and returns
        /// the Catalogs child with Id Y, or null if there is none. A path with no dot returns the
        /// root collection itself.
        /// </summary>
        public static ConfigurationNode GetConfigurationNodeFromString(string nodeString)
        {
            string[] nodes = nodeString.Split('.');
            var result = GetConfigurationNodeFromLanguageString(nodes[0]);
            if (result == null) return null;
            for (int i = 1; i < nodes.Count(); i++)
            {
                result = GetConfigurationNodeChildFromString(nodes[i], result);
                if (result == null) return null;
            }
            return result;
        }

        private static ConfigurationNode GetConfigurationNodeFromLanguageString(string nodeString)
        {
            // English is tried first, so a string that is a root name in both languages resolves
            // through the English table.
            return GetConfigurationNodeFromLanguageString(nodeString, SyntaxLanguage.English) ??
                   GetConfigurationNodeFromLanguageString(nodeString, SyntaxLanguage.Russian);
        }

        private static ConfigurationNode GetConfigurationNodeFromLanguageString(string nodeString, SyntaxLanguage syntaxLanguage)
        {
            if (ConfigurationDocument.Current == null)
                return null;
            ConfigurationTreeLanguage l = ConfigurationTreeLanguage.GetConfigurationTreeLanguage(syntaxLanguage);
            
            if (nodeString == l.Catalogs)
                return ConfigurationDocument.Current.Catalogs;
            if (nodeString == l.Constants)
                return ConfigurationDocument.Current.Constants;
            if (nodeString == l.DialogForms)
                return ConfigurationDocument.Current.Forms.DialogForms;
            if (nodeString == l.Documents)
                return ConfigurationDocument.Current.Documents;
            if (nodeString == l.Enumerations)
                return ConfigurationDocument.Current.Enumerations;
            if (nodeString == l.Forms)
                return ConfigurationDocument.Current.Forms;
            if (nodeString == l.ScreenSizes)
                return ConfigurationDocument.Current.Forms.FormSizes;
            if (nodeString == l.GlobalModules)
                return ConfigurationDocument.Current.GlobalModules;
            if (nodeString == l.Icons)
                return ConfigurationDocument.Current.Resources.Icons;
            if (nodeString == l.Images)
                return ConfigurationDocument.Current.Resources.Images;
            if (nodeString == l.Numerators)
                return ConfigurationDocument.Current.Numerators;
            if (nodeString == l.ReportForms)
                return ConfigurationDocument.Current.Forms.ReportForms;
            if (nodeString == l.Resources)
                return ConfigurationDocument.Current.Resources;
            if (nodeString == l.Tables)
                return ConfigurationDocument.Current.Tables;
            return null;
        }

        private static ConfigurationNode GetConfigurationNodeChildFromString(string nodeString, ConfigurationNode parent)
        {
            // Only the first matching child is taken, so duplicate Ids resolve to the earliest
            // one; a match that is not a ConfigurationNode becomes null through the as cast.
            return parent.Nodes.FirstOrDefault(n => n.Id == nodeString) as ConfigurationNode;
        }
    }
}
