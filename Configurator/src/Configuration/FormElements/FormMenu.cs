/*
 * Stands in a form's element list for a context menu. It is non-visual, writes no XML of its own,
 * and keeps only an id, an order and a list of script event handlers. Its string indexer reads any
 * public property by name through reflection, which is the same indexer shape PopupMenu.WriteXml2
 * uses to read Order.
 */
using System.Collections.Generic;
using System.Linq;

using System.Xml;
using System.Windows.Forms;
using System.Collections;

using Configurator.Configuration.Components.DesignEditor;
using Configurator.Configuration.Design;
using Configurator.Utils;
using Configurator.UI.Utils;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.Configuration;



namespace Configurator.Configuration.FormElements
{
    public class FormMenu : FormElement, ICommonPropertyProvider, ISupportsContextHelp, IUniqName
    {
        public override int Order { get; set; }
        /// <summary>
        /// Looks up a public property by exact, case-sensitive name and returns its value. An
        /// unknown name gives null rather than an exception.
        /// </summary>
        public override object this[string propName]
        {
            get
            {
                var prop = this.GetType().GetProperty(propName);
                if (prop != null)
                    return prop.GetValue(this, null);

                return null;
            }
        }

        private List<ScriptEventHandler> m_ScriptEventHandlers = new List<ScriptEventHandler>();

        public FormMenu(string Id)
            : base(Id)
        {
            m_Id = Id;
            // Each constructor replaces the list created by the field initializer.
            m_ScriptEventHandlers = new List<ScriptEventHandler>();
        }

        public FormMenu(string Id, ScriptEventHandler[] scriptEventHandlers)
            : base(Id)
        {
            m_Id = Id;
            // The array is copied into a new list, so later changes to the caller's array do not
            // reach this menu.
            m_ScriptEventHandlers = new List<ScriptEventHandler>(scriptEventHandlers);
        }

        public override IEnumerable<ScriptEventHandler> ScriptEventHandlers
        {
            // Returns a snapshot array, so callers cannot change the internal list through it.
            get { return m_ScriptEventHandlers.ToArray(); }
        }

        public IEnumerable<ScriptEventHandler> SetScriptEventHandlers
        {
            // Write-only. Replaces the list with a copy of the given sequence.
            set { m_ScriptEventHandlers = new List<ScriptEventHandler>(value); }
        }
        
        /// <summary>
        /// Writes nothing, so this element leaves no tag of its own in the form XML.
        /// </summary>
        public override void WriteXml(XmlWriter xmlWriter)
        {
            
        }

        #region Область описания экземплярных свойств типа IVisualConstruction

        public override bool Visual
        {
            get { return false; }
        }

        #endregion Область описания экземплярных свойств типа IVisualConstruction

        #region Область описания методов, реализующих интерфейс IRichWhatIsThisSupport

        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand("Menu");
        }

        #endregion Область описания методов, реализующих интерфейс IRichWhatIsThisSupport

        #region Область описания методов, реализующих интерфейс IUniqName

        /// <summary>
        /// Основное имя экземпляра
        /// </summary>
        public string BaseName
        {
            get { return Program.Language["UN_ContextMenu"]; }
        }

        #endregion Область описания методов, реализующих интерфейс IUniqName

        #region Область описания методов, реализуемых базовым классом FormElement

        public override FormElement CopyTo()
        {
            // The copy gets a new list but shares the same ScriptEventHandler objects.
            return new FormMenu(this.Id, m_ScriptEventHandlers.ToArray());
        }

        public override string TypeName
        {
            get { return Program.Language["T_ContextMenu"]; }
        }

        #endregion Область описания методов, реализуемых базовым классом FormElement
    }
}
