/*
 * Shows one screen size as the form area left after the selected platform's panels take their
 * share of the height, for binding in a list. The platform comes from the owning
 * FormSizeViewCollection. Any property change there is raised again as changes of FormSizeText and
 * IsAvailable, the two values shown that depend on it.
 */
using System.ComponentModel;
using System.Linq;
using Configurator.Configuration;
using Configurator.Properties;

namespace Configurator.UI.Utils.FormSizes
{
	public class FormSizeView : INotifyPropertyChanged
	{
		private readonly FormSize _screenSize;
		private readonly FormSizeViewCollection _collection;

		public FormSizeView(FormSize size, FormSizeViewCollection collection)
		{
			_screenSize = size;
			_collection = collection;
			_collection.PropertyChanged += _collection_PropertyChanged;
		}

		void _collection_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnProperyChanged("FormSizeText");
			OnProperyChanged("IsAvailable");
		}

		private double Width
		{
			get { return _screenSize.Width; }
		}

		/// <summary>
		/// Example: a 480x800 screen with a 76-high platform panel gives a form height of 724; the
		/// width is unchanged.
		/// </summary>
		private double Height
		{
			get { return _screenSize.Height - _collection.Platform.PanelsHeight; }
		}

		public FormSize ScreenSize
		{
			get { return _screenSize; }
		}

		internal FormSizeViewCollection Collection
		{
			get { return _collection; }
		}

		private string SizeAsText(double width, double height)
		{
			return string.Format("({0}x{1})", width, height);
		}

		public string ScreenSizeText
		{
			get { return SizeAsText(_screenSize.Width, _screenSize.Height); }
		}

		public string FormSizeText
		{
			get { return SizeAsText(Width, Height); }
		}

		public double FormSizeWidth
		{
			get { return Width; }
		}

		public double FormSizeHeight
		{
			get { return Height; }
		}

		public FormSize ToSize()
		{
			// The new size's Id joins the screen Id with the localized platform name, and the int
			// casts cut off any fractional width or height.
			return new FormSize(_screenSize.Id + ", " + _collection.Platform.Name, (int)Width, (int)Height, true);
		}

		public bool IsAvailable
		{
			get
			{
				// Unavailable when no configuration document is open, when the panels take the
				// whole height, or when the document already holds a size with exactly this width
				// and height.
				if(ConfigurationDocument.Current == null)
					return false;
				if(Height < 1)
					return false;
				return ! ConfigurationDocument.Current.GetSizes().Any(size => size.Width == Width && size.Height == Height);
			}
		}

		private void OnProperyChanged(string propertyName)
		{
			if(PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
