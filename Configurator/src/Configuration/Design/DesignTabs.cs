/*
 * Models a tab container in the form designer: it owns a collection of child elements, usually tab
 * pages, and forwards that collection's changes to the owning document. GetControl builds a live
 * TabControl preview and recursively asks each child for its control, attaching page icons through
 * an image list. WriteXml emits a TAB element holding its geometry, flags and event handlers,
 * followed by every child's own XML nested inside it. CopyTo makes a deep copy, cloning each child
 * through its own CopyTo.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Configurator.UI.Components.PropertyGridEx;
using System.Windows.Forms;
using System.Xml;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.CustomTypeEditors;

namespace Configurator.Configuration.Design
{
    [Serializable]
    internal class DesignTabs : DesignElement, IElementContainer, IUniqName
    {
        private readonly DesignElementCollection m_elements;
        private int _headerHeight = 18;

        public DesignTabs(string id)
            : base(id)
        {
            m_elements = new DesignElementCollection(this);
            // Changes are passed on only while the element belongs to a document; a detached
            // instance raises nothing.
            m_elements.CollectionChanged += delegate(object sender, ItemsChangedEventArgs e)
            {
                if (Document != null) Document.NotifyElementsChanged(this, e.ChangeType, e.Element, e.Index);
            };
        }

        public override Control GetControl()
        {
            
            var tabControl = new TabControl
            {
                Name = Id,
                Left = X,
                Top = Y
            };
            // A size of -1 means unset: the TabControl's default height or width is adopted and
            // stored back into the element, otherwise the element's size is applied to the
            // control.
            if (Height == -1)
                m_Height = tabControl.Height;
            else
                tabControl.Height = Height;
            if (m_Width == -1)
                m_Width = tabControl.Width;
            else
                tabControl.Width = m_Width;
            // Only the header height comes from the element; the header item width stays at the
            // control's default.
            tabControl.ItemSize = new Size(tabControl.ItemSize.Width, _headerHeight);
            tabControl.Enabled = (bool) CommonProperty["Enabled"];
            tabControl.Tag = this;

            // Icons are keyed by page Id, so each page's ImageIndex is found with IndexOfKey;
            // pages without an icon, or children that are not DesignTabPage, get no image.
            tabControl.ImageList = new ImageList();
            foreach (var designControl in Elements)
            {
                Control t = designControl.GetControl();
                var page = designControl as DesignTabPage;
                if (page != null && page.Icon != null && !page.Icon.IsEmpty())
                {
                    tabControl.ImageList.Images.Add(page.Id, page.Icon.Image16);

                    var tabPage = t as TabPage;
                    if (tabPage != null) tabPage.ImageIndex = tabControl.ImageList.Images.IndexOfKey(page.Id);
                }

                tabControl.Controls.Add(t);
            }

            return tabControl;
        }

        /// <summary>
        /// The input filter admits only digits, so a negative header height cannot be typed in the
        /// grid.
        /// </summary>
        [Property(DisplayName = "Prop_HeaderHeight", Category = "Prop_Properties", TypeConverter = typeof (NumberTypeConverter),
            InputFilter = "^\\d*$", InputFilterMessage = "FMsg_InvalidNumber", Description = "Prop_HeaderHeightDescription")]
        public int HeaderHeight
        {
            get { return _headerHeight; }
            set
            {
                // Listeners see the new value before the field changes, and the changed
                // notification only after it is stored.
                NotifyPropertyChanging("HeaderHeight", value);
                _headerHeight = value;
                NotifyPropertyChanged("HeaderHeight");
            }
        }

        [Property(DisplayName = "Prop_Tabs", Category = "Prop_Properties", Description = "Prop_TabCollectionDescription",
            TypeConverter = typeof (TabsTypeConverter), Editor = typeof (TabsValueEditor))]
        public DesignElementCollection Elements
        {
            get { return m_elements; }
        }

        public override void WriteXml(XmlWriter xmlWriter, ConfigurationForm configurationForm)
        {
            xmlWriter.WriteStartElement("TAB");
            xmlWriter.WriteAttributeString("ID", Id);
            xmlWriter.WriteAttributeString("L", X.ToString());
            // The top coordinate is written from RealPosition, not from Y.
            xmlWriter.WriteAttributeString("T", RealPosition.ToString());
            xmlWriter.WriteAttributeString("W", Width.ToString());
            xmlWriter.WriteAttributeString("H", Height.ToString());
            xmlWriter.WriteAttributeString("ORDER", CommonProperty["Order"].ToString());
            // The flag is inverted: an enabled container writes "0". Any style other than
            // Traditional is written as "SWIPING".
            xmlWriter.WriteAttributeString("DISABLED", ((bool) CommonProperty["Enabled"]) ? "0" : "1");
            xmlWriter.WriteAttributeString("STYLE", (TabStyle)CommonProperty["TabsStyle"] == TabStyle.Traditional ? "TABS" : "SWIPING");
            xmlWriter.WriteAttributeString("HEADERHEIGHT", HeaderHeight.ToString());
            WriteEventHandlers(xmlWriter, configurationForm);
            // Children are written inside TAB in collection order, after the event handlers, so
            // the saved order is the tab order.
            foreach (DesignElement element in Elements)
                element.WriteXml(xmlWriter, configurationForm);
            xmlWriter.WriteEndElement();
        }


        public string BaseName
        {
            get { return Program.Language["UN_Tabs"]; }
        }

        public override DesignElement CopyTo()
        {
            // Geometry and header height are copied; the common properties such as Enabled, Order
            // and TabsStyle are not assigned here.
            var res = new DesignTabs(Id)
            {
                X = X,
                Y = Y,
                Width = Width,
                Height = Height,
                HeaderHeight = HeaderHeight,
            };
            foreach (var item in Elements)
                res.Elements.Add(item.CopyTo());
            return res;
        }
    }
}
