/*
 * Modal editor for the column list of a grid or table box, working in one of two modes chosen by
 * the type of collection passed in. With a FormControlCollection it edits the shared form-level
 * columns (Id, view, type, location and similar) and keeps the matching design columns of each
 * sibling form design in step when columns are added, removed or moved. With a
 * DesignElementCollection it edits per-design properties such as width and visibility, and its
 * add, remove and move buttons are disabled. The list view follows the collection order, and each
 * row's Tag holds its column object; selecting a row loads that object into a property bag shown
 * in the property grid. Property changes are written straight to the column objects and the row
 * text is refreshed, so the collection is already changed when OK hands it back through Tag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Configurator.Configuration.Design;
using Configurator.Configuration.FormElements;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Utils;
using Configurator.UI.Forms;

namespace Configurator.Configuration.Components.DesignEditor
{
    /// <summary>
    /// Implements ISupportsContextHelp so that F1 can open the columns editor help topic.
    /// </summary>
    public class GridTableColumnCollectionPropertiesForm : Form, ISupportsContextHelp
    {
        /// <summary>
        /// The collection under edit, either a DesignElementCollection or a FormControlCollection.
        /// Every handler branches on which of the two it is, and edits go directly into it.
        /// </summary>
        private readonly object m_workCollection;
        /// <summary>
        /// Property bag bound to the property grid; it is cleared and refilled from the selected
        /// column on each selection change.
        /// </summary>
        private readonly PropertyBag m_bag = new PropertyBag();
        /// <summary>
        /// Table element with the grid's Id in the current form design. It supplies width and
        /// visibility in form mode and decides whether the Type header is hidden.
        /// </summary>
        private readonly DesignBaseTable m_dGridTable;
        /// <summary>
        /// Id of the collection's owner element, used as the key to find the matching table in each
        /// form design.
        /// </summary>
        private readonly String m_gridId;

        /// <summary>
        /// Column last loaded into the property bag.
        /// </summary>
        private object m_source;
        /// <summary>
        /// Data source given to data-grid columns when the list is loaded and when new data-grid
        /// columns are created.
        /// </summary>
        private String _dataSource;

        private System.ComponentModel.IContainer components = null;
        private ListView listViewColumns;
        private ColumnHeader chID;
        private ColumnHeader chText;
        private ColumnHeader chWidth;
        private GroupBox gbColumns;
        private Button btnRemove;
        private Button btnAdd;
        private Button btnUp;
        private Button btnDown;
        private PropertyGridEx propertyGridEx;
        private Button btnOK;
        private ColumnHeader chVisible;
        private ColumnHeader chType;


        /// <summary>
        /// Disables the add, remove, up and down buttons for a design collection. The Insert and
        /// Delete keys still call AddNewColumn and RemoveSelectedColumn, and those methods change
        /// the list only for a form collection.
        /// </summary>
        private void InitControlsEnabled()
        {
            if (m_workCollection as DesignElementCollection != null)
            {
                btnAdd.Enabled = false;
                btnRemove.Enabled = false;
                btnUp.Enabled = false;
                btnDown.Enabled = false;
            }
        }

        public GridTableColumnCollectionPropertiesForm(Object collection, String dataSource = "")
        {
            // The controls must exist before SetLanguage relabels them and before the list is
            // filled.
            InitializeComponent();
            SetLanguage();
            if (collection as DesignElementCollection != null)
            {
                m_workCollection = collection;
                // The owner is the grid element, and its Id links this collection to the table
                // with the same Id in each form design.
                m_gridId = ((DesignElement)(collection as DesignElementCollection).Owner).Id;
            }
            else if (collection as FormControlCollection != null)
            {
                m_workCollection = collection;                
                m_gridId = ((FormElement)(collection as FormControlCollection).Owner).Id;
            }

            _dataSource = dataSource;
            // Resolves the grid's table in the current form design only. A null result is allowed,
            // and LoadFormCollection then falls back to the default width and visibility.
            m_dGridTable = (DesignBaseTable)FormDesign.CurrentFormDesign.Document.Find(m_gridId);

            // For a table box the fifth header, Type, is collapsed to zero width in both modes;
            // design rows for table-box columns carry only four cells.
            if (m_dGridTable is DesignTableBox)
                listViewColumns.Columns[4].Width = 0;

            // Must run after the mode fields are set, because it tests m_workCollection.
            InitControlsEnabled();

            // Filling the list selects its first row, which raises SelectedIndexChanged and fills
            // the property grid.
            LoadColumns();
        }

        /// <summary>
        /// Replaces the designer's default captions with strings in the current UI language; the Up
        /// and Down buttons show images and get no text.
        /// </summary>
        private void SetLanguage()
        {
            btnRemove.Text = Program.Language["btnDelete"];

            btnAdd.Text = Program.Language["btnAdd"];
            chID.Text = Program.Language["Prop_Id"];
            chText.Text = Program.Language["Prop_Text"];

            btnOK.Text = Program.Language["btnOk"];
            this.Text = Program.Language["CE_Caption"];

            gbColumns.Text = Program.Language["Prop_ColumnHeaderCollection"];
            chWidth.Text = Program.Language["Prop_Width"];
            chVisible.Text = Program.Language["Prop_Visible"];
            chType.Text = Program.Language["Prop_Type"];
        }

        private void LoadDesignCollection()
        {
            // Each row shows Id, view text, width, visible and, except for table-box columns, the
            // type. The Id comes from the column itself, while view and type are read by name
            // through CommonProperty.
            foreach (DesignBaseColumn col in m_workCollection as DesignElementCollection)
            {
                String editorId = col.Id;
                String view = ((View)col.CommonProperty["View"]).ToString(ConfigurationDocument.Current.MainDictionaryRU);
                String columnWidth = col.ColumnWidth.ToString();
                String visible = col.Visible ? Program.Language["PropValue_True"] : Program.Language["PropValue_False"];

                ListViewItem item;
                if (col is DesignTableBoxColumn)
                    item = new ListViewItem(new[] { editorId, view, columnWidth, visible });
                else
                {
                    String type = ConfigurationTreeLanguage.GetCurrentLanguage().GetTypeName((String)col.CommonProperty["Type"]);
                    item = new ListViewItem(new[] { editorId, view, columnWidth, visible, type });
                }

                ApplyDesignItemStyle(item);
                item.Tag = col;
                listViewColumns.Items.Add(item);
            }
        }

        /// <summary>
        /// Greys and italicises the cells that the design-mode edit handler never changes: Id, view
        /// and, when present, type. UseItemStyleForSubItems must be false, or the per-cell colours
        /// and fonts are ignored.
        /// </summary>
        private static void ApplyDesignItemStyle(ListViewItem item)
        {
            item.UseItemStyleForSubItems = false;
                item.SubItems[0].ForeColor = item.SubItems[1].ForeColor = SystemColors.GrayText;
            // Table-box rows have only four cells, so the type cell is styled only when a fifth
            // one exists.
            if (item.SubItems.Count >= 5)
                item.SubItems[4].ForeColor = SystemColors.GrayText;
                item.SubItems[0].Font = item.SubItems[1].Font = new Font(item.Font, FontStyle.Italic);
            if (item.SubItems.Count >= 5)
                item.SubItems[4].Font = new Font(item.Font, FontStyle.Italic);
        }

        private void LoadFormCollection()
        {
            foreach (FormBaseColumn col in m_workCollection as FormControlCollection)
            {
                // Data-grid columns receive the editor's data source before any of their values
                // are read for the row.
                if (col as FormDataGridColumn != null)
                    (col as FormDataGridColumn).DataSource = _dataSource;
                String editorId = col.Id;
                String view = col.View.ToString(ConfigurationDocument.Current.MainDictionaryRU);
                // These defaults are shown when the current design has no matching table.
                String columnWidth = DesignGridTableColumn.DefaultWidth.ToString();                
                String visible = Program.Language["PropValue_True"];
                String type = ConfigurationTreeLanguage.GetCurrentLanguage().GetTypeName(col.Type);

                if (m_dGridTable != null)
                {
                    // Width and visibility come from the design column with the same Id in the
                    // current design, so each form column is expected to have a design counterpart
                    // there.
                    columnWidth = ((DesignBaseColumn)m_dGridTable.Elements.Find(col.Id)).ColumnWidth.ToString();
                    visible = ((DesignBaseColumn)m_dGridTable.Elements.Find(col.Id)).Visible ? Program.Language["PropValue_True"] : Program.Language["PropValue_False"];
                }

                ListViewItem item = new ListViewItem(new[] { editorId, view, columnWidth, visible, type });

                ApplyFormItemStyle(item);
                item.Tag = col;
                listViewColumns.Items.Add(item);
            }
        }

        /// <summary>
        /// Greys and italicises width and visible, the two cells that the form-mode edit handler
        /// does not change.
        /// </summary>
        private static void ApplyFormItemStyle(ListViewItem item)
        {
            item.UseItemStyleForSubItems = false;
            item.SubItems[2].ForeColor = item.SubItems[3].ForeColor = SystemColors.GrayText;
            item.SubItems[2].Font = item.SubItems[3].Font = new Font(item.Font, FontStyle.Italic);
        }

        private void LoadColumns()
        {
            if (m_workCollection as DesignElementCollection != null)
            {
                LoadDesignCollection();
            }
            else if (m_workCollection as FormControlCollection != null)
            {
                LoadFormCollection();
            }
            // Selecting row 0 drives the property grid. An empty collection leaves the grid
            // without a selected object until a row exists.
            if (listViewColumns.Items.Count != 0)
                listViewColumns.Items[0].Selected = true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Column edits were already made on the collection itself, and the caller gets that
            // same object back through Tag.
            Tag = m_workCollection;
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddNewColumn();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            RemoveSelectedColumn();
        }

        /// <summary>
        /// Swaps the selected form column with its neighbour in three places: the list view, the
        /// form collection, and the design table of this grid in every sibling form design. One
        /// target index serves all three, which relies on every design table keeping its columns in
        /// the form collection's order.
        /// </summary>
        private void MoveFormGridColumn(bool down)
        {
            if (listViewColumns.SelectedItems.Count == 0)
                return;

            var item = listViewColumns.SelectedItems[0];
            int index = item.Index;
            // Stops at the ends: moving the last row down or the first row up does nothing.
            if (down && index >= listViewColumns.Items.Count - 1 ||
                !down && index <= 0)
                return;

            FormBaseColumn col = item.Tag as FormBaseColumn;
            // Removing and then inserting at the neighbour's index swaps two adjacent entries.
            // With a,b,c,d and c at index 2 moving down, removal gives a,b,d and inserting at 3
            // gives a,b,d,c.
            int toIndex = down ? index + 1 : index - 1;
            // Suspends repainting while the item is taken out and put back.
            listViewColumns.BeginUpdate();
            listViewColumns.Items.Remove(item);
            listViewColumns.Items.Insert(toIndex, item);
            ((FormControlCollection)m_workCollection).Remove(col);
            (m_workCollection as FormControlCollection).Insert(toIndex, col);


            foreach (FormDesign design in FormDesign.CurrentFormDesign.Parent.Nodes)
            {
                DesignBaseTable dTable = design.Document.Find(m_gridId) as DesignBaseTable;
                if (dTable != null)
                {
                    DesignBaseColumn dCol = dTable.Elements.Find(col.Id) as DesignBaseColumn;
                    dTable.Elements.Remove(dCol);
                    dTable.Elements.Insert(toIndex, dCol);
                }
            }
            
            // Re-selects the moved row so its properties stay in the grid, then repainting
            // resumes.
            item.Selected = true;
            listViewColumns.EndUpdate();
        }

        /// <summary>
        /// Same adjacent swap as MoveFormGridColumn, but only within this design's collection; no
        /// other design is touched.
        /// </summary>
        private void MoveDesignGridColumn(bool down)
        {
            if (listViewColumns.SelectedItems.Count == 0)
                return;

            var item = listViewColumns.SelectedItems[0];
            int index = item.Index;
            if (down && index >= listViewColumns.Items.Count - 1 ||
                !down && index <= 0)
                return;

            DesignBaseColumn col = item.Tag as DesignBaseColumn;
            int toIndex = down ? index + 1 : index - 1;
            listViewColumns.BeginUpdate();
            listViewColumns.Items.Remove(item);
            listViewColumns.Items.Insert(toIndex, item);
            ((DesignElementCollection)m_workCollection).Remove(col);
            (m_workCollection as DesignElementCollection).Insert(toIndex, col);
            item.Selected = true;
            listViewColumns.EndUpdate();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            if (m_workCollection as FormControlCollection != null)
            {
                MoveFormGridColumn(false);                
            }
            else if (m_workCollection as DesignElementCollection != null)
            {
                MoveDesignGridColumn(false);
            }
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            if (m_workCollection as FormControlCollection != null)
            {
                MoveFormGridColumn(true);
            }
            else if (m_workCollection as DesignElementCollection != null)
            {
                MoveDesignGridColumn(true);
            }
        }

        /// <summary>
        /// Rebuilds the property grid from the selected column. With no selection the bag stays
        /// empty and the grid shows nothing to edit; SelectCell then moves focus to the name entry
        /// by its localized label.
        /// </summary>
        private void listViewColumns_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_bag.Properties.Clear();

            if (((ListView)sender).SelectedItems.Count != 0)
            {
                if (m_workCollection as FormControlCollection != null)
                {
                    m_source = (sender as ListView).SelectedItems[0].Tag as FormBaseColumn;
                }
                else if (m_workCollection as DesignElementCollection != null)
                {
                    m_source = (sender as ListView).SelectedItems[0].Tag as DesignBaseColumn;
                }
                m_bag.GetObjectProperties(m_source);
            }
            propertyGridEx.SelectedObject = m_bag;
            propertyGridEx.SelectCell(Program.Language["Prop_Name"]);
        }

        private void propertyGridEx_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Routes each change by the localized label of the edited property, writes the value
            // to the selected column and refreshes the matching list cell. Labels with no branch
            // here change nothing on the column in this handler.
            if (listViewColumns.SelectedItems.Count != 0)
            {
                if (m_workCollection as FormControlCollection != null)
                {
                    FormBaseColumn col = (FormBaseColumn)listViewColumns.SelectedItems[0].Tag;

                    // A rename is handled only when the new value differs and UniqueHelper accepts
                    // it for the current configuration form; otherwise the column keeps its Id
                    // here.
                    if (e.ChangedItem.Label == Program.Language["Prop_Name"] && col.Id != (String)e.ChangedItem.Value && 
                        UniqueHelper.CanAddGridColumn(ConfigurationModule.Current as ConfigurationForm, (String)e.ChangedItem.Value, false))
                    {
                        // Rejected names are set back to the old value in the bag, so the grid
                        // shows the Id the column still has.
                        if (String.IsNullOrEmpty((String)e.ChangedItem.Value))
                        {
                            WindowManager.ShowInformationMessage(Program.Language["UN_IdCanNotBeEmpty"]);
                            m_bag.SetId((String)e.OldValue);
                            return;
                        }

                        // Ids must also be unique within this collection.
                        if (!(m_workCollection as FormControlCollection).CanAddItem((String)e.ChangedItem.Value))
                        {
                            WindowManager.ShowInformationMessage(Program.Language["UN_ExistNameMessage"]);
                            m_bag.SetId((String)e.OldValue);
                            return;
                        }
                        String name = (String)e.ChangedItem.Value;

                        col.Id = name;
                        listViewColumns.SelectedItems[0].SubItems[0].Text = name;
                    }
                    else if (e.ChangedItem.Label == Program.Language["Prop_View"])
                    {
                        col.View = e.ChangedItem.Value as View;
                        // The row shows the view as text, in the same way as when the list was
                        // loaded.
                        listViewColumns.SelectedItems[0].SubItems[1].Text = ((View)e.ChangedItem.Value).ToString(ConfigurationDocument.Current.MainDictionaryRU);
                    }
                    else if (e.ChangedItem.Label == Program.Language["Prop_Type"])
                    {
                        col.Type = (String)e.ChangedItem.Value;
                        listViewColumns.SelectedItems[0].SubItems[4].Text = ConfigurationTreeLanguage.GetCurrentLanguage().GetTypeName(col.Type);
                    } 
                    else if (e.ChangedItem.Label == Program.Language["Prop_ColumnLocation"])
                    {
                        // Grid columns and table-box columns use different location enums. Any
                        // column that is not a FormGridColumn is treated as a FormTableBoxColumn.
                        if (col as FormGridColumn != null)
                            (col as FormGridColumn).Location = (ColumnLocation)e.ChangedItem.Value;
                        else
                            (col as FormTableBoxColumn).Location = (TableBoxColumnLocation)e.ChangedItem.Value;
                    }
                    else if (e.ChangedItem.Label == Program.Language["Prop_DataMember"] )
                        (col as FormDataGridColumn).DataMember = (string)e.ChangedItem.Value;
                        
                    else if (e.ChangedItem.Label == Program.Language["Prop_GridBoxMultiline"])
                        (col as FormTableBoxColumn).Multiline = (bool)e.ChangedItem.Value;
                    else if (e.ChangedItem.Label == Program.Language["Prop_Category_Format"])
                        (col as FormTableBoxColumn).Format = (string)e.ChangedItem.Value;
                    else if (e.ChangedItem.Label == Program.Language["Prop_GridBoxData"])
                        (col as FormTableBoxColumn).Data = (string)e.ChangedItem.Value;
                    else if (e.ChangedItem.Label == Program.Language["Prop_GridBoxCheckData"])
                        (col as FormTableBoxColumn).CheckData = (string)e.ChangedItem.Value;
                    else if (e.ChangedItem.Label == Program.Language["Prop_GridBoxVerticalAlignment"])
                        (col as FormTableBoxColumn).VerticalAlignment = (VerticalAlignment)e.ChangedItem.Value;
                }
                else if (m_workCollection as DesignElementCollection != null)
                {

                    // Design-mode edits: width and visibility also update the row. The remaining
                    // branches set subtype-specific properties through as casts, which expect the
                    // selected column to be of that subtype.
                    DesignBaseColumn col = (DesignBaseColumn)listViewColumns.SelectedItems[0].Tag;

                    if (e.ChangedItem.Label == Program.Language["Prop_Width"])
                    {
                        col.ColumnWidth = e.ChangedItem.Value as ColumnWidth;
                        listViewColumns.SelectedItems[0].SubItems[2].Text = e.ChangedItem.Value.ToString();
                    }
                    else if (e.ChangedItem.Label == Program.Language["Prop_Visible"])
                    {
                        col.Visible = Convert.ToBoolean(e.ChangedItem.Value);
                        listViewColumns.SelectedItems[0].SubItems[3].Text = col.Visible ? Program.Language["PropValue_True"] : Program.Language["PropValue_False"];
                    }
                    else if (e.ChangedItem.Label == Program.Language["Prop_GridBoxMinimumWidth"])
                        (col as DesignTableBoxColumn).MinimumWidth = (int)e.ChangedItem.Value;
                    else if (e.ChangedItem.Label == Program.Language["Prop_GridBoxMaximumWidth"])
                        (col as DesignTableBoxColumn).MaximumWidth = (int)e.ChangedItem.Value;
                    else if (e.ChangedItem.Label == Program.Language["Prop_GridBoxMinimalHeight"])
                        (col as DesignTableBoxColumn).MinimalHeight = (int)e.ChangedItem.Value;
                    else if (e.ChangedItem.Label == Program.Language["Prop_GridBoxMaximalHeight"])
                        (col as DesignTableBoxColumn).MaximalHeight = (int)e.ChangedItem.Value;
                    else if (e.ChangedItem.Label == Program.Language["Prop_ShowIconInRow"])
                        (col as DesignGridTableColumn).ShowIconInRow = Convert.ToBoolean(e.ChangedItem.Value);
                    else if (e.ChangedItem.Label == Program.Language["Prop_ColumnHeaderIcon"])
                        col.Icon = (IconPointer)e.ChangedItem.Value;
                    else if (e.ChangedItem.Label == Program.Language["Prop_GridBoxCellHeight"])
                        (col as DesignTableBoxColumn).CellHeight = (int)e.ChangedItem.Value;
                    else if (e.ChangedItem.Label == Program.Language["Prop_GridBoxAutoCellHeight"])
                        (col as DesignTableBoxColumn).AutoCellHeight = (bool)e.ChangedItem.Value;
                }
            }
        }

        /// <summary>
        /// Insert and Delete work even while the buttons are disabled; the called methods check the
        /// mode themselves.
        /// </summary>
        private void listViewColumns_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Insert:
                    AddNewColumn();
                    break;
                case Keys.Delete:
                    RemoveSelectedColumn();
                    break;
            }
            
        }

        /// <summary>
        /// Creates a form column with a fresh unique Id and appends it to the list and the form
        /// collection. It also adds a linked design column to the matching table in every sibling
        /// form design. It does nothing for a design collection.
        /// </summary>
        private void AddNewColumn()
        {
            // Clears the old selection so that the selection of the new row below is the only one.
            listViewColumns.SelectedItems.Clear();
            if (m_workCollection as FormControlCollection != null)
            {
                // Asks the collection for an unused Id derived from the base column name.
                String columnName = (m_workCollection as IUniqItemCollection).GetNewItemId(FormBaseColumn.BaseNameValue);

                var currentGrid = (m_workCollection as FormControlCollection).Owner as FormGrid;
                FormBaseColumn col;

                // The subtype follows the owner grid. Data gives a data-grid column bound to the
                // editor's data source, Box gives a table-box column, and any other grid type, or
                // an owner that is not a FormGrid, gives a plain grid column.
                if (currentGrid != null && currentGrid.GridType == GridType.Data)
                {
                    col = new FormDataGridColumn(columnName, m_workCollection as FormControlCollection, _dataSource);
                }
                else if (currentGrid != null && currentGrid.GridType == GridType.Box)
                {
                    col = new FormTableBoxColumn(columnName);
                }
                else
                {
                    col = new FormGridColumn(columnName);
                }

                // The new column's view starts as text equal to its Id.
                col.View = new View(ViewType.Text, col.Id);
                String view = col.View.ToString(ConfigurationDocument.Current.MainDictionaryRU);
                String columnWidth = DesignGridTableColumn.DefaultWidth.ToString();
                String visible = Program.Language["PropValue_True"];
                String type = ConfigurationTreeLanguage.GetCurrentLanguage().GetTypeName(FormBaseColumn.DefaultType);

                ListViewItem item = new ListViewItem(new[] { columnName, view, columnWidth, visible, type });

                item.Name = col.Id;
                item.Tag = col;
                listViewColumns.Items.Add(item);
                (m_workCollection as FormControlCollection).Add(col);

                // Добавляем новый столбец в каждую таблицу и таблицу-бокс на форме 
                // (напр. если в гриде-1 идет добавление столбца, то столбец добавляется и в гриде-2, и в гриде-3, и в таблице-боксе).
                // Если в Owner не будут добавлены дизайнерские свойства для колонки грида (GALVAVO-30335), 
                // то и не будет свойств в дизайнере, и двойной щелчок по ним выдаст ошибку
                foreach (FormDesign design in FormDesign.CurrentFormDesign.Parent.Nodes)
                {
                    DesignElement dElement = design.Document.Find(m_gridId);
                    // A DesignGridTable gets a grid-table column; any other element found under
                    // this Id is cast to DesignTableBox.
                    if (dElement != null && dElement is DesignGridTable)
                    {
                        var gridColumn = new DesignGridTableColumn(columnName, (dElement as DesignGridTable).Elements);
                        // CommonProperty links the design column to the form column, so every
                        // design column created in this loop points at the same form column
                        // object.
                        gridColumn.CommonProperty = col;
                        (dElement as DesignGridTable).Elements.Add(gridColumn);
                    }
                    else if (dElement != null)
                    {
                        var tableBoxColumn = new DesignTableBoxColumn(columnName, (dElement as DesignTableBox).Elements);
                        tableBoxColumn.CommonProperty = col;
                        (dElement as DesignTableBox).Elements.Add(tableBoxColumn);
                    }
                }

                // Styling and selection come last, so the SelectedIndexChanged raised by selection
                // finds the column already in the collection.
                ApplyFormItemStyle(item);
                item.Selected = true;
            }
        }

        /// <summary>
        /// Removes the selected form column from the collection and from the matching container in
        /// each sibling design, then selects a neighbouring row.
        /// </summary>
        private void RemoveSelectedColumn()
        {
            if (listViewColumns.SelectedItems.Count == 0)
                return;

            var item = listViewColumns.SelectedItems[0];
            // The index is captured before removal so it can choose the next selection.
            int index = item.Index;

            if (m_workCollection as FormControlCollection != null)
            {
                FormBaseColumn col = item.Tag as FormBaseColumn;
                (m_workCollection as FormControlCollection).Remove(col);

                foreach (FormDesign design in FormDesign.CurrentFormDesign.Parent.Nodes)
                {
                    IElementContainer collection = design.Document.Find(m_gridId) as IElementContainer;
                    if ( collection != null)
                    {
                        DesignBaseColumn dCol = collection.Elements.Find(col.Id) as DesignBaseColumn;
                        collection.Elements.Remove(dCol);
                    }
                }
                
                listViewColumns.Items.Remove(item);
            }
            // If 3 rows exist and row 2 is removed, 2 rows remain, so index 2 equals the count and
            // steps back to 1. Removing the only row gives index 0, then -1, and nothing is
            // selected. For a design collection nothing is removed, and the same row is selected
            // again.
            if (index == listViewColumns.Items.Count)
                index--;
            if (index != -1)
                listViewColumns.Items[index].Selected = true;
        }

        /// <summary>
        /// KeyPreview is on, so these keys reach the form before the focused control.
        /// </summary>
        private void GridTableColumnCollectionPropertiesForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                // The form passes itself as the help source, and GetCommand supplies the topic.
                MainForm.ShowHelp(this, this);
                return;
            }
            if (e.KeyCode == Keys.Escape)
                Close();
        }

        #region ISupportsContextHelp Members

        /// <summary>
        /// Context-help topic for this editor.
        /// </summary>
        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand("ColumnsEditor");
        }
        #endregion

        /// <summary>
        /// Releases the designer-created components along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The list view's five headers are in the order Id, Text, Width, Visible,
        /// Type, which fixes the SubItems indexes used throughout. OK is the accept button, and key
        /// preview is on for F1 and Escape.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridTableColumnCollectionPropertiesForm));
            this.listViewColumns = new System.Windows.Forms.ListView();
            this.chID = new System.Windows.Forms.ColumnHeader();
            this.chText = new System.Windows.Forms.ColumnHeader();
            this.chWidth = new System.Windows.Forms.ColumnHeader();
            this.chVisible = new System.Windows.Forms.ColumnHeader();
            this.chType = new System.Windows.Forms.ColumnHeader();
            this.gbColumns = new System.Windows.Forms.GroupBox();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.propertyGridEx = new Configurator.UI.Components.PropertyGridEx.PropertyGridEx();
            this.gbColumns.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewColumns
            // 
            this.listViewColumns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chID,
            this.chText,
            this.chWidth,
            this.chVisible,
            this.chType});
            this.listViewColumns.FullRowSelect = true;
            this.listViewColumns.HideSelection = false;
            this.listViewColumns.Location = new System.Drawing.Point(6, 19);
            this.listViewColumns.MultiSelect = false;
            this.listViewColumns.Name = "listViewColumns";
            this.listViewColumns.Size = new System.Drawing.Size(429, 268);
            this.listViewColumns.TabIndex = 0;
            this.listViewColumns.UseCompatibleStateImageBehavior = false;
            this.listViewColumns.View = System.Windows.Forms.View.Details;
            this.listViewColumns.SelectedIndexChanged += new System.EventHandler(this.listViewColumns_SelectedIndexChanged);
            this.listViewColumns.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewColumns_KeyDown);
            // 
            // chID
            // 
            this.chID.Text = "Id";
            this.chID.Width = 110;
            // 
            // chText
            // 
            this.chText.Text = "Text";
            this.chText.Width = 90;
            // 
            // chWidth
            // 
            this.chWidth.Text = "Width";
            this.chWidth.Width = 64;
            // 
            // chVisible
            // 
            this.chVisible.Text = "Visible";
            this.chVisible.Width = 65;
            // 
            // chType
            // 
            this.chType.Text = "Type";
            this.chType.Width = 90;
            // 
            // gbColumns
            // 
            this.gbColumns.Controls.Add(this.btnDown);
            this.gbColumns.Controls.Add(this.btnUp);
            this.gbColumns.Controls.Add(this.btnRemove);
            this.gbColumns.Controls.Add(this.btnAdd);
            this.gbColumns.Controls.Add(this.listViewColumns);
            this.gbColumns.Location = new System.Drawing.Point(12, 12);
            this.gbColumns.Name = "gbColumns";
            this.gbColumns.Size = new System.Drawing.Size(441, 322);
            this.gbColumns.TabIndex = 1;
            this.gbColumns.TabStop = false;
            this.gbColumns.Text = "Columns";
            // 
            // btnDown
            // 
            this.btnDown.Image = Configurator.Properties.Resources.DownArrow;
            this.btnDown.Location = new System.Drawing.Point(412, 293);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(23, 23);
            this.btnDown.TabIndex = 4;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Image = Configurator.Properties.Resources.UpArrow;
            this.btnUp.Location = new System.Drawing.Point(383, 293);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(23, 23);
            this.btnUp.TabIndex = 3;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(87, 293);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(6, 293);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(653, 311);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(77, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // propertyGridEx
            // 
            this.propertyGridEx.Location = new System.Drawing.Point(459, 12);
            this.propertyGridEx.Name = "propertyGridEx";
            this.propertyGridEx.Size = new System.Drawing.Size(272, 293);
            this.propertyGridEx.TabIndex = 5;
            this.propertyGridEx.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGridEx_PropertyValueChanged);
            // 
            // GridTableColumnCollectionPropertiesForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(742, 346);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.propertyGridEx);
            this.Controls.Add(this.gbColumns);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "GridTableColumnCollectionPropertiesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Columns Editor";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridTableColumnCollectionPropertiesForm_KeyDown);
            this.gbColumns.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
