/*
 * Groups the screen sizes under one fixed, undeletable tree node with the Id "Sizes" and a
 * localized label. It writes them to XML as a SIZES element that wraps the record each child
 * writes, and links the node to the "ScreenSize" help topic, the same topic the Id property of a
 * single size uses.
 */
using Configurator.UI.Utils;
using System.Windows.Forms;
using System.Xml;

namespace Configurator.Configuration
{
  /// <summary>
  /// Класс группы экранов
  /// </summary>
  public class FormSizesGroup : ConfigurationNode, ISupportsContextHelp
  {
    /// <summary>
    /// Конструктор класса
    /// </summary>
    public FormSizesGroup()
    {
      m_ImgIndex = 15;
    }

    public override bool CanDelete
    {
      get
      {
        // The group is a fixed part of the tree; only the sizes inside it may be removable.
        return false;
      }
    }


    public override string Id
    {
      get
      {
        return "Sizes";
      }
    }

    public override string Text
    {
      get
      {
        return ConfigurationTreeLanguage.GetCurrentLanguage().ScreenSizes;
      }
    }

    /// <summary>
    /// Представление класса в виде ветки
    /// </summary>
    /// <returns>Ветка дерева</returns>
    public override TreeNode GetTreeNode()
    {
      TreeNode node = base.GetTreeNode();
      // Sets the localized label again on the node built by the base class, so the tree shows the
      // current language's name.
      node.Text = ConfigurationTreeLanguage.GetCurrentLanguage().ScreenSizes;

      return node;
    }

    /// <summary>
    /// Запись в DataBase.xml
    /// </summary>
    public override void WriteXml(XmlWriter xmlWriter)
    {
      xmlWriter.WriteStartElement("SIZES");

      // Each child writes its own element, for example a FORMSIZE element with ID, W, H and
      // ISUSERFORMSIZE attributes.
      foreach (ConfigurationNode node in Nodes)
        node.WriteXml(xmlWriter);

      xmlWriter.WriteEndElement();
    }

    public HelpCommand GetCommand()
    {
      return HelpCommand.CreateTopicCommand("ScreenSize");
    }
  }
}
