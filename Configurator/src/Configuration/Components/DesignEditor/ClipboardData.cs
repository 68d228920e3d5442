/*
 * Bundles design elements, form elements and a string-to-string owner map into one serializable
 * object, copying each input collection at construction.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Windows.Forms;
using Configurator.Configuration.Design;
using Configurator.Configuration.FormElements;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.Configuration.Components;

namespace Configurator.Configuration.Components.DesignEditor
{
    [Serializable]
    public class ClipBoardData : MarshalByRefObject
    {
        private readonly List<DesignElement> m_DesignElements;
        private List<FormElement> m_FormElements;
        private Dictionary<string, string> m_owners;

        public List<DesignElement> DesignElements
        {
            // Hands out the stored list itself, so callers can change its contents.
            get { return m_DesignElements; }
        }

        public FormElement[] FormElements
        {
            // Returns a fresh array on each call, so changes to that array do not reach the stored
            // list.
            get { return m_FormElements.ToArray(); }
            // Copies the assigned array into a new list; a null value throws.
            set { m_FormElements = new List<FormElement>(value); }
        }

        public Dictionary<String, String> Owners
        {
            get { return m_owners; }
        }

        public ClipBoardData(IEnumerable<DesignElement> designElements, IEnumerable<FormElement> formElements, Dictionary<String, String> owners)
        {
            // Each copy is shallow: the collections are new but the elements are shared, and a
            // null argument throws.
            m_DesignElements = new List<DesignElement>(designElements);
            m_FormElements = new List<FormElement>(formElements);
            m_owners = new Dictionary<string, string>(owners);
        }
    }
}
