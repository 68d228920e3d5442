using System.Linq;
using L9Analysis;
using Xunit;

namespace Tests.L9Analysis
{
    public class L9AnalyzerTests
    {
        /// <summary>
        /// Uses the concrete type name rather than the interface, so the order and count of
        /// construction kinds are compared exactly; an empty input gives an empty array.
        /// </summary>
        static string[] Kinds(IL9Construction[] constructions)
        {
            return constructions.Select(c => c.GetType().Name).ToArray();
        }

        /// <summary>
        /// The expected begin position is the fragment's first occurrence in the text, so a
        /// fragment must not also appear earlier in the body.
        /// </summary>
        static void AssertAt(string text, string fragment, int line, IL9Construction construction)
        {
            CodeConstructionLocation location = construction.GetAbsoluteLocation();
            Assert.Equal(text.IndexOf(fragment), location.BeginPosition);
            Assert.Equal(fragment.Length, location.Length);
            Assert.Equal(line, location.FirstLine);
        }

        // Configurator hands the analyzer each method's body (L9ConstructionsUpdater), without its header.
        [Fact]
        public void RussianProcedureBodyGivesKindsLocationsAndNesting()
        {
            // One statement kind per line, with a ';' inside both a string and a comment on the
            // second line.
            string text =
                "Перем а, б;\n" +
                "а = \"строка; с точкой\"; // комментарий; с точкой\n" +
                "Если а > 0 Тогда\n" +
                "ИначеЕсли а < 0 Тогда\n" +
                "Иначе\n" +
                "КонецЕсли;\n" +
                "Пока а < 10 Цикл\n" +
                "КонецЦикла;\n" +
                "Для i = 1 По 10 Цикл\n" +
                "Прервать;\n" +
                "Для Каждого x Из список Цикл\n" +
                "Продолжить;\n" +
                "Попытка\n" +
                "Исключение\n" +
                "~метка: Перейти ~метка;\n" +
                "КонецПопытки;\n";

            // Materialized once so that the indexes used below refer to a stable array.
            IL9Construction[] all = L9Analyzer.GetConstructions(text).ToArray();

            // Sixteen kinds: Если, ИначеЕсли, Иначе and КонецЕсли each give an IfConstruction, and
            // a loop's single-statement line such as Прервать; comes out as an
            // OperatorConstruction.
            Assert.Equal(new[] {
                "L9VariablesDefinition", "OperatorConstruction",
                "IfConstruction", "IfConstruction", "IfConstruction", "IfConstruction",
                "WhileConstruction", "EndCycleConstruction",
                "ForConstruction", "OperatorConstruction",
                "ForeachConstruction", "OperatorConstruction",
                "TryConstruction", "TryConstruction", "OperatorConstruction", "TryConstruction" }, Kinds(all));

            // The string and the comment hold ';' without ending the operator early.
            AssertAt(text, "а = \"строка; с точкой\";", 1, all[1]);
            // Single also checks that the operator holds exactly one nested construction.
            IL9Construction assigning = all[1].NestedConstructions.Single();
            Assert.IsType<Assigning>(assigning);
            // The left side is a TypeMemberAccess, and the right side is a Constant.
            Assert.Equal(new[] { "TypeMemberAccess", "Constant" }, Kinds(assigning.NestedConstructions.ToArray()));
            // The constant's span includes its quotes and ends before the ';'.
            AssertAt(text, "\"строка; с точкой\"", 1, assigning.NestedConstructions.Last());

            AssertAt(text, "Если а > 0 Тогда", 2, all[2]);
            // The condition is the only construction nested in the Если line.
            IL9Construction condition = all[2].NestedConstructions.Single();
            Assert.IsType<BinaryOperatorExpression>(condition);
            AssertAt(text, "а > 0", 2, condition);
            // if/then, elsif/then, else and endif, each ended by the next one
            for (int i = 2; i < 5; i++)
                Assert.True(((IBeginEndConstruction)all[i]).EndsByConstruction((IBeginEndConstruction)all[i + 1]));
            // all[5] is the КонецЕсли, and every branch above it is empty in this text.
            Assert.Equal(OperatorsBlockLength.NoOperators, ((IBeginEndConstruction)all[5]).BlockLength);

            // КонецЦикла at index 7 closes the Пока loop at index 6.
            Assert.True(((IBeginEndConstruction)all[6]).EndsByConstruction((IBeginEndConstruction)all[7]));
            Assert.IsType<Break>(all[9].NestedConstructions.Single());
            AssertAt(text, "Прервать;", 9, all[9]);
            Assert.IsType<Continue>(all[11].NestedConstructions.Single());

            // A label and the goto on one line sit together inside a single operator.
            Assert.Equal(new[] { "Label", "Goto" }, Kinds(all[14].NestedConstructions.ToArray()));
            AssertAt(text, "~метка: Перейти ~метка;", 14, all[14]);
        }

        [Fact]
        public void EnglishFunctionBodyInAnyCaseGivesKindsAndNesting()
        {
            // Keywords are written in upper, lower and mixed case, and the loop on the For Each
            // line is closed by a line holding only a backslash.
            string text =
                "VAR y;\n" +
                "if x = Undefined then\n" +
                "  Return False;\n" +
                "EndIf;\n" +
                "While y < 3 Do\n" +
                "  y.Items[1].Add(2);\n" +
                "EndDo;\n" +
                "For Each item In list /\n" +
                "\\\n" +
                "Return New Array(1, y);\n";

            IL9Construction[] all = L9Analyzer.GetConstructions(text).ToArray();

            // Ten kinds; the backslash line gives a BackslashConstruction.
            Assert.Equal(new[] {
                "L9VariablesDefinition", "IfConstruction", "OperatorConstruction", "IfConstruction",
                "WhileConstruction", "OperatorConstruction", "EndCycleConstruction",
                "ForeachConstruction", "BackslashConstruction", "OperatorConstruction" }, Kinds(all));

            Assert.IsType<Return>(all[2].NestedConstructions.Single());
            // The reported span leaves out the leading spaces and the trailing ';'.
            AssertAt(text, "y.Items[1].Add(2)", 5, all[5].NestedConstructions.Single());
            // The member chain is split into three field-access components followed by one method
            // call.
            Assert.Equal(new[] { "FieldAccessComponent", "FieldAccessComponent", "FieldAccessComponent", "MethodCallComponent" },
                Kinds(all[5].NestedConstructions.Single().NestedConstructions.ToArray()));
            // The backslash construction at index 8 ends the For Each at index 7.
            Assert.True(((IBeginEndConstruction)all[7]).EndsByConstruction((IBeginEndConstruction)all[8]));

            // Two levels down: operator, then Return, then the New expression.
            IL9Construction newObject = all[9].NestedConstructions.Single().NestedConstructions.Single();
            Assert.IsType<NewObject>(newObject);
            AssertAt(text, "New Array(1, y)", 9, newObject);
        }

        [Fact]
        public void SyntaxErrorTakesTheAnalyzersOwnErrorPath()
        {
            // The constructions before the error are kept, and nothing is thrown to the caller.
            IL9Construction[] all = L9Analyzer.GetConstructions("а = 1;\nа = ;\nб = 2;").ToArray();
            // Only the operator before the error survives; "б = 2;" after it is not returned.
            Assert.Equal(new[] { "OperatorConstruction" }, Kinds(all));

            // A body that is only a ВызватьИсключение statement gives an empty sequence.
            Assert.Empty(L9Analyzer.GetConstructions("ВызватьИсключение \"x\";"));
        }
    }
}
