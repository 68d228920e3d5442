/*
 * Models a popup menu as a configuration node whose child nodes are the menu items, edited through
 * a property grid. MenuTree converts between those children and a WinForms TreeNode. Reading it
 * builds a fresh tree tagged with the nodes; writing it rebuilds the children from the Tag objects
 * of an edited tree. The class also creates the empty script module file for a new menu and seeds
 * the global menu with a File submenu. It collects the click handlers of leaf items, writes the
 * menu as a POPUPMENU tag, and checks id uniqueness across the whole item tree, ignoring case.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.IO;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.Configuration.Design;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.Utils;
using Configurator.Configuration;
using Compilation;
using Configurator.UI.Utils;

namespace Configurator.Configuration.FormElements
{
    /// <summary>
    /// Всплывающее меню
    /// </summary>
    [TypeConverter(typeof(PopupMenuClassTypeConverter))]
    public class PopupMenu : ConfigurationNode, IUniqName, IUniqItemCollection, ISupportsContextHelp, IPropertyHelpBase, ITypedElement
    {
        /// <summary>
        /// Filters what the grid shows. IsConfigurationNode and MenuType are always hidden,
        /// MenuTree is hidden when the bag's IsConfigurationNode value is false, and Id gets
        /// ReadOnly(false) appended.
        /// </summary>
        private class PopupMenuClassTypeConverter : CommonTypeConverter
        {
            public override PropertyDescriptorCollection GetProperties(
                ITypeDescriptorContext context, Object value, Attribute[] attributes)
            {
                PropertyDescriptorCollection baseCollection = TypeDescriptor.GetProperties(value, attributes);

                List<PropertyDescriptor> resultCollection = new List<PropertyDescriptor>();
                foreach (PropertyDescriptor item in baseCollection)
                {
                    if (item.Name == "IsConfigurationNode" || item.Name == "MenuType")
                        continue;

                    // свойство MenuTree показываем только в случае если панель - IsConfigurationNode
                    if ((item.Name == "MenuTree") && !(bool)(value as PropertyBag).Properties["IsConfigurationNode"].Value)
                        continue;

                    // Attributes are copied into a new list so Id can gain ReadOnlyAttribute.No
                    // without changing the original descriptor.
                    var attrs = new List<Attribute>();
                    foreach (var attr in item.Attributes)
                        attrs.Add((Attribute)attr);

                    if (item.Name == "Id")
                        attrs.Add(ReadOnlyAttribute.No);

                    var attributesNew = attrs.ToArray();

                    // A property is kept only if its merged attributes contain every filter
                    // attribute the grid passed in.
                    if (AttributeCollection.FromExisting(item.Attributes, attributesNew).Contains(attributes))
                        resultCollection.Add(new CustomPropertyDescriptor(item, attributesNew));
                }
                // The result goes through Sort and keeps the read-only state of the base
                // collection.
                return Sort(new PropertyDescriptorCollection(resultCollection.ToArray(), ((IList)baseCollection).IsReadOnly));
            }
        }
        

        /// <summary>
        /// Hidden from the grid by the converter. The property bag entry of the same name decides
        /// whether MenuTree is shown.
        /// </summary>
        [Property]
        public bool IsConfigurationNode { get; set; }

        [Property(DisplayName = "Prop_Items",
            Category = "Prop_Data",
            Description = "Prop_MenuItemCollectionDescription",
            TypeConverter = typeof(MenuTypeConverter),
            Editor = typeof(MenuValueEditor),
            HelpTopicPath = "Items")]
        public TreeNode MenuTree
        {
            // Each read builds a new TreeNode tree. Edits to that tree take effect only when it is
            // assigned back.
            get { return GetFullMenuTree(); }
            set { SetTreeNode(value); }

        }

        public string Module { get; set; }

        private string BinModule
        {
            get
            {
                // Path.GetFileNameWithoutExtension drops both the directory and the extension. For
                // example, Module "menu.src" becomes "menu" followed by
                // CompilationSettings.BinaryExtention.
                return Path.GetFileNameWithoutExtension(this.Module) + CompilationSettings.BinaryExtention;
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
        /// Supplies ORDER to WriteXml2 through its string indexer. It must be set before WriteXml2
        /// runs, since it is read there without a null check.
        /// </summary>
        public ICommonPropertyProvider FormMenu { get; set; }

        public PopupMenu()
            : base()
        {

        }

        public PopupMenu(string Id)
            : base(Id)
        {
        }

        private TreeNode GetFullMenuTree()
        {
            // The root carries this menu's text and image, and its Tag points back at this object.
            // Each child comes from the child's own GetTreeNode and is named by its id so it can
            // be found by key.
            TreeNode node = new TreeNode(Text);
            node.Tag = this;
            node.ImageIndex = m_ImgIndex;
            node.SelectedImageIndex = m_ImgIndex;

            foreach (ConfigurationNode cn in m_Nodes)
            {
                TreeNode childNode = node.Nodes[node.Nodes.Add(cn.GetTreeNode())];
                childNode.Name = cn.Id;
            }
            return node;
        }

        /// <summary>
        /// Rebuilds the children from the Tag objects of the given tree's child nodes, so every
        /// tree node below the root must carry a ConfigurationNode in Tag. The root node and its
        /// Tag are ignored. Existing children are removed first, one at a time from the front.
        /// </summary>
        private void SetTreeNode(TreeNode node)
        {
            // удаляем все текущие узлы
            while (Nodes.Count > 0)
            {
                Nodes.Remove(Nodes[0]);
            }

            // добавляем подвязанную ветку
            // каждую дочернюю
            foreach (TreeNode currentTreeNode in node.Nodes)
            {
                ConfigurationNode nodeToAdd;
                // Tree nodes with children are rebuilt recursively. Leaves reuse their node as-is
                // after dropping its old children, so a leaf in the edited tree ends up with no
                // children even if its node had some.
                if (currentTreeNode.Nodes.Count > 0)
                    nodeToAdd = CreateConfigurationNode(currentTreeNode);
                else
                {
                    // при переносе узлов, нужно обнулять их дочерние элементы иначе при сохранении получиться бешеный плюсище
                    nodeToAdd = (ConfigurationNode)currentTreeNode.Tag;
                    while (nodeToAdd.Nodes.Count > 0)
                    {
                        nodeToAdd.Nodes.Remove(nodeToAdd.Nodes[0]);
                    }
                }
                Nodes.Add(nodeToAdd);
            }
        }

        /// <summary>
        /// Reuses the ConfigurationNode in the tree node's Tag and empties its children. It then
        /// re-adds children in tree order, recursing into branches. The same node objects are
        /// moved, not copied, so the result takes the shape of the edited tree.
        /// </summary>
        private ConfigurationNode CreateConfigurationNode(TreeNode treeNode)
        {
            // получаем узел
            ConfigurationNode currentNode = (ConfigurationNode)treeNode.Tag;

            // при переносе узлов, нужно обнулять их дочерние элементы
            while (currentNode.Nodes.Count > 0)
            {
                // Emptying first means that afterwards the node holds exactly the children found
                // in the edited tree.
                currentNode.Nodes.Remove(currentNode.Nodes[0]);
            }

            // по очереди его дочерние элементы
            foreach (TreeNode childTreeNode in treeNode.Nodes)
            {
                if (childTreeNode.Nodes.Count > 0)
                {
                    currentNode.Nodes.Add(CreateConfigurationNode(childTreeNode));
                }
                else
                {
                    // при переносе узлов, нужно обнулять их дочерние элементы иначе при сохранении получиться бешеный плюсище
                    ConfigurationNode configurationNode = (ConfigurationNode)childTreeNode.Tag;
                    while (configurationNode.Nodes.Count > 0)
                    {
                        configurationNode.Nodes.Remove(configurationNode.Nodes[0]);
                    }
                    currentNode.Nodes.Add(configurationNode);
                }

            }
            return currentNode;
        }

        /// <summary>
        /// Writes a POPUPMENU tag with the id and, when FormMenu has one, an ORDER value. Each
        /// child node's own XML is nested inside, in child order.
        /// </summary>
        public void WriteXml2(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("POPUPMENU");
            xmlWriter.WriteAttributeString("ID", m_Id);

            if (this.FormMenu["Order"] != null)
                xmlWriter.WriteAttributeString("ORDER", this.FormMenu["Order"].ToString());

            foreach(ConfigurationNode node in Nodes)
                node.WriteXml(xmlWriter);

            xmlWriter.WriteEndElement();
        }

        public override bool CanDelete
        {
            get
            {
                // The menu whose id equals Settings.GlobalMainButtonMenu cannot be deleted; any
                // other id can be.
                return this.Id != Configurator.Utils.Settings.GlobalMainButtonMenu;
            }
        }
        
        /// <summary>
        /// Names the module with a new GUID plus the module extension and creates that file empty
        /// under path before returning. File.Create truncates an existing file and throws when the
        /// directory is missing.
        /// </summary>
        public static PopupMenu Create(string id, string path)
        {
            var popuMenu = new PopupMenu(id);
            popuMenu.Module = Guid.NewGuid().ToString() + Settings.ModuleExtension;
            File.Create(path + "\\" + popuMenu.Module).Close();
            return popuMenu;
        }

        public static PopupMenu CreateGlobalMenu(string id, string path)
        {
            // Same as Create, then adds the standard File submenu as the only item.
            var popupMenu = Create(id, path);
            popupMenu.Nodes.Add(BasicGlobalMenu());
            return popupMenu;
        }

        private static PopupMenuItem BasicGlobalMenu()
        {
            // Builds File with Print and Exit beneath it. All three are system items whose
            // captions are dictionary keys.
            var fileNode = CreateBasicMenuItem("File", "SYS_File");

            fileNode.Nodes.Add(CreateBasicMenuItem("Print", "SYS_Print"));
            fileNode.Nodes.Add(CreateBasicMenuItem("Exit", "SYS_Exit"));

            return fileNode;
        }

        private static PopupMenuItem CreateBasicMenuItem(string Id, string dictId)
        {
            // Constructing with an id also sets up the item's click handler template, named after
            // that id.
            return new PopupMenuItem(Id)
            {
                View = new View { Type = ViewType.Dictionary, Value = dictId },
                IsSystem = true
            };
        }

        #region Область описания экземплярных свойств типа PopupMenu

        /// <summary>
        /// Получить массив всех выполняемых процедур документа сформированных меню
        /// </summary>
        public ScriptEventHandler[] MenuEvents
        {
            // Starts from each top-level node that is a PopupMenuItem and not a Separator, and
            // collects click handlers from leaves only. Submenus contribute no handler of their
            // own.
            get
            {
                var procedures = new List<ScriptEventHandler>();

                var rootNodes = from ConfigurationNode node in Nodes where ((node is PopupMenuItem) && !(node is Separator)) select node as PopupMenuItem;
                foreach (var root in rootNodes)
                    this.AddEventInTree(procedures, root);

                return procedures.ToArray();
            }
        }

        private void AddEventInTree(List<ScriptEventHandler> list, PopupMenuItem node)
        {
            // A leaf adds its handler when it has one; a branch recurses into its children.
            // Separators are filtered out at every level, as at the root.
            if (node.Nodes.Count == 0)
            {
                if (node.ScriptEventHandler != null)
                    list.Add(node.ScriptEventHandler);
            }
            else
            {
                var nodes = (from ConfigurationNode item in node.Nodes where (!(item is Separator)) select item as PopupMenuItem);
                foreach (var subNode in nodes)
                    AddEventInTree(list, subNode);
            }
        }


        #endregion Область описания экземплярных свойств типа PopupMenu

        #region Область описания методов, реализующих интерфейс IUniqName

        /// <summary>
        /// Основное имя экземпляра
        /// </summary>
        public string BaseName
        {
            get { return Program.Language["UN_ContextMenu"]; }
        }

        #endregion Область описания методов, реализующих интерфейс IUniqName

        #region Область описания методов, реализующих интерфейс IUniqItemCollection

        public override bool CanAddItem(string newItemId)
        {
            // Searches the whole item tree, not only the top level, ignoring case.
            return !ExistId(this, newItemId);
        }

        /// <summary>
        /// Tries BaseName1, BaseName2 and so on until no node in the tree has that id, ignoring
        /// case. Example: with "Item1" present and base "Item", the first try clashes and "Item2"
        /// is returned.
        /// </summary>
        public override string GetNewItemId(IUniqName item)
        {
            string nn;
            int x = 1;
            do
            {
                nn = string.Format("{0}{1}", item.BaseName, x);
                x++;
            }
            while (ExistId(this, nn));

            return nn;
        }

        /// <summary>
        /// Depth-first search that stops at the first match. Children are searched before moving on
        /// to the next sibling.
        /// </summary>
        private bool ExistId(ConfigurationNode node, string id)
        {
            foreach (ConfigurationNode cnode in node.Nodes)
            {
                if (cnode.Id.Equals(id, StringComparison.OrdinalIgnoreCase))
                    return true;

                if ((cnode.Nodes.Count > 0) && (ExistId(cnode, id)))
                    return true;
            }

            return false;
        }
        #endregion Область описания методов, реализующих интерфейс IUniqItemCollection

        #region Область описания методов, реализующих интерфейс IRichWhatIsThisSupport

        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand("Menu");
        }

        #endregion Область описания методов, реализующих интерфейс IRichWhatIsThisSupport

        #region Область описания методов, реализующих интерфейс IPropertyHelpBase

        public string PropertyHelpBasePath
        {
            get { return "Configurator.FormElements.Menu"; }
        }

        #endregion Область описания методов, реализующих интерфейс IPropertyHelpBase

        #region Область описания методов, реализуемых базовым классом ITypedElement

        /// <summary>
        /// Представление типа элемента для свойства Element.TypeName, специфичное для каждого типа элемента
        /// </summary>
        public string TypeName
        {
            get { return Program.Language["T_PopUpMenu"]; }
        }

        #endregion Область описания методов, реализуемых базовым классом ITypedElement
    }
}
