/*
 * Represents one tab page of a tab control in the designer, and the page is also a container for
 * child design elements. Unlike the other elements, it keeps View, Icon and Disabled in its own
 * fields rather than in CommonProperty, and its nested type converter hides position and size from
 * the property grid. Changes to the child collection are forwarded to the owning document.
 * GetControl builds a TabPage that holds the children's controls, and WriteXml writes a TABONE
 * node with the children nested inside it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.CustomTypeEditors;

namespace Configurator.Configuration.Design
{
    /// <summary>
    /// Закладка
    /// </summary>
    [Serializable]
    [TypeConverter(typeof (TabPageClassTypeConverter))]
    internal class DesignTabPage : DesignElement, IElementContainer
    {
        /// <summary>
        /// Starts as a new View. For tab pages, the base text cache reads this field instead of the
        /// View entry in CommonProperty.
        /// </summary>
        protected View m_view = new View();
        #region View property

        [Property(DisplayName = "Prop_View", Category = "Prop_Interface",
            Description = "Prop_TabViewDescription", TypeConverter = typeof (ViewTypeConverter),
            Editor = typeof (DictionaryValueEditor), Order = 20)]
        public View View
        {
            get { return m_view; }
            // Raises only PropertyChanged. Unlike Icon, no PropertyChanging is sent before the
            // value is replaced.
            set
            {
                m_view = value;
                NotifyPropertyChanged("View");
            }
        }

        #endregion

        #region Id

        /// <summary>
        /// IElementContainer overrided property
        /// </summary>
        [Property(DisplayName = "Prop_Name", Category = "Prop_Identification",
             Description = "Prop_ConfigurationNodeIdDescription",
             Required = true, InputFilter = @"^\p{L}[\p{L}0-9]*$", EmptyValue = "",
             InputFilterMessage = "FMsg_InvalidIdentifier", Order = 1)]
        public override string Id
        {
            // Overridden only to attach a grid attribute that requires a letter followed by
            // letters or digits. Storage and change notification stay in the base class.
            get { return base.Id; }
            set { base.Id = value; }
        }

        #endregion

        #region Icon

        private IconPointer _icon;

        /// <summary>
        /// Icon for tab page
        /// </summary>
        [Property(DisplayName = "Prop_TabHeaderIcon", Category = "Prop_Interface",
             Description = "Prop_TabIconDescription",
             Editor = typeof (GridTableColumnIconEditor), Order = 10, HelpTopicPath = "Icon")]
        public IconPointer Icon
        {
            get { return _icon; }
            set
            {
                NotifyPropertyChanging("Icon", value);
                // The old icon is unsubscribed and disposed before it is replaced, so it no longer
                // raises changes for this page. A null value becomes a fresh IconPointer, so after
                // any assignment Icon is non-null. Before the first assignment it is null.
                if (_icon != null)
                {
                    _icon.Changed -= Icon_Changed;
                    _icon.Dispose();
                }
                _icon = value ?? IconPointer.Create();
                NotifyPropertyChanged("Icon");
                // Subscribing to the new pointer makes edits inside the icon surface as an "Icon"
                // property change of the page.
                _icon.Changed += Icon_Changed;
            }
        }

        private void Icon_Changed(object sender, EventArgs e)
        {
            NotifyPropertyChanged("Icon");
        }

        #endregion

        #region Disabled

        protected bool _disabled = false;

        /// <summary>
        /// Индикатор, отключена ли закладка
        /// </summary>
        [Property(DisplayName = "Prop_Disabled", Category = "Prop_Behavior",
             Description = "Prop_DisabledDescription",
             TypeConverter = typeof (BooleanTypeConverter), Order = 30)]
        public bool Disabled
        {
            get { return _disabled; }
            set
            {
                // Like View, this raises only PropertyChanged.
                _disabled = value;
                NotifyPropertyChanged("Disabled");
            }
        }

        #endregion

        private readonly DesignElementCollection m_elements;
        /// <summary>
        /// The Parent override stores its value here, separately from the base class field.
        /// </summary>
        private IElementContainer m_Parent;

        public DesignTabPage(string id)
            : base(id)
        {
            // This page owns the collection, so each element added to it gets this page as Parent.
            this.m_elements = new DesignElementCollection(this);
            this.m_elements.CollectionChanged += m_Elements_CollectionChanged;
        }

        private void m_Elements_CollectionChanged(object sender, ItemsChangedEventArgs e)
        {
            // Document is found by walking up the Parent chain. A page not yet attached to a
            // document drops the notification.
            if (this.Document != null)
            {
                this.Document.NotifyElementsChanged(this, e.ChangeType, e.Element, e.Index);
            }
        }


        public override Control GetControl()
        {
            var page = new TabPage {Name = Id, Tag = this};
            BindTextToView(page, this);
            foreach (DesignElement element in Elements)
            {
                // Parent is reassigned before each child's control is built, so the child can
                // reach this page and its document while building.
                element.Parent = this;
                page.Controls.Add(element.GetControl());
            }
            return page;
        }

        public DesignElementCollection Elements
        {
            get { return this.m_elements; }
        }

        private class TabPageClassTypeConverter : CommonTypeConverter
        {
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value,
                                                                                  Attribute[] attributes)
            {
                PropertyDescriptorCollection baseCollection = TypeDescriptor.GetProperties(value, attributes);
                var newCollection = new List<PropertyDescriptor>();
                foreach (PropertyDescriptor pd in baseCollection)
                {
                    // Width, Height, X and Y are dropped from the grid entirely, because the tab
                    // control lays out its pages.
                    if (!(pd.Name == "Width" || pd.Name == "Height" || pd.Name == "X" || pd.Name == "Y"))
                    {
                        var collect = pd.Attributes.Cast<Attribute>().ToList();
                        // Id is marked as not read-only, so the grid allows the page name to be
                        // edited.
                        if (pd.Name == "Id")
                        {
                            collect.Add(ReadOnlyAttribute.No);
                        }
                        Attribute[] arr = collect.ToArray();
                        // FromExisting replaces any existing attribute of the same type with the
                        // one from the array. This overrides a read-only flag inherited for Id.
                        AttributeCollection ac = AttributeCollection.FromExisting(pd.Attributes, arr);
                        // A property is kept only if its attributes match every filter attribute
                        // the grid requested.
                        if (ac.Contains(attributes))
                        {
                            newCollection.Add(new CustomPropertyDescriptor(pd, arr));
                        }
                    }
                }
                return Sort(new PropertyDescriptorCollection(newCollection.ToArray(),
                                                             ((IList) baseCollection).IsReadOnly));
            }
        }

        /// <summary>
        /// Сериализует графический элемент в поток xml
        /// </summary>
        /// <param name="xmlWriter"></param>
        /// <param name="configurationForm">Описатель диалоговой панели текущей конфигурации</param>
        public override void WriteXml(XmlWriter xmlWriter, ConfigurationForm configurationForm)
        {
            xmlWriter.WriteStartElement("TABONE");
            xmlWriter.WriteAttributeString("ID", Id);
            // DISABLED writes the Disabled flag directly, whereas group boxes and labels invert
            // their Enabled value.
            xmlWriter.WriteAttributeString("DISABLED", Disabled ? "1" : "0");
            if (View.Type == ViewType.Text)
                xmlWriter.WriteAttributeString("TEXT", View.Value);
            else if (View.Type == ViewType.Dictionary)
                xmlWriter.WriteAttributeString("DICT", View.Value);

            // The icon attributes, image list Id and icon index, are written only for an icon that
            // is set and not empty.
            if (Icon != null && !Icon.IsEmpty())
            {
                xmlWriter.WriteAttributeString("HEADIMAGELIST", Icon.ImageList.Id);
                xmlWriter.WriteAttributeString("HEADICONNUM", Icon.IconIndex.ToString());
            }

            // Children are written inside TABONE in collection order, each through its own
            // WriteXml.
            foreach (DesignElement element in Elements) element.WriteXml(xmlWriter, configurationForm);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Родительский элемент
        /// </summary>
        public override IElementContainer Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }


        /// <summary>
        /// Returns copy an existing control object
        /// </summary>
        /// <returns></returns>
        public override DesignElement CopyTo()
        {
            // The copy gets its own icon pointer, as the setter disposes the one it replaces.
            return new DesignTabPage(Id)
                   {
                       X = X,
                       Y = Y,
                       Width = Width,
                       Height = Height,
                       View = (View) View.Clone(),
                       Icon = Icon == null ? null : (IconPointer) Icon.Clone()
                   };
        }
    }
}
