/*
 * The fixed root node for resources. Create fills it with four groups: images, icons, dictionaries
 * and fonts. The Images, Icons, Dictionaries and Fonts properties find those groups again by their
 * GroupType. The node cannot be deleted, and its Id is fixed as "Resources".
 */
using System.Drawing.Imaging;
using System.Drawing.Text;

using System.Windows.Forms;

namespace Configurator.Configuration
{
    /// <summary>
    /// Класс, отвечающий за ресурсы
    /// </summary>
    public class Resources : ConfigurationNode
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public Resources()
        {
            m_ImgIndex = 40;
            // The Id is set directly on the field, so no change notification is raised.
            m_Id = "Resources";
        }

        /// <summary>
        /// Изображения
        /// </summary>
        public Group Images
        {
            get
            {
                foreach (ConfigurationNode node in m_Nodes)
                {
                    // Only nodes of exactly the Group type are checked, so Group subclasses are
                    // skipped. The first group with a matching GroupType is returned, or null if
                    // none is found. The other three getters work the same way.
                    if (node.GetType() == typeof(Group))
                        if (((Group)node).GroupType == GroupType.Images)
                            return (Group)node;
                }
                return null;
            }
        }
        /// <summary>
        /// Иконки
        /// </summary>
        public Group Icons
        {
            get
            {
                foreach (ConfigurationNode node in m_Nodes)
                {
                    if (node.GetType() == typeof(Group))
                        if (((Group)node).GroupType == GroupType.Icons)
                            return (Group)node;
                }
                return null;
            }
        }

        /// <summary>
        /// Словари
        /// </summary>
        public Group Dictionaries
        {
            get
            {
                foreach (ConfigurationNode node in m_Nodes)
                {
                    if (node.GetType() == typeof(Group))
                        if (((Group)node).GroupType == GroupType.Dictionaries)
                            return (Group)node;
                }
                return null;
            }
        }

        /// <summary>
        /// Шрифты
        /// </summary>
        public Group Fonts
        {
            get
            {
                foreach (ConfigurationNode node in m_Nodes)
                {
                    if (node.GetType() == typeof(Group))
                        if (((Group)node).GroupType == GroupType.Fonts)
                            return (Group)node;
                }
                return null;
            }
        }

        public override bool CanDelete
        {
            get { return false; }
        }

        public static Resources Create()
        {
            Resources res = new Resources();
            // One group of each type is added, so all four getters find a group on a resources
            // node built by Create.
            res.Nodes.Add(new Group(GroupType.Images));
            res.Nodes.Add(new Group(GroupType.Icons));
            res.Nodes.Add(new Group(GroupType.Dictionaries));
            res.Nodes.Add(new Group(GroupType.Fonts));
            return res;

        }
        public override string Text
        {
            get
            {
                return ConfigurationTreeLanguage.GetCurrentLanguage().Resources;
            }
        }
    }
}
