/*
 * Variable declaration that names one or more variables, with an export flag and no nested
 * constructions.
 */
using System.Collections.Generic;
using System.Linq;
using Antlr.Runtime;

namespace L9Analysis
{
    public class L9VariablesDefinition : L9Constructon
    {
        private readonly bool _export;
        private readonly List<string> _names = new List<string>();

        /// <summary>
        /// Созадёт новый объект 'L9VariablesDefinition', без вложенных конструкций
        /// </summary>
        /// <param name="names">Имена переменных</param>
        /// <param name="position">Значение переменной 'Position'</param>
        /// <param name="export">Значение переменной 'Export'</param>
        public L9VariablesDefinition(IEnumerable<string> names, CodeConstructionLocation position, bool export = false)
            : base(position)
        {
            _export = export;
            // Names are copied in order, so later changes to the caller's collection do not show
            // here.
            _names.AddRange(names);
        }

        /// <summary>
        /// Builds the declaration from tokens: each name becomes its token text, the location spans
        /// the keyword, the names and the comma, and export stays false.
        /// </summary>
        internal L9VariablesDefinition(IToken keyword, IEnumerable<IToken> names, IToken comma)
            : this(names.Select(token => token.Text), LocationFactory.Create(keyword, names, comma))
        {
        }

        public bool Export { get { return _export; } }
        public IEnumerable<string> Names { get { return _names.AsReadOnly(); } }
    }
}
