using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Configurator.Configuration
{
	/// <summary>
	/// Класс, описывающий печатную форму
	/// </summary>
	public class PrintForm : ConfigurationNode
	{
		/// <summary>
		/// мак
		/// </summary>
		public Configurator.Configuration.Components.PrintFormEditor.Maket Mak = new Configurator.Configuration.Components.PrintFormEditor.Maket();
		/// <summary>
		/// Файл
		/// </summary>
		protected string m_File;
		/// <summary>
		/// Путь к файлу
		/// </summary>
		[XmlAttribute]
		public virtual string File
		{
			get 
			{
				return m_File; 
			}
		    set
			{
				m_File = value; 
				OnChanged(false); 
			}
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		public PrintForm()
		{
			
            m_ImgIndex = 28;
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="Name">Имя</param>
		public PrintForm(string Name) :base(Name)
		{
			
            m_ImgIndex = 28;
		}
			
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="Name">Имя</param>
		/// <param name="file">имя файла</param>
		public PrintForm(string Name, string @file)
		{

		    m_ImgIndex = 28;
		    m_Id = Name;
		    m_File = @file;
			// Replaces the Maket already made by the field initializer with another new one.
			Mak = new Configurator.Configuration.Components.PrintFormEditor.Maket();
		}

		/// <summary>
		/// функция записывает в xml файл
		/// </summary>
		/// <param name="xmlWriter">Объект для записи</param>
		public override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("PRINTFORM");
			xmlWriter.WriteAttributeString("ID", Id);
			xmlWriter.WriteAttributeString("FILE", File);
			var noNamespaces = new XmlSerializerNamespaces();
			noNamespaces.Add("", "");
			MaketSerializer.Serialize(xmlWriter, Mak, noNamespaces);
			xmlWriter.WriteEndElement();
		}

		private static readonly XmlSerializer MaketSerializer = new XmlSerializer(typeof(Configurator.Configuration.Components.PrintFormEditor.Maket));

		/// <summary>
		/// Функция читает печатную форму из xml
		/// </summary>
		/// <param name="xmlReader">Объект для чтения</param>
		/// <returns>Печатная форма</returns>
		public static PrintForm ReadPrintFormXml(XmlReader xmlReader)
		{
			// A form written without FILE keeps the fresh file name. The reader is left on the
			// PRINTFORM end tag, or on the element itself when it is empty.
			PrintForm res = PrintForm.Create();
			res.Id = xmlReader.GetAttribute("ID");
			string file = xmlReader.GetAttribute("FILE");
			if (!string.IsNullOrEmpty(file))
				res.File = file;
			xmlReader.MoveToElement();
			if (xmlReader.IsEmptyElement)
				return res;
			xmlReader.Read();
			while (!xmlReader.EOF && !(xmlReader.NodeType == XmlNodeType.EndElement && xmlReader.Name == "PRINTFORM"))
			{
				if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "Maket")
					res.Mak = (Configurator.Configuration.Components.PrintFormEditor.Maket)MaketSerializer.Deserialize(xmlReader);
				else
					xmlReader.Skip();
			}
			return res;
		}

		protected override FileSystemInfo[] GetDependentFSElements()
		{
			var file = new FileInfo(Path.Combine(NodeUtilities.FindParent<ConfigurationDocument>(this, false).ModulesFolder, File));
			return file.Exists ? new[] { file } : null;
		}

		/// <summary>
		/// функция создает новую печатную форму
		/// </summary>
		/// <returns>Печатная форма</returns>
		public static PrintForm Create()
		{
			PrintForm res = new PrintForm();
			// The file name is a new GUID plus the module extension, so no two forms share a file.
			res.File = Guid.NewGuid().ToString() + Utils.Settings.ModuleExtension;
			return res;
		}
	}
}
