/*
 * Edits a list of icon wrappers held in bsIcons and shown in the grid. When exactly one row is
 * selected, the six size buttons, their warning markers and the transparent-color button are bound
 * one way to that item's properties. Any other selection unbinds and disables them. A duplicated
 * Id is tracked as two row positions: cell validation sets them, CurrentCellChanged keeps the user
 * on the conflicting row, row removal and a clearing import reset them, and FormClosing uses them
 * to refuse OK. Reordering suspends binding refresh through a counter and refreshes once at the
 * end. Add, import, delete, find and per-size export work on the current or selected rows.
 */
#region Using directives
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Configurator.Utils.Icons;
using Configurator.UI.Utils;
using System.Collections.Generic;
#endregion

namespace Configurator.UI.Forms
{
    /// <summary>
    /// Presents UI to create and edit images collection.
    /// </summary>
    public partial class ImagesCollectionEditor : Form, ISupportsContextHelp
    {
        #region Fields
        /// <summary>
        /// Denotes whether binding mechanism is locked.
        /// </summary>
        private int _bindingUpdateMutex = 0;

        /// <summary>
        /// Denotes index of curently edited id. -1 if there is no duplications in ids for all images.
        /// </summary>
        private int conflictedIdPosition = -1;

        /// <summary>
        /// Denotes index of duplication of id of curently edited id. -1 if there is no duplications in ids for all images.
        /// </summary>
        private int duplicateIdPosition = -1;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes new instance of the <see cref="ImagesCollectionEditor"/> class.
        /// </summary>
        public ImagesCollectionEditor()
        {
            InitializeComponent();
            // SetComponentText needs the controls that InitializeComponent has just created, so it
            // must run after it. It replaces the designer texts with localized strings.
            SetComponentText();

            // A null value makes the setter install an empty ConfigurationIconWrapperCollection,
            // so bsIcons has a data source before BindControls adds bindings to its item
            // properties.
            Icons = null;
            BindControls();
            // Each size warning marker is moved inside its button so that it is drawn over the
            // button face. The two-argument overload puts it in the button's lower-left corner.
            ChangePictureboxParent(pictureBoxWarning16, btnIcon16x16);
            ChangePictureboxParent(pictureBoxWarning32, btnIcon32x32);
            ChangePictureboxParent(pictureBoxWarning48, btnIcon48x48);
            ChangePictureboxParent(pictureBoxWarning72, btnIcon72x72);
            ChangePictureboxParent(pictureBoxWarning96, btnIcon96x96);
            ChangePictureboxParent(pictureBoxWarning144, btnIcon144x144);
            // The transparent-color marker goes at the right end of its button, vertically
            // centred. With the designer sizes, x = 96 - 16 - 5 = 75 and y = (25 - 16) / 2 = 4,
            // using integer division.
            ChangePictureboxParent(pbWarningTransparentColor, btnTransparentColor,
                new System.Drawing.Point(btnTransparentColor.Width - pbWarningTransparentColor.Width - 5,
                    (btnTransparentColor.Height - pbWarningTransparentColor.Height) / 2));
        }

        private void ChangePictureboxParent(System.Windows.Forms.PictureBox pictureBox, Button owner)
        {
            // The default spot is inset 5 px from the owner's bottom-left corner. For a 56 px high
            // button and a 16 px marker, that is (5, 56 - 16 - 5) = (5, 35).
            ChangePictureboxParent(pictureBox, owner, new System.Drawing.Point(5, owner.Height - pictureBox.Height - 5));
        }

        private void ChangePictureboxParent(System.Windows.Forms.PictureBox pictureBox, Button owner, System.Drawing.Point location)
        {
            // Location is assigned before Parent, so the point is read in the new parent's
            // coordinates once the marker is reparented.
            pictureBox.Location = location;
            pictureBox.Parent = owner;
        }

        private void ImagesCollectionEditor_Load(object sender, EventArgs e)
        {
            // Only the six size markers start hidden here. The transparent-color marker keeps its
            // designer visibility until a binding or UnbindControls changes it.
            pictureBoxWarning16.Visible = pictureBoxWarning32.Visible = pictureBoxWarning48.Visible =
            pictureBoxWarning144.Visible = pictureBoxWarning96.Visible = pictureBoxWarning72.Visible = false;
        }

        #endregion

        #region Methods

        private void SetComponentText()
        {
            // Every visible text comes from Program.Language by key. A key lookup replaces each
            // designer caption and tooltip, including the designer's own tooltip on
            // pbWarningTransparentColor.
            this.Text = Program.Language["ICE_Caption"];
            buttonAdd.Text = Program.Language["ICE_ButtonAdd"];
            buttonCancel.Text = Program.Language["btnCancel"];
            buttonDelete.Text = Program.Language["ICE_ButtonDelete"];
            buttonImport.Text = Program.Language["ICE_ButtonImport"];
            buttonOK.Text = Program.Language["btnOk"];
            groupBoxIconImages.Text = Program.Language["ICE_GroupBoxIconImages"];
            groupBoxIconProperties.Text = Program.Language["ICE_GroupBoxIconProperties"];
            labelTransparentColor.Text = Program.Language["ICE_LabelIconTransparentColor"];
            gbSearch.Text = Program.Language["ICE_gbSearch"];
            buttonExport16.Text = buttonExport32.Text = buttonExport48.Text = buttonExport72.Text = 
                buttonExport96.Text = buttonExport144.Text = Program.Language["ICE_ButtonExport"];

            toolTips.SetToolTip(btnTransparentColor, Program.Language["ICE_PressToChangeTransparentColor"]);
            toolTips.SetToolTip(btnIcon16x16, Program.Language["ICE_PressToChangeImage"]);
            toolTips.SetToolTip(btnIcon32x32, Program.Language["ICE_PressToChangeImage"]);
            toolTips.SetToolTip(btnIcon48x48, Program.Language["ICE_PressToChangeImage"]);
            toolTips.SetToolTip(btnIcon72x72, Program.Language["ICE_PressToChangeImage"]);
            toolTips.SetToolTip(btnIcon96x96, Program.Language["ICE_PressToChangeImage"]);
            toolTips.SetToolTip(btnIcon144x144, Program.Language["ICE_PressToChangeImage"]);
            toolTips.SetToolTip(pictureBoxWarning16, Program.Language["ICE_ImageTransformed"]);
            toolTips.SetToolTip(pictureBoxWarning32, Program.Language["ICE_ImageTransformed"]);
            toolTips.SetToolTip(pictureBoxWarning48, Program.Language["ICE_ImageTransformed"]);
            toolTips.SetToolTip(pictureBoxWarning72, Program.Language["ICE_ImageTransformed"]);
            toolTips.SetToolTip(pictureBoxWarning96, Program.Language["ICE_ImageTransformed"]);
            toolTips.SetToolTip(pictureBoxWarning144, Program.Language["ICE_ImageTransformed"]);
            toolTips.SetToolTip(this.pbWarningTransparentColor, Program.Language["ICE_TransparentColorAutoset"]);

            // Columns are looked up by their Name. Renaming a designer column's Name without
            // changing these strings would break this lookup.
            dataGridView.Columns["colIndex"].HeaderText = Program.Language["ICE_ColumnIndex"];
            dataGridView.Columns["colIcon"].HeaderText = Program.Language["ICE_ColumnIcon"];
            dataGridView.Columns["colTransparentColor"].HeaderText = Program.Language["ICE_ColumnTransparentColor"];
            dataGridView.Columns["colIconId"].HeaderText = Program.Language["ICE_ColumnIconId"];
        }

        /// <summary>
        /// Binds value of each picturebox to null if dataGridView has multiple selected rows.
        /// Binds value of each picturebox to correct properties of current selected row if dataGridView has only 1 selected row.
        /// </summary>
        private void BindControls()
        {
            // While an Id conflict is recorded, this does nothing and the controls stay as they
            // are. DataSourceUpdateMode.Never makes every binding one way, so a change in a
            // control is never written back. Images are changed only through AddIcon, which writes
            // to the wrapper and then refreshes.
            if (conflictedIdPosition < 0)
            {
                buttonExport16.Enabled = true;
                btnIcon16x16.Enabled = true;
                //Bindings for Image16
                BindControl(btnIcon16x16, new System.Windows.Forms.Binding(
                    "Image",
                    bsIcons,
                    "Image16",
                    false,
                    System.Windows.Forms.DataSourceUpdateMode.Never));

                buttonExport32.Enabled = true;
                btnIcon32x32.Enabled = true;
                //Bindings for Image32
                BindControl(btnIcon32x32, new System.Windows.Forms.Binding(
                    "Image",
                    bsIcons,
                    "Image32",
                    false,
                    System.Windows.Forms.DataSourceUpdateMode.Never));

                buttonExport48.Enabled = true;
                btnIcon48x48.Enabled = true;
                //Bindings for Image48
                BindControl(btnIcon48x48, new System.Windows.Forms.Binding(
                    "Image",
                    bsIcons,
                    "Image48",
                    false,
                    System.Windows.Forms.DataSourceUpdateMode.Never));

                buttonExport72.Enabled = true;
                btnIcon72x72.Enabled = true;
                //Bindings for Image72
                BindControl(btnIcon72x72, new System.Windows.Forms.Binding(
                    "Image",
                    bsIcons,
                    "Image72Min",
                    false,
                    System.Windows.Forms.DataSourceUpdateMode.Never));

                // The 72, 96 and 144 buttons display the "...Min" properties. AddIcon writes, and
                // export saves, Image72, Image96 and Image144.
                buttonExport96.Enabled = true;
                btnIcon96x96.Enabled = true;
                //Bindings for Image96
                BindControl(btnIcon96x96, new System.Windows.Forms.Binding(
                    "Image",
                    bsIcons,
                    "Image96Min",
                    false,
                    System.Windows.Forms.DataSourceUpdateMode.Never));

                buttonExport144.Enabled = true;
                btnIcon144x144.Enabled = true;
                //Bindings for Image144
                BindControl(btnIcon144x144, new System.Windows.Forms.Binding(
                    "Image",
                    bsIcons,
                    "Image144Min",
                    false,
                    System.Windows.Forms.DataSourceUpdateMode.Never));

                //Bindings for image warnings
                BindControl(pictureBoxWarning16, new System.Windows.Forms.Binding(
                    "Visible",
                    bsIcons,
                    "Image16Transformed",
                    false,
                    System.Windows.Forms.DataSourceUpdateMode.Never,
                    false));

                // The sixth constructor argument is the binding's null value. For every warning
                // binding, a null "...Transformed" or "TransparentColorCalculated" value therefore
                // shows as hidden instead of failing to convert.
                BindControl(pictureBoxWarning32, new System.Windows.Forms.Binding(
                    "Visible",
                    bsIcons,
                    "Image32Transformed",
                    false,
                    System.Windows.Forms.DataSourceUpdateMode.Never,
                    false));

                BindControl(pictureBoxWarning48, new System.Windows.Forms.Binding(
                    "Visible",
                    bsIcons,
                    "Image48Transformed",
                    false,
                    System.Windows.Forms.DataSourceUpdateMode.Never,
                    false));

                BindControl(pictureBoxWarning72, new System.Windows.Forms.Binding(
                    "Visible",
                    bsIcons,
                    "Image72Transformed",
                    false,
                    System.Windows.Forms.DataSourceUpdateMode.Never,
                    false));

                BindControl(pictureBoxWarning96, new System.Windows.Forms.Binding(
                    "Visible",
                    bsIcons,
                    "Image96Transformed",
                    false,
                    System.Windows.Forms.DataSourceUpdateMode.Never,
                    false));

                BindControl(pictureBoxWarning144, new System.Windows.Forms.Binding(
                    "Visible",
                    bsIcons,
                    "Image144Transformed",
                    false,
                    System.Windows.Forms.DataSourceUpdateMode.Never,
                    false));

                //Bindings for Icon transparent color properties.
                BindControl(btnTransparentColor, new System.Windows.Forms.Binding(
                    "LegendColor",
                    bsIcons,
                    "TransparentColor",
                    false,
                    System.Windows.Forms.DataSourceUpdateMode.Never));

                // The warning on the color button is shown when the current item reports that its
                // transparent color was calculated.
                BindControl(pbWarningTransparentColor, new System.Windows.Forms.Binding(
                    "Visible",
                    bsIcons,
                    "TransparentColorCalculated",
                    false,
                    System.Windows.Forms.DataSourceUpdateMode.Never,
                    false));
            }
        }

        /// <summary>
        /// Creates binding for control, removes existing binding with specified property name if such exists.
        /// </summary>
        /// <param name="control">Control for which binding is being created.</param>
        /// <param name="binding">Binding instance which contains all the required information.</param>
        private static void BindControl(System.Windows.Forms.Control control, System.Windows.Forms.Binding binding)
        {
            // A ControlBindingsCollection rejects a second binding to the same property, so any
            // existing one is removed first. This lets BindControls run again on every selection
            // change. Null arguments are ignored.
            if (control != null && binding != null)
            {
                System.Windows.Forms.Binding curBinding = control.DataBindings[binding.PropertyName];
                if (curBinding != null)
                {
                    control.DataBindings.Remove(curBinding);
                }
                control.DataBindings.Add(binding);
            }
        }

        /// <summary>
        /// Unbinds properties of preview pictureboxes, sets Image property of each picturebox to null.
        /// </summary>
        private void UnbindControls()
        {
            // Like BindControls, this is a no-op while a conflict is recorded. Otherwise it
            // disables the size and export buttons, clears the button images and hides all seven
            // warning markers.
            if (conflictedIdPosition < 0)
            {
                buttonExport16.Enabled = false;
                btnIcon16x16.Enabled = false;
                //Removing bindings, setting value to null for Image16, Image32, Image48
                UnbindControl(btnIcon16x16, "Image", null);

                buttonExport32.Enabled = false;
                btnIcon32x32.Enabled = false;
                UnbindControl(btnIcon32x32, "Image", null);

                buttonExport48.Enabled = false;
                btnIcon48x48.Enabled = false;
                UnbindControl(btnIcon48x48, "Image", null);

                buttonExport72.Enabled = false;
                btnIcon72x72.Enabled = false;
                UnbindControl(btnIcon72x72, "Image", null);

                buttonExport96.Enabled = false;
                btnIcon96x96.Enabled = false;
                UnbindControl(btnIcon96x96, "Image", null);

                buttonExport144.Enabled = false;
                btnIcon144x144.Enabled = false;
                UnbindControl(btnIcon144x144, "Image", null);

                //Binding 'Visible' property to false of each picturebox warning.
                UnbindControl(pictureBoxWarning16, "Visible", false);
                UnbindControl(pictureBoxWarning32, "Visible", false);
                UnbindControl(pictureBoxWarning48, "Visible", false);
                UnbindControl(pictureBoxWarning96, "Visible", false);
                UnbindControl(pictureBoxWarning72, "Visible", false);
                UnbindControl(pictureBoxWarning144, "Visible", false);

                //Binding 'Visible' property to false of warning of transparent color.
                UnbindControl(pbWarningTransparentColor, "Visible", false);
            }
        }

        private enum Nothing
        {
            Value
        }

        /// <summary>
        /// Removes binding for specified control and sets new value.
        /// </summary>
        /// <param name="control">Control, from which binding shall be removed.</param>
        /// <param name="propertyName">Name of the property to be rebound.</param>
        /// <param name="value">Value, to be applied to the control's property.</param>
        private void UnbindControl(System.Windows.Forms.Control control, string propertyName, object value)
        {
            // If the control has no binding for propertyName, nothing is removed and value is not
            // applied.
            System.Windows.Forms.Binding curBinding = control.DataBindings[propertyName];
            if (curBinding != null)
            {
                control.DataBindings.Remove(curBinding);
                if (value != (object)Nothing.Value)
                {
                    // The property is set by name through reflection, so propertyName must be a
                    // public property of the control's runtime type.
                    control.GetType().GetProperty(propertyName).SetValue(control, value, null);
                }
            }
        }

        /// <summary>
        /// Update control bindings depending on current selection.
        /// </summary>
        private void UpdateBinding()
        {
            // While SuspendBindingUpdate calls outnumber ResumeBindingUpdate calls, selection
            // changes do not rebind. Zero selected rows and several selected rows both unbind;
            // exactly one binds.
            if (_bindingUpdateMutex > 0)
                return;

            if (dataGridView.SelectedRows.Count != 1)
                UnbindControls();
            else
                BindControls();
        }

        private void SuspendBindingUpdate()
        {
            // This is a nesting counter. Suspending twice needs two resumes before UpdateBinding
            // acts again.
            _bindingUpdateMutex++;
        }

        private void ResumeBindingUpdate()
        {
            // The counter never drops below zero. UpdateBinding is called on every resume but
            // returns early until the count is back to zero. For example, counts 2 → 1 do nothing,
            // and 1 → 0 rebinds.
            if (_bindingUpdateMutex > 0)
                _bindingUpdateMutex--;
            UpdateBinding();
        }

        #endregion Methods

        #region Properties
        public ConfigurationIconWrapperCollection Icons
        {
            get
            {
                // The cast assumes bsIcons.DataSource was set through this property. Because the
                // setter swaps null for an empty collection, the getter returns the instance
                // assigned here or that empty collection.
                return (ConfigurationIconWrapperCollection)bsIcons.DataSource;
            }
            set
            {
                if (value != null)
                {
                    bsIcons.DataSource = value;
                }
                else
                {
                    bsIcons.DataSource = new ConfigurationIconWrapperCollection();
                }
            }
        }
        #endregion Properties

        #region Event methods

        /// <summary>
        /// Validates pattern for Id column.
        /// </summary>
        private void dataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only Id cells are checked. The edited text is compared, ignoring case, with every
            // other row's non-empty Id. Validation is not cancelled, so the edit is committed and
            // the conflict is enforced elsewhere. For example, with rows "Home" and "Edit", typing
            // "home" into row 1 gives duplicateIdPosition = 0 and conflictedIdPosition = 1.
            if (e.ColumnIndex == colIconId.Index)
            {
                IEnumerable<ConfigurationIconWrapper> icons = bsIcons.DataSource as IEnumerable<ConfigurationIconWrapper>;
                // The lambda's index is the item's position in the data source, and it is compared
                // with the grid row index to skip the row being edited.
                IEnumerable<ConfigurationIconWrapper> matchesList = icons.Where((icon, index) => (index != e.RowIndex && !string.IsNullOrEmpty(icon.Id) && icon.Id.Equals((string)e.FormattedValue, StringComparison.OrdinalIgnoreCase)));
                if (matchesList.Count() > 0)
                {
                    // Only the first matching row is recorded as the duplicate, even when several
                    // rows share the Id.
                    duplicateIdPosition = icons.ToList().IndexOf(matchesList.First());
                    conflictedIdPosition = e.RowIndex;
                    ShowDuplicationErrorText();
                }
                else
                {
                    // When the edited Id is unique, the error marks on both previously recorded
                    // rows are cleared before the positions go back to -1.
                    if (duplicateIdPosition >= 0)
                    {
                        dataGridView["colIconId", duplicateIdPosition].ErrorText = string.Empty;
                    }
                    if (conflictedIdPosition >= 0)
                    {
                        dataGridView["colIconId", conflictedIdPosition].ErrorText = string.Empty;
                    }

                    duplicateIdPosition = -1;
                    conflictedIdPosition = -1;
                }
            }
        }

        /// <summary>
        /// Resets properties duplicateIdPosition and conflicedIdPosition if duplicated Id is removed.
        /// </summary>
        private void dataGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // This acts only while both positions are set. When one row of the pair is deleted,
            // the other row's error text is cleared at its index after the removal. For example,
            // with conflicted = 5 and duplicate = 2, removing row 2 clears row 5 - 1 = 4, and
            // removing row 5 clears row 2. Removing any other row leaves both positions unchanged.
            if (conflictedIdPosition >= 0 && duplicateIdPosition >= 0)
            {
                int errorTextPosition = -1;
                if (e.RowIndex == conflictedIdPosition)
                {
                    errorTextPosition = duplicateIdPosition - (e.RowIndex >= duplicateIdPosition ? 0 : 1);
                }
                else if (e.RowIndex == duplicateIdPosition)
                {
                    errorTextPosition = conflictedIdPosition - (e.RowIndex >= conflictedIdPosition ? 0 : 1);
                }
                else
                {
                    return;
                }

                this.duplicateIdPosition = this.conflictedIdPosition = -1;

                // The bounds check keeps the indexer from addressing a row past the end of the
                // shortened grid.
                if (errorTextPosition >= 0 && errorTextPosition < dataGridView.RowCount)
                {
                    dataGridView["colIconId", errorTextPosition].ErrorText = string.Empty;
                }
            }
        }

        /// <summary>
        /// Keeps the current position on the row with conflicting id while the conflict exists.
        /// </summary>
        private void dataGridView_CurrentCellChanged(object sender, EventArgs e)
        {
            // While a conflict exists, any move of the current cell to another row is undone by
            // setting bsIcons.Position back to the conflicted row.
            if (conflictedIdPosition >= 0 && bsIcons.Position != conflictedIdPosition && conflictedIdPosition < bsIcons.Count)
            {
                // Setting Position and resetting bindings can raise grid events that rewrite the
                // two positions. They are saved and restored so the conflict survives the reset,
                // and the error marks are then shown again on both cells.
                int savedConflictedPosition = conflictedIdPosition;
                int savedDuplicatePosition = duplicateIdPosition;
                bsIcons.Position = conflictedIdPosition;
                bsIcons.ResetBindings(false);
                conflictedIdPosition = savedConflictedPosition;
                duplicateIdPosition = savedDuplicatePosition;
                ShowDuplicationErrorText();
            }
        }

        private void ShowDuplicationErrorText()
        {
            // Both cells get the same localized message. Nothing is shown unless both positions
            // are set.
            if (duplicateIdPosition >= 0 && conflictedIdPosition >= 0)
            {
                dataGridView["colIconId", duplicateIdPosition].ErrorText = dataGridView["colIconId", conflictedIdPosition].ErrorText =
                    Program.Language["ICE_NotUniqueIconId"];
            }
        }

        /// <summary>
        /// Validates closing of the form on Cancel.
        /// </summary>
        /// <param name="sender">Form itslef.</param>
        /// <param name="e">Arguments, containing reason of form closing.</param>
        private void ImagesCollectionEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing through the OK button (DialogResult OK with CloseReason.None) is refused
            // while a duplicate Id is recorded. Cancel, the close box and other close reasons are
            // not blocked.
            if ((e.CloseReason == CloseReason.None) && (DialogResult == DialogResult.OK) && (conflictedIdPosition >= 0))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Removes multiple selection of form and updates bindings.
        /// </summary>
        private void dataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // During a conflict, every selected row except the first entry of SelectedRows is
            // deselected. With a conflict, BindControls and UnbindControls leave the controls
            // unchanged anyway.
            if (conflictedIdPosition >= 0 && dataGridView.SelectedRows.Count != 1)
            {
                for (int i = 1; i < dataGridView.SelectedRows.Count; i++)
                {
                    dataGridView.SelectedRows[i].Selected = false;
                }
            }
            UpdateBinding();
        }

        private void dataGridView_KeyUp(object sender, KeyEventArgs e)
        {
            // The grid has AllowUserToDeleteRows set to false, so the Delete key reaches
            // RemoveSelectedRows and its confirmations instead of the grid's own deletion.
            if (e.KeyCode == Keys.Delete)
            {
                RemoveSelectedRows();
            }
        }

        #region Pictureboxes click handlers
        private void pictureBox16_Click(object sender, EventArgs e)
        {
            // Each size button does nothing when bsIcons has no current item. Otherwise it opens
            // the file picker for that one size of the current icon.
            if (bsIcons.Current != null)
            {
                AddIcon((ConfigurationIconWrapper)bsIcons.Current, IconSize.Icon16x16);
            }
        }

        private void pictureBox32_Click(object sender, EventArgs e)
        {
            if (bsIcons.Current != null)
            {
                AddIcon((ConfigurationIconWrapper)bsIcons.Current, IconSize.Icon32x32);
            }
        }

        private void pictureBox48_Click(object sender, EventArgs e)
        {
            if (bsIcons.Current != null)
            {
                AddIcon((ConfigurationIconWrapper)bsIcons.Current, IconSize.Icon48x48);
            }
        }

        private void pictureBox72_Click(object sender, EventArgs e)
        {
            if (bsIcons.Current != null)
            {
                AddIcon((ConfigurationIconWrapper)bsIcons.Current, IconSize.Icon72x72);
            }
        }

        private void pictureBox96_Click(object sender, EventArgs e)
        {
            if (bsIcons.Current != null)
            {
                AddIcon((ConfigurationIconWrapper)bsIcons.Current, IconSize.Icon96x96);
            }
        }

        private void pictureBox144_Click(object sender, EventArgs e)
        {
            if (bsIcons.Current != null)
            {
                AddIcon((ConfigurationIconWrapper)bsIcons.Current, IconSize.Icon144x144);
            }
        }

        /// <summary>
        /// This replaces one size image of the given wrapper with a picture that the user picks.
        /// The switch has no default branch, so an unlisted size loads the file and changes
        /// nothing.
        /// </summary>
        private void AddIcon(ConfigurationIconWrapper icon, IconSize iconSize)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = string.Format("{0}|*.png|{1}|*.jpg|{2}|*.bmp|{3}|*.png;*.jpg;*.bmp", 
                Program.Language["IIF_PNGFiles"], 
                Program.Language["IIF_JPEGFiles"], 
                Program.Language["IIF_BMPFiles"], 
                Program.Language["IIF_AllSupportedFormats"]);
            ofd.FilterIndex = 0;
            ofd.RestoreDirectory = true;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The loaded image exists only inside this using block. It is disposed after
                    // the matching property has been set and the currency manager has been
                    // refreshed.
                    using (Image img = Image.FromFile(ofd.FileName))
                    {
                        switch (iconSize)
                        {
                            case IconSize.Icon16x16:
                                icon.Image16 = img;
                                break;
                            case IconSize.Icon32x32:
                                icon.Image32 = img;
                                break;
                            case IconSize.Icon48x48:
                                icon.Image48 = img;
                                break;
                            case IconSize.Icon72x72:
                                icon.Image72 = img;
                                break;
                            case IconSize.Icon96x96:
                                icon.Image96 = img;
                                break;
                            case IconSize.Icon144x144:
                                icon.Image144 = img;
                                break;
                        }

                        // Because the bindings never push values back, Refresh re-reads the list
                        // so that the grid row and the bound buttons show the new image.
                        bsIcons.CurrencyManager.Refresh();
                    }
                }
                catch (OutOfMemoryException)
                {
                    // Image.FromFile reports an invalid or unsupported image file as
                    // OutOfMemoryException, so that case gets the wrong-format message. Any other
                    // failure shows its exception text.
                    WindowManager.ShowErrorMessage(Program.Language["IIF_WrongFileFormat"], WindowManager.AdditionalInfoElementType.None);
                }
                catch (Exception ex)
                {
                    WindowManager.ShowErrorMessage(string.Format("{0} {1}", Program.Language["ICE_OpenFileImageError"], ex.Message), WindowManager.AdditionalInfoElementType.None);
                }
            }
        }
        #endregion

        #region Buttons click handler (Add, Remove, Import, Transparent color, Identifiers change).

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = string.Format("{0}|*.png|{1}|*.jpg|{2}|*.bmp|{3}|*.png;*.jpg;*.bmp",
                Program.Language["IIF_PNGFiles"],
                Program.Language["IIF_JPEGFiles"],
                Program.Language["IIF_BMPFiles"],
                Program.Language["IIF_AllSupportedFormats"]);
            // FilterIndex is 1-based. The filter string has four description/pattern pairs, so 4
            // preselects the combined "*.png;*.jpg;*.bmp" entry.
            ofd.FilterIndex = 4;
            ofd.RestoreDirectory = true;
            ofd.Multiselect = true;

            if (ofd.ShowDialog() == DialogResult.OK && ofd.FileNames.Length > 0)
            {
                try
                {
                    List<int> pos = new List<int>();

                    foreach (string file in ofd.FileNames)
                    {
                        // Each file becomes a new wrapper with an empty Id and Color.Empty,
                        // created with the collection itself. bsIcons.Add returns the index of the
                        // new row. If a later file fails, the files added before it stay in the
                        // list and the selection step is skipped.
                        ConfigurationIconWrapper icon = new ConfigurationIconWrapper(string.Empty, Color.Empty, Image.FromFile(file), (IList)bsIcons.DataSource);
                        pos.Add(bsIcons.Add(icon));
                    }

                    // For example, adding three files to a five-item list gives pos = [5, 6, 7].
                    // The current position becomes 7 and rows 5 to 7 are selected. With one file,
                    // SelectRows only sets the position again.
                    bsIcons.Position = pos.Last();
                    this.SelectRows(pos.ToArray());
                }
                catch (OutOfMemoryException)
                {
                    WindowManager.ShowErrorMessage(Program.Language["IIF_WrongFileFormat"], WindowManager.AdditionalInfoElementType.None);
                }
                catch (Exception ex)
                {
                    WindowManager.ShowErrorMessage(string.Format("{0} {1}", Program.Language["ICE_OpenFileImageError"], ex.Message), WindowManager.AdditionalInfoElementType.None);
                }
            }
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            // ImportIconsForm is shown with ShowDialog, which returns a nullable bool, and it is
            // given this form's window handle as its owner through WindowInteropHelper.
            ImportIconsForm form = new ImportIconsForm();
            System.Windows.Interop.WindowInteropHelper helper =
                new System.Windows.Interop.WindowInteropHelper(form);
            helper.Owner = this.Handle;
            if (form.ShowDialog() == true)
            {
                if (form.ClearBeforeImport)
                {
                    // Clearing the list also drops any recorded conflict, because both of its rows
                    // are gone.
                    this.bsIcons.Clear();
                    this.duplicateIdPosition = this.conflictedIdPosition = -1;
                }
                // If no icons were chosen for any size, nothing is imported, even though a requested
                // clear has already happened.
                if (form.Icons16 == null && form.Icons32 == null && form.Icons48 == null && form.Icons72 == null && form.Icons96 == null && form.Icons144 == null)
                    return;

                ((ConfigurationIconWrapperCollection)this.bsIcons.DataSource).Import(form.Icons16, form.Icons32,
                    form.Icons48, form.Icons72, form.Icons96, form.Icons144, null);
                // The collection was changed directly rather than through bsIcons, so bindings are
                // reset to make the grid re-read it.
                this.bsIcons.ResetBindings(false);

                int oldPos = this.bsIcons.Position;
                int oldTop = dataGridView.FirstDisplayedScrollingRowIndex;
                // The earlier current row and scroll offset are restored only when the list was
                // not cleared. Each index is checked against the new row count first.
                if (!form.ClearBeforeImport)
                {
                    if (oldPos >= 0 && oldPos < this.bsIcons.Count)
                    {
                        this.bsIcons.Position = oldPos;
                    }
                    if (oldTop >= 0 && oldTop < this.dataGridView.RowCount)
                    {
                        this.dataGridView.FirstDisplayedScrollingRowIndex = oldTop;
                    }
                }
                this.bsIcons.ResumeBinding();

                // Any conflict still recorded gets its error marks applied again on the grid.
                ShowDuplicationErrorText();
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            RemoveSelectedRows();
            // Focus goes back to the grid so that keyboard navigation and the Delete key keep
            // working after the button click.
            dataGridView.Focus();
        }

        private void btnTransparentColor_Click(object sender, EventArgs e)
        {
            if (bsIcons.Current != null)
            {
                ColorDialog cd = new ColorDialog();
                // The dialog starts from the color the button currently shows. That is the current
                // item's color while exactly one row is bound, and whatever was left on the button
                // otherwise.
                cd.Color = btnTransparentColor.LegendColor;
                if (cd.ShowDialog() == DialogResult.OK)
                {
                    SetTransparentColors(cd.Color);
                }
            }
        }

        #endregion

        #region Two arrows click handlers

        private void SetTransparentColors(System.Drawing.Color color)
        {
            // The color goes to every selected row, not only the current one. The grid row index
            // is used as the bsIcons index for ResetItem, which redraws that row and its bound
            // controls.
            foreach (DataGridViewRow row in dataGridView.SelectedRows)
            {
                if (row.DataBoundItem is ConfigurationIconWrapper)
                {
                    ((ConfigurationIconWrapper)row.DataBoundItem).TransparentColor = color;
                    this.bsIcons.ResetItem(row.Index);
                }
            }
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            if (dataGridView.SelectedRows.Count > 0)
            {
                // Rows are taken top to bottom. Each movable row moves up by shifting the item
                // above it down, which returns that item's new index (the selected row's old
                // index); subtracting one gives the selected item's new index. For example, with
                // rows 2 and 3 selected, row 2 gives 1 and row 3 gives 2.
                IOrderedEnumerable<DataGridViewRow> rows = dataGridView.SelectedRows.Cast<DataGridViewRow>().OrderBy(row => row.Index);
                List<int> newSelection = new List<int>();

                // Binding refresh is held off while items are swapped, so intermediate selection
                // changes do not rebind each time. ResumeBindingUpdate then refreshes once.
                SuspendBindingUpdate();

                foreach (DataGridViewRow row in rows)
                {
                    // A row stays put when it is row 0 or when the row above it is already in
                    // newSelection. For example, rows 0 and 1 stay together at the top. The Count
                    // == 0 test is needed because LastOrDefault returns 0 on an empty list, which
                    // would otherwise stop row 1 from moving.
                    if (row.Index > 0 && (row.Index - 1 > newSelection.LastOrDefault() || newSelection.Count == 0))
                    {
                        newSelection.Add(this.ShiftIconDown(row.DataGridView.Rows[row.Index - 1].DataBoundItem, 0, bsIcons.Count - 1) - 1);
                    }
                    else
                    {
                        newSelection.Add(row.Index);
                    }
                }

                // The current position goes to the topmost moved row. If the row above it is off
                // screen, the grid scrolls so that row is the first one displayed.
                bsIcons.Position = newSelection.Min();
                SelectRows(newSelection);

                if (bsIcons.Position > 0 && !dataGridView.Rows[bsIcons.Position - 1].Displayed)
                {
                    dataGridView.FirstDisplayedScrollingRowIndex = bsIcons.Position - 1;
                }

                ResumeBindingUpdate();
            }
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            if (dataGridView.SelectedRows.Count > 0)
            {
                List<int> newSelection = new List<int>();
                // Rows are taken bottom to top. After the first row, each move is capped at one
                // above the previous row's new index, so a row cannot pass one that has already
                // moved or is stuck at the bottom. For example, in 5 rows, selection {1, 2}
                // becomes {3, 2}, while {3, 4} stays as it is.
                IOrderedEnumerable<DataGridViewRow> rows = dataGridView.SelectedRows.Cast<DataGridViewRow>().OrderByDescending(row => row.Index);
                SuspendBindingUpdate();

                foreach (DataGridViewRow row in rows)
                {
                    newSelection.Add(ShiftIconDown(row.DataBoundItem, 0,
                        newSelection.Count > 0 ? newSelection.Last() - 1 : bsIcons.Count - 1));
                }

                // The current position goes to the lowest moved row. Unlike buttonUp, the view is
                // not scrolled here.
                bsIcons.Position = newSelection.Max();
                SelectRows(newSelection);

                ResumeBindingUpdate();
            }
        }

        /// <summary>
        /// Moves specified item down and returns its new position.
        /// </summary>
        /// <param name="icon">Selected item.</param>
        private int ShiftIconDown(object icon, int minPos, int maxPos)
        {
            // The target index is one below the item's current index. If it lies within [minPos,
            // maxPos], the item swaps places with its lower neighbour and the target is returned;
            // otherwise the current index is returned. For example, an item at 2 with maxPos 4
            // moves to 3, and an item at 4 with maxPos 4 stays at 4.
            int position = bsIcons.IndexOf(icon) + 1;
            if (position >= minPos && position <= maxPos)
            {  
                //swapping
                bsIcons[position - 1] = bsIcons[position];
                // The icon parameter still holds the item after the first assignment overwrites
                // its slot, so the swap needs no temporary.
                bsIcons[position] = icon;

                return position;
            }
            return position - 1;
        }

        /// <summary>
        /// Select rows by rows' indexes, remove selection from rows that not specified.
        /// </summary>
        /// <param name="newSelection">Collection of indexes for rows to get selected.</param>
        private void SelectRows(IEnumerable<int> newSelection)
        {
            // With several indexes, only rows whose selection state differs are toggled. With one
            // index, only the current position is set, and the grid's current row follows it. The
            // callers shown always pass at least one index; an empty sequence would throw at
            // ElementAt(0).
            if (newSelection.Count() > 1)
            {
                IEnumerable<int> curSelection = dataGridView.SelectedRows.Cast<DataGridViewRow>().Select(row => row.Index);
                IEnumerable<int> toBeUnselected = curSelection.Except(newSelection);
                IEnumerable<int> toBeSelected = newSelection.Except(curSelection);
                foreach (int pos in toBeUnselected)
                {
                    dataGridView.Rows[pos].Selected = false;
                }
                foreach (int pos in toBeSelected)
                {
                    dataGridView.Rows[pos].Selected = true;
                }
            }
            else
            {
                bsIcons.Position = newSelection.ElementAt(0);
            }
        }
        #endregion

        #region Delete icon

        /// <summary>
        /// Removes all selected rows from dataGridView.
        /// </summary>
        private void RemoveSelectedRows()
        {
            // Shift alone skips the general confirmation. Rows whose base icon reports
            // IsDeletingSuppressed always trigger a Yes/No prompt that shows their count, even
            // with Shift held. Ctrl+Shift does not match the exact Keys.Shift comparison.
            if (dataGridView.SelectedRows.Count > 0)
            {
                //Holding the shift key, no confirmation dialogs showed
                bool ignoreConfirmation = Control.ModifierKeys == Keys.Shift;

                List<ConfigurationIconWrapper> linkedIconsList = new List<ConfigurationIconWrapper>();

                //For each row, if named as an ignored icon, confirmation dialog is being showed.
                foreach (DataGridViewRow row in dataGridView.SelectedRows)
                {
                    if (((ConfigurationIconWrapper)row.DataBoundItem).BaseIcon.IsDeletingSuppressed())
                    {
                        linkedIconsList.Add((ConfigurationIconWrapper)row.DataBoundItem);
                    }
                }

                if (linkedIconsList.Count > 0)
                {
                    if (MessageBox.Show(
                        string.Format(Program.Language["ICE_DeleteLinkedIconsConfirmation"], linkedIconsList.Count), 
                        Program.Language["ICE_Caption"], 
                        MessageBoxButtons.YesNo, 
                        MessageBoxIcon.Warning) != DialogResult.Yes)
                    {
                        return;
                    }
                }
                else if (!ignoreConfirmation && !WindowManager.ShowConfirmationMessage(
                    Program.Language["ICE_IconsDeleteConfirmation"],
                    WindowManager.AdditionalInfoElementType.None))
                {
                    return;
                }

                foreach (DataGridViewRow row in dataGridView.SelectedRows)
                {
                    // Removing a bound row through the grid removes its item from bsIcons and
                    // raises RowsRemoved, which clears the conflict marks when needed.
                    row.DataGridView.Rows.Remove(row);
                }
            }
        }
        #endregion

        #region Find icon

        private void btnFindBackward_Click(object sender, EventArgs e)
        {
            FindBackward();
        }

        private void btnFindForward_Click(object sender, EventArgs e)
        {
            FindForward();
        }
        #endregion

        #region Overrides
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter in the search box runs a forward search and returns true so that the key is
            // consumed and does not reach AcceptButton, the OK button. F1 opens help and then
            // falls through to normal key processing.
            if (keyData == Keys.Return && tbFind.Focused) // text box is focused
            {
                FindForward();
                return true;
            }
            else if (keyData == Keys.F1)
            {
                MainForm.ShowHelp(this, this);
            }   
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion Overrides
        #endregion Event methods

        #region Nested types

        #region HelpContext Handling (ISupportsContextHelp)

        /// <summary>
        /// Gets a help command that specifies the help context for this control.
        /// </summary>
        /// <returns>
        /// The <see cref="HelpCommand"/> object for this control.
        /// </returns>
        public HelpCommand GetCommand()
        {
            // The help topic key returned for this dialog.
            return HelpCommand.CreateTopicCommand("IconListEditor");
        }
        #endregion
        #endregion

        #region Methods (Find)
        /// <summary>
        /// The search starts after the current row and stops at the first later row whose Id
        /// contains the text. It is case-sensitive, unlike the Id uniqueness check, and it does not
        /// wrap. For example, with Ids "a", "ab", "b", "ab2", the current row 1 and the text "ab",
        /// row 3 becomes current. During a conflict, CurrentCellChanged moves the current row
        /// straight back.
        /// </summary>
        private void FindForward()
        {
            if (String.IsNullOrEmpty(tbFind.Text))
                return;

            if (this.dataGridView.CurrentRow == null)
                return;

            int pos = this.dataGridView.CurrentRow.Index;

            for (int i = pos + 1; i < bsIcons.List.Count; i++)
            {
                if (((ConfigurationIconWrapper)bsIcons.List[i]).Id.Contains(tbFind.Text))
                {
                    this.dataGridView.ClearSelection();
                    // Making a cell in the found row current moves the grid's current row, and
                    // through it the bsIcons position, to that item.
                    this.dataGridView.CurrentCell = this.dataGridView.Rows[i].Cells[0];
                    break;
                }
            }
        }

        private void FindBackward()
        {
            if (String.IsNullOrEmpty(tbFind.Text))
                return;

            if (this.dataGridView.CurrentRow == null)
                return;

            int pos = this.dataGridView.CurrentRow.Index;

            // This mirrors FindForward. It scans upward from the row above the current one and
            // stops at row 0 without wrapping.
            for (int i = pos - 1; i >= 0; i--)
            {
                if (((ConfigurationIconWrapper)bsIcons.List[i]).Id.Contains(tbFind.Text))
                {
                    this.dataGridView.ClearSelection();
                    this.dataGridView.CurrentCell = this.dataGridView.Rows[i].Cells[0];
                    break;
                }
            }
        }
        #endregion

        #region Methods (Export)

        /// <summary>
        /// Saves current image to a file with respect to current selection in dataGridView.
        /// </summary>
        /// <param name="iconSize">Size of a dedicated image to be saved.</param>
        private void SaveCurrentImage(IconSize iconSize)
        {
            ConfigurationIconWrapper currentIcon = (ConfigurationIconWrapper)bsIcons.Current;
            if (currentIcon == null)
            {
                return;
            }
            // The suggested file name is the Id, or a localized default when the Id is empty,
            // followed by the size. For example, Id "Home" at 48x48 suggests "Home48".
            string fileName = string.IsNullOrEmpty(currentIcon.Id) ? Program.Language["ICE_IconFileName"] : currentIcon.Id;
            Image cImage;

            switch (iconSize)
            {
                case IconSize.Icon16x16:
                    // Export always saves the full-size property (Image72 and not Image72Min, for
                    // example), even for sizes whose button shows the "Min" variant.
                    cImage = currentIcon.Image16;
                    fileName += "16";
                    break;
                case IconSize.Icon32x32:
                    cImage = currentIcon.Image32;
                    fileName += "32";
                    break;
                case IconSize.Icon48x48:
                    cImage = currentIcon.Image48;
                    fileName += "48";
                    break;
                case IconSize.Icon72x72:
                    cImage = currentIcon.Image72;
                    fileName += "72";
                    break;
                case IconSize.Icon96x96:
                    cImage = currentIcon.Image96;
                    fileName += "96";
                    break;
                case IconSize.Icon144x144:
                    cImage = currentIcon.Image144;
                    fileName += "144";
                    break;
                default:
                    throw new ArgumentException("Invalid icon size", "iconSize");
            }  

            SaveFileDialog iconSaveFileDialog = new SaveFileDialog()
            {
                Filter = string.Format("{0}|*.bmp", Program.Language["IIF_BMPFiles"]),
                FilterIndex = 0,
                RestoreDirectory = true,
                FileName = fileName
            };

            if (iconSaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The file is always written in BMP format, whatever extension the user types.
                    // A null image fails inside the try and takes the same logged error path as a
                    // write failure.
                    cImage.Save(iconSaveFileDialog.FileName, ImageFormat.Bmp);
                }
                catch (Exception ex)
                {
                    // The error is logged at Info level, and the message box offers the log as
                    // additional information.
                    Configurator.Utils.Log.LogError(Configurator.Utils.Log.Level.Info, "Image export error", ex);
                    WindowManager.ShowErrorMessage(Program.Language["ICE_SaveFileImageError"], WindowManager.AdditionalInfoElementType.Log);
                }
            }
        }

        private void buttonExport16_Click(object sender, EventArgs e)
        {
            // Each Export button passes its fixed size. Outside a conflict, UnbindControls
            // disables these buttons unless exactly one row is selected.
            this.SaveCurrentImage(IconSize.Icon16x16);
        }

        private void buttonExport32_Click(object sender, EventArgs e)
        {
            this.SaveCurrentImage(IconSize.Icon32x32);
        }

        private void buttonExport48_Click(object sender, EventArgs e)
        {
            this.SaveCurrentImage(IconSize.Icon48x48);
        }

        private void buttonExport144_Click(object sender, EventArgs e)
        {
            this.SaveCurrentImage(IconSize.Icon144x144);
        }

        private void buttonExport72_Click(object sender, EventArgs e)
        {
            this.SaveCurrentImage(IconSize.Icon72x72);
        }

        private void buttonExport96_Click(object sender, EventArgs e)
        {
            this.SaveCurrentImage(IconSize.Icon96x96);
        }

        #endregion
    }
}
