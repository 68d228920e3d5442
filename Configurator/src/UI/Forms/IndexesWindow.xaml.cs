/*
 * Edits the indexes of a node in a modal window and returns either the edited list or the original
 * one. Edit refuses to open when the container offers no index items. It shows the window owned by
 * the main form and hands back the edited indexes only when OK was pressed and the result differs
 * in length or in some element. Inside the window, each index is an IndexView in an observable
 * collection bound to lstIndexes, and one trailing empty IndexView serves as the slot for a new
 * index. btnOK_Click builds _result, which Edit reads through GetIndexes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Configurator.Configuration;
using Configurator.UI.Utils;

namespace Configurator.UI.Forms
{
	/// <summary>
	/// Interaction logic for IndexesWindow.xaml
	/// </summary>
	public partial class IndexesWindow : ISupportsContextHelp
	{
		public static IEnumerable<Index> Edit(IEnumerable<Index> indexes, INodeWithIndexes container)
		{
			// With nothing to choose from, the editor is never shown and the original indexes come
			// back unchanged.
			if (container.GetAvailableIndexItems(true).Count() == 0)
			{
				WindowManager.ShowErrorMessage(Program.Language["MsgNoAvailableIndexes"], WindowManager.AdditionalInfoElementType.None);

				return indexes;
			}

			IndexesWindow    editor  = new IndexesWindow(indexes, container);
			// The main form is owned through its native window handle.
			WindowInteropHelper helper = new WindowInteropHelper(editor);
			helper.Owner = MainForm.Current.Handle;
			bool? editResult = editor.ShowDialog();

			if (editResult == true)
			{
				var originals = indexes.ToArray();
				var edited    = editor.GetIndexes().ToArray();

				if (originals.Length != edited.Length)
				{
					return edited;
				}

				// Elements are compared in order with Equals, so a reordering also counts as a
				// change: original [A, B] and edited [B, A] returns the edited list.
				for (int i = 0; i < originals.Length; i ++)
				{
					if (!originals[i].Equals(edited[i]))
					{
						return edited;
					}
				}
			}

			return indexes;
		}

		private IEnumerable<Index> _result;

		private readonly INodeWithIndexes Container;

		private IndexesWindow(IEnumerable<Index> indexes, INodeWithIndexes container)
		{
			this.InitializeComponent();

			ObservableCollection<IndexView> items = new ObservableCollection<IndexView>();

			foreach (Index index in indexes)
			{
				items.Add(new IndexView(items, container, index));
			}

			// Empty trailing slot where the user starts a new index; btnAddItem_Click appends a
			// fresh one once this slot gets its first item.
			items.Add(new IndexView(items, container, null));

			lstIndexes.ItemsSource = items;

			Container = container;
		}

		private IEnumerable<Index> GetIndexes()
		{
			return _result;
		}

		private ObservableCollection<IndexView> EditedCollection
		{
			get { return lstIndexes.ItemsSource as ObservableCollection<IndexView>; }
		}

		#region Implementation of ISupportsContextHelp

		public HelpCommand GetCommand()
		{
			return HelpCommand.CreateTopicCommand("IndexEditor");
		}

		#endregion

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.F1)
			{
				MainForm.ShowHelp(MainForm.Current, this);
			}
		}

		private void btnDeleteItem_Click(object sender, RoutedEventArgs e)
		{
			IndexItemView indexItemView = (IndexItemView)((FrameworkElement)sender).Tag;
			IndexView indexView = indexItemView.Parent;

			// Deleting the only item of an index removes the whole index view.
			if (indexView.Count == 1)
			{
				EditedCollection.Remove(indexView);
			}
			else
			{
				// Detaching and reattaching the same collection makes the list rebuild its items
				// before the item is removed.
				var items = this.lstIndexes.ItemsSource;
				this.lstIndexes.ItemsSource = null;
				this.lstIndexes.ItemsSource = items;
				
				indexView.Remove(indexItemView);
			}
		}

		private void btnAddItem_Click(object sender, RoutedEventArgs e)
		{
			IndexView indexView = (IndexView)((FrameworkElement)sender).Tag;
			indexView.Add();

			// A count of 1 after Add means this was the empty trailing slot, so a new empty slot
			// is appended after it.
			if (indexView.Count == 1)
			{
				EditedCollection.Add(new IndexView(EditedCollection, Container, null));
			}
		}

		private void btnDeleteIndex_Click(object sender, RoutedEventArgs e)
		{
			IndexView indexView = (IndexView)((FrameworkElement)sender).Tag;
			EditedCollection.Remove(indexView);
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			// Indexes with a duplicate warning are left out of the result once the user confirms;
			// declining keeps the window open.
			var duplicatedIndexes = EditedCollection.Where(index => index.DuplicateWarning != null).ToList();

			if (duplicatedIndexes.Count > 0)
			{
				if (!WindowManager.ShowConfirmationMessage(Program.Language["MsgDeleteDuplicateIndexesBeforeSave"], WindowManager.AdditionalInfoElementType.None))
				{
					return;
				}
			}

			// Deferred query: it runs when Edit calls ToArray, after the window has closed,
			// against the collection as it stands then. Empty views, including the trailing slot,
			// are excluded.
			_result = EditedCollection
				.Where(index => index.Count > 0)
				.Except(duplicatedIndexes)
				.Select(view => view.AsIndex());

			DialogResult = true;
			Close();
		}
	}
}
