/*
 * Fills the About window's texts once, in the constructor, from the language table and the
 * attributes of the executing assembly; the OK button only closes the window.
 */
using System.Reflection;
using System.Windows;

namespace Configurator.UI.Forms
{
	/// <summary>
	/// Help > About: the program's name, version and copyright, as its assembly states them.
	/// </summary>
	public partial class AboutWindow : Window
	{
		public AboutWindow()
		{
			InitializeComponent();
			Title = Program.Language["MainMenuAbout"];
			Assembly assembly = Assembly.GetExecutingAssembly();
			var product = (AssemblyProductAttribute)System.Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute));
			var copyright = (AssemblyCopyrightAttribute)System.Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute));
			txtProduct.Text = product != null ? product.Product : assembly.GetName().Name;
			txtVersion.Text = string.Format(Program.Language["AboutVersion"], Program.GetVersionString(4));
			txtCopyright.Text = copyright != null ? copyright.Copyright : string.Empty;
			btnOK.Content = Program.Language["ButtonOK"];
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}
	}
}
