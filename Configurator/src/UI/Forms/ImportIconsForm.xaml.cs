/*
 * Collects up to six icon sheet images, one for each icon size from 16 to 144 pixels, for an
 * import that the caller carries out. Each browse button calls SelectFile, which writes the chosen
 * path into the matching text box, and the IconsNNFile properties read those boxes back. On OK,
 * CheckImages verifies that every non-empty path exists, that each image divides evenly into icons
 * of its size, and that all chosen images share the same number of columns and rows. An
 * IconsImportException from these checks is shown and the dialog stays open. Only after every
 * check passes are the images loaded and the dialog closed with a true result, and the caller then
 * reads the IconsNN images and ClearBeforeImport.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Configurator.UI.Utils;
using Configurator.Utils.Icons;
using Image = System.Drawing.Image;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace Configurator.UI.Forms
{
    public partial class ImportIconsForm
    {
        /// <summary>
        /// Each image field stays null unless a path was given for that size when OK succeeded.
        /// </summary>
        private Image _icons16;
        private Image _icons32;
        private Image _icons48;
        private Image _icons72;
        private Image _icons96;
        private Image _icons144;

        public ImportIconsForm()
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Validation runs before any image is loaded, so a failed check leaves every
                // IconsNN property as it was.
                CheckImages();

                if (!string.IsNullOrEmpty(Icons16File))
                {
                    // Copying into a new Bitmap lets the file-backed image be disposed at once,
                    // which releases the file that Image.FromFile keeps open for the lifetime of
                    // the image.
                    using (var image = Image.FromFile(Icons16File))
                    {
                        _icons16 = new Bitmap(image);
                    }
                }

                if (!string.IsNullOrEmpty(Icons32File))
                {
                    using (var image = Image.FromFile(Icons32File))
                    {
                        _icons32 = new Bitmap(image);
                    }
                }

                if (!string.IsNullOrEmpty(Icons48File))
                {
                    using (var image = Image.FromFile(Icons48File))
                    {
                        _icons48 = new Bitmap(image);
                    }
                }

                if (!string.IsNullOrEmpty(Icons72File))
                {
                    using (var image = Image.FromFile(Icons72File))
                    {
                        _icons72 = new Bitmap(image);
                    }
                }

                if (!string.IsNullOrEmpty(Icons96File))
                {
                    using (var image = Image.FromFile(Icons96File))
                    {
                        _icons96 = new Bitmap(image);
                    }
                }

                if (!string.IsNullOrEmpty(Icons144File))
                {
                    using (var image = Image.FromFile(Icons144File))
                    {
                        _icons144 = new Bitmap(image);
                    }
                }
                // DialogResult is set to true only after every chosen file has been checked and
                // loaded.
                DialogResult = true;
                Close();
            }
            catch (IconsImportException ex)
            {
                // Shows the message from the failed check and keeps the window open so the paths
                // can be corrected. Only IconsImportException is caught here, so other exceptions
                // propagate.
                WindowManager.ShowErrorMessage(ex.Message);
            }
        }

        #region ChooseFile

        private void ChooseIcons16_Click(object sender, RoutedEventArgs e)
        {
            SelectFile(IconSize.Icon16x16);
        }

        private void ChooseIcons32_Click(object sender, RoutedEventArgs e)
        {
            SelectFile(IconSize.Icon32x32);
        }

        private void ChooseIcons48_Click(object sender, RoutedEventArgs e)
        {
            SelectFile(IconSize.Icon48x48);
        }

        private void ChooseIcons72_Click(object sender, RoutedEventArgs e)
        {
            SelectFile(IconSize.Icon72x72);
        }

        private void ChooseIcons96_Click(object sender, RoutedEventArgs e)
        {
            SelectFile(IconSize.Icon96x96);
        }

        private void ChooseIcons144_Click(object sender, RoutedEventArgs e)
        {
            SelectFile(IconSize.Icon144x144);
        }

        #endregion

        /// <summary>
        /// Paths come straight from the text boxes, so a path typed by hand is treated the same as
        /// one picked in the dialog. An empty box means that size is skipped.
        /// </summary>
        public string Icons16File
        {
            get
            {
                return txtIcons16.Text;
            }
        }

        public string Icons32File
        {
            get
            {
                return txtIcons32.Text;
            }
        }

        public string Icons48File
        {
            get
            {
                return txtIcons48.Text;
            }
        }

        public string Icons72File
        {
            get
            {
                return txtIcons72.Text;
            }
        }

        public string Icons96File
        {
            get
            {
                return txtIcons96.Text;
            }
        }

        public string Icons144File
        {
            get
            {
                return txtIcons144.Text;
            }
        }

        /// <summary>
        /// Null for any size whose path was left empty, and for every size until OK has completed.
        /// </summary>
        public Image Icons16
        {
            get
            {
                return _icons16;
            }
        }

        public Image Icons32
        {
            get
            {
                return _icons32;
            }
        }

        public Image Icons48
        {
            get
            {
                return _icons48;
            }
        }

        public Image Icons72
        {
            get
            {
                return _icons72;
            }
        }

        public Image Icons96
        {
            get
            {
                return _icons96;
            }
        }

        public Image Icons144
        {
            get
            {
                return _icons144;
            }
        }

        public bool ClearBeforeImport
        {
            get
            {
                return chkClearBeforeImport.IsChecked.Value;
            }
        }

        private void SelectFile(IconSize iconSize)
        {
            // The filter has four entries: PNG, JPEG, BMP, and all three together. FilterIndex is
            // one-based, so 4 preselects the combined entry.
            var openDialog = new OpenFileDialog
            {
                Filter = string.Format(@"{0}|*.png|{1}|*.jpg|{2}|*.bmp|{3}|*.png;*.jpg;*.bmp", Program.Language["IIF_PNGFiles"], 
                    Program.Language["IIF_JPEGFiles"], Program.Language["IIF_BMPFiles"], Program.Language["IIF_AllSupportedFormats"]),
                FilterIndex = 4
            };
            if (openDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The switch maps the size to its text box. A size without a case leaves textBox
                // null and the chosen path is dropped, and a cancelled dialog leaves the box
                // unchanged.
                TextBox textBox = null;
                switch (iconSize)
                {
                    case IconSize.Icon16x16:
                        textBox = txtIcons16;
                        break;
                    case IconSize.Icon32x32:
                        textBox = txtIcons32;
                        break;
                    case IconSize.Icon48x48:
                        textBox = txtIcons48;
                        break;
                    case IconSize.Icon72x72:
                        textBox = txtIcons72;
                        break;
                    case IconSize.Icon96x96:
                        textBox = txtIcons96;
                        break;
                    case IconSize.Icon144x144:
                        textBox = txtIcons144;
                        break;
                }

                if (textBox != null)
                {
                    textBox.Text = openDialog.FileName;
                }
            }
        }

        private void CheckImages()
        {
            // A value of -1 means no image has been measured yet. The first existing file fixes
            // the column and row grid that every later file must match.
            int rows = -1, columns = -1;
            bool filesHaveBeenChosen = false;

            if (CheckFileExistence(Icons16File))
            {
                CheckMeasures(ref rows, ref columns, Icons16File, 16);
                filesHaveBeenChosen = true;
            }
            if (CheckFileExistence(Icons32File))
            {
                CheckMeasures(ref rows, ref columns, Icons32File, 32);
                filesHaveBeenChosen = true;
            }
            if (CheckFileExistence(Icons48File))
            {
                CheckMeasures(ref rows, ref columns, Icons48File, 48);
                filesHaveBeenChosen = true;
            }
            if (CheckFileExistence(Icons72File))
            {
                CheckMeasures(ref rows, ref columns, Icons72File, 72);
                filesHaveBeenChosen = true;
            }
            if (CheckFileExistence(Icons96File))
            {
                CheckMeasures(ref rows, ref columns, Icons96File, 96);
                filesHaveBeenChosen = true;
            }
            if (CheckFileExistence(Icons144File))
            {
                CheckMeasures(ref rows, ref columns, Icons144File, 144);
                filesHaveBeenChosen = true;
            }

            // Reached only when every path is empty, because a non-empty path to a missing file
            // has already thrown in CheckFileExistence.
            if (!filesHaveBeenChosen)
            {
                throw new IconsImportException(Program.Language["IIF_FilesNotChosen"]);
            }
        }

        /// <summary>
        /// n receives width / iconSize (columns) and m receives height / iconSize (rows). For
        /// example, a 16-pixel sheet of 160 x 32 sets n = 10 and m = 2. A 32-pixel sheet of 320 x
        /// 64 then matches, while 320 x 96 gives m = 3 and is rejected. A 100 x 32 sheet for size
        /// 16 fails the multiple check because 100 % 16 = 4.
        /// </summary>
        private void CheckMeasures(ref int n, ref int m, string filename, int iconSize)
        {
            try
            {
                using (var image = Image.FromFile(filename))
                {
                    if (image.Width % iconSize == 0 && image.Height % iconSize == 0)
                    {
                        if (n == -1 && m == -1)
                        {
                            n = image.Width / iconSize;
                            m = image.Height / iconSize;
                        }
                        else if (n != image.Width / iconSize || m != image.Height / iconSize)
                        {
                            throw new IconsImportException(Program.Language["IIF_ImagesMustHaveIdenticalColumnsAndRows"]);
                        }
                    }
                    else
                    {
                        throw new IconsImportException(string.Format(Program.Language["IIF_ImageAndIconSizeMustBeMultiple"],
                            image.Width, image.Height, iconSize, iconSize));
                    }
                }
            }
            catch (OutOfMemoryException)
            {
                // Image.FromFile reports a file that is not a supported image format as
                // OutOfMemoryException, so that exception becomes a wrong-format message here.
                throw new IconsImportException(Program.Language["IIF_WrongFileFormat"]);
            }
        }

        /// <summary>
        /// Returns false for an empty path and true for an existing file. It throws for a non-empty
        /// path that does not exist, so a mistyped path blocks the import instead of being skipped.
        /// </summary>
        private bool CheckFileExistence(string filename)
        {
            if (!string.IsNullOrEmpty(filename))
            {
                if (!File.Exists(filename))
                {
                    throw new IconsImportException(string.Format(Program.Language["IIF_FileNotFound"], filename));
                }

                return true;
            }

            return false;
        }
    }
}
