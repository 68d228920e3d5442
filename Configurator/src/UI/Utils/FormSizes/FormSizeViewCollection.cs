/*
 * Holds one FormSizeView per screen size, plus the platform whose panel height all of them
 * subtract. Each view receives this collection in its constructor and reads Platform from it.
 * Setting Platform raises PropertyChanged, which every view turns into its own change
 * notifications. Sort swaps in a newly ordered list and raises a Reset collection change, so bound
 * lists read everything again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Configurator.Configuration;

namespace Configurator.UI.Utils.FormSizes
{
	public class FormSizeViewCollection: IEnumerable<FormSizeView>, INotifyPropertyChanged, INotifyCollectionChanged
	{
		public enum SortField
		{
			Id,
			FormSize,
			ScreenSize
		}
		public enum SortOrder
		{
			Asc,
			Desc
		}

		private List<FormSizeView> _collection;
		private PlatformPanelsHeight _platform;

		public FormSizeViewCollection(IEnumerable<FormSize> sizes)
		{
			_collection = sizes.Select(size => new FormSizeView(size, this)).ToList();
			// The default is the first platform of the fixed list, so views show reduced heights
			// from the start.
			_platform = PlatformPanelsHeight.AllPlatforms.First();
		}

		public PlatformPanelsHeight Platform
		{
			get
			{
				return _platform;
			}
			set
			{
				_platform = value;
				// Raised on every assignment, even of the same platform, so the views always
				// refresh.
				OnProperyChanged("Platform");
			}
		}

		public void Sort(SortField field, SortOrder order)
		{
			switch(field)
			{
				case SortField.Id:
					_collection = order == SortOrder.Asc ? _collection.OrderBy(v => v.ScreenSize.Id).ToList() : _collection.OrderByDescending(v => v.ScreenSize.Id).ToList();
					break;
				case SortField.FormSize:
					// Sorts by form area, width times height after the panels are subtracted, so
					// in ascending order 480x724 (347520) comes before 600x700 (420000).
					_collection = order == SortOrder.Asc ? _collection.OrderBy(v => v.FormSizeWidth * v.FormSizeHeight).ToList() : _collection.OrderByDescending(v => v.FormSizeWidth * v.FormSizeHeight).ToList();
					break;
				case SortField.ScreenSize:
					_collection = order == SortOrder.Asc ? _collection.OrderBy(v => v.ScreenSize.Width * v.ScreenSize.Height).ToList() : _collection.OrderByDescending(v => v.ScreenSize.Width * v.ScreenSize.Height).ToList();
					break;
			}
			// Raised on every call, including a field outside the three cases, which leaves the
			// order as it was.
			OnCollectionChanged();
		}

		public IEnumerator<FormSizeView> GetEnumerator()
		{
			return _collection.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		private void OnProperyChanged(string propertyName)
		{
			if(PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void OnCollectionChanged()
		{
			if(CollectionChanged != null)
				CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}
		public event NotifyCollectionChangedEventHandler CollectionChanged;
	}
}
