/*
 * Bracketed expression whose location spans both brackets, so it is wider than the single nested
 * inner expression it wraps.
 */
using Antlr.Runtime;

namespace L9Analysis
{
    public class ExpressionInBrackets : L9Constructon, IExpression
    {
        private readonly IExpression _expression;

        public ExpressionInBrackets(IExpression expression, IToken openBracket, IToken closeBracket)
            : base(LocationFactory.Create(openBracket, closeBracket), expression)
        {
            _expression = expression;
        }

        public IExpression Expression { get { return _expression; } }
    }
}
