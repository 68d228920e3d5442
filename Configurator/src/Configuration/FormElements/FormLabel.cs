/*
 * Models a static label on a configuration form. Its caption comes from a View holding either text
 * or a dictionary reference, and alignment, border and mnemonic-prefix settings raise
 * property-changed notifications only when their values actually change. WriteXml writes these as
 * attributes of a STATIC element, together with any named event handlers. The constructor fills
 * the inherited handler list kv with one unnamed handler per label event template. CopyTo and
 * Equals work on the same settings, and View is deep-copied through Clone.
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
	public class FormLabel : FormElement, IUniqName, ISupportsContextHelp, IPropertyHelpBase
	{
		#region Properties

		/// <summary>
		/// Starts as a fresh View, so a new label always has a non-null view for WriteXml and
		/// Equals.
		/// </summary>
		protected View m_View = new View();

		[Property(DisplayName = "Prop_View", Category = "Prop_Interface",
			Description = "Prop_ViewDescription", TypeConverter = typeof(ViewTypeConverter),
			Editor = typeof(DictionaryValueEditor), Order = 20, HelpTopicPath = "View")]
		public View View
		{
			get { return m_View; }
			set
			{
				m_View = value;
				OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("View"));
			}
		}

		/// <summary>
		/// Defaults to Left, so a new label writes LEFT="1".
		/// </summary>
		private TextAlign m_TextAlign = TextAlign.Left;

		[Property(DisplayName = "Prop_TextAlign", Category = "Prop_Interface", 
			Description = "Prop_TextAlignDescription", TypeConverter = typeof(EnumTypeConverter),
			HelpTopicPath = "TextAlign")]
		public TextAlign TextAlign
		{
			get { return m_TextAlign; }
			set
			{
				// Reassigning the current value raises no notification.
				if (m_TextAlign != value)
				{
					m_TextAlign = value;
					OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("TextAlign"));
				}
			}
		}

		/// <summary>
		/// Written as NOPREFIX, "1" when true.
		/// </summary>
		private bool m_NoPrefix = false;

		[Property(DisplayName = "Prop_NoPrefix", Category = "Prop_Behavior",
			Description = "Prop_NoPrefixDescription", TypeConverter = typeof(BooleanTypeConverter),
			HelpTopicPath = "UseMnemonic")]
		public bool NoPrefix
		{
			get { return m_NoPrefix; }
			set
			{
				if (m_NoPrefix != value)
				{
					m_NoPrefix = value;
					OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("NoPrefix"));
				}
			}
		}

		/// <summary>
		/// Defaults to false, so a new label writes BORDER="0".
		/// </summary>
		private bool m_Border = false;

		[Property(DisplayName = "Prop_Border", Category = "Prop_Interface", TypeConverter = typeof(BooleanTypeConverter),
			Description = "Prop_BorderDescription", HelpTopicPath = "Border")]
		public bool Border
		{
			get { return m_Border; }
			set
			{
				if (m_Border != value)
				{
					m_Border = value;
					OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("Border"));
				}
			}
		}

		#endregion Properties

		#region Code

		public FormLabel(string id)
			: base(id)
		{
			// Handlers start unnamed and are written only after a name is assigned; the first one
			// becomes the default, or null if there are no templates.
			foreach (var evTemplate in EventProcedureTemplates.LabelEvents)
			{
				kv.Add(new ScriptEventHandler(evTemplate, null));
			}
			_defaultScriptEventHandler = kv.FirstOrDefault();
		}

		public override void WriteXml(XmlWriter xmlWriter)
		{
			// Geometry is always "0", and the caption is written only for the Text and Dictionary
			// view types.
			xmlWriter.WriteStartElement("STATIC");
			xmlWriter.WriteAttributeString("ID", Id);
			xmlWriter.WriteAttributeString("L", "0");
			xmlWriter.WriteAttributeString("T", "0");
			xmlWriter.WriteAttributeString("W", "0");
			xmlWriter.WriteAttributeString("H", "0");
			xmlWriter.WriteAttributeString("DISABLED", Enabled ? "0" : "1");
			xmlWriter.WriteAttributeString("BORDER", Border ? "1" : "0");
			xmlWriter.WriteAttributeString("ORDER", Order.ToString());

			if (View.Type == ViewType.Text)
				xmlWriter.WriteAttributeString("TEXT", View.Value);
			else if (View.Type == ViewType.Dictionary)
				xmlWriter.WriteAttributeString("DICT", View.Value);

			// A TextAlign value other than Left, Center or Right writes no alignment attribute.
			if (TextAlign == TextAlign.Left)
			{
				xmlWriter.WriteAttributeString("LEFT", "1");
			}
			else if (TextAlign == TextAlign.Center)
			{
				xmlWriter.WriteAttributeString("CENTER", "1");
			}
			else if (TextAlign == TextAlign.Right)
			{
				xmlWriter.WriteAttributeString("RIGHT", "1");
			}

			xmlWriter.WriteAttributeString("NOPREFIX", NoPrefix ? "1" : "0");
			// Fixed value that no property controls.
			xmlWriter.WriteAttributeString("LEFTNOWORDWRAP", "0");

			foreach (ScriptEventHandler seh in kv)
			{
				// Handlers with a null or empty name are skipped; the attribute name comes from
				// the event type.
				if (!string.IsNullOrEmpty(seh.EventHandler))
				{
					xmlWriter.WriteAttributeString(seh.EventType.XMLAttribute, seh.EventHandler);
				}
			}

			xmlWriter.WriteEndElement();
		}

		public string BaseName
		{
			get { return Program.Language["UN_label"]; }
		}

		public override FormElement CopyTo()
		{
			// The View is cloned so that the copy and the original do not share one caption
			// object; handler names are not carried over.
			return new FormLabel(Id)
			{
				Enabled = Enabled,
				NoPrefix = NoPrefix,
				Border = Border,
				TextAlign = TextAlign,
				View = View.Clone() as View
			};
		}

		public override bool Equals(object obj)
		{
			if ((obj == null) || (!(obj is FormLabel)))
				return false;
			else
			{
				var elem = (FormLabel)obj;

				// Besides the base state, compares the three flags and the View by value through
				// View.Equals.
				return base.Equals(obj)
					&& (NoPrefix.Equals(elem.NoPrefix))
					&& (Border.Equals(elem.Border))
					&& (View.Equals(elem.View))
					&& (TextAlign.Equals(elem.TextAlign));
			}
		}

		public HelpCommand GetCommand()
		{
			return HelpCommand.CreateTopicCommand("Label");
		}

		/// <summary>
		/// Prefix for the per-property HelpTopicPath values such as "UseMnemonic".
		/// </summary>
		public string PropertyHelpBasePath
		{
			get
			{
				return "Configurator.FormElements.Label";
			}
		}

		public override string TypeName
		{
			get { return Program.Language["T_Label"]; }
		}

		#endregion Code
	}
}
