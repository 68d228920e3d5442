/*
 * Models a text edit box on a configuration form. Designer-editable text, behaviour and
 * numeric-input settings raise property-changed notifications, and WriteXml writes them as
 * attributes of an EDIT element. The Number flag splits the settings into two groups: numeric mode
 * writes SIGN and MAXFRACTLEN, while text mode writes MAXSTRINGLEN. The nested type converter
 * applies the same split in the property grid by hiding whichever group does not apply. Setting
 * IsMultiline clears IsPassword, and the converter also hides IsPassword while multiline is on.
 * Binding to a requisite data source is offered only inside a ConfigurationForm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.Configuration.Design;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.CustomTypeEditors;
using Configurator.UI.Utils;

namespace Configurator.Configuration.FormElements
{
	/// <summary>
	/// This converter is what hides the Number-dependent properties and IsPassword in the property
	/// grid.
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(DesignEditBoxTypeConverter))]
	[Serializable]
	internal class FormEditBox : FormElement, IUniqName, ISupportsContextHelp, IBindable, IPropertyHelpBase
	{
		#region Properties

		public FormEditBox(string id)
			: base(id)
		{
			// One unnamed handler is added per edit-box event template; the first becomes the
			// default, or null if there are none.
			foreach (var evTemplate in EventProcedureTemplates.EditEvents)
			{
				kv.Add(new ScriptEventHandler(evTemplate, null));
			}
			_defaultScriptEventHandler = kv.FirstOrDefault();
		}

		public string BaseName
		{
			get { return Program.Language["UN_edit"]; }
		}

		/// <summary>
		/// Has no initializer, so it starts at the enum's zero value until set.
		/// </summary>
		private TextAlign m_textAlign;

		[Property(DisplayName = "Prop_TextAlign", Category = "Prop_Interface", 
			Description = "Prop_TextAlignDescription", TypeConverter = typeof(EnumTypeConverter),
			HelpTopicPath = "TextAlign")]
		public TextAlign TextAlign
		{
			get { return m_textAlign; }
			set
			{
				m_textAlign = value;
				OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("TextAlign"));
			}
		}

		private bool m_isPassword = false;

		[Property(DisplayName = "Prop_IsPassword", Category = "Prop_Behavior",
			Description = "Prop_PasswordDescription", TypeConverter = typeof(BooleanTypeConverter),
			HelpTopicPath = "Password")]
		public bool IsPassword
		{
			get { return m_isPassword; }
			set
			{
				m_isPassword = value;
				OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("IsPassword"));
			}
		}

		private bool m_isMultiline = false;

		[Property(DisplayName = "Prop_IsMultiline", Category = "Prop_Behavior",
			Description = "Prop_MultilineDescription", TypeConverter = typeof(BooleanTypeConverter),
			HelpTopicPath = "Multiline")]
		public bool IsMultiline
		{
			get { return m_isMultiline; }
			set
			{
				m_isMultiline = value;
				// Turning multiline on clears IsPassword through its setter, so IsPassword's
				// notification fires before IsMultiline's. Turning multiline off leaves IsPassword
				// unchanged.
				if (m_isMultiline)
					IsPassword = false;
				OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("IsMultiline"));
			}
		}

		private bool m_isReadOnly = false;

		[Property(DisplayName = "Prop_IsReadOnly", Category = "Prop_Behavior",
			Description = "Prop_ReadOnlyDescription", TypeConverter = typeof(BooleanTypeConverter),
			HelpTopicPath = "ReadOnly")]
		public bool IsReadOnly
		{
			get { return m_isReadOnly; }
			set
			{
				m_isReadOnly = value;
				OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("IsReadOnly"));
			}
		}

		/// <summary>
		/// Starts at the enum's zero value; only Lower or Upper produce an XML attribute.
		/// </summary>
		private CharacterCase m_CharacterCase;

		[Property(DisplayName = "Prop_CharacterCase", Category = "Prop_Behavior",
			Description = "Prop_CharacterCaseDescription", TypeConverter = typeof(EnumTypeConverter),
			HelpTopicPath = "CharacterCase")]
		public CharacterCase CharacterCase
		{
			get { return m_CharacterCase; }
			set
			{
				m_CharacterCase = value;
				OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("CharacterCase"));
			}
		}

		/// <summary>
		/// Selects which length settings are written and shown: true uses Sign and MaxFractLen,
		/// false uses MaxStringLen.
		/// </summary>
		private bool m_Number = false;

		[Property(DisplayName = "Prop_Number", Category = "Prop_Behavior",
			Description = "Prop_NumberDescription", TypeConverter = typeof(BooleanTypeConverter),
			Order = 1000, HelpTopicPath = "Number")]
		public bool Number
		{
			get { return m_Number; }
			set
			{
				m_Number = value;
				OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("Number"));
			}
		}

		/// <summary>
		/// Defaults to true and is written only when Number is true.
		/// </summary>
		private bool m_Sign = true;

		[Property(DisplayName = "Prop_Sign", Category = "Prop_Behavior",
			Description = "Prop_SignDescription", TypeConverter = typeof(BooleanTypeConverter),
			Order = 1001, HelpTopicPath = "Sign")]
		public bool Sign
		{
			get { return m_Sign; }
			set
			{
				m_Sign = value;
				OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("Sign"));
			}
		}

		/// <summary>
		/// Written only in numeric mode, as MAXFRACTLEN.
		/// </summary>
		private int m_MaxFractLen = 0;

		[Property(DisplayName = "Prop_Precision", Category = "Prop_Behavior",
			Description = "Prop_MaxFractLenDescription", Order = 1002, HelpTopicPath = "Precision")]
		public int MaxFractLen
		{
			get { return m_MaxFractLen; }
			set
			{
				m_MaxFractLen = value;
				OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("MaxFractLen"));
			}
		}

		/// <summary>
		/// Defaults to 16 and is written only in text mode, as MAXSTRINGLEN.
		/// </summary>
		private int m_MaxStringLen = 16;

		[Property(DisplayName = "Prop_MaxStringLen", Category = "Prop_Behavior",
			Description = "Prop_MaxStringLenDescription", Order = 1003, HelpTopicPath = "Length")]
		public int MaxStringLen
		{
			get { return m_MaxStringLen; }
			set
			{
				m_MaxStringLen = value;
				OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("MaxStringLen"));
			}
		}

		/// <summary>
		/// Null or empty means unbound, and no DATASOURCE attribute is written.
		/// </summary>
		private string _dataSource = null;

		/// <summary>
		/// Источник данных.
		/// </summary>
		[Property(DisplayName = "Prop_DataSource", Category = "Prop_Data",
			Description = "Prop_DataSourceDescription",
			FilterProperty = "IsBindingAvailable", FilterValues = new object[] {true}, TypeConverter = typeof(System.ComponentModel.TypeConverter),
			Editor = typeof(DataSourceTypeEditor),
			HelpTopicPath = "DataSource")]
		public string DataSource
		{
			get { return _dataSource; }
			set
			{
				_dataSource = value;
				OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("DataSource"));
			}
		}

		public SourceNodeType SourceNodeType
		{
			get { return SourceNodeType.Requisite; }
		}

		public IEnumerable<INode> AvailableDataSources
		{
			get
			{
				// Returns null rather than an empty sequence when the parent is not a
				// ConfigurationForm.
				return (Parent == null || !(Parent is ConfigurationForm))
					? null
					: BindingHelper.GetAvailableRequisiteDataSources((ConfigurationForm)Parent);
			}
		}

		/// <summary>
		/// Определяет возможность привязки текущего элемента формы.
		/// </summary>
		public bool IsBindingAvailable
		{
			get
			{
				// False outside a ConfigurationForm; inside one, BindingHelper decides.
				return Parent != null && Parent is ConfigurationForm
					? BindingHelper.CanBindFormElement((ConfigurationForm)Parent)
					: false;
			}
		}

		#endregion Properties

		#region Code

		public override void WriteXml(XmlWriter xmlWriter)
		{
			// Geometry is always "0", and WANTRETURN, BORDER, NOHIDESEL, AUTOVSCROLL and
			// AUTOHSCROLL are fixed values that no property controls.
			xmlWriter.WriteStartElement("EDIT");
			xmlWriter.WriteAttributeString("ID", Id);
			xmlWriter.WriteAttributeString("L", "0");
			xmlWriter.WriteAttributeString("T", "0");
			xmlWriter.WriteAttributeString("W", "0");
			xmlWriter.WriteAttributeString("H", "0");
			xmlWriter.WriteAttributeString("MULTILINE", IsMultiline ? "1" : "0");
			xmlWriter.WriteAttributeString("PASSWORD", IsPassword ? "1" : "0");
			xmlWriter.WriteAttributeString("DISABLED", Enabled ? "0" : "1");
			xmlWriter.WriteAttributeString("READONLY", IsReadOnly ? "1" : "0");
			xmlWriter.WriteAttributeString("WANTRETURN", "1");
			xmlWriter.WriteAttributeString("BORDER", "1");
			xmlWriter.WriteAttributeString("NOHIDESEL", "0");
			xmlWriter.WriteAttributeString("AUTOVSCROLL", "1");
			xmlWriter.WriteAttributeString("AUTOHSCROLL", "1");
			xmlWriter.WriteAttributeString("ORDER", Order.ToString());
			// At most one alignment attribute is written; a TextAlign value other than these three
			// writes none.
			if (TextAlign == TextAlign.Left)
			{
				xmlWriter.WriteAttributeString("LEFT", "1");
			}
			else if (TextAlign == TextAlign.Right)
			{
				xmlWriter.WriteAttributeString("RIGHT", "1");
			}
			else if (TextAlign == TextAlign.Center)
			{
				xmlWriter.WriteAttributeString("CENTER", "1");
			}
			// Any case setting other than Lower or Upper writes neither attribute.
			if (CharacterCase == CharacterCase.Lower)
			{
				xmlWriter.WriteAttributeString("LOWERCASE", "1");
			}
			else if (CharacterCase == CharacterCase.Upper)
			{
				xmlWriter.WriteAttributeString("UPPERCASE", "1");
			}

			// For example, Number=true, Sign=false and MaxFractLen=2 give NUMBER="1" SIGN="0"
			// MAXFRACTLEN="2" with no MAXSTRINGLEN. Number=false gives NUMBER="0"
			// MAXSTRINGLEN="16" with the default length.
			xmlWriter.WriteAttributeString("NUMBER", Number ? "1" : "0");
			if (Number)
			{
				xmlWriter.WriteAttributeString("SIGN", Sign ? "1" : "0");
				xmlWriter.WriteAttributeString("MAXFRACTLEN", MaxFractLen.ToString());
			}
			else
			{
				xmlWriter.WriteAttributeString("MAXSTRINGLEN", MaxStringLen.ToString());
			}

			if (!string.IsNullOrEmpty(DataSource))
				xmlWriter.WriteAttributeString("DATASOURCE", DataSource);

			foreach (ScriptEventHandler seh in kv)
			{
				// Handlers with a null or empty name are skipped.
				if (!string.IsNullOrEmpty(seh.EventHandler))
				{
					xmlWriter.WriteAttributeString(seh.EventType.XMLAttribute, seh.EventHandler);
				}
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// IsMultiline is assigned before IsPassword, so the copied IsPassword value overwrites the
		/// one the multiline setter may have just cleared. DataSource and handler names are not
		/// carried over.
		/// </summary>
		public override FormElement CopyTo()
		{
			return new FormEditBox(Id)
			{
				Enabled = Enabled,
				CharacterCase = CharacterCase,
				IsMultiline = IsMultiline,
				IsPassword = IsPassword,
				IsReadOnly = IsReadOnly,
				MaxFractLen = MaxFractLen,
				MaxStringLen = MaxStringLen,
				Number = Number,
				Sign = Sign,
				TextAlign = TextAlign
			};
		}

		/// <summary>
		/// Compares the base state and every copied property; DataSource is not compared.
		/// </summary>
		public override bool Equals(object obj)
		{
			if ((obj == null) || (!(obj is FormEditBox)))
				return false;
			else
			{
				FormEditBox elem = (FormEditBox)obj;

				return base.Equals(obj)
					&& (CharacterCase.Equals(elem.CharacterCase))
					&& (IsMultiline.Equals(elem.IsMultiline))
					&& (IsPassword.Equals(elem.IsPassword))
					&& (IsReadOnly.Equals(elem.IsReadOnly))
					&& (MaxFractLen.Equals(elem.MaxFractLen))
					&& (MaxStringLen.Equals(elem.MaxStringLen))
					&& (Sign.Equals(elem.Sign))
					&& (Number.Equals(elem.Number))
					&& (TextAlign.Equals(elem.TextAlign))
					&& (Number.Equals(elem.Number));
			}
		}

		public override int GetHashCode()
		{
			// Equal edit boxes also share the base hash, provided the base Equals and GetHashCode
			// agree.
			return base.GetHashCode();
		}


		public HelpCommand GetCommand()
		{
			return HelpCommand.CreateTopicCommand("EditBox");
		}

		public string PropertyHelpBasePath
		{
			get
			{
				return "Configurator.FormElements.EditBox";
			}
		}

		public override string TypeName
		{
			get { return Program.Language["T_EditBox"]; }
		}

		/// <summary>
		/// Изменение видимости свойств в зависимости от состояния переменной.
		/// </summary>
		private class DesignEditBoxTypeConverter : CommonTypeConverter
		{
			/// <summary>
			/// Expects value to be a PropertyBag, because its Properties lookup is dereferenced
			/// without a null check. Each descriptor is rebuilt with its own attributes, plus
			/// BrowsableAttribute.No when a visibility rule applies, and is then kept only if it
			/// still matches the requested attribute filter.
			/// </summary>
			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value,
				Attribute[] attributes)
			{
				var baseProperties = TypeDescriptor.GetProperties(value, attributes);
				var resultProperties = new List<PropertyDescriptor>();

				foreach (PropertyDescriptor property in baseProperties)
				{
					// Attributes are copied into a new list so that extra ones can be appended
					// without changing the original descriptor.
					var attributesList = new List<Attribute>();

					foreach (Attribute attr in property.Attributes)
					{
						attributesList.Add(attr);
					}

					//Условная видимость
					var numberProp = (value as PropertyBag).Properties["Number"];
					// If the bag has no Number entry, no Number-based hiding happens. With
					// Number=0, Sign and MaxFractLen are hidden; with Number=1, MaxStringLen and
					// CharacterCase are hidden, matching what WriteXml writes in each mode.
					if (numberProp != null)
					{
						if (property.Name == "Sign" || property.Name == "MaxFractLen")
						{
							if (Convert.ToInt32(numberProp.Value) == 0)
								attributesList.Add(System.ComponentModel.BrowsableAttribute.No);
						}
						else if (property.Name == "MaxStringLen" || property.Name == "CharacterCase")
						{
							if (Convert.ToInt32(numberProp.Value) == 1)
								attributesList.Add(System.ComponentModel.BrowsableAttribute.No);
						}
					}

					// Mirrors the IsMultiline setter: while multiline is on, the password option
					// is not shown.
					if (property.Name == "IsPassword")
					{
						var isMultilineProp = (value as PropertyBag).Properties["IsMultiline"];
						if (isMultilineProp != null && Convert.ToInt32(isMultilineProp.Value) == 1)
							attributesList.Add(System.ComponentModel.BrowsableAttribute.No); 
					}

					var attributesArray = attributesList.ToArray();

					// Against a Browsable(true) filter, a property carrying BrowsableAttribute.No
					// fails the Contains check and is left out of the result.
					if (AttributeCollection.FromExisting(property.Attributes, attributesArray).Contains(attributes))
					{
						resultProperties.Add(
							new CustomPropertyDescriptor(property, attributesArray));
					}
				}

				// Keeps the read-only state of the original collection and passes the result
				// through the base converter's Sort.
				return Sort(new PropertyDescriptorCollection(resultProperties.ToArray(),
					((System.Collections.IList)baseProperties).IsReadOnly));
			}
		}

		#endregion Code
	}
}
