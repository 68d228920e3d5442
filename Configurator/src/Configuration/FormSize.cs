/*
 * Represents one screen size in the configuration tree: a named width and height, a flag
 * separating user-defined sizes from built-in ones, and its XML record. Form designs refer to a
 * size by its Id through their Size property. Renaming and every change notification therefore
 * push the current Id onto each dependent design found under the enclosing configuration document.
 * Width and height are edited in the property grid, whose attributes allow only digits and limit
 * values to the ranges given by the minimum properties and maximum constants; the constructors do
 * not check these ranges.
 */
using System.Linq;
using Configurator.UI.Components.PropertyGridEx;
using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;


namespace Configurator.Configuration
{
  /// <summary>
  /// Класс описывает экранный размер
  /// </summary>
  public class FormSize : ConfigurationNode, Configurator.UI.Utils.IPropertyHelpBase, IUniqName
  {
    /// <summary>
    /// Upper bounds passed to the property-grid validators of Height and Width.
    /// </summary>
    private const int MAX_HEIGHT = 3000;
    private const int MAX_WIDTH = 3000;

    private int m_Width = 240;
    private int m_Height = 320;
    private bool m_IsUserFormSize = true;

    /// <summary>
    /// These match the lower bounds in the validator parameters of Height (60) and Width (10).
    /// </summary>
    public static int MininumHeight { get { return 60; } }
    public static int MinimumWidth { get { return 10; } }

    /// <summary>
    /// Конструктор по умолчанию. Инициализирует класс размером экрана по умолчанию
    /// </summary>
    public FormSize()
    {
      m_ImgIndex = 16;
    }

    /// <summary>
    /// Only user-defined sizes can be removed; built-in ones, created with IsUserFormSize false,
    /// stay.
    /// </summary>
    public override bool CanDelete
    {
      get { return IsUserFormSize; }
    }
  
    

    /// <summary>
    /// Конструктор класа
    /// </summary>
    /// <param name="Name">Имя экранного размера</param>
    public FormSize(string Name)
      : base(Name)
    {
      m_ImgIndex = 16;
    }

    /// <summary>
    /// Конструктор класса
    /// </summary>
    /// <param name="Name">Имя экранного размера</param>
    /// <param name="Width">Ширина экрана</param>
    /// <param name="Height">Высота экрана</param>
    /// <param name="IsUserFormSize">Флаг пользовательского размера экрана</param>
    public FormSize(string Name, int Width, int Height, bool IsUserFormSize)
      : base(Name)
    {
      // Values are stored as given, without the 10..3000 and 60..3000 checks the property grid
      // applies.
      m_Width = Width;
      m_Height = Height;
      m_IsUserFormSize = IsUserFormSize;
      m_ImgIndex = 16;
    }

    [Property(DisplayName = "Prop_FormSize", Category = "Prop_Properties", Description = "Prop_FormSizeListDescription", Required = true, Order = 10, HelpTopicPath = "ScreenSize")]
    public override string Id
    {
      get
      {
        return base.Id;
      }
      set
      {
        // Must run before base.Id changes: dependent designs are matched by comparing their Size
        // to the current Id, so after the rename none would match and they would keep pointing at
        // the old name.
        ApplyChangesToDependentDesigns(value);
        base.Id = value;
        OnChanged();
      }

    }

    /// <summary>
    /// Ширина экрана
    /// </summary>
    [Property(DisplayName = "Prop_Width", Description = "Prop_FormSizeWidthDescription", Category = "Prop_Properties", TypeConverter = typeof(UI.Components.PropertyGridEx.CustomTypeConvertors.NumberTypeConverter), Required = true, EmptyValue = 0, Order = 20, InputFilter = @"^\d*$", InputFilterMessage = "FMsg_InvalidNumber", ValueValidator = typeof(UI.Components.PropertyGridEx.Validators.NumberValueValidator), ValueValidatorParams = new object[] { 10, MAX_WIDTH }, HelpTopicPath = "Width")]
    public int Width
    {
      get { return m_Width; }
      set
      {
        // Range checking is left to the property-grid validator; code that sets this directly can
        // store any value.
        m_Width = value;
        OnChanged();
        SetTreeNodeText();
      }
    }

    /// <summary>
    /// Высота экрана
    /// </summary>
    [Property(DisplayName = "Prop_Height", Description = "Prop_FormSizeHeightDescription", Category = "Prop_Properties", TypeConverter = typeof(UI.Components.PropertyGridEx.CustomTypeConvertors.NumberTypeConverter), Required = true, EmptyValue = 0, InputFilter = @"^\d*$", InputFilterMessage = "FMsg_InvalidNumber", Order = 30, ValueValidator = typeof(UI.Components.PropertyGridEx.Validators.NumberValueValidator), ValueValidatorParams = new object[] { 60, MAX_HEIGHT }, HelpTopicPath = "Height")]
    public int Height
    {
      get { return m_Height; }
      set
      {
        m_Height = value;
        OnChanged();
        SetTreeNodeText();
      }
    }

    /// <summary>
    /// The IsUserFormSize property allows the user to modify if this is a user defined Form Size.
    /// </summary>
    public bool IsUserFormSize
    {
      get { return m_IsUserFormSize; }
      set { m_IsUserFormSize = value; OnChanged(); }
    }

    /// <summary>
    /// Переопределяем, только для того, чтобы строчка в DB_CONFIG была не такая страшная. Это нужно только для реализации фичи "Переместить экрана из размера А в размер Б"
    /// </summary>
    public override string ToString()
    {
      // For Id "QVGA", width 240 and height 320 this gives QVGA, then the localized width label
      // and "240", then the localized height label and "320".
      return string.Format("{0}, {1} \"{2}\", {3} \"{4}\"", Id, Program.Language["Prop_Width"], m_Width.ToString(), Program.Language["Prop_Height"], m_Height.ToString());
    }

    public override string Text
    {
      get
      {
        // For example, "QVGA (240x320)", the label shown in the tree.
        return m_Id + " (" + m_Width.ToString() + "x" + m_Height.ToString() + ")";
      }
    }    

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    /// <summary>
    /// Запись в DataBase.xml
    /// </summary>
    public override void WriteXml(XmlWriter xmlWriter)
    {
      xmlWriter.WriteStartElement("FORMSIZE");
      xmlWriter.WriteAttributeString("ID", m_Id);
      xmlWriter.WriteAttributeString("W", m_Width.ToString());
      xmlWriter.WriteAttributeString("H", m_Height.ToString());
      // The flag is stored as 1 or 0.
      xmlWriter.WriteAttributeString("ISUSERFORMSIZE", Convert.ToInt32(m_IsUserFormSize).ToString());
      xmlWriter.WriteEndElement();
    }

    public string PropertyHelpBasePath
    {
      get { return "Configurator.ConfigurationTree.Forms.ScreenSize"; }
    }

    public ConfigurationForm[] GetSizeDependencies()
    {
      List<ConfigurationForm> dependentForms = new List<ConfigurationForm>();

      // Searches the forms of the document that owns this size; a form with several designs of
      // this size is added only once.
      foreach (ConfigurationForm form in NodeUtilities.FindChildren<ConfigurationForm>(NodeUtilities.FindParent<ConfigurationDocument>(this)))
      {
        foreach (FormDesign design in form.Nodes)
        {
          if (Id == design.Size && !dependentForms.Contains(form))
            dependentForms.Add(form);
        }
      }

      return dependentForms.ToArray();
    }

    public FormDesign[] GetSizeDependentDesigns()
    {
      List<FormDesign> dependentDesigns = new List<FormDesign>();

      // Same search as GetSizeDependencies, but collects the matching designs themselves.
      foreach (ConfigurationForm form in NodeUtilities.FindChildren<ConfigurationForm>(NodeUtilities.FindParent<ConfigurationDocument>(this)))
      {
        foreach (FormDesign design in form.Nodes)
        {
          if (Id == design.Size && !dependentDesigns.Contains(design))
            dependentDesigns.Add(design);
        }
      }

      return dependentDesigns.ToArray();
    }

    /// <summary>
    /// Any change first re-applies the current Id to dependent designs; the requested
    /// database-update flag is ignored and false is always passed on.
    /// </summary>
    protected override void OnChanged(bool requireDbUpdate = false)
    {
      ApplyChangesToDependentDesigns(Id);
      base.OnChanged(false);
    }

    private void ApplyChangesToDependentDesigns(string newId)
    {
      // Each design currently using this size takes newId; in the Id setter this is the new name,
      // so references follow the rename.
      foreach (FormDesign formDesign in GetSizeDependentDesigns())
      {
        formDesign.Size = newId;
      }
    }
  }
}
