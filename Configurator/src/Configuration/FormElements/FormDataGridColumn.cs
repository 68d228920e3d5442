/*
 * Data grid column that adds a read-only DataSource and an editable DataMember to the base column.
 * WriteXml repeats the base COLUMN output and inserts a DATAMEMBER attribute after the caption.
 * Two columns are equal only when base equality, View, both data fields and Type all match.
 */
using System;
using Configurator.Configuration.FormElements;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using System.Xml;

namespace Configurator.Configuration.FormElements
{
    [Serializable]
    internal class FormDataGridColumn : FormGridColumn
    {
        private string _dataSource = string.Empty;

        [Property(
            DisplayName = "Prop_DataGridDataSource",
            Category = "Prop_ColumnDataSource",
            TypeConverter = typeof (TypeNameConverter),
            ReadOnly = true,
            Order = 0
            )]
        public string DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        private string _dataMember = string.Empty;

        [Property(
            DisplayName = "Prop_DataMember",
            Category = "Prop_ColumnDataSource",
            TypeConverter = typeof(ColumnDataSourceConverter),
            Order = 10)]
        public string DataMember
        {
            get { return _dataMember; }
            set { _dataMember = value; }
        }

        public FormDataGridColumn(string id) : base(id)
        {
        }

        public FormDataGridColumn(string id, FormControlCollection collection, string dataMember)
            : base(id)
        {
            _dataSource = dataMember;
        }


        public override FormElement CopyTo()
        {
            // The copy gets View.Clone() rather than the same View reference, so the two captions
            // can be edited separately.
            return new FormDataGridColumn(Id) { Type = Type, View = View.Clone() as View, DataMember = DataMember, DataSource = DataSource};
        }

        public override bool Equals(object obj)
        {
            if ((obj == null) || (!(obj is FormDataGridColumn)))
            {
                return false;
            }
            var col = (FormDataGridColumn) obj;
            return base.Equals(obj) &&
                   (View.Equals(col.View) &&
                    (DataSource == col.DataSource) &&
                    (DataMember == col.DataMember) &&
                   ((Type == null) && (col.Type == null) || (Type != null && Type.Equals(col.Type))));
        }

        public override int GetHashCode()
        {
            // The hash comes from base state alone, so editing DataMember, DataSource or View
            // doesn't change it.
            return base.GetHashCode();
        }

        public override void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("COLUMN");
            xmlWriter.WriteAttributeString("ID", Id);
            if (View.Type == ViewType.Text)
            {
                xmlWriter.WriteAttributeString("TEXT", View.Value);
            }
            else if (View.Type == ViewType.Dictionary)
            {
                xmlWriter.WriteAttributeString("DICT", View.Value);
            }
            // DATAMEMBER is always written, even as an empty string.
            xmlWriter.WriteAttributeString("DATAMEMBER", DataMember);

            xmlWriter.WriteAttributeString("WIDTH", "70");
            xmlWriter.WriteAttributeString("WTYPE", "0");
            xmlWriter.WriteAttributeString("WVALUE", "70");
            // A column with no parent gets no ALIGN attribute.
            if (Parent != null)
                xmlWriter.WriteAttributeString("ALIGN", ((int)(Parent as FormGrid).TextAlign).ToString());
            xmlWriter.WriteAttributeString("VISIBLE", "1");
            xmlWriter.WriteAttributeString("TYPE", Type);
            xmlWriter.WriteEndElement();
        }
    }
}
