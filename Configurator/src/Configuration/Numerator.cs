/*
 * Describes a numerator: its length, whether it is unique or random, its period and area, a
 * comment and a GUID. Every setter except Comment calls OnChanged(true). WriteXml writes all of
 * these as attributes of a single NUMERATOR element with no child elements. GetTreeNode picks the
 * tree icon from the period. Create is the factory that gives a new numerator a GUID.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;

using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.Validators;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Utils;

namespace Configurator.Configuration
{
	/// <summary>
	/// Класс описывающий нумератор
	/// </summary>
	public class Numerator : ConfigurationNode, IPropertyHelpBase, IUniquelyIdentified
	{
		/// <summary>
		/// Флаг, показывающий, является ли нумератор уникальным
		/// </summary>
		bool m_unique = false;

		/// <summary>
		/// Переменная хранящая периодичность нумератора
		/// </summary>
		Periods m_Period = Periods.NONE;

		/// <summary>
		/// Переменная хранящая область нумератора
		/// </summary>
		Areas m_area = Areas.NONE;

		/// <summary>
		/// Флаг, показывающий, является ли нумератор случайным
		/// </summary>
		bool m_random = false;

		/// <summary>
		/// Длина нумератора
		/// </summary>
		private int m_Length = 50;

		/// <summary>
		/// Комментарий
		/// </summary>
		private string m_Comment = "";

		/// <summary>
		/// _guid stays null after the constructor. Only Create or the GUID setter fills it.
		/// </summary>
		private string _guid;
		
		/// <summary>
		/// Конструктор класса
		/// </summary>
		public Numerator()
		{
            m_ImgIndex = 30;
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
			set { m_Comment = value; OnChanged(false); }
		}

		/// <summary>
		/// Длина нумератора
		/// </summary>
		[Property(DisplayName = "Prop_Length",
			Description = "Prop_NumeratorLengthDescription",
			Category = "Prop_Properties",
			ValueValidator = typeof(NumberValueValidator), ValueValidatorParams = new object[] { 0, 50 },
			HelpTopicPath = "Length")]
		public int Length
		{
			get { return m_Length; }
			// Length starts at 50. Its validator is given the parameters 0 and 50.
			set { m_Length = value; OnChanged(true); }
		}

		/// <summary>
		/// Флаг, показывающий, является ли нумератор уникальным
		/// </summary>
		[Property(DisplayName = "Prop_Unique",
			Description = "Prop_UniqueDescription",
			Category = "Prop_Properties",
			TypeConverter = typeof(BooleanTypeConverter),
			HelpTopicPath = "Unique")]
		public bool Unique
		{
			get { return m_unique; }
			set { m_unique = value; OnChanged(true); }
		}

		/// <summary>
		/// Периодичность нумератора
		/// </summary>
		[Property(DisplayName = "Prop_Period",  
			Description = "Prop_PeriodDescription",
			Category = "Prop_Properties",
			TypeConverter = typeof(EnumTypeConverter),
			HelpTopicPath = "Period")]
		public Periods Period
		{
			get { return m_Period; }
			set { m_Period = value; OnChanged(true); }
		}

		/// <summary>
		/// Область
		/// </summary>
		[Property(DisplayName = "Prop_NumberArea",
			Description = "Prop_AreaDescription",
			Category = "Prop_Properties",
			TypeConverter = typeof(EnumTypeConverter),
			HelpTopicPath = "NumberArea")]
		public Areas Area
		{
			get { return m_area; }
			set { m_area = value; OnChanged(true); }
		}

		/// <summary>
		/// Случайный
		/// </summary>
		[Property(DisplayName = "Prop_Random",
			Description = "Prop_RandomDescription",
			Category = "Prop_Properties",
			TypeConverter = typeof(BooleanTypeConverter),
			HelpTopicPath = "Random")]
		public bool Random
		{
			get { return m_random; }
			set { m_random = value; OnChanged(true); }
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
			get { return _guid; }
			set { _guid = value; OnChanged(true); }
		}

		/// <summary>
		/// функция возвращающая узел дерева
		/// </summary>
		/// <returns>Узел дерева</returns>
		public override TreeNode GetTreeNode()
		{
			TreeNode node = base.GetTreeNode();
			// A numerator whose Period is NONE shows image 31 in both the normal and the selected
			// state. Any other period keeps the image that the base class set.
			if (m_Period == Periods.NONE)
			{
				node.SelectedImageIndex = 31;
				node.ImageIndex = 31;
			}
			return node;
		}

		/// <summary>
		/// функция записывает в xml файл
		/// </summary>
		/// <param name="xmlWriter">Объект для записи</param>
		public override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("NUMERATOR");
			xmlWriter.WriteAttributeString("ID", Id);
			xmlWriter.WriteAttributeString("GUID", GUID);
			xmlWriter.WriteAttributeString("LENGTH", Length.ToString());
			// Boolean flags are written as 1 or 0 through Convert.ToInt32. Period and Area are
			// written by enum member name, for example NONE.
			xmlWriter.WriteAttributeString("UNIQUE", Convert.ToInt32(Unique).ToString());
			xmlWriter.WriteAttributeString("PERIOD", Period.ToString());
			xmlWriter.WriteAttributeString("AREA", Area.ToString());
			xmlWriter.WriteAttributeString("RAND", Convert.ToInt32(Random).ToString());
			xmlWriter.WriteAttributeString("COMMENT", Comment);
			xmlWriter.WriteEndElement();
		}

		public static Numerator Create()
		{
			Numerator num = new Numerator();
			// New numerators get a fresh GUID. The other settings keep their field defaults:
			// length 50, not unique, not random, period and area NONE.
			num.GUID = Guid.NewGuid().ToString();
			return num;
		}
		#region IPropertyHelpBase Members

		public string PropertyHelpBasePath { get { return "Configurator.ConfigurationTree.Numerators"; } }
		#endregion
	}
}
