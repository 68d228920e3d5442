/*
 * Builds a small print-form layout (Maket) in code and runs it through ReportDesigner's LoadTable
 * and SaveTable. Checks searching, merging of sections and applying an undo step, partly by
 * reaching private designer members through reflection. PrintFormSaveTests then saves that layout
 * with a configuration to an .apc file, loads it back and compares the layouts as serialized XML.
 * Xml is the equality check throughout, so two layouts count as equal only when every serialized
 * field matches.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Configurator;
using Configurator.Configuration;
using Configurator.Configuration.Components.PrintFormEditor;
using Configurator.UI.Forms;
using Xunit;

namespace Tests.Design
{
    public class PrintFormDesignerTests
    {
        /// <summary>
        /// Every cell gets the same frame, dash styles, font, alignment and colours, so the XML
        /// comparisons also cover these fields. Only column, type, text, merge corner and wrap mode
        /// vary. toColumn and toRow stay 0 for cells outside a merge.
        /// </summary>
        internal static Maket.CellProp Cell(int column, string type, string text, int toColumn = 0, int toRow = 0, string wrap = "Wrap")
        {
            return new Maket.CellProp
            {
                i = column, type = type, CellData = text, XC = toColumn, YC = toRow, MD = wrap,
                CellFrame = new byte[] { 1, 0, 2, 1 }, CellDS = new[] { "Solid", "Dash", "Dot", "DashDot" },
                FF = "Arial", FS = 10, FBld = true, HA = "Center", VA = "Far",
                BC = Color.White.ToArgb(), TC = Color.Navy.ToArgb(), FC = Color.Red.ToArgb()
            };
        }

        /// <summary>
        /// Columns 1-2 of rows 1-2 merged, three sized rows and columns, a header section over rows 1-2.
        /// </summary>
        internal static Maket Layout()
        {
            // Only "Subtotal", "total", "grand total" and "Total sum" hold the word searched for
            // in the find test. Row 3 has no cell in column 2.
            return new Maket
            {
                // The designer keeps a 25 pixel band left of the rows for row sections.
                XOff = 25,
                Rows = new[]
                {
                    // The anchor holds the merge's far corner; the covered cells point back to the anchor.
                    new Maket.RowProp { i = 1, h = 35, Cells = new[] { Cell(1, "String", "Total sum", 2, 2), Cell(2, "Combined|String", "", 1, 1), Cell(3, "Expression", "Price*Qty", wrap: "NoWrap") } },
                    new Maket.RowProp { i = 2, h = 20, Cells = new[] { Cell(1, "Combined|String", "", 1, 1), Cell(2, "Combined|String", "", 1, 1), Cell(3, "String", "Subtotal", wrap: "Cut") } },
                    new Maket.RowProp { i = 3, h = 25, Cells = new[] { Cell(1, "String", "total"), Cell(3, "Pattern", "grand total") } }
                },
                Cols = new[] { new Maket.ColProp { i = 1, w = 120 }, new Maket.ColProp { i = 2, w = 40 }, new Maket.ColProp { i = 3, w = 90 } },
                RowSecs = new[] { new Maket.SectProp { name = "Header", iS = 1, iE = 2 } }
            };
        }

        /// <summary>
        /// The whole Maket is serialized to one string, so a single Assert.Equal compares every
        /// row, column, cell and section.
        /// </summary>
        internal static string Xml(Maket maket)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(Maket)).Serialize(writer, maket);
            return writer.ToString();
        }

        /// <summary>As PrintFormDesignerForm: the designer loads the print form's layout, SaveAll puts it back.</summary>
        internal static Maket ThroughDesigner(Maket maket)
        {
            // Saving into a fresh Maket shows exactly what the designer keeps from the layout it
            // loaded. The designer is disposed when the copy is made.
            using (var designer = new ReportDesigner())
            {
                designer.LoadTable(maket);
                var saved = new Maket();
                designer.SaveTable(saved);
                return saved;
            }
        }

        [Fact]
        public void FindStepsForwardThroughMatchesAndListsWholeWords()
        {
            using (var designer = new ReportDesigner())
            {
                designer.LoadTable(Layout());

                // After the current cell (1,1): "Subtotal", "total", "grand total", then no more.
                designer.SetCurrentCell(new Point(1, 1));
                for (int found = 0; found < 3; found++)
                    Assert.Equal(SearchError.None, designer.FindInTable("TOTAL"));
                // The fourth call gives NotFound rather than going round to "Total sum" in (1,1),
                // which sits before the start.
                Assert.Equal(SearchError.NotFound, designer.FindInTable("TOTAL"));
                designer.SetCurrentCell(new Point(1, 1));
                // Back at (1,1) with these flags, "Total" must find nothing.
                Assert.Equal(SearchError.NotFound, designer.FindInTable("Total", false, true, false, false));

                // Searching inside a single selected cell has nothing to search.
                Assert.Equal(SearchError.NoSel, designer.FindInTable("total", false, false, false, true));

                // Each hit takes three strings. Dropping every first of three leaves the cell
                // pairs (1,1), (1,3) and (3,3), which are "Total sum", "total" and "grand total".
                // "Subtotal" at (3,2) is not listed.
                string[] hits = designer.FindInTable("total", false, true);
                Assert.Equal(new[] { "1", "1", "1", "3", "3", "3" }, hits.Where((s, i) => i % 3 != 0).ToArray());
            }
        }

        /// <summary>
        /// Section and Sections keep each section list to one line, so whole lists compare in one
        /// assertion as "name from-to".
        /// </summary>
        private static Maket.SectProp Section(string name, int from, int to)
        {
            return new Maket.SectProp { name = name, iS = from, iE = to };
        }

        private static string[] Sections(Maket.SectProp[] sections)
        {
            return sections.Select(x => x.name + " " + x.iS + "-" + x.iE).ToArray();
        }

        [Fact]
        public void IncludingASelectionMergesEveryOverlappedSectionAndKeepsTheOthers()
        {
            Maket layout = Layout();
            layout.RowSecs = new[] { Section("A", 1, 2), Section("B", 4, 5), Section("C", 7, 8), Section("D", 20, 21) };
            // Column sections in the order they were made, not by position.
            layout.ColSecs = new[] { Section("E", 4, 5), Section("F", 20, 21), Section("G", 1, 2) };
            using (var designer = new ReportDesigner())
            {
                designer.LoadTable(layout);
                const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
                Type type = typeof(ReportDesigner);
                // OnIncludeToSection is private, so it is called as its event handler with a null
                // sender. The selection is set in the designer's fields directly instead of by the
                // mouse.
                MethodInfo include = type.GetMethod("OnIncludeToSection", flags);
                // Selected rows and columns are kept from the last to the first.
                type.GetField("selMode", flags).SetValue(designer, ReportDesigner.SelectionMode.Row);
                // Rows 7 down to 2 cover 2-7. That range overlaps A (1-2), B (4-5) and C (7-8), so
                // the three merge into A 1-8, while D at 20-21 is untouched.
                type.GetField("iSelRow", flags).SetValue(designer, new[] { 7, 6, 5, 4, 3, 2 });
                include.Invoke(designer, new object[] { null, EventArgs.Empty });
                type.GetField("selMode", flags).SetValue(designer, ReportDesigner.SelectionMode.Column);
                // Columns 4 down to 2 cover 2-4. That overlaps E (4-5) and G (1-2), which merge
                // into E 1-5, while F stays. The merged section keeps the name of E, which comes
                // first in the list though G lies further left.
                type.GetField("iSelCol", flags).SetValue(designer, new[] { 4, 3, 2 });
                include.Invoke(designer, new object[] { null, EventArgs.Empty });

                var saved = new Maket();
                designer.SaveTable(saved);
                Assert.Equal(new[] { "A 1-8", "D 20-21" }, Sections(saved.RowSecs));
                Assert.Equal(new[] { "E 1-5", "F 20-21" }, Sections(saved.ColSecs));
            }
        }

        [Fact]
        public void UndoEntryForARowThatIsAlreadyGoneKeepsTheOtherRows()
        {
            using (var designer = new ReportDesigner())
            {
                designer.LoadTable(Layout());
                // An undo step saying that row 7 did not exist, applied while it still doesn't.
                Type rowType = typeof(ReportDesigner).GetNestedType("SRowProp", BindingFlags.NonPublic);
                object gone = Activator.CreateInstance(rowType);
                rowType.GetField("index").SetValue(gone, 7);
                rowType.GetField("iHeight").SetValue(gone, -1);
                Array rows = Array.CreateInstance(rowType, 1);
                rows.SetValue(gone, 0);
                // Only the row buffer is passed; the other buffers are null and the last flag is
                // false.
                typeof(ReportDesigner).GetMethod("RestoreSafeBuffer", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(designer, new object[] { null, rows, null, null, null, false });

                var saved = new Maket();
                designer.SaveTable(saved);
                // Rows 1 to 3 of the layout must all survive the entry for row 7.
                Assert.Equal(new[] { 1, 2, 3 }, saved.Rows.Select(r => r.i).ToArray());
            }
        }
    }

    /// <summary>
    /// The print form designer's layout and module, saved with the configuration to an .apc and opened again.
    /// </summary>
    public class PrintFormSaveTests : IDisposable
    {
        /// <summary>
        /// Written to the print form's module file before saving, and compared character for
        /// character after loading.
        /// </summary>
        private const string ModuleText = "function Bill_OnPrint()\r\n\treturn 0;\r\n";
        /// <summary>
        /// A fresh random folder under the temp path holds the .apc. Dispose deletes it with
        /// everything in it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly MainForm _mainForm;

        public PrintFormSaveTests()
        {
            Directory.CreateDirectory(_folder);
            Program.LoadSettings();
            Program.Language = Program.LoadLanguage(null);
            // Saving writes main.xml and the bookmarks through the main window's thread. The main window
            // stays subscribed to the configuration's static events, so it is kept, not disposed.
            _mainForm = MainForm.Current == null || MainForm.Current.IsDisposed ? new MainForm() : MainForm.Current;
            // Reading Handle creates the window's handle if it has none yet. The assertion makes
            // sure the window exists before saving needs its thread.
            Assert.NotEqual(IntPtr.Zero, _mainForm.Handle);
        }

        public void Dispose()
        {
            // Clearing Current keeps this configuration out of later tests, which run one at a
            // time.
            ConfigurationDocument.Current = null;
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void LayoutWithMergedCellsSizesAndSectionIsSavedWithTheConfigurationAndLoadedBackEqual()
        {
            ConfigurationDocument shop = ConfigurationDocument.Create("Shop", "Shop", "Shop", "me", "me", "1.0", "English");
            ConfigurationDocument.Current = shop;
            // The configuration's document counter is raised first, and the new value becomes the
            // invoice's number.
            Document invoice = Document.Create(++shop.DocumentNumber);
            invoice.Id = "Invoice";
            invoice.View = new View(ViewType.Text, "Invoice");
            shop.Documents.Nodes.Add(invoice);
            invoice.ApplySettingsChanges();
            PrintForm bill = PrintForm.Create();
            bill.Id = "Bill";
            // As PrintFormDesignerForm.SaveAll, whose form Mono can't create (its code editor names WPF types):
            // the designer's layout into the print form, the module text into its file.
            bill.Mak = PrintFormDesignerTests.ThroughDesigner(PrintFormDesignerTests.Layout());
            // Single fails the test unless the invoice holds exactly one PrintFormGroup.
            invoice.Nodes.OfType<PrintFormGroup>().Single().Nodes.Add(bill);
            File.WriteAllText(Path.Combine(shop.ModulesFolder, bill.File), ModuleText);
            string apc = Path.Combine(_folder, "shop.apc");

            // SaveConfiguration reports success as true.
            Assert.True(ConfigurationDocument.SaveConfiguration(apc, shop));
            // The working folders are removed before loading, so the module text read below cannot
            // be left over from the saved configuration.
            shop.RemoveFolders();

            bool hasValidationErrors;
            ConfigurationDocument loaded = ConfigurationDocument.Load(apc, out hasValidationErrors);
            ConfigurationDocument.Current = loaded;
            // Finds the document by its id, then its only print form group, then that group's only
            // print form.
            PrintForm back = loaded.Documents.Nodes["Invoice"].Nodes.OfType<PrintFormGroup>().Single().Nodes.Cast<PrintForm>().Single();

            Assert.False(hasValidationErrors);
            Assert.Equal("Bill", back.Id);
            Assert.Equal(ModuleText, File.ReadAllText(Path.Combine(loaded.ModulesFolder, back.File)));
            // Equal XML means every field of the layout survived the .apc round trip.
            Assert.Equal(PrintFormDesignerTests.Xml(bill.Mak), PrintFormDesignerTests.Xml(back.Mak));
            // Loaded into the designer again, nothing is lost: types, merges, sizes, wrap modes, frame colours.
            Assert.Equal(PrintFormDesignerTests.Xml(bill.Mak), PrintFormDesignerTests.Xml(PrintFormDesignerTests.ThroughDesigner(back.Mak)));
            // The first cell of the first row is the merge's anchor and must still hold the far
            // corner 2,2.
            Maket.CellProp anchor = back.Mak.Rows[0].Cells[0];
            Assert.Equal(new[] { 2, 2 }, new[] { anchor.XC, anchor.YC });
            Assert.Equal("Combined|String", back.Mak.Rows[1].Cells[0].type);
            Assert.Equal("Expression", back.Mak.Rows[0].Cells[2].type);
            Assert.Equal(new[] { "NoWrap", "Cut" }, new[] { back.Mak.Rows[0].Cells[2].MD, back.Mak.Rows[1].Cells[2].MD });
            Assert.Equal(Color.Red.ToArgb(), anchor.FC);
            Assert.Equal(new[] { 35, 20, 25 }, back.Mak.Rows.Select(r => r.h).ToArray());
            Assert.Equal(new[] { 120, 40, 90 }, back.Mak.Cols.Select(c => c.w).ToArray());
            Assert.Equal("Header", back.Mak.RowSecs.Single().name);
            // The loaded configuration's folders are removed here; the .apc goes with _folder in
            // Dispose.
            loaded.RemoveFolders();
        }
    }
}
