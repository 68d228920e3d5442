/*
 * Builds configurations in three ways: in code through CreateShop, by zipping a hand-written
 * main.xml, and by copying a working folder. It then saves, loads or restores them and compares
 * the results. Describe turns a node tree into text lines with element lines sorted, so a round
 * trip is checked by comparing two line lists. The constructor and Dispose only reset Current and
 * manage the temporary folder for .apc files and zip sources. Tests remove their configurations'
 * working folders themselves through RemoveFolders, and one test answers the dialog that saving
 * opens through ModalDialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Configurator;
using Configurator.Configuration;
using Configurator.Configuration.Design;
using Configurator.Configuration.FormElements;
using Configurator.UI.Forms;
using Configurator.Utils;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Tests.Model
{
    /// <summary>
    /// New, save, open and recovery of a configuration through ConfigurationDocument, the way
    /// MainForm calls it (its progress windows are WPF, so the calls are made directly).
    /// </summary>
    public class ConfigurationDocumentTests : IDisposable
    {
        /// <summary>
        /// This text is written as Form1's module file and compared exactly after a reload. The
        /// module file therefore has to come back unchanged through the .apc.
        /// </summary>
        private const string FormModuleText = "function Form1_OnOpen(sender)\r\n/\r\n\\\treturn 0;\r\n";

        // A hand-written configuration, with the main.l9 MODULE first: the one after it must not be lost.
        private const string DemoXml = @"<?xml version=""1.0"" encoding=""utf-8""?>
<CONFIGURATION ID=""Demo"" AUTHOR=""me"" AUTHOREN=""me"" VERSION=""1.0"" DESCRIPTION="""" DESCRIPTIONEN="""" CURRENTDICT=""Main"" ConfiguratorVersion=""1.0.0.0"" DBVERSION=""0"">
  <UNIQUEPARAMS DOCUMENTNUMBER=""2"" CATALOGNUMBER=""1"" TABLENUMBER=""2"" />
  <CONFIGURATIONFORMS>
    <MODULE ID=""demo_globalmodules_main"" CONFIGID=""Demo_GlobalModules_Main"" SOURCE=""main.l9"" BIN=""main.bin""><LOAD /></MODULE>
    <MODULE ID=""demo_globalmodules_util"" CONFIGID=""Demo_GlobalModules_Util"" SOURCE=""util.l9"" BIN=""util.bin"" />
    <MODULE ID=""demo_documents_invoice_forms_listform"" CONFIGID=""Demo_Documents_Invoice_Forms_ListForm"" SOURCE=""invlist.l9"" BIN=""invlist.bin"">
      <FORM ID=""ThisForm"" COMMENT="""" CREATE=""1"" SHOW=""0"" MODAL=""0"" ANIMATED=""0"" /></MODULE>
    <MODULE ID=""demo_documents_invoice_forms_documentform"" CONFIGID=""Demo_Documents_Invoice_Forms_DocumentForm"" SOURCE=""invdoc.l9"" BIN=""invdoc.bin"">
      <FORM ID=""ThisForm"" COMMENT="""" CREATE=""1"" SHOW=""0"" MODAL=""0"" ANIMATED=""0"" /></MODULE>
    <MODULE ID=""demo_forms_dialogs_form1"" CONFIGID=""Demo_Forms_Dialogs_Form1"" SOURCE=""form1.l9"" BIN=""form1.bin"">
      <FORM ID=""ThisForm"" COMMENT="""" CREATE=""1"" SHOW=""1"" MODAL=""0"" ANIMATED=""0"">
        <DIALOG ID=""Design1"" W=""240"" H=""268"" SIZE=""QVGA"" TEXT=""Hello"" SETONINITDIALOG=""Form1_OnInitDialog"">
          <STATIC ID=""Label1"" L=""10"" T=""10"" W=""100"" H=""20"" DISABLED=""0"" BORDER=""0"" ORDER=""0"" TEXT=""Name"" LEFT=""1"" NOPREFIX=""0"" />
          <BUTTON ID=""Button1"" L=""10"" T=""40"" W=""80"" H=""24"" ORDER=""1"" DISABLED=""0"" TEXT=""OK"" SETONPRESS=""Button1_OnClick"" />
        </DIALOG></FORM></MODULE>
  </CONFIGURATIONFORMS>
  <CONSTANTS />
  <TABLES><TABLE ID=""Prices"" COMMENT="""" GUID=""11111111-1111-1111-1111-111111111111"">
      <ATTR ID=""Price"" TYPE=""Number"" COLUMNNAME=""A01"" LP=""2"" ALLOWNEGATIVE=""0"" SORT=""0"" TEXT=""Price"" TIPTEXT="""" /></TABLE></TABLES>
  <DOCUMENTS><DOCUMENT ID=""Invoice"" DOCNUM=""1"" TABLENUM=""1"" GUID=""22222222-2222-2222-2222-222222222222"" TEXT=""Invoice"" COMMENT="""">
      <ELEMENTS><HEAD ID=""Head"" TABLENAME=""DH01"" REQUISITENUM=""1"">
          <CODE ID=""DocNumber"" TYPE=""String"" COLUMNNAME=""DocNumber"" LP=""10"" SORT=""0"" />
          <ATTR ID=""Customer"" TYPE=""String"" COLUMNNAME=""A01"" LP=""50"" SORT=""0"" TEXT=""Customer"" TIPTEXT="""" /></HEAD>
        <TABLES /><ELEMENTFORMGROUP /><PRINTFORMS /></ELEMENTS></DOCUMENT></DOCUMENTS>
  <CATALOGS />
  <FORMS><SIZES><FORMSIZE ID=""QVGA"" W=""240"" H=""268"" ISUSERFORMSIZE=""1"" /></SIZES><DIALOGS /><REPORTS /></FORMS>
  <ENUMERATIONS /><NUMERATORS />
  <RESOURCES><IMAGES /><ICONS /><DICTIONARIES><DICTIONARY ID=""Main"" PREFIX="""" STARTCODE=""0"" COMMENT="""" /></DICTIONARIES><FONTS /></RESOURCES>
</CONFIGURATION>";

        /// <summary>
        /// A fresh random folder under the temp path for each test class instance. Dispose deletes
        /// it recursively with everything the test left there.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with Current cleared,
        /// settings and language loaded, and a main window handle created.
        /// </summary>
        public ConfigurationDocumentTests()
        {
            Directory.CreateDirectory(_folder);
            // As after MainForm.CloseConfiguration.
            ConfigurationDocument.Current = null;
            Program.LoadSettings();
            Program.Language = Program.LoadLanguage(null);
            // Saving writes main.xml and the bookmarks through the main window's thread. The
            // window stays subscribed to the document events, so it is not disposed.
            IntPtr handle = new MainForm().Handle;
        }

        /// <summary>
        /// Current is cleared before the folder is deleted so that no later test sees this test's
        /// document. The configurations' own working folders are removed by the tests, not here.
        /// </summary>
        public void Dispose()
        {
            ConfigurationDocument.Current = null;
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// A new configuration holding one node of every kind the tree adds, as ConfigurationTreeForm adds them.
        /// </summary>
        private static ConfigurationDocument CreateShop()
        {
            // The document is made current before its nodes are created and added.
            ConfigurationDocument doc = ConfigurationDocument.Create("Shop", "Shop", "Shop", "me", "me", "1.0", "Русский");
            ConfigurationDocument.Current = doc;

            // The document and catalog counters are pre-incremented, so those nodes take the
            // counter's next value. The table number below is post-incremented, so the table takes
            // the counter's current value and leaves it one higher.
            Document invoice = Document.Create(++doc.DocumentNumber);
            invoice.Id = "Invoice";
            invoice.View = new View(ViewType.Text, "Invoice");
            doc.Documents.Nodes.Add(invoice);
            // Settings changes are applied once the document is in the tree; the catalog gets the
            // same call and the table none.
            invoice.ApplySettingsChanges();

            Catalog goods = Catalog.Create(++doc.CatalogNumber);
            goods.Id = "Goods";
            goods.View = new View(ViewType.Dictionary, "Common");
            doc.Catalogs.Nodes.Add(goods);
            goods.ApplySettingsChanges();

            Table prices = Table.Create(doc.TableNumber++);
            prices.Id = "Prices";
            doc.Tables.Nodes.Add(prices);

            // The constant is placed in a folder rather than directly under Constants, so Describe
            // covers a nested branch.
            Constant vat = Constant.Create();
            vat.Id = "Vat";
            vat.View = new View(ViewType.Text, "VAT");
            // Folders with a dictionary view: written inside the tree and on the form's module.
            var rates = new Folder("Rates", "") { View = new View(ViewType.Dictionary, "Common") };
            doc.Constants.Nodes.Add(rates);
            rates.Nodes.Add(vat);

            Enumeration colors = Enumeration.Create();
            colors.Id = "Colors";
            colors.View = new View(ViewType.Text, "Colors");
            EnumerationElement red = EnumerationElement.Create();
            red.Id = "Red";
            red.View = new View(ViewType.Text, "Red");
            colors.Nodes.Add(red);
            doc.Enumerations.Nodes.Add(colors);

            Numerator numbers = Numerator.Create();
            numbers.Id = "Numbers";
            numbers.Period = Periods.Month;
            doc.Numerators.Nodes.Add(numbers);

            // The form elements and the design elements are linked through CommonProperty with
            // matching ids.
            ConfigurationElementForm form = ConfigurationElementForm.Create();
            form.Id = "Form1";
            form.View = new View(ViewType.Text, "Form1");
            var dialogs = new Folder("Dialogs", "") { View = new View(ViewType.Dictionary, "Common") };
            doc.Forms.DialogForms.Nodes.Add(dialogs);
            dialogs.Nodes.Add(form);
            var label = new FormLabel("Label1") { View = new View(ViewType.Text, "Name") };
            var button = new FormButton("Button1") { View = new View(ViewType.Text, "OK") };
            form.Elements.Add(label);
            form.Elements.Add(button);
            FormDesign design = form.Nodes.OfType<FormDesign>().Single();
            // Both design elements are inserted at index 0, which puts Button1 before Label1 in
            // the design list. Describe sorts its design lines, so this order doesn't change
            // comparisons.
            design.Document.Elements.Insert(0, new DesignLabel("Label1") { CommonProperty = label, X = 10, Y = 10, Width = 100, Height = 20 });
            design.Document.Elements.Insert(0, new DesignButton("Button1") { CommonProperty = button, X = 10, Y = 40, Width = 80, Height = 24 });
            // The module text goes into the working copy's modules folder under the form's module
            // file name, where the save below picks it up.
            File.WriteAllText(Path.Combine(doc.ModulesFolder, form.Module), FormModuleText);

            return doc;
        }

        /// <summary>
        /// One line per node, its form elements and its design elements with their places.
        /// </summary>
        private static List<string> Describe(INode node, string indent = "")
        {
            // The first line holds the type name and id, indented by the depth in the tree.
            var lines = new List<string> { indent + node.GetType().Name + " " + node.Id };
            // View is looked up by reflection on the node's actual type, as a property of type
            // View. Nodes without it, or with a null View, get only type and id.
            var view = node.GetType().GetProperty("View", typeof(View));
            if (view != null && view.GetValue(node) != null)
                lines[0] += " " + view.GetValue(node);
            // Form elements and design elements are sorted, so a reload that lists them in another
            // order still gives equal lines.
            if (node is ConfigurationModule)
                lines.AddRange(((ConfigurationModule)node).Elements.Select(e => indent + "  element " + e.GetType().Name + " " + e.Id).OrderBy(l => l));
            if (node is FormDesign)
                lines.AddRange(((FormDesign)node).Document.Elements.Select(e =>
                    string.Format("{0}  design {1} {2} {3},{4} {5}x{6}", indent, e.GetType().Name, e.Id, e.X, e.Y, e.Width, e.Height)).OrderBy(l => l));
            // Children follow their parent, two spaces deeper and in the order of Nodes, so a
            // reordered tree would fail a comparison.
            foreach (INode child in node.Nodes)
                lines.AddRange(Describe(child, indent + "  "));
            return lines;
        }

        private static void Zip(string apcPath, string folder)
        {
            // Zips the folder's contents recursively with no file filter, entries named relative
            // to the folder. Load reads this layout as an .apc.
            new FastZip().CreateZip(apcPath, folder, true, null);
        }

        private static void WriteLanguage(string path, string name)
        {
            // Writes a minimal UTF-16 language file that names its language and declares a single
            // Common group.
            File.WriteAllText(path, "#LANGUAGE\t" + name + "\r\n#AUTHOR\t\r\n#VERSION\t1\r\n#INFO\t\r\n#MAIN\r\n#GROUP Common=\"Common\"\r\n", Encoding.Unicode);
        }

        [Fact]
        public void NewConfigurationSavedToApcLoadsBackWithTheSameTreeAndModuleText()
        {
            // The tree is described before saving, so the comparison after the reload shows
            // whether saving kept it.
            ConfigurationDocument shop = CreateShop();
            List<string> tree = Describe(shop);
            string moduleFile = shop.GetNodes<ConfigurationElementForm>().Single(f => f.Id == "Form1").Module;
            // Where GlobalModuleEditorForm saves the main global module's text.
            File.WriteAllText(Path.Combine(shop.ModulesFolder, shop.GlobalModuleFileName), "var Total;\r\n");
            string apc = Path.Combine(_folder, "shop.apc");

            // A successful save returns true and clears the document's Edited flag.
            Assert.True(ConfigurationDocument.SaveConfiguration(apc, shop));
            Assert.False(shop.Edited);
            // The working folders are removed before loading, so the reloaded tree and module
            // files can only come from the .apc.
            shop.RemoveFolders();

            bool hasValidationErrors;
            ConfigurationDocument loaded = ConfigurationDocument.Load(apc, out hasValidationErrors);
            ConfigurationDocument.Current = loaded;

            Assert.False(hasValidationErrors);
            // Equal line lists mean every node, view, form element and design place came back.
            Assert.Equal(tree, Describe(loaded));
            Assert.Equal(FormModuleText, File.ReadAllText(Path.Combine(loaded.ModulesFolder, moduleFile)));
            Assert.Equal("var Total;\r\n", File.ReadAllText(Path.Combine(loaded.ModulesFolder, loaded.GlobalModuleFileName)));
            loaded.RemoveFolders();
        }

        [Fact]
        public void FormElementsAreSavedWithTheirPlaceInAScrolledBoxTheirBorderAndTheirColumnsBinding()
        {
            // A scroll box is added at Y 80 with three children, each at Y 30 and 20 by 20. Each
            // child's form element is added to the form beside it.
            ConfigurationDocument shop = CreateShop();
            ConfigurationElementForm form = shop.GetNodes<ConfigurationElementForm>().Single(f => f.Id == "Form1");
            FormDesign design = form.Nodes.OfType<FormDesign>().Single();
            var box = new FormScrollBox("Scroll1");
            var scrollBox = new DesignScrollBox("Scroll1") { CommonProperty = box, Y = 80, Width = 200, Height = 100 };
            design.Document.Elements.Add(scrollBox);
            form.Elements.Add(box);
            foreach (DesignElement element in new DesignElement[] { new DesignButton("Button2"), new DesignPictureBox("Picture1"), new DesignHTMLDocument("Html1") })
            {
                // The form element type is chosen to match the design element: a button, a picture
                // box, or else an HTML document.
                FormElement common = element is DesignButton ? new FormButton(element.Id) : element is DesignPictureBox ? (FormElement)new FormPictureBox(element.Id) : new FormHTMLDocument(element.Id);
                element.CommonProperty = common;
                element.Y = 30;
                element.Width = element.Height = 20;
                scrollBox.Elements.Add(element);
                form.Elements.Add(common);
            }
            // As after the designer's box was scrolled down by 120 pixels.
            typeof(DesignScrollBox).GetField("_scrollLocation", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(scrollBox, -120);
            // Elements that the design doesn't place are written from the form's own elements.
            form.Elements.Add(new FormHTMLDocument("Html2") { Border = true });
            // The grid column is placed by no design element, so its DataMember reaches main.xml
            // only through the form's elements.
            var grid = new FormDataGrid("Grid1");
            grid.Elements.Add(new FormDataGridColumn("Column1") { DataMember = "Price" });
            form.Elements.Add(grid);

            // Only main.xml is written, into the working folder, with no archive.
            shop.SaveXMLCofiguration(shop);

            // Form1 is the shop's only dialog, so the single DIALOG element is its design.
            XElement dialog = XDocument.Load(Path.Combine(shop.ConfigurationFolder, Settings.MainFile)).Descendants("DIALOG").Single();
            // Elements are found by their ID attribute anywhere under the dialog, and each id has
            // to occur exactly once.
            Func<string, XElement> saved = id => dialog.Descendants().Single(e => (string)e.Attribute("ID") == id);
            Assert.Equal(new[] { "150", "150", "150" }, new[] { "Button2", "Picture1", "Html1" }.Select(id => (string)saved(id).Attribute("T")));
            // The border flag is saved as "1".
            Assert.Equal("1", (string)saved("Html2").Attribute("BORDER"));
            Assert.Equal("Price", (string)saved("Column1").Attribute("DATAMEMBER"));
            shop.RemoveFolders();
        }

        [Fact]
        public void AMainXmlThatCannotBeWrittenFailsTheSave()
        {
            ConfigurationDocument shop = CreateShop();
            // A character XML can't hold, pasted into a comment.
            shop.GetNodes<Constant>().Single().Comment = "rate\u0001";
            // Any exception type passes, and a save that returned normally would fail the test.
            Assert.ThrowsAny<Exception>(() => ConfigurationDocument.SaveConfigurationWithoutZip(shop));
            shop.RemoveFolders();
        }

        [Fact]
        public void SavingACatalogWhoseTableNameLacksItsNumberAsksAndRenamesIt()
        {
            ConfigurationDocument shop = CreateShop();
            // The catalog's head gets a table name without its catalog number.
            shop.GetNodes<ElementHead>().Single(h => h.FindParent<Catalog>(false) != null).TableName = "Goods";
            string apc = Path.Combine(_folder, "shop.apc");

            // The dialog the save opens is answered with its rename button.
            using (var dialogs = new Tests.UI.ModalDialogs(MainForm.Current))
            {
                dialogs.Answer(dialog => Tests.UI.ModalDialogs.Click(dialog, "btnRename"));
                Assert.True(ConfigurationDocument.SaveConfiguration(apc, shop));
            }
            shop.RemoveFolders();

            // Only the reloaded archive is checked, so the rename has to reach the saved file.
            bool hasValidationErrors;
            ConfigurationDocument loaded = ConfigurationDocument.Load(apc, out hasValidationErrors);
            ConfigurationDocument.Current = loaded;
            ElementHead head = loaded.GetNodes<ElementHead>().Single(h => h.FindParent<Catalog>(false) != null);
            // After the rename the table name is CH0 followed by the catalog number, for example
            // CH01 for catalog number 1.
            Assert.Equal("CH0" + head.FindParent<Catalog>(false).CatalogNumber, head.TableName);
            loaded.RemoveFolders();
        }

        [Fact]
        public void RenamingAMainDictionaryCodeRenamesItInTheViewsThatShowIt()
        {
            ConfigurationDocument shop = CreateShop();
            // The code is added to the Common group of the Russian main dictionary before views
            // refer to it.
            shop.MainDictionaryRU.AddIntoGroup("Vat", "НДС", "Common");
            var vat = shop.GetNodes<Constant>().Single();
            vat.View = new View(ViewType.Dictionary, "Vat");
            var label = shop.GetNodes<ConfigurationElementForm>().Single(f => f.Id == "Form1").Elements.OfType<FormLabel>().Single();
            label.View = new View(ViewType.Dictionary, "Vat");

            // Renaming the code returns true and rewrites both views that showed it.
            Assert.True(shop.MainDictionaryRU.ChangeStrCode("Vat", "Tax"));

            Assert.Equal("Tax", vat.View.Value);
            Assert.Equal("Tax", label.View.Value);
            // A view showing another code keeps it: the first folder still shows Common.
            Assert.Equal("Common", shop.GetNodes<Folder>().First().View.Value);
            shop.RemoveFolders();
        }

        [Fact]
        public void HandWrittenApcLoads()
        {
            // A source folder shaped like an extracted .apc, with Modules and
            // Resources/Dictionaries.
            string source = Path.Combine(_folder, "demo");
            Directory.CreateDirectory(Path.Combine(source, "Modules"));
            Directory.CreateDirectory(Path.Combine(source, "Resources", "Dictionaries"));
            // Empty module files are written for the four modules named in DemoXml besides
            // main.l9.
            foreach (string module in new[] { "util.l9", "invlist.l9", "invdoc.l9", "form1.l9" })
                File.WriteAllText(Path.Combine(source, "Modules", module), "");
            // Two language files are written, one named for each language.
            WriteLanguage(Path.Combine(source, "Resources", "Dictionaries", "main.lng"), "Русский");
            WriteLanguage(Path.Combine(source, "Resources", "Dictionaries", "maineng.lng"), "English");
            File.WriteAllText(Path.Combine(source, "main.xml"), DemoXml);
            string apc = Path.Combine(_folder, "demo.apc");
            Zip(apc, source);

            bool hasValidationErrors;
            ConfigurationDocument demo = ConfigurationDocument.Load(apc, out hasValidationErrors);
            ConfigurationDocument.Current = demo;

            Assert.False(hasValidationErrors);
            Assert.Equal("Demo", demo.Id);
            // The Nodes indexer finds a child by its id.
            Assert.Equal("Price", demo.Tables.Nodes["Prices"].Nodes.Single().Id);
            Document invoice = (Document)demo.Documents.Nodes["Invoice"];
            Assert.Equal(new[] { "DocNumber", "Customer" }, invoice["Head"].Nodes.Select(n => n.Id));
            // A document's form takes its module file from the SOURCE attribute of its MODULE.
            Assert.Equal("invdoc.l9", invoice.DocumentForm.Module);
            // The module after the main.l9 one is read too.
            Assert.Equal("util.l9", demo.GlobalModules.Nodes.OfType<SecondaryGlobalModule>().Single().Module);
            ConfigurationElementForm form1 = (ConfigurationElementForm)demo.Forms.DialogForms.Nodes["Form1"];
            Assert.Equal(new[] { "Label1", "Button1" }, form1.Elements.Select(e => e.Id));
            FormDesign design = form1.Nodes.OfType<FormDesign>().Single();
            Assert.Equal("QVGA", design.Size);
            // OrderBy on id != "Label1" puts Label1 first, since false sorts before true. This
            // makes the check independent of the loaded design order.
            Assert.Equal(new[] { "Label1", "Button1" }, design.Document.Elements.Select(e => e.Id).OrderBy(id => id != "Label1"));
            demo.RemoveFolders();
        }

        [Fact]
        public void RecoveryScanFindsAnUnsavedWorkingCopyAndRestoresIt()
        {
            ConfigurationDocument shop = CreateShop();
            // The shop is saved into its working folder without an archive, so the folder holds a
            // complete main.xml to copy.
            ConfigurationDocument.SaveConfigurationWithoutZip(shop, null, true);
            // A session that ended without saving leaves its working copy unlocked.
            string left = Path.Combine(Settings.GetTempConfigurationsFolder(), Guid.NewGuid().ToString("N"));
            // Every file except the lock file is copied. Each path is rebuilt by swapping the
            // working folder's prefix for the new folder, which keeps subfolders in place.
            foreach (string file in Directory.GetFiles(shop.ConfigurationFolder, "*", SearchOption.AllDirectories))
            {
                if (Path.GetFileName(file) == FileLock.FileName)
                    continue;
                string copy = left + file.Substring(shop.ConfigurationFolder.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }

            // The scan looks through the temp configurations folder, which holds both the locked
            // open copy and the unlocked one.
            List<ConfigurationRecoveryData> found = ConfigurationRecoveryUtils.Scan(Settings.GetTempConfigurationsFolder(), Settings.MainFile).ToList();

            // The open configuration is locked and is not offered.
            Assert.DoesNotContain(found, d => d.Path == shop.ConfigurationFolder);
            // Exactly one result has to point at the copied folder.
            ConfigurationRecoveryData data = found.Single(d => d.Path == left);
            Assert.Equal("Shop", data.Name);
            string apc = Path.Combine(_folder, "restored.apc");
            // The recovered data is saved to an .apc. Deleting the entry then removes its folder,
            // which the next assertion checks.
            ConfigurationRecoveryUtils.Save(apc, data);
            ConfigurationRecoveryUtils.Delete(data);
            Assert.False(Directory.Exists(left));

            bool hasValidationErrors;
            ConfigurationDocument restored = ConfigurationDocument.Load(apc, out hasValidationErrors);
            ConfigurationDocument.Current = restored;
            // The restored tree is compared with the shop still in memory, which has not changed
            // since it was saved.
            Assert.Equal(Describe(shop), Describe(restored));
            restored.RemoveFolders();
            shop.RemoveFolders();
        }

        [Fact]
        public void BrokenMainXmlIsReported()
        {
            string source = Path.Combine(_folder, "broken");
            Directory.CreateDirectory(Path.Combine(source, "Resources", "Dictionaries"));
            WriteLanguage(Path.Combine(source, "Resources", "Dictionaries", "main.lng"), "Русский");
            // The main.xml is cut off inside an unclosed element, so it is not well-formed XML.
            File.WriteAllText(Path.Combine(source, "main.xml"), "<?xml version=\"1.0\"?><CONFIGURATION ID=\"Demo\"><CONSTANTS>");
            string apc = Path.Combine(_folder, "broken.apc");
            Zip(apc, source);
            var states = new List<OperationProgressState>();
            string configurationsFolder = Settings.GetTempConfigurationsFolder();
            // The working copies are counted before the load to see whether a failed load leaves
            // one behind.
            int workingCopies = Directory.GetDirectories(configurationsFolder).Length;

            bool hasValidationErrors;
            // With a progress callback, Load does not throw here. The failure instead arrives as
            // states passed to the callback.
            ConfigurationDocument.Load(apc, out hasValidationErrors, new ProgressCallback(states.Add));

            // The last Error state carries the XmlException, and no Completed state follows.
            Assert.IsAssignableFrom<XmlException>(states.Last(s => s.StateType == OperationProgressState.State.Error).ErrorException);
            Assert.DoesNotContain(states, s => s.StateType == OperationProgressState.State.Completed);
            // The count is unchanged, so the extracted working copy was removed after the failure.
            Assert.Equal(workingCopies, Directory.GetDirectories(configurationsFolder).Length);
            // Without a callback the same failure is thrown as an XmlException.
            Assert.Throws<XmlException>(() => ConfigurationDocument.Load(apc, out hasValidationErrors));

            // Well-formed but not the configuration's structure: loaded, and the mismatch is reported.
            File.WriteAllText(Path.Combine(source, "main.xml"), "<?xml version=\"1.0\"?><CONFIGURATION ID=\"Demo\"><SHOP /></CONFIGURATION>");
            // The old archive is deleted before the changed folder is zipped again.
            File.Delete(apc);
            Zip(apc, source);
            ConfigurationDocument odd = ConfigurationDocument.Load(apc, out hasValidationErrors);
            // A well-formed file with an unknown element loads and reports a validation error
            // instead of failing.
            Assert.True(hasValidationErrors);
            odd.RemoveFolders();
        }
    }
}
