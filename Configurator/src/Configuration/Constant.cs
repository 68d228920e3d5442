/*
 * Describes one configuration constant: its type name, GUID, display view, comment and tooltip,
 * plus settings that matter only for some types. The attributes on each property tell the property
 * grid how to show, filter and check the value. Each setter then calls OnChanged. WriteXml saves
 * the constant as a CONSTANT element, and which type settings it writes depends on the Type
 * string. Clone makes a copy, and Create makes a new constant with a fresh GUID and type "String".
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;

using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.Validators;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.Configuration.Components;
using System.Collections.Generic;
using Configurator.UI.Utils;

namespace Configurator.Configuration
{
	/// <summary>
	/// Класс, отвечающий за константу
	/// </summary>
	public class Constant : ConfigurationNode,ICloneable, IPropertyHelpBase, IUniquelyIdentified
	{
		/// <summary>
		/// Тип константы
		/// </summary>
		string m_Type;
		/// <summary>
		/// Уникальный идентификатор объекта конфигурации
		/// </summary>
		private string m_GUID;
		/// <summary>
		/// Длина
		/// </summary>
		int m_Length = 16;
		/// <summary>
		/// Точность (для типа "Число")
		/// </summary>
		int m_Precision;
		/// <summary>
		/// Полный год (для типа "ДатаВремя")
		/// </summary>
		bool m_fullYear = false;
		/// <summary>
		/// Показывать время (для типа "ДатаВремя")
		/// </summary>
		bool m_showTime = false;
		/// <summary>
		/// Разрешить отрицательные (для типа "Число")
		/// </summary>
		bool m_allowNegative = true;
		/// <summary>
		/// Представление
		/// </summary>
		private View m_View = new View();
		/// <summary>
		/// Комментарий
		/// </summary>
		private string m_Comment = "";

		/// <summary>
		/// Конструктор
		/// </summary>
		public Constant()
		{
            m_ImgIndex = 7;
		}

		/// <summary>
		/// Комментарий
		/// </summary>
		[Property(DisplayName = "Prop_Comment",
			Category = "Prop_Identification",
			Description = "Prop_CommentDescription",
			Editor = typeof(MultilineStringEditor),
			HelpTopicPath = "Comment")]
		public string Comment
		{
			get { return m_Comment; }
			// The Comment setter passes false to OnChanged, while the setters for Type, GUID,
			// View, Length and the other type settings pass true.
			set { m_Comment = value; OnChanged(false); }
		}

		/// <summary>
		/// Тип константы
		/// </summary>
		[Property(DisplayName = "Prop_Type",
			Required = true,
			Category = "Prop_Properties",
			Description = "Prop_RegisterObjectTypeDescription",
			TypeConverter = typeof(TypeNameConverter),
			Editor = typeof(UI.Components.PropertyGridEx.CustomTypeEditors.ConstantTypeEditor),
			Order = 30,
			HelpTopicPath = "Type")]
		public string Type
		{
			get { return m_Type; }
			// WriteXml has separate branches for the Type values "String", "Number" and
			// "DateTime". Any other value writes no LP or ALLOWNEGATIVE attribute.
			set { m_Type = value; OnChanged(true); }
		}

		/// <summary>
		/// Уникальный идентификатор объекта конфигурации
		/// </summary>
		[Property(DisplayName = "Prop_Guid",
			Category = "Prop_Identification",
			Description = "Prop_RegisterObjectGuidDescription",
			ValueValidator = typeof(GuidValueValidator),
			Order = 10,
			HelpTopicPath = "Guid")]
		public string GUID
		{
			get { return m_GUID; }
			set { m_GUID = value; OnChanged(true); }
		}

		/// <summary>
		/// Представление
		/// </summary>
		[Property(DisplayName = "Prop_View",
			Category = "Prop_Identification",
			Description = "Prop_RegisterObjectViewDescription",
			TypeConverter = typeof(ViewTypeConverter),
			Editor = typeof(DictionaryValueEditor),
			Order = 20, HelpTopicPath = "View")]
		public View View
		{
			get { return m_View; }
			set { m_View = value; OnChanged(true); }
		}

		/// <summary>
		/// Длина
		/// </summary>
		[Property(DisplayName = "Prop_Length",
			Category = "Prop_Properties",
			TypeConverter = typeof(NumberTypeConverter),
			InputFilter = @"^\d*$",
			Description = "Prop_LengthStringDescription",
			InputFilterMessage = "FMsg_InvalidNumber",
			FilterValues = new object[] { "String" },
			FilterProperty = "Type",
			ValueValidator = typeof(NumberValueValidator),
			ValueValidatorParams = new object[] { 1, 255 },
			HelpTopicPath = "Type")]
		public int Length
		{
			// Length starts at 16 from its field. The input filter ^\d*$ accepts only digits or an
			// empty entry, so a minus sign cannot be typed in.
			get { return m_Length; }
			set { m_Length = value; OnChanged(true); }
		}
		
		/// <summary>
		/// Точность
		/// </summary>
		[Property(DisplayName = "Prop_Precision",
			Category = "Prop_Properties",
			TypeConverter = typeof(NumberTypeConverter),
			InputFilter = @"^\d*$",
			Description = "Prop_PrecisionDescription",
			InputFilterMessage = "FMsg_InvalidNumber",
			FilterProperty = "Type", 
			FilterValues = new object[] { "Number" }, HelpTopicPath = "Type")]
		public int Precision
		{
			get { return m_Precision; }
			set { m_Precision = value; OnChanged(true); }
		}

		/// <summary>
		/// WriteXml writes AllowNegative only when Type is "Number", as ALLOWNEGATIVE 1 or 0. Its
		/// field defaults to true.
		/// </summary>
		[Property(DisplayName = "Prop_Sign",
			Category = "Prop_Properties",
			Description = "Prop_AllowNegativeDescription",
			FilterProperty = "Type",
			TypeConverter = typeof(BooleanTypeConverter),
			FilterValues = new object[] { "Number" }, HelpTopicPath = "Type")]
		public bool AllowNegative
		{
			get { return m_allowNegative; }
			set { m_allowNegative = value; OnChanged(true); }
		}

		/// <summary>
		/// Всплывающий текст
		/// </summary>
		[Property(DisplayName = "Prop_Tip",
			Category = "Prop_FormControls")]
		public string TipText { get; set; }

		[Property(Category = "Prop_Properties",
		DisplayName = "Prop_FormatYear",
		Description = "Prop_FormatYearDescription",
		TypeConverter = typeof(FormatYearConverter),
		 FilterProperty = "Type", FilterValues = new object[] {"DateTime"}, HelpTopicPath = "Type")]
		public bool FullYear
		{
			get { return m_fullYear; }
			set { m_fullYear = value; OnChanged(true); }
		}

		[Property(Category = "Prop_Properties",
		DisplayName = "Prop_ShowTime",
		Description = "Prop_ShowTimeDescription",
		TypeConverter = typeof(BooleanTypeConverter),
		 FilterProperty = "Type", FilterValues = new object[] {"DateTime"}, HelpTopicPath = "Type")]
		public bool ShowTime
		{
			get { return m_showTime; }
			set { m_showTime = value; OnChanged(true); }
		}

		/// <summary>
		/// LPForDatetime packs the two date flags into one number for the DateTime LP attribute,
		/// with FullYear counting 2 and ShowTime counting 1.
		/// </summary>
		public int LPForDatetime
		{
			get
			{
				// For example, FullYear true with ShowTime false gives 2, both true give 3, and
				// both false give 0.
				int result = 0;
				if (FullYear) result = 2;
				if (ShowTime) result++;
				return result;
			}
			// Only 0 to 3 round-trip. For 3, ShowTime is set because 3 % 2 == 1, and FullYear is
			// set because 3 / 2 == 1. For 4, both are cleared because 4 % 2 is 0 and 4 / 2 is 2.
			// Both assignments go through the property setters, so OnChanged is raised twice.
			set
			{
				ShowTime = ((value % 2) == 1);
				FullYear = ((value / 2) == 1);
			}
		}

		/// <summary>
		/// Преобразует объект к строке
		/// </summary>
		/// <returns>Текстовое представление объекта</returns>
		public override string ToString()
		{
			// Appends the localized label for "Prop_Type" and the quoted type name to the base
			// text, for example the base text followed by , label "Number".
			return base.ToString() + String.Format(", {0} \"{1}\"", Program.Language["Prop_Type"], Type);
		}

		/// <summary>
		/// Возвращает элемент дерева TreeNode
		/// </summary>
		/// <returns>Элемент дерева</returns>
		public override TreeNode GetTreeNode()
		{
			return base.GetTreeNode();
		}
		/// <summary>
		/// !Записывает объект в xml-файл!
		/// </summary>
		/// <param name="xmlWriter">Объект для записи</param>
		public override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("CONSTANT");

			xmlWriter.WriteAttributeString("ID", Id);
			xmlWriter.WriteAttributeString("TYPE", Type);
			xmlWriter.WriteAttributeString("GUID", GUID);
			// LP holds a different value for each type: Length for "String", Precision for
			// "Number", and the packed date flags for "DateTime". Anything reading LP must check
			// TYPE first.
			if (m_Type == "String")
				xmlWriter.WriteAttributeString("LP", Length.ToString());
			else
				if (m_Type == "Number")
				{
					xmlWriter.WriteAttributeString("LP", Precision.ToString());
					xmlWriter.WriteAttributeString("ALLOWNEGATIVE", Convert.ToInt32(AllowNegative).ToString());
				}
				else
					if (m_Type == "DateTime")
					{
						xmlWriter.WriteAttributeString("LP", LPForDatetime.ToString());
					}
			// If the view's Type is neither Text nor Dictionary, neither TEXT nor DICT is written.
			if (m_View.Type == ViewType.Text)
				xmlWriter.WriteAttributeString("TEXT", View.Value);
			else if (m_View.Type == ViewType.Dictionary)
				xmlWriter.WriteAttributeString("DICT", View.Value);
			xmlWriter.WriteAttributeString("COMMENT", Comment);
			xmlWriter.WriteAttributeString("TIPTEXT", TipText);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Copies Id, Type, GUID, Length, Precision, the sign, the date flags, TipText, View and
		/// Comment. The string Clone calls throw if Id, Type or
		/// GUID is null.
		/// </summary>
		public object Clone()
		{
			// The copy starts with image index 7 from the constructor. Most fields are assigned
			// directly and skip OnChanged, but View goes through its setter, which calls OnChanged
			// on the copy.
			Constant theClone = new Constant();
			theClone.m_Id = (String)(m_Id.Clone());
			theClone.m_Type = (String)(m_Type.Clone());
			theClone.m_GUID = (String)(m_GUID.Clone());
			theClone.m_Length = m_Length;
			theClone.m_Precision = m_Precision;
			// The view is cloned rather than shared, so editing the copy's view leaves this
			// constant's view unchanged.
			theClone.View = (View)(m_View.Clone());
			theClone.m_Comment = m_Comment;
			theClone.m_allowNegative = m_allowNegative;
			theClone.m_fullYear = m_fullYear;
			theClone.m_showTime = m_showTime;
			theClone.TipText = TipText;
			return theClone;
		}

		public static Constant Create()
		{
			Constant res = new Constant();
			// A new constant gets a new GUID and the type "String", so the default Length of 16
			// applies until it is changed.
			res.GUID = Guid.NewGuid().ToString();
			res.Type = "String";
			return res;

		}
		#region IPropertyHelpBase Members

		/// <summary>
		/// Root path that the property help topics of constants are resolved under.
		/// </summary>
		public string PropertyHelpBasePath { get { return "Configurator.ConfigurationTree.Constants"; } }
		#endregion

		
	}

}
