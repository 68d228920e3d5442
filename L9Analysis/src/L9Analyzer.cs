using System.Collections.Generic;
using Antlr.Runtime;

namespace L9Analysis
{
    /// <summary>
    /// Представляет анализатор кода BSL.
    /// </summary>
    public class L9Analyzer
    {
        /// <summary>
        /// Получает объект анализатора
        /// </summary>
        /// <param name="parser">Ссылка на парсер L9</param>
        /// <returns>Успешный анализ возвращает объект-конструкцию, не успешный анализ - null</returns>
        private static IL9Construction GetConstruction(L9Parser parser)
        {
            // Any exception from the parser is swallowed, and the method falls back to the retry
            // below.
            IL9Construction construction = null;
            try
            {
                construction = parser.construction();
            }
            catch
            {
            }
            if (construction == null)
                try
                {
                    // Skips an unrecognised construction, then tries once more; null from here
                    // ends the enumeration.
                    parser.unknownConstruction();
                    construction = parser.construction();
                }
                catch
                {
                }

            return construction;
        }

        /// <summary>
        /// Выделяет языковые конструкции кода BSL
        /// </summary>
        /// <param name="codeFragment">Код, в котором требуется выделить конструкции</param>
        /// <returns>Возвращает коллекцию конструкций BSL</returns>
        public static IEnumerable<IL9Construction> GetConstructions(string codeFragment)
        {
            // The enumeration is lazy, so lexing and parsing run only as the caller iterates, and
            // they stop at the first null.
            L9Lexer lx = new L9Lexer(new ANTLRStringStream(codeFragment));
            L9Parser parser = new L9Parser(new CommonTokenStream(lx));
            IL9Construction cLast;
            while ((cLast = GetConstruction(parser)) != null)
                yield return cLast;
        }
    }
}
