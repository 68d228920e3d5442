/*
 * Models the elements of a form designer. An abstract base holds the id, the enabled flag, the
 * script event handlers, the parent and the change notification. The concrete types are a command
 * bar, a command bar button, a button, a combo box and a check box. The buttons, combo box and
 * check box fill the base handler list from a set of event templates in their constructors, expose
 * editable properties through Property attributes, and raise PropertyChanged from their setters.
 * Each type writes itself to XML as one element whose attributes come before any child elements.
 * The command bar is a container: its collection holds command bar buttons, and the bar gathers
 * their handlers and writes them as its children. CopyTo builds a new instance and copies chosen
 * properties, while Clone makes a deep copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Configurator.Configuration;
using Configurator.Configuration.Design;
using Configurator.Configuration.FormElements;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.CustomTypeEditors;
using Configurator.UI.Utils;
using DesignEditor = Configurator.Configuration.Components.DesignEditor;

namespace Configurator.Configuration.FormElements
{
    /// <summary>
    /// A container element with no visual presence whose Elements collection holds command bar
    /// buttons. The bar's script handlers and its XML output are both built from that collection
    /// rather than from the bar's own handler list, which no constructor here fills.
    /// </summary>
    public class FormCommandBar : FormElement, IFormElementContainer, IUniqName, ISupportsContextHelp, IPropertyHelpBase
    {
        private FormControlCollection m_Elements;

        public FormCommandBar(string Id)
            : base(Id)
        {
            // The collection is created here and receives this bar in its constructor, so it
            // exists before any object initializer, such as the one in Create, adds buttons to it.
            m_Elements = new FormControlCollection(this);
        }

        /// <summary>
        /// Hides the base Enabled property but reads and writes the same protected m_Enabled field,
        /// so both properties always report the same flag. Like the base setter, it notifies only
        /// when the value actually changes.
        /// </summary>
        public bool Enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Enabled")); 
                }
            }
        }

        [Property(DisplayName = "Prop_CBButtonHeaderCollection",
                  Category = "Prop_Behavior",
                  Description = "Prop_CBButtonHeaderCollectionDescription",
                  TypeConverter = typeof(CommandBarButtonCollectionTypeConverter),
                  Editor = typeof(CommandBarValueEditor),
                  HelpTopicPath = "MenuButtons"
            )]
        public FormControlCollection Elements
        {
            get { return m_Elements; }
            // Replaces the whole collection without raising PropertyChanged; CopyTo uses this to
            // install a cloned collection in the copy.
            set { m_Elements = value; }
        }

        /// <summary>
        /// Returns false instead of the base default of true; the command bar button does the same.
        /// </summary>
        public override bool Visual
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Handlers come only from elements that are FormCommandBarButton, and any other element
        /// type in the collection is skipped. The result is a new array, so callers cannot change
        /// the buttons' handler lists through it.
        /// </summary>
        public override IEnumerable<DesignEditor.ScriptEventHandler> ScriptEventHandlers
        {
            get
            {
                List<DesignEditor.ScriptEventHandler> result = new List<DesignEditor.ScriptEventHandler>();
                foreach (FormElement o in Elements)
                {
                    if (o is FormCommandBarButton)
                        result.AddRange(o.ScriptEventHandlers);
                }
                return result.ToArray();
            }
        }

        public string BaseName
        {
            get { return Program.Language["UN_commandbar"]; }
        }

        /// <summary>
        /// Builds the default bar with two buttons: a Main-type button with Id "Main" and an
        /// Extract-type button with Id "Extract". The braces after Elements call Add on the
        /// collection the constructor created; they do not assign a new one. Because of the button
        /// constructor, the handler names of these buttons start with "Main_" and "Extract_".
        /// </summary>
        public static FormCommandBar Create(string id)
        {
            return new FormCommandBar(id)
            {
                Elements =
                {
                    new FormCommandBarButton("Main",CommandBarButtonType.Main),
                    new FormCommandBarButton("Extract",CommandBarButtonType.Extract),
                }
            };
        }

        /// <summary>
        /// Not an override of WriteXml, so a call to WriteXml on a bar reaches the empty base
        /// method and writes nothing. This method writes a COMMANDBAR element with ID and ORDER
        /// attributes, then one child element per button through the button's own WriteXml. The
        /// attributes must come first, because XmlWriter throws once an attribute follows child
        /// content.
        /// </summary>
        public void WriteXml2(System.Xml.XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("COMMANDBAR");
            xmlWriter.WriteAttributeString("ID", Id);
            xmlWriter.WriteAttributeString("ORDER", Order.ToString());
            // Cast is lazy and throws InvalidCastException at the first element that is not a
            // FormCommandBarButton. Buttons before it have already been written by then, so the
            // collection must hold only buttons.
            foreach (FormCommandBarButton button in Elements.Cast<FormCommandBarButton>())
            {
                button.WriteXml(xmlWriter);
            }
            xmlWriter.WriteEndElement();
        }
        
        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand("FormMenu");
        }

        public string PropertyHelpBasePath
        {
            get { return "Configurator.FormElements.CommandBar"; }
        }

        /// <summary>
        /// The copy receives the same Id, the Enabled flag and the result of the collection's Clone
        /// method. Order is not set, so it keeps its default of 0.
        /// </summary>
        public override FormElement CopyTo()
        {
            return new FormCommandBar(Id)
                {
                    Enabled = Enabled,
                    Elements = (FormControlCollection)Elements.Clone()
                };
        }

        public override string TypeName
        {
            get { return Program.Language["T_CommandBar"]; }
        }
    }


    /// <summary>
    /// A button placed inside a command bar. Its Type chooses the XML element name, its Id is fixed
    /// at construction, and every handler name it registers carries that Id as a prefix.
    /// </summary>
    class FormCommandBarButton : FormElement,IUniqName, IPropertyHelpBase
    {
        private FormMenu m_menu;
        /// <summary>
        /// Stays null until Icon is first assigned; after that the setter never stores null.
        /// </summary>
        private IconPointer _icon;
        private CommandBarButtonType m_type;

        private View m_View = new View();

        /// <summary>
        /// For each template in CommandBarButtonEvents, a new template is built whose English and
        /// Russian names are prefixed with the Id and an underscore, while the XML attribute name
        /// is kept. For Id "Main" and a template named X, the handler name is "Main_X". The first
        /// handler becomes the default, or null when the template list is empty.
        /// </summary>
        public FormCommandBarButton(string Id,CommandBarButtonType type)
            : base(Id)
        {
            m_type = type;
            foreach (EventProcedureTemplate template in EventProcedureTemplates.CommandBarButtonEvents)
            {
                kv.Add(
                    new DesignEditor.ScriptEventHandler(
                        new EventProcedureTemplate(Id + "_" + template.EnglishName,
                                                   Id + "_" + template.RussianName,
                                                   template.XMLAttribute), null));
            }
            _defaultScriptEventHandler = kv.FirstOrDefault();
        }

        /// <summary>
        /// The getter reads the base field directly and the setter body is empty, so any assignment
        /// to Id is ignored and the constructor's Id stays. No change notification is ever raised
        /// for it. This also keeps the Id prefix of the handler names matching the Id.
        /// </summary>
        [Property(DisplayName = "Prop_Name",
                  Required = true,
                  EmptyValue = "",
                  Category = "Prop_Identification",
                  Description = "Prop_IdDescription",
                  InputFilter = "^\\p{L}[\\p{L}0-9]*$",
                  InputFilterMessage = "FMsg_InvalidIdentifier",
                  Order = 1,
                  HelpTopicPath = "Name")]
        public override string Id
        {
            get { return base.m_Id; }
            set
            {
            }
        }

        /// <summary>
        /// A plain setter with no change notification. WriteXml writes only the menu's Id, while
        /// CopyTo copies the menu object itself through its own CopyTo.
        /// </summary>
        [Property(
                  Category = "Prop_Behavior",
                  Description = "Prop_ButtonMenuDescription",
            DisplayName = "Prop_CommandBarButtonMenu",
            TypeConverter = typeof(PopupMenuIdTypeConverter),
            HelpTopicPath = "Menu"
            )]
        public FormMenu Menu
        {
            get { return m_menu; }
            set { m_menu = value; }
        }

        [Property(DisplayName = "Prop_View",
                   Category = "Prop_Interface",
                   TypeConverter = typeof(ViewTypeConverter),
                   Editor = typeof(DictionaryValueEditor),
                   Description = "Prop_MenuButtonViewDescription",
                   HelpTopicPath = "View")]
        public View View
        {
            get
            {
                return m_View;
            }
            set
            {
                // The event is raised only when != reports a difference, so assigning the current
                // value raises nothing.
                if (m_View != value)
                {
                    m_View = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("View"));
                }
            }
        }

        [Property(DisplayName = "Prop_ColumnHeaderIcon",
                  Category = "Prop_Interface",
                  Editor = typeof(GridTableColumnIconEditor),
                  Description = "Prop_ColumnIconDescription",
                  HelpTopicPath = "Icon")]
        public IconPointer Icon
        {
            get
            {
                return _icon;
            }
            // The previous icon is unsubscribed and disposed before it is replaced. A null value
            // is replaced by a new pointer from IconPointer.Create, so after the first assignment
            // Icon is never null. The notification carries the property name "View", not "Icon".
            set
            {
                if (_icon != null)
                {
                    _icon.Changed -= Icon_Changed;
                    _icon.Dispose();
                }
                _icon = value ?? IconPointer.Create();
                OnPropertyChanged(new PropertyChangedEventArgs("View"));
                _icon.Changed += Icon_Changed;
            }
        }
        /// <summary>
        /// Passes on any change inside the icon pointer as a "View" change of this button, the same
        /// name the Icon setter uses.
        /// </summary>
        void Icon_Changed(object sender, EventArgs e)
        {
            OnPropertyChanged(new PropertyChangedEventArgs("View"));
        }


        /// <summary>
        /// A plain setter without notification. Changing it changes which element name WriteXml
        /// emits.
        /// </summary>
        public CommandBarButtonType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public override bool Visual
        {
            get { return false; }
        }


        public string BaseName
        {
            get { return Program.Language["UN_commandbarbutton"]; }
        }

        /// <summary>
        /// The element name follows Type: Extract gives EXTRABUTTON, Main gives MAINBUTTON and
        /// Common gives BUTTON. Any other value returns before anything is written, so the button
        /// is left out of the output. Unlike the other elements in this file, no DISABLED or ORDER
        /// attribute is written.
        /// </summary>
        public override void WriteXml(System.Xml.XmlWriter xmlWriter)
        {
            switch (Type)
            {
                case CommandBarButtonType.Extract:
                    xmlWriter.WriteStartElement("EXTRABUTTON");
                    break;
                case CommandBarButtonType.Main:
                    xmlWriter.WriteStartElement("MAINBUTTON");
                    break;
                case CommandBarButtonType.Common:
                    xmlWriter.WriteStartElement("BUTTON");
                    break;
                default: return;
            }

            xmlWriter.WriteAttributeString("ID", m_Id);
            // Only Text and Dictionary views produce an attribute, TEXT or DICT, holding
            // View.Value; any other view type writes neither.
            if (View.Type == ViewType.Text)
            {
                xmlWriter.WriteAttributeString("TEXT", View.Value);
            }
            else if (View.Type == ViewType.Dictionary)
            {
                xmlWriter.WriteAttributeString("DICT", View.Value);
            }

            if (Menu != null)
                xmlWriter.WriteAttributeString("MENU", Menu.Id);

            // Icon is null only when it was never assigned, because the setter replaces null. In
            // that case no IMAGELIST or ICONNUM attribute is written.
            if (Icon != null)
            {
                xmlWriter.WriteAttributeString("IMAGELIST", Icon.ImageList.Id);
                xmlWriter.WriteAttributeString("ICONNUM", Icon.IconIndex.ToString());
            }
            

            // Writes one attribute per handler whose handler name is non-empty, named after the
            // template's XML attribute. All of them come before WriteEndElement closes the
            // element.
            foreach (var eventHandler in kv)
            {
                if (!string.IsNullOrEmpty(eventHandler.EventHandler))
                {
                    xmlWriter.WriteAttributeString(eventHandler.EventType.XMLAttribute, eventHandler.EventHandler);
                }
            }
            xmlWriter.WriteEndElement();
        }

        public string PropertyHelpBasePath
        {
            get { return "Configurator.FormElements.CommandBar.MenuButton"; }
        }

        /// <summary>
        /// The copy is built through the constructor, so its handler list is rebuilt from the
        /// templates with the same Id prefix. Menu is copied through its own CopyTo and View
        /// through Clone, while Icon and Enabled are not carried over.
        /// </summary>
        public override FormElement CopyTo()
        {
            return new FormCommandBarButton(Id,Type) { Menu = Menu == null ? null : (FormMenu)Menu.CopyTo(), View = (View)View.Clone() };
        }

        public override string TypeName
        {
               get { return Program.Language["T_CommandBarButton"]; }
        }
    }


    /// <summary>
    /// Кнопка формы.
    /// </summary>
    [Serializable]
    public class FormButton : FormElement, IUniqName, ISupportsContextHelp, IPropertyHelpBase
    {
        /// <summary>
        /// Raises PropertyChanged only when != reports a difference. A new button starts with its
        /// own fresh View instance from the field initializer.
        /// </summary>
        [Property(
            DisplayName = "Prop_View", Category = "Prop_Interface", TypeConverter = typeof(ViewTypeConverter),
                       Editor = typeof(DictionaryValueEditor), Description = "Prop_ViewDescription", HelpTopicPath = "View")]
        public View View
        {
            get
            {
                return m_View;
            }
            set
            {
                if (m_View != value)
                {
                    m_View = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("View"));
                }
            }
        }
        private View m_View = new View();
        
        /// <summary>
        /// Registers one handler per ButtonEvents template and uses each template as it is, with no
        /// Id prefix. The first handler becomes the default, or null when there are no templates.
        /// </summary>
        public FormButton(string id)
            : base(id)
        {
            foreach (EventProcedureTemplate template in EventProcedureTemplates.ButtonEvents)
            {
                kv.Add(new DesignEditor.ScriptEventHandler(template, null));
            }
            _defaultScriptEventHandler = kv.FirstOrDefault();
        }

        /// <summary>
        /// Writes a BUTTON element whose L, T, W and H attributes are always "0". The TEXT or DICT
        /// attribute follows the same rule as the command bar button, and each named handler then
        /// adds one attribute.
        /// </summary>
        public override void WriteXml(System.Xml.XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("BUTTON");
            xmlWriter.WriteAttributeString("ID", Id);
            xmlWriter.WriteAttributeString("L", "0");
            xmlWriter.WriteAttributeString("T", "0");
            xmlWriter.WriteAttributeString("W", "0");
            xmlWriter.WriteAttributeString("H", "0");

            // DISABLED is the inverse of Enabled: an enabled button writes "0" and a disabled one
            // writes "1".
            xmlWriter.WriteAttributeString("DISABLED", Enabled ? "0" : "1");
            xmlWriter.WriteAttributeString("ORDER", Order.ToString());

            if (View.Type == ViewType.Text)
            {
                xmlWriter.WriteAttributeString("TEXT", View.Value);
            }
            else if (View.Type == ViewType.Dictionary)
            {
                xmlWriter.WriteAttributeString("DICT", View.Value);
            }

            foreach (DesignEditor.ScriptEventHandler eventHandler in kv)
            {
                if (!string.IsNullOrEmpty(eventHandler.EventHandler))
                {
                    xmlWriter.WriteAttributeString(eventHandler.EventType.XMLAttribute, eventHandler.EventHandler);
                }
            }
            xmlWriter.WriteEndElement();
        }

        public string BaseName
        {
            get { return Program.Language["UN_button"]; }
        }

        /// <summary>
        /// The copy gets Enabled and a clone of View. Its handlers come fresh from the constructor,
        /// and Order keeps its default of 0.
        /// </summary>
        public override FormElement CopyTo()
        {
            return new FormButton(Id)
                                 {
                                     Enabled = Enabled,
                                     View = View.Clone() as View
                                 };
        }

        /// <summary>
        /// Adds a View comparison to FormElement's test of Enabled and Id. The type test makes any
        /// comparison with a different element type false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is FormButton))
                return false;
            var val = (FormButton) obj;
            return base.Equals(obj)
                   && View.Equals(val.View);
        }

        /// <summary>
        /// The hash comes from the Id alone, which fits Equals because equal buttons have equal
        /// Ids. A null Id makes this throw NullReferenceException, and changing Id changes the
        /// hash.
        /// </summary>
        public override int GetHashCode()
        {
            return m_Id.GetHashCode();
        }

        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand("Button");
        }

        public string PropertyHelpBasePath
        {
            get { return "Configurator.FormElements.Button"; }
        }

        public override string TypeName
        {
            get { return Program.Language["T_Button"]; }
        }
    }

    /// <summary>
    /// Комбобокс
    /// </summary>
    [Serializable]
    public class FormComboBox : FormElement, IUniqName, ISupportsContextHelp,IBindable,IPropertyHelpBase
    {
        /// <summary>
        /// Размер выпадающей части комбобокса в пикселах
        /// </summary>
        private int m_MaxDropHeight = 30;

        /// <summary>
        /// Нужно ли рисовать маркер слева от комбобокса?
        /// </summary>
        private bool m_bLeftMarker;

        /// <summary>
        /// Нужно ли отображать комбобокс как плоский или являющийся частью окна?
        /// </summary>
        private bool m_bFlat;

        /// <summary>
        /// Registers one handler per ComboBoxEvents template, unchanged. The first handler becomes
        /// the default, or null when there are none.
        /// </summary>
        public FormComboBox(string id)
            : base(id)
        {
            foreach (EventProcedureTemplate template in EventProcedureTemplates.ComboBoxEvents)
            {
                kv.Add(new DesignEditor.ScriptEventHandler(template, null));
            }
            _defaultScriptEventHandler = kv.FirstOrDefault();
        }

        /// <summary>
        /// Starts at 30 from the field initializer and notifies only on change. No range check is
        /// made, so any int, including zero or a negative number, reaches the MAXDROPHEIGHT
        /// attribute as it is.
        /// </summary>
        [Property(DisplayName = "Prop_MaxDropHeight",
                  Category = "Prop_Interface",
                  Description = "Prop_MaxDropHeightDescription",
            HelpTopicPath = "DropDownHeight")]
        public int MaxDropHeight
        {
            get { return m_MaxDropHeight; }
            set
            {
                if (m_MaxDropHeight != value)
                {
                    m_MaxDropHeight = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("MaxDropHeight")); 
                }
            }
        }

        /// <summary>
        /// The Property attribute links this entry to the Flat property with the value true. The
        /// setter raises PropertyChanged on every assignment, even when the value does not change.
        /// </summary>
        [Property(DisplayName = "Prop_LeftMarker",
                  Category = "Prop_Interface",
                  Description = "Prop_LeftMarkerDescription",
                  TypeConverter = typeof(BooleanTypeConverter),
                  FilterProperty = "Flat",
                  FilterValues = new object[] { true },
                  HelpTopicPath = "LeftMarker")]
        public bool LeftMarker
        {
            get { return m_bLeftMarker; }
            set
            {
                m_bLeftMarker = value;
                OnPropertyChanged(new PropertyChangedEventArgs("LeftMarker")); 
            }
        }

        /// <summary>
        /// Raises PropertyChanged on every assignment, including one that repeats the current
        /// value.
        /// </summary>
        [Property(DisplayName = "Prop_Flat",
                 Category = "Prop_Interface",
                 Description = "Prop_FlatDescription",
                 TypeConverter = typeof(BooleanTypeConverter),
                 HelpTopicPath = "Flat")]
        public bool Flat
        {
            get { return m_bFlat; }
            set
            {
                m_bFlat = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Flat"));
            }
        }

        private string _dataSource;
        /// <summary>
        /// The Property attribute links this entry to IsBindingAvailable being true, and
        /// DataSourceTypeEditor is used to edit it. A null or empty value means WriteXml writes no
        /// DATASOURCE attribute.
        /// </summary>
        [Property(DisplayName = "Prop_DataSource",
                  Category = "Prop_Data",
                  Description = "Prop_DataSourceDescription",
                  FilterProperty = "IsBindingAvailable", FilterValues = new object[] { true },
                  TypeConverter = typeof(System.ComponentModel.TypeConverter),
                  Editor = typeof(DataSourceTypeEditor),
                  HelpTopicPath = "DataSource")]
        public string DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                OnPropertyChanged(new PropertyChangedEventArgs("DataSource")); 
            }
        }

        private IEnumerable<ComboboxItem> _items;
        /// <summary>
        /// Assigning it raises no notification. A null value means WriteXml writes no item
        /// children.
        /// </summary>
        [Property(DisplayName = "Prop_ComboboxItems",
                  Category = "Prop_Data",
                  Description = "Prop_ComboboxItemsDescription",
                  TypeConverter = typeof(ComboboxItemsConverter),
                  Editor = typeof(ComboboxItemsEditor)               ,
                  HelpTopicPath = "Items")]
        public IEnumerable<ComboboxItem> Items
        {
            set { _items = value; }
            get { return _items; }
        }


        public SourceNodeType SourceNodeType
        {
            get { return SourceNodeType.Requisite; }
        }

        /// <summary>
        /// Returns null, not an empty sequence, when the element has no parent or its parent is not
        /// a ConfigurationForm. Otherwise BindingHelper supplies the requisite data sources of that
        /// form.
        /// </summary>
        public IEnumerable<INode> AvailableDataSources
        {
            get
            {
                if (Parent == null || !(Parent is ConfigurationForm))
                    return null;
                ConfigurationForm parent = Parent as ConfigurationForm;
                return BindingHelper.GetAvailableRequisiteDataSources(parent);
            }
        }

        /// <summary>
        /// False under the same parent conditions as AvailableDataSources; otherwise BindingHelper
        /// decides for the parent form.
        /// </summary>
        public bool IsBindingAvailable
        {
            get
            {
                if (Parent == null || !(Parent is ConfigurationForm))
                    return false;
                ConfigurationForm parent = Parent as ConfigurationForm;
                return BindingHelper.CanBindFormElement(parent);
            }
        }

        /// <summary>
        /// Writes a MYFLATCB element with zeroed geometry and DISABLED as the inverse of Enabled.
        /// LEFTMARKER is "1" when LeftMarker is true. FLAT is "0" when Flat is true and "1" when it
        /// is false. COLOREDTEXT is always "1".
        /// </summary>
        public override void WriteXml(System.Xml.XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("MYFLATCB");
            xmlWriter.WriteAttributeString("ID", Id);
            xmlWriter.WriteAttributeString("L", "0");
            xmlWriter.WriteAttributeString("T", "0");
            xmlWriter.WriteAttributeString("W", "0");
            xmlWriter.WriteAttributeString("H", "0");
            xmlWriter.WriteAttributeString("DISABLED", Enabled ? "0" : "1");
            xmlWriter.WriteAttributeString("MAXDROPHEIGHT", MaxDropHeight.ToString());
            xmlWriter.WriteAttributeString("LEFTMARKER", LeftMarker ? "1" : "0");
            xmlWriter.WriteAttributeString("FLAT", Flat ? "0" : "1");
            xmlWriter.WriteAttributeString("COLOREDTEXT", "1");
            xmlWriter.WriteAttributeString("ORDER", Order.ToString());

            if (!string.IsNullOrEmpty(DataSource))
                xmlWriter.WriteAttributeString("DATASOURCE", DataSource);

            // The handler attributes must be written before the item children below, because
            // XmlWriter throws when an attribute follows child content.
            foreach (DesignEditor.ScriptEventHandler eventHandler in kv)
            {
                if (!string.IsNullOrEmpty(eventHandler.EventHandler))
                {
                    xmlWriter.WriteAttributeString(eventHandler.EventType.XMLAttribute, eventHandler.EventHandler);
                }
            }

            // Each item writes itself with a running number that starts at 1000. Three items in
            // enumeration order get 1000, 1001 and 1002, and an empty sequence writes nothing.
            if (Items != null)
            {
                int type = 1000;
                foreach (ComboboxItem item in Items)
                {
                    item.WriteXml(xmlWriter, type++);
                }
            }

            xmlWriter.WriteEndElement();
        }

        public string BaseName
        {
            get { return Program.Language["UN_combobox"]; }
        }

        /// <summary>
        /// Copies Enabled, Flat, LeftMarker and MaxDropHeight. DataSource, Items and Order keep
        /// their defaults in the copy, and its handlers are rebuilt by the constructor.
        /// </summary>
        public override FormElement CopyTo()
        {
            return new FormComboBox(Id)
            {
                Enabled = Enabled,
                Flat = Flat, LeftMarker = LeftMarker, MaxDropHeight = MaxDropHeight
            };
        }

        /// <summary>
        /// Adds Flat, LeftMarker and MaxDropHeight to the base test of Enabled and Id. DataSource
        /// and Items are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is FormComboBox))
                return false;
            FormComboBox val = (FormComboBox)obj;
            return base.Equals(obj)
                && Flat.Equals(val.Flat)
                && LeftMarker.Equals(val.LeftMarker)
                && MaxDropHeight.Equals(val.MaxDropHeight);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand("ComboBox");
        }

        public string PropertyHelpBasePath
        {
            get { return "Configurator.FormElements.ComboBox"; }
        }

        public override string TypeName
        {
            get { return Program.Language["T_ComboBox"]; }
        }
    }

    /// <summary>
    /// A check box element with a text view, a checked state, two alignments and an optional data
    /// binding. Like the combo box, it offers binding only when its parent is a ConfigurationForm.
    /// </summary>
    [Serializable]
    class FormCheckBox : FormElement, IUniqName, ISupportsContextHelp, IBindable, IPropertyHelpBase
    {
        /// <summary>
        /// Raises PropertyChanged only when != reports a difference.
        /// </summary>
        [Property(DisplayName = "Prop_View",
           Category = "Prop_Interface",
           TypeConverter = typeof(ViewTypeConverter),
           Editor = typeof(DictionaryValueEditor),
           Description = "Prop_ViewDescription",
            HelpTopicPath = "View")]
        public View View
        {
            get
            {
                return m_View;
            }
            set
            {
                if (m_View != value)
                {
                    m_View = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("View"));
                }
            }
        }

        


        private AlignType m_textAlign; // выравнивание текста на кнопке

        /// <summary>
        /// Raises PropertyChanged on every assignment. In the XML only the Left and Right values
        /// have an effect.
        /// </summary>
        [Property(DisplayName = "Prop_TextAlign",
                  Category = "Prop_Interface",
                  Description = "Prop_TextAlignDescription",
                  TypeConverter = typeof(EnumTypeConverter),
                  HelpTopicPath = "TextAlign")]
        public AlignType TextAlign
        {
            get { return m_textAlign; }
            set
            {
                m_textAlign = value;
                OnPropertyChanged(new PropertyChangedEventArgs("TextAlign"));
            }
        }

        private AlignType m_checkAlign; // место, где рисуется CheckBox

        /// <summary>
        /// Raises PropertyChanged on every assignment. Only Left and Right produce the RIGHTBOX
        /// attribute.
        /// </summary>
        [Property(DisplayName = "Prop_CheckAlign",
                  Category = "Prop_Interface",
                  Description = "Prop_CheckAlignDescription",
                  TypeConverter = typeof(EnumTypeConverter),
                  HelpTopicPath = "CheckAlign")]
        public AlignType CheckAlign
        {
            get { return m_checkAlign; }
            set
            {
                m_checkAlign = value;
                OnPropertyChanged(new PropertyChangedEventArgs("CheckAlign"));
            }
        }

        private bool m_checked;

        /// <summary>
        /// Raises PropertyChanged on every assignment and is written as CHECKED, with "1" for true
        /// and "0" for false.
        /// </summary>
        [Property(DisplayName = "Prop_Checked",
                  Category = "Prop_Interface",
                  TypeConverter = typeof(BooleanTypeConverter),
                  Description = "Prop_CheckedDescription",
                  HelpTopicPath = "Checked")]
        public bool Checked
        {
            get { return m_checked; }
            set
            {
                m_checked = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Checked"));
            }
        }

        private View m_View = new View();

        /// <summary>
        /// Registers one handler per CheckBoxEvents template, unchanged. The first handler becomes
        /// the default, or null when there are none.
        /// </summary>
        public FormCheckBox(string id)
            : base(id)
        {
            foreach (EventProcedureTemplate template in EventProcedureTemplates.CheckBoxEvents)
            {
                kv.Add(new DesignEditor.ScriptEventHandler(template, null));
            }
            _defaultScriptEventHandler = kv.FirstOrDefault();
        }

        private string _dataSource;
        /// <summary>
        /// Editable only when the Property attribute's IsBindingAvailable link holds. A null or
        /// empty value writes no DATASOURCE attribute.
        /// </summary>
        [Property(
            DisplayName = "Prop_DataSource",
           Category = "Prop_Data",
           Description = "Prop_DataSourceDescription",
           FilterProperty = "IsBindingAvailable",
           FilterValues = new object[] { true },
           TypeConverter = typeof(System.ComponentModel.TypeConverter),
           Editor = typeof(DataSourceTypeEditor),
            HelpTopicPath = "DataSource")]
        public string DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                OnPropertyChanged(new PropertyChangedEventArgs("DataSource")); 
            }
        }

        public SourceNodeType SourceNodeType
        {
            get { return SourceNodeType.Requisite; }
        }

        /// <summary>
        /// Null when there is no parent or the parent is not a ConfigurationForm; otherwise
        /// BindingHelper lists the form's requisite sources.
        /// </summary>
        public IEnumerable<INode> AvailableDataSources
        {
            get
            {
                if (Parent == null || !(Parent is ConfigurationForm))
                    return null;
                ConfigurationForm parent = Parent as ConfigurationForm;
                return BindingHelper.GetAvailableRequisiteDataSources(parent);
            }
        }

        /// <summary>
        /// False without a ConfigurationForm parent; otherwise BindingHelper decides.
        /// </summary>
        public bool IsBindingAvailable
        {
            get
            {
                if (Parent == null || !(Parent is ConfigurationForm))
                    return false;
                ConfigurationForm parent = Parent as ConfigurationForm;
                return BindingHelper.CanBindFormElement(parent);
            }
        }

        /// <summary>
        /// Writes a CHECKBOX element with zeroed geometry, DISABLED as the inverse of Enabled,
        /// ORDER, and then TEXT or DICT depending on the view type.
        /// </summary>
        public override void WriteXml(System.Xml.XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("CHECKBOX");
            xmlWriter.WriteAttributeString("ID", Id);
            xmlWriter.WriteAttributeString("L", "0");
            xmlWriter.WriteAttributeString("T", "0");
            xmlWriter.WriteAttributeString("W", "0");
            xmlWriter.WriteAttributeString("H", "0");
            xmlWriter.WriteAttributeString("DISABLED", Enabled ? "0" : "1");
            xmlWriter.WriteAttributeString("ORDER", Order.ToString());

            if (View.Type == ViewType.Text)
            {
                xmlWriter.WriteAttributeString("TEXT", View.Value);
            }
            else if (View.Type == ViewType.Dictionary)
            {
                xmlWriter.WriteAttributeString("DICT", View.Value);
            }
            xmlWriter.WriteAttributeString("CHECKED", Checked ? "1" : "0");
            // A Left text alignment writes LEFT="1" and Right writes RIGHT="1". Any other
            // alignment writes neither attribute.
            if (TextAlign == AlignType.Left)
            {
                xmlWriter.WriteAttributeString("LEFT", "1");
            }
            else if (TextAlign == AlignType.Right)
            {
                xmlWriter.WriteAttributeString("RIGHT", "1");
            }

            // A Left check alignment writes RIGHTBOX="0" and Right writes "1". Any other value
            // leaves the attribute out.
            if (CheckAlign == AlignType.Left)
            {
                xmlWriter.WriteAttributeString("RIGHTBOX", "0");
            }
            else if (CheckAlign == AlignType.Right)
            {
                xmlWriter.WriteAttributeString("RIGHTBOX", "1");
            }

            if (!string.IsNullOrEmpty(DataSource))
                xmlWriter.WriteAttributeString("DATASOURCE", DataSource);

            foreach (DesignEditor.ScriptEventHandler eventHandler in kv)
            {
                if (!string.IsNullOrEmpty(eventHandler.EventHandler))
                {
                    xmlWriter.WriteAttributeString(eventHandler.EventType.XMLAttribute, eventHandler.EventHandler);
                }
            }
            xmlWriter.WriteEndElement();
        }

        public string BaseName
        {
            get { return Program.Language["UN_checkbox"]; }
        }

        /// <summary>
        /// Copies Enabled, CheckAlign, Checked, TextAlign and a clone of View. DataSource and Order
        /// are not set, and the handlers are rebuilt by the constructor.
        /// </summary>
        public override FormElement CopyTo()
        {
            return new FormCheckBox(Id)
                      {
                          Enabled = Enabled,
                          CheckAlign = CheckAlign,
                          Checked = Checked,
                          TextAlign = TextAlign,
                          View = View.Clone() as View
                      };
        }

        /// <summary>
        /// Adds View, CheckAlign, Checked and TextAlign to the base test of Enabled and Id.
        /// DataSource is not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is FormCheckBox))
                return false;
            var val = (FormCheckBox) obj;

            return base.Equals(obj)
                   && View.Equals(val.View)
                   && CheckAlign.Equals(val.CheckAlign)
                   && Checked.Equals(val.Checked)
                   && TextAlign.Equals(val.TextAlign);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand("CheckBox");
        }

        public string PropertyHelpBasePath
        {
            get { return "Configurator.FormElements.CheckBox"; }
        }

        public override string TypeName
        {
            get { return Program.Language["T_CheckBox"]; }
        }
    }
    /// <summary>
    /// Базовый класс для элементов формы (кнопок, меток, списков и прочего будет)
    /// </summary>
    [Serializable]
    public abstract class FormElement : ICommonPropertyProvider, ICloneable, ITypedElement
    {
        /// <summary>
        /// Defaults to true. FormCommandBar's own Enabled property stores its flag in this field as
        /// well.
        /// </summary>
        protected bool m_Enabled = true;
        /// <summary>
        /// Subclasses read it directly. FormCommandBarButton's getter and XML use it instead of
        /// going through the virtual Id.
        /// </summary>
        protected string m_Id;

        /// <summary>
        /// Each subclass constructor fills it with one handler per event template. The WriteXml
        /// implementations walk it to write the handler attributes.
        /// </summary>
        protected List<DesignEditor.ScriptEventHandler> kv = new List<DesignEditor.ScriptEventHandler>();

        /// <summary>
        /// Constructors store the first handler here; it stays null when kv was empty at that
        /// point.
        /// </summary>
        protected DesignEditor.ScriptEventHandler _defaultScriptEventHandler;

        protected FormElement(string id)
        {
            m_Id = id;
        }

        /// <summary>
        /// Notifies only when the value changes. Being virtual, it can be overridden, as
        /// FormCommandBarButton does to ignore assignments.
        /// </summary>
        [Property(DisplayName = "Prop_Name",
                  Required = true,
                  EmptyValue = "",
                  Category = "Prop_Identification",
                  Description = "Prop_IdDescription",
                  InputFilter = "^\\p{L}[\\p{L}0-9]*$",
                  InputFilterMessage = "FMsg_InvalidIdentifier",
                  Order = 1,
            HelpTopicPath = "Name")]
        public virtual string Id
        {
            get { return m_Id; }
            set
            {
                if (m_Id != value)
                {
                    m_Id = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Id")); 
                }
            }
        }

        /// <summary>
        /// Read-only. It passes the raw Id field and a limit of 256 to
        /// StringUtils.LimitWithElipses.
        /// </summary>
        public virtual string Text
        {
            get
            {
                return Utils.StringUtils.LimitWithElipses(m_Id, 256);
            }
        }

        [Property(DisplayName = "Prop_Enabled",
                  Category = "Prop_Behavior",
                  TypeConverter = typeof(BooleanTypeConverter),
                  Description = "Prop_EnabledDescription",
            HelpTopicPath = "Enabled")]
        public bool Enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Enabled")); 
                }
            }
        }

        /// <summary>
        /// Returns a new array on each call, so callers cannot add to or remove from kv through it.
        /// </summary>
        public virtual IEnumerable<DesignEditor.ScriptEventHandler> ScriptEventHandlers
        {
            get { return kv.ToArray(); }
        }

        /// <summary>
        /// Falls back to the first handler in kv when no default was stored. It is null when kv is
        /// empty.
        /// </summary>
        public DesignEditor.ScriptEventHandler DefaultScriptEventHandler
        {
            get { return _defaultScriptEventHandler ?? kv.FirstOrDefault(); }
        }


        public event EventHandler<PropertyChangedEventArgs> PropertyChanged;

        /// <summary>
        /// The null check means nothing happens when no listener is attached. Listeners receive
        /// this element as the sender.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        /// <summary>
        /// Finds a public property by its exact, case-sensitive name through reflection and returns
        /// its value for this instance, or null when no property has that name. An exception thrown
        /// by the property's getter arrives wrapped in TargetInvocationException.
        /// </summary>
        public virtual object this[string propName]
        {
            get
            {
                return GetType().GetProperty(propName) == null ? null : GetType().GetProperty(propName).GetValue(this, null);
            }
        }

        /// <summary>
        /// Writes nothing by default. FormCommandBar does not override it and writes its output
        /// through WriteXml2.
        /// </summary>
        public virtual void WriteXml(System.Xml.XmlWriter xmlWriter)
        { }

        /// <summary>
        /// Each subclass builds a fresh instance through its constructor and chooses which
        /// properties to carry over.
        /// </summary>
        public abstract FormElement CopyTo();

        /// <summary>
        /// A FormBaseColumn is cast first, so the Clone member visible on that type is called. All
        /// other elements go through Common.CloneableMethods.CreateDeepCopy.
        /// </summary>
        public object Clone()
        {
            if (this is FormBaseColumn)
                return (this as FormBaseColumn).Clone();
            return Common.CloneableMethods.CreateDeepCopy(this);
        }

        /// <summary>
        /// True by default; the command bar and the command bar button return false.
        /// </summary>
        public virtual bool Visual
        {
            get { return true; }
        }

        /// <summary>
        /// A plain field with no notification. The binding properties of the combo box and check
        /// box read it to find their owning ConfigurationForm.
        /// </summary>
        private IFormElementContainer m_Parent;
        public IFormElementContainer Parent
        {
            get { return m_Parent; }
            set { m_Parent = value; }
        }

        /// <summary>
        /// Compares Enabled and Id; a null Id on this element throws NullReferenceException.
        /// Subclasses call this method and then compare their own fields.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is FormElement))
                return false;
            var val = (FormElement)obj;
            return Enabled.Equals(val.Enabled) && Id.Equals(val.Id);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public abstract string TypeName { get; }

        /// <summary>
        /// An auto-property defaulting to 0. The bar, button, combo box and check box write it as
        /// ORDER, but command bar buttons do not.
        /// </summary>
        public virtual int Order { get; set; }
    }
}
