using System;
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
		}

		/// <summary>
		/// Функция читает печатную форму из xml
		/// </summary>
		/// <param name="xmlReader">Объект для чтения</param>
		/// <returns>Печатная форма</returns>
		public static PrintForm ReadPrintFormXml(XmlReader xmlReader)
		{
			// Returns a new empty form with a fresh file name; nothing is read from the reader.
			PrintForm res = PrintForm.Create();
			
			return res;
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
