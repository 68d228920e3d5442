/*
 * Represents an HTML document form element and writes it to XML. The constructor fills the handler
 * list kv with one ScriptEventHandler per template in EventProcedureTemplates.HtmlDocumentEvents,
 * and picks the first one as the default. WriteXml then writes an HTMLDOCUMENT element holding the
 * border flag, the disabled flag, the order and each event handler that has a name. BaseName and
 * TypeName are looked up in Program.Language.
 */
using System;
using System.Linq;
using System.Xml;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.Configuration.Design;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;

namespace Configurator.Configuration.FormElements
{
    /// <summary>
    /// HTML view control that uses the HTML document event templates.
    /// </summary>
    [Serializable]
    internal class FormHTMLDocument : FormElement, IUniqName
    {
        public FormHTMLDocument(string id)
            : base(id)
        {
            // Handlers are added in template order, each with a null handler name. If the template
            // list is empty, FirstOrDefault leaves the default handler null.
            foreach (var eventTemplate in EventProcedureTemplates.HtmlDocumentEvents)
            {
                kv.Add(new ScriptEventHandler(eventTemplate, null));
            }
            _defaultScriptEventHandler = kv.FirstOrDefault();
        }

        private bool m_Border;

        [Property(DisplayName = "Prop_Border",
            Category = "Prop_Interface",
            TypeConverter = typeof(BooleanTypeConverter),
            Description = "Prop_BorderDescription",
            HelpTopicPath = "Border")]
        public bool Border
        {
            get { return m_Border; }
            set
            {
                // PropertyChanged is raised only when the value actually changes, unlike Border on
                // the other controls.
                if (m_Border != value)
                {
                    m_Border = value;
                    OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("Border"));
                }
            }
        }

        #region Implementation of IDrawElement

        public override void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("HTMLDOCUMENT");

            xmlWriter.WriteAttributeString("ID", Id);
            // Position and size are always written as the constant "0", whatever the element's
            // state.
            xmlWriter.WriteAttributeString("L", "0");
            xmlWriter.WriteAttributeString("T", "0");
            xmlWriter.WriteAttributeString("W", "0");
            xmlWriter.WriteAttributeString("H", "0");
            xmlWriter.WriteAttributeString("BORDER", Border ? "1" : "0");
            // DISABLED is the inverse of Enabled, so an enabled element writes "0".
            xmlWriter.WriteAttributeString("DISABLED", Enabled ? "0" : "1");
            xmlWriter.WriteAttributeString("ORDER", Order.ToString());

            // Events with a null or empty handler name are skipped, so an unassigned event adds no
            // attribute. An assigned event is written under its template's XMLAttribute name.
            foreach (var eventHandler in kv)
            {
                if (!string.IsNullOrEmpty(eventHandler.EventHandler))
                {
                    xmlWriter.WriteAttributeString(eventHandler.EventType.XMLAttribute,
                        eventHandler.EventHandler);
                }
            }

            xmlWriter.WriteEndElement();
        }
        #endregion

        #region Implementation of IUniqName

        public string BaseName
        {
            get
            {
                // The name comes from the current language table under the key "UN_HtmlDocument".
                return Program.Language["UN_HtmlDocument"];
            }
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// The copy keeps Id and Enabled, but its constructor builds fresh handlers with null
        /// names, so assigned handler names are not carried over.
        /// </summary>
        public override FormElement CopyTo()
        {
            // Border is not copied, so the copy keeps the default of false.
            return new FormHTMLDocument(Id) { Enabled = Enabled };
        }

        #endregion

        public override bool Equals(object obj)
        {
            // Only another FormHTMLDocument can be equal; the rest of the comparison is left to
            // base.Equals.
            if ((obj == null) || !(obj is FormHTMLDocument))
            {
                return false;
            }
            var b = (FormHTMLDocument) obj;
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // The hash comes from the Id alone, while equality goes through base.Equals.
            return m_Id.GetHashCode();
        }

        public override string TypeName => Program.Language["T_HtmlDocument"];
    }
}
