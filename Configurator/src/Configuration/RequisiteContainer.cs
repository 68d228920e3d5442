using System.Xml.Serialization;

namespace Configurator.Configuration
{
	/// <summary>
	/// Класс, отвечающий за нумератор реквизитов
	/// </summary>
	public class RequisiteContainer : ConfigurationNode
	{

		/// <summary>
		/// The next requisite number starts at 1.
		/// </summary>
		private int m_RequisiteNum = 1;
		[XmlAttribute]
		public int RequisiteNum
		{
			get { return m_RequisiteNum; }
			set { m_RequisiteNum = value; OnChanged(false); }
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		public RequisiteContainer(string Name) : base(Name) { }
		/// <summary>
		/// Конструктор
		/// </summary>
		public RequisiteContainer() { }
	}
}
