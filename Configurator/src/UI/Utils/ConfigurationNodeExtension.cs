/*
 * Extension methods on configuration tree nodes: opening the matching editor for a node, editing
 * its properties, and keeping form elements bound to a node after it is renamed. ShowNodeEditor
 * picks a dialog or MainForm editor by node type and returns false for unsupported types or a
 * declined dictionary repair. ShowPropertiesEditor captures the id before the property dialog and,
 * on success, repoints bound form elements and renames type dependencies from that old id. Bound
 * elements are IBindable elements of ConfigurationForm nodes under the nearest CatalogGrouping,
 * Catalog or Document ancestor whose SourceNodeType and DataSource match.
 */
namespace Configurator.UI.Utils
{
	#region Using directives

	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using Configuration;
	using Configuration.Components.DesignEditor;
	using Configuration.FormElements;
	using Configurator.UI.Forms;
    using Configurator.UI.Utils.L9Structures;
    using System.IO;
	using Configurator.UI.Components.CodeEditor;

	#endregion

	public static class ConfigurationNodeExtension
	{
		public static bool ShowNodeEditor(this ConfigurationNode node)
		{
#pragma warning disable 612
			var doc = node.FindParent<ConfigurationDocument>();
#pragma warning restore 612
			// Edited icons are written back only when the dialog closes with OK.
			if (node is ConfigurationImageList)
			{
				var Set = new ImagesCollectionEditor();
				Set.Icons = ((ConfigurationImageList)node).IconsWithImages;
				Set.Owner = MainForm.Current;
				if (Set.ShowDialog() == DialogResult.OK)
				{
					((ConfigurationImageList)node).IconsWithImages = Set.Icons;
				}
			}
			else if (node is Dictionary)
			{
				// A corrupted dictionary opens only after the user agrees to regenerate its
				// language file; declining returns false.
				if (((Dictionary)node).IsCorrupted(node.FindParent<ConfigurationDocument>().DictionariesFolder))
				{
					if (WindowManager.ShowConfirmationMessage(string.Format(Program.Language["MsgDictionaryCorrupted"], node.Id)))
						((Dictionary)node).GenerateLangFile(doc.DictionariesFolder);
					else
						return false;
				}
				// The main dictionary is edited by its prefix; any other loads its own language
				// file from the dictionaries folder.
				if (((Dictionary)node).Main)
				{
					new DictionaryEditorForm(ConfigurationDocument.Current.MainDictionaryRU, ConfigurationDocument.Current.MainDictionaryENG, ((Dictionary)node).Prefix) { Owner = MainForm.Current }.ShowDialog();
				}
				else
				{
					var localLangFile = LanguageUtilities.Language.Load(Path.Combine(ConfigurationDocument.Current.DictionariesFolder, ((Dictionary)node).FileName));
					new DictionaryEditorForm(ConfigurationDocument.Current.MainDictionaryRU, ConfigurationDocument.Current.MainDictionaryENG, localLangFile) { Owner = MainForm.Current }.ShowDialog();
				}
			}
			else if (node is FormDesign)
			{
				MainForm.Current.NewDesignEditor((FormDesign)node);
			}
			else if (node is GlobalMenuModule)
			{
				MainForm.Current.NewGlobalMenuEditor((GlobalMenuModule)node);
			}
			else if (node is GlobalModule || node is SecondaryGlobalModule)
			{
				MainForm.Current.NewGlobalModuleEditor((ConfigurationModule)node);
			}
			else if (node is PrintForm)
			{
				// The designer receives the print form's grandparent node as its owner.
				MainForm.Current.NewPrintFormDesigner((ConfigurationNode)node.Parent.Parent, (PrintForm)node);
			}
			else
				return false;
			return true;
		}

		public static void ShowPropertiesEditor(this ConfigurationNode node)
		{
			var id = node.Id;

			INode parent;
			
			// A node inside a Folder is edited in the context of the folder's owner.
			if (node.Parent is Folder)
			{
				parent = node.Parent.Parent;
			}
			else
			{
				parent = node.Parent;
			}
			if (node is PopupMenu)
			{
				((PopupMenu)node).IsConfigurationNode = true;
			}
			var success = WindowManager.EditElementProperties(parent, node, null);
			if (success)
			{
				// Both renames use the id captured before the dialog, e.g. old "Price", new
				// node.Id "Cost".
				UpdateBindedFormElements(node, id);
				node.FindParent<ConfigurationDocument>(true).RenameTypeDependencies(id, node.Id, node.GetType());
			}
		}

		/// <summary>
		/// Only Requisite and ElementTable nodes have bindings; matching DataSource values are set
		/// to the node's current id, compared without case, so "price" also becomes "Cost".
		/// </summary>
		public static void UpdateBindedFormElements(this INode node, string oldId)
		{
			SourceNodeType sourceType;
			if (node is Requisite)
			{
				sourceType = SourceNodeType.Requisite;
			}
			else if (node is ElementTable)
			{
				sourceType = SourceNodeType.Table;
			}
			else
				return;
			var formElementsOwner = (INode)node.FindParent<CatalogGrouping>() ?? ((INode)node.FindParent<Catalog>() ?? node.FindParent<Document>());
			foreach (var formElement in formElementsOwner.GetNodes(n => n is ConfigurationForm).Cast<ConfigurationForm>().SelectMany(f => GetBindedFormElements(f, oldId, sourceType)))
			{
				formElement.DataSource = node.Id;
			}
		}

		private static void UpdateEventsNames(string oldId, ConfigurationForm form, FormElement formElement)
		{
			// An open designer renames its events and reloads its elements and designs; otherwise
			// the form's module file is read, rewritten and saved.
			var opened = Application.OpenForms.OfType<DesignEditorForm>().FirstOrDefault(f => f.ConfigurationForm == form);
			if (opened != null)
			{
				opened.RenameEvents(formElement, oldId);
				opened.InitFormElements();
				opened.InitDesigns();
			}
			else
			{
				var moduleContent = File.ReadAllText(Path.Combine(ConfigurationDocument.Current.ModulesFolder, form.Module));
				moduleContent = RenameEvents(formElement, oldId, moduleContent);
				File.WriteAllText(Path.Combine(ConfigurationDocument.Current.ModulesFolder, form.Module), moduleContent);
			}
		}

		/// <summary>
		/// Parses the text into a scratch module and replaces the header of every function handling
		/// one of the element's events with a header for the new id; e.g. with old id "Button1",
		/// "Button1_Click" matches an event whose English name is "Click". For FormMenu elements
		/// the stored handler name also matches.
		/// </summary>
		private static string RenameEvents(FormElement formElement, string oldId, string moduleContent)
		{
			L9Module sandBoxModule = new L9Module("Temp_module_for_rename_events");
			sandBoxModule.Update(moduleContent, 0, moduleContent.Length, false, false);
			for (int i = 0; i < sandBoxModule.Functions.Count(); i++)
			{
				L9MethodDefinition func = sandBoxModule.Functions.ElementAt(i);
				foreach (ScriptEventHandler sev in formElement.ScriptEventHandlers)
				{
					if (formElement is FormMenu && func.Name == sev.EventHandler ||
					    (func.Name == oldId + "_" + sev.EventType.RussianName ||
					     func.Name == oldId + "_" + sev.EventType.EnglishName))
					{
						sev.EventHandler = formElement.Id + "_" + sev.EventType.Name;
						int begin = func.RelativeLocation.BeginPosition;
						// Reduces to HeaderLength; only the header is removed.
						int len = func.RelativeLocation.BeginPosition + func.HeaderLength -
						          func.RelativeLocation.BeginPosition;
						moduleContent = moduleContent.Remove(begin, len);
						// The scratch module is updated after the removal and the insertion so
						// function locations follow the edited text before the next match.
						sandBoxModule.Update(moduleContent, begin, len, true, false);
						string header;
						moduleContent = moduleContent.Insert(begin = func.RelativeLocation.BeginPosition,
						                                     header = sev.EventType.ToString(formElement.Id));
						sandBoxModule.Update(moduleContent, begin, header.Length, false, false);
					}
				}
			}
			return moduleContent;
		}

		private static bool IsBindedToNode(IBindable bindableFormElement, string Id, SourceNodeType bindingSourceType)
		{
			return bindableFormElement.SourceNodeType == bindingSourceType &&
			       string.Equals(bindableFormElement.DataSource, Id, StringComparison.OrdinalIgnoreCase);
		}

		private static IEnumerable<IBindable> GetBindedFormElements(ConfigurationForm form, string Id,
		                                                            SourceNodeType bindingSourceType)
		{
			return form.Elements.Where(e => e is IBindable && IsBindedToNode((IBindable)e, Id, bindingSourceType)).Cast<IBindable>();
		}

		public static IEnumerable<IBindable> GetBindedElements(this INode node)
		{
			SourceNodeType sourceType;
			if (node is Requisite)
			{
				sourceType = SourceNodeType.Requisite;
			}
			else if (node is ElementTable)
			{
				sourceType = SourceNodeType.Table;
			}
			else
				return new IBindable[0];
			var formElementsOwner = (INode)node.FindParent<CatalogGrouping>() ?? ((INode)node.FindParent<Catalog>() ?? node.FindParent<Document>());
			// Lazily built; for other node types an empty array is returned.
			return formElementsOwner.GetNodes(n => n is ConfigurationForm).Cast<ConfigurationForm>().SelectMany(f => GetBindedFormElements(f, node.Id, sourceType));
		}

		public static HelpCommand FindHelpCommandNode(this INode node)
		{
			// Climbs until a node supplies a non-null help command or the root is reached; the
			// root's command is returned if it supports help, otherwise null.
			while(node != null && node.Parent != null && !(node is ISupportsContextHelp && ((ISupportsContextHelp)node).GetCommand() != null))
			{
				node = node.Parent;
			}
			if (node != null && node is ISupportsContextHelp)
				return ((ISupportsContextHelp)node).GetCommand();
			else
				return null;
		}
	}
}
