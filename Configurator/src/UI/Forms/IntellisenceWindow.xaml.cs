/*
 * Shows a popup list of completion items for an editor through IAutoCompleteControl. Show and
 * Update sort the supplied items by Word, keep those that start with the typed word part
 * regardless of case, and rebind the list, keeping the previous selection when it passes the
 * filter. The host forwards keys to ProcessKeyboardInput, which moves the selection or raises
 * Selected and records the key so that SelectedValue can report which key confirmed the choice. A
 * mouse click on an item also raises Selected. A second popup shows a description beside the item
 * whose checkbox was checked, and it is repositioned vertically whenever a checkbox is checked or
 * the list scrolls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Configurator.UI.Utils;
using Keys = System.Windows.Forms.Keys;

namespace Configurator.UI.Forms
{
    public partial class IntellisenceWindow : Popup, IAutoCompleteControl
    {
        /// <summary>
        /// The typed prefix used for filtering. An empty prefix matches every item.
        /// </summary>
        private string _wordPart = "";
        private List<IntellisenceItem> _allVariants = new List<IntellisenceItem>();
        /// <summary>
        /// This single list instance serves as the ItemsSource, so it is cleared and refilled
        /// instead of being replaced.
        /// </summary>
        private readonly List<IntellisenceItem> _visibleVariants = new List<IntellisenceItem>();
        /// <summary>
        /// The element taken from the Tag of the last checked checkbox, which the description popup
        /// is aligned with. It stays null until a checkbox is checked.
        /// </summary>
        private FrameworkElement _currentElement;
        /// <summary>
        /// The last key passed to ProcessKeyboardInput while the popup was open. It starts as
        /// Return.
        /// </summary>
        private Keys _selectionKey = Keys.Return;

        public IntellisenceWindow()
        {
            InitializeComponent();
        }

        private void lstWords_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lstWords.SelectedItem != null)
            {
                lstWords.ScrollIntoView(lstWords.SelectedItem);
            }
        }

        private void IntellisenceWindow_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Maps the click position to the item under it. A click on the scrollbar or on empty
            // space yields null, which the list does not contain, so nothing is selected.
            object data = GetDataFromListBox(lstWords, e.GetPosition(lstWords));

            if (lstWords.Items.Contains(data))
            {
                lstWords.SelectedItem = data;
                OnSelected();
            }
        }

        /// <summary>
        /// Walks up the visual tree from the hit-tested element until ItemContainerGenerator
        /// recognizes a container, then returns that container's item. Reaching the ListBox itself
        /// means the point lies outside every item, and null is returned.
        /// </summary>
        private static object GetDataFromListBox(ListBox listBox, Point point)
        {
            UIElement element = listBox.InputHitTest(point) as UIElement;

            if (element != null)
            {
                object data = DependencyProperty.UnsetValue;

                while (data == DependencyProperty.UnsetValue)
                {
                    data = listBox.ItemContainerGenerator.ItemFromContainer(element);

                    if (data == DependencyProperty.UnsetValue)
                    {
                        element = VisualTreeHelper.GetParent(element) as UIElement;
                    }

                    if (element == listBox)
                    {
                        return null;
                    }
                }

                if (data != DependencyProperty.UnsetValue)
                {
                    return data;
                }
            }

            return null;
        }

        private string WordPart
        {
            get
            {
                return _wordPart;
            }

            set
            {
                _wordPart = value;
            }
        }

        private void UpdateVisibleVariants()
        {
            IntellisenceItem prev = lstWords.SelectedValue as IntellisenceItem;

            _visibleVariants.Clear();
            _visibleVariants.AddRange(_allVariants.Where(v => v.Word.StartsWith(WordPart, StringComparison.OrdinalIgnoreCase)));
            // Setting ItemsSource to null first forces a rebind. Assigning the same List instance
            // again would not refresh the list, because List<T> raises no change notifications.
            lstWords.ItemsSource = null;
            lstWords.ItemsSource = _visibleVariants;

            // Выбрать предыдущий вариант, если он в числе оставшихся
            int ind = _visibleVariants.IndexOf(prev);
            // When the previous item was filtered out or nothing was selected, UpdateSelection
            // selects the first visible item, or nothing if the list is empty.
            if (ind < 0)
            {
                UpdateSelection();
            }
            else
            {
                lstWords.SelectedIndex = ind;
            }
        }

        private string LongestWord(ItemCollection items)
        {
            int length = 0;
            string longestWord = "";

            foreach (IntellisenceItem item in items)
            {
                if (item.Word.Length > length)
                {
                    length = item.Word.Length;
                    longestWord = item.Word;
                }
            }

            return longestWord;
        }

        private void UpdateSelection()
        {
            if (lstWords.Items.Count > 0)
            {
                lstWords.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// A depth-first search that returns the first descendant of type T, testing each child
        /// before its own descendants. It returns null when there is none.
        /// </summary>
        private static T FindVisualChild<T>(DependencyObject obj) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (child is T)
                {
                    return (T)child;
                }

                child = FindVisualChild<T>(child);

                if (child != null)
                {
                    return (T)child;
                }
            }

            return null;
        }

        private void UpdateDescriptionPosition()
        {
            if (_currentElement == null)
            {
                return;
            }

            double descriptionHeight = ((FrameworkElement)popupDescription.Child).ActualHeight;
            double listWordsHeight = lstWords.ActualHeight;

            // An element that is not visible cannot be measured against the list. The description
            // is therefore pinned to the top when the selected index is before the panel's scroll
            // offset, and to the bottom otherwise. The offset is cast to int and compared with
            // SelectedIndex as an item index.
            if (!_currentElement.IsVisible)
            {
                StackPanel panel = FindVisualChild<StackPanel>(lstWords);
                int index = panel.Orientation == Orientation.Horizontal ? (int)panel.HorizontalOffset
                    : (int)panel.VerticalOffset;

                if (lstWords.SelectedIndex < index)
                {
                    popupDescription.VerticalOffset = 0;
                }
                else
                {
                    popupDescription.VerticalOffset = listWordsHeight - descriptionHeight;
                }

                return;
            }

            // The element's top is converted to list coordinates through screen coordinates. For
            // example, with a list 200 high and a description 80 high, Y = 50 gives 50 minus the
            // top padding, floored at 0. Y = 150 gives 150 + 80 > 200, so the offset is 120 and
            // the bottom edges line up. A negative Y pins the description to the top.
            double checkBoxPosition = lstWords.PointFromScreen(_currentElement.PointToScreen(new Point())).Y;
            if (checkBoxPosition < 0)
            {
                popupDescription.VerticalOffset = 0;
            }
            else if (checkBoxPosition + descriptionHeight <= listWordsHeight) // Может вмешаться вертикальный скролл, или ниже - горизонтальный
            {
                popupDescription.VerticalOffset = Math.Max(0, checkBoxPosition - ((Border)popupDescription.Child).Padding.Top);
            }
            else
            {
                if (descriptionHeight > listWordsHeight) // выходит за границы - перекрывает весь список 
                {
                    popupDescription.VerticalOffset = 0;
                }
                else // выходит за границы - не перекрывает весь список 
                {
                    popupDescription.VerticalOffset = listWordsHeight - descriptionHeight;
                }
            }
        }

        #region IAutoCompleteControl Members

        /// <summary>
        /// Reports whether the popup is open, and hides the inherited IsVisible for callers that
        /// use this type.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return IsOpen;
            }
        }

        /// <summary>
        /// Returns true only when the popup was opened. With no matching items it returns false,
        /// and Update has already hidden the popup. With autoselectSingle and exactly one match, it
        /// raises Selected at once and returns false without opening. x and y become the popup's
        /// offsets.
        /// </summary>
        public bool Show(double x, double y, string wordPart, IEnumerable<IntellisenceItem> allVariants, bool autoselectSingle = false)
        {
            Update(wordPart, allVariants);

            if (_visibleVariants.Count == 0)
            {
                return false;
            }

            if (autoselectSingle && _visibleVariants.Count == 1)
            {
                OnSelected();

                return false;
            }

            HorizontalOffset = x;
            VerticalOffset = y;
            IsOpen = true;

            return true;
        }

        public void Hide()
        {
            IsOpen = false;
        }

        /// <summary>
        /// Copies and sorts the variants, so later changes to the passed sequence do not affect the
        /// list. The popup hides itself when nothing matches, which lets the host narrow the list
        /// as the user types.
        /// </summary>
        public void Update(string wordPart, IEnumerable<IntellisenceItem> allVariants)
        {
            if (wordPart == null)
            {
                throw new ArgumentNullException("wordPart");
            }

            if (allVariants == null)
            {
                throw new ArgumentNullException("allVariants");
            }

            _allVariants = new List<IntellisenceItem>(allVariants.OrderBy(s => s.Word));
            WordPart = wordPart;
            UpdateVisibleVariants();

            if (_visibleVariants.Count == 0)
            {
                Hide();
            }
        }

        public event EventHandler Selected;

        /// <summary>
        /// Stamps the key last recorded by ProcessKeyboardInput onto the selected item, so a
        /// Selected handler can tell, for example, Tab from Return. A mouse click reports whichever
        /// key was recorded last.
        /// </summary>
        public IntellisenceItem SelectedValue
        {
            get
            {
                var res = lstWords.SelectedValue as IntellisenceItem;
                res.SelectionKey = _selectionKey;
                return res;
            }
        }

        private void OnSelected()
        {
            if (Selected != null)
            {
                Selected(this, EventArgs.Empty);
            }
        }

        #endregion

        #region IProcessKeyboardInput Members

        /// <summary>
        /// Returns true when the popup consumed the key and false when the host should process it
        /// too. While the popup is hidden, no key is recorded and false is returned.
        /// </summary>
        public bool ProcessKeyboardInput(Keys keyCode, bool control, bool alt, bool shift)
        {
            if (!IsVisible)
            {
                return false;
            }

            _selectionKey = keyCode;

            switch (keyCode)
            {
                case Keys.Escape:
                    Hide();
                    return true;
                case Keys.Up:
                    if (lstWords.SelectedIndex > 0)
                    {
                        --lstWords.SelectedIndex;
                    }
                    return true;
                case Keys.Down:
                    if ((lstWords.SelectedIndex >= 0) && (lstWords.SelectedIndex < lstWords.Items.Count - 1))
                    {
                        ++lstWords.SelectedIndex;
                    }
                    return true;
                case Keys.Return:
                    OnSelected();
                    return true;
                case Keys.Tab:
                    OnSelected();
                    return true;
                case Keys.Space:
                    // Space selects the current item but returns false so the space is still
                    // typed. With Control held, it is treated as a popup call and nothing is
                    // selected.
                    if (!control) // Not intellisense popup call
                    {
                        OnSelected();
                    }
                    return false;
                // Prior and Next (Page Up and Page Down) jump to the first and the last item.
                case Keys.Prior:
                    lstWords.SelectedIndex = 0;
                    return true;
                case Keys.Next:
                    lstWords.SelectedIndex = lstWords.Items.Count - 1;
                    return true;
            }

            return false;
        }

        #endregion

        private void lstWords_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            UpdateDescriptionPosition();
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // The checkbox's Tag holds the element that the description popup is aligned with.
            _currentElement = (FrameworkElement)((Control)sender).Tag;
            UpdateDescriptionPosition();
        }
    }
}
