/*
 * Represents one entry of a popup menu: a leaf item with a click handler, or a submenu once it has
 * child nodes. The click handler's procedure template is named from the id, so changing Id
 * replaces the handler with one for the new name while keeping the bound procedure. Setters call
 * OnChanged so edits are reported. WriteXml emits a SUBMENU tag with nested children, or an ITEM
 * tag numbered by a static counter that every item shares. Clone copies the item and, through
 * their own Clone, its children.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Linq;

using Configurator.Configuration.Components.DesignEditor;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.Utils;
using Configurator.Configuration;
using Configurator.Configuration.Design;
using Configurator.UI.Utils;

namespace Configurator.Configuration.FormElements
{
    /// <summary>
    /// Элмент меню 
    /// </summary>
    public class PopupMenuItem : ConfigurationNode, IUniqName, ICloneable, IPropertyHelpBase, ISupportsContextHelp
    {
        /// <summary>
        /// Shared by all items and never reset in this type. Each ITEM written takes the current
        /// value as PARAM and increments it, so numbers keep rising across successive writes.
        /// </summary>
        public static uint UniqParam = 0;

        /// <summary>
        /// This constructor does not create the click handler itself.
        /// </summary>
        public PopupMenuItem()
            : base()
        { }

        public PopupMenuItem(string Id)
            : base(Id)
        {
            
            // The handler template is derived from the id. For Id "Save" the names are
            // Save_OnClick and Save_ПриНажатии, there is one parameter, and no procedure is bound
            // yet.
            m_ScriptEventHandler = new ScriptEventHandler(new EventProcedureTemplate(Id + "_OnClick",
                                                                                   Id + "_ПриНажатии",
                                                                                   null,
                                                                                   new string[] { "параметр" },
                                                                                   new string[] { "parameter" }), null);
        }

        private bool m_isSystem = false;
        private uint m_param = 0;
        private ScriptEventHandler m_ScriptEventHandler;

        public override string Id
        {
            get
            {
                return base.Id;
            }

            // Changing the id rebuilds the handler so its template names follow the new id,
            // keeping the previously bound procedure name. When there is no handler yet, an
            // unbound one is created. OnChanged is raised before the handler is replaced.
            set
            {
                base.Id = value;
                this.OnChanged();
                if (m_ScriptEventHandler != null)
                    m_ScriptEventHandler = new ScriptEventHandler(new EventProcedureTemplate(Id + "_OnClick",
                                                                                         Id + "_ПриНажатии",
                                                                                         null,
                                                                                         new string[] { "параметр" },
                                                                                         new string[] { "parameter" }), m_ScriptEventHandler.EventHandler);
                else
                    m_ScriptEventHandler = new ScriptEventHandler(new EventProcedureTemplate(Id + "_OnClick",
                                                                                       Id + "_ПриНажатии",
                                                                                       null,
                                                                                       new string[] { "параметр" },
                                                                                       new string[] { "parameter" }), null);
            }
        }

        /// <summary>
        /// Признак системного элемента
        /// </summary>
        public bool IsSystem
        {
            get { return m_isSystem; }
            set
            {
                m_isSystem = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Stored and copied by Clone. WriteXml does not write it; PARAM comes from UniqParam
        /// instead.
        /// </summary>
        public uint Param
        {
            get { return m_param; }
            set
            {
                m_param = value;
                OnChanged();
            }
        }

        private string m_Comment = "";

        [Property(DisplayName = "Prop_Comment",
            Category = "Prop_Identification",
            Description = "Prop_CommentDescription",
            Editor = typeof(MultilineStringEditor),
            HelpTopicPath = "Comment"
            )]
        public string Comment
        {
            get { return m_Comment; }
            set { m_Comment = value; OnChanged(); }
        }

        /// <summary>
        /// Derived from the children, not stored: no children means a plain item, and one or more
        /// means a submenu. WriteXml applies the same test.
        /// </summary>
        public TypeMenuItem Type
        {
            get
            {
                if (Nodes.Count == 0)
                    return TypeMenuItem.MenuItem;
                else
                    return TypeMenuItem.SubMenu;
            }
        }

        private View m_View = new View();

        [Property(DisplayName = "Prop_View",
            Category = "Prop_Identification",
            Description = "Prop_MenuItemViewDescription",
            TypeConverter = typeof(ViewTypeConverter),
            Editor = typeof(DictionaryValueEditor),
            Required = true,
            Order = 20,
            HelpTopicPath = "View"
            )]
        public View View
        {
            get { return m_View; }
            // Raises OnChanged on every assignment, even when the same view is assigned again.
            set { m_View = value; OnChanged(); }
        }

        public ScriptEventHandler ScriptEventHandler
        {
            get { return m_ScriptEventHandler; }
            set { m_ScriptEventHandler = value; OnChanged(); }
        }

        #region Область описания методов, реализуемых классом ConfigurationNode

        public override TreeNode GetTreeNode()
        {
            TreeNode tn = base.GetTreeNode();
            // Shows the id in brackets, then the caption resolved against the current document's
            // MainDictionaryRU, cut to 256 characters with an ellipsis. For example, id File with
            // caption File gives "[File] File". ConfigurationDocument.Current must be set.
            tn.Text = StringUtils.LimitWithElipses(
                                                   string.Format("[{0}] {1}",
                                                                 Id,
                                                                 this.View.ToString(ConfigurationDocument.Current.MainDictionaryRU, true)),
                                                   256);
            return tn;
        }

        #endregion Область описания методов, реализуемых классом ConfigurationNode
        /// <summary>
        /// Finds the nearest enclosing PopupMenu and searches its whole tree for another node with
        /// the same id, ignoring case. An item that is not inside a menu counts as unique.
        /// </summary>
        public bool IsUnique()
        {
            PopupMenu menu = NodeUtilities.FindParent<PopupMenu>(this, false);
            if (menu != null)
                return !FindPopupMenuChild(menu, this.Id);
            return true;
        }

        private bool FindPopupMenuChild(ConfigurationNode root, string id)
        {
            foreach (ConfigurationNode node in root.Nodes)
            {
                // The reference check skips this item itself, so only other nodes with the same id
                // count.
                if (node != this && node.Id.Equals(id, StringComparison.OrdinalIgnoreCase))
                    return true;

                if (FindPopupMenuChild(node, id))
                    return true;
            }
            return false;
        }

        public override void WriteXml(XmlWriter xmlWriter)
        {
            // Branch: SUBMENU carries the caption, id, comment and system flag, then each child's
            // XML nested inside. It has no PARAM and no handler attribute.
            if (Nodes.Count > 0)
            {
                xmlWriter.WriteStartElement("SUBMENU");

                if (this.m_View.Type == ViewType.Text)
                    xmlWriter.WriteAttributeString("TEXT", this.View.Value);
                else if (this.m_View.Type == ViewType.Dictionary)
                    xmlWriter.WriteAttributeString("DICT", this.View.Value);

                xmlWriter.WriteAttributeString("ID", Id);

                xmlWriter.WriteAttributeString("COMMENT", Comment);
                // SYSTEM is written as "1" or "0".
                xmlWriter.WriteAttributeString("SYSTEM", Convert.ToInt32(this.IsSystem).ToString());

                foreach (var node in Nodes)
                {
                    ((ConfigurationNode)node).WriteXml(xmlWriter);
                }
                xmlWriter.WriteEndElement();
            }
            else
            {
                xmlWriter.WriteStartElement("ITEM");

                if (this.m_View.Type == ViewType.Text)
                    xmlWriter.WriteAttributeString("TEXT", this.View.Value);
                else if (this.m_View.Type == ViewType.Dictionary)
                    xmlWriter.WriteAttributeString("DICT", this.View.Value);

                // PARAM comes from the shared counter, not from Param. If UniqParam is 5, this
                // item gets PARAM="5" and the next ITEM written gets "6".
                xmlWriter.WriteAttributeString("PARAM", (UniqParam++).ToString());
                xmlWriter.WriteAttributeString("ID", Id);

                // m_ScriptEventHandler must not be null here. The procedure name is written only
                // when it is set.
                if (!string.IsNullOrEmpty(m_ScriptEventHandler.EventHandler))
                    xmlWriter.WriteAttributeString("SETONSELECT", m_ScriptEventHandler.EventHandler);

                xmlWriter.WriteAttributeString("COMMENT", Comment);
                xmlWriter.WriteAttributeString("SYSTEM", Convert.ToInt32(this.IsSystem).ToString());

                xmlWriter.WriteEndElement();
            }
        }

        #region Область описания методов, реализующих интерфейс IUniqName

        /// <summary>
        /// Основное имя экземпляра
        /// </summary>
        public string BaseName
        {
            get { return Program.Language["UN_MenuItem"]; }
        }

        #endregion Область описания методов, реализующих интерфейс IUniqName

        #region Область описания методов, реализующих интерфейс ICloneable

        public object Clone()
        {
            // Built with the same id. The constructor's handler is then replaced by a new one with
            // the same event type and procedure name, and the initializer's setters raise
            // OnChanged on the new item.
            var item = new PopupMenuItem(Id)
            {
                IsSystem = this.IsSystem,
                Param = this.Param,
                Comment = this.Comment,
                ScriptEventHandler = new ScriptEventHandler(ScriptEventHandler.EventType, ScriptEventHandler.EventHandler),
            };

            // A view that View.IsNullOrEmpty rejects leaves the copy with its fresh default view;
            // any other view is cloned.
            if (!View.IsNullOrEmpty(this.View))
                item.View = this.View.Clone() as View;

            // Every child must implement ICloneable. Each one is cloned and added in the original
            // order.
            foreach (ConfigurationNode node in Nodes.Cast<ICloneable>().Select(i => (ConfigurationNode)(i.Clone())))
            {
                item.Nodes.Add(node);
            }
            return item;
        }

        #endregion Область описания методов, реализующих интерфейс ICloneable

        #region Область описания методов, реализующих интерфейс IRichWhatIsThisSupport

        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand("Menu");
        }

        #endregion Область описания методов, реализующих интерфейс IRichWhatIsThisSupport

        #region Область описания методов, реализующих интерфейс IPropertyHelpBase

        public string PropertyHelpBasePath
        {
            get { return "Configurator.FormElements.Menu.MenuItem"; }
        }

        #endregion Область описания методов, реализующих интерфейс IPropertyHelpBase
    }
}
