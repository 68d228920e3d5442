/*
 * Base type for every node in the configuration tree. Each node owns a child collection created
 * with itself as owner, and listens to that collection's add, remove and element-change events,
 * turning them into its own Changed event. OnChanged can also ask the enclosing
 * ConfigurationDocument for a database update when the document is in its Working state. Other
 * shared services are child lookup by index or id, path building, depth-first search, lazily
 * cached WinForms tree items, default XML output, case-insensitive unique-id generation, recursive
 * settings refresh, flattening, and collecting file-system items across the subtree.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Configurator.Configuration.Design;
using Configurator.Utils;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.Validators;
using Configurator.UI.Forms;
using System.IO;

namespace Configurator.Configuration
{
    /// <summary>
    /// Базовый класс для всех объектов дерева приложения
    /// </summary>
    [Serializable, ConfigurationNodeMetadata("Id")]
    public class ConfigurationNode : INode, IUniqName, IUniqItemCollection
    {
        /// <summary>
        /// Инициализация свойств объекта
        /// </summary>
        public ConfigurationNode()
        {
            // Both constructors wire the same two handlers; this one leaves m_Id null until a
            // subclass or the Id setter fills it.
            m_Nodes = new ConfigurationNodeCollection(this);
            m_Nodes.CollectionChanged += new NotifyCollectionChangedEventHandler(m_Nodes_CollectionChanged);

            m_Nodes.ElementChanged += new EventHandler(m_Nodes_ElementChanged);

            m_ImgIndex = 0;
        }

        /// <summary>
        /// Инициализация свойств объекта
        /// </summary>
        /// <param name="id">Идентификатор объекта</param>
        public ConfigurationNode(string id)
        {
            m_Id = id;
            m_ImgIndex = 0;
            m_Nodes = new ConfigurationNodeCollection(this);
            m_Nodes.CollectionChanged += new NotifyCollectionChangedEventHandler(m_Nodes_CollectionChanged);
            m_Nodes.ElementChanged += new EventHandler(m_Nodes_ElementChanged);
        }

        /// <summary>
        /// Any change reported by a child element becomes a plain Changed on this node, without a
        /// database update request.
        /// </summary>
        void m_Nodes_ElementChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        void m_Nodes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Adding or removing children goes through the overridable OnChildrenCollectionChanged
            // with the database flag off.
            OnChildrenCollectionChanged(e, false);
        }

        public event EventHandler Changed;
        protected virtual void OnChanged(bool requireDbUpdate = false)
        {
            // The non-short-circuit & evaluates both operands. The document lookup runs only when
            // the state is Working and the caller passed true. Changed is raised afterwards in
            // every case.
            if ((ConfigurationDocument.State == ConfigurationState.Working) & requireDbUpdate)
            {
                var document = NodeUtilities.FindParent<ConfigurationDocument>(this, false);
                if (document != null) document.RequireDBUpdate();
            }

            if (Changed != null) Changed(this, EventArgs.Empty);          
        }

        protected virtual void OnChildrenCollectionChanged(NotifyCollectionChangedEventArgs e, bool requireDbUpdate = false)
        {
            OnChanged(requireDbUpdate);
        }

        protected int m_ImgIndex;

        /// <summary>
        /// Индексация дочерних элементов
        /// </summary>
        public INode this[int index]
        {
            get { return Nodes[index]; }
            set { Nodes[index] = value; }
        }

        /// <summary>
        /// Доступ к дочернему элементу по ключу
        /// </summary>
        public INode this[string id]
        {
            get { return Nodes[id]; }
        }

        protected string m_Id;
        /// <summary>
        /// Идентфикатор объекта
        /// </summary>
        [XmlAttribute, Property(
            DisplayName = "Prop_Name", 
            Required = true, EmptyValue = "", 
            Category = "Prop_Identification", 
            Description = "Prop_ConfigurationNodeIdDescription", 
            InputFilter = @"^\p{L}[\p{L}0-9]*$",
            InputFilterMessage = "FMsg_InvalidIdentifier",
			Order = 1,
			HelpTopicPath = "Name")]
        public virtual string Id
        {
            get { return m_Id; }
            set
            {
                // The new id is stored first, so the Changed handlers and the tree text refresh
                // both see the new value.
                m_Id = value;

                OnChanged();
                SetTreeNodeText();
            }
        }

        /// <summary>
        /// Получить полный путь к объекту
        /// </summary>
        /// <param name="pathSeparator">Символ, который используется в пути для разделения уровней</param>
        public string GetFullPath(string pathSeparator)
        {
            return GetFullPath(pathSeparator, n => n.Id);
        }

        public string GetFullPath(string pathSeparator, Func<INode, string> keySelector)
        {
            // Starts from this node's key and prepends each ancestor's key. For example, a node
            // "Name" under "Head" under a root "Catalog1", with separator ".", gives
            // "Catalog1.Head.Name".
            string result = keySelector(this);
            for (INode parent = Parent; parent != null; parent = parent.Parent)
            {
                result = keySelector(parent) + pathSeparator + result;
            }
            return result;
        }

        /// <summary>
        /// Получить элемент по его полному названию
        /// </summary>
        /// <param name="id">Полное название элемента</param>
        /// <param name="separator">Символ-разделитель</param>
        /// <returns>Найденный объект</returns>
        public object GetNodeById(string id, char separator)
        {
            // The first segment is skipped and the second is looked up among this node's own
            // children. For example, "X.A.B" split on '.' resolves to Nodes["A"]["B"]. A path with
            // only one segment throws IndexOutOfRangeException at arrPath[1].
            string[] arrPath = id.Split(separator);

            ConfigurationNode result = (ConfigurationNode)Nodes[arrPath[1]];

            //с 2 потому что вначале идет строка: DB или MSG
            for (int i = 2; i < arrPath.Length; i++)
            {
                result = (ConfigurationNode)result[arrPath[i]];
            }

            return result;
        }

        /// <summary>
        /// Родительский элемент
        /// </summary>
        protected INode m_Parent;
        public INode Parent
        {
            get { return m_Parent; }
            set
            {
                // Keeps both sides in step: clearing the parent removes this node from the old
                // parent's children if it is there, and setting one adds it if it is missing, so
                // repeated assignment never adds the node twice.
                if (value == null)
                {
                    if (m_Parent != null && m_Parent.Nodes.Contains(this))
                        m_Parent.Nodes.Remove(this);
                    m_Parent = null;
                }
                else
                {
                    m_Parent = value;
                    if (!m_Parent.Nodes.Contains(this))
                        m_Parent.Nodes.Add(this);
                }

                OnChanged();
            }
        }

        /// <summary>
        /// Коллекция дочерних элементов
        /// </summary>
        protected INodeCollection m_Nodes;
        public INodeCollection Nodes
        {
            get { return m_Nodes; }
        }

        /// <summary>
        /// The displayed text is the id passed through StringUtils.LimitWithElipses with a limit of
        /// 256.
        /// </summary>
        public virtual string Text { get { return StringUtils.LimitWithElipses(m_Id, 256); } }
 
        public virtual bool CanDelete { get { return true; } }

        public int ImageIndex
        {
            get { return m_ImgIndex; }
        }

        /// <summary>
        /// Узел дерева элементов
        /// </summary>
        protected TreeNode m_TreeNode;
        public TreeNode TreeNode
        {
            get
            {
                // Builds the tree item on first access; because GetTreeNode also stores its
                // result, the cached item is always the most recently built one.
                if (m_TreeNode != null) return m_TreeNode;

                m_TreeNode = GetTreeNode();

                return m_TreeNode;
            }
        }

        /// <summary>
        /// Удаление этого элемента
        /// </summary>
        public void Remove()
        {
            // Does nothing for a node without a parent.
            if (m_Parent != null)
                m_Parent.Nodes.Remove(this);
        }

        /// <summary>
        /// Найти дочерний узел по id
        /// </summary>
        /// <param name="id">Id искомого элемента</param>
        /// <returns></returns>
        public ConfigurationNode FindChildElement(string id)
        {
            // Depth-first and pre-order, so a direct child wins over a deeper match. The id
            // comparison is ordinal and case-sensitive, and null is returned when nothing matches.
            foreach (ConfigurationNode n in m_Nodes)
            {
                if (n.Id == id)
                    return n;
                else
                {
                    ConfigurationNode childResult = n.FindChildElement(id);
                    if (childResult != null)
                        return childResult;
                }                
            }

            return null;
        }

        /// <summary>
        /// Получение узла дерева объектов для представление в интерфейсе приложения
        /// </summary>
        /// <returns></returns>
        public virtual TreeNode GetTreeNode()
        {
            // Builds a new tree item for the whole subtree; each child's GetTreeNode replaces that
            // child's cached item as well.
            TreeNode result = new TreeNode(Text)
                                            {
                                                Tag = this, 
                                                ImageIndex = m_ImgIndex, 
                                                SelectedImageIndex = m_ImgIndex, 
                                            };

            foreach (ConfigurationNode n in m_Nodes)
                result.Nodes.Add(n.GetTreeNode());

            m_TreeNode = result;

            return result;
        }

        //Причины вывода в строковом явном виде:
        //1. Виден в отладчике (код огромный отвлекает своей структурой, и сразу значение не увидишь)
        //2. Родительский может что-то дополнительно прописать, если ему надо
        public override string ToString()
        {
            return string.Format("{0}", this.Text);
        }

        /// <summary>
        /// Запись узла в XML
        /// </summary>
        public virtual void WriteXml(XmlWriter xmlWriter)
        {
            // The default element name is the uppercased type name, for example "FORMS" for Forms;
            // no attributes are written.
            xmlWriter.WriteStartElement(this.GetType().Name.ToUpper());
            
            foreach (ConfigurationNode node in Nodes)
                node.WriteXml(xmlWriter);

            xmlWriter.WriteEndElement();
        }

        protected virtual void SetTreeNodeText()
        {
            // The refresh is skipped when no tree item has been built yet or when the main window
            // or its tree form is unavailable.
            if (m_TreeNode == null) return;

            if (MainForm.Current == null) return;
            if (MainForm.Current.ConfigurationTreeForm == null) return;

            m_TreeNode.Text = Text;

            MainForm.Current.ConfigurationTreeForm.UpdateStatusBar(m_TreeNode);
        }

		#region INotifyPropertyChanged

		public event EventHandler<Configurator.Configuration.Design.PropertyChangedEventArgs> PropertyChanged;

		protected void OnPropertyChanged(string propName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new Design.PropertyChangedEventArgs(propName));
		}
		#endregion

        /// <summary>
        /// Looks up the localized base name under the key "UN_" plus the type name, for example
        /// "UN_Requisite".
        /// </summary>
        public string BaseName { get { return Program.Language[string.Format("UN_{0}", this.GetType().Name)]; } }

        public virtual bool CanAddItem(string newItemId)
        {
            foreach (ConfigurationNode child in this.Nodes)
                {
                    // The comparison ignores case and only checks direct children, except that
                    // Folder children are searched recursively through their own CanAddItem.
                    if (string.Equals(child.Id, newItemId, StringComparison.OrdinalIgnoreCase))
                        return false;

                    if ((child is Folder) && !child.CanAddItem(newItemId))
                    {
                        return false;
                    }    
                }
                return true;
        }

        public virtual string GetNewItemId(IUniqName item)
        {
            return this.GetNewItemId(item.BaseName);
        }

        public virtual string GetNewItemId(string baseName)
        {
            // Tries baseName1, baseName2 and so on, returning the first that CanAddItem accepts.
            // With children "Requisite1" and "requisite2", both are rejected because case is
            // ignored, and "Requisite3" is returned.
            int i = 1;

            while (true)
            {
                string result = string.Format("{0}{1}", baseName, i);

                if (CanAddItem(result))
                    return result;

                i++;
            }
        }

        public void ApplySettingsChanges()
        {
            // Refreshes this node first, then recurses into every child that is a
            // ConfigurationNode and skips any other INode.
            ApplySettings();

            foreach (INode child in this.Nodes)
            {
                if (child is ConfigurationNode)
                    ((ConfigurationNode)child).ApplySettingsChanges();
            }
        }

        protected virtual void ApplySettings()
        {
            if (m_TreeNode != null)
                m_TreeNode.Text = this.Text;
        }

        public List<ConfigurationNode> ToList()
        {
            // Flattens the subtree in pre-order: the Insert at index 0 puts this node ahead of its
            // children's subtrees, which keep their collection order.
            var result =
                Nodes.OfType<ConfigurationNode>().
                    SelectMany(n => n.ToList()).
                    ToList();
            result.Insert(0, this);
            return result;
        }

        protected virtual FileSystemInfo[] GetDependentFSElements()
        {
            // Nodes with no file-system items keep this null default; GetAssociatedFSElements
            // treats null as an empty set.
            return null;
        }

        public FileSystemInfo[] GetAssociatedFSElements()
        {
            // Merges this node's own items with those of every descendant, in pre-order; the
            // result is an array even when nothing is found.
            var resultList = new List<FileSystemInfo>();

            var result = GetDependentFSElements();
            if(result != null)
                resultList.AddRange(result);

            foreach (ConfigurationNode childNode in this.Nodes)
            {
                result = childNode.GetAssociatedFSElements();

                if(result != null)
                    resultList.AddRange(result);
            }

            return resultList.ToArray();
        }
    }
}
