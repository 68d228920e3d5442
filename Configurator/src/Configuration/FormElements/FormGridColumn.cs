/*
 * Models a column of a grid form element and writes it as a COLUMN element. The caption comes from
 * View as either literal text or a dictionary reference, width settings are fixed, and alignment
 * is taken from the parent grid. Equality and copying cover View and Type.
 */
using System;
using System.Xml;
using Configurator.Configuration.Design;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeEditors;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;

namespace Configurator.Configuration.FormElements
{
	[Serializable]
	class FormGridColumn : FormBaseColumn
	{
		#region Properties

		/// <summary>
		/// Location raises no change notification and is not written, copied or compared by this
		/// class.
		/// </summary>
		private ColumnLocation _location;

		[Property(DisplayName = "Prop_ColumnLocation", Category = "Prop_Properties",
			TypeConverter = typeof(EnumTypeConverter),
			Description = "Prop_ColumnLocationDescription")]
		public ColumnLocation Location
		{
			get { return _location; }
			set
			{
				_location = value;
			}
		}

		#endregion Properties

		#region Code

		public FormGridColumn(string id)
			: base(id) { }

		public override FormElement CopyTo()
		{
			// View is cloned so edits to the copy's view do not reach the original; Location is
			// not copied.
			return new FormGridColumn(Id)
			{
				Type = Type,
				View = View.Clone() as View
			};
		}

		public override bool Equals(object obj)
		{
			if ((obj == null) || (!(obj is FormGridColumn)))
				return false;
			else
			{
				FormGridColumn elem = (FormGridColumn)obj;

				// Type is compared in a null-safe way, so two null types count as equal; View must
				// be non-null on this instance.
				return base.Equals(obj) &&
					(View.Equals(elem.View))
					&& ((Type == null && elem.Type == null)
						|| (Type != null && Type.Equals(elem.Type)));
			}
		}

		public override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("COLUMN");
			xmlWriter.WriteAttributeString("ID", Id);

			// View types other than Text and Dictionary write neither TEXT nor DICT.
			if (View.Type == ViewType.Text)
				xmlWriter.WriteAttributeString("TEXT", View.Value);
			else if (View.Type == ViewType.Dictionary)
				xmlWriter.WriteAttributeString("DICT", View.Value);

			xmlWriter.WriteAttributeString("WIDTH", "70");
			xmlWriter.WriteAttributeString("WTYPE", "0");
			xmlWriter.WriteAttributeString("WVALUE", "70");

			// The parent is cast to FormGrid, so a non-null parent of any other type throws here.
			// Without a parent, no ALIGN attribute is written.
			if (Parent != null)
				xmlWriter.WriteAttributeString("ALIGN", ((int)((FormGrid)Parent).TextAlign).ToString());

			xmlWriter.WriteAttributeString("VISIBLE", "1");
			xmlWriter.WriteAttributeString("TYPE", Type);
			xmlWriter.WriteEndElement();
		}

		#endregion Code
	}
}
