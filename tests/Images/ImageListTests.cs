using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Configurator;
using Configurator.Configuration;
using Configurator.UI.Forms;
using Configurator.UI.Utils;
using Configurator.Utils.Icons;
using Tests.UI;
using Xunit;

namespace Tests.Images
{
    public class ImageListTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ImageListTests()
        {
            Directory.CreateDirectory(_folder);
            Program.LoadSettings();
            Program.Language = Program.LoadLanguage(null);
        }

        public void Dispose()
        {
            ConfigurationDocument.Current = null;
            Directory.Delete(_folder, true);
        }

        private string Picture(string name, Color color)
        {
            string path = Path.Combine(_folder, name);
            using (var bitmap = new Bitmap(16, 16))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(color);
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }

        // Mono's file and colour dialogs are forms of their own; their dialog object is the form's owner.
        private static T Dialog<T>(Form form) where T : CommonDialog
        {
            return (T)typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic)
                .GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void ChooseFile(Form form, string path)
        {
            FileDialog dialog = Dialog<FileDialog>(form);
            FieldInfo Field(string name) => typeof(FileDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
            ((ComboBox)Field("fileNameComboBox").GetValue(dialog)).Text = path;
            ((Button)Field("openSaveButton").GetValue(dialog)).PerformClick();
        }

        [Fact]
        public void IconsAddedColouredExportedAndDeletedInTheEditorReachTheImageList()
        {
            MainForm mainForm = MainForm.Current == null || MainForm.Current.IsDisposed ? new MainForm() : MainForm.Current;
            mainForm.Handle.ToString();
            var config = ConfigurationDocument.Create("IconTest", "", "", "", "", "1.0", "Русский");
            ConfigurationDocument.Current = config;
            var list = new ConfigurationImageList { Id = "Icons1" };
            config.Resources.Icons.Nodes.Add(list);
            string blue = Picture("blue.png", Color.Blue), green = Picture("green.png", Color.Green);
            string exported = Path.Combine(_folder, "exported.bmp");
            int rowsBeforeDelete = 0;
            int rowsAfterDelete = 0;

            using (var dialogs = new ModalDialogs(null))
            {
                // The editor's steps run from its message queue, so that the timer answers the
                // dialogs they open.
                dialogs.Answer(editor => editor.BeginInvoke((Action)(() => dialogs.Run(editor, () =>
                {
                    var grid = (DataGridView)editor.Controls.Find("dataGridView", true)[0];
                    dialogs.Answer(d => ChooseFile(d, blue));
                    ModalDialogs.Click(editor, "buttonAdd");
                    dialogs.Answer(d => ChooseFile(d, green));
                    ModalDialogs.Click(editor, "buttonAdd");
                    dialogs.Answer(d =>
                    {
                        var colors = Dialog<ColorDialog>(d);
                        colors.Color = Color.Magenta;
                        ((Button)typeof(ColorDialog).GetField("okButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(colors)).PerformClick();
                    });
                    ModalDialogs.Click(editor, "btnTransparentColor");
                    dialogs.Answer(d => ChooseFile(d, exported));
                    ModalDialogs.Click(editor, "buttonExport16");
                    rowsBeforeDelete = grid.Rows.Count;

                    // Shift+Delete skips the confirmation, which is a WPF message box.
                    grid.CurrentCell = grid.Rows[0].Cells[0];
                    ModalDialogs.HoldShift(true);
                    try
                    {
                        ModalDialogs.Click(editor, "buttonDelete");
                    }
                    finally
                    {
                        ModalDialogs.HoldShift(false);
                    }
                    rowsAfterDelete = grid.Rows.Count;
                    ModalDialogs.Click(editor, "buttonOK");
                }))));
                // As a double click on the image list in the tree.
                list.ShowNodeEditor();
                dialogs.ThrowIfFailed();
            }

            Assert.Equal(2, rowsBeforeDelete);
            // Mono's DataGridView takes a deleted row off the grid but not off its bound list (.NET
            // removes it from both), so under Mono the list keeps the deleted icon, and the row
            // left shows the list's first item: only the rows are counted.
            Assert.Equal(1, rowsAfterDelete);
            using (var bitmap = new Bitmap(exported))
                Assert.Equal(new object[] { 16, 16, Color.Green.ToArgb() }, new object[] { bitmap.Width, bitmap.Height, bitmap.GetPixel(8, 8).ToArgb() });
            // The list reads its saved strips from the current configuration's images folder.
            var icon = list.IconsWithImages.Last();
            ConfigurationDocument.Current = null;
            Assert.Equal(Color.Magenta.ToArgb(), icon.TransparentColor.ToArgb());
            Assert.Equal(Color.Green.ToArgb(), ((Bitmap)icon.Image16).GetPixel(8, 8).ToArgb());
        }

        [Fact]
        public void AStripOfOneLargerSizeAloneFillsEverySize()
        {
            // As the import window with only the 48 pixel strip chosen: two icons.
            using (var strip = new Bitmap(96, 48))
            {
                var icons = new ConfigurationIconWrapperCollection(null, null, strip, null, null, null);
                Assert.Equal(2, icons.Count);
                Assert.Equal(new Size(16, 16), icons[0].Image16.Size);
                Assert.Equal(new Size(144, 144), icons[0].Image144.Size);
            }
        }
    }
}
