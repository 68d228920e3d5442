/*
 * Supplies form-binding data for catalog element forms and document forms, plus a small text value
 * that is shown either literally or through the main dictionary. BindingHelper recognizes a form
 * by its Id, compared case-insensitively against "elementform" and "documentform", and then climbs
 * to the owning Catalog or Document. GetAvailableRequisiteDataSources and CanBindFormElement apply
 * the same two tests, so the second is true exactly when the first takes a branch that builds a
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Configurator.Configuration.Design;

namespace Configurator.Configuration.FormElements
{
    /// <summary>
    /// Pairs a string with how it is read: as literal text, or as a key into the document's main
    /// dictionary.
    /// </summary>
    public class Text : System.ComponentModel.INotifyPropertyChanged
    {
        private TextSourceType _source;
        private string _value = "";

        public Text() { }

        public Text(TextSourceType source, string value)
        {
            Source = source;
            Value = value;
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        public TextSourceType Source
        {
            get { return _source; }
            set { _source = value; OnPropertyChanged("Source"); }
        }

        public override string ToString()
        {
            switch (Source)
            {
                case TextSourceType.Value:
                    return Value;
                case TextSourceType.Dictionary:
                    // For Dictionary the key is shown in angle brackets before the entry it looks
                    // up. For example, Value "Name" gives "<Name> " followed by the entry from
                    // ConfigurationDocument.Current.MainDictionaryRU.
                    return string.Format("<{0}> {1}", Value, ConfigurationDocument.Current.MainDictionaryRU[Value]);
                default:
                    return Value;
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The event field is null while nobody is subscribed, so it is checked before raising.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }

    static class BindingHelper
    {
        public static IEnumerable<INode> GetAvailableRequisiteDataSources(ConfigurationForm form)
        {
            if (string.Equals(form.Id, "elementform", StringComparison.OrdinalIgnoreCase))
            {
                Catalog catalog = NodeUtilities.FindParent<Catalog>(form, false);
                if (catalog != null)
                {
                    // Offers the head requisites under the catalog's Elements node first, then the
                    // predefined hidden catalog requisites of the enclosing configuration
                    // document.
                    return catalog["Elements"]["Head"].Nodes.Concat(
                                                       PredefinedHiddenRequisite.GetCatalogRequisites(NodeUtilities.FindParent<ConfigurationDocument>(catalog, false)).Cast<INode>());
                }
            }
            else if (string.Equals(form.Id, "documentform", StringComparison.OrdinalIgnoreCase))
            {
                Document document = NodeUtilities.FindParent<Document>(form, false);
                if (document != null)
                {
                    return document["Head"].Nodes.Concat(
                                                       PredefinedHiddenRequisite.GetDocumentRequisites(NodeUtilities.FindParent<ConfigurationDocument>(document, false)).Cast<INode>());
                }
            }

            // Any other form Id, or a form with no matching ancestor, gets null rather than an
            // empty sequence, so callers must test for null.
            return null;
        }

        public static bool CanBindFormElement(ConfigurationForm form)
        {
            if (string.Equals(form.Id, "elementform", StringComparison.OrdinalIgnoreCase) && NodeUtilities.FindParent<Catalog>(form, false) != null)
                return true;

            if (string.Equals(form.Id, "documentform", StringComparison.OrdinalIgnoreCase) && NodeUtilities.FindParent<Document>(form, false) != null)
                return true;

            return false;
        }
    }
}
