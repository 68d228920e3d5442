/*
 * Lets the user pick an icon from the configuration's image-list tree, or a localized null entry
 * that clears the choice. Value holds the IconPointer being edited; assigning it disposes the
 * replaced pointer and has SelectIcon expand and select the matching node. A click or Return on an
 * icon writes the icon and its owning image list, found by FindImageList among generated
 * containers, into the current pointer. It then closes the drop-down through the
 * IWindowsFormsEditorService that must be stored in Tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Forms.Design;
using Configurator.Configuration;
using Configurator.Configuration.Design;

namespace Configurator.UI.Components.PropertyGridEx.Components
{
    /// <summary>
    /// Interaction logic for IconSelectorControl.xaml
    /// </summary>
    public partial class IconSelectorControl : UserControl
    {
		/// <summary>
		/// Creates a new Icon Selector Control
		/// </summary>
        public IconSelectorControl()
        {
            this.InitializeComponent();

			// The string entry at index 0 stands for no icon; the click and key handlers recognise
			// it by its string type.
			ArrayList items = new ArrayList(new object[] { Program.Language["SPV_Null"] });
			items.AddRange(ConfigurationDocument.Current.Resources.Icons.Nodes.ToArray());
			this.treeView.ItemsSource = items;
		}
		
		private TreeViewItem _selectedTreeViewItem;
		private IconPointer _value = IconPointer.Create();
		
		/// <summary>
		/// Gets or, if the control does not have focus, sets the value of the IconSelectorControl.
		/// </summary>
		/// <value>The IconPointer to preview and modify.</value>
		public IconPointer Value
		{
			get { return _value; }
			set
			{
				// Disposes the replaced pointer unless the same instance is assigned again; null
				// becomes a fresh empty pointer.
				if (_value != value)
				{
					_value.Dispose();
				}
				_value = value ?? IconPointer.Create();
				SelectIcon(_value);
			}
		}

		private void treeView_Loaded(object sender, RoutedEventArgs e)
		{
			// Selection is repeated once the tree is loaded, because item containers do not exist
			// before that and SelectIcon would find nothing.
			SelectIcon(this.Value);
		}

		private void TreeViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			TreeViewItem sourceItem = (TreeViewItem)sender;
			if (sourceItem.DataContext is ConfigurationIcon)
			{
				var icon = (ConfigurationIcon)sourceItem.DataContext;
				var imageList = FindImageList(icon);
				// Mutates the current pointer in place instead of assigning Value, so no pointer
				// is disposed here.
				_value.SetIcon((ConfigurationImageList)imageList.DataContext, icon);
				((IWindowsFormsEditorService)Tag).CloseDropDown();
			}
			else if (sourceItem.DataContext is string)
			{
				this.Value = null;
				((IWindowsFormsEditorService)Tag).CloseDropDown();
			}
		}

		private void TreeViewItem_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				if (this.treeView.SelectedItem is ConfigurationIcon)
				{
					var icon = (ConfigurationIcon)this.treeView.SelectedItem;
					var imageList = FindImageList(icon);
					_value.SetIcon((ConfigurationImageList)imageList.DataContext, icon);
					((IWindowsFormsEditorService)Tag).CloseDropDown();
				}
				else if (this.treeView.SelectedItem is string) //Select Null String
				{
					this.Value = null;
					((IWindowsFormsEditorService)Tag).CloseDropDown();
				}
				// Return is marked handled even on an image-list node, so the tree does not
				// process it.
				e.Handled = true;
			}
		}

		private void treeView_Selected(object sender, RoutedEventArgs e)
		{
			if (e.OriginalSource is TreeViewItem)
			{
				// The item is remembered so that focus can be sent back to it when the tree itself
				// gets focus.
				_selectedTreeViewItem = (TreeViewItem)e.OriginalSource;
				_selectedTreeViewItem.Focus();
			}
		}

		private void treeView_GotFocus(object sender, RoutedEventArgs e)
		{
			if (_selectedTreeViewItem != null)
			{
				_selectedTreeViewItem.Focus();
			}
		}

		private ItemsControl FindImageList(ConfigurationIcon icon)
		{
			return FindImageList(this.treeView, icon);
		}

		/// <summary>
		/// Depth-first search for the image list that directly contains the icon. ContainerFromItem
		/// returns null for items whose containers are not generated, such as those under collapsed
		/// nodes, and the null check treats these as leaves.
		/// </summary>
		private ItemsControl FindImageList(ItemsControl itemsContainer, ConfigurationIcon icon)
		{
			// Leaf node
			if (itemsContainer == null) return null;
			// This is the one we were looking for
			if (itemsContainer.DataContext is ConfigurationImageList && itemsContainer.Items.Contains(icon))
			{
				return itemsContainer;
			}
			// Keep looking though
			ItemsControl result = null;
			foreach (var item in itemsContainer.Items)
			{
				result = FindImageList((ItemsControl)itemsContainer.ItemContainerGenerator.ContainerFromItem(item), icon);
				if (result != null) break;
			}
			return result;
		}

		private bool SelectIcon(IconPointer icon)
		{
            if (!icon.IsEmpty())
            {
                var items = new ArrayList(new[] { icon.Icon });
                INode node = icon.ImageList;
                // Climbs parents until reaching a node in the root ItemsSource; a chain that never
                // reaches one selects nothing.
                while (node != null && !((ArrayList)this.treeView.ItemsSource).Contains(node))
                {
                    items.Insert(0, node);
                    node = node.Parent;
                }
                if (node == null) return false;
                items.Insert(0, node);
                ItemsControl parent = this.treeView;
                foreach (var item in items)
                {
                    if (parent == null) break;
                    parent = (ItemsControl)parent.ItemContainerGenerator.ContainerFromItem(item);
                    if (parent is TreeViewItem)
                    {
                        ((TreeViewItem)parent).IsExpanded = true;
                        // UpdateLayout generates the child containers so the next
                        // ContainerFromItem lookup can find them.
                        parent.UpdateLayout();
                    }
                }
                if (parent != null)
                {
                    ((TreeViewItem)parent).IsSelected = true;
                    parent.BringIntoView();
                }
                // True only when every container on the path was found and the last one was
                // selected.
                return parent != null;
            }
			return false;
		}
    }
}
