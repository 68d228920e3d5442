/*
 * Implements the single global menu module, which cannot be deleted and whose id is read-only in
 * the property grid. Create writes the module file under a fixed settings name and builds a
 * command bar whose buttons show their own ids. It creates the global popup menu, wires that menu
 * to the first button, and stores the bar and menu as elements. Form element ids must be unique
 * ignoring case, and new ids are generated by numbering a base name. WriteModuleXml extends the
 * base MODULE element with nested popup menus, the command bar and an APPMENU reference.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Configurator.Configuration.FormElements;
using Configurator.UI.Utils;
using Configurator.Utils;

namespace Configurator.Configuration
{
	public class GlobalMenuModule : ConfigurationModule, IUniqItemCollection, ISupportsContextHelp
	{
		public GlobalMenuModule(string Id) : base(Id) {}

		[UI.Components.PropertyGridEx.Property(DisplayName = "Prop_Name", Required=true, EmptyValue="", Category = "Prop_Identification", Description = "Prop_ConfigurationNodeIdDescription", InputFilter = @"^\p{L}[\p{L}0-9]*$", InputFilterMessage = "FMsg_InvalidIdentifier", ReadOnly = true, Order = 1)]
		public override string Id
		{
			get
			{ return base.Id; }

			set
			{ base.Id = value; }
		}
		
		public override bool CanDelete
		{
			get { return false; }
		}

		private readonly List<ConfigurationNode> m_Menus = new List<ConfigurationNode>();

		public List<ConfigurationNode> Menus
		{
			get
			{
				return m_Menus;
			}
		}

		/// <summary>
		/// Returns the first FormCommandBar among the elements, or null when there is none.
		/// </summary>
		public FormElement CommandBar
		{
			get
			{
				foreach (FormElement el in Elements) {
					if (el is FormCommandBar) return el;
				}
				return null;
			}
		}
		
		/// <summary>
		/// Rebuilds the configuration-node hierarchy from a TreeNode hierarchy whose Tag values are
		/// ConfigurationNodes. Each node's existing children are cleared and re-added in TreeNode
		/// order, recursing into TreeNodes that have children. Leaf nodes have their own children
		/// cleared. A Tag that is not a ConfigurationNode throws InvalidCastException.
		/// </summary>
		private ConfigurationNode CreateConfigurationNode(TreeNode treeNode)
		{
			ConfigurationNode node = (ConfigurationNode)treeNode.Tag;
			while (node.Nodes.Count > 0)
			{
				node.Nodes.Remove(node.Nodes[0]);
			}
			foreach (TreeNode childTreeNode in treeNode.Nodes)
			{
				if (childTreeNode.Nodes.Count > 0)
				{
					node.Nodes.Add(CreateConfigurationNode(childTreeNode));
				}
				else
				{
					ConfigurationNode childNode = (ConfigurationNode)childTreeNode.Tag;
					while (childNode.Nodes.Count > 0)
						childNode.Nodes.Remove(childNode.Nodes[0]);
					node.Nodes.Add(childNode);
				}
			}
			return node;
		}

		public static GlobalMenuModule Create(string path)
		{
			GlobalMenuModule mod = new GlobalMenuModule(Settings.GlobalMenuModule);
			// The file name comes from settings rather than a GUID, so creating again in the same
			// folder truncates the existing file.
			mod.Module = Settings.GlobalMenuModule + Settings.ModuleExtension;
			System.IO.File.Create(path + "\\" + mod.Module).Close();

			FormCommandBar cmdbar = FormCommandBar.Create(Settings.GlobalMenuModule);
			foreach (FormCommandBarButton button in cmdbar.Elements) {
				// Each button's caption is set to its id as plain text.
				button.View = new View(ViewType.Text, button.Id);
			}
			PopupMenu popupm = PopupMenu.CreateGlobalMenu(Settings.GlobalMainButtonMenu, path);
			FormMenu formmenu = new FormMenu(popupm.Id, popupm.MenuEvents);
			// The popup menu and its form menu reference each other. The first command bar button
			// then opens that form menu, which assumes the created bar has at least one button.
			popupm.FormMenu = formmenu;
			mod.Menus.Add(popupm);
			(cmdbar.Elements[0] as FormCommandBarButton).Menu = formmenu;

			mod.Elements.Add(cmdbar);
			mod.Elements.Add(formmenu);

			return mod;
		}
		
		public override bool CanAddItem(string newItemId)
		{
			return !ExistId(newItemId);
		}

		/// <summary>
		/// Numbering starts at 1 and counts up until no element id matches ignoring case. With base
		/// name "Button" and elements Button1 and button2, the result is Button3.
		/// </summary>
		public override string GetNewItemId(IUniqName item)
		{
			string ret;
			int number = 1;
			do {
				// если имя с таким номером существует, увеличиваем номер
				ret = string.Format("{0}{1}", item.BaseName, number);
				number++;
			}
			while (ExistId(ret));
			return ret;
		}

		private bool ExistId(string id)
		{
			foreach (FormElement el in Elements) {
				if (string.Equals(el.Id, id, StringComparison.OrdinalIgnoreCase))
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// The base attributes are repeated here because the menus and command bar must be nested
		/// inside MODULE before it is closed.
		/// </summary>
		public override void WriteModuleXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("MODULE");
			xmlWriter.WriteAttributeString("ID", this.GetFullPath("_").ToLower());
			xmlWriter.WriteAttributeString("CONFIGID", this.GetFullPath("_"));
			xmlWriter.WriteAttributeString("SOURCE", Module);
			xmlWriter.WriteAttributeString("BIN", this.BinModule.ToLower());
			foreach (ConfigurationNode menu in Menus)
			{
				((PopupMenu)menu).WriteXml2(xmlWriter);
			}
			foreach (FormElement el in this.Elements)
			{
				if (el is FormCommandBar)
				{
					((FormCommandBar)el).WriteXml2(xmlWriter);
				}
			}
			// APPMENU always names the command bar "GlobalMenu".
			xmlWriter.WriteStartElement("APPMENU");
			xmlWriter.WriteAttributeString("COMMANDBAR", "GlobalMenu");
			xmlWriter.WriteEndElement();
			xmlWriter.WriteEndElement();
		}

		public HelpCommand GetCommand()
		{
			return HelpCommand.CreateTopicCommand("GlobalMenu");
		}
	}
}
