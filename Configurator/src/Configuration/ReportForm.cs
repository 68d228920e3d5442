/*
 * Describes a report: a comment, an element form and a group of print forms. Create builds one of
 * each, and the PrintForms and ElementForm properties find them again by scanning the children.
 * WriteXml writes the children directly inside REPORTFORM, with no wrapper element.
 */
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using System.Windows.Forms;
using System.Xml;

namespace Configurator.Configuration
{
	public class ReportForm : ConfigurationNode
	{
		public ReportForm()
		{
            m_ImgIndex = 17;
		}

		private string m_Comment = "";
		/// <summary>
		/// Комментарий
		/// </summary>
		[Property(DisplayName = "Prop_Comment", Category = "Prop_Identification", Description = "Prop_CommentDescription", Editor = typeof(MultilineStringEditor))]
		public string Comment
		{
			get { return m_Comment; }
			set { m_Comment = value; OnChanged(false); }
		}

		public PrintFormGroup PrintForms
		{
			get 
			{
				foreach (ConfigurationNode cn in Nodes)
				{
					// Requires an exact PrintFormGroup type, so subclasses are not matched. The
					// first match is returned, or null if there is none.
					if (cn.GetType() == typeof(PrintFormGroup))
						return (PrintFormGroup)cn;
				}
				return null;
			}
		}

		public ConfigurationElementForm ElementForm
		{
			get
			{
				foreach (ConfigurationNode cn in Nodes)
				{
					// Uses is, so a subclass of ConfigurationElementForm also matches. The first
					// match is returned.
					if (cn is ConfigurationElementForm)
						return (ConfigurationElementForm)cn;
				}
				return null;
			}
		}

		public override TreeNode GetTreeNode()
		{
            return base.GetTreeNode();
		}

		public override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("REPORTFORM");

			xmlWriter.WriteAttributeString("ID", Id);
			xmlWriter.WriteAttributeString("COMMENT", m_Comment);

			foreach (INode node in Nodes)
				((ConfigurationNode)node).WriteXml(xmlWriter);

			xmlWriter.WriteEndElement();
		}
		public static ReportForm Create()
		{
			ReportForm form = new ReportForm();
			ConfigurationElementForm element = new ConfigurationElementForm(Program.Language["ConfigurationElementForm"]);
            var sizes = ConfigurationDocument.Current.GetSizes();
            // A design is added only when the current configuration has at least one size. It uses
            // the Id of the first size, so with no sizes the form starts empty.
            if (sizes != null && sizes.Length > 0)
                element.Nodes.Add(new FormDesign(Program.Language["Design1"], sizes[0].Id));
			form.Nodes.Add(element);
			form.Nodes.Add(new PrintFormGroup());
			return form;
		}
	}
}
