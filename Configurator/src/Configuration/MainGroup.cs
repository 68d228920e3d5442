/*
 * Represents the top-level, non-deletable sections of the configuration tree (constants, catalogs,
 * documents, numerators, tables, enumerations, global modules), each keyed by MainGroupType. Id,
 * localized Text, icon, XML element and help topic all follow from that value. The class also
 * watches its child collection. Direct Folder children get their own Nodes list hooked, so edits
 * inside a folder mark this group changed. Adding or removing non-folder children asks the base
 * for a database update.
 */
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using Configurator.UI.Utils;
using System.Collections.Specialized;
using System.Collections;
using System.Drawing;

namespace Configurator.Configuration
{
    public class MainGroup : ConfigurationNode, ISupportsContextHelp
    {
        #region Variables
        /// <summary>
        /// The only state here. Id, Text, icon, element name and help topic are all derived from
        /// it.
        /// </summary>
        MainGroupType m_mainGroupType;
        #endregion
        #region Properties
        /// <summary>
        /// Serialized as an XML attribute. Every assignment raises OnChanged(false), even when the
        /// value is the same.
        /// </summary>
        [XmlAttribute]
        public MainGroupType MainGroupType
        {
            get { return m_mainGroupType; }
            set
            {
                m_mainGroupType = value;
                OnChanged(false);
            }
        }
        #endregion

        #region Constructors
        public MainGroup() { }
        public MainGroup(MainGroupType type)
        {
            m_mainGroupType = type;
        }
        #endregion

        #region ConfigurationNode Members
        /// <summary>
        /// Getter only. For example, MainGroupType.Numerators yields "Numerators".
        /// </summary>
        public override string Id
        {
            get
            {
                switch (m_mainGroupType)
                {
                    case MainGroupType.Constants:
                        return "Constants";
                    case MainGroupType.Catalogs:
                        return "Catalogs";
                    case MainGroupType.Documents:
                        return "Documents";
                    case MainGroupType.Numerators:
                        return "Numerators";
                    case MainGroupType.Tables:
                        return "Tables";
                    case MainGroupType.Enumerations:
                        return "Enumerations";
                    case MainGroupType.GlobalModules:
                        return "GlobalModules";
                    default:
                        return "";
                }
            }
        }

        public override string Text
        {
            get
            {
                // Labels come from the current tree language, so they follow a language switch on
                // the next read.
                var treeLang = ConfigurationTreeLanguage.GetCurrentLanguage();
                switch (m_mainGroupType)
                {
                    case MainGroupType.Constants:
                        return treeLang.Constants;
                    case MainGroupType.Catalogs:
                        return treeLang.Catalogs;
                    case MainGroupType.Documents:
                        return treeLang.Documents;
                    case MainGroupType.Numerators:
                        return treeLang.Numerators;
                    case MainGroupType.Tables:
                        return treeLang.Tables;
                    case MainGroupType.Enumerations:
                        return treeLang.Enumerations;
                    case MainGroupType.GlobalModules:
                        return treeLang.GlobalModules;
                    default:
                        return "";
                }
            }
        }

        public override bool CanDelete => false;

        public override TreeNode GetTreeNode()
        {
            TreeNode node = base.GetTreeNode();
            var treeLang = ConfigurationTreeLanguage.GetCurrentLanguage();

            switch (m_mainGroupType)
            {
                case MainGroupType.Constants:
                    node.ImageIndex = 1;
                    node.SelectedImageIndex = 1;
                    node.Text = treeLang.Constants;
                    break;

                case MainGroupType.Catalogs:
                    node.ImageIndex = 2;
                    node.SelectedImageIndex = 2;
                    node.Text = treeLang.Catalogs;
                    break;

                case MainGroupType.Documents:
                    node.ImageIndex = 4;
                    node.SelectedImageIndex = 4;
                    node.Text = treeLang.Documents;
                    break;

                case MainGroupType.Numerators:
                    node.ImageIndex = 29;
                    node.SelectedImageIndex = 29;
                    node.Text = treeLang.Numerators;
                    break;

                case MainGroupType.Tables:
                    node.ImageIndex = 3;
                    node.SelectedImageIndex = 3;
                    node.Text = treeLang.Tables;
                    // Tables is the only section drawn in the system gray text color.
                    node.ForeColor = SystemColors.GrayText;
                    break;

                case MainGroupType.Enumerations:
                    node.ImageIndex = 24;
                    node.SelectedImageIndex = 24;
                    node.Text = treeLang.Enumerations;
                    break;

                case MainGroupType.GlobalModules:
                    node.ImageIndex = 46;
                    node.SelectedImageIndex = 46;
                    node.Text = treeLang.GlobalModules;
                    break;
            }
            return node;
        }

        /// <summary>
        /// Each section becomes one wrapper element containing its children's XML, for example
        /// CATALOGS around every catalog.
        /// </summary>
        public override void WriteXml(XmlWriter xmlWriter)
        {
            string element = "";

            switch (m_mainGroupType)
            {
                case MainGroupType.Constants:
                    element = "CONSTANTS";
                    break;
                case MainGroupType.Catalogs:
                    element = "CATALOGS";
                    break;
                case MainGroupType.Documents:
                    element = "DOCUMENTS";
                    break;
                case MainGroupType.Numerators:
                    element = "NUMERATORS";
                    break;
                case MainGroupType.Tables:
                    element = "TABLES";
                    break;
                case MainGroupType.Enumerations:
                    element = "ENUMERATIONS";
                    break;
                case MainGroupType.GlobalModules:
                    // For GlobalModules, nothing is written here, neither a wrapper element nor
                    // any children.
                    return;
                default:
                    element = "";
                    break;
            }
            xmlWriter.WriteStartElement(element);

            foreach (INode node in Nodes)
                ((ConfigurationNode)node).WriteXml(xmlWriter);
            xmlWriter.WriteEndElement();
        }

        #endregion

        #region ISupportsContextHelp Members

        /// <summary>
        /// Tables has no help topic and falls through to null, as does any unlisted type.
        /// </summary>
        public HelpCommand GetCommand()
        {
            switch (m_mainGroupType)
            {
                case MainGroupType.GlobalModules:
                    return HelpCommand.CreateTopicCommand("GlobalModule");
                case MainGroupType.Constants:
                    return HelpCommand.CreateTopicCommand("Constant");
                case MainGroupType.Catalogs:
                    return HelpCommand.CreateTopicCommand("Catalog");
                case MainGroupType.Documents:
                    return HelpCommand.CreateTopicCommand("Document");
                case MainGroupType.Numerators:
                    return HelpCommand.CreateTopicCommand("Numerator");
                case MainGroupType.Enumerations:
                    return HelpCommand.CreateTopicCommand("Enumeration");
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Added Folder children have their Nodes.CollectionChanged hooked, and removed folders are
        /// unhooked so they stop reporting here. Only direct Folder children are hooked, not
        /// folders nested inside them.
        /// </summary>
        protected override void OnChildrenCollectionChanged(NotifyCollectionChangedEventArgs e, bool requireDbUpdate = false)
        {
            var args = new ArrayList();

            if (e.NewItems != null)
            {
                args.AddRange(e.NewItems);

                foreach (var item in e.NewItems)
                {
                    if (item is Folder)
                    {
                        ((Folder) item).Nodes.CollectionChanged += SubNodes_CollectionChanged;
                    }
                }
            }

            if (e.OldItems != null)
            {
                args.AddRange(e.OldItems);

                foreach (var item in e.OldItems)
                {
                    if (item is Folder)
                    {
                        ((Folder)item).Nodes.CollectionChanged -= SubNodes_CollectionChanged;
                    }
                }
            }

            // The update flag is true only if some added or removed item is not a Folder. Adding
            // just a Folder passes false; adding a Folder and a catalog together passes true.
            base.OnChildrenCollectionChanged(e, args.Cast<object>().Any(child => !(child is Folder)));
        }

        /// <summary>
        /// Any change inside a hooked folder's child list marks this group changed with true.
        /// </summary>
        private void SubNodes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnChanged(true);
        }
    }

}
