// Stand-in for the L9 compiler: l9cl "<module.l9>" "<module.bin>" g "<globals>" d "<dictionary>" m "<module name>" [l "<locals>"]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Antlr.Runtime;
using L9Analysis;

namespace L9Compiler
{
    /// <summary>
    /// Checks a module with the L9 analyzer. The first fault is printed as "Error &lt;number&gt; [&lt;item&gt; ]line:&lt;line&gt;"
    /// (1 = syntax error, 2 = unknown character); a sound module gets its .bin, and the names it declares are kept
    /// in the globals file (main module, no "l" switch) or, under the module name, in the locals file.
    /// </summary>
    internal static class Program
    {
        private const int SyntaxError = 1;
        private const int UnknownCharacter = 2;

        private static int Main(string[] args)
        {
            try
            {
                return Compile(args);
            }
            catch (Exception e)
            {
                // Any line on the output tells the caller that the module failed.
                Console.WriteLine(e.GetBaseException().Message.Replace(Environment.NewLine, " "));
                return 2;
            }
        }

        private static int Compile(string[] args)
        {
            var switches = new Dictionary<string, string>();
            for (int i = 2; i + 1 < args.Length; i += 2)
                switches[args[i]] = args[i + 1];
            string moduleName;
            switches.TryGetValue("m", out moduleName);

            string source = File.ReadAllText(args[0]);
            var lexer = new CheckingLexer(new ANTLRStringStream(source));
            var tokens = new List<IToken>();
            for (IToken token = lexer.NextToken(); token.Type != CharStreamConstants.EndOfFile; token = lexer.NextToken())
                if (token.Channel == TokenChannels.Default)
                    tokens.Add(token);
            var methodTokens = MethodTokens(tokens);

            // The analyzer takes the bodies of the methods: their headers and ends are blanked out, lines kept.
            var body = source.ToCharArray();
            foreach (var token in methodTokens)
                for (int i = token.StartIndex; i <= token.StopIndex; i++)
                    if (body[i] != '\r' && body[i] != '\n')
                        body[i] = ' ';
            List<IL9Construction> constructions = L9Analyzer.GetConstructions(new string(body)).ToList();
            if (ReportFault(tokens.Except(methodTokens), lexer.FirstError, constructions))
                return 1;

            var names = constructions.OfType<L9VariablesDefinition>().SelectMany(d => d.Names).ToList();
            string localsFile;
            if (switches.TryGetValue("l", out localsFile))
            {
                // Locals of all modules share one file, a line "<module> <name>" each.
                var lines = File.Exists(localsFile) ? File.ReadAllLines(localsFile).ToList() : new List<string>();
                lines.RemoveAll(line => line.StartsWith(moduleName + " "));
                lines.AddRange(names.Select(name => moduleName + " " + name));
                File.WriteAllLines(localsFile, lines);
            }
            else if (switches.ContainsKey("g"))
            {
                File.WriteAllLines(switches["g"], names);
            }

            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(args[1])));
            using (var writer = new BinaryWriter(File.Create(args[1]), Encoding.UTF8))
            {
                writer.Write("L9BIN");
                writer.Write(moduleName ?? Path.GetFileNameWithoutExtension(args[0]));
                writer.Write(source);
            }
            return 0;
        }

        /// <summary>
        /// The tokens of method headers, "&lt;keyword&gt; &lt;name&gt;(&lt;parameters&gt;) [export] [/]" at the start of a line, and of
        /// the ends of methods, which the analyzer leaves to the module (see L9Module in the program).
        /// </summary>
        private static HashSet<IToken> MethodTokens(List<IToken> tokens)
        {
            var result = new HashSet<IToken>();
            for (int i = 0; i < tokens.Count; i++)
            {
                if (tokens[i].Type == L9Lexer.KEYENDFUNCTION || tokens[i].Type == L9Lexer.KEYENDPROCEDURE)
                    result.Add(tokens[i]);
                bool lineStart = i == 0 || tokens[i - 1].Line < tokens[i].Line;
                if (!lineStart || i + 2 >= tokens.Count || tokens[i].Type != L9Lexer.ID || tokens[i + 1].Type != L9Lexer.ID || tokens[i + 2].Text != "(")
                    continue;
                int end = i + 2;
                for (int depth = 0; end < tokens.Count; end++)
                {
                    depth += tokens[end].Text == "(" ? 1 : tokens[end].Text == ")" ? -1 : 0;
                    if (depth == 0)
                        break;
                }
                if (end + 1 < tokens.Count && Regex.IsMatch(tokens[end + 1].Text, "^(export|экспорт)$", RegexOptions.IgnoreCase))
                    end++;
                if (end + 1 < tokens.Count && (tokens[end + 1].Type == L9Lexer.SLASH || tokens[end + 1].Type == L9Lexer.OPENSLASH))
                    end++;
                for (; i <= end && i < tokens.Count; i++)
                    result.Add(tokens[i]);
                i--;
            }
            return result;
        }

        /// <summary>
        /// Prints the first character the lexer rejected or the first token that no construction covers.
        /// </summary>
        private static bool ReportFault(IEnumerable<IToken> tokens, RecognitionException lexerError, List<IL9Construction> constructions)
        {
            var spans = constructions.Select(c => c.GetAbsoluteLocation()).ToList();
            foreach (var token in tokens)
            {
                if (lexerError != null && lexerError.Index < token.StartIndex)
                    break;
                if (token.Type == L9Lexer.ENDOPERATOR)
                    continue;
                if (!spans.Any(span => token.StartIndex >= span.BeginPosition && token.StartIndex < span.EndPosition))
                {
                    PrintError(SyntaxError, token.Text, token.Line);
                    return true;
                }
            }
            if (lexerError == null)
                return false;
            PrintError(UnknownCharacter, ((char)lexerError.Character).ToString(), lexerError.Line);
            return true;
        }

        private static void PrintError(int number, string item, int line)
        {
            // The item is left out where it holds blanks, which the error line can't carry.
            if (item.Any(char.IsWhiteSpace))
                Console.WriteLine("Error {0} line:{1}", number, line);
            else
                Console.WriteLine("Error {0} {1} line:{2}", number, item, line);
        }

        private class CheckingLexer : L9Lexer
        {
            public RecognitionException FirstError;

            public CheckingLexer(ICharStream input) : base(input)
            {
            }

            public override void ReportError(RecognitionException e)
            {
                if (FirstError == null)
                    FirstError = e;
            }
        }
    }
}
