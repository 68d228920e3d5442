/*
 * Models a picture box on a form. It carries a border flag, which is on by default, and script
 * handlers seeded from the picture box event templates, with the first one as the default.
 */
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.Configuration.Design;
using System.Linq;
using Configurator.Configuration.Components.DesignEditor;
using System;

namespace Configurator.Configuration.FormElements
{
    [Serializable]
    internal class FormPictureBox : FormElement, IUniqName
    {
        /// <summary>
        /// The border starts on here, while FormDrawingBox starts with it off.
        /// </summary>
        protected bool m_Border = true;

        public FormPictureBox(string id)
            : base(id)
        {
            foreach (var eventTemplate in EventProcedureTemplates.PictureBoxEvents)
            {
                kv.Add(new ScriptEventHandler(eventTemplate, null));
            }
            // The default handler stays null when no templates exist.
            _defaultScriptEventHandler = kv.FirstOrDefault();
        }

        #region Implementation of IUniqName

        public string BaseName
        {
            get
            {
                return Program.Language["UN_PictureBox"];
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

        #region ICloneable Members

        public override FormElement CopyTo()
        {
            // The copy has only Enabled and Border set. Its script handlers are new and empty, not
            // taken from this instance.
            return new FormPictureBox(Id)
            {
                Enabled = Enabled,
                Border = Border
            };
        }

        #endregion

        public override bool Equals(object obj)
        {
            if ((obj == null) || !(obj is FormPictureBox))
            {
                return false;
            }
            var c = (FormPictureBox)obj;
            // After the type check, equality rests on the base class alone.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string TypeName => Program.Language["T_PictureBox"];
    }
}
