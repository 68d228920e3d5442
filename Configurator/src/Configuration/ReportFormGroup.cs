using System.Drawing;
using System.Xml;
using System.Windows.Forms;

namespace Configurator.Configuration
{
    /// <summary>
    /// Группа атрибутов отчетов
    /// </summary>
    public class ReportFormGroup : ConfigurationNode        
    {
        /// <summary>
        /// Инициализация свойств класса
        /// </summary>
        public ReportFormGroup()
            : base()
        {
            m_ImgIndex = 21;
            m_Id = "Reports";
        }

        /// <summary>
        /// The id is fixed; the inherited setter still stores into m_Id but reads always return
        /// "Reports".
        /// </summary>
        public override string Id { get { return "Reports"; } }

        /// <summary>
        /// Наименование группы
        /// </summary>
        public override string Text
        {
            get { return ConfigurationTreeLanguage.GetCurrentLanguage().ReportForms; }
        }

        /// <summary>
        /// Указывает, можно ли удалить этот узел
        /// </summary>
        public override bool CanDelete
        {
            get { return false; }
        }

        /// <summary>
        /// Перегрузка метода получения узла дерева
        /// </summary>
        /// <returns></returns>
        public override TreeNode GetTreeNode()
        {
            // Text is set again after the base build, and the caption comes from the current
            // language rather than the Id.
            TreeNode result = base.GetTreeNode();
            result.ForeColor = SystemColors.GrayText;
            result.Text = ConfigurationTreeLanguage.GetCurrentLanguage().ReportForms;
            return result;
        }

        /// <summary>
        /// Запись объекта в XML-документ
        /// </summary>
        /// <param name="xmlWriter"></param>
        public override void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("REPORTS");

            foreach (var node in this.Nodes)
            {
                ((ConfigurationNode)node).WriteXml(xmlWriter);
            }            

            xmlWriter.WriteEndElement();
        }
    }
}
