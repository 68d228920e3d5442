/*
 * Lets the user pick form sizes from a sortable list built from the sizes passed in. The
 * constructor wraps the sizes in a FormSizeViewCollection, exposed through ViewCollection, before
 * InitializeComponent runs. Each column header handler calls SetAndSort, which updates the shared
 * sort field, order and arrow image, then shows that image on one header arrow and hides the
 * others. After OK sets DialogResult, the caller reads CheckedSizes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Configurator.Configuration;
using Configurator.UI.Utils.FormSizes;

namespace Configurator.UI.Forms
{
	/// <summary>
	/// Interaction logic for CheckFormSizesWindow.xaml
	/// </summary>
	public partial class CheckFormSizesWindow
	{
		private readonly FormSizeViewCollection _viewCollection;

		/// <summary>
		/// Starts at Desc, so the first header click always takes the else branch in SetAndSort and
		/// sorts ascending.
		/// </summary>
		private FormSizeViewCollection.SortOrder _sortOrder = FormSizeViewCollection.SortOrder.Desc;
		private FormSizeViewCollection.SortField _sortField;
		private BitmapImage          _imgSource;


		public CheckFormSizesWindow(IEnumerable<FormSize> availableFormSizes)
		{
			_viewCollection = new FormSizeViewCollection(availableFormSizes);

			InitializeComponent();
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
			Close();
		}

		public FormSizeViewCollection ViewCollection
		{
			get { return _viewCollection; }
		}

		public IEnumerable<FormSize> CheckedSizes
		{
			// Snapshot of the list's current selection: views whose IsAvailable is false are
			// dropped and the rest are turned back into sizes with ToSize; ToArray fixes the
			// result at the moment of the call.
			get { return lstSizes.SelectedItems.Cast<FormSizeView>().Where(view => view.IsAvailable).Select(view => view.ToSize()).ToArray(); }
		}

		private void GridViewColumnHeader_Click(object sender, RoutedEventArgs e)
		{
			SetAndSort(FormSizeViewCollection.SortField.Id);
			// _imgSource is set inside SetAndSort, so it has to be read after that call.
			ImgNameArr.Source = _imgSource;
			ImgNameArr.Visibility = Visibility.Visible;
			ImgFormSizeArr.Visibility = Visibility.Hidden;
			ImgScreenSizeArr.Visibility = Visibility.Hidden;
		}

		private void SetAndSort(FormSizeViewCollection.SortField sortField)
		{
			// Only a repeat click on the field already sorted ascending switches to descending;
			// any other click, including one on a new field, sorts ascending. For example,
			// clicking Id, Id, then ScreenSize gives Asc, Desc, Asc.
			if (_sortField == sortField && _sortOrder == FormSizeViewCollection.SortOrder.Asc)
			{
				_sortOrder = FormSizeViewCollection.SortOrder.Desc;
				_imgSource = new BitmapImage(new System.Uri("pack://application:,,,/imagesforwpf/bullet_arrow_down.png"));
			}
			else
			{
				_sortOrder = FormSizeViewCollection.SortOrder.Asc;
				_imgSource = new BitmapImage(new System.Uri("pack://application:,,,/imagesforwpf/bullet_arrow_up.png"));
			}
			_sortField = sortField;
			_viewCollection.Sort(_sortField, _sortOrder);
		}

		private void GridViewColumnHeader_Click_1(object sender, RoutedEventArgs e)
		{
			SetAndSort(FormSizeViewCollection.SortField.FormSize);
			ImgNameArr.Visibility = Visibility.Hidden;
			ImgFormSizeArr.Visibility = Visibility.Hidden;
			ImgScreenSizeArr.Source = _imgSource;
			ImgScreenSizeArr.Visibility = Visibility.Visible;
		}

		private void GridViewColumnHeader_Click_2(object sender, RoutedEventArgs e)
		{
			SetAndSort(FormSizeViewCollection.SortField.ScreenSize);
			ImgNameArr.Visibility = Visibility.Hidden;
			ImgFormSizeArr.Source = _imgSource;
			ImgFormSizeArr.Visibility = Visibility.Visible;
			ImgScreenSizeArr.Visibility = Visibility.Hidden;
		}
	}
}
