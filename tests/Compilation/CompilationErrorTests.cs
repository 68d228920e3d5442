/*
 * Builds a compiler manager with a small language holding the error texts. Then checks how
 * CompilationError splits one line of compiler output into error number, line and message text,
 * and how output not in that form is kept whole.
 */
using System.Collections;
using Compilation;
using LanguageUtilities;
using Xunit;

namespace Tests.Compilation
{
    public class CompilationErrorTests
    {
        public CompilationErrorTests()
        {
            // The error texts come from the UI language handed to the compiler manager.
            Language language = Language.CreateEmptyLanguage(null, true);
            language.AddGroup("Compilation", "Compilation");
            language.AddIntoGroup("CompilationError_1", "Syntax error", "Compilation");
            language.AddIntoGroup("CompilationError_Line", "Line", "Compilation");
            // The manager object itself is dropped. The tests rely only on its construction to
            // make the language's texts reach CompilationError.
            new CompilerManager("l9cl.exe", "Modules", "Bin", "globals", "locals", "main.lng", new Hashtable(), ".l9", language);
        }

        [Fact]
        public void CompilerLineBecomesAnErrorWithModuleNumberItemAndLine()
        {
            var error = new CompilationError("Error 1 endif line:12", "Forms_Orders");

            Assert.False(error.isEmpty);
            Assert.Equal("Forms_Orders", error.ModuleId);
            Assert.Equal(1, error.ErrorNum);
            Assert.Equal(12, error.ErrorLine);
            // In "Error 1 endif line:12", the 1 picks CompilationError_1 ("Syntax error"), "endif"
            // goes in brackets after it, and 12 follows the CompilationError_Line text.
            Assert.Equal("Forms_Orders:\"Syntax error(endif)\" [Line: 12]", error.Message);

            // With no item between the number and "line:", the brackets are left out of the
            // message.
            Assert.Equal("Forms_Orders:\"Syntax error\" [Line: 3]", new CompilationError("Error 1 line:3", "Forms_Orders").Message);
        }

        [Fact]
        public void OtherCompilerOutputIsShownAsItIs()
        {
            var error = new CompilationError("Could not find file", "Forms_Orders");

            Assert.False(error.isEmpty);
            // Text not in the "Error <n> ... line:<n>" form gets -1 for both number and line, and
            // the message has no line part.
            Assert.Equal(-1, error.ErrorNum);
            Assert.Equal(-1, error.ErrorLine);
            Assert.Equal("Forms_Orders:\"Could not find file\"", error.Message);
        }
    }
}
