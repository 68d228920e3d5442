using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Configurator;
using Configurator.Configuration;
using Configurator.Configuration.FormElements;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Forms;
using Configurator.UI.Utils;
using Configurator.UI.Utils.FormSizes;
using Configurator.Utils;
using Xunit;

namespace Tests.Help
{
    public class HelpAndFormSizesTests
    {
        public HelpAndFormSizesTests()
        {
            Program.LoadSettings();
            Program.Language = Program.LoadLanguage(null);
        }

        [Fact]
        public void F1FindsTheContextsTopicInTheMapAndNoCommandWhereTheContextHasNone()
        {
            // As Program.Main, once a process: the map is read from the embedded ContextMap.txt.
            if (!HelpStructure.Pages.ContainsKey("Introduction"))
                HelpStructure.Initialize();

            // F1 in the properties window: PropertiesForm_KeyDown → MainForm.ShowHelp(this, this) → FindCommand.
            using (var constants = new PropertiesForm { Source = new MainGroup(MainGroupType.Constants) })
            using (var tables = new PropertiesForm { Source = new MainGroup(MainGroupType.Tables) })
            {
                HelpCommand command = HelpCommand.FindCommand(constants);
                Assert.Equal(HelpNavigator.TopicId, command.Command);
                Assert.Equal("1010", command.Parameter);
                // Tables have no topic: ShowHelp then opens the table of contents.
                Assert.Null(HelpCommand.FindCommand(tables));
            }
            // F1 on a property of a table box, which has no help topic.
            using (var box = new PropertiesForm { Source = new FormTableBox("Box1") })
            {
                box.CreateControl();
                var grid = (PropertyGridEx)box.Controls.Find("propertyGridSource", true)[0];
                grid.SelectCell(Program.Language["Prop_GridLines"]);
                Assert.Equal("GridLines", grid.SelectedGridItem.PropertyDescriptor.Name);
                Assert.Null(grid.GetCommand());
            }
            // A key that the map lacks gives a topic command without a topic.
            Assert.Null(HelpCommand.CreateTopicCommand("NoSuchPage").Parameter);
        }

        [Fact]
        public void SavedUserSizesAreReadBackAndOfferedLessThePlatformsPanelsUnlessTheConfigurationHasThem()
        {
            string file = Path.Combine(Settings.ApplicationDataFolder, "UserFormSizes.xml");
            string kept = File.Exists(file) ? File.ReadAllText(file) : null;
            ConfigurationDocument config = ConfigurationDocument.Create("Sizes", "", "", "", "", "1.0", "English");
            try
            {
                // As EditFormSizesListWindow's Save, then its next opening.
                Settings.SaveUserFormSizes(new[] { new FormSize("Phone", 480, 800, true), new FormSize("Tablet", 800, 1280, true) });
                FormSize[] read = Settings.GetUserFormSizes().ToArray();
                Assert.Equal(new[] { "Phone 480x800 True", "Tablet 800x1280 True" },
                    read.Select(s => s.Id + " " + s.Width + "x" + s.Height + " " + s.IsUserFormSize));

                // As the tree's "sizes from list": CheckFormSizesWindow lists the user sizes for its first
                // platform (Android HDPI, 76 of panels) and hands on the ones picked that are available.
                ConfigurationDocument.Current = config;
                config.Forms.FormSizes.Nodes.Add(new FormSize("Taken", 480, 724, true));
                FormSizeView[] views = new FormSizeViewCollection(read).ToArray();
                Assert.Equal(new[] { false, true }, views.Select(v => v.IsAvailable));
                FormSize picked = views[1].ToSize();
                Assert.Equal("Tablet, Android HDPI 800x1204", picked.Id + " " + picked.Width + "x" + picked.Height);
                // The window's columns (WPF): each binding path of its XAML taken on the view it lists.
                string xaml = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    "../../../../Configurator/src/UI/Forms/CheckFormSizesWindow.xaml"));
                Assert.Equal(new[] { "Tablet", "(800x1204)", "(800x1280)" },
                    Regex.Matches(xaml, @"DisplayMemberBinding=""\{Binding ([\w.]+)\}""").Cast<Match>().Select(m => m.Groups[1].Value.Split('.')
                        .Aggregate((object)views[1], (item, name) => item.GetType().GetProperty(name).GetValue(item)).ToString()));
            }
            finally
            {
                ConfigurationDocument.Current = null;
                config.RemoveFolders();
                if (kept == null)
                    File.Delete(file);
                else
                    File.WriteAllText(file, kept);
            }
        }
    }
}
