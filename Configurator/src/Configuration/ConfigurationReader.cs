/*
 * Builds a ConfigurationDocument tree from configuration XML by walking one forward-only
 * XmlReader. ReadConfigurationDocument resets the shared state and calls ReadConfiguration. That
 * method copies the root attributes, turns each top-level element into nodes through the ReadNode
 * dispatcher and the recursive ReadNodes walk, and sets the CONFIGURATIONFORMS section aside as
 * text. Once every node exists, that text is reparsed into modules, and each module is hung under
 * the node named by its CONFIGID path. Inside a module, each DIALOG fills a FormDesign through
 * ReadDesignElements, which pairs a positioned design element with a form-level element shared by
 * id across all dialogs of the form. Helpers that loop over children stop on their own end tag, so
 * the caller's loop resumes after them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Xml;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.Configuration.Design;
using Configurator.Configuration.Exceptions;
using Configurator.Configuration.FormElements;
using Configurator.Utils;

namespace Configurator.Configuration
{
    /// <summary>
    /// Holds the two pieces of state shared between calls: the document being filled and the
    /// CONFIGID path of the module being read. Both are overwritten by each call to
    /// ReadConfigurationDocument. Almost every helper is static and works only through the reader
    /// and the nodes passed to it.
    /// </summary>
    class ConfigurationReader
    {
        /// <summary>
        /// Entry point. The reader must already sit on the root CONFIGURATION element.
        /// ReadConfiguration checks the current node's name, and on any other element it returns
        /// null without reading anything, so the document stays untouched.
        /// </summary>
        public void ReadConfigurationDocument(XmlReader xmlReader, ConfigurationDocument configuration)
        {
            _configuration = configuration;
            // With the path cleared, FindFieldRequisite returns null until ReadModule sets the
            // path for a module, so a path left over from an earlier document is never used.
            _formPath = null;

            // The returned node is not needed here, because ReadConfiguration fills the given
            // document in place.
            ReadConfiguration(xmlReader, configuration);
        }

        /// <summary>
        /// Works in three passes over the same reader: root attributes first, then the child
        /// elements in document order, then the deferred forms section. Returns the document it was
        /// given, or null when the current element is not CONFIGURATION.
        /// </summary>
        ConfigurationNode ReadConfiguration(XmlReader xmlReader, ConfigurationDocument configuration)
        {
            if (xmlReader.Name == "CONFIGURATION")
            {
                // Attribute names not listed here are ignored. DBVERSION goes through
                // UInt32.Parse, so a value such as "-1" or "abc" throws OverflowException or
                // FormatException and stops the whole load.
                while (xmlReader.MoveToNextAttribute())
                {
                    if (xmlReader.Name == "ID")
                        configuration.Id = xmlReader.Value;
                    else if (xmlReader.Name == "AUTHOR")
                        configuration.Author = xmlReader.Value;
                    else if (xmlReader.Name == "AUTHOREN")
                        configuration.AuthorEN = xmlReader.Value;
                    else if (xmlReader.Name == "VERSION")
                        configuration.Version = xmlReader.Value;
                    else if (xmlReader.Name == "DESCRIPTION")
                        configuration.Description = xmlReader.Value;
                    else if (xmlReader.Name == "DESCRIPTIONEN")
                        configuration.DescriptionEN = xmlReader.Value;
                    else if (xmlReader.Name == "CURRENTDICT")
                        configuration.CurrentDictionary = xmlReader.Value;
                    else if (xmlReader.Name == "ConfiguratorVersion")
                        configuration.ConfiguratorVersion = xmlReader.Value;
                    else if (xmlReader.Name == "DBVERSION")
                        configuration.DbVersion = UInt32.Parse(xmlReader.Value);
                }

                string formsXml = null;
                // Each top-level child is handed to a helper that consumes that child's subtree,
                // so the next Read lands on the following sibling or on the CONFIGURATION end tag.
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType != XmlNodeType.EndElement)
                    {
                        if (xmlReader.Name == "CONFIGURATIONFORMS")
                        {
                            // ReadOuterXml returns the whole section as text and moves the reader
                            // past it. The forms are parsed only at the end because each one is
                            // attached to a node, such as a catalog grouping or a dialog group,
                            // that must already be present in configuration.Nodes.
                            formsXml = xmlReader.ReadOuterXml();
                        }

                        if (xmlReader.Name == "UNIQUEPARAMS")
                        {
                            // UNIQUEPARAMS only carries counters in its attributes and produces no
                            // node. Convert.ToInt32 throws FormatException when a value is not
                            // numeric.
                            while (xmlReader.MoveToNextAttribute())
                            {
                                if (xmlReader.Name == "DOCUMENTNUMBER")
                                    configuration.DocumentNumber = Convert.ToInt32(xmlReader.Value);
                                else if (xmlReader.Name == "CATALOGNUMBER")
                                    configuration.CatalogNumber = Convert.ToInt32(xmlReader.Value);
                                else if (xmlReader.Name == "TABLENUMBER")
                                    configuration.TableNumber = Convert.ToInt32(xmlReader.Value);
                            }
                        }
                        else if (xmlReader.NodeType != XmlNodeType.EndElement)
                            configuration.Nodes.Add(ReadNode(xmlReader));
                    }
                }

                // When there is no CONFIGURATIONFORMS section, formsXml is still null, an empty
                // dictionary comes back, and the loop below does nothing.
                Dictionary<string, ConfigurationNode> forms = ParseConfigurationForms(formsXml);
                foreach (var t in forms)
                {
                    // Keys are CONFIGID paths joined by '_'. The first part is skipped and the
                    // last part is the module's own id, so only the middle parts name owners. For
                    // parts [p0, Catalogs, Goods, Form1], the loop looks for a child with id
                    // Catalogs under the document, then for Goods under that child. Form1 became
                    // the module's Id in ReadModule.
                    string[] formParts = t.Key.Split('_');
                    INode owner = configuration;
                    // Ids are matched without regard to case. When no child matches a part, owner
                    // stays where it was and the next part is searched from there, so the form
                    // lands under the deepest node that was found.
                    for (int i = 1; i < formParts.Length - 1; i++)
                        foreach (ConfigurationNode node in owner.Nodes)
                            if (node.Id.ToLower() == formParts[i].ToLower())
                            {
                                owner = node;
                                break;
                            }
                    // If the owner cannot hold this kind of module, the whole load fails with
                    // InvalidFormOwnerException instead of dropping the form.
                    if (CanNodeContainModule(owner, t.Value))
                    {
                        // A module with a FolderId goes into a folder. If the path already ended
                        // at a Folder, the module goes straight there. Otherwise a new Folder is
                        // built from the module's FolderId, FolderComment and FolderText and added
                        // to the owner before the module is put inside it.
                        if (t.Value is IFolderContained && !string.IsNullOrEmpty(((IFolderContained)t.Value).FolderId))
                        {
                            // Текстовые представления для папок определяется при создании формы
                            Folder parentFolder = owner as Folder;
                            if (parentFolder == null)
                            {
                                parentFolder = new Folder(((IFolderContained) t.Value).FolderId, ((IFolderContained)t.Value).FolderComment);
                                parentFolder.View = ((IFolderContained)t.Value).FolderText;
                                owner.Nodes.Add(parentFolder);
                            }
                            parentFolder.Nodes.Add(t.Value);
                        }
                        else
                            owner.Nodes.Add(t.Value);
                    }
                    else
                    {
                        throw new InvalidFormOwnerException(string.Format("Cannot attach form of type {0} to the node of type {1}", t.Value.GetType().FullName, owner.GetType().FullName));
                    }
                }
                return configuration;
            }
            return null;
        }

        /// <summary>
        /// Decides placement by type alone. Element forms fit under an ElementFormGroup or a
        /// CatalogGrouping. Global, global-menu and secondary global modules fit under the
        /// MainGroup whose type is GlobalModules, and secondary global modules also fit under any
        /// Folder. Any module fits under a DialogFormGroup or under a Folder whose parent is one.
        /// </summary>
        private static bool CanNodeContainModule(INode node, INode module)
        {
            if ((node is ElementFormGroup || node is CatalogGrouping) && module is ConfigurationElementForm)
                return true;
            if (node is MainGroup && ((MainGroup)node).MainGroupType == MainGroupType.GlobalModules && (module is GlobalModule || module is GlobalMenuModule || module is SecondaryGlobalModule))
                return true;
            if (node is Folder && module is SecondaryGlobalModule)
                return true;
            // For a Folder the test moves to its parent, so under dialogs a folder may sit only
            // one level deep: a Folder inside a Folder fails. A Folder with no parent gives null,
            // and the method returns false.
            INode dialogsGroup = node is Folder ? node.Parent : node;
            return dialogsGroup != null && dialogsGroup is DialogFormGroup;
        }

        /// <summary>
        /// Reparses the saved section with its own reader, so the main reader plays no part here.
        /// The result maps CONFIGID to module. Dictionary.Add throws ArgumentException when two
        /// modules share a CONFIGID, and ArgumentNullException when a kept module has no CONFIGID.
        /// </summary>
        private Dictionary<string, ConfigurationNode> ParseConfigurationForms(string configuartionFormsXml)
        {
            var result = new Dictionary<string, ConfigurationNode>();

            if (configuartionFormsXml == null)
                return result;

            // XmlNodeType.Element with a null parser context reads the string as an element
            // fragment rather than as a full document.
            var xmldoc = new XmlTextReader(configuartionFormsXml, XmlNodeType.Element, null);
            while (xmldoc.Read())
            {
                if (xmldoc.Name == "MODULE")
                {
                    // A module whose SOURCE equals Settings.GlobalModuleL9 is skipped together
                    // with its subtree and never reaches the result. A MODULE element with no
                    // attributes is also ignored.
                    // The reader stops on its end tag, so the next Read reaches the following MODULE.
                    if (xmldoc.GetAttribute("SOURCE") == Settings.GlobalModuleL9)
                    {
                        if (!xmldoc.IsEmptyElement)
                            while (xmldoc.Read() && (xmldoc.Name != "MODULE" || xmldoc.NodeType != XmlNodeType.EndElement))
                            { }
                    }
                    else if (xmldoc.AttributeCount != 0)
                    {
                        // CONFIGID becomes the dictionary key that ReadConfiguration later splits
                        // to find the owner. ReadModule reads the same attribute again to set the
                        // module's id.
                        string formPath = xmldoc.GetAttribute("CONFIGID");
                        result.Add(formPath, ReadModule(xmldoc));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds one module from a MODULE element and leaves the reader on that element's end tag,
        /// or on the element itself when it is empty. It also stores the CONFIGID in _formPath for
        /// the design-element helpers.
        /// </summary>
        private ConfigurationNode ReadModule(XmlReader xmlReader)
        {
            // MoveToElement brings the reader back from any attribute it was left on, so
            // IsEmptyElement and the attribute lookups below refer to the MODULE element.
            xmlReader.MoveToElement();
            // The global menu module is recognized by a SOURCE equal to the global menu name plus
            // the module extension. It is built by its own reader and returns before _formPath is
            // set.
            if (xmlReader.GetAttribute("SOURCE") == (Settings.GlobalMenuModule + Settings.ModuleExtension))
            {
                return ReadGlobalMenuModule(xmlReader);
            }

            _formPath = xmlReader.GetAttribute("CONFIGID");
            string[] pathparts = _formPath.Split('_');
            ConfigurationModule module;

            // The second path part picks the type, compared without regard to case.
            // "GlobalModules" gives a SecondaryGlobalModule. Anything else, or a path with a
            // single part, gives a ConfigurationElementForm.
            if (pathparts.Length > 1 && pathparts[1].ToLower() == "globalmodules")
                module = new SecondaryGlobalModule();
            else
                module = new ConfigurationElementForm();

            // Folder data is copied only for module types that implement IFolderContained.
            // FOLDERDICT wins over FOLDERTEXT. When both are missing or empty, FolderText stays
            // unset, and a Folder that ReadConfiguration creates for this module gets that unset
            // value as its View.
            if (module is IFolderContained)
            {
                ((IFolderContained)module).FolderId = xmlReader.GetAttribute("FOLDERID");
                ((IFolderContained) module).FolderComment = xmlReader.GetAttribute("FOLDERCOMMENT");
                string folderDict = xmlReader.GetAttribute("FOLDERDICT");
                if (!string.IsNullOrEmpty(folderDict))
                    ((IFolderContained) module).FolderText = new View(ViewType.Dictionary, folderDict);
                else
                {
                    string folderText = xmlReader.GetAttribute("FOLDERTEXT");
                    if (!string.IsNullOrEmpty(folderText))
                        ((IFolderContained)module).FolderText = new View(ViewType.Text, folderText);
                }
            }

            module.Module = xmlReader.GetAttribute("SOURCE");
            string[] formPath = _formPath.Split('_');
            // The last '_' part is the module id. This matches ReadConfiguration, which uses the
            // middle parts to find the owner.
            module.Id = formPath[formPath.Length - 1];

            if (!xmlReader.IsEmptyElement)
            {
                // A secondary global module keeps nothing from its body. The loop only advances to
                // the closing MODULE tag, so the caller's loop continues after it.
                if (module is SecondaryGlobalModule)
                {
                    while (xmlReader.Read() && (xmlReader.Name != "MODULE" || xmlReader.NodeType != XmlNodeType.EndElement))
                    {}
                    return module;
                }
                // Any module that reaches this line was created as a ConfigurationElementForm by
                // the type choice above, so the cast holds.
                var elementForm = (ConfigurationElementForm)module;
                // Children are scanned until the MODULE end tag. Each branch also checks NodeType,
                // so end tags named FORM, DIALOG and so on are passed over.
                while (xmlReader.Read() && (xmlReader.Name != "MODULE" || xmlReader.NodeType != XmlNodeType.EndElement))
                {
                    if (xmlReader.Name == "FORM" && xmlReader.NodeType == XmlNodeType.Element)
                    {
                        elementForm.Comment = xmlReader.GetAttribute("COMMENT");
                        // SHOW is read as a number and then as a flag, so "1" is true, while "0"
                        // or a missing attribute is false, since Convert.ToInt32 of null gives 0.
                        // The flag maps to 2 or 0. The value is kept only if ShowModalValues has a
                        // member with it; otherwise loading stops with a localized
                        // ArgumentException. A non-numeric SHOW throws FormatException before
                        // that.
                        bool show = Convert.ToBoolean(Convert.ToInt32(xmlReader.GetAttribute("SHOW")));
                        Convert.ToBoolean(Convert.ToInt32(xmlReader.GetAttribute("MODAL")));
                        int modalvalue = show ? 2 : 0;
                        if (Enum.GetName(typeof (ShowModalValues), modalvalue) != null)
                            elementForm.ShowModal = (ShowModalValues) modalvalue;
                        else
                            throw new ArgumentException(Program.Language["ErrorLaunchFormParameters"]);
                        var animation = xmlReader.GetAttribute("ANIMATED");
                        // ANIMATED is optional. When it is absent or empty, the form keeps its
                        // default animation setting.
                        if (!string.IsNullOrEmpty(animation))
                        {
                            elementForm.Animation = Convert.ToBoolean(Convert.ToInt32(animation));
                        }
                    }
                    else if (xmlReader.Name == "DIALOG" && xmlReader.NodeType == XmlNodeType.Element)
                    {
                        // Each DIALOG is one design of the form and is added as a FormDesign
                        // child. W and H set the design document's size and become 0 when absent.
                        var formDesign = new FormDesign();
                        formDesign.Id = xmlReader.GetAttribute("ID");
                        formDesign.Size = xmlReader.GetAttribute("SIZE");
                        elementForm.Nodes.Add(formDesign);
                        formDesign.Document.Width = Convert.ToInt32(xmlReader.GetAttribute("W"));
                        formDesign.Document.Height = Convert.ToInt32(xmlReader.GetAttribute("H"));

                        // TEXT wins over DICT. Every DIALOG may set the form's View, so a later
                        // dialog that has either attribute replaces the caption set by an earlier
                        // one.
                        if (xmlReader.GetAttribute("TEXT") != null)
                            elementForm.View = new View(ViewType.Text, xmlReader.GetAttribute("TEXT"));
                        else if (xmlReader.GetAttribute("DICT") != null)
                            elementForm.View = new View(ViewType.Dictionary, xmlReader.GetAttribute("DICT"));

                        // Nodes.Count is 1 only right after the first FormDesign is added, so the
                        // form's script handlers come from the first DIALOG alone. Each handler
                        // reads the attribute named by its event type, and a missing attribute
                        // sets it to null.
                        if (elementForm.Nodes.Count == 1)
                        {
                            foreach (var handler in elementForm.ScriptEventHandlers)
                                handler.EventHandler = xmlReader.GetAttribute(handler.EventType.XMLAttribute);
                        }

                        // Reads this dialog's controls into its design document. elementForm is
                        // passed as the owner of the form-level elements that every dialog of the
                        // form shares.
                        ReadDesignElements(xmlReader, formDesign.Document, elementForm);
                    }
                    else if (xmlReader.Name == "POPUPMENU" && xmlReader.NodeType == XmlNodeType.Element)
                    {
                        // Popup menus and command bars placed directly in the module belong to the
                        // form as a whole, not to any one dialog.
                        ReadPopupMenu(xmlReader, elementForm);
                    }
                    else if (xmlReader.Name == "COMMANDBAR" && xmlReader.NodeType == XmlNodeType.Element)
                    {
                        ReadCommandBar(xmlReader, elementForm);
                    }
                }
            }
            return module;
        }

        /// <summary>
        /// Dispatches on the element name. Unlisted names are passed over, and so are text nodes
        /// and end tags whose names are unlisted. The four grid names share one reader, which tells
        /// them apart by name.
        /// </summary>
        private void ReadDesignElement(XmlReader xmlReader, IElementContainer elementContainer, ConfigurationForm form)
        {
            FindFieldRequisite(ConfigurationReaderHelper.GetId(xmlReader));
            if (xmlReader.Name == "BUTTON")
            {
                ReadButton(xmlReader, elementContainer, form);
            }
            else if (xmlReader.Name == "MYFLATCB")
            {
                ReadMyFlatCb(xmlReader, elementContainer, form);
            }
            else if (xmlReader.Name == "STATIC")
            {
                ReadStatic(xmlReader, elementContainer, form);
            }
            else if (xmlReader.Name == "DATETIME")
            {
                ReadDateTime(xmlReader, elementContainer, form);
            }
            else if (xmlReader.Name == "CHECKBOX")
            {
                ReadCheckBox(xmlReader, elementContainer, form);
            }
            else if (xmlReader.Name == "EDIT")
            {
                ReadEdit(xmlReader, elementContainer, form);
            }
            else if (xmlReader.Name == "GROUPBOX")
            {
                ReadGroupBox(xmlReader, elementContainer, form);
            }
            else if (xmlReader.Name == "GRIDTABLE" || xmlReader.Name == "TREEGRID" || xmlReader.Name == "DATAGRID" || xmlReader.Name == "TABLEBOX")
            {
                ReadGrid(xmlReader, elementContainer, form);
            }
            else if (xmlReader.Name == "TAB")
            {
                ReadTab(xmlReader, elementContainer, form);
            }
            else if (xmlReader.Name == "TABONE")
            {
                ReadTabOne(xmlReader, elementContainer, form);
            }
            else if (xmlReader.Name == "POPUPMENU")
            {
                // Popup menus and command bars found inside a dialog's layout are stored on the
                // form, not in the design container, so elementContainer is not passed to them.
                ReadPopupMenu(xmlReader, form);
            }
            else if (xmlReader.Name == "COMMANDBAR")
            {
                ReadCommandBar(xmlReader, form);
            }
            else if (xmlReader.Name == "PICTUREBOX")
            {
                ReadPictureBox(xmlReader, elementContainer, form);
            }
            else if (xmlReader.Name == "HTMLDOCUMENT")
            {
                ReadHtmlDocument(xmlReader, elementContainer, form);
            }
            else if (xmlReader.Name == "SCROLLBOX")
            {
                ReadScrollBox(xmlReader, elementContainer, form);
            }
            else if (xmlReader.Name == "SELECTIONBOX")
            {
                ReadSelectionBox(xmlReader, elementContainer, form);
            }
            else if (xmlReader.Name == "DRAWINGBOX")
            {
                ReadDrawingBox(xmlReader, elementContainer, form);
            }
        }

        /// <summary>
        /// Reads every child of the current element into elementContainer and stops at the
        /// element's own end tag, found by name. Tabs, tab pages and scroll boxes call it again for
        /// their children, which builds the nested design tree.
        /// </summary>
        private void ReadDesignElements(XmlReader xmlReader, IElementContainer elementContainer, ConfigurationForm form)
        {
            // The reader may still be on an attribute left by a helper. IsEmptyElement only gives
            // a meaningful answer on the element itself.
            xmlReader.MoveToElement();

            if (!xmlReader.IsEmptyElement)
            {
                string parent = xmlReader.Name;
                while (xmlReader.Read() && (!(xmlReader.Name == parent) || xmlReader.NodeType != XmlNodeType.EndElement))
                {
                    ReadDesignElement(xmlReader, elementContainer, form);
                }
            }
        }

        /// <summary>
        /// Adds a command bar to the module once per id and fills it from MAINBUTTON, EXTRABUTTON
        /// and BUTTON children, reading until the COMMANDBAR end tag.
        /// </summary>
        static void ReadCommandBar(XmlReader xmlReader, ConfigurationModule container)
        {
            var commandBar = new FormCommandBar(xmlReader.GetAttribute("ID"));
            // When a bar with this id already exists, the new object is still filled with buttons
            // below but is never added to the container. The ORDER and buttons of that later
            // occurrence are therefore not kept.
            if (!container.Elements.Any(fe=>fe.Id == commandBar.Id))
            {
                if (xmlReader.GetAttribute("ORDER") != null)
                    commandBar.Order = Convert.ToInt32(xmlReader.GetAttribute("ORDER"));
                container.Elements.Add(commandBar);
            }

            // Set only when a MAINBUTTON or EXTRABUTTON start tag is seen. A bar made only of
            // plain BUTTON elements whose ids happen to be Main and Extract keeps its order.
            bool isMainAndExtract = false;
            while (xmlReader.Read() && (xmlReader.Name != "COMMANDBAR" || xmlReader.NodeType != XmlNodeType.EndElement))
            {
                if (xmlReader.Name == "MAINBUTTON" || xmlReader.Name == "EXTRABUTTON" || xmlReader.Name == "BUTTON")
                {
                    if(xmlReader.NodeType == XmlNodeType.Element)
                    {
                        commandBar.Elements.Add(ReadCommandBarButton(xmlReader, container));
                        if (xmlReader.Name != "BUTTON")
                        {
                            isMainAndExtract = true;
                        }
                    }
                }
            }

            // Если было несколько командных панелей с разными кнопками, Главная и Извлечь,
            // то в старом конфигураторе в первой всегда была кнопка "Извлечь",
            // а вторая кнопка "Главная"
            if (commandBar.Elements.Count == 2)
                if (commandBar.Elements[0].Id == "Main" && commandBar.Elements[1].Id == "Extract" && isMainAndExtract)
                {
                    // For example, [Main, Extract] becomes [Extract, Main]: both buttons are held,
                    // the list is cleared and then refilled in reverse. Bars with any other number
                    // of buttons stay as read.
                    var tmp = commandBar.Elements[0];
                    var tmp2 = commandBar.Elements[1];
                    commandBar.Elements.Clear();
                    commandBar.Elements.Add(tmp2);
                    commandBar.Elements.Add(tmp);
                }

        }

        static void SkipCommandBar(XmlReader xmlReader, ConfigurationModule container)
        {
            while (xmlReader.Read() && (xmlReader.Name != "COMMANDBAR" || xmlReader.NodeType != XmlNodeType.EndElement))
            {
            }
        }

        /// <summary>
        /// The button type follows the element name. MAINBUTTON gives Main, EXTRABUTTON gives
        /// Extract, and BUTTON keeps the Common button built first.
        /// </summary>
        static FormCommandBarButton ReadCommandBarButton(XmlReader xmlReader, ConfigurationModule container)
        {
            FormCommandBarButton commandBarButton = null;
            commandBarButton = new FormCommandBarButton(xmlReader.GetAttribute("ID"), CommandBarButtonType.Common);

            if (xmlReader.Name == "MAINBUTTON")
                commandBarButton = new FormCommandBarButton(xmlReader.GetAttribute("ID"), CommandBarButtonType.Main);
            else if (xmlReader.Name == "EXTRABUTTON")
                commandBarButton = new FormCommandBarButton(xmlReader.GetAttribute("ID"), CommandBarButtonType.Extract);

            // The caption and script handlers come from the same element's attributes. A handler
            // whose attribute is missing gets null.
            commandBarButton.View = ConfigurationReaderHelper.GetView(xmlReader);
            foreach (var handler in commandBarButton.ScriptEventHandlers)
                handler.EventHandler = xmlReader.GetAttribute(handler.EventType.XMLAttribute);
            var menuId = xmlReader.GetAttribute("MENU");
            // MENU names a form menu by id among the module's elements, so the POPUPMENU must
            // appear before the COMMANDBAR in the XML. If it does not, or if the id belongs to
            // another kind of element, Menu is null.
            commandBarButton.Menu = container.Elements.FirstOrDefault(fe=>fe.Id == menuId) as FormMenu;

            string imageListId = xmlReader.GetAttribute("IMAGELIST");
            int iconNum;
            // The icon needs both a non-empty IMAGELIST and an ICONNUM that parses as an int. If
            // either is missing, the button has no icon.
            if (!string.IsNullOrEmpty(imageListId) && int.TryParse(xmlReader.GetAttribute("ICONNUM"), out iconNum))
            {
                commandBarButton.Icon = IconPointer.Create(imageListId, iconNum);
            }

            return commandBarButton;
        }

        /// <summary>
        /// Builds the global menu module from its MODULE element: its popup menus (each with its
        /// menu element) and then its command bar, whose buttons refer to those menus.
        /// </summary>
        static ConfigurationNode ReadGlobalMenuModule(XmlReader xmlReader)
        {
            // As with element forms, the module id is the last '_' part of CONFIGID. A CONFIGID
            // without '_' is used whole.
            string[] pathparts = xmlReader.GetAttribute("CONFIGID").Split('_');
            
            var module = new GlobalMenuModule(pathparts[pathparts.Length - 1]);

            module.Module = xmlReader.GetAttribute("SOURCE");

            // Reads until the MODULE end tag. POPUPMENU elements must come before the COMMANDBAR
            // for its buttons to find their menus by id.
            while (xmlReader.Read() && (xmlReader.Name != "MODULE" || xmlReader.NodeType != XmlNodeType.EndElement))
            {
                if (xmlReader.Name == "COMMANDBAR" && xmlReader.NodeType == XmlNodeType.Element)
                {
                    ReadCommandBar(xmlReader, module);
                }
                else if (xmlReader.Name == "POPUPMENU" && xmlReader.NodeType == XmlNodeType.Element)
                {
                    PopupMenu popupMenu = new PopupMenu(ConfigurationReaderHelper.GetId(xmlReader));
                    popupMenu.Module = module.Module;
                    module.Menus.Add(popupMenu);
                    // ORDER is read before ReadNodes because ReadNodes moves the reader into the
                    // menu's children and stops on the POPUPMENU end tag. After that, the start
                    // tag's attributes are no longer available.
                    int popupMenuOrder = ConfigurationReaderHelper.GetOrder(xmlReader);
                    ReadNodes(popupMenu, xmlReader);

                    // Unlike ReadPopupMenu, this does not look for an existing element with the
                    // same id, so each POPUPMENU adds a new FormMenu. The popup keeps a link to
                    // its form menu through FormMenu.
                    var formMenu = new FormMenu(popupMenu.Id, popupMenu.MenuEvents) { Order = popupMenuOrder };
                    module.Elements.Add(formMenu);
                    popupMenu.FormMenu = formMenu;
                }
            }
            return module;
        }

        /// <summary>
        /// Reads any of the four grid kinds. The design object holds this dialog's placement and
        /// columns. The FormGrid is shared by id across the form's dialogs and gets its properties
        /// only when it is first created.
        /// </summary>
        private void ReadGrid(XmlReader xmlReader, IElementContainer elementContainer, ConfigurationForm form)
        {
            var gridType = GridType.Table;
            // GRIDTABLE keeps the GridType.Table value it starts with.
            if (xmlReader.Name == "TREEGRID")
                gridType = GridType.Tree;
            else if (xmlReader.Name == "DATAGRID")
                gridType = GridType.Data;
            else if (xmlReader.Name == "TABLEBOX")
                gridType = GridType.Box;

            DesignBaseTable designGrid;
            if (gridType == GridType.Box)
                designGrid = new DesignTableBox(ConfigurationReaderHelper.GetId(xmlReader));
            else
                designGrid = new DesignGridTable(ConfigurationReaderHelper.GetId(xmlReader));
            SetBoundsFromXml(xmlReader, designGrid);

            // The cast throws InvalidCastException if an element of another type already uses this
            // id on the form.
            FormGrid grid = (FormGrid)form.Elements.FirstOrDefault(fe => fe.Id == designGrid.Id);
            if (grid == null)
            {
                if (gridType == GridType.Data)
                {
                    // DATASOURCE is read only for data grids. Columns created later in
                    // ReadGridColumn take it from the grid, so it must be set before the columns
                    // are read.
                    grid = new FormDataGrid(designGrid.Id);
                    ((FormDataGrid)grid).DataSource = xmlReader.GetAttribute("DATASOURCE");
                }
                else if (gridType == GridType.Box)
                {
                    grid = new FormTableBox(designGrid.Id);
                    // The three optional table-box flags are set only when present, and each is
                    // true only for "1". An absent attribute keeps the constructor default, while
                    // "0" or any other value gives false.
                    var att = xmlReader.GetAttribute("HEADERVISIBLE");
                    if (!string.IsNullOrEmpty(att))
                        ((FormTableBox)grid).IsHeaderVisible = att == "1";
                    att = xmlReader.GetAttribute("SHOWCELLSELECTION");
                    if (!string.IsNullOrEmpty(att))
                        ((FormTableBox) grid).ShowCellSelection = att == "1";
                    att = xmlReader.GetAttribute("ACTIVESCROLLBOX");
                    if (!string.IsNullOrEmpty(att))
                        ((FormTableBox)grid).ActiveScrollBox = att == "1";
                    // Table boxes take grid lines from SHOWGRIDLINES, and the other kinds take
                    // them from GRIDLINES below. In both cases only "1" means true.
                    grid.GridLines = xmlReader.GetAttribute("SHOWGRIDLINES") == "1";
                }
                else
                    grid = new FormGrid(designGrid.Id, gridType);

                foreach (var handler in grid.ScriptEventHandlers)
                    handler.EventHandler = xmlReader.GetAttribute(handler.EventType.XMLAttribute);

                grid.Enabled = ConfigurationReaderHelper.GetEnabled(xmlReader);
                grid.Order = ConfigurationReaderHelper.GetOrder(xmlReader);
                if (gridType != GridType.Box)
                {
                    // This setting is inverted: SelectingLineLight is true unless the attribute is
                    // "1". A missing ALIGN becomes 0 before the cast to TextAlign, and a
                    // non-numeric ALIGN throws FormatException.
                    grid.SelectingLineLight = xmlReader.GetAttribute("SELECTINGLINERECTONLY") != "1";
                    grid.TextAlign = (TextAlign)Convert.ToInt32(xmlReader.GetAttribute("ALIGN"));
                    grid.Border = ConfigurationReaderHelper.GetBorder(xmlReader);
                    grid.GridLines = xmlReader.GetAttribute("GRIDLINES") == "1";
                }
                form.Elements.Add(grid);
            }

            // Columns are read for every occurrence of the grid, even when the FormGrid already
            // existed, because each dialog keeps its own column layout.
            if (!xmlReader.IsEmptyElement)
            {
                // The loop ends at the end tag of any of the four grid names, and only COLUMN
                // start tags are read.
                while (xmlReader.Read() && ((xmlReader.Name != "GRIDTABLE" && xmlReader.Name != "TREEGRID" && xmlReader.Name != "DATAGRID" && xmlReader.Name != "TABLEBOX") || xmlReader.NodeType != XmlNodeType.EndElement))
                {
                    if (xmlReader.Name == "COLUMN" && xmlReader.NodeType == XmlNodeType.Element)
                    {
                        var el = ReadGridColumn(xmlReader, grid);
                        // A column id appears at most once in this design's grid. A repeated
                        // COLUMN is still read, and still updates the shared column, but is not
                        // added again.
                        if (!designGrid.Elements.Any(dge => dge.Id == el.Id))
                            designGrid.Elements.Add(el);
                    }
                }
            }
            // As with every design element, the grid is placed on the dialog only when it has
            // non-zero bounds. Otherwise only the shared form element exists.
            if (IsOnDesign(designGrid))
            {
                designGrid.CommonProperty = grid;
                elementContainer.Elements.Add(designGrid);
            }
        }

        /// <summary>
        /// Returns the dialog's own design column and, on the way, creates or updates the shared
        /// column in the grid's element list. Type-specific settings are read only when the shared
        /// column is created. Its View, its LOCATION and, for ordinary grids, its TYPE are read
        /// again for each occurrence.
        /// </summary>
        private static DesignElement ReadGridColumn(XmlReader xmlReader, IFormElementContainer container)
        {
            // Columns are identified by ID, or by NAME when ID is missing or empty.
            string columnId = ConfigurationReaderHelper.GetId(xmlReader);
            if (string.IsNullOrEmpty(columnId))
                columnId = xmlReader.GetAttribute("NAME");

            FormBaseColumn column = container.Elements.Find(columnId) as FormBaseColumn;

            if (column == null)
            {
                if (container is FormDataGrid)
                {
                    column = new FormDataGridColumn(columnId, ((FormDataGrid)container).Elements, ((FormDataGrid)container).DataSource);
                    ((FormDataGridColumn) column).DataMember = xmlReader.GetAttribute("DATAMEMBER");
                }
                else if (container is FormTableBox)
                {
                    column = new FormTableBoxColumn(columnId);
                    ((FormTableBoxColumn)column).Format = xmlReader.GetAttribute("FORMAT");
                    string location = xmlReader.GetAttribute("LOCATION");
                    int locationInt;
                    if (!string.IsNullOrEmpty(location) && int.TryParse(location, out locationInt))
                    {
                        // Only LOCATION values 0 to 4 are accepted, so "7" or "-1" keep the
                        // default. The same check runs again further down for every occurrence.
                        if (locationInt >= 0 && locationInt <= 4)
                            ((FormTableBoxColumn) column).Location = (TableBoxColumnLocation) locationInt;
                    }
                    string multiline = xmlReader.GetAttribute("MULTILINE");
                    if (!string.IsNullOrEmpty(multiline))
                        ((FormTableBoxColumn) column).Multiline = multiline == "1";
                    ((FormTableBoxColumn) column).Data = xmlReader.GetAttribute("DATA");
                    ((FormTableBoxColumn) column).CheckData = xmlReader.GetAttribute("CHECKDATA");

                    string verticalAlignValue = xmlReader.GetAttribute("VERTICALALIGN");
                    // Words are matched without regard to case. An unknown word such as "middle"
                    // falls back to Top, the starting value.
                    if (!string.IsNullOrEmpty(verticalAlignValue))
                    {
                        VerticalAlignment verticalAlign = VerticalAlignment.Top;
                        switch (verticalAlignValue.ToLower())
                        {
                            case "top":
                                verticalAlign =  VerticalAlignment.Top;
                                break;
                            case "bottom":
                                verticalAlign =  VerticalAlignment.Bottom;
                                break;
                            case "center":
                                verticalAlign =  VerticalAlignment.Center;
                                break;
                        }
                        ((FormTableBoxColumn)column).VerticalAlignment = verticalAlign;
                    }
                    // Numbers are accepted too. "2" matches no word above, so Top is set first;
                    // then TryParse succeeds and 2 is cast to VerticalAlignment. Values outside 0
                    // to 3 leave whatever the word step set. locationInt is reused here only as
                    // scratch space.
                    if (int.TryParse(verticalAlignValue, out locationInt))
                    {
                        if (locationInt >= 0 && locationInt <= 3)
                            ((FormTableBoxColumn)column).VerticalAlignment = (VerticalAlignment) locationInt;
                    }
                }
                else
                    column = new FormGridColumn(columnId);

                container.Elements.Add(column);
            }

            if (container is FormTableBox)
            {
                // Table boxes take their header text through GetTableHeaderView. Other grids use
                // the ordinary view and also carry a TYPE string.
                column.View = ConfigurationReaderHelper.GetTableHeaderView(xmlReader);
            }
            else
            {
                column.View = ConfigurationReaderHelper.GetView(xmlReader);
                
                column.Type = xmlReader.GetAttribute("TYPE");
                ((FormGrid) container).TextAlign = (TextAlign) Convert.ToInt32(xmlReader.GetAttribute("ALIGN"));
            }

            DesignBaseColumn desingElement;
            if (container is FormTableBox)
            {
                desingElement = new DesignTableBoxColumn(columnId);
                var col = (DesignTableBoxColumn) desingElement;
                int value;
                // Each size limit is set only when its attribute parses as an int, so absent or
                // non-numeric values keep the design column's defaults. AUTOCELLHEIGHT is true
                // only for "1".
                if (int.TryParse(xmlReader.GetAttribute("MINIMUMWIDTH"), out value))
                    col.MinimumWidth = value;
                if (int.TryParse(xmlReader.GetAttribute("MAXIMUMWIDTH"), out value))
                    col.MaximumWidth = value;
                if (int.TryParse(xmlReader.GetAttribute("MINIMUMHEIGHT"), out value))
                    col.MinimalHeight = value;
                if (int.TryParse(xmlReader.GetAttribute("MAXIMUMHEIGHT"), out value))
                    col.MaximalHeight = value;
                if (int.TryParse(xmlReader.GetAttribute("CELLHEIGHT"), out value))
                    col.CellHeight = value;
                col.AutoCellHeight = xmlReader.GetAttribute("AUTOCELLHEIGHT") == "1";
            }
            else
                desingElement = new DesignGridTableColumn(columnId);

            // With WTYPE, the width is a typed value: WTYPE is cast straight to WidthType and
            // paired with WVALUE. Without WTYPE, a plain width comes from WIDTH, which is 0 when
            // absent.
            if (xmlReader.GetAttribute("WTYPE") != null)
            {
                WidthType wtype = (WidthType)Convert.ToInt32(xmlReader.GetAttribute("WTYPE"));
                desingElement.ColumnWidth = new ColumnWidth(wtype, Convert.ToInt32(xmlReader.GetAttribute("WVALUE")));
            }
            else
            {
                desingElement.ColumnWidth = new ColumnWidth(Convert.ToInt32(xmlReader.GetAttribute("WIDTH")));
            }

            // Columns are hidden unless VISIBLE is exactly "1", so a missing attribute gives an
            // invisible column.
            desingElement.Visible = xmlReader.GetAttribute("VISIBLE") == "1" ? true : false;
            string location1 = xmlReader.GetAttribute("LOCATION");

            // For table boxes LOCATION is numeric, as above. Other grids use the names SameColumn,
            // OnNextRow and NewColumn, matched with case, and any other value keeps the current
            // location.
            if (container is FormTableBox)
            {
                int locationInt;
                if (int.TryParse(location1, out locationInt))
                {
                    if (locationInt >= 0 && locationInt <= 4)
                        ((FormTableBoxColumn)column).Location = (TableBoxColumnLocation)locationInt;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(location1))
                {
                    switch (location1)
                    {
                        case "SameColumn":
                            ((FormGridColumn) column).Location = ColumnLocation.SameColumn;
                            break;
                        case "OnNextRow":
                            ((FormGridColumn) column).Location = ColumnLocation.OnNextRow;
                            break;
                        case "NewColumn":
                            ((FormGridColumn) column).Location = ColumnLocation.NewColumn;
                            break;
                    }
                }
                ((DesignGridTableColumn) desingElement).ShowIconInRow = xmlReader.GetAttribute("SHOWICONINROW") == "1";
            }

            string imageListId = xmlReader.GetAttribute("HEADIMAGELIST");
            int iconNum;
            // The header icon follows the same rule as button icons: it needs both a non-empty
            // HEADIMAGELIST and a HEADICONNUM that parses as an int.
            if (!string.IsNullOrEmpty(imageListId) && Int32.TryParse(xmlReader.GetAttribute("HEADICONNUM"), out iconNum))
            {
                desingElement.Icon = IconPointer.Create(imageListId, iconNum);
            }

            // The design column points to the shared column, so settings held there are edited in
            // one place for all dialogs.
            desingElement.CommonProperty = column;
            return desingElement;
        }

        /// <summary>
        /// Shows the pattern most control readers follow. The design object always gets this
        /// dialog's bounds. The FormButton is looked up by id and built only the first time it is
        /// seen, so handlers, enabled state, order and caption come from the first dialog that
        /// lists the button. The design object joins the container only if it has bounds.
        /// </summary>
        static void ReadButton(XmlReader xmlReader, IElementContainer elementContainer, ConfigurationForm form)
        {
            DesignButton button = new DesignButton(ConfigurationReaderHelper.GetId(xmlReader));
            SetBoundsFromXml(xmlReader, button);

            FormButton elementButton = (FormButton)form.Elements.FirstOrDefault(fe => fe.Id == button.Id);
            if (elementButton == null)
            {
                elementButton = new FormButton(button.Id);
                foreach (var handler in elementButton.ScriptEventHandlers)
                    handler.EventHandler = xmlReader.GetAttribute(handler.EventType.XMLAttribute);

                elementButton.Enabled = ConfigurationReaderHelper.GetEnabled(xmlReader);
                elementButton.Order = ConfigurationReaderHelper.GetOrder(xmlReader);
                elementButton.View = ConfigurationReaderHelper.GetView(xmlReader);
                form.Elements.Add(elementButton);
            }
            if (IsOnDesign(button))
            {
                button.CommonProperty = elementButton;
                elementContainer.Elements.Add(button);
            }
        }

        /// <summary>
        /// Follows the same pattern as ReadButton. A picture box has a border but no caption.
        /// </summary>
        static void ReadPictureBox(XmlReader xmlReader, IElementContainer elementContainer, ConfigurationForm form)
        {
            DesignPictureBox pictureBox = new DesignPictureBox(ConfigurationReaderHelper.GetId(xmlReader));
            SetBoundsFromXml(xmlReader, pictureBox);

            FormPictureBox picture = (FormPictureBox)form.Elements.FirstOrDefault(fe => fe.Id == pictureBox.Id);
            if (picture == null)
            {
                picture = new FormPictureBox(pictureBox.Id);
                foreach (var handler in picture.ScriptEventHandlers)
                    handler.EventHandler = xmlReader.GetAttribute(handler.EventType.XMLAttribute);

                picture.Enabled = ConfigurationReaderHelper.GetEnabled(xmlReader);
                picture.Order = ConfigurationReaderHelper.GetOrder(xmlReader);
                picture.Border = ConfigurationReaderHelper.GetBorder(xmlReader);
                form.Elements.Add(picture);
            }
            if (IsOnDesign(pictureBox))
            {
                pictureBox.CommonProperty = picture;
                elementContainer.Elements.Add(pictureBox);
            }
        }

        /// <summary>
        /// Follows the ReadButton pattern. MAXDROPHEIGHT becomes 0 when absent, and a data source
        /// can bind the combobox.
        /// </summary>
        static void ReadMyFlatCb(XmlReader xmlReader, IElementContainer elementContainer, ConfigurationForm form)
        {
            DesignComboBox comboBox = new DesignComboBox(ConfigurationReaderHelper.GetId(xmlReader));
            SetBoundsFromXml(xmlReader, comboBox);

            FormComboBox formComboBox = (FormComboBox)form.Elements.FirstOrDefault(fe => fe.Id == comboBox.Id);

            if (formComboBox == null)
            {
                formComboBox = new FormComboBox(comboBox.Id);
                foreach (var handler in formComboBox.ScriptEventHandlers)
                    handler.EventHandler = xmlReader.GetAttribute(handler.EventType.XMLAttribute);
                formComboBox.Enabled = ConfigurationReaderHelper.GetEnabled(xmlReader);
                formComboBox.Order = ConfigurationReaderHelper.GetOrder(xmlReader);
                formComboBox.MaxDropHeight = Convert.ToInt32(xmlReader.GetAttribute("MAXDROPHEIGHT"));
                formComboBox.LeftMarker = xmlReader.GetAttribute("LEFTMARKER") == "1";
                // This flag is inverted: Flat is true unless FLAT is "1".
                formComboBox.Flat = xmlReader.GetAttribute("FLAT") != "1";
                formComboBox.DataSource = ConfigurationReaderHelper.GetDataSource(xmlReader);

                // Items are read before the combobox is added to the form, so the element's item
                // children are already consumed when control returns to ReadDesignElements.
                ReadComboboxItems(xmlReader, formComboBox);
                form.Elements.Add(formComboBox);
            }
            else
            {
                // For a combobox already on the form, the items are still read into a throwaway
                // instance. The subtree is consumed the same way as the first time, and the shared
                // items stay as first read.
                ReadComboboxItems(xmlReader, new FormComboBox(comboBox.Id));
            }

            if (IsOnDesign(comboBox))
            {
                comboBox.CommonProperty = formComboBox;
                elementContainer.Elements.Add(comboBox);
            }
        }

        /// <summary>
        /// Loads the element's subtree into an XmlDocument and turns each child element of it into
        /// a ComboboxItem. Because it consumes the whole subtree, ReadMyFlatCb calls it even when
        /// the combobox already exists.
        /// </summary>
        private static void ReadComboboxItems(XmlReader xmlReader, FormComboBox formComboBox)
        {
            xmlReader.MoveToElement();
            if (!xmlReader.IsEmptyElement)
            {
                var xmldoc = new XmlDocument();
                // ReadSubtree gives a reader limited to this element. Once that is loaded,
                // xmldoc.FirstChild is the combobox element itself, so its ChildNodes are the
                // items.
                xmldoc.Load(xmlReader.ReadSubtree());
                var comboboxItems = new List<ComboboxItem>();

                foreach (XmlNode item in xmldoc.FirstChild.ChildNodes)
                {
                    var comboItem = new ComboboxItem();
                    var textAttribute = item.Attributes["TEXT"];
                    var dictAttribute = item.Attributes["DICT"];
                    var rAttribute = item.Attributes["R"];
                    var gAttribute = item.Attributes["G"];
                    var bAttribute = item.Attributes["B"];
                    // TEXT gives a literal value and wins over DICT, which gives a dictionary key.
                    // With neither, the item keeps its default text.
                    if (textAttribute != null)
                    {
                        comboItem.Text.Source = TextSourceType.Value;
                        comboItem.Text.Value = textAttribute.Value;
                    }
                    else if (dictAttribute != null)
                    {
                        comboItem.Text.Source = TextSourceType.Dictionary;
                        comboItem.Text.Value = dictAttribute.Value;
                    }
                    byte r, g, b;
                    // R, G and B must all be present and parse as bytes. "255" is accepted, but
                    // "256" or "-1" leaves the item with no colour. The alpha is always 255, which
                    // makes the colour opaque.
                    if (rAttribute != null && gAttribute != null && bAttribute != null &&
                        byte.TryParse(rAttribute.Value, out r) &&
                        byte.TryParse(gAttribute.Value, out g) &&
                        byte.TryParse(bAttribute.Value, out b))
                    {
                        comboItem.Color = new Color { A = 255, R = r, G = g, B = b };
                    }

                    comboboxItems.Add(comboItem);
                }
                // Items is replaced only for a non-empty element. An empty element leaves the
                // combobox's existing Items as they were.
                formComboBox.Items = comboboxItems;
            }
        }

        /// <summary>
        /// Follows the ReadButton pattern for labels. NOPREFIX is true only for "1", and alignment
        /// and border come from the shared helpers.
        /// </summary>
        static void ReadStatic(XmlReader xmlReader, IElementContainer elementContainer, ConfigurationForm form)
        {
            DesignLabel label = new DesignLabel(ConfigurationReaderHelper.GetId(xmlReader));
            SetBoundsFromXml(xmlReader, label);

            FormLabel formLabel = (FormLabel)form.Elements.FirstOrDefault(fe => fe.Id == label.Id);

            if (formLabel == null)
            {
                formLabel = new FormLabel(label.Id);
                foreach (var handler in formLabel.ScriptEventHandlers)
                    handler.EventHandler = xmlReader.GetAttribute(handler.EventType.XMLAttribute);

                formLabel.Order = ConfigurationReaderHelper.GetOrder(xmlReader);
                formLabel.Enabled = ConfigurationReaderHelper.GetEnabled(xmlReader);
                formLabel.View = ConfigurationReaderHelper.GetView(xmlReader);
                formLabel.TextAlign = ConfigurationReaderHelper.GetTextAlign(xmlReader);
                formLabel.Border = ConfigurationReaderHelper.GetBorder(xmlReader);
                formLabel.NoPrefix = xmlReader.GetAttribute("NOPREFIX") == "1";
                form.Elements.Add(formLabel);
            }

            if (IsOnDesign(label))
            {
                label.CommonProperty = formLabel;
                elementContainer.Elements.Add(label);
            }
        }

        static void ReadDateTime(XmlReader xmlReader, IElementContainer elementContainer, ConfigurationForm form)
        {
            DesignDateTimePicker dateTimePicker = new DesignDateTimePicker(ConfigurationReaderHelper.GetId(xmlReader));
            SetBoundsFromXml(xmlReader, dateTimePicker);

            FormDateTimePicker formDateTimePicker = (FormDateTimePicker)form.Elements.FirstOrDefault(fe => fe.Id == dateTimePicker.Id);
            if (formDateTimePicker == null)
            {
                formDateTimePicker = new FormDateTimePicker(dateTimePicker.Id);
                formDateTimePicker.Enabled = ConfigurationReaderHelper.GetEnabled(xmlReader);
                formDateTimePicker.Order = ConfigurationReaderHelper.GetOrder(xmlReader);
                formDateTimePicker.Border = ConfigurationReaderHelper.GetBorder(xmlReader);
                // FULLYEAR and TIME change the picker only when present. When present, only "1"
                // means true.
                if (xmlReader.GetAttribute("FULLYEAR") != null)
                    formDateTimePicker.FullYear = xmlReader.GetAttribute("FULLYEAR") == "1" ? true : false;
                if (xmlReader.GetAttribute("TIME") != null)
                    formDateTimePicker.ShowTime = xmlReader.GetAttribute("TIME") == "1" ? true : false;
                formDateTimePicker.DataSource = ConfigurationReaderHelper.GetDataSource(xmlReader);
                foreach (var handler in formDateTimePicker.ScriptEventHandlers)
                    handler.EventHandler = xmlReader.GetAttribute(handler.EventType.XMLAttribute);
                form.Elements.Add(formDateTimePicker);
            }
            if (IsOnDesign(dateTimePicker))
            {
                dateTimePicker.CommonProperty = formDateTimePicker;
                elementContainer.Elements.Add(dateTimePicker);
            }
        }

        static void ReadCheckBox(XmlReader xmlReader, IElementContainer elementContainer, ConfigurationForm form)
        {
            DesignCheckBox checkBox = new DesignCheckBox(ConfigurationReaderHelper.GetId(xmlReader));
            SetBoundsFromXml(xmlReader, checkBox);

            FormCheckBox check = (FormCheckBox)form.Elements.FirstOrDefault(fe => fe.Id == checkBox.Id);
            if (check == null)
            {
                check = new FormCheckBox(checkBox.Id);
                check.Enabled = ConfigurationReaderHelper.GetEnabled(xmlReader);
                check.View = ConfigurationReaderHelper.GetView(xmlReader);
                check.Order = ConfigurationReaderHelper.GetOrder(xmlReader);
                if (xmlReader.GetAttribute("CHECKED") != null)
                    check.Checked = xmlReader.GetAttribute("CHECKED") == "1" ? true : false;
                // LEFT is tested before RIGHT, so RIGHT wins when both are "1". RIGHTBOX moves the
                // check box itself, not its text.
                if (xmlReader.GetAttribute("LEFT") != null && xmlReader.GetAttribute("LEFT") == "1")
                    check.TextAlign = AlignType.Left;
                if (xmlReader.GetAttribute("RIGHT") != null && xmlReader.GetAttribute("RIGHT") == "1")
                    check.TextAlign = AlignType.Right;
                if (xmlReader.GetAttribute("RIGHTBOX") != null && xmlReader.GetAttribute("RIGHTBOX") == "1")
                    check.CheckAlign = AlignType.Right;

                check.DataSource = ConfigurationReaderHelper.GetDataSource(xmlReader);

                foreach (var handler in check.ScriptEventHandlers)
                    handler.EventHandler = xmlReader.GetAttribute(handler.EventType.XMLAttribute);

                form.Elements.Add(check);
            }

            if (IsOnDesign(checkBox))
            {
                checkBox.CommonProperty = check;
                elementContainer.Elements.Add(checkBox);
            }
        }

        static void ReadEdit(XmlReader xmlReader, IElementContainer elementContainer, ConfigurationForm form)
        {
            DesignEditBox editBox = new DesignEditBox(ConfigurationReaderHelper.GetId(xmlReader));
            SetBoundsFromXml(xmlReader, editBox);

            FormEditBox edit = (FormEditBox)form.Elements.FirstOrDefault(fe => fe.Id == editBox.Id);
            if (edit == null)
            {
                edit = new FormEditBox(editBox.Id);

                foreach (var handler in edit.ScriptEventHandlers)
                    handler.EventHandler = xmlReader.GetAttribute(handler.EventType.XMLAttribute);

                edit.Enabled = ConfigurationReaderHelper.GetEnabled(xmlReader);
                edit.Order = ConfigurationReaderHelper.GetOrder(xmlReader);
                // The flags are applied only when present. For alignment, CENTER beats RIGHT and
                // RIGHT beats LEFT, because the later test overwrites the earlier one. UPPERCASE
                // beats LOWERCASE for the same reason. NUMBER, SIGN and the two length limits go
                // through Convert.ToInt32 and throw FormatException on non-numeric text.
                if (xmlReader.GetAttribute("MULTILINE") != null)
                    edit.IsMultiline = xmlReader.GetAttribute("MULTILINE") == "1" ? true : false;
                if (xmlReader.GetAttribute("READONLY") != null)
                    edit.IsReadOnly = xmlReader.GetAttribute("READONLY") == "1" ? true : false;
                if (xmlReader.GetAttribute("PASSWORD") != null)
                    edit.IsPassword = xmlReader.GetAttribute("PASSWORD") == "1" ? true : false;
                if (xmlReader.GetAttribute("LEFT") != null && xmlReader.GetAttribute("LEFT") == "1")
                    edit.TextAlign = TextAlign.Left;
                if (xmlReader.GetAttribute("RIGHT") != null && xmlReader.GetAttribute("RIGHT") == "1")
                    edit.TextAlign = TextAlign.Right;
                if (xmlReader.GetAttribute("CENTER") != null && xmlReader.GetAttribute("CENTER") == "1")
                    edit.TextAlign = TextAlign.Center;
                if (xmlReader.GetAttribute("LOWERCASE") != null && xmlReader.GetAttribute("LOWERCASE") == "1")
                    edit.CharacterCase = CharacterCase.Lower;
                if (xmlReader.GetAttribute("UPPERCASE") != null && xmlReader.GetAttribute("UPPERCASE") == "1")
                    edit.CharacterCase = CharacterCase.Upper;
                if (xmlReader.GetAttribute("NUMBER") != null)
                    edit.Number = Convert.ToBoolean(Convert.ToInt32(xmlReader.GetAttribute("NUMBER")));
                if (xmlReader.GetAttribute("SIGN") != null)
                    edit.Sign = Convert.ToBoolean(Convert.ToInt32(xmlReader.GetAttribute("SIGN")));
                if (xmlReader.GetAttribute("MAXFRACTLEN") != null)
                    edit.MaxFractLen = Convert.ToInt32(xmlReader.GetAttribute("MAXFRACTLEN"));
                if (xmlReader.GetAttribute("MAXSTRINGLEN") != null)
                    edit.MaxStringLen = Convert.ToInt32(xmlReader.GetAttribute("MAXSTRINGLEN"));
                edit.DataSource = ConfigurationReaderHelper.GetDataSource(xmlReader);

                form.Elements.Add(edit);
            }
            if (IsOnDesign(editBox))
            {
                editBox.CommonProperty = edit;
                elementContainer.Elements.Add(editBox);
            }
        }

        /// <summary>
        /// Unlike tabs and scroll boxes, a group box reads no children here. Any controls nested in
        /// its element are met by the caller's loop and go into the same container as the group
        /// box.
        /// </summary>
        static void ReadGroupBox(XmlReader xmlReader, IElementContainer elementContainer, ConfigurationForm form)
        {
            DesignGroupBox groupBox = new DesignGroupBox(ConfigurationReaderHelper.GetId(xmlReader));
            SetBoundsFromXml(xmlReader, groupBox);

            FormGroupBox group = (FormGroupBox)form.Elements.FirstOrDefault(fe => fe.Id == groupBox.Id);
            if (group == null)
            {
                group = new FormGroupBox(groupBox.Id);
                foreach (var handler in group.ScriptEventHandlers)
                    handler.EventHandler = xmlReader.GetAttribute(handler.EventType.XMLAttribute);

                group.Enabled = ConfigurationReaderHelper.GetEnabled(xmlReader);
                group.Order = ConfigurationReaderHelper.GetOrder(xmlReader);
                group.View = ConfigurationReaderHelper.GetView(xmlReader);
                form.Elements.Add(group);
            }

            if (IsOnDesign(groupBox))
            {
                groupBox.CommonProperty = group;
                elementContainer.Elements.Add(groupBox);
            }
        }

        void ReadTab(XmlReader xmlReader, IElementContainer elementContainer, ConfigurationForm form)
        {
            DesignTabs tabs = new DesignTabs(ConfigurationReaderHelper.GetId(xmlReader));
            SetBoundsFromXml(xmlReader, tabs);
            // HEADERHEIGHT belongs to this dialog's design and is read for every occurrence.
            // Int32.Parse throws when the value is not a number.
            if (xmlReader.GetAttribute("HEADERHEIGHT") != null)
                tabs.HeaderHeight = Int32.Parse(xmlReader.GetAttribute("HEADERHEIGHT"));

            FormTabControl tab = (FormTabControl)form.Elements.FirstOrDefault(fe => fe.Id == tabs.Id);
            if (tab == null)
            {
                tab = new FormTabControl(tabs.Id);
                // "TABS" selects the traditional style, and any other value selects swiping. When
                // the attribute is missing, the control keeps its default style.
                if (xmlReader.GetAttribute("STYLE") != null)
                    tab.TabsStyle = (xmlReader.GetAttribute("STYLE") == "TABS") ? TabStyle.Traditional : TabStyle.Swiping;
                foreach (var handler in tab.ScriptEventHandlers)
                    handler.EventHandler = xmlReader.GetAttribute(handler.EventType.XMLAttribute);

                tab.Enabled = ConfigurationReaderHelper.GetEnabled(xmlReader);
                tab.Order = ConfigurationReaderHelper.GetOrder(xmlReader);
                form.Elements.Add(tab);
            }
            // Pages and their controls are read only when the tab control has bounds. They land in
            // this control's own container, so the design tree mirrors the XML nesting.
            if (IsOnDesign(tabs))
            {
                elementContainer.Elements.Add(tabs);
                tabs.CommonProperty = tab;
                ReadDesignElements(xmlReader, tabs, form);
            }
        }

        /// <summary>
        /// Tab pages have no bounds and no form-level element. Each page is added to its tab
        /// control, and its controls are read into the page. DISABLED is true only for "1".
        /// </summary>
        void ReadTabOne(XmlReader xmlReader, IElementContainer elementContainer, ConfigurationForm form)
        {
            DesignTabPage tabPage = new DesignTabPage(ConfigurationReaderHelper.GetId(xmlReader));
            tabPage.View = ConfigurationReaderHelper.GetView(xmlReader);
            if (xmlReader.GetAttribute("DISABLED") != null)
                tabPage.Disabled = xmlReader.GetAttribute("DISABLED") == "1" ? true : false;

            string imageListId = xmlReader.GetAttribute("HEADIMAGELIST");
            int iconNum;
            if (!string.IsNullOrEmpty(imageListId) && int.TryParse(xmlReader.GetAttribute("HEADICONNUM"), out iconNum))
                tabPage.Icon = IconPointer.Create(imageListId, iconNum);

            elementContainer.Elements.Add(tabPage);
            ReadDesignElements(xmlReader, tabPage, form);
        }

        void ReadScrollBox(XmlReader xmlReader, IElementContainer elementContainer, ConfigurationForm form)
        {
            DesignScrollBox newScrollBox = new DesignScrollBox(ConfigurationReaderHelper.GetId(xmlReader));
            SetBoundsFromXml(xmlReader, newScrollBox);
            // Children are read before the form element is looked up, so nested controls enter
            // form.Elements ahead of the scroll box. They are collected into the design even when
            // the scroll box itself has no bounds.
            ReadDesignElements(xmlReader, newScrollBox, form);

            FormScrollBox scrollBox = (FormScrollBox)form.Elements.FirstOrDefault(fe => fe.Id == newScrollBox.Id);
            if (scrollBox == null)
            {
                scrollBox = new FormScrollBox(newScrollBox.Id);
                foreach (var handler in scrollBox.ScriptEventHandlers)
                    handler.EventHandler = xmlReader.GetAttribute(handler.EventType.XMLAttribute);

                scrollBox.Enabled = ConfigurationReaderHelper.GetEnabled(xmlReader);
                form.Elements.Add(scrollBox);
            }
            if (IsOnDesign(newScrollBox))
            {
                newScrollBox.CommonProperty = scrollBox;
                elementContainer.Elements.Add(newScrollBox);
            }
        }

        /// <summary>
        /// Every occurrence adds a PopupMenu to the form's menu list and reads its items. The
        /// FormMenu element is created only for the first menu with this id, and each popup is
        /// linked to that one FormMenu.
        /// </summary>
        static void ReadPopupMenu(XmlReader xmlReader, ConfigurationForm form)
        {
            PopupMenu popupMenu = new PopupMenu(ConfigurationReaderHelper.GetId(xmlReader));
            popupMenu.Module = form.Module;
            form.FormMenus.Add(popupMenu);
            // ORDER is read before ReadNodes moves the reader into the menu's items.
            int popupMenuOrder = ConfigurationReaderHelper.GetOrder(xmlReader);
            ReadNodes(popupMenu, xmlReader);

            FormMenu formMenu = (FormMenu)form.Elements.FirstOrDefault(fe => fe.Id == popupMenu.Id);
            if (formMenu == null)
            {
                formMenu = new FormMenu(popupMenu.Id, popupMenu.MenuEvents);
                formMenu.Order = popupMenuOrder;
                form.Elements.Add(formMenu);
            }
            popupMenu.FormMenu = formMenu;
        }

        /// <summary>
        /// Follows the ReadButton pattern for an HTML view, with border but no caption.
        /// </summary>
        static void ReadHtmlDocument(XmlReader xmlReader, IElementContainer elementContainer, ConfigurationForm form)
        {
            DesignHTMLDocument htmlDocument = new DesignHTMLDocument(ConfigurationReaderHelper.GetId(xmlReader));
            SetBoundsFromXml(xmlReader, htmlDocument);

            FormHTMLDocument formHtmlDocument = (FormHTMLDocument)form.Elements.FirstOrDefault(fe => fe.Id == htmlDocument.Id);
            if (formHtmlDocument == null)
            {
                formHtmlDocument = new FormHTMLDocument(htmlDocument.Id);
                foreach (var handler in formHtmlDocument.ScriptEventHandlers)
                    handler.EventHandler = xmlReader.GetAttribute(handler.EventType.XMLAttribute);
                formHtmlDocument.Enabled = ConfigurationReaderHelper.GetEnabled(xmlReader);
                formHtmlDocument.Order = ConfigurationReaderHelper.GetOrder(xmlReader);
                formHtmlDocument.Border = ConfigurationReaderHelper.GetBorder(xmlReader);
                form.Elements.Add(formHtmlDocument);
            }
            if (IsOnDesign(htmlDocument))
            {
                htmlDocument.CommonProperty = formHtmlDocument;
                elementContainer.Elements.Add(htmlDocument);
            }
        }

        /// <summary>
        /// Follows the ReadButton pattern. MULTILINE is true only for "1". SHOWSTYLE is parsed as
        /// an int and cast straight to SelectionBoxVisualStyle, and Int32.Parse throws on
        /// non-numeric text.
        /// </summary>
        static void ReadSelectionBox(XmlReader xmlReader, IElementContainer elementContainer, ConfigurationForm form)
        {
            DesignSelectionBox selectionBox = new DesignSelectionBox(ConfigurationReaderHelper.GetId(xmlReader));
            SetBoundsFromXml(xmlReader, selectionBox);

            FormSelectionBox formSelectionBox = (FormSelectionBox)form.Elements.FirstOrDefault(fe => fe.Id == selectionBox.Id);
            if (formSelectionBox == null)
            {
                formSelectionBox = new FormSelectionBox(selectionBox.Id);
                foreach (var handler in formSelectionBox.ScriptEventHandlers)
                    handler.EventHandler = xmlReader.GetAttribute(handler.EventType.XMLAttribute);
                formSelectionBox.Enabled = ConfigurationReaderHelper.GetEnabled(xmlReader);
                formSelectionBox.Order = ConfigurationReaderHelper.GetOrder(xmlReader);
                formSelectionBox.View = ConfigurationReaderHelper.GetView(xmlReader);
                if (xmlReader.GetAttribute("MULTILINE") != null)
                    formSelectionBox.Multiline = xmlReader.GetAttribute("MULTILINE") == "1";
                if (xmlReader.GetAttribute("SHOWSTYLE") != null)
                {
                    formSelectionBox.VisualStyle = (SelectionBoxVisualStyle)Int32.Parse(xmlReader.GetAttribute("SHOWSTYLE"));
                }
                form.Elements.Add(formSelectionBox);
            }
            if (IsOnDesign(selectionBox))
            {
                selectionBox.CommonProperty = formSelectionBox;
                elementContainer.Elements.Add(selectionBox);
            }
        }

        /// <summary>
        /// Follows the ReadButton pattern. LINECOLOR and LINEWIDTH are plain integers, set only
        /// when present, and Int32.Parse throws on non-numeric text.
        /// </summary>
        static void ReadDrawingBox(XmlReader xmlReader, IElementContainer elementContainer, ConfigurationForm form)
        {
            DesignDrawingBox drawingBox = new DesignDrawingBox(ConfigurationReaderHelper.GetId(xmlReader));
            SetBoundsFromXml(xmlReader, drawingBox);

            FormDrawingBox formDrawingBox = (FormDrawingBox)form.Elements.FirstOrDefault(fe => fe.Id == drawingBox.Id);
            if (formDrawingBox == null)
            {
                formDrawingBox = new FormDrawingBox(drawingBox.Id);
                foreach (var handler in formDrawingBox.ScriptEventHandlers)
                    handler.EventHandler = xmlReader.GetAttribute(handler.EventType.XMLAttribute);
                formDrawingBox.Enabled = ConfigurationReaderHelper.GetEnabled(xmlReader);
                formDrawingBox.Order = ConfigurationReaderHelper.GetOrder(xmlReader);
                formDrawingBox.Border = ConfigurationReaderHelper.GetBorder(xmlReader);
                if (xmlReader.GetAttribute("LINECOLOR") != null)
                    formDrawingBox.LineColor = Int32.Parse(xmlReader.GetAttribute("LINECOLOR"));
                if (xmlReader.GetAttribute("LINEWIDTH") != null)
                    formDrawingBox.LineWidth = Int32.Parse(xmlReader.GetAttribute("LINEWIDTH"));
                form.Elements.Add(formDrawingBox);
            }
            if (IsOnDesign(drawingBox))
            {
                drawingBox.CommonProperty = formDrawingBox;
                elementContainer.Elements.Add(drawingBox);
            }
        }

        /// <summary>
        /// Maps each element name to the reader that builds its node. Every case returns, and each
        /// reader that loops over children leaves the reader on that element's end tag for the
        /// caller's loop.
        /// </summary>
        static ConfigurationNode ReadNode(XmlReader xmlReader)
        {
            switch (xmlReader.Name)
            {
                case "CONSTANTS":
                    return ReadConstants(xmlReader);
                case "CATALOGS":
                    return ReadCatalogs(xmlReader);
                case "DOCUMENTS":
                    return ReadDocuments(xmlReader);
                case "NUMERATORS":
                    return ReadNumerators(xmlReader);
                case "TABLES":
                    return ReadTables(xmlReader);
                case "ENUMERATIONS":
                    return ReadEnumerations(xmlReader);
                case "FORMS":
                    return ReadForms(xmlReader);
                case "RESOURCES":
                    return ReadResources(xmlReader);
                case "CONSTANT":
                    return ReadConstant(xmlReader);
                case "FOLDER":
                    return ReadFolder(xmlReader);
                case "CATALOG":
                    return ReadCatalog(xmlReader);
                case "ELEMENTS":
                    return ReadElements(xmlReader);
                case "IMAGES":
                    return ReadImages(xmlReader);
                case "ICONS":
                    return ReadIcons(xmlReader);
                case "HEAD":
                    return ReadHead(xmlReader);
                case "ATTR":
                    return ReadAttr(xmlReader);
                case "NAME":
                    return ReadStringRequisite(xmlReader);
                case "CODE":
                    return ReadCodeRequisite(xmlReader);
                case "GROUPS":
                    return ReadGroups(xmlReader);
                case "ELEMENTFORMGROUP":
                    return ReadElementFormGroup(xmlReader);
                case "FORMDESIGN":
                    return ReadFormDesign(xmlReader);
                case "DOCUMENT":
                    return ReadDocument(xmlReader);
                case "NUMERATOR":
                    return ReadNumerator(xmlReader);
                case "ENUMERATION":
                    return ReadEnumeration(xmlReader);
                case "ENUMERATIONELEMENT":
                    return ReadEnumerationElement(xmlReader);
                case "TABLE":
                    return ReadTable(xmlReader);
                case "GROUP":
                    return ReadGroup(xmlReader);
                case "FORMSIZE":
                    return ReadFormSize(xmlReader);
                case "REPORTFORM":
                    return ReadReportForm(xmlReader);
                case "IMAGE":
                    return ReadConfigurationImage(xmlReader);
                case "IMAGELIST":
                    return ReadConfigurationImageList(xmlReader);
                case "PRINTFORMS":
                    return ReadPrintForms(xmlReader);
                case "PRINTFORM":
                    return PrintForm.ReadPrintFormXml(xmlReader);
                case "SIZES":
                    return ReadSizes(xmlReader);
                case "DIALOGS":
                    return ReadDialogs(xmlReader);
                case "REPORTS":
                    return ReadReports(xmlReader);
                case "DICTIONARIES":
                    return ReadDictionaries(xmlReader);
                case "DICTIONARY":
                    return ReadDictionary(xmlReader);
                case "SEPARATOR":
                    return ReadSeparator(xmlReader);
                case "SUBMENU":
                    return ReadSubMenu(xmlReader);
                case "ITEM":
                    return ReadPopupMenuItem(xmlReader);
                case "FONT":
                    return ReadFont(xmlReader);
                case "FONTS":
                    return ReadFonts(xmlReader);
                default: // Отработан не весь xml-файл. Добавлены не все ноды, что может привести к потере данных!
                    string id = xmlReader.GetAttribute("ID");
                    // ReadToDescendant, given the element's own name, moves to a nested element
                    // with that name if there is one. If there is not, it stops at the element's
                    // end tag, so the caller's loop does not treat the unknown element's children
                    // as siblings.
                    if(!xmlReader.IsEmptyElement)
                        xmlReader.ReadToDescendant(xmlReader.Name);
                    return new ConfigurationNode(id);
            }
        }

        /// <summary>
        /// The generic recursive walk: each child element becomes a node under Node, until the
        /// current element's end tag, found by name. KEYS children are the one exception.
        /// </summary>
        private static void ReadNodes(ConfigurationNode Node, XmlReader xmlReader)
        {
            xmlReader.MoveToElement();
            if (!xmlReader.IsEmptyElement)
            {
                string parent = xmlReader.Name;
                while (xmlReader.Read() && (!(xmlReader.Name == parent) || xmlReader.NodeType != XmlNodeType.EndElement))
                {
                    if (xmlReader.Name == "KEYS")
                    {
                        // Indexes are stored on the INodeWithIndexes found by
                        // NodeUtilities.FindParent from Node. The list of available items is taken
                        // when KEYS is met, so KEYS must follow the requisites it names. If no
                        // such node is found, nothing consumes the KEYS children, and the loop
                        // reads them as ordinary nodes.
                        var indexedParent = NodeUtilities.FindParent<INodeWithIndexes>(Node, true);
                        if(indexedParent != null)
                        {
                            var availableItems = indexedParent.GetAvailableIndexItems(true).ToList();
                            indexedParent.Indexes = ReadIndexes(xmlReader, availableItems);
                        }
                    }
                    else
                        Node.Nodes.Add(ReadNode(xmlReader));
                }
            }
        }

        static ConfigurationNode ReadPopupMenuItem(XmlReader xmlReader)
        {
            if (xmlReader.Name == "ITEM")
            {
                PopupMenuItem node = new PopupMenuItem(xmlReader.GetAttribute("ID"));
                node.View = ConfigurationReaderHelper.GetView(xmlReader);
                // PARAM becomes 0 when absent. A negative value throws OverflowException, and
                // non-numeric text throws FormatException.
                node.Param = Convert.ToUInt32(xmlReader.GetAttribute("PARAM"));
                // The click handler's procedure names are built from the item id: for "Save" they
                // are Save_OnClick and Save_ПриНажатии, with a single parameter named in both
                // languages. SETONSELECT supplies the procedure actually bound.
                node.ScriptEventHandler = new ScriptEventHandler(new EventProcedureTemplate(node.Id + "_OnClick",
                                                                node.Id + "_ПриНажатии", null, new[] { "параметр" },
                                                                new[] { "parameter" }),
                                                                xmlReader.GetAttribute("SETONSELECT"));
                node.Comment = xmlReader.GetAttribute("COMMENT");
                string value = xmlReader.GetAttribute("SYSTEM");
                // SYSTEM is read as a number and then a flag. When it is absent or empty, the item
                // keeps its default.
                if (!string.IsNullOrEmpty(value))
                    node.IsSystem = Convert.ToBoolean(Convert.ToInt32(value));
                return node;
            }
            return null;
        }

        /// <summary>
        /// Submenus use the same PopupMenuItem type as items. They carry children read by
        /// ReadNodes, but have no PARAM and no click handler.
        /// </summary>
        static ConfigurationNode ReadSubMenu(XmlReader xmlReader)
        {
            if (xmlReader.Name == "SUBMENU")
            {
                PopupMenuItem node = new PopupMenuItem(xmlReader.GetAttribute("ID"));
                node.View = ConfigurationReaderHelper.GetView(xmlReader);
                node.Comment = xmlReader.GetAttribute("COMMENT");
                string value = xmlReader.GetAttribute("SYSTEM");
                if (!string.IsNullOrEmpty(value))
                    node.IsSystem = Convert.ToBoolean(Convert.ToInt32(value));
                ReadNodes(node, xmlReader);
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadSeparator(XmlReader xmlReader)
        {
            if (xmlReader.Name == "SEPARATOR")
                return new Separator();
            return null;
        }

        static ConfigurationNode ReadDictionary(XmlReader xmlReader)
        {
            // STARTCODE becomes 0 when absent, since Convert.ToInt32 of null gives 0.
            return new Dictionary(xmlReader.GetAttribute("ID")) { Prefix = xmlReader.GetAttribute("PREFIX"), StartCode = Convert.ToInt32(xmlReader.GetAttribute("STARTCODE")), Comment = xmlReader.GetAttribute("COMMENT") };
        }

        static ConfigurationNode ReadFont(XmlReader xmlReader)
        {
            return new FontNode(xmlReader.GetAttribute("ID")) {Comment = xmlReader.GetAttribute("COMMENT"), FileName = xmlReader.GetAttribute("FILENAME")};
        }

        static ConfigurationNode ReadConstant(XmlReader xmlReader)
        {
            Constant constant = new Constant
            {
                Id = xmlReader.GetAttribute("ID"),
                Type = xmlReader.GetAttribute("TYPE"),
                GUID = xmlReader.GetAttribute("GUID")
            };

            // LP means different things by TYPE: the length of a String, the precision of a
            // Number, or a DateTime setting. For DateTime a missing LP becomes 0. For the other
            // two, a missing or empty LP is skipped.
            if (constant.Type == "String")
            {
                var lp = xmlReader.GetAttribute("LP");
                if (!String.IsNullOrEmpty(lp))
                    constant.Length = Convert.ToInt32(lp);
            }
            else if (constant.Type == "Number")
            {
                var lp = xmlReader.GetAttribute("LP");
                if (!String.IsNullOrEmpty(lp))
                    constant.Precision = Convert.ToInt32(lp);
                lp = xmlReader.GetAttribute("ALLOWNEGATIVE");
                if (!string.IsNullOrEmpty(lp))
                    constant.AllowNegative = Convert.ToBoolean(Convert.ToInt32(lp));
            }
            else if (constant.Type == "DateTime")
            {
                constant.LPForDatetime = Convert.ToInt32(xmlReader.GetAttribute("LP"));
            }

            constant.View = ConfigurationReaderHelper.GetView(xmlReader);
            constant.Comment = xmlReader.GetAttribute("COMMENT");
            constant.TipText = xmlReader.GetAttribute("TIPTEXT");

            return constant;
        }

        static ConfigurationNode ReadFolder(XmlReader xmlReader)
        {
            if (xmlReader.Name == "FOLDER")
            {
                Folder folder = new Folder
                    {
                        Id = xmlReader.GetAttribute("ID"),
                        Comment = xmlReader.GetAttribute("COMMENT"),
                        View = ConfigurationReaderHelper.GetView(xmlReader)
                    };
                // Folders nest through ReadNodes, so a folder may hold further folders or entries
                // of its section.
                ReadNodes(folder, xmlReader);
                return folder;
            }
            return null;
        }

        static ConfigurationNode ReadCatalog(XmlReader xmlReader)
        {
            // Int32.Parse throws ArgumentNullException when CATNUM, TABLENUM or GROUPINGNUM is
            // missing. A catalog element therefore needs all three, unlike fields read through
            // Convert.
            Catalog catalog = new Catalog
            {
                Id = xmlReader.GetAttribute("ID"),
                CatalogNumber = Int32.Parse(xmlReader.GetAttribute("CATNUM")),
                TableNumber = Int32.Parse(xmlReader.GetAttribute("TABLENUM")),
                GroupingNumber = Int32.Parse(xmlReader.GetAttribute("GROUPINGNUM")),
                GUID = xmlReader.GetAttribute("GUID"),
                View = ConfigurationReaderHelper.GetView(xmlReader),
                Comment = xmlReader.GetAttribute("COMMENT")
            };
            ReadNodes(catalog, xmlReader);
            return catalog;
        }

        static ConfigurationNode ReadElements(XmlReader xmlReader)
        {
            if (xmlReader.Name == "ELEMENTS")
            {
                // A catalog's ELEMENTS become a Group marked CatalogElements. FindFieldRequisite
                // later looks for a group of exactly this kind.
                Group node = new Group { GroupType = GroupType.CatalogElements };
                ReadNodes(node, xmlReader);
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadHead(XmlReader xmlReader)
        {
            if(xmlReader.Name == "HEAD")
            {
                var node = new ElementHead();
                    // Attributes are read first, because ReadHeadElements then moves the reader
                    // into the children. An empty REQUISITENUM is skipped, but any other
                    // non-numeric value throws FormatException.
                    while (xmlReader.MoveToNextAttribute())
                    {
                        if (xmlReader.Name == "ID")
                            node.Id = xmlReader.Value;
                        else if (xmlReader.Name == "TABLENAME")
                            node.TableName = xmlReader.Value;
                        else if (xmlReader.Name == "REQUISITENUM" && xmlReader.Value != "")
                            node.RequisiteNum = Int32.Parse(xmlReader.Value);
                    }
                // Добавляем реквизиты
                ReadHeadElements(xmlReader, node);
                return node;
            }
            return null;
        }

        /// <summary>
        /// Reads the requisites of a head. KEYS is resolved only against the nodes already added to
        /// this head, so the requisites must come before KEYS in the XML.
        /// </summary>
        public static void ReadHeadElements(XmlReader xmlReader, ElementHead Node)
        {
            xmlReader.MoveToElement();
            if (!xmlReader.IsEmptyElement)
            {
                string parent = xmlReader.Name;
                while (xmlReader.Read() && (!(xmlReader.Name == parent) || xmlReader.NodeType != XmlNodeType.EndElement))
                {
                    if (xmlReader.Name == "KEYS")
                    {
                        Node.Indexes = ReadIndexes(xmlReader, Node.Nodes.Cast<ConfigurationNode>().ToList());
                    }
                    else
                        Node.Nodes.Add(ReadNode(xmlReader));
                }
            }
        }

        //¬озвращаем блок индексов
        static IEnumerable<Index> ReadIndexes(XmlReader xmlReader, List<ConfigurationNode> availableItems)
        {
            if (xmlReader.Name == "KEYS")
            {
                var indexes = new List<Index>();

                xmlReader.MoveToElement();
                if (!xmlReader.IsEmptyElement)
                {
                    string parent = xmlReader.Name;
                    while (xmlReader.Read() && (!(xmlReader.Name == parent) || xmlReader.NodeType != XmlNodeType.EndElement))
                    {
                        Index index = ReadIndex(xmlReader, availableItems);
                        if(index != null)
                            indexes.Add(index);
                    }
                }
                return indexes;
            }
            return null;
        }

        /// <summary>
        /// Each child element's ID is looked up among availableItems. A GROUP child must match a
        /// CatalogGrouping, and any other child a Requisite. First throws InvalidOperationException
        /// when the id is missing, which stops the load. For example, KEY children ATTR ID="Code"
        /// and GROUP ID="G1" give an index of [Code, G1] in that order.
        /// </summary>
        static Index ReadIndex(XmlReader xmlReader, List<ConfigurationNode> availableItems)
        {
            if (xmlReader.Name == "KEY")
            {
                var items = new List<ConfigurationNode>();
                xmlReader.MoveToElement();
                if (!xmlReader.IsEmptyElement)
                {
                    string indexParent = xmlReader.Name;
                    while (xmlReader.Read() && (!(xmlReader.Name == indexParent) || xmlReader.NodeType != XmlNodeType.EndElement))
                    {
                        var indexItemParent = xmlReader.Name;
                        while (xmlReader.MoveToNextAttribute())
                        {
                            if (xmlReader.Name == "ID")
                            {
                                if (indexItemParent == "GROUP")
                                    items.Add(availableItems.First(node => node is CatalogGrouping && node.Id == xmlReader.Value));
                                else
                                    items.Add(availableItems.First(node => node is Requisite && node.Id == xmlReader.Value));
                            }
                        }
                    }
                }
                return new Index(items);
            }
            return null;
        }

        /// <summary>
        /// isTableRequisite is true only when called from ReadTableRequisites, so ATTR elements
        /// inside tables become TableRequisite. Through ReadNode they become plain Requisite.
        /// </summary>
        static Requisite ReadAttr(XmlReader xmlReader, bool isTableRequisite = false)
        {
            Requisite node = null;
            if (isTableRequisite)
                node = new TableRequisite();
            else
                node = new Requisite();

            node.Id = xmlReader.GetAttribute("ID");
            node.Type = xmlReader.GetAttribute("TYPE");
            node.ColumnName = xmlReader.GetAttribute("COLUMNNAME");

            // LP is read by TYPE, as in ReadConstant, but here an empty or missing LP is skipped
            // for DateTime too.
            if (node.Type == "String")
            {
                var lp = xmlReader.GetAttribute("LP");
                if (!String.IsNullOrEmpty(lp))
                    node.Length = Convert.ToInt32(lp);
            }
            else if (node.Type == "Number")
            {
                var lp = xmlReader.GetAttribute("LP");
                if (!String.IsNullOrEmpty(lp))
                    node.Precision = Convert.ToInt32(lp);
                lp = xmlReader.GetAttribute("ALLOWNEGATIVE");
                if (!String.IsNullOrEmpty(lp))
                    node.AllowNegative = Convert.ToBoolean(Convert.ToInt32(lp));
            }
            else if (node.Type == "DateTime")
            {
                var lp = xmlReader.GetAttribute("LP");
                if (!String.IsNullOrEmpty(lp))
                    node.LPForDatetime = Convert.ToInt32(lp);
            }

            var sort = xmlReader.GetAttribute("SORT");
            // SORT turns on filtering through EnabledFilter. A value of "1" gives true and "0"
            // gives false, while empty text leaves the default.
            if (!String.IsNullOrEmpty(sort))
                node.EnabledFilter = Convert.ToBoolean(Convert.ToInt32(sort));
            node.View = ConfigurationReaderHelper.GetView(xmlReader);
            node.TipText = xmlReader.GetAttribute("TIPTEXT");

            return node;
        }

        static ConfigurationNode ReadCodeRequisite(XmlReader xmlReader)
        {
            if (xmlReader.Name == "CODE")
            {
                CodeRequisite node = new CodeRequisite(false);
                while (xmlReader.MoveToNextAttribute())
                {
                    if (xmlReader.Name == "ID")
                        node.Id = xmlReader.Value;
                    else if (xmlReader.Name == "TYPE")
                        node.Type = xmlReader.Value;

                    // This runs on every attribute. Once TYPE has been seen as String, LP is read
                    // by name through GetAttribute, which does not move the reader, so the length
                    // is set however the attributes are ordered after TYPE.
                    if (node.Type == "String")
                    {
                        var lp = xmlReader.GetAttribute("LP");
                        if (!String.IsNullOrEmpty(lp))
                            node.Length = Convert.ToInt32(lp);
                    }

                    if (xmlReader.Name == "COLUMNNAME")
                        node.ColumnName = xmlReader.Value;
                    else if (xmlReader.Name == "SORT")
                        if (xmlReader.Value != "")
                            node.EnabledFilter = Convert.ToBoolean(Convert.ToInt32(xmlReader.Value));
                }
                // PRECISION becomes 0 when absent. It is read after the attribute loop, through
                // GetAttribute.
                node.Precision = Convert.ToInt32(xmlReader.GetAttribute("PRECISION"));
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadStringRequisite(XmlReader xmlReader)
        {
            if (xmlReader.Name == "NAME")
            {
                NameRequisite node = new NameRequisite();
                while (xmlReader.MoveToNextAttribute())
                {
                    if (xmlReader.Name == "ID")
                        node.Id = xmlReader.Value;
                    else if (xmlReader.Name == "TYPE")
                        node.Type = xmlReader.Value;
                    else if (xmlReader.Name == "COLUMNNAME")
                        node.ColumnName = xmlReader.Value;
                    else if (xmlReader.Name == "SORT")
                        if (xmlReader.Value != "")
                            node.EnabledFilter = Convert.ToBoolean(Convert.ToInt32(xmlReader.Value));
                }
                // LP becomes 0 when absent, so a name requisite without it has a length of 0.
                node.Length = Convert.ToInt32(xmlReader.GetAttribute("LP"));
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadGroups(XmlReader xmlReader)
        {
            if (xmlReader.Name == "GROUPS")
            {
                CatalogGroupingGroup node = new CatalogGroupingGroup();
                ReadNodes(node, xmlReader);
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadGroup(XmlReader xmlReader)
        {
            if (xmlReader.Name == "GROUP")
            {
                CatalogGrouping node = new CatalogGrouping();
                // Empty GROUPINGNUM, TABLENUM, MAIN and GUID values are skipped, so they keep
                // their defaults. Non-numeric numbers throw FormatException.
                while (xmlReader.MoveToNextAttribute())
                {
                    if (xmlReader.Name == "ID")
                        node.Id = xmlReader.Value;
                    else if (xmlReader.Name == "GROUPINGNUM")
                    {
                        if (xmlReader.Value != "")
                            node.GroupingNumber = Int32.Parse(xmlReader.Value);
                    }
                    else if (xmlReader.Name == "TABLENUM")
                    {
                        if (xmlReader.Value != "")
                            node.TableNumber = Int32.Parse(xmlReader.Value);
                    }
                    else if (xmlReader.Name == "MAIN")
                    {
                        if (xmlReader.Value != "")
                            node.Main = Convert.ToBoolean(Convert.ToInt32(xmlReader.Value));
                    }
                    else if (xmlReader.Name == "GUID")
                        if (xmlReader.Value != "")
                            node.GUID = xmlReader.Value;
                }
                ReadNodes(node, xmlReader);
                return node;
            }
            return null;
        }

        /// <summary>
        /// Like the other section readers, this creates an empty container node and lets ReadNodes
        /// fill it recursively. It returns null only when called on another element name, which
        /// ReadNode never does.
        /// </summary>
        static ConfigurationNode ReadElementFormGroup(XmlReader xmlReader)
        {
            if (xmlReader.Name == "ELEMENTFORMGROUP")
            {
                var node = new ElementFormGroup();
                ReadNodes(node, xmlReader);
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadPrintForms(XmlReader xmlReader)
        {
            if (xmlReader.Name == "PRINTFORMS")
            {
                var node = new PrintFormGroup();
                ReadNodes(node, xmlReader);
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadFormDesign(XmlReader xmlReader)
        {
            if (xmlReader.Name == "FORMDESIGN")
            {
                FormDesign node = new FormDesign();
                while (xmlReader.MoveToNextAttribute())
                {
                    if (xmlReader.Name == "ID")
                        node.Id = xmlReader.Value;
                    else if (xmlReader.Name == "SIZE")
                        node.Size = xmlReader.Value;
                }
                // FORMDESIGN nodes in the main tree keep only ID and SIZE. The element's body is
                // passed over, not read.
                xmlReader.MoveToElement();
                if(!xmlReader.IsEmptyElement)
                    xmlReader.ReadToDescendant(xmlReader.Name);
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadDocument(XmlReader xmlReader)
        {
            if (xmlReader.Name == "DOCUMENT")
            {
                Document node = new Document { DocumentNumber = Convert.ToInt32(xmlReader.GetAttribute("DOCNUM")) };
                node.Id = xmlReader.GetAttribute("ID");
                node.TableNumber = Convert.ToInt32(xmlReader.GetAttribute("TABLENUM"));
                node.View = ConfigurationReaderHelper.GetView(xmlReader);
                node.Comment = xmlReader.GetAttribute("COMMENT");
                node.GUID = xmlReader.GetAttribute("GUID");
                // The document's ELEMENTS children are read straight into the document node, not
                // into a group. The reader then stops on the ELEMENTS end tag, and the node right
                // after it is checked for KEYS.
                xmlReader.ReadToDescendant("ELEMENTS");
                ReadNodes(node, xmlReader);
                xmlReader.Read();
                if (xmlReader.Name == "KEYS")
                {
                    // The index items are taken from the document after its elements were read, so
                    // every KEY can name any of its requisites.
                    var availableItems = node.GetAvailableIndexItems(true).ToList();
                    node.Indexes = ReadIndexes(xmlReader, availableItems);
                    xmlReader.Read();
                }

                return node;
            }
            return null;
        }

        static ConfigurationNode ReadNumerator(XmlReader xmlReader)
        {
            // Every numeric field goes through Convert, so a missing LENGTH, UNIQUE or RAND gives
            // 0 or false. PERIOD and AREA go through Enum.Parse, which accepts member names or
            // numbers and throws on a missing or unknown value.
            var node = new Numerator
            {
                Id = xmlReader.GetAttribute("ID"),
                GUID = xmlReader.GetAttribute("GUID"),
                Length = Convert.ToInt32(xmlReader.GetAttribute("LENGTH")),
                Unique = Convert.ToBoolean(Convert.ToInt32(xmlReader.GetAttribute("UNIQUE"))),
                Period = (Periods)Enum.Parse(typeof(Periods), xmlReader.GetAttribute("PERIOD")),
                Area = (Areas)Enum.Parse(typeof(Areas), xmlReader.GetAttribute("AREA")),
                Random = Convert.ToBoolean(Convert.ToInt32(xmlReader.GetAttribute("RAND"))),
                Comment = xmlReader.GetAttribute("COMMENT")
            };

            return node;
        }

        static ConfigurationNode ReadEnumeration(XmlReader xmlReader)
        {
            if (xmlReader.Name == "ENUMERATION")
            {
                Enumeration enumeration = new Enumeration
                    {
                        Id = xmlReader.GetAttribute("ID"),
                        View = ConfigurationReaderHelper.GetView(xmlReader),
                        Comment = xmlReader.GetAttribute("COMMENT"),
                        GUID = xmlReader.GetAttribute("GUID")
                    };
                ReadNodes(enumeration, xmlReader);
                return enumeration;
            }
            return null;
        }

        static ConfigurationNode ReadEnumerationElement(XmlReader xmlReader)
        {
            if (xmlReader.Name == "ENUMERATIONELEMENT")
            {
                return new EnumerationElement(xmlReader.GetAttribute("ID"), xmlReader.GetAttribute("GUID"))
                    {
                        View = ConfigurationReaderHelper.GetView(xmlReader)
                    };
            }
            return null;
        }

        static ConfigurationNode ReadTable(XmlReader xmlReader)
        {
            // With the root at depth 0, a TABLE in the TABLES element directly under CONFIGURATION
            // is at depth 2, or at depth 3 inside a folder there, and becomes a Table. Deeper
            // TABLE elements become ElementTable with table requisites.
            if (xmlReader.Depth <= 3)
            {
                Table table = new Table { Id = xmlReader.GetAttribute("ID"), Comment = xmlReader.GetAttribute("COMMENT"), GUID = xmlReader.GetAttribute("GUID") };
                ReadNodes(table, xmlReader);
                return table;
            }
            ElementTable node = new ElementTable();
            node.Id = xmlReader.GetAttribute("ID");
            node.TableName = xmlReader.GetAttribute("TABLENAME");
            node.GUID = xmlReader.GetAttribute("GUID");
            string reqNum = xmlReader.GetAttribute("REQUISITENUM");
            if (!string.IsNullOrEmpty(reqNum))
                node.RequisiteNum = Int32.Parse(reqNum);
            ReadTableRequisites(node, xmlReader);
            return node;
        }

        /// <summary>
        /// Reads a table's children. ATTR elements become TableRequisite, and anything else goes
        /// through the normal ReadNode dispatch.
        /// </summary>
        public static void ReadTableRequisites(ElementTable Node, XmlReader xmlReader)
        {
            xmlReader.MoveToElement();
            if (!xmlReader.IsEmptyElement)
            {
                string parent = xmlReader.Name;
                while (xmlReader.Read() && (!(xmlReader.Name == parent) || xmlReader.NodeType != XmlNodeType.EndElement))
                {
                    if (xmlReader.Name == "ATTR")
                        Node.Nodes.Add(ReadAttr(xmlReader, true));
                    else
                        Node.Nodes.Add(ReadNode(xmlReader));
                }
            }
        }

        static ConfigurationNode ReadReportForm(XmlReader xmlReader)
        {
            if (xmlReader.Name == "REPORTFORM")
            {
                ReportForm node = new ReportForm { Id = xmlReader.GetAttribute("ID"), Comment = xmlReader.GetAttribute("COMMENT") };
                ReadNodes(node, xmlReader);
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadSizes(XmlReader xmlReader)
        {
            if (xmlReader.Name == "SIZES")
            {
                var node = new FormSizesGroup();
                ReadNodes(node, xmlReader);
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadDialogs(XmlReader xmlReader)
        {
            if (xmlReader.Name == "DIALOGS")
            {
                var node = new DialogFormGroup();
                    ReadNodes(node, xmlReader);
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadReports(XmlReader xmlReader)
        {
            if (xmlReader.Name == "REPORTS")
            {
                var node = new ReportFormGroup();
                ReadNodes(node, xmlReader);
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadImages(XmlReader xmlReader)
        {
            if (xmlReader.Name == "IMAGES")
            {
                Group node = new Group {GroupType = GroupType.Images };
                ReadNodes(node, xmlReader);
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadIcons(XmlReader xmlReader)
        {
            if (xmlReader.Name == "ICONS")
            {
                Group node = new Group { GroupType = GroupType.Icons };
                ReadNodes(node, xmlReader);
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadDictionaries(XmlReader xmlReader)
        {
            if (xmlReader.Name == "DICTIONARIES")
            {
                Group node = new Group { GroupType = GroupType.Dictionaries };
                ReadNodes(node, xmlReader);
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadFonts(XmlReader xmlReader)
        {
            if (xmlReader.Name == "FONTS")
            {
                Group node = new Group { GroupType = GroupType.Fonts };
                ReadNodes(node, xmlReader);
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadConfigurationImage(XmlReader xmlReader)
        {
            if (xmlReader.Name == "IMAGE")
            {
                // The image's DESCRIPTION attribute is stored as its Comment. FILENAME is set only
                // when it is non-empty.
                var image = new ConfigurationImage { Id = xmlReader.GetAttribute("ID"), Comment = xmlReader.GetAttribute("DESCRIPTION") };
                if (!String.IsNullOrEmpty(xmlReader.GetAttribute("FILENAME")))
                    image.FileName = xmlReader.GetAttribute("FILENAME");

                return image;
            }
            return null;
        }

        /// <summary>
        /// Collects one file per icon size and one IconInfo for each ICON child, keeping each
        /// icon's ID and TRANSPARENTCOLOR, until the IMAGELIST end tag.
        /// </summary>
        static ConfigurationNode ReadConfigurationImageList(XmlReader xmlReader)
        {
            const string name = "IMAGELIST";
            if (xmlReader.Name == name)
            {
                string Id = xmlReader.GetAttribute("ID");
                string file16 = xmlReader.GetAttribute("FILE16");
                string file32 = xmlReader.GetAttribute("FILE32");
                string file48 = xmlReader.GetAttribute("FILE48");
                string file72 = xmlReader.GetAttribute("FILE72");
                string file96 = xmlReader.GetAttribute("FILE96");
                string file144 = xmlReader.GetAttribute("FILE144");
                List<ConfigurationImageList.IconInfo> icons = new List<ConfigurationImageList.IconInfo>();

                xmlReader.MoveToElement();
                if (!xmlReader.IsEmptyElement)
                {
                    while (xmlReader.Read() && (xmlReader.Name != name || xmlReader.NodeType != XmlNodeType.EndElement))
                    {
                        if (xmlReader.Name == "ICON")
                        {
                            icons.Add(new ConfigurationImageList.IconInfo(xmlReader.GetAttribute("ID"), xmlReader.GetAttribute("TRANSPARENTCOLOR")));
                        }
                    }
                }

                return new ConfigurationImageList(Id, file16, file32, file48, file72, file96, file144, icons.ToArray());
            }
            return null;
        }

        static ConfigurationNode ReadConstants(XmlReader xmlReader)
        {
            if (xmlReader.Name == "CONSTANTS")
            {
                // CONSTANTS, CATALOGS, DOCUMENTS, NUMERATORS and ENUMERATIONS each become a
                // MainGroup tagged with their kind and filled by ReadNodes.
                MainGroup node = new MainGroup(MainGroupType.Constants);
                ReadNodes(node, xmlReader);
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadResources(XmlReader xmlReader)
        {
            if (xmlReader.Name == "RESOURCES")
            {
                Resources node = new Resources();
                ReadNodes(node, xmlReader);
                // After reading, empty Icons and Fonts groups are added when missing, so code
                // using Resources can count on both groups being present.
                if (node.Icons == null)
                    node.Nodes.Add(new Group(GroupType.Icons));
                if (node.Fonts == null)
                    node.Nodes.Add(new Group(GroupType.Fonts));
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadForms(XmlReader xmlReader)
        {
            if (xmlReader.Name == "FORMS")
            {
                Forms forms = new Forms();
                ReadNodes(forms, xmlReader);
                return forms;
            }
            return null;
        }

        static ConfigurationNode ReadFormSize(XmlReader xmlReader)
        {
            if (xmlReader.Name == "FORMSIZE")
            {
                FormSize node = new FormSize();
                // Empty W and H values are skipped, and other non-numeric values throw
                // FormatException.
                while (xmlReader.MoveToNextAttribute())
                {
                    if (xmlReader.Name == "ID")
                        node.Id = xmlReader.Value;
                    else if (xmlReader.Name == "W")
                    {
                        if (xmlReader.Value != "")
                            node.Width = Int32.Parse(xmlReader.Value);
                    }
                    else if (xmlReader.Name == "H")
                    {
                        if (xmlReader.Value != "")
                            node.Height = Int32.Parse(xmlReader.Value);
                    }
                }
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadEnumerations(XmlReader xmlReader)
        {
            if (xmlReader.Name == "ENUMERATIONS")
            {
                MainGroup node = new MainGroup(MainGroupType.Enumerations);
                ReadNodes(node, xmlReader);
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadTables(XmlReader xmlReader)
        {
            // TABLES directly under the root, at depth 1, is the main tables section. Deeper
            // TABLES elements, such as inside catalogs or documents, become an ElementTableGroup.
            if(xmlReader.Depth == 1)
            {
                MainGroup node = new MainGroup(MainGroupType.Tables);
                ReadNodes(node, xmlReader);
                return node;
            }
            var node2 = new ElementTableGroup();
            ReadNodes(node2, xmlReader);
            return node2;
        }

        static ConfigurationNode ReadNumerators(XmlReader xmlReader)
        {
            if (xmlReader.Name == "NUMERATORS")
            {
                MainGroup node = new MainGroup(MainGroupType.Numerators);
                ReadNodes(node, xmlReader);
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadDocuments(XmlReader xmlReader)
        {
            if (xmlReader.Name == "DOCUMENTS")
            {
                MainGroup node = new MainGroup(MainGroupType.Documents);
                ReadNodes(node, xmlReader);
                return node;
            }
            return null;
        }

        static ConfigurationNode ReadCatalogs(XmlReader xmlReader)
        {
            if (xmlReader.Name == "CATALOGS")
            {
                MainGroup node = new MainGroup(MainGroupType.Catalogs);
                ReadNodes(node, xmlReader);
                return node;
            }
            return null;
        }

        private static bool IsOnDesign(DesignElement element)
        {
            // A design element counts as placed when any bound is non-zero. X=0, Y=0, W=0, H=0
            // gives false, so only the shared form element exists; W=10 with the rest 0 gives
            // true.
            return element.X != 0 || element.Y != 0 || element.Height != 0 || element.Width != 0;
        }

        /// <summary>
        /// Resolves a requisite of the current module's catalog or document from _formPath. For
        /// parts [p0, Catalogs, Goods, ...], it takes the Goods node under Catalogs, steps into the
        /// child named by the fourth part when that node is a Folder, then reads the requisite by
        /// id from the ElementHead. For catalogs that head sits in the CatalogElements group; for
        /// documents it sits directly under the document.
        /// </summary>
        private Requisite FindFieldRequisite(string id)
        {
            if (string.IsNullOrEmpty(_formPath))
                return null;
            string[] pathParts = _formPath.Split('_');
            if (pathParts.Length < 3)
                return null;
            if (pathParts[1] == "Catalogs")
            {
                INode owner = _configuration[pathParts[1]][pathParts[2]];
                if (owner is Folder)
                    owner = owner[pathParts[3]];
                return (Requisite)((ElementHead)owner.Nodes.First(n => n is Group && ((Group)n).GroupType == GroupType.CatalogElements).Nodes.First(n => n is ElementHead)).Nodes[id];
            }
            if (pathParts[1] == "Documents")
            {
                INode owner = _configuration[pathParts[1]][pathParts[2]];
                if (owner is Folder)
                    owner = owner[pathParts[3]];
                return (Requisite)((ElementHead)owner.Nodes.First(n => n is ElementHead)).Nodes[id];
            }
            return null;
        }

        private ElementTable FindElementTable(string id)
        {
            if (string.IsNullOrEmpty(_formPath))
                return null;
            string[] pathParts = _formPath.Split('_');
            if (pathParts.Length < 3)
                return null;
            if (pathParts[1] == "Catalogs")
            {
                INode owner = _configuration[pathParts[1]][pathParts[2]];
                if (owner is Folder)
                    owner = owner[pathParts[3]];
                return (ElementTable)((ElementTableGroup)owner.Nodes.First(n => n is Group && ((Group)n).GroupType == GroupType.CatalogElements).Nodes.First(n => n is ElementTableGroup)).Nodes[id];
            }
            if (pathParts[1] == "Documents")
            {
                INode owner = _configuration[pathParts[1]][pathParts[2]];
                if (owner is Folder)
                    owner = owner[pathParts[3]];
                return (ElementTable)((ElementTableGroup)owner.Nodes.First(n => n is ElementTableGroup)).Nodes[id];
            }
            return null;
        }

        /// <summary>
        /// Bounds are read for every occurrence and apply only to this dialog's design element.
        /// IsOnDesign later uses them to decide whether the element is placed.
        /// </summary>
        private static void SetBoundsFromXml(XmlReader xmlReader, DesignElement element)
        {
            element.X = ConfigurationReaderHelper.GetX(xmlReader);
            element.Y = ConfigurationReaderHelper.GetY(xmlReader);
            element.Width = ConfigurationReaderHelper.GetWidth(xmlReader);
            element.Height = ConfigurationReaderHelper.GetHeight(xmlReader);
        }

        /// <summary>
        /// The CONFIGID of the module being read. ReadModule sets it, and ReadConfigurationDocument
        /// clears it to null.
        /// </summary>
        private string _formPath;
        /// <summary>
        /// The document being filled. FindFieldRequisite resolves nodes against it by id.
        /// </summary>
        private ConfigurationDocument _configuration;

    }
}
