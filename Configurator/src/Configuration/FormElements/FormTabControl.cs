/*
 * Models a tab control form element whose only setting of its own is the tab style, which defaults
 * to Traditional. The constructor attaches one empty handler per tab-control event template and
 * makes the first one the default. WriteXml writes a single TAB element containing the layout
 * placeholders, order, enabled state, style and any assigned handlers.
 */
using System;
using System.Linq;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.Configuration.Design;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Utils;

namespace Configurator.Configuration.FormElements
{
    [Serializable]
    class FormTabControl : FormElement, IUniqName, ISupportsContextHelp, IPropertyHelpBase
    {
        private TabStyle _tabStyle = TabStyle.Traditional;

        public FormTabControl(string id) : base(id)
        {
            foreach (EventProcedureTemplate eventparam in EventProcedureTemplates.TabControlEvents)
            {
                kv.Add(new ScriptEventHandler(eventparam, null));
            }

            _defaultScriptEventHandler = kv.FirstOrDefault();
        }

        public string BaseName
        {
            get { return Program.Language["UN_TabControl"]; }
        }

        public HelpCommand GetCommand()
        {
            // Tab controls always open the same help topic, whatever their style.
            return HelpCommand.CreateTopicCommand("TabControl");
        }

        public string PropertyHelpBasePath
        {
            get
            {
                return "Configurator.FormElements.TabControl";
            }
        }

        [Property(DisplayName = "Prop_TabStyle", Category = "Prop_Interface",
            TypeConverter = typeof (EnumTypeConverter))]
        public TabStyle TabsStyle
        {
            get { return _tabStyle; }
            set
            {
                _tabStyle = value;
                OnPropertyChanged(new PropertyChangedEventArgs("TabsStyle"));
            }
        }

        /// <summary>
        /// The copy keeps Id, TabsStyle and Enabled; handlers come back at their constructor
        /// defaults.
        /// </summary>
        public override FormElement CopyTo()
        {
            return new FormTabControl(Id) { Enabled = Enabled, TabsStyle = TabsStyle };
        }

        public override string TypeName
        {
            get { return Program.Language["T_TabControl"]; }
        }

        public override void WriteXml(System.Xml.XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("TAB");
            xmlWriter.WriteAttributeString("ID", Id);
            xmlWriter.WriteAttributeString("L", "0"); // compatibility
            xmlWriter.WriteAttributeString("T", "0"); // compatibility
            xmlWriter.WriteAttributeString("W", "0"); // compatibility
            xmlWriter.WriteAttributeString("H", "0"); // compatibility
            xmlWriter.WriteAttributeString("ORDER", Order.ToString());
            xmlWriter.WriteAttributeString("DISABLED", Enabled ? "0" : "1");

            // Only Traditional maps to TABS; every other TabStyle value is written as SWIPING.
            xmlWriter.WriteAttributeString("STYLE", _tabStyle == TabStyle.Traditional ? "TABS" : "SWIPING");
          
            // Unassigned events are skipped. Each remaining handler is written under its
            // template's XMLAttribute name.
            foreach (ScriptEventHandler pair in kv)
            {
                if (!string.IsNullOrEmpty(pair.EventHandler))
                {
                    xmlWriter.WriteAttributeString(pair.EventType.XMLAttribute, pair.EventHandler);
                }
            }
            xmlWriter.WriteEndElement();
        }
    }
}
