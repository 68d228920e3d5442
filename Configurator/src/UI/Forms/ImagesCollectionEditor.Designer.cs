namespace Configurator.UI.Forms
{
    partial class ImagesCollectionEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImagesCollectionEditor));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.colIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIcon = new System.Windows.Forms.DataGridViewImageColumn();
            this.colIconId = new Configurator.UI.Components.DataGridViewPatternTextBoxColumn();
            this.colTransparentColor = new System.Windows.Forms.DataGridViewImageColumn();
            this.bsIcons = new System.Windows.Forms.BindingSource(this.components);
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.labelTransparentColor = new System.Windows.Forms.Label();
            this.groupBoxIconProperties = new System.Windows.Forms.GroupBox();
            this.pbWarningTransparentColor = new System.Windows.Forms.PictureBox();
            this.btnTransparentColor = new Configurator.UI.Components.ColorButton();
            this.toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.btnIcon48x48 = new System.Windows.Forms.Button();
            this.btnIcon32x32 = new System.Windows.Forms.Button();
            this.btnIcon16x16 = new System.Windows.Forms.Button();
            this.btnIcon96x96 = new System.Windows.Forms.Button();
            this.btnIcon144x144 = new System.Windows.Forms.Button();
            this.btnIcon72x72 = new System.Windows.Forms.Button();
            this.groupBoxIconImages = new System.Windows.Forms.GroupBox();
            this.buttonExport48 = new System.Windows.Forms.Button();
            this.pictureBoxWarning48 = new System.Windows.Forms.PictureBox();
            this.buttonExport32 = new System.Windows.Forms.Button();
            this.pictureBoxWarning32 = new System.Windows.Forms.PictureBox();
            this.buttonExport16 = new System.Windows.Forms.Button();
            this.pictureBoxWarning16 = new System.Windows.Forms.PictureBox();
            this.buttonExport72 = new System.Windows.Forms.Button();
            this.pictureBoxWarning72 = new System.Windows.Forms.PictureBox();
            this.buttonExport96 = new System.Windows.Forms.Button();
            this.pictureBoxWarning96 = new System.Windows.Forms.PictureBox();
            this.buttonExport144 = new System.Windows.Forms.Button();
            this.pictureBoxWarning144 = new System.Windows.Forms.PictureBox();
            this.btnFindBackward = new System.Windows.Forms.Button();
            this.btnFindForward = new System.Windows.Forms.Button();
            this.tbFind = new System.Windows.Forms.TextBox();
            this.gbSearch = new System.Windows.Forms.GroupBox();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewPatternTextBoxColumn1 = new Configurator.UI.Components.DataGridViewPatternTextBoxColumn();
            this.dataGridViewTextBoxExColumn1 = new Configurator.UI.Components.DataGridViewPatternTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsIcons)).BeginInit();
            this.groupBoxIconProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWarningTransparentColor)).BeginInit();
            this.groupBoxIconImages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning48)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning72)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning96)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning144)).BeginInit();
            this.gbSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(553, 353);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(634, 353);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAdd.Location = new System.Drawing.Point(11, 297);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonDelete.Location = new System.Drawing.Point(92, 297);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.TabIndex = 2;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonImport
            // 
            this.buttonImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonImport.Location = new System.Drawing.Point(224, 297);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(75, 23);
            this.buttonImport.TabIndex = 3;
            this.buttonImport.Text = "Import...";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToOrderColumns = true;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView.AutoGenerateColumns = false;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colIndex,
            this.colIcon,
            this.colIconId,
            this.colTransparentColor});
            this.dataGridView.DataSource = this.bsIcons;
            this.dataGridView.Location = new System.Drawing.Point(12, 12);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowHeadersWidth = 25;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Size = new System.Drawing.Size(287, 279);
            this.dataGridView.TabIndex = 0;
            this.dataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView_CellValidating);
            this.dataGridView.CurrentCellChanged += new System.EventHandler(this.dataGridView_CurrentCellChanged);
            this.dataGridView.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridView_RowsRemoved);
            this.dataGridView.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
            this.dataGridView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGridView_KeyUp);
            // 
            // colIndex
            // 
            this.colIndex.DataPropertyName = "Index";
            this.colIndex.HeaderText = "Index";
            this.colIndex.Name = "colIndex";
            this.colIndex.Width = 30;
            // 
            // colIcon
            // 
            this.colIcon.DataPropertyName = "Image16";
            this.colIcon.HeaderText = "Icon";
            this.colIcon.Name = "colIcon";
            this.colIcon.Width = 50;
            // 
            // colIconId
            // 
            this.colIconId.DataPropertyName = "Id";
            this.colIconId.ErrorMessage = "FMsg_InvalidIdentifier";
            this.colIconId.HeaderText = "Id";
            this.colIconId.Name = "colIconId";
            this.colIconId.Pattern = "^\\p{L}[\\p{L}0-9]*$";
            this.colIconId.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colIconId.Width = 80;
            // 
            // colTransparentColor
            // 
            this.colTransparentColor.DataPropertyName = "TransparentColorLegend";
            this.colTransparentColor.HeaderText = "Transparenr color";
            this.colTransparentColor.Name = "colTransparentColor";
            this.colTransparentColor.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colTransparentColor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colTransparentColor.Width = 80;
            // 
            // bsIcons
            // 
            this.bsIcons.Filter = "Id like \'%qqq%\'";
            // 
            // buttonUp
            // 
            this.buttonUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUp.Image = global::Configurator.Properties.Resources.UpArrow;
            this.buttonUp.Location = new System.Drawing.Point(305, 12);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(25, 25);
            this.buttonUp.TabIndex = 4;
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            this.buttonDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDown.Image = global::Configurator.Properties.Resources.DownArrow;
            this.buttonDown.Location = new System.Drawing.Point(305, 43);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(25, 23);
            this.buttonDown.TabIndex = 5;
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // labelTransparentColor
            // 
            this.labelTransparentColor.AutoSize = true;
            this.labelTransparentColor.Location = new System.Drawing.Point(6, 25);
            this.labelTransparentColor.Name = "labelTransparentColor";
            this.labelTransparentColor.Size = new System.Drawing.Size(93, 13);
            this.labelTransparentColor.TabIndex = 17;
            this.labelTransparentColor.Text = "Transparent color:";
            // 
            // groupBoxIconProperties
            // 
            this.groupBoxIconProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxIconProperties.Controls.Add(this.pbWarningTransparentColor);
            this.groupBoxIconProperties.Controls.Add(this.btnTransparentColor);
            this.groupBoxIconProperties.Controls.Add(this.labelTransparentColor);
            this.groupBoxIconProperties.Location = new System.Drawing.Point(336, 213);
            this.groupBoxIconProperties.Name = "groupBoxIconProperties";
            this.groupBoxIconProperties.Size = new System.Drawing.Size(365, 52);
            this.groupBoxIconProperties.TabIndex = 20;
            this.groupBoxIconProperties.TabStop = false;
            this.groupBoxIconProperties.Text = "Icon properties";
            // 
            // pbWarningTransparentColor
            // 
            this.pbWarningTransparentColor.BackColor = System.Drawing.Color.Transparent;
            this.pbWarningTransparentColor.Image = global::Configurator.Properties.Resources.warning;
            this.pbWarningTransparentColor.Location = new System.Drawing.Point(190, 23);
            this.pbWarningTransparentColor.Name = "pbWarningTransparentColor";
            this.pbWarningTransparentColor.Size = new System.Drawing.Size(16, 16);
            this.pbWarningTransparentColor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbWarningTransparentColor.TabIndex = 21;
            this.pbWarningTransparentColor.TabStop = false;
            this.toolTips.SetToolTip(this.pbWarningTransparentColor, "Transparent color has chosen automatically");
            // 
            // btnTransparentColor
            // 
            this.btnTransparentColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnTransparentColor.Image = ((System.Drawing.Image)(resources.GetObject("btnTransparentColor.Image")));
            this.btnTransparentColor.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTransparentColor.LegendColor = System.Drawing.Color.Black;
            this.btnTransparentColor.LegendWidth = 20;
            this.btnTransparentColor.Location = new System.Drawing.Point(113, 19);
            this.btnTransparentColor.Name = "btnTransparentColor";
            this.btnTransparentColor.Size = new System.Drawing.Size(96, 25);
            this.btnTransparentColor.TabIndex = 22;
            this.btnTransparentColor.Text = "#000000";
            this.btnTransparentColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTransparentColor.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTransparentColor.UseVisualStyleBackColor = true;
            this.btnTransparentColor.Click += new System.EventHandler(this.btnTransparentColor_Click);
            // 
            // toolTips
            // 
            this.toolTips.IsBalloon = true;
            // 
            // btnIcon48x48
            // 
            this.btnIcon48x48.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnIcon48x48.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnIcon48x48.Location = new System.Drawing.Point(245, 14);
            this.btnIcon48x48.Name = "btnIcon48x48";
            this.btnIcon48x48.Size = new System.Drawing.Size(110, 56);
            this.btnIcon48x48.TabIndex = 21;
            this.btnIcon48x48.Text = "48x48";
            this.btnIcon48x48.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolTips.SetToolTip(this.btnIcon48x48, "Click to change icon");
            this.btnIcon48x48.UseVisualStyleBackColor = true;
            this.btnIcon48x48.Click += new System.EventHandler(this.pictureBox48_Click);
            // 
            // btnIcon32x32
            // 
            this.btnIcon32x32.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnIcon32x32.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnIcon32x32.Location = new System.Drawing.Point(128, 14);
            this.btnIcon32x32.Name = "btnIcon32x32";
            this.btnIcon32x32.Size = new System.Drawing.Size(111, 56);
            this.btnIcon32x32.TabIndex = 21;
            this.btnIcon32x32.Text = "32x32";
            this.btnIcon32x32.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolTips.SetToolTip(this.btnIcon32x32, "Click to change icon");
            this.btnIcon32x32.UseVisualStyleBackColor = true;
            this.btnIcon32x32.Click += new System.EventHandler(this.pictureBox32_Click);
            // 
            // btnIcon16x16
            // 
            this.btnIcon16x16.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnIcon16x16.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnIcon16x16.Location = new System.Drawing.Point(11, 14);
            this.btnIcon16x16.Name = "btnIcon16x16";
            this.btnIcon16x16.Size = new System.Drawing.Size(111, 56);
            this.btnIcon16x16.TabIndex = 21;
            this.btnIcon16x16.Text = "16x16";
            this.btnIcon16x16.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolTips.SetToolTip(this.btnIcon16x16, "Click to change icon");
            this.btnIcon16x16.UseVisualStyleBackColor = true;
            this.btnIcon16x16.Click += new System.EventHandler(this.pictureBox16_Click);
            // 
            // btnIcon96x96
            // 
            this.btnIcon96x96.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnIcon96x96.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnIcon96x96.Location = new System.Drawing.Point(128, 105);
            this.btnIcon96x96.Name = "btnIcon96x96";
            this.btnIcon96x96.Size = new System.Drawing.Size(111, 56);
            this.btnIcon96x96.TabIndex = 21;
            this.btnIcon96x96.Text = "96x96";
            this.btnIcon96x96.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolTips.SetToolTip(this.btnIcon96x96, "Click to change icon");
            this.btnIcon96x96.UseVisualStyleBackColor = true;
            this.btnIcon96x96.Click += new System.EventHandler(this.pictureBox96_Click);
            // 
            // btnIcon144x144
            // 
            this.btnIcon144x144.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnIcon144x144.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnIcon144x144.Location = new System.Drawing.Point(245, 105);
            this.btnIcon144x144.Name = "btnIcon144x144";
            this.btnIcon144x144.Size = new System.Drawing.Size(110, 56);
            this.btnIcon144x144.TabIndex = 21;
            this.btnIcon144x144.Text = "144x144";
            this.btnIcon144x144.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolTips.SetToolTip(this.btnIcon144x144, "Click to change icon");
            this.btnIcon144x144.UseVisualStyleBackColor = true;
            this.btnIcon144x144.Click += new System.EventHandler(this.pictureBox144_Click);
            // 
            // btnIcon72x72
            // 
            this.btnIcon72x72.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnIcon72x72.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnIcon72x72.Location = new System.Drawing.Point(11, 105);
            this.btnIcon72x72.Name = "btnIcon72x72";
            this.btnIcon72x72.Size = new System.Drawing.Size(113, 56);
            this.btnIcon72x72.TabIndex = 21;
            this.btnIcon72x72.Text = "72x72";
            this.btnIcon72x72.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnIcon72x72.UseVisualStyleBackColor = true;
            this.btnIcon72x72.Click += new System.EventHandler(this.pictureBox72_Click);
            // 
            // groupBoxIconImages
            // 
            this.groupBoxIconImages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxIconImages.Controls.Add(this.buttonExport48);
            this.groupBoxIconImages.Controls.Add(this.pictureBoxWarning48);
            this.groupBoxIconImages.Controls.Add(this.buttonExport32);
            this.groupBoxIconImages.Controls.Add(this.btnIcon72x72);
            this.groupBoxIconImages.Controls.Add(this.btnIcon96x96);
            this.groupBoxIconImages.Controls.Add(this.pictureBoxWarning32);
            this.groupBoxIconImages.Controls.Add(this.buttonExport16);
            this.groupBoxIconImages.Controls.Add(this.pictureBoxWarning16);
            this.groupBoxIconImages.Controls.Add(this.btnIcon48x48);
            this.groupBoxIconImages.Controls.Add(this.btnIcon32x32);
            this.groupBoxIconImages.Controls.Add(this.btnIcon16x16);
            this.groupBoxIconImages.Controls.Add(this.btnIcon144x144);
            this.groupBoxIconImages.Controls.Add(this.buttonExport72);
            this.groupBoxIconImages.Controls.Add(this.pictureBoxWarning72);
            this.groupBoxIconImages.Controls.Add(this.buttonExport96);
            this.groupBoxIconImages.Controls.Add(this.pictureBoxWarning96);
            this.groupBoxIconImages.Controls.Add(this.buttonExport144);
            this.groupBoxIconImages.Controls.Add(this.pictureBoxWarning144);
            this.groupBoxIconImages.Location = new System.Drawing.Point(336, 12);
            this.groupBoxIconImages.Name = "groupBoxIconImages";
            this.groupBoxIconImages.Size = new System.Drawing.Size(365, 195);
            this.groupBoxIconImages.TabIndex = 20;
            this.groupBoxIconImages.TabStop = false;
            this.groupBoxIconImages.Text = "Icon images";
            // 
            // buttonExport48
            // 
            this.buttonExport48.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonExport48.Location = new System.Drawing.Point(245, 76);
            this.buttonExport48.Name = "buttonExport48";
            this.buttonExport48.Size = new System.Drawing.Size(110, 23);
            this.buttonExport48.TabIndex = 29;
            this.buttonExport48.Text = "Export";
            this.buttonExport48.UseVisualStyleBackColor = true;
            this.buttonExport48.Click += new System.EventHandler(this.buttonExport48_Click);
            // 
            // pictureBoxWarning48
            // 
            this.pictureBoxWarning48.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxWarning48.Image = global::Configurator.Properties.Resources.warning;
            this.pictureBoxWarning48.Location = new System.Drawing.Point(257, 49);
            this.pictureBoxWarning48.Name = "pictureBoxWarning48";
            this.pictureBoxWarning48.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxWarning48.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxWarning48.TabIndex = 21;
            this.pictureBoxWarning48.TabStop = false;
            // 
            // buttonExport32
            // 
            this.buttonExport32.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonExport32.Location = new System.Drawing.Point(128, 76);
            this.buttonExport32.Name = "buttonExport32";
            this.buttonExport32.Size = new System.Drawing.Size(111, 23);
            this.buttonExport32.TabIndex = 28;
            this.buttonExport32.Text = "Export";
            this.buttonExport32.UseVisualStyleBackColor = true;
            this.buttonExport32.Click += new System.EventHandler(this.buttonExport32_Click);
            // 
            // pictureBoxWarning32
            // 
            this.pictureBoxWarning32.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxWarning32.Image = global::Configurator.Properties.Resources.warning;
            this.pictureBoxWarning32.Location = new System.Drawing.Point(139, 49);
            this.pictureBoxWarning32.Name = "pictureBoxWarning32";
            this.pictureBoxWarning32.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxWarning32.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxWarning32.TabIndex = 21;
            this.pictureBoxWarning32.TabStop = false;
            // 
            // buttonExport16
            // 
            this.buttonExport16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonExport16.Location = new System.Drawing.Point(11, 76);
            this.buttonExport16.Name = "buttonExport16";
            this.buttonExport16.Size = new System.Drawing.Size(111, 23);
            this.buttonExport16.TabIndex = 27;
            this.buttonExport16.Text = "Export";
            this.buttonExport16.UseVisualStyleBackColor = true;
            this.buttonExport16.Click += new System.EventHandler(this.buttonExport16_Click);
            // 
            // pictureBoxWarning16
            // 
            this.pictureBoxWarning16.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxWarning16.Image = global::Configurator.Properties.Resources.warning;
            this.pictureBoxWarning16.Location = new System.Drawing.Point(18, 49);
            this.pictureBoxWarning16.Name = "pictureBoxWarning16";
            this.pictureBoxWarning16.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxWarning16.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxWarning16.TabIndex = 21;
            this.pictureBoxWarning16.TabStop = false;
            // 
            // buttonExport72
            // 
            this.buttonExport72.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonExport72.Location = new System.Drawing.Point(11, 166);
            this.buttonExport72.Name = "buttonExport72";
            this.buttonExport72.Size = new System.Drawing.Size(113, 23);
            this.buttonExport72.TabIndex = 30;
            this.buttonExport72.Text = "Export";
            this.buttonExport72.UseVisualStyleBackColor = true;
            this.buttonExport72.Click += new System.EventHandler(this.buttonExport72_Click);
            // 
            // pictureBoxWarning72
            // 
            this.pictureBoxWarning72.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxWarning72.Image = global::Configurator.Properties.Resources.warning;
            this.pictureBoxWarning72.Location = new System.Drawing.Point(18, 134);
            this.pictureBoxWarning72.Name = "pictureBoxWarning72";
            this.pictureBoxWarning72.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxWarning72.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxWarning72.TabIndex = 21;
            this.pictureBoxWarning72.TabStop = false;
            // 
            // buttonExport96
            // 
            this.buttonExport96.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonExport96.Location = new System.Drawing.Point(128, 166);
            this.buttonExport96.Name = "buttonExport96";
            this.buttonExport96.Size = new System.Drawing.Size(111, 23);
            this.buttonExport96.TabIndex = 31;
            this.buttonExport96.Text = "Export";
            this.buttonExport96.UseVisualStyleBackColor = true;
            this.buttonExport96.Click += new System.EventHandler(this.buttonExport96_Click);
            // 
            // pictureBoxWarning96
            // 
            this.pictureBoxWarning96.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxWarning96.Image = global::Configurator.Properties.Resources.warning;
            this.pictureBoxWarning96.Location = new System.Drawing.Point(139, 134);
            this.pictureBoxWarning96.Name = "pictureBoxWarning96";
            this.pictureBoxWarning96.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxWarning96.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxWarning96.TabIndex = 21;
            this.pictureBoxWarning96.TabStop = false;
            // 
            // buttonExport144
            // 
            this.buttonExport144.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonExport144.Location = new System.Drawing.Point(245, 166);
            this.buttonExport144.Name = "buttonExport144";
            this.buttonExport144.Size = new System.Drawing.Size(110, 23);
            this.buttonExport144.TabIndex = 32;
            this.buttonExport144.Text = "Export";
            this.buttonExport144.UseVisualStyleBackColor = true;
            this.buttonExport144.Click += new System.EventHandler(this.buttonExport144_Click);
            // 
            // pictureBoxWarning144
            // 
            this.pictureBoxWarning144.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxWarning144.Image = global::Configurator.Properties.Resources.warning;
            this.pictureBoxWarning144.Location = new System.Drawing.Point(257, 134);
            this.pictureBoxWarning144.Name = "pictureBoxWarning144";
            this.pictureBoxWarning144.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxWarning144.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxWarning144.TabIndex = 21;
            this.pictureBoxWarning144.TabStop = false;
            // 
            // btnFindBackward
            // 
            this.btnFindBackward.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnFindBackward.Image = global::Configurator.Properties.Resources.MainToolbar_FindBackward1;
            this.btnFindBackward.Location = new System.Drawing.Point(212, 19);
            this.btnFindBackward.Name = "btnFindBackward";
            this.btnFindBackward.Size = new System.Drawing.Size(26, 22);
            this.btnFindBackward.TabIndex = 22;
            this.btnFindBackward.UseVisualStyleBackColor = true;
            this.btnFindBackward.Click += new System.EventHandler(this.btnFindBackward_Click);
            // 
            // btnFindForward
            // 
            this.btnFindForward.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnFindForward.Image = global::Configurator.Properties.Resources.MainToolbar_FindForward1;
            this.btnFindForward.Location = new System.Drawing.Point(243, 19);
            this.btnFindForward.Name = "btnFindForward";
            this.btnFindForward.Size = new System.Drawing.Size(26, 22);
            this.btnFindForward.TabIndex = 23;
            this.btnFindForward.UseVisualStyleBackColor = true;
            this.btnFindForward.Click += new System.EventHandler(this.btnFindForward_Click);
            // 
            // tbFind
            // 
            this.tbFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFind.Location = new System.Drawing.Point(9, 20);
            this.tbFind.MaxLength = 5000;
            this.tbFind.Name = "tbFind";
            this.tbFind.Size = new System.Drawing.Size(197, 20);
            this.tbFind.TabIndex = 24;
            // 
            // gbSearch
            // 
            this.gbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSearch.Controls.Add(this.tbFind);
            this.gbSearch.Controls.Add(this.btnFindBackward);
            this.gbSearch.Controls.Add(this.btnFindForward);
            this.gbSearch.Location = new System.Drawing.Point(11, 326);
            this.gbSearch.Name = "gbSearch";
            this.gbSearch.Size = new System.Drawing.Size(288, 50);
            this.gbSearch.TabIndex = 25;
            this.gbSearch.TabStop = false;
            this.gbSearch.Text = "Search";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Index";
            this.dataGridViewTextBoxColumn1.HeaderText = "Index";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Width = 30;
            // 
            // dataGridViewPatternTextBoxColumn1
            // 
            this.dataGridViewPatternTextBoxColumn1.DataPropertyName = "Id";
            this.dataGridViewPatternTextBoxColumn1.ErrorMessage = null;
            this.dataGridViewPatternTextBoxColumn1.HeaderText = "Id";
            this.dataGridViewPatternTextBoxColumn1.Name = "dataGridViewPatternTextBoxColumn1";
            this.dataGridViewPatternTextBoxColumn1.Pattern = null;
            this.dataGridViewPatternTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewPatternTextBoxColumn1.Width = 80;
            // 
            // dataGridViewTextBoxExColumn1
            // 
            this.dataGridViewTextBoxExColumn1.DataPropertyName = "Id";
            this.dataGridViewTextBoxExColumn1.ErrorMessage = null;
            this.dataGridViewTextBoxExColumn1.HeaderText = "Id";
            this.dataGridViewTextBoxExColumn1.Name = "dataGridViewTextBoxExColumn1";
            this.dataGridViewTextBoxExColumn1.Pattern = null;
            this.dataGridViewTextBoxExColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxExColumn1.Width = 80;
            // 
            // ImagesCollectionEditor
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(721, 388);
            this.Controls.Add(this.gbSearch);
            this.Controls.Add(this.groupBoxIconProperties);
            this.Controls.Add(this.buttonDown);
            this.Controls.Add(this.buttonUp);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxIconImages);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(664, 419);
            this.Name = "ImagesCollectionEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Images Collection Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImagesCollectionEditor_FormClosing);
            this.Load += new System.EventHandler(this.ImagesCollectionEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsIcons)).EndInit();
            this.groupBoxIconProperties.ResumeLayout(false);
            this.groupBoxIconProperties.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWarningTransparentColor)).EndInit();
            this.groupBoxIconImages.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning48)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning72)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning96)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning144)).EndInit();
            this.gbSearch.ResumeLayout(false);
            this.gbSearch.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Button buttonDown;
        private System.Windows.Forms.Label labelTransparentColor;
        private System.Windows.Forms.GroupBox groupBoxIconProperties;
        private System.Windows.Forms.BindingSource bsIcons;
        private System.Windows.Forms.ToolTip toolTips;
        private System.Windows.Forms.Button btnIcon48x48;
        private System.Windows.Forms.Button btnIcon32x32;
        private System.Windows.Forms.Button btnIcon16x16;
        private System.Windows.Forms.Button btnIcon96x96;
        private System.Windows.Forms.Button btnIcon72x72;
        private System.Windows.Forms.Button btnIcon144x144;
        private System.Windows.Forms.GroupBox groupBoxIconImages;
        private System.Windows.Forms.PictureBox pictureBoxWarning16;
        private System.Windows.Forms.PictureBox pictureBoxWarning48;
        private System.Windows.Forms.PictureBox pictureBoxWarning32;
        private System.Windows.Forms.PictureBox pictureBoxWarning96;
        private System.Windows.Forms.PictureBox pictureBoxWarning72;
        private System.Windows.Forms.PictureBox pictureBoxWarning144;
        private Configurator.UI.Components.ColorButton btnTransparentColor;
        private System.Windows.Forms.PictureBox pbWarningTransparentColor;
        private System.Windows.Forms.Button btnFindBackward;
        private System.Windows.Forms.Button btnFindForward;
        private System.Windows.Forms.TextBox tbFind;
        private System.Windows.Forms.GroupBox gbSearch;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private Configurator.UI.Components.DataGridViewPatternTextBoxColumn dataGridViewTextBoxExColumn1;
        private Configurator.UI.Components.DataGridViewPatternTextBoxColumn dataGridViewPatternTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIndex;
        private System.Windows.Forms.DataGridViewImageColumn colIcon;
        private Configurator.UI.Components.DataGridViewPatternTextBoxColumn colIconId;
        private System.Windows.Forms.DataGridViewImageColumn colTransparentColor;
        private System.Windows.Forms.Button buttonExport16;
        private System.Windows.Forms.Button buttonExport48;
        private System.Windows.Forms.Button buttonExport32;
        private System.Windows.Forms.Button buttonExport72;
        private System.Windows.Forms.Button buttonExport96;
        private System.Windows.Forms.Button buttonExport144;




    }
}
