using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Configurator.Configuration;
using Configurator.Configuration.Components.PrintFormEditor;
using Xunit;

namespace Tests.Design
{
    public class PrintFormDesignerTests
    {
        private static Maket.CellProp Cell(int column, string type, string text, int toColumn = 0, int toRow = 0, string wrap = "Wrap")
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
        private static Maket Layout()
        {
            return new Maket
            {
                Rows = new[]
                {
                    new Maket.RowProp { i = 1, h = 35, Cells = new[] { Cell(1, "String", "Total sum", 2, 2), Cell(2, "Combined|String", ""), Cell(3, "Expression", "Price*Qty", wrap: "NoWrap") } },
                    new Maket.RowProp { i = 2, h = 20, Cells = new[] { Cell(1, "Combined|String", ""), Cell(2, "Combined|String", ""), Cell(3, "String", "Subtotal", wrap: "Cut") } },
                    new Maket.RowProp { i = 3, h = 25, Cells = new[] { Cell(1, "String", "total"), Cell(3, "Pattern", "grand total") } }
                },
                Cols = new[] { new Maket.ColProp { i = 1, w = 120 }, new Maket.ColProp { i = 2, w = 40 }, new Maket.ColProp { i = 3, w = 90 } },
                RowSecs = new[] { new Maket.SectProp { name = "Header", iS = 1, iE = 2 } }
            };
        }

        private static string Xml(Maket maket)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(Maket)).Serialize(writer, maket);
            return writer.ToString();
        }

        /// <summary>As PrintFormDesignerForm: the designer loads the print form's layout, SaveAll puts it back.</summary>
        private static Maket ThroughDesigner(Maket maket)
        {
            using (var designer = new ReportDesigner())
            {
                designer.LoadTable(maket);
                var saved = new Maket();
                designer.SaveTable(saved);
                return saved;
            }
        }

        [Fact]
        public void LayoutWithMergedCellsSizesAndSectionIsSavedWithTheConfigurationAndLoadedBackEqual()
        {
            var printForm = PrintForm.Create();
            printForm.Id = "Invoice";
            printForm.Mak = ThroughDesigner(Layout());
            var group = new PrintFormGroup();
            group.Nodes.Add(printForm);

            var text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = true }))
                group.WriteXml(writer);

            PrintForm loaded;
            using (XmlReader reader = XmlReader.Create(new StringReader(text.ToString()), new XmlReaderSettings { IgnoreWhitespace = true }))
            {
                reader.ReadToFollowing("PRINTFORM");
                loaded = PrintForm.ReadPrintFormXml(reader);
                Assert.Equal(XmlNodeType.EndElement, reader.NodeType);
                Assert.Equal("PRINTFORM", reader.Name);
            }

            Assert.Equal("Invoice", loaded.Id);
            Assert.Equal(printForm.File, loaded.File);
            Assert.Equal(Xml(printForm.Mak), Xml(loaded.Mak));
            // Loaded into the designer again, nothing is lost: types, merges, sizes, wrap modes, frame colours.
            Assert.Equal(Xml(printForm.Mak), Xml(ThroughDesigner(loaded.Mak)));

            Maket.CellProp anchor = loaded.Mak.Rows[0].Cells[0];
            Assert.Equal(new[] { 2, 2 }, new[] { anchor.XC, anchor.YC });
            Assert.Equal("Combined|String", loaded.Mak.Rows[1].Cells[0].type);
            Assert.Equal("Expression", loaded.Mak.Rows[0].Cells[2].type);
            Assert.Equal("NoWrap", loaded.Mak.Rows[0].Cells[2].MD);
            Assert.Equal("Cut", loaded.Mak.Rows[1].Cells[2].MD);
            Assert.Equal(Color.Red.ToArgb(), anchor.FC);
            Assert.Equal(new[] { 35, 20, 25 }, loaded.Mak.Rows.Select(r => r.h).ToArray());
            Assert.Equal(new[] { 120, 40, 90 }, loaded.Mak.Cols.Select(c => c.w).ToArray());
            Assert.Equal("Header", loaded.Mak.RowSecs.Single().name);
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
                Assert.Equal(SearchError.NotFound, designer.FindInTable("TOTAL"));
                designer.SetCurrentCell(new Point(1, 1));
                Assert.Equal(SearchError.NotFound, designer.FindInTable("Total", false, true, false, false));

                // Searching inside a single selected cell has nothing to search.
                Assert.Equal(SearchError.NoSel, designer.FindInTable("total", false, false, false, true));

                string[] hits = designer.FindInTable("total", false, true);
                Assert.Equal(new[] { "1", "1", "1", "3", "3", "3" }, hits.Where((s, i) => i % 3 != 0).ToArray());
            }
        }
    }
}
