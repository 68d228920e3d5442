/*
 * Base for form nodes. It holds display settings (animation, show and modal mode, view), folder
 * placement, the form's menus, its script event handlers and its child FormDesign nodes, and
 * writes all of them as one MODULE element in WriteModuleXml. Property setters mark the node
 * changed with OnChanged(false). Several members look up the nearest CatalogGrouping, Catalog or
 * Document ancestor, in that order of priority, to reach its head and table requisites.
 * RemoveFormElement keeps the designs, command bar buttons, menu list and element containers in
 * step when an element is deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.Configuration.Design;
using Configurator.Configuration.FormElements;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Forms;
using Configurator.UI.Utils;
using Configurator.Utils;
using System.Windows.Forms;
using System.ComponentModel;

namespace Configurator.Configuration
{
	public abstract class ConfigurationForm : ConfigurationModule, IFolderContained
	{

		private ShowModalValues m_ShowModal;
		private bool m_Animation = true;
		private View m_View = new View();

		private string _folderId;
		private string _folderComment;
		private View _folderView;

		/// <summary>
		/// Meant to hold PopupMenu nodes only, because WriteModuleXml casts each entry to
		/// PopupMenu.
		/// </summary>
		private readonly List<ConfigurationNode> m_FormMenus = new List<ConfigurationNode>();

		private readonly List<ScriptEventHandler> m_ScriptEventHandlers = new List<ScriptEventHandler>();

		//НуженКонструктор без параметра для рефлексии!
		public ConfigurationForm()
		{
            m_ImgIndex = 17;

			InitScriptEventHandlers();
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one assigns a fresh GUID-based module name.
        /// </summary>
        public ConfigurationForm(string Name): base(Name)
		{
            m_ImgIndex = 17;
            Module = Guid.NewGuid().ToString() + Settings.ModuleExtension;

			InitScriptEventHandlers();
        }

		[Property(DisplayName = "Prop_FormNoAnimation", Category = "Prop_Identification",
			Description = "Prop_FormNoAnimationDescription", TypeConverter = typeof(BooleanTypeConverter))]
		public bool Animation
		{
			get { return m_Animation; }
			set
			{
				m_Animation = value;
				OnChanged(false);
			}
		}

		[Property(DisplayName = "Prop_ShowModal", Category = "Prop_Identification",
			Description = "Prop_ShowModalDescription", TypeConverter = typeof(EnumTypeConverter), HelpTopicPath = "AutoShow")]
		public ShowModalValues ShowModal
		{
			get { return m_ShowModal; }
			set
			{
				m_ShowModal = value;
				OnChanged(false);
			}
		}

		public override string Text
		{
			get
			{
				// The predefined ids map to localized captions; any other form shows its Id as it
				// is.
				if (Id == "ElementForm")
					return ConfigurationTreeLanguage.GetCurrentLanguage().CatalogElementForm;
				if (Id == "ListForm")
					return ConfigurationTreeLanguage.GetCurrentLanguage().CatalogListForm;
				if (Id == "DocumentForm")
					return ConfigurationTreeLanguage.GetCurrentLanguage().DocumentForm;
				if (Id == "GroupForm")
					return ConfigurationTreeLanguage.GetCurrentLanguage().CatalogGroupForm;
				return Id;
			}
		}

		/// <summary>
		/// ShowModal packs two flags: the bits above bit 0 give Show, and bit 0 gives Modal.
		/// Example: 3 sets Show and Modal, 2 sets Show only, 1 sets Modal only, and 0 sets neither.
		/// </summary>
		public bool Show { get { return Convert.ToBoolean((int) ShowModal >> 1); } }
		public bool Modal { get { return Convert.ToBoolean((int)ShowModal & 1); } }

		[Property(DisplayName = "Prop_View", Category = "Prop_Identification",
			Description = "Prop_FormViewDescription", TypeConverter = typeof(ViewTypeConverter), Editor = typeof(DictionaryValueEditor), Order = 20, HelpTopicPath = "View")]
		public View View
		{
			get { return m_View; }
			set
			{
				m_View = value;
				OnChanged(false);
			}
		}

		public List<ConfigurationNode> FormMenus
		{
			get { return m_FormMenus; }
		}

		/// <summary>
		/// Elements is scanned again on every access, and the first FormCommandBar or null is
		/// returned. Callers that read this repeatedly repeat the scan.
		/// </summary>
		public FormCommandBar FormCommandBar
		{
			get
			{
				foreach (var element in Elements)
				{
					if (element is FormCommandBar)
						return (FormCommandBar) element;
				}
				return null;
			}
		}

		/// <summary>
		/// When the form sits directly under a Folder, FolderId, FolderText and FolderComment come
		/// from that folder and the stored values are ignored. Otherwise the values set here are
		/// returned.
		/// </summary>
		public string FolderId
		{
			get
			{
				if (Parent != null && Parent is Folder)
					return Parent.Id; // На папку
				return _folderId;
			}
			set { _folderId = value; }
		}

		public View FolderText
		{
			get
			{
				if (Parent != null && Parent is Folder)
					return ((Folder) Parent).View;
				return _folderView;
			}
			set { _folderView = value; }
		}

		public string FolderComment
		{
			get
			{
				if (Parent != null && Parent is Folder)
					return ((Folder) Parent).Comment;
				return _folderComment;
			}
			set { _folderComment = value;}
		}

		/// <summary>
		/// True when the id is already taken, either by the enclosing catalog's Elements/Head
		/// requisites or by a top-level form element. Elements nested inside containers are not
		/// checked.
		/// </summary>
		public bool CheckFormElementId(string Id)
		{
			Catalog catalog = NodeUtilities.FindParent<Catalog>(this, false);
			if (catalog != null && catalog["Elements"]["Head"].Nodes.Contains(Id))
				return true;
			return Elements.Any(fe => fe.Id == Id);
		}

        #region override ConfigurationNode

		public override void WriteXml(XmlWriter xmlWriter)
		{}

	    public override void WriteModuleXml(System.Xml.XmlWriter xmlWriter)
		{
            // ID is the full path joined with underscores, in lower case; CONFIGID is the same
            // path with its case kept.
            xmlWriter.WriteStartElement("MODULE");
			xmlWriter.WriteAttributeString("ID", GetFullPath("_").ToLower());
			xmlWriter.WriteAttributeString("CONFIGID", GetFullPath("_"));
			xmlWriter.WriteAttributeString("SOURCE", Module);
			xmlWriter.WriteAttributeString("BIN", BinModule.ToLower());

			// Folder attributes are written only when both a folder id and a folder view are
			// present. A view that is neither Text nor Dictionary gets no folder text attribute.
			if (!String.IsNullOrEmpty(FolderId) && FolderText != null)
			{
				xmlWriter.WriteAttributeString("FOLDERID", FolderId);
				if (FolderText.Type == ViewType.Text)
					xmlWriter.WriteAttributeString("FOLDERTEXT", FolderText.ToString());
				if (FolderText.Type == ViewType.Dictionary)
					xmlWriter.WriteAttributeString("FOLDERDICT", FolderText.Value);
				xmlWriter.WriteAttributeString("FOLDERCOMMENT", FolderComment);
			}

			// Menus and the command bar are written inside MODULE, before FORM.
			foreach (ConfigurationNode formMenu in m_FormMenus)
				((PopupMenu) formMenu).WriteXml2(xmlWriter);

			if (FormCommandBar != null)
			{
				FormCommandBar.WriteXml2(xmlWriter);
			}

			xmlWriter.WriteStartElement("FORM");
			xmlWriter.WriteAttributeString("ID", "ThisForm");
			xmlWriter.WriteAttributeString("COMMENT", Comment);
			xmlWriter.WriteAttributeString("CREATE", "1");
			xmlWriter.WriteAttributeString("SHOW", Convert.ToInt32(Show).ToString());
			xmlWriter.WriteAttributeString("MODAL", Convert.ToInt32(Modal).ToString());
			xmlWriter.WriteAttributeString("ANIMATED", Animation ? "1" : "0");
			xmlWriter.WriteAttributeString("PSEUDONYM", "ЭтаФорма");

			// Every child node must be a FormDesign, and each writes its own DIALOG element inside
			// FORM.
			foreach (INode node in m_Nodes)
				((FormDesign)node).WriteXml2(xmlWriter);

			xmlWriter.WriteEndElement();
			xmlWriter.WriteEndElement();
		}

		#endregion override ConfigurationNode

		public ConfigurationNodeCollection GetHeadCollection()
		{

			// All three ancestors are looked up. A CatalogGrouping takes priority over a Catalog,
			// and a Catalog over a Document; null is returned when the form has none of them.
			CatalogGrouping catalogGrouping = NodeUtilities.FindParent<CatalogGrouping>(this, false);
			Catalog catalog = NodeUtilities.FindParent<Catalog>(this, false);
			Document document = NodeUtilities.FindParent<Document>(this, false);
			
			if (catalogGrouping != null)
				return catalogGrouping["Head"].Nodes as ConfigurationNodeCollection;
			else if (catalog != null)
				return catalog["Elements"]["Head"].Nodes as ConfigurationNodeCollection;
			else if (document != null)
				return document["Head"].Nodes as ConfigurationNodeCollection;

			return null;
		}

		/// <summary>
		/// Same priority as GetHeadCollection. parentType is the runtime type of the ancestor that
		/// matched, and all three outputs are null when none did.
		/// </summary>
		public void GetHeadAndTableCollection(out ConfigurationNodeCollection HeadCollection, out ConfigurationNodeCollection TableCollection, out Type parentType)
		{
			
			CatalogGrouping catalogGrouping = NodeUtilities.FindParent<CatalogGrouping>(this, false);
			Catalog catalog = NodeUtilities.FindParent<Catalog>(this, false);
			Document document = NodeUtilities.FindParent<Document>(this, false);

			if (catalogGrouping != null)
			{
				HeadCollection = catalogGrouping["Head"].Nodes as ConfigurationNodeCollection;
				TableCollection = catalogGrouping["Tables"].Nodes as ConfigurationNodeCollection;
				parentType = catalogGrouping.GetType();
			}
			else if (catalog != null)
			{
				HeadCollection = catalog["Elements"]["Head"].Nodes as ConfigurationNodeCollection;
				TableCollection = catalog["Elements"]["Tables"].Nodes as ConfigurationNodeCollection;
				parentType = catalog.GetType();
			}
			else if (document != null)
			{
				HeadCollection = document["Head"].Nodes as ConfigurationNodeCollection;
				TableCollection = document["Tables"].Nodes as ConfigurationNodeCollection;
				parentType = document.GetType();
			}
			else
			{
				HeadCollection = null;
				TableCollection = null;
				parentType = null;
			}
		}

		public void RemoveFormElement(FormElement element)
		{
			// The document of every design drops its element with the same id, so no design keeps
			// a layout entry for the removed element.
			foreach (FormDesign design in Nodes)
			{
				var designElement = design.Document.Find(element.Id);
				if (designElement != null)
					designElement.Remove();
			}

			if (element is FormMenu)
			{
				if (FormCommandBar != null)
				{
					// Only the first button bound to this menu is cleared, because the loop stops
					// there.
					foreach (FormCommandBarButton commandBarButton in FormCommandBar.Elements)
					{
						if (commandBarButton.Menu != null && commandBarButton.Menu.Id == element.Id)
						{
							commandBarButton.Menu = null;
							break;
						}
					}
				}

				// When no matching PopupMenu exists, Remove gets null and the list stays
				// unchanged.
				var popUp = (PopupMenu) FormMenus.FirstOrDefault(n => (n is PopupMenu) && (n.Id == element.Id));
				FormMenus.Remove(popUp);
			}

			// The element is removed from the form's own list and also from its parent container's
			// list, so it leaves whichever list held it.
			Elements.Remove(element);
			if (element != null && element.Parent != null)
				element.Parent.Elements.Remove(element);

			OnChanged(false);
		}

		/// <summary>
		/// Searches case-insensitively over the top-level elements and one level into containers;
		/// deeper nesting is not searched. A top-level match is returned before the children of
		/// that element are checked, and null is returned when nothing matches.
		/// </summary>
		public Configurator.Configuration.FormElements.FormElement FindFormElement(string id)
		{
			foreach(var form in Elements)
			{
				if(form.Id.Equals(id, StringComparison.OrdinalIgnoreCase))
				{
					return form;
				}

				if(form is Configurator.Configuration.FormElements.IFormElementContainer)
				{
					var fe = ((Configurator.Configuration.FormElements.IFormElementContainer)form).Elements.FirstOrDefault(elem => string.Equals(elem.Id, id, StringComparison.OrdinalIgnoreCase));
					if(fe != null)
						return fe;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns a new array on each call, so callers cannot add or remove handlers through it,
		/// though the handler objects themselves are shared.
		/// </summary>
		public ScriptEventHandler[] ScriptEventHandlers
		{
			get { return m_ScriptEventHandlers.ToArray(); }
		}

		// Элементы формы не создаются на этапе инициализации - для формы устанавливаем
		// только обработчики свойств формы.
		// Для элементов формы обработчики устанавливаем непосредственно после их добавления
		// в Elements или FormElements
		private void InitScriptEventHandlers()
		{
			var formEvents = Configurator.Configuration.Design.EventProcedureTemplates.FormEvents;
			// Cleared first, so the list ends with exactly one handler per form event type.
			m_ScriptEventHandlers.Clear();
			foreach (var eventType in formEvents)
				m_ScriptEventHandlers.Add(new ScriptEventHandler(eventType));
		}
	}
}
