/*
 * Models a drawing surface on a form, with a border, a line color and a line width, and each
 * setter raises a design-time change notification. The constructor adds one empty script handler
 * per picture box event template and makes the first of them the default. WriteXml emits a
 * DRAWINGBOX element with zero placement, the three properties as decimal text and only the script
 * handlers that have text.
 */
using System;
using System.Linq;
using System.Xml;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.Configuration.Design;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.CustomTypeEditors;

namespace Configurator.Configuration.FormElements
{
    [Serializable]
    public class FormDrawingBox : FormElement, IUniqName
    {
        protected bool m_Border = false;
        /// <summary>
        /// -(1 &lt;&lt; 24) is -16777216, bit pattern 0xFF000000, with the top byte all ones and
        /// the lower three bytes zero. It is written to LINECOLOR as the signed decimal
        /// "-16777216".
        /// </summary>
        protected int m_LineColor = -(1 << 24);
        protected int m_LineWidth = 1;

        public FormDrawingBox(string id)
            : base(id)
        {
            foreach (var eventTemplate in EventProcedureTemplates.PictureBoxEvents)
            {
                // Each handler starts with null text, so WriteXml skips it until script is
                // attached.
                kv.Add(new ScriptEventHandler(eventTemplate, null));
            }
            // The default handler stays null when the template list is empty.
            _defaultScriptEventHandler = kv.FirstOrDefault();
        }

        #region Implementation of IUniqName

        public string BaseName
        {
            get
            {
                return Program.Language["UN_DrawingBox"];
            }
        }

        #endregion

        [Property(
            DisplayName = "Prop_Border",
            Category = "Prop_Interface",
            TypeConverter = typeof(BooleanTypeConverter),
            Description = "Prop_BorderDescription",
            HelpTopicPath = "Border")]
        public bool Border
        {
            get { return m_Border; }
            set
            {
                m_Border = value;
                OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("Border"));
            }
        }

        /// <summary>
        /// The filter takes "#" followed by up to eight hex digits. "#FF0000" passes, and so does a
        /// bare "#".
        /// </summary>
        [Property(
            DisplayName = "Prop_LineColor",
            Category = "Prop_Behavior",
            InputFilter = @"^#[A-Fa-f0-9]{0,8}$",
            Editor = typeof(ColorEditor),
            TypeConverter = typeof(ColorStringTypeConverter))]
        public int LineColor
        {
            get { return m_LineColor; }
            set
            {
                m_LineColor = value;
                OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("LineColor"));
            }
        }

        /// <summary>
        /// Only digits pass the filter, empty input included, so a minus sign can't be typed.
        /// </summary>
        [Property(
            DisplayName = "Prop_LineWidth",
            Category = "Prop_Properties",
            TypeConverter = typeof(NumberTypeConverter),
            InputFilter = @"^\d*$",
            InputFilterMessage = "FMsg_InvalidNumber"
            )]
        public int LineWidth
        {
            get { return m_LineWidth; }
            set
            {
                m_LineWidth = value;
                OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("LineWidth"));
            }
        }

        #region ICloneable Members

        public override FormElement CopyTo()
        {
            // The constructor gives the copy a fresh set of empty script handlers. Handler text
            // from this instance isn't carried over.
            return new FormDrawingBox(Id)
            {
                Enabled = Enabled,
                Border = Border,
                LineColor = LineColor,
                LineWidth = LineWidth
            };
        }

        #endregion

        public override bool Equals(object obj)
        {
            if ((obj == null) || !(obj is FormDrawingBox))
            {
                return false;
            }

            var c = (FormDrawingBox)obj;
            // After the type check, only base equality decides, so Border, LineColor and LineWidth
            // take no part.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string TypeName => Program.Language["T_DrawingBox"];

        public override void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("DRAWINGBOX");

            xmlWriter.WriteAttributeString("ID", Id);
            xmlWriter.WriteAttributeString("L", "0");
            xmlWriter.WriteAttributeString("T", "0");
            xmlWriter.WriteAttributeString("W", "0");
            xmlWriter.WriteAttributeString("H", "0");
            // DISABLED is the inverse of Enabled.
            xmlWriter.WriteAttributeString("DISABLED", Enabled ? "0" : "1");
            xmlWriter.WriteAttributeString("BORDER", Border ? "1" : "0");
            xmlWriter.WriteAttributeString("LINECOLOR", LineColor.ToString());
            xmlWriter.WriteAttributeString("LINEWIDTH", LineWidth.ToString());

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
    }
}
