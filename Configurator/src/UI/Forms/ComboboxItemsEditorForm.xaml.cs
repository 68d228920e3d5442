/*
 * Edits a list of combobox items in a window. Items can be added, removed, retyped, linked to a
 * main dictionary code or given a colour, and every change is written straight into the
 * ComboboxItem objects in the observable collection that Items exposes. A selection change calls
 * UpdateControlsStates, which copies the selected item's text into the text box and enables the
 * editing controls. The _updating flag stops txtText_TextChanged from writing that copied text
 * back as a plain value. Insert, Delete and F1 are handled at window level.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Configurator.Configuration;
using Configurator.Configuration.FormElements;
using Configurator.UI.Utils;
using WinForms = System.Windows.Forms;

namespace Configurator.UI.Forms
{
	/// <summary>
	/// Interaction logic for ComboboxItemsEditorForm.xaml
	/// </summary>
	public partial class ComboboxItemsEditorForm : ISupportsContextHelp
	{
		private readonly ObservableCollection<ComboboxItem> _items;
		private bool _updating;


		public ComboboxItemsEditorForm(IEnumerable<ComboboxItem> items)
		{
			// A null argument gives an empty list.
			_items = new ObservableCollection<ComboboxItem>(items ?? new ComboboxItem[0]);

			InitializeComponent();
		}

		public IEnumerable<ComboboxItem> Items
		{
			get { return _items; }
		}

		private void AddItem()
		{
			ComboboxItem newItem = new ComboboxItem
			{
				Text = new Text(TextSourceType.Value, Program.Language["CBIE_New"])
			};

			// Selecting the new item fires SelectionChanged, so UpdateControlsStates fills the
			// text box with the placeholder text before it is selected for overwriting.
			_items.Add(newItem);
			this.itemsList.SelectedItem = newItem;
			txtText.SelectAll();
			txtText.Focus();
		}

		private void RemoveItem()
		{
			ComboboxItem item = this.itemsList.SelectedItem as ComboboxItem;

			if (item != null)
			{
				// The index is taken before removal so the selection stays at the same position.
				// Removing the last of three items (index 2) leaves two, so i is clamped to 1; if
				// the list becomes empty, nothing is selected.
				int i = this.itemsList.Items.IndexOf(item);

				if (_items.Remove(item) && this.itemsList.Items.Count > 0)
				{
					if (i >= this.itemsList.Items.Count)
					{
						i = this.itemsList.Items.Count - 1;
					}

					this.itemsList.SelectedIndex = i;
				}
			}
		}

		private void ListBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				txtText.SelectAll();
				txtText.Focus();
			}
		}

		private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			UpdateControlsStates();
		}

		private void UpdateControlsStates()
		{
			// While this is set, txtText_TextChanged ignores the text change made below, so
			// showing a dictionary item does not turn it into a literal value.
			_updating = true;

			ComboboxItem item = this.itemsList.SelectedItem as ComboboxItem;

			if (item != null)
			{
				txtText.Text = item.Text.Value;

				// Dictionary-sourced text is shown grey and literal text black.
				switch (item.Text.Source)
				{
					case TextSourceType.Value:
						txtText.Foreground = Brushes.Black;
						break;

					case TextSourceType.Dictionary:
						txtText.Foreground = Brushes.Gray;
						break;
				}
			}
			else
			{
				txtText.Text = string.Empty;
				txtText.Foreground = Brushes.Black;
			}

			// Every editing control depends on a selected item.
			txtText.IsEnabled = btnDictionary.IsEnabled = btnColor.IsEnabled = btnRemove.IsEnabled = item != null;

			_updating = false;
		}

		private void btnDictionary_Click(object sender, RoutedEventArgs e)
		{
			ComboboxItem item = this.itemsList.SelectedItem as ComboboxItem;

			if (item != null)
			{
				var editor = new DictionaryEditorForm(ConfigurationDocument.Current.MainDictionaryRU, ConfigurationDocument.Current.MainDictionaryENG, string.Empty);
				editor.CloseOnDoubleClick = true;
				editor.Owner = MainForm.Current;

				// The dictionary editor is a Windows Forms dialog, so its result is compared with
				// the WinForms DialogResult.
				if (editor.ShowDialog() == WinForms.DialogResult.OK)
				{
					item.Text = new Text(TextSourceType.Dictionary, editor.Code);
					// Refreshes the text box while _updating is set, so the new dictionary text
					// shows grey and is not rewritten as a value.
					UpdateControlsStates();
				}
			}
		}

		private void txtText_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (!_updating)
			{
				// Any user edit makes the item a literal value again, so the grey dictionary
				// colour is dropped.
				txtText.Foreground = Brushes.Black;

				ComboboxItem item = this.itemsList.SelectedItem as ComboboxItem;

				if (item != null)
				{
					item.Text = new Text(TextSourceType.Value, txtText.Text);
				}
			}
		}

		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void btnColor_Click(object sender, RoutedEventArgs e)
		{
			ComboboxItem selected = this.itemsList.SelectedItem as ComboboxItem;

			if (selected != null)
			{
				WinForms.ColorDialog colorDialog = new WinForms.ColorDialog();

				if (colorDialog.ShowDialog() == WinForms.DialogResult.OK)
				{
					// Only the RGB channels of the chosen colour are copied, and alpha is forced
					// to fully opaque.
					selected.Color = new Color
					{
						A = 255,
						R = colorDialog.Color.R,
						G = colorDialog.Color.G,
						B = colorDialog.Color.B
					};
				}
			}
		}

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Insert)
			{
				AddItem();
			}
			else if (e.Key == Key.Delete)
			{
				RemoveItem();
			}
			else if (e.Key == Key.F1)
			{
				MainForm.ShowHelp(MainForm.Current, this);
			}
		}

		private void btnAdd_Click(object sender, RoutedEventArgs e)
		{
			AddItem();
		}

		private void btnRemove_Click(object sender, RoutedEventArgs e)
		{
			RemoveItem();
		}

		#region Implementation of ISupportsContextHelp

		public HelpCommand GetCommand()
		{
			return HelpCommand.CreateTopicCommand("ComboBoxElementsEditor");
		}

		#endregion
	}
}
