/*
 * Provides a property-grid drop-down editor in which the user picks a type from a tree. Which base
 * types and which configuration sections (catalogs, documents, enumerations, numerators) appear
 * depends on the NodeType given to the constructor. The tree is built once in the constructor.
 * Value reports the Name of the selected selectable node, such as "String" or "Catalog.<Id>". The
 * caller must put an IWindowsFormsEditorService in Tag, since a single click or Enter on a
 * selectable node closes the drop-down through it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Configurator.Configuration;
using Configurator.Configuration.FormElements;

namespace Configurator.UI.Components.PropertyGridEx.Components
{
	public class TypeEditorControl : UserControl
	{
		private readonly TreeView dDTree = new TreeView();
		private readonly NodeType nodeType;
		/// <summary>
		/// Value last set by the caller; returned when no selectable node is selected.
		/// </summary>
		private object m_Value;
		private IContainer components;

		public TypeEditorControl(NodeType nodeType)
		{
			InitializeComponent();
			this.nodeType = nodeType;
			dDTree.BorderStyle = BorderStyle.None;
			dDTree.Dock = DockStyle.Fill;
			// The image list is assigned before the nodes are created, because the nodes refer to
			// images only by index.
			dDTree.ImageList = CreateConfigurationNodeImageList();
			CreateNodes();
			Controls.Add(dDTree);
			dDTree.NodeMouseClick += dDTree_NodeMouseClick;
		}

		private static ImageList CreateConfigurationNodeImageList()
		{
			// Order fixes the indices. The blank bitmap is index 0, used by the base-type group.
			// Base-type nodes take indices from 1 upward in the order of their array, so "Number"
			// under All gets 2.
			var imageList = new ImageList
			{
				TransparentColor = Color.Transparent,
				ColorDepth = ColorDepth.Depth32Bit,
				Images =
				{
					new Bitmap(16, 16),
					{"string", Properties.Resources.Type_String},
					{"number", Properties.Resources.Type_Number},
					{"datetime", Properties.Resources.Type_DateTime},
					{"bool", Properties.Resources.Type_Bool},
					{"picture", Properties.Resources.IL_Configuration_0},
                    {"configuration", Properties.Resources.IL_Configuration_0},
					{"catalogs", Properties.Resources.IL_Catalogs_2},
					{"catalog", Properties.Resources.IL_Catalog_5},
					{"enumerations", Properties.Resources.IL_Enumerations_24},
					{"enumeration", Properties.Resources.IL_Enumeration_25},
					{"numerators", Properties.Resources.IL_Numerators_29},
					{"numerator", Properties.Resources.IL_NumeratorBlack_30},
					{"folder", Properties.Resources.IL_Folder_39},
				}
			};
			return imageList;
		}

		public object Value
		{
			get
			{
				var node = (DropDownNode)dDTree.SelectedNode;
				// Groups and folders are not selectable, so selecting one falls back to m_Value
				// rather than returning their Name.
				return node != null && node.Selectable ? node.Name : m_Value;
			}
			set{
                // Stored even when no node matches. Find searches Names through all levels, and
                // the first match becomes selected.
                m_Value = value;
                if (value == null)
                    return;
                TreeNode[] nodes = dDTree.Nodes.Find(value.ToString(), true);
                if (nodes.Length > 0)
                    dDTree.SelectedNode = nodes[0];
            }
		}

		private void dDTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// Only single clicks on selectable nodes close the editor. Clicks on groups and
			// folders leave it open so they can be expanded.
			if (e.Clicks == 1 && ((DropDownNode)e.Node).Selectable)
				((IWindowsFormsEditorService)Tag).CloseDropDown();
		}

		/// <summary>
		/// Создает список элементов.
		/// </summary>
		private void CreateNodes()
		{
			string[] baseTypes;
			// задает список доступных элементов в зависимости от объекта
			switch (nodeType)
			{
				case NodeType.All:
				case NodeType.TableRequisite:
					baseTypes = new[] { "String", "Number", "DateTime", "Bool", "Picture" };
					break;
				case NodeType.Constant:
					baseTypes = new[] { "String", "Number", "DateTime", "Bool", "Picture" };
					break;
				case NodeType.CodeRequisite:
					baseTypes = new[] { "String" };
					break;
				case NodeType.StringRequisite:
				    baseTypes = new[] { "String" };
					break;
				case NodeType.GridTableColumn:
					// DefaultType comes first, so it takes image index 1.
					baseTypes = new[] { FormBaseColumn.DefaultType, "String", "Number", "DateTime", "Bool" };
					break;
				default:
					baseTypes = new string[0];
					break;
			}
			dDTree.Nodes.Clear();
			if(nodeType != NodeType.GridDataSource)
			{
				// Group header: not selectable, and it has no Name, so Value never returns it.
				var baseTypesNode = new DropDownNode(0, false, "Базовые типы") { ImageIndex = 0, SelectedImageIndex = 0, };
				int imageIndex = 1;
				ConfigurationTreeLanguage language = ConfigurationTreeLanguage.GetCurrentLanguage();
				foreach(string baseType in baseTypes)
				{
					var node = new DropDownNode(imageIndex, true, language.GetTypeName(baseType))
					           	{
					           		Name = baseType,
					           		ImageIndex = imageIndex,
					           		SelectedImageIndex = imageIndex,
					           	};
					imageIndex++;
					baseTypesNode.Nodes.Add(node);
				}
				dDTree.Nodes.Add(baseTypesNode);
				baseTypesNode.Expand();
				// Null when nodeType adds no sections; then only the base-type group is shown.
				DropDownNode rootNode = GetTypesNode(ConfigurationDocument.Current);
				if(rootNode != null)
					dDTree.Nodes.Add(rootNode);
			}
			else
			{
				// GridDataSource shows catalogs and documents at top level with no base types. The
				// counter is passed by ref so both sections draw ids from one sequence starting at
				// 12.
				var id = 12;
				dDTree.Nodes.Add(GetCatalogsNode(ConfigurationDocument.Current, ref id));
				dDTree.Nodes.Add(GetDocumentsNode(ConfigurationDocument.Current, ref id));
			}
		}

		#region Получение типов
		/// <summary>
		/// Возвращает список документов.
		/// </summary>
		/// <param name="config">Конфигурация.</param>
		private DropDownNode GetDocumentsNode(ConfigurationDocument config, ref int id)
		{
			// The root takes the current id and advances the counter. Only one folder level is
			// read, and other node kinds are skipped. A document inside a folder is also named
			// "Document.<Id>", without the folder, so Value is the same wherever it sits.
			var documentsRootNode = new DropDownNode(id, false, ConfigurationTreeLanguage.GetCurrentLanguage().Documents) { Name = "Document", ImageIndex = 9, SelectedImageIndex = 9, };
			id++;
			foreach (ConfigurationNode node in config.Documents.Nodes)
			{
				if (node is Document)
				{
					var documentNode = new DropDownNode(id, true, node.Id) { Name = documentsRootNode.Name + "." + node.Id, ImageIndex = 10, SelectedImageIndex = 10, };
					documentsRootNode.Nodes.Add(documentNode);
					id++;
				}
				else if(node is Folder)
				{
					var folderNode = new DropDownNode(id, false, node.Id) { Name = documentsRootNode.Name + "." + node.Id, ImageIndex = 12, SelectedImageIndex = 12, };
					documentsRootNode.Nodes.Add(folderNode);
					id++;
					foreach (ConfigurationNode foldernode in node.Nodes)
					{
						if (foldernode is Document)
						{
							var catalogNode = new DropDownNode(id, true, foldernode.Id) { Name = documentsRootNode.Name + "." + foldernode.Id, ImageIndex = 10, SelectedImageIndex = 10, };
							folderNode.Nodes.Add(catalogNode);
							id++;
						}
					}
				}
			}
			return documentsRootNode;
		}

		/// <summary>
		/// Возвращает список справочников.
		/// </summary>
		/// <param name="config">Конфигурация.</param>
		private DropDownNode GetCatalogsNode(ConfigurationDocument config, ref int id)
		{
			// The root id is fixed at 11 and does not advance the counter, so the first catalog
			// gets the incoming id. Children are named "Catalog.<Id>", and one folder level is
			// read as for documents.
			var catalogsRootNode = new DropDownNode(11, false, ConfigurationTreeLanguage.GetCurrentLanguage().Catalogs) { Name = "Catalog", ImageIndex = 6, SelectedImageIndex = 6, };
			foreach(ConfigurationNode node in config.Catalogs.Nodes)
			{
				if(node is Catalog)
				{
					var catalogNode = new DropDownNode(id, true, node.Id) { Name = catalogsRootNode.Name + "." + node.Id, ImageIndex = 7, SelectedImageIndex = 7, };
					catalogsRootNode.Nodes.Add(catalogNode);
					id++;
				} else if(node is Folder)
				{
					var folderNode = new DropDownNode(id, false, node.Id) { Name = catalogsRootNode.Name + "." + node.Id, ImageIndex = 12, SelectedImageIndex = 12, };
					catalogsRootNode.Nodes.Add(folderNode);
					id++;
					foreach (ConfigurationNode foldernode in node.Nodes)
					{
						if (foldernode is Catalog)
						{
							var catalogNode = new DropDownNode(id, true, foldernode.Id) { Name = catalogsRootNode.Name + "." + foldernode.Id, ImageIndex = 7, SelectedImageIndex = 7, };
							folderNode.Nodes.Add(catalogNode);
							id++;
						}
					}
				}
			}
			return catalogsRootNode;
		}

		/// <summary>
		/// Возвращает список перечислений.
		/// </summary>
		/// <param name="config">Конфигурация.</param>
		private DropDownNode GetEnumerationsNode(ConfigurationDocument config, ref int id)
		{
			// Same pattern as documents, with names "Enum.<Id>"; the root consumes an id from the
			// counter.
			var enumerationsRootNode = new DropDownNode(id, false, ConfigurationTreeLanguage.GetCurrentLanguage().Enumerations) { Name = "Enum", ImageIndex = 8, SelectedImageIndex = 8, };
			id++;
			foreach (ConfigurationNode node in config.Enumerations.Nodes)
			{
				if (node is Enumeration)
				{
					var enumerationNode = new DropDownNode(id, true, node.Id) { Name = enumerationsRootNode.Name + "." + node.Id, ImageIndex = 9, SelectedImageIndex = 9, };
					enumerationsRootNode.Nodes.Add(enumerationNode);
					id++;
				} else if(node is Folder)
				{
					var folderNode = new DropDownNode(id, false, node.Id) { Name = enumerationsRootNode.Name + "." + node.Id, ImageIndex = 12, SelectedImageIndex = 12, };
					enumerationsRootNode.Nodes.Add(folderNode);
					id++;
					foreach (ConfigurationNode foldernode in node.Nodes)
					{
						if (foldernode is Enumeration)
						{
							var enumerationNode = new DropDownNode(id, true, foldernode.Id) { Name = enumerationsRootNode.Name + "." + foldernode.Id, ImageIndex = 9, SelectedImageIndex = 9, };
							folderNode.Nodes.Add(enumerationNode);
							id++;
						}
					}
				}
			}
			return enumerationsRootNode;
		}

		/// <summary>
		/// Возвращает список нумераторов.
		/// </summary>
		/// <param name="config">Конфигурация.</param>
		private DropDownNode GetNumeratorsNode(ConfigurationDocument config, ref int id)
		{
			// Same pattern, with names "Numerator.<Id>"; the root consumes an id from the counter.
			var numeratorsRootNode = new DropDownNode(id, false, ConfigurationTreeLanguage.GetCurrentLanguage().Numerators) { Name = "Numerator", ImageIndex = 10, SelectedImageIndex = 10, };
			id++;
			foreach (ConfigurationNode node in config.Numerators.Nodes)
			{
				if (node is Numerator)
				{
					var numeratorNode = new DropDownNode(id, true, node.Id) { Name = numeratorsRootNode.Name + "." + node.Id, ImageIndex = 11, SelectedImageIndex = 11, };
					numeratorsRootNode.Nodes.Add(numeratorNode);
					id++;
				} else if(node is Folder)
				{
					var folderNode = new DropDownNode(id, false, node.Id) { Name = numeratorsRootNode.Name + "." + node.Id, ImageIndex = 12, SelectedImageIndex = 12, };
					numeratorsRootNode.Nodes.Add(folderNode);
					id++;
					foreach (ConfigurationNode foldernode in node.Nodes)
					{
						if (foldernode is Numerator)
						{
							var numeratorNode = new DropDownNode(id, true, foldernode.Id) { Name = numeratorsRootNode.Name + "." + foldernode.Id, ImageIndex = 11, SelectedImageIndex = 11, };
							folderNode.Nodes.Add(numeratorNode);
							id++;
						}
					}
				}
			}

			return numeratorsRootNode;
		}

		/// <summary>
		/// Возвращает корневой элемент дерева типов.
		/// </summary>
		/// <param name="config">Конфигурация.</param>
		private DropDownNode GetTypesNode(ConfigurationDocument config)
		{
			// The root has fixed id 10, and section ids run from 12 in call order. For All:
			// catalogs root 11, catalogs from 12, then documents, enumerations and numerators
			// continue the sequence.
			var configurationRootNode = new DropDownNode(10, false, ConfigurationTreeLanguage.GetCurrentLanguage().Configuration) { Name = "Configuration", ImageIndex = 5, SelectedImageIndex = 5, };
			var initialId = 12;
			switch(nodeType)
			{
				case NodeType.All:
					configurationRootNode.Nodes.Add(GetCatalogsNode(config, ref initialId));
					configurationRootNode.Nodes.Add(GetDocumentsNode(config, ref initialId));
					configurationRootNode.Nodes.Add(GetEnumerationsNode(config, ref initialId));
					configurationRootNode.Nodes.Add(GetNumeratorsNode(config, ref initialId));
					break;
				case NodeType.TableRequisite:
					configurationRootNode.Nodes.Add(GetCatalogsNode(config, ref initialId));
					configurationRootNode.Nodes.Add(GetDocumentsNode(config, ref initialId));
                    configurationRootNode.Nodes.Add(GetEnumerationsNode(config, ref initialId));
					break;
				case NodeType.CodeRequisite:
					configurationRootNode.Nodes.Add(GetNumeratorsNode(config, ref initialId));
					break;
				case NodeType.Constant:
					configurationRootNode.Nodes.Add(GetEnumerationsNode(config, ref initialId));
					break;

                case NodeType.GridDataSource:
                    configurationRootNode.Nodes.Add(GetCatalogsNode(config, ref initialId));
                    configurationRootNode.Nodes.Add(GetDocumentsNode(config, ref initialId));
                    break;
			}
			// A root with no sections is discarded rather than shown empty.
			if(configurationRootNode.Nodes.Count > 0)
				return configurationRootNode;
			return null;
		}
		#endregion

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Enter is always consumed, even on a non-selectable node, so it never reaches base
			// key handling or the property grid.
			if(keyData == Keys.Return)
			{
				var node = (DropDownNode)dDTree.SelectedNode;
				if (node != null && node.Selectable)
					((IWindowsFormsEditorService)Tag).CloseDropDown();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets only form scaling and name. The tree and its images are set up in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Name = "TypeEditorControl";
			ResumeLayout(false);
		}
	}
}
