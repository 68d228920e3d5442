/*
 * Models a list control on an edit form, whose caption (View), visual style and multiline flag are
 * edited through property-grid attributes. Each setter raises a property-change notification. The
 * constructor attaches one empty handler per selection-box event template, and WriteXml writes
 * everything into a single SELECTIONBOX element. CopyTo carries over Enabled, View, VisualStyle
 * and Multiline, but not event handlers or Order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.Configuration.Design;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;

namespace Configurator.Configuration.FormElements
{
    /// <summary>
    /// Представляет список (используется на формах редактирования).
    /// </summary>
    [Serializable]
    public class FormSelectionBox : FormElement, IUniqName
    {
        /// <summary>
        /// Стиль представления списка.
        /// </summary>
        protected SelectionBoxVisualStyle m_VisualStyle;

        /// <summary>
        /// Многстрочный список или нет.
        /// </summary>
        protected bool m_Multiline;

        /// <summary>
        /// Starts as a new View, so WriteXml and Equals can read View on a fresh box without it
        /// being null.
        /// </summary>
        protected View m_View = new View();

        public FormSelectionBox(string id)
            : base(id)
        {
            // Every selection-box event starts without a handler.
            foreach (EventProcedureTemplate eventparam in EventProcedureTemplates.SelectionBoxEvents)
            {
                kv.Add(new ScriptEventHandler(eventparam, null));
            }

            // The first event becomes the default handler, or null if there are no templates.
            _defaultScriptEventHandler = kv.FirstOrDefault();
        }

        [Property(DisplayName = "Prop_View", Category = "Prop_Interface", Description = "Prop_ViewDescription", TypeConverter = typeof(ViewTypeConverter), Editor = typeof(DictionaryValueEditor), Order = 20, HelpTopicPath = "View")]
        public View View
        {
            get { return m_View; }
            set
            {
                m_View = value;
                OnPropertyChanged(new PropertyChangedEventArgs("View"));
            }
        }
        [Property(DisplayName = "Prop_SelectionBoxVisualStyle", Category = "Prop_Interface",
             Description = "Prop_SelectionBoxVisualStyleDescription",
             TypeConverter = typeof(EnumTypeConverter))]
        public SelectionBoxVisualStyle VisualStyle
        {
            get { return m_VisualStyle; }
            set
            {
                m_VisualStyle = value;
                OnPropertyChanged(new PropertyChangedEventArgs("VisualStyle"));
            }
        }

        [Property(DisplayName = "Prop_IsMultiline", Category = "Prop_Interface",
                         TypeConverter = typeof(BooleanTypeConverter))]
        public bool Multiline
        {
            get { return m_Multiline; }
            set
            {
                m_Multiline = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Multiline"));
            }
        }

        public override void WriteXml(System.Xml.XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("SELECTIONBOX");
            xmlWriter.WriteAttributeString("ID", Id);
            xmlWriter.WriteAttributeString("L", "0"); // compatibility
            xmlWriter.WriteAttributeString("T", "0"); // compatibility
            xmlWriter.WriteAttributeString("W", "0"); // compatibility
            xmlWriter.WriteAttributeString("H", "0"); // compatibility
            xmlWriter.WriteAttributeString("DISABLED", Enabled ? "0" : "1");
            xmlWriter.WriteAttributeString("ORDER", this.Order.ToString());
            // A text caption goes to TEXT and a dictionary key to DICT. Any other view type writes
            // no caption attribute.
            switch (this.View.Type)
            {
                case ViewType.Text:
                    xmlWriter.WriteAttributeString("TEXT", this.View.Value);
                    break;
                case ViewType.Dictionary:
                    xmlWriter.WriteAttributeString("DICT", this.View.Value);
                    break;
            }
            xmlWriter.WriteAttributeString("MULTILINE", Multiline ? "1" : "0");
            // The visual style is stored as its numeric enum value; for example, the member with
            // value 2 writes "2".
            xmlWriter.WriteAttributeString("SHOWSTYLE", ((int)VisualStyle).ToString());

            // Only events that have a handler become attributes, each named by its template's
            // XMLAttribute.
            foreach (ScriptEventHandler pair in kv)
            {
                if (!string.IsNullOrEmpty(pair.EventHandler))
                {
                    xmlWriter.WriteAttributeString(pair.EventType.XMLAttribute, pair.EventHandler);
                }
            }

            xmlWriter.WriteEndElement();
        }

        public string BaseName
        {
            get
            {
                return Program.Language["UN_SelectionBox"];
            }
        }
        public override FormElement CopyTo()
        {
            // The View goes through View.Clone instead of being assigned directly. The as cast
            // leaves the copy's View null if Clone returns something that is not a View.
            return new FormSelectionBox(Id)
                            {
                                Enabled = this.Enabled,
                                View = View.Clone() as View,
                                VisualStyle = this.VisualStyle,
                                Multiline = this.Multiline
                            };
        }

        public override bool Equals(object obj)
        {
            if ((obj == null) || !(obj is FormSelectionBox))
                return false;

            var box = (FormSelectionBox)obj;

            // Two boxes are equal only when base state, View, VisualStyle and Multiline all match.
            // View.Equals is called on this box's View, so that View must not be null.
            return base.Equals(obj)
                   && View.Equals(box.View)
                   && VisualStyle.Equals(box.VisualStyle)
                   && Multiline.Equals(box.Multiline);
        }

        public override string TypeName
        {
            get { return Program.Language["T_SelectionBox"]; }
        }
    }
}
