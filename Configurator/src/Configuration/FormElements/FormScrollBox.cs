/*
 * Models a scrollable panel on a form whose constructor seeds empty handlers from the scrollable
 * panel event templates. Its WriteXml writes nothing, so a scroll box leaves no element in the
 * output.
 */
using System;
using System.Linq;
using System.Xml;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.Configuration.Design;

namespace Configurator.Configuration.FormElements
{
    [Serializable]
    internal class FormScrollBox : FormElement, IUniqName
    {
        public FormScrollBox(string id)
            : base(id)
        {
            foreach (var eventTemplate in EventProcedureTemplates.ScrollablePanelEvents)
            {
                kv.Add(new ScriptEventHandler(eventTemplate, null));
            }
            _defaultScriptEventHandler = kv.FirstOrDefault();
        }

        #region Implementation of IDrawElement

        public override void WriteXml(XmlWriter xmlWriter)
        {
        }
        #endregion

        #region Implementation of IUniqName

        public string BaseName
        {
            get
            {
                return Program.Language["UN_ScrollBox"];
            }
        }
        #endregion

        #region ICloneable Members

        public override FormElement CopyTo()
        {
            // Only Id and Enabled carry over, and the copy gets fresh, empty script handlers.
            return new FormScrollBox(Id) { Enabled = Enabled };
        }

        #endregion

        public override string TypeName => Program.Language["T_ScrollBox"];
    }
}
