/*
 * Lets the user edit the list of user form sizes in a grid bound through dsSizes to an
 * ObservableCollection loaded from Settings, and writes the list back to Settings on save. Rows
 * are validated when the grid leaves a row and again when Save is pressed. The checks cover empty
 * cells, a blank Id, duplicate Ids or width and height pairs, and width and height outside fixed
 * ranges. Cell values that fail to convert are handled in DataError instead of going to the grid's
 * default error dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Controls;
using Configurator.Configuration;
using Configurator.UI.Utils;
using Configurator.Utils;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace Configurator.UI.Forms
{
    /// <summary>
    /// Interaction logic for EditFormSizesListWindow.xaml
    /// </summary>
    public partial class EditFormSizesListWindow : ISupportsContextHelp
    {
        #region Handlers

        public EditFormSizesListWindow()
        {
            InitializeComponent();

            // Handling DataError keeps the grid from showing its default error dialog when an
            // entered value cannot be converted to the bound type.
            grdSizes.DataError += new DataGridViewDataErrorEventHandler(grdSizes_DataError);
            dsSizes.DataSource = new ObservableCollection<FormSize>(Settings.GetUserFormSizes());

            // Centers this window over the main form: for example, a main form at Left 100 and
            // Width 800 with this window 400 wide gives Left = 100 + 400 - 200 = 300.
            Left = MainForm.Current.Left + MainForm.Current.Width / 2 - Width / 2;
            Top = MainForm.Current.Top + MainForm.Current.Height / 2 - Height / 2;
        }

        private void grdSizes_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // For columns 1 and 2 an unconvertible entry is replaced by int.MaxValue, which is
            // above the 3000 upper limit that ValidateRow puts on Width and Height.
            if (e.ColumnIndex == 1 || e.ColumnIndex == 2)
            {
                grdSizes.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = int.MaxValue;
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // EndEdit commits the cell being edited, so that the bound FormSize items and the
            // cells' edited values include it before validation and saving.
            grdSizes.EndEdit();
            // Only the selected rows are validated here. The first failure stops the save and
            // leaves the window open.
            foreach (DataGridViewRow row in grdSizes.SelectedRows)
            {
                if (!ValidateRow(row))
                {
                    return;
                }
            }

            // The grid's placeholder new row is excluded, and the remaining rows are cast to their
            // bound FormSize items in grid order.
            Settings.SaveUserFormSizes(grdSizes.Rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow).Select(row => (FormSize)row.DataBoundItem));
            Close();
        }

        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            // Position is -1 when the binding source has no current item, so nothing is removed
            // from an empty list.
            if (dsSizes.Position >= 0)
            {
                dsSizes.RemoveCurrent();
            }
        }

        private void DataGridView_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Only the row that is current in dsSizes is validated. Cancelling keeps the user on
            // that row until it passes.
            if (dsSizes.Position == e.RowIndex)
            {
                e.Cancel = !ValidateRow(((DataGridView)sender).Rows[e.RowIndex]);
            }
        }

        /// <summary>
        /// Returns true for the new-row placeholder. Checks run in order and stop at the first
        /// failing group, and an empty cell fails without a message. Only the range check collects
        /// both the width and the height message before showing them.
        /// </summary>
        private bool ValidateRow(DataGridViewRow row)
        {
            if (!row.IsNewRow)
            {
                // Непустые поля
                if (row.Cells.Cast<DataGridViewCell>().Any(cell => cell.EditedFormattedValue is string && string.IsNullOrEmpty((string)cell.EditedFormattedValue)))
                {
                    return false;
                }

                // The duplicate checks skip the entry whose position equals row.Index, so they
                // rely on grid row order matching the data source order. Ids are compared ignoring
                // case, so "Small" and "small" count as duplicates, while sizes match only when
                // both width and height are equal.
                var item = (FormSize)row.DataBoundItem;
                
                // Проверка имени
                if (item.Id == null || string.IsNullOrEmpty(item.Id.TrimEnd()))
                {
                    WindowManager.ShowInformationMessage(Program.Language["FSW_MsgEmptyId"]);

                    return false;
                }

                // Дубли имён
                if (((IEnumerable<FormSize>)dsSizes.DataSource).Where((size, index) => index != row.Index).Any(size => size.Id.Equals(item.Id, StringComparison.OrdinalIgnoreCase)))
                {
                    WindowManager.ShowInformationMessage(Program.Language["FSW_MsgDuplicateId"]);

                    return false;
                }

                // Дубли разрешений
                if (((IEnumerable<FormSize>)dsSizes.DataSource).Where((size, index) => index != row.Index).Any(size => size.Width == item.Width && size.Height == item.Height))
                {
                    WindowManager.ShowInformationMessage(Program.Language["FSW_MsgDuplicateSize"]);
                    return false;
                }

                // Размеры в "допустимых" диапазонах
                var invalidFields = new List<string>();
                // Width must be within 10..3000 and Height within 60..3000, both ends included.
                // For example, 5 x 40 produces both messages, joined by a line break in one box.
                if (item.Width < 10 || item.Width > 3000)
                {
                    invalidFields.Add(Program.Language["FSW_WrongWidth"]);
                }
                if (item.Height < 60 || item.Height > 3000)
                {
                    invalidFields.Add(Program.Language["FSW_WrongHeight"]);
                }

                if (invalidFields.Count > 0)
                {
                    WindowManager.ShowInformationMessage(string.Join("\r\n", invalidFields.ToArray()));
                    return false;
                }
            }
            return true;
        }

        #endregion

        private void grdSizes_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Cancelling on an empty formatted string keeps the user in the cell, so a cell cannot
            // be left blank.
            if(e.FormattedValue is string && string.IsNullOrEmpty((string)e.FormattedValue))
                e.Cancel = true;
        }

        #region ISupportsContextHelp Members

        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand("ScreenSize");
        }

        #endregion

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 opens help through the main form, which receives this window as the
            // ISupportsContextHelp source for the "ScreenSize" topic.
            if (e.Key == Key.F1)
            {
                MainForm.ShowHelp(MainForm.Current, this);
            }
        }
    }
}
