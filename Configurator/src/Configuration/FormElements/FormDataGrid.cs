/*
 * Models a data-bound grid whose DataSource names a catalog or a document as "Kind.Name". The
 * getter checks that name against the current configuration document on every read and returns an
 * empty string when the target can't be found, so CopyTo and WriteXml only ever see a value that
 * passed the check. WriteXml emits a DATAGRID element with zero placement, the flags, the script
 * handlers that have text and each child column in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.CustomTypeEditors;

namespace Configurator.Configuration.FormElements
{
    [Serializable]
    internal class FormDataGrid : FormGrid
    {
        private string _dataSource = string.Empty;

        public FormDataGrid(string id) : base(id, GridType.Data)
        {
        }

        [Property(DisplayName = "Prop_DataGridDataSource",
        Category = "Prop_Behavior",
        Description = "Prop_DataGridDataSource",
        Editor = typeof(GridDataSourceEditor),
        TypeConverter = typeof(TypeNameConverter),
        Required = false)]
        public virtual string DataSource {
            // The stored text is kept even when the check fails, so it shows again once a matching
            // catalog or document exists.
            get { return CheckDataSourceExistance(_dataSource) ? _dataSource : string.Empty; }
            set
            {
                _dataSource = value;
                // A null assignment is stored as an empty string, which the check then rejects.
                _dataSource = _dataSource ?? string.Empty;
                OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("DataSource"));
            }
        }

        private bool CheckDataSourceExistance(string dataSource)
        {
            // Without a loaded document there is nothing to check against, so any value, even an
            // empty one, passes.
            if (ConfigurationDocument.Current == null)
            {
                return true;
            }
            if (string.IsNullOrEmpty(dataSource))
            {
                return false;
            }
            var strs = dataSource.Split('.');
            // "Catalog.Goods" splits into two parts and goes on to the lookup, while "Goods" alone
            // fails here. In "Catalog.Goods.X" only "Goods" is looked up.
            if (strs.Count() < 2)
            {
                return false;
            }
            // English and Russian prefixes are both accepted, and any other prefix falls through
            // to false.
            if (strs[0] == "Catalog" || strs[0] == "Каталог")
            {
                if (ConfigurationDocument.Current.Catalogs.FindChildElement(strs[1]) != null)
                {
                    return true;
                }
            }
            else if (strs[0] == "Document" || strs[0] == "Документ")
            {
                if (ConfigurationDocument.Current.Documents.FindChildElement(strs[1]) != null)
                {
                    return true;
                }
            }
            dataSource = string.Empty;
            return false;
        }

        public override FormElement CopyTo()
        {
            // DataSource is copied through the validating getter, so the copy holds either a name
            // that resolves or an empty string. Columns are copied one by one through their own
            // CopyTo.
            var result = new FormDataGrid(Id) { Enabled = Enabled, Border = Border, GridLines = GridLines, TextAlign = TextAlign, SelectingLineLight = SelectingLineLight, DataSource = DataSource };

            foreach (FormElement column in Elements)
            {
                result.Elements.Add(column.CopyTo());
            }
            return result;
        }
        public override void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("DATAGRID");

            xmlWriter.WriteAttributeString("ID", Id);
            xmlWriter.WriteAttributeString("L", "0");
            xmlWriter.WriteAttributeString("T", "0");
            xmlWriter.WriteAttributeString("W", "0");
            xmlWriter.WriteAttributeString("H", "0");
            // DISABLED is the inverse of Enabled, so "0" means the grid is active.
            xmlWriter.WriteAttributeString("DISABLED", Enabled ? "0" : "1");
            xmlWriter.WriteAttributeString("BORDER", Border ? "1" : "0");
            xmlWriter.WriteAttributeString("GRIDLINES", GridLines ? "1" : "0");
            xmlWriter.WriteAttributeString("ORDER", Order.ToString());
            xmlWriter.WriteAttributeString("ALIGN", ((int)TextAlign).ToString());
            xmlWriter.WriteAttributeString("DATASOURCE", DataSource);

            // Only handlers with text are written, each under the attribute name that its event
            // type supplies.
            foreach (var eventHandler in kv)
            {
                if (!string.IsNullOrEmpty(eventHandler.EventHandler))
                {
                    xmlWriter.WriteAttributeString(eventHandler.EventType.XMLAttribute,
                        eventHandler.EventHandler);
                }
            }

            // Each child is cast to FormBaseColumn and written through its own WriteXml override.
            // A child of any other type becomes null and throws.
            foreach (FormElement column in Elements)
            {
                (column as FormBaseColumn).WriteXml(xmlWriter);
            }

            xmlWriter.WriteEndElement();
        }
    }
}
