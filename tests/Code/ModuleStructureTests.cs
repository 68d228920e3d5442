using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Configurator;
using Configurator.Configuration;
using Configurator.UI.Utils.L9Structures;
using L9Analysis;
using Xunit;

namespace Tests.Code
{
    // The code editor (APEditControl) holds a WPF window, so its method list, bookmarks menu,
    // formatting and intellisense are checked here through the module structure under them.
    public class ModuleStructureTests
    {
        const string Text =
            "Перем Счетчик Экспорт;\r\n" +
            "\r\n" +
            "Процедура Старт()\r\n" +
            "\tЕсли Счетчик > 0 Тогда\r\n" +
            "\t\tСчетчик = 0;\r\n" +
            "\tКонецЕсли;\r\n" +
            "КонецПроцедуры\r\n" +
            "\r\n" +
            "Функция Сумма(а, знач б = 1) Экспорт\r\n" +
            "\tВозврат а + б;\r\n" +
            "КонецФункции\r\n" +
            "\r\n" +
            "Счетчик = 1;\r\n";

        static string[] Names(L9Module module)
        {
            return module.Functions.Select(f => f.Name).ToArray();
        }

        // The module code after the last method is parsed on the background thread.
        static CodeConstructionLocation CodeAfterMethods(L9Module module, int expectedBegin)
        {
            SpinWait.SpinUntil(() => module.CodeConstructions.Any(c => c.GetAbsoluteLocation().BeginPosition == expectedBegin), 10000);
            return module.CodeConstructions.First().GetAbsoluteLocation();
        }

        [Fact]
        public void ModuleMethodsAndConstructionsAreBuiltFromItsFileAndFollowEdits()
        {
            Program.LoadSettings();
            Program.Language = Program.LoadLanguage(null);
            var config = ConfigurationDocument.Create("ModulesTest", "", "", "", "", "1.0", "Русский");
            GlobalModule global = config.GetNodes<GlobalModule>().Single();
            File.WriteAllText(Path.Combine(config.ModulesFolder, global.Module), Text);
            ModulesManager.Start();
            ConfigurationDocument.Current = config;
            try
            {
                L9Module module = ModulesManager.GetModule(global);

                Assert.Same(module, ModulesManager.GetModule(global));
                Assert.Equal(new[] { "Старт", "Сумма" }, Names(module));
                L9MethodDefinition start = module.Functions.First(), sum = module.Functions.Last();
                Assert.True(start.IsProcedure);
                Assert.False(sum.IsProcedure);
                Assert.True(sum.Export);
                Assert.Equal(new[] { "а", "б" }, sum.Parameters);
                Assert.Equal("Функция Сумма(а, б)", sum.ToString());
                // A method runs from its header to its end keyword, lines counted from 0.
                Assert.Equal(new[] { 2, 6, 8, 10 }, new[] { start.RelativeLocation.FirstLine, start.RelativeLocation.LastLine, sum.RelativeLocation.FirstLine, sum.RelativeLocation.LastLine });
                Assert.Equal(Text.IndexOf("КонецПроцедуры") + "КонецПроцедуры".Length, start.RelativeLocation.EndPosition);
                L9VariablesDefinition variables = module.VariableDefinitions.Single();
                Assert.Equal(new[] { "Счетчик" }, variables.Names);
                Assert.True(variables.Export);

                // A method's body is parsed into constructions placed in the module text.
                IL9Construction[] nested = start.NestedConstructions.ToArray();
                Assert.IsType<L9MethodHeader>(nested[0]);
                Assert.Equal(new[] { "IfConstruction", "OperatorConstruction", "IfConstruction" }, nested.Skip(1).Take(3).Select(c => c.GetType().Name));
                Assert.Equal(Text.IndexOf("Если Счетчик"), nested[1].GetAbsoluteLocation().BeginPosition);
                Assert.Equal(3, nested[1].GetAbsoluteLocation().FirstLine);
                Assert.Equal(new[] { Text.IndexOf("Счетчик = 1;"), 12 }, new[] { CodeAfterMethods(module, Text.IndexOf("Счетчик = 1;")).BeginPosition, CodeAfterMethods(module, Text.IndexOf("Счетчик = 1;")).FirstLine });

                // The editor reports an insert with the text after it; the new method joins the list,
                // the later method moves down, and the module code it now overlaps is parsed again.
                string inserted = "Процедура Новая()\r\nКонецПроцедуры\r\n";
                int at = Text.IndexOf("Функция");
                string longer = Text.Insert(at, inserted);
                module.Update(longer, at, inserted.Length, false, true);
                Assert.Equal(new[] { "Старт", "Новая", "Сумма" }, Names(module));
                Assert.Equal(new[] { 8, 9, 10, 12 }, module.Functions.Skip(1).SelectMany(f => new[] { f.RelativeLocation.FirstLine, f.RelativeLocation.LastLine }));
                Assert.Equal(14, CodeAfterMethods(module, longer.IndexOf("Счетчик = 1;")).FirstLine);
                Assert.Equal(longer.Length, module.TextLength);

                // Deleting it again gives back the first list.
                module.Update(Text, at, inserted.Length, true, true);
                Assert.Equal(new[] { "Старт", "Сумма" }, Names(module));
                Assert.Equal(new[] { 8, 10 }, new[] { module.Functions.Last().RelativeLocation.FirstLine, module.Functions.Last().RelativeLocation.LastLine });

                // The method inserted again while its parse waits in the queue, then the
                // configuration closed: the dropped parse doesn't leave its reader waiting.
                object queue = typeof(L9ConstructionsUpdater).GetField("_updatesQueueSync", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                L9MethodDefinition added;
                lock (queue)
                {
                    module.Update(longer, at, inserted.Length, false, true);
                    added = module.Functions.ElementAt(1);
                    ConfigurationDocument.Current = null;
                }
                var reader = new Thread(() => added.NestedConstructions.Count()) { IsBackground = true };
                reader.Start();
                Assert.True(reader.Join(5000));
            }
            finally
            {
                ConfigurationDocument.Current = null;
                // As at the program's exit: later tests' configurations get no background parser.
                ModulesManager.Stop();
            }
        }
    }
}
