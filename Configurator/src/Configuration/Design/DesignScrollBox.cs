/*
 * Container element whose children sit inside a scrolling panel. Changes to its child collection
 * are forwarded to the owning Document. GetControl builds a ScrollPanel holding every child's
 * control, records the panel's scroll offset for child positioning, and keeps a delegate that
 * scrolls a child into view. ScrollToControl uses that delegate and then walks up through
 * enclosing scroll boxes, and WriteXml nests each child's XML inside SCROLLBOX.
 */
using Configurator.Configuration.Components.DesignEditor;
using Configurator.Configuration.FormElements;
using Configurator.Configuration.FormElements.Resize;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace Configurator.Configuration.Design
{
    [Serializable]
    class DesignScrollBox : DesignElement, IElementContainer 
    {
        /// <summary>
        /// Last AutoScrollPosition.Y reported by the panel; DesignBaseColumn.Y subtracts it when a
        /// column's parent is this box.
        /// </summary>
        private int _scrollLocation;
        private readonly DesignElementCollection m_elements;

        public DesignScrollBox(string id) : base(id)
		{
            m_elements = new DesignElementCollection(this);
            m_elements.CollectionChanged += m_Elements_CollectionChanged;
        }

        public int ScrollLocation
        {
            get { return _scrollLocation; }
        }

        private void m_Elements_CollectionChanged(object sender, ItemsChangedEventArgs e)
        {
            // Notifications are dropped while the box is not attached to a Document.
            if (this.Document != null)
                this.Document.NotifyElementsChanged(this, e.ChangeType, e.Element, e.Index);
        }

        public DesignElementCollection Elements
        {
            get { return m_elements; }
        }

        public override void WriteXml(XmlWriter xmlWriter, ConfigurationForm configurationForm)
        {
            xmlWriter.WriteStartElement("SCROLLBOX");
            xmlWriter.WriteAttributeString("ID", this.Id);
            xmlWriter.WriteAttributeString("L", this.X.ToString());
            xmlWriter.WriteAttributeString("T", RealPosition.ToString());
            xmlWriter.WriteAttributeString("W", this.Width.ToString());
            xmlWriter.WriteAttributeString("H", this.Height.ToString());
            xmlWriter.WriteAttributeString("DISABLED", (bool)this.CommonProperty["Enabled"] ? "0" : "1");
            // Children are written nested inside this element, in collection order.
            foreach (DesignElement control in this.Elements)
            {
                control.WriteXml(xmlWriter, configurationForm);
            }
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Only geometry is copied; the new box starts with an empty child collection.
        /// </summary>
        public override DesignElement CopyTo()
        {
            DesignScrollBox res = new DesignScrollBox(Id);
            res.X = this.X;
            res.Y = this.Y;
            res.Width = this.Width;
            res.Height = this.Height;

            return res;
        }

        /// <summary>
        /// Null until GetControl runs; each GetControl replaces it, so it targets only the most
        /// recently built panel.
        /// </summary>
        private event ScrollToCtrl BringControlToView;

        public override Control GetControl()
        {
            ScrollPanel doc = new ScrollPanel();
            doc.Name = Id;
            doc.Tag = this;
            doc.Left = X;
            doc.Top = Y;
            doc.Font = DefaultFont;
            if (m_Width == -1)
            {
                m_Width = doc.Width;
            }
            else
            {
                doc.Width = m_Width;
            }
            if (m_Height == -1)
            {
                m_Height = doc.Height;
            }
            else
            {
                doc.Height = m_Height;
            }
            doc.AutoScroll = true;
            doc.PerformLayout();
            doc.ScrollingChanged += sb_ScrollingChanged;

            if (CommonProperty != null)
            {
                doc.Enabled = (Boolean)CommonProperty["Enabled"];
            }

            foreach (DesignElement element in Elements)
            {
                Control ctrl = element.GetControl();
                // The child's Top is overwritten with its RealPosition, replacing whatever top its
                // own GetControl set.
                ctrl.Top = element.RealPosition;

                doc.Controls.Add(ctrl);
            }

            BringControlToView = new ScrollToCtrl(doc.BringControlToView);
            return doc;
        }

        public void ScrollToControl(DesignElement ctrl)
        {
            // This box's own panel scrolls first, then an enclosing scroll box is asked to bring
            // this box into view, so nested boxes scroll outward level by level.
            if (BringControlToView != null)
                BringControlToView(ctrl.Id);

            if (this.Parent is DesignScrollBox)
                ((DesignScrollBox)this.Parent).ScrollToControl(this);
        }

        void sb_ScrollingChanged(object sender, EventArgs e)
        {
            // WinForms reports AutoScrollPosition as zero or negative, so the stored value is too.
            _scrollLocation = ((ScrollPanel)sender).AutoScrollPosition.Y;
        }

        #region Nested type: ScrollToCtrl

        private delegate void ScrollToCtrl(string controlId);

        #endregion
    }
}
