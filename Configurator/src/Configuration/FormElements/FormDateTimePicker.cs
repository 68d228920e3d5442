/*
 * Models a date/time picker on a configuration form. Designer-editable flags (full year, show
 * time, border) and an optional data source raise property-changed notifications. WriteXml writes
 * those flags as "1"/"0" attributes of a DATETIME element, and CopyTo and Equals work on the same
 * flags. The constructor fills the inherited handler list kv with one unnamed handler per
 * date/time picker event template, and WriteXml later emits only the handlers that have been given
 * a name. Binding is offered only when the parent is a ConfigurationForm, a check made in both
 * AvailableDataSources and IsBindingAvailable.
 */
using System.Collections.Generic;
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
	[System.Serializable]
	public class FormDateTimePicker : FormElement, IUniqName, ISupportsContextHelp, IBindable, IPropertyHelpBase
	{
		#region Properties

		/// <summary>
		/// False gives a two-digit "yy" year in CustomFormat and writes FULLYEAR="0".
		/// </summary>
		private bool m_fullYear = false;

		[Property(Category = "Prop_Interface", DisplayName = "Prop_FormatYear",
			Description = "Prop_FormatYearDescription", TypeConverter = typeof(FormatYearConverter),
			HelpTopicPath = "YearFormat")]
		public bool FullYear
		{
			get { return m_fullYear; }
			set
			{
				m_fullYear = value;
				// Notifies on every assignment, even when the value is unchanged; Border below
				// notifies only on a real change.
				OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("FullYear"));
			}
		}

		/// <summary>
		/// False leaves the time part out of CustomFormat and writes TIME="0".
		/// </summary>
		private bool m_showTime = false;

		[Property(Category = "Prop_Interface", DisplayName = "Prop_ShowTime",
			Description = "Prop_ShowTimeDescription", TypeConverter = typeof(BooleanTypeConverter),
			HelpTopicPath = "ShowTime")]
		public bool ShowTime
		{
			get { return m_showTime; }
			set
			{
				m_showTime = value;
				OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("ShowTime"));
			}
		}

		[Property(DisplayName = "Prop_Border", Category = "Prop_Interface", TypeConverter = typeof(BooleanTypeConverter),
			Description = "Prop_BorderDescription", HelpTopicPath = "Border")]
		public bool Border
		{
			get { return m_Border; }
			set
			{
				// Skipping equal values means reassigning the current value raises no
				// notification.
				if (m_Border != value)
				{
					m_Border = value;
					OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("Border"));
				}
			}
		}

		/// <summary>
		/// Defaults to true, so a new picker writes BORDER="1".
		/// </summary>
		private bool m_Border = true;

		/// <summary>
		/// Пользовательский формат для времени.
		/// </summary>
		public string CustomFormat
		{
			get { return GetCustomFormat(); }
		}

		/// <summary>
		/// Builds the format from the two flags, for example FullYear=true and ShowTime=true give
		/// "dd.MM.yyyy HH:mm". With both false the result is "dd.MM.yy " with a trailing space,
		/// because the separating space is appended even when the time part is empty.
		/// </summary>
		private string GetCustomFormat()
		{
			var format = "yy";
			if (FullYear)
			{
				format = "yyyy";
			}

			var time = string.Empty;
			if (ShowTime)
			{
				time = "HH:mm";
			}

			return "dd.MM." + format + " " + time;
		}
 
		/// <summary>
		/// Null or empty means unbound, and WriteXml then omits the DATASOURCE attribute.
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
			// Constant, so this element is only ever bound to requisite-type sources.
			get { return SourceNodeType.Requisite; }
		}

		public IEnumerable<INode> AvailableDataSources
		{
			get
			{
				// Returns null, not an empty sequence, when the element is not inside a
				// ConfigurationForm, so callers must check for null.
				return (Parent == null || !(Parent is ConfigurationForm))
					? null
					: BindingHelper.GetAvailableRequisiteDataSources((ConfigurationForm) Parent);
			}
		}

		/// <summary>
		/// Определяет возможность привязки текущего элемента формы.
		/// </summary>
		public bool IsBindingAvailable
		{
			get
			{
				// Outside a ConfigurationForm this is false without consulting BindingHelper;
				// inside one, BindingHelper decides for the whole form.
				return Parent != null && Parent is ConfigurationForm
					? BindingHelper.CanBindFormElement((ConfigurationForm) Parent)
					: false;
			}
		}

		#endregion Properties

		#region Code

		public FormDateTimePicker(string id)
			: base(id)
		{
			// Each handler starts with a null name, so none of them is written to XML until a name
			// is assigned.
			foreach (var evTemplate in EventProcedureTemplates.DateTimePickerEvents)
			{
				kv.Add(new ScriptEventHandler(evTemplate, null));
			}
			// Null when the template list is empty.
			_defaultScriptEventHandler = kv.FirstOrDefault();
		}

		public override void WriteXml(XmlWriter xmlWriter)
		{
			// Position and size are always written as "0"; DISABLED is the inverse of Enabled.
			xmlWriter.WriteStartElement("DATETIME");
			xmlWriter.WriteAttributeString("ID", Id);
			xmlWriter.WriteAttributeString("L", "0");
			xmlWriter.WriteAttributeString("T", "0");
			xmlWriter.WriteAttributeString("W", "0");
			xmlWriter.WriteAttributeString("H", "0");
			xmlWriter.WriteAttributeString("DISABLED", Enabled ? "0" : "1");
			xmlWriter.WriteAttributeString("BORDER", Border ? "1" : "0");
			xmlWriter.WriteAttributeString("TIME", ShowTime ? "1" : "0");
			xmlWriter.WriteAttributeString("FULLYEAR", FullYear ? "1" : "0");
			xmlWriter.WriteAttributeString("ORDER", Order.ToString());

			if (!string.IsNullOrEmpty(DataSource))
				xmlWriter.WriteAttributeString("DATASOURCE", DataSource);

			foreach (ScriptEventHandler seh in kv)
			{
				// The attribute name comes from the handler's event type, and the value is the
				// handler name.
				if (!string.IsNullOrEmpty(seh.EventHandler))
				{
					xmlWriter.WriteAttributeString(seh.EventType.XMLAttribute, seh.EventHandler);
				}
			}
			xmlWriter.WriteEndElement();
		}


		public string BaseName
		{
			get { return Program.Language["UN_datetimepicker"]; }
		}

		/// <summary>
		/// The copy gets fresh unnamed handlers from the constructor and a null DataSource; only
		/// Id, Enabled and the three flags carry over.
		/// </summary>
		public override FormElement CopyTo()
		{
			return new FormDateTimePicker(Id)
			{
				Enabled = Enabled,
				FullYear = FullYear,
				Border = Border,
				ShowTime = ShowTime,
			};
		}

		/// <summary>
		/// DataSource and handlers take no part in the comparison; only the base state and the
		/// three flags do.
		/// </summary>
		public override bool Equals(object obj)
		{
			if ((obj == null) || (!(obj is FormDateTimePicker)))
				return false;
			else
			{
				FormDateTimePicker elem = (FormDateTimePicker)obj;

				return base.Equals(obj)
					&& (Border.Equals(elem.Border))
					&& (FullYear.Equals(elem.FullYear))
					&& (ShowTime.Equals(elem.ShowTime));
			}
		}

		/// <summary>
		/// Stays consistent with Equals as long as the base Equals and GetHashCode agree, because
		/// equality here also requires base.Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}


		public HelpCommand GetCommand()
		{
			return HelpCommand.CreateTopicCommand("DateTimePicker");
		}

		/// <summary>
		/// Prefix for the per-property HelpTopicPath values such as "YearFormat".
		/// </summary>
		public string PropertyHelpBasePath
		{
			get
			{
				return "Configurator.FormElements.DateTimePicker";
			}
		}

		public override string TypeName
		{
			get { return Program.Language["T_DateTimePicker"]; }
		}

		#endregion Code
	}
}
