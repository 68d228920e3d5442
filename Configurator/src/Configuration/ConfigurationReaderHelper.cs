/*
 * Provides extension methods that read attributes of the element an XmlReader is positioned on and
 * turn them into typed configuration values. Missing attributes fall back to defaults: enabled, no
 * border, left alignment, empty text, and 0 for integers.
 */
using System.Xml;

namespace Configurator.Configuration
{
	public static class ConfigurationReaderHelper
	{
		public static bool GetEnabled(this XmlReader xmlReader)
		{
			// Only the exact value "1" disables the element, so a missing or different DISABLED
			// value counts as enabled.
			return xmlReader.GetAttribute("DISABLED") != "1";
		}
		
		public static string GetId(this XmlReader xmlReader)
		{
			return xmlReader.GetAttribute("ID");
		}
		
		public static int GetX(this XmlReader xmlReader)
		{
			// Convert.ToInt32(null) returns 0, so a missing attribute gives 0. A non-numeric value
			// throws FormatException.
			return System.Convert.ToInt32(xmlReader.GetAttribute("L"));
		}
		
		public static int GetY(this XmlReader xmlReader)
		{
			return System.Convert.ToInt32(xmlReader.GetAttribute("T"));
		}
		
		public static int GetWidth(this XmlReader xmlReader)
		{
			return System.Convert.ToInt32(xmlReader.GetAttribute("W"));
		}
		
		public static int GetHeight(this XmlReader xmlReader)
		{
			return System.Convert.ToInt32(xmlReader.GetAttribute("H"));
		}
		
		public static View GetView(this XmlReader xmlReader)
		{
			return GetView(xmlReader, "DICT", "TEXT");
		}
		
		public static View GetTableHeaderView(this XmlReader xmlReader)
		{
			return GetView(xmlReader, "HEADERTEXTDICT", "HEADERTEXT");
		}
		
		/// <summary>
		/// The dictionary attribute takes precedence. With DICT="k" and TEXT="t", the result is a
		/// Dictionary view with value "k". With neither attribute, the result is a Text view with
		/// "".
		/// </summary>
		private static View GetView(this XmlReader xmlReader, string dictStr, string textStr)
		{
			View view = new View();
			string str = xmlReader.GetAttribute(dictStr);
			if (str != null) {
				view.Type = ViewType.Dictionary;
			} else {
				str = xmlReader.GetAttribute(textStr);
				if (str == null)
					str = "";
				view.Type = ViewType.Text;
			}
			view.Value = str;
			return view;
		}
		
		public static int GetOrder(this XmlReader xmlReader)
		{
			return System.Convert.ToInt32(xmlReader.GetAttribute("ORDER"));
		}

		/// <summary>
		/// The flags are tested in the order Left, Center, Right, and the first one equal to "1"
		/// wins. If none is set, the result is Left.
		/// </summary>
		public static TextAlign GetTextAlign(this XmlReader xmlReader)
		{
			if (xmlReader.GetAttribute("LEFT") == "1")
				return TextAlign.Left;
			if (xmlReader.GetAttribute("CENTER") == "1")
				return TextAlign.Center;
			if (xmlReader.GetAttribute("RIGHT") == "1")
				return TextAlign.Right;
			return TextAlign.Left;
		}
		
		public static bool GetBorder(this XmlReader xmlReader)
		{
			return xmlReader.GetAttribute("BORDER") == "1";
		}
		
		/// <summary>
		/// Returns null when the element has no DATASOURCE attribute.
		/// </summary>
		public static string GetDataSource(this XmlReader xmlReader)
		{
			return xmlReader.GetAttribute("DATASOURCE");
		}
	}
}
