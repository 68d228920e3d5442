using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Configurator;
using Configurator.Configuration;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Forms;
using LanguageUtilities;
using Tests.UI;
using Xunit;

namespace Tests.Tree
{
    public class ConfigurationTreeTests
    {
        // The tree (TreeViewEx) can't paint under Mono, so its form is made as MainForm makes it for
        // a new configuration, a child of the kept main window that isn't shown, and its context
        // menu items are clicked.
        /// <summary>
        /// A new configuration, made current with its tree form as MainForm makes them.
        /// </summary>
        static ConfigurationTreeForm OpenNewTree(string id)
        {
            Program.LoadSettings();
            Program.Language = Program.LoadLanguage(null);
            MainForm mainForm = MainForm.Current == null || MainForm.Current.IsDisposed ? new MainForm() : MainForm.Current;
            mainForm.Handle.ToString();
            mainForm.SetConfigurationDocument(ConfigurationDocument.Create(id, "", "", "", "", "1.0", "Русский"));
            return mainForm.ConfigurationTreeForm;
        }

        /// <summary>
        /// Answers the properties window of each node the action adds with the next id and OK.
        /// </summary>
        static void AddNamed(Action add, params string[] ids)
        {
            // Failures in the message loop go to a handler, as Program.Main sets one, and not to
            // Mono's exception dialog: under Mono the tree's painting fails (GetUpdateRect).
            var loopFailures = new List<Exception>();
            ThreadExceptionEventHandler report = (s, e) => loopFailures.Add(e.Exception);
            Application.ThreadException += report;
            using (var dialogs = new ModalDialogs(null))
            {
                foreach (string id in ids)
                {
                    dialogs.Answer(d => dialogs.Run(d, () =>
                    {
                        var bag = (PropertyBag)((PropertyGridEx)d.Controls.Find("propertyGridSource", true)[0]).SelectedObject;
                        TypeDescriptor.GetProperties(bag)["Id"].SetValue(bag, id);
                        ModalDialogs.Click(d, "btnOk");
                    }));
                    add();
                }
                Application.ThreadException -= report;
                dialogs.ThrowIfFailed();
            }
            Assert.All(loopFailures, e => Assert.IsType<EntryPointNotFoundException>(e));
        }

        [Fact]
        public void ConstantsAddedRenamedSortedAndDeletedChangeTheModelAndTheTreeAlike()
        {
            ConfigurationTreeForm form = OpenNewTree("TreeTest");
            ConfigurationDocument config = ConfigurationDocument.Current;
            MainForm mainForm = MainForm.Current;
            TreeView tree = form.ConfigurationTree;
            ToolStripItemCollection menu = ((ContextMenuStrip)typeof(ConfigurationTreeForm)
                .GetField("contextMenuStrip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Items;
            MainGroup constants = config.Constants;
            TreeNode constantsNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Tag == constants);
            void Click(TreeNode node, string item)
            {
                // As a right click on the node.
                tree.SelectedNode = node;
                form.InitContextMenu(node);
                menu[item].PerformClick();
            }

            AddNamed(() => Click(constantsNode, "toolStripMenuItemAddConstant"), "Vat", "Rate");
            Assert.Equal(new[] { "Vat", "Rate" }, constants.Nodes.Select(n => n.Id));
            Assert.Equal(constants.Nodes, constantsNode.Nodes.Cast<TreeNode>().Select(n => n.Tag));
            Assert.Equal("Rate", ((INode)tree.SelectedNode.Tag).Id);

            // F2, a typed name and the end of the edit.
            TreeNode vat = constantsNode.Nodes[0];
            tree.SelectedNode = vat;
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(tree, new object[] { new KeyEventArgs(Keys.F2) });
            tree.Controls.OfType<TextBox>().Single().Text = "Tax";
            vat.EndEdit(false);
            Assert.Equal(new[] { "Tax", "Rate" }, constants.Nodes.Select(n => n.Id));
            Assert.Equal(((ConfigurationNode)vat.Tag).Text, vat.Text);

            Click(constantsNode, "toolStripMenuItemSortInAlphabeticalOrder");
            Assert.Equal(new[] { "Rate", "Tax" }, constants.Nodes.Select(n => n.Id));
            Assert.Equal(constants.Nodes, constantsNode.Nodes.Cast<TreeNode>().Select(n => n.Tag));

            // Shift+Delete skips the confirmation, which is a WPF message box.
            ModalDialogs.HoldShift(true);
            try
            {
                Click(constantsNode.Nodes[0], "toolStripMenuItemDelete");
            }
            finally
            {
                ModalDialogs.HoldShift(false);
            }
            // The tree's toolbar button takes the tree away, so the main window is left as it was found.
            mainForm.ShowConfigurationTree = false;
            ConfigurationDocument.Current = null;
            config.RemoveFolders();
            Assert.Equal(new[] { "Tax" }, constants.Nodes.Select(n => n.Id));
            Assert.Equal(constants.Nodes, constantsNode.Nodes.Cast<TreeNode>().Select(n => n.Tag));
        }

        [Fact]
        public void ANewDictionaryKeepsItsEntryThroughSaveAndOpen()
        {
            ConfigurationTreeForm form = OpenNewTree("DictionaryTest");
            ConfigurationDocument config = ConfigurationDocument.Current;
            Group dictionaries = config.Resources.Dictionaries;
            // The compiler is handed the current dictionary ("Main" in a new configuration).
            Assert.True(File.Exists(config.CurrentDictionaryPath));
            form.ConfigurationTree.SelectedNode = form.ConfigurationTree.Nodes[0].Nodes.Cast<TreeNode>()
                .SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Tag == dictionaries);
            AddNamed(form.AddNewDictionary, "Second");
            string apc = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".apc");
            // The save checks the file the tree wrote.
            Assert.True(ConfigurationDocument.SaveConfiguration(apc, config));
            // As the dictionary editor stores an entry.
            var second = (Dictionary)dictionaries.Nodes["Second"];
            Language language = Language.Load(Path.Combine(config.DictionariesFolder, second.FileName));
            language.AddGroup("Common", "Common");
            language.AddIntoGroup("Greeting", "Hello", "Common");
            language.Save();

            Assert.True(ConfigurationDocument.SaveConfiguration(apc, config));
            MainForm.Current.ShowConfigurationTree = false;
            ConfigurationDocument.Current = null;
            config.RemoveFolders();
            bool hasValidationErrors;
            ConfigurationDocument loaded = ConfigurationDocument.Load(apc, out hasValidationErrors);
            var loadedSecond = (Dictionary)loaded.Resources.Dictionaries.Nodes["Second"];
            string greeting = Language.Load(Path.Combine(loaded.DictionariesFolder, loadedSecond.FileName))["Greeting"];
            loaded.RemoveFolders();
            File.Delete(apc);
            Assert.Equal("Hello", greeting);
        }

        [Fact]
        public void FontsAddedInsideAFolderStayInIt()
        {
            ConfigurationTreeForm form = OpenNewTree("FontFolderTest");
            ConfigurationDocument config = ConfigurationDocument.Current;
            Group fonts = config.Resources.Fonts;
            form.ConfigurationTree.SelectedNode = form.ConfigurationTree.Nodes[0].Nodes.Cast<TreeNode>()
                .SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Tag == fonts);
            // Each new node is selected, so the second font is added with the first selected.
            AddNamed(form.AddFolder, "Latin");
            AddNamed(form.AddNewFont, "Serif", "Sans");
            MainForm.Current.ShowConfigurationTree = false;
            ConfigurationDocument.Current = null;
            config.RemoveFolders();
            Assert.Equal(new[] { "Serif", "Sans" }, fonts.Nodes["Latin"].Nodes.Select(n => n.Id));
        }
    }
}
