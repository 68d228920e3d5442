/*
 * Fills a column's drop-down with the ids of the nodes under the head of the catalog or document
 * named in the owning PropertyBag's DataSource. Exclusivity is not claimed, so other text may
 * still be typed.
 */
using System.ComponentModel;
using System.Linq;
using Configurator.Configuration;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Offers the head requisites of the catalog or document that the column's DataSource names
    /// ("Catalog.Goods").
    /// </summary>
    public class ColumnDataSourceConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var bag = context == null ? null : context.Instance as PropertyBag;
            var dataSource = (bag == null ? null : bag.GetPropertyValue("DataSource")) as string;
            // A missing DataSource splits into one empty part, which skips the lookup and leaves
            // the list empty. Parts after the second are ignored.
            string[] parts = (dataSource ?? "").Split('.');
            INode head = null;
            if (ConfigurationDocument.Current != null && parts.Length >= 2)
            {
                if (parts[0] == "Catalog")
                {
                    ConfigurationNode catalog = ConfigurationDocument.Current.Catalogs.FindChildElement(parts[1]);
                    // A catalog's head sits one level lower, under "Elements", while a document's
                    // head is its direct child.
                    head = catalog == null ? null : catalog["Elements"]["Head"];
                }
                else if (parts[0] == "Document")
                {
                    ConfigurationNode document = ConfigurationDocument.Current.Documents.FindChildElement(parts[1]);
                    head = document == null ? null : document["Head"];
                }
            }
            // A name that matches no catalog or document, or a prefix other than the two kinds,
            // also gives an empty list.
            return new StandardValuesCollection(head == null ? new string[0] : head.Nodes.Select(n => n.Id).ToArray());
        }
    }
}
