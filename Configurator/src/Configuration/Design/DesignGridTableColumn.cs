/*
 * Describes one column of a designed grid table and writes it as a COLUMN XML element, taking
 * alignment, grid type and total width from the parent table. Its own ShowIconInRow flag reports
 * changes through NotifyPropertyChanging and NotifyPropertyChanged. CopyTo builds a copy carrying
 * the visibility, icon flag and geometry.
 */
using System;
using System.Xml;
using Configurator.Configuration.FormElements;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;

namespace Configurator.Configuration.Design
{
	/// <summary>
	/// Represents a table column in design document.
	/// </summary>
	[Serializable]
	public class DesignGridTableColumn : DesignBaseColumn
	{
	    /// <summary>
	    /// New columns show the icon in rows by default.
	    /// </summary>
	    private bool _showIconInRow = true;
        /// <summary>
        /// Static initializers run in text order, so this field must stay above DefaultWidth. If it
        /// were below, DefaultWidth would be built from 0 instead of 70.
        /// </summary>
        private static int m_defaultWidth = 70;
        public static readonly ColumnWidth DefaultWidth = new ColumnWidth(m_defaultWidth);

		/// <summary>
		/// Creates empty column.
		/// </summary>
        /// <param name="id">Element ID.</param>
		public DesignGridTableColumn(string id, DesignElementCollection collection)
			: base(id)
		{
		}

		/// <summary>
		/// Creates empty column.
		/// </summary>
		/// <param name="id">Element ID.</param>
		public DesignGridTableColumn(string id)
			: base(id)
		{
		}

        [Property(DisplayName = "Prop_ShowIconInRow",
            Category = "Prop_Properties",
            Description = "Prop_ShowIconInCellsDescription",
            TypeConverter = typeof(BooleanTypeConverter),
            HelpTopicPath = "ShowIconInRow")]
        public bool ShowIconInRow
        {
            get { return _showIconInRow; }
            set
            {
                // This is called before the field changes, so anything that reads ShowIconInRow
                // during the call still gets the old value.
                NotifyPropertyChanging("ShowIconInRow", value);
                _showIconInRow = value;
                NotifyPropertyChanged("ShowIconInRow");
            }
        }

		/// <summary>
		/// Writes control as XML element.
		/// </summary>
		/// <param name="xmlWriter">XML writer.</param>
        /// <param name="configurationForm">Configuration form.</param>
		public override void WriteXml(XmlWriter xmlWriter, ConfigurationForm configurationForm)
		{
			xmlWriter.WriteStartElement("COLUMN");
			xmlWriter.WriteAttributeString("ID", Id);

			View v = CommonProperty["View"] as View;
			// Parent is expected to be a DesignGridTable, and its TextAlign is written to ALIGN as
			// the enum's integer value.
			int align = (int)(Parent as DesignGridTable).CommonProperty["TextAlign"];

			if (v.Type == ViewType.Text)
			{
				xmlWriter.WriteAttributeString("TEXT", v.Value);
			}

			else if (v.Type == ViewType.Dictionary)
			{
				xmlWriter.WriteAttributeString("DICT", v.Value);
			}

			// DATAMEMBER is written only when the parent grid's type is Data.
			if ((GridType)(Parent as DesignGridTable).CommonProperty["GridType"] == GridType.Data)
			{
				xmlWriter.WriteAttributeString("DATAMEMBER", (string)CommonProperty["DataMember"]);
			}

			// WIDTH is the width that GetColumnWidth resolves from the parent's width. WTYPE and
			// WVALUE keep the raw ColumnWidth setting as its type number and its value.
			xmlWriter.WriteAttributeString("WIDTH", GetColumnWidth((Parent as DesignGridTable).Width).ToString());
            xmlWriter.WriteAttributeString("WTYPE", ((int)this.ColumnWidth.Type).ToString());
            xmlWriter.WriteAttributeString("WVALUE", this.ColumnWidth.Value.ToString());
			xmlWriter.WriteAttributeString("ALIGN", align.ToString());
			xmlWriter.WriteAttributeString("VISIBLE", (Visible ? "1" : "0"));

            //Вместо Data_Type в формате используется первый символ в наименовании типа(Num - N, Character - C, Bin - B, Graphic - G)
			xmlWriter.WriteAttributeString("TYPE", (string)CommonProperty["Type"]);
			xmlWriter.WriteAttributeString("SHOWICONINROW", ShowIconInRow ? "1" : "0");
			// An empty icon leaves out both icon attributes.
			if (!Icon.IsEmpty())
			{
				xmlWriter.WriteAttributeString("HEADIMAGELIST", Icon.ImageList.Id);
				xmlWriter.WriteAttributeString("HEADICONNUM", Icon.IconIndex.ToString());
			}

			//Column Location
			string location = "SameColumn";
			// A Location value outside the three cases keeps the "SameColumn" default.
			switch ((ColumnLocation)CommonProperty["Location"])
			{
				case ColumnLocation.SameColumn:
					location = "SameColumn";
					break;

				case ColumnLocation.OnNextRow:
					location = "OnNextRow";
					break;

				case ColumnLocation.NewColumn:
					location = "NewColumn";
					break;
			}
			xmlWriter.WriteAttributeString("LOCATION", location);

			xmlWriter.WriteEndElement();
		}

		public override DesignElement CopyTo()
		{
			// Icon and ColumnWidth are cloned, so the copy and the source share neither.
			return new DesignGridTableColumn(Id)
				{
					Height = Height,
					Width = Width,
					X = X,
					Y = Y,
					ColumnWidth = ColumnWidth.Clone() as ColumnWidth,
					Visible = Visible,
					Icon = (IconPointer) Icon.Clone(),
                    ShowIconInRow = ShowIconInRow
				};
		}
	}
}
