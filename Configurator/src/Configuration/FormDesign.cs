/*
 * One layout of a form for a given screen size. It owns a DesignDocument whose width and height
 * follow the FormSize that Size names in the current configuration document, and it passes every
 * change in that document on as OnChanged(false). When writing its module, the parent
 * ConfigurationForm calls WriteXml2 for each design. That builds a DIALOG element joining the
 * form's view, event handlers and command bar with this design's elements, while WriteXml saves
 * only the id, size and children.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.Configuration.Design;
using Configurator.Configuration.FormElements;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Forms;
using Configurator.UI.Utils;

namespace Configurator.Configuration
{
	public class FormDesign : ConfigurationNode, IPropertyHelpBase
	{
		#region Private Fields

		private DesignEditorForm m_Editor;
		private string m_Size;
		public static FormDesign CurrentFormDesign;

		private readonly DesignDocument m_Document = new DesignDocument();

		#endregion Private Fields

		#region Constructory

		public FormDesign()
		{
            m_ImgIndex = 18;
			SetDesignDocumentHandlers();
		}

		/// <summary>
		/// Size is stored directly and bypasses the setter, so construction raises no change and
		/// does not touch an editor. When the size name is not found, the document keeps its
		/// default dimensions.
		/// </summary>
		public FormDesign(string Id, string Size): base(Id)
		{
			m_ImgIndex = 18;
			m_Size = Size;
			var size = ConfigurationDocument.Current.GetSize(Size);
			if (size != null)
			{
				Document.Width = size.Width;
				Document.Height = size.Height;
			}
			SetDesignDocumentHandlers();
		}

		/// <summary>
		/// Called once from each constructor. The document is readonly, so these handlers stay
		/// attached for the node's lifetime.
		/// </summary>
		private void SetDesignDocumentHandlers()
		{
			Document.ElementChanged += (sender, e) => { OnChanged(false); };
			Document.PropertyChanged += (sender, e) => { OnChanged(false); };
			Document.ElementsChanged += (sender, e) => OnChanged(false);
		}


		#endregion Constructory

		[Property(DisplayName = "Prop_Size", Category = "Prop_Properties",
			Description = "Prop_FormSizeDescription", Required = true, TypeConverter = typeof(DesignSizeTypeConverter), HelpTopicPath = "Size")]
		public string Size
		{
			get { return m_Size; }
			// When the named size is unknown, or there is no current configuration document, the
			// previous width and height stay. The tree caption and any open editor are refreshed
			// afterwards so they show the new dimensions.
			set
			{
				m_Size = value;
				OnChanged(false);
				if (ConfigurationDocument.Current != null)
				{
					var size = ConfigurationDocument.Current.GetSize(m_Size);
					if (size != null)
					{
						Document.Width = size.Width;
						Document.Height = size.Height;
					}
				}
				SetTreeNodeText();

				if (m_Editor != null)
					m_Editor.InitFormElements();
			}
		}

		public DesignDocument Document
		{
			get { return m_Document; }
		}

		public override string ToString()
		{
			FormSize fs = null;
			if (m_Size != null && ConfigurationDocument.Current != null)
			{
				fs = ConfigurationDocument.Current.GetSize(m_Size);
			}
			// Example: Id "Design1" with size "S1" defined as 320x240 gives Design1, then the
			// localized size label, then "S1 (320x240)" in quotes. With no size set, the localized
			// undefined text appears instead.
			return string.Format("{0}, {1} \"{2}{3}\"", Id, Program.Language["Prop_Size"],
			                     m_Size != null ? m_Size : Program.Language["PropValue_Undefined"],
			                     (fs != null) ? string.Format(" ({0}x{1})", fs.Width, fs.Height) : "");
		}

		public DesignEditorForm Editor
		{
			get { return m_Editor; }
			set { m_Editor = value; }
		}

		public override TreeNode GetTreeNode()
		{
			var treenode = new TreeNode(Text);
			treenode.Tag = this;
			treenode.ImageIndex = m_ImgIndex;
			treenode.SelectedImageIndex = m_ImgIndex;
			m_TreeNode = treenode;
			SetTreeNodeText();
			return treenode;
		}

		protected override void SetTreeNodeText()
		{
			if (m_TreeNode == null)
				return;
			m_TreeNode.Text = Text;
		}

		public override string Text
		{
			get
			{
				// Example: Id "Design1" with size "S1" of 320x240 gives "Design1 - S1 (320x240)";
				// an unknown size drops the part in parentheses.
				var size = ConfigurationDocument.Current.GetSize(m_Size);
				return Id + " - " + m_Size + ((size!=null)? " ("+size.Width+"x"+ size.Height+")" : "");
			}
		}

		public override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("FORMDESIGN");
			xmlWriter.WriteAttributeString("ID", m_Id);
			xmlWriter.WriteAttributeString("SIZE", m_Size);
			foreach (ConfigurationNode node in Nodes)
			{
				node.WriteXml(xmlWriter);
			}
			xmlWriter.WriteEndElement();
		}

		public void WriteXml2(XmlWriter xmlWriter)
		{
			// Parent must be a ConfigurationForm, or this cast throws.
			var form = (ConfigurationForm) Parent;
			xmlWriter.WriteStartElement("DIALOG");
			xmlWriter.WriteAttributeString("ID", m_Id);
			xmlWriter.WriteAttributeString("W", Document.Width.ToString());
			xmlWriter.WriteAttributeString("H", Document.Height.ToString());
			xmlWriter.WriteAttributeString("SIZE", m_Size);

			var view = form.View;
			// Any view type other than Text is written as DICT.
			xmlWriter.WriteAttributeString(view.Type == ViewType.Text ? "TEXT" : "DICT", view.Value);

			foreach (Configurator.Configuration.Components.DesignEditor.ScriptEventHandler eh in (Parent as Configurator.Configuration.ConfigurationForm).ScriptEventHandlers)
			{
				// Only handlers with a procedure name are written, each as an attribute named by
				// its event type.
				if (!string.IsNullOrEmpty(eh.EventHandler))
				{
					xmlWriter.WriteAttributeString(eh.EventType.XMLAttribute, eh.EventHandler);
				}
			}

            var thisForm = (ConfigurationForm)Parent;
            if (thisForm.FormCommandBar != null)
            {
                xmlWriter.WriteAttributeString("COMMANDBAR", thisForm.FormCommandBar.Id);
            }

            // All attributes come before any child element, as XmlWriter requires. Form elements
            // for which Document.Find returns null are written from the form itself, and design
            // elements are written after them with the form passed in.
            foreach (FormElement formElement in thisForm.Elements)
			{
				if (Document.Find(formElement.Id) == null)
					formElement.WriteXml(xmlWriter);
			}

			foreach (DesignElement designElement in Document.Elements)
				designElement.WriteXml(xmlWriter, thisForm);

			xmlWriter.WriteEndElement();
		}

		public ConfigurationNode ConfigurationForm { get; set; }

		internal bool IsUnique()
		{
			// Ids are compared case-insensitively among the nodes of the nearest
			// ConfigurationForm, so "Design1" and "design1" clash. A design with no form above it
			// counts as unique.
			var confForm = NodeUtilities.FindParent<ConfigurationForm>(this, false);
			if (confForm != null)
				return confForm.Nodes.Any(node => node != this && node.Id.Equals(Id, StringComparison.OrdinalIgnoreCase)) == false;
			return true;
		}

		#region IPropertyHelpBase Members

		public string PropertyHelpBasePath
		{
			get { return "Configurator.ConfigurationTree.Forms.Form.Design"; }
		}

		#endregion
	}
}
