/*
 * Settings tab whose header is a vertical StackPanel with an icon above a title. Icon and Title
 * are dependency properties whose change callbacks push each new value into the private Image and
 * TextBlock, so bindings and setters update the header directly. Icon defaults to null and Title
 * to an empty string.
 */
namespace Configurator.UI.Utils
{
	#region Using directives

	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;

	#endregion

	public class SettingsTabItem : TabItem
	{
		#region Static and constant fields

		public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof (ImageSource), typeof (SettingsTabItem),
		                                                                                     new UIPropertyMetadata(null,
		                                                                                                            (d, e) => ((SettingsTabItem) d)._imgIcon.Source = (ImageSource) e.NewValue));
		public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof (string), typeof (SettingsTabItem),
		                                                                                      new UIPropertyMetadata("", (d, e) => ((SettingsTabItem) d)._txtTitle.Text = (string) e.NewValue));

		#endregion

		#region Fields

		/// <summary>
		/// Stretch.None shows the icon at its natural size.
		/// </summary>
		private readonly Image _imgIcon = new Image {Stretch = Stretch.None};
		private readonly TextBlock _txtTitle = new TextBlock();

		#endregion

		#region Constructors

		public SettingsTabItem()
		{
			var pnlHeader = new StackPanel();
			pnlHeader.Children.Add(_imgIcon);
			pnlHeader.Children.Add(_txtTitle);
			Header = pnlHeader;
		}

		#endregion

		#region Properties

		public ImageSource Icon
		{
			get { return (ImageSource) GetValue(IconProperty); }
			set { SetValue(IconProperty, value); }
		}

		public string Title
		{
			get { return (string) GetValue(TitleProperty); }
			set { SetValue(TitleProperty, value); }
		}

		#endregion
	}
}
