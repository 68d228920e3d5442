/*
 * Describes a group box form element: a frame whose caption is a View holding either literal text
 * or a dictionary key. The constructor fills kv from the group-box event templates and picks a
 * default handler. WriteXml turns the element into one GROUPBOX tag with its id, enabled flag,
 * order, caption and each handler that has a procedure name. Equals adds a View comparison to the
 * base comparison. CopyTo carries over only the id, Enabled and a cloned View.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;

using System.Xml;

using Configurator.Configuration.Components.DesignEditor;
using Configurator.Configuration.Design;
using Configurator.UI.Utils;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.Configuration;

namespace Configurator.Configuration.FormElements
{
    [Serializable]
	public class FormGroupBox : FormElement, IUniqName, ISupportsContextHelp, IPropertyHelpBase
	{
        /// <summary>
        /// Представление формируемого объекта в произвольной рамке
        /// </summary>
	    [Property(DisplayName = "Prop_View",
	        Category = "Prop_Interface",
            Description = "Prop_ViewDescription",
	        TypeConverter = typeof (ViewTypeConverter),
	        Editor = typeof (DictionaryValueEditor),
	        HelpTopicPath = "View")]
	    public View View
		{
            get { return m_View; }
		    set
		    {
		        // Only a different instance raises the change notification. Assigning the same
		        // View object back, even after editing it in place, raises nothing.
		        if (!ReferenceEquals(m_View, value))
		        {
		            this.m_View = value;
		            OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("View"));
		        }
		    }
		}
	    /// <summary>
	    /// Starts as a fresh View rather than null, because WriteXml reads its Type directly.
	    /// </summary>
	    private View m_View = new View();

        public FormGroupBox(string id)
            : base(id)
        {
            // For each group-box event template, one ScriptEventHandler with no procedure is added
            // to kv. The first entry of kv becomes the default handler, or null when kv is empty.
            foreach(var eventHandler in EventProcedureTemplates.GroupBoxEvents)
                kv.Add(new ScriptEventHandler(eventHandler, null));
            
            _defaultScriptEventHandler = kv.FirstOrDefault();
        }

        public override void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("GROUPBOX");
            xmlWriter.WriteAttributeString("ID", this.Id);
            // Position and size are written as fixed zeros; this tag does not store the group
            // box's real geometry.
            xmlWriter.WriteAttributeString("L", "0");
            xmlWriter.WriteAttributeString("T", "0");
            xmlWriter.WriteAttributeString("W", "0");
            xmlWriter.WriteAttributeString("H", "0");
            // DISABLED is the inverse of Enabled: "1" when the element is disabled, "0" otherwise.
            xmlWriter.WriteAttributeString("DISABLED", this.Enabled ? "0" : "1");
            xmlWriter.WriteAttributeString("ORDER", Order.ToString());

            // The caption goes to TEXT for a literal and to DICT for a dictionary key. Any other
            // view type writes neither attribute.
            if (this.m_View.Type == ViewType.Text)
                xmlWriter.WriteAttributeString("TEXT", this.View.Value);
            else if (this.m_View.Type == ViewType.Dictionary)
                xmlWriter.WriteAttributeString("DICT", this.View.Value);

            // Each event becomes its own attribute, named by the event type's XMLAttribute. It is
            // written only when a procedure name is set.
            foreach (var script in kv)
            {
                if (!string.IsNullOrEmpty(script.EventHandler))
                    xmlWriter.WriteAttributeString(script.EventType.XMLAttribute, script.EventHandler);
            }

            xmlWriter.WriteEndElement();
        }

        #region Область описания методов, реализующих интерфейс IUniqName

        /// <summary>
        /// Основное имя экземпляра
        /// </summary>
        public string BaseName
        {
            // Localized prefix that GetNewItemId(IUniqName) numbers to build ids such as prefix1,
            // prefix2.
            get { return Program.Language["UN_groupbox"]; }
        }

        #endregion Область описания методов, реализующих интерфейс IUniqName

        #region Область описания методов, реализуемых базовым классом FormElement

        public override FormElement CopyTo()
        {
            // Only Id, Enabled and a clone of View are copied. The copy's event handlers are
            // whatever its constructor sets up.
            return new FormGroupBox(this.Id) { Enabled = this.Enabled, View = this.View.Clone() as View };
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is FormGroupBox))
                return false;

            var groupBox = (FormGroupBox)obj;

            // Equal only when the base comparison holds and both views are equal.
            return base.Equals(obj) && this.View.Equals(groupBox.View);
        }

        #endregion Область описания методов, реализуемых базовым классом FormElement

        #region Область описания методов, реализующих интерфейс IRichWhatIsThisSupport

        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand("GroupBox");
        }

        #endregion Область описания методов, реализующих интерфейс IRichWhatIsThisSupport


        #region Область описания методов, реализующих интерфейс IPropertyHelpBase

        public string PropertyHelpBasePath
        {
            get { return "Configurator.FormElements.GroupBox"; }
        }

        #endregion Область описания методов, реализующих интерфейс IPropertyHelpBase

        #region Область описания методов, реализуемых базовым классом ITypedElement

        /// <summary>
        /// Представление типа элемента для свойства Element.TypeName, специфичное для каждого типа элемента
        /// </summary>
        public override string TypeName
        {
            get { return Program.Language["T_GroupBox"]; }
        }

        #endregion Область описания методов, реализуемых базовым классом ITypedElement
    }
}
