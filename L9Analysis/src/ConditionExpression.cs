/*
 * Conditional expression node that holds a condition and the two alternative results as nested
 * constructions.
 */
using Antlr.Runtime;

namespace L9Analysis
{
    public class ConditionExpression : L9Constructon, IExpression
    {
        private readonly IExpression _condition;
        private readonly IExpression _ifTrue;
        private readonly IExpression _ifFalse;

        /// <summary>
        /// The location runs from the question token to the closing bracket; the three expressions
        /// are nested, so their locations become relative to this node.
        /// </summary>
        public ConditionExpression(IExpression condition, IExpression ifTrue, IExpression ifFalse, IToken question, IToken openBracket, IToken closeBracket)
            : base(LocationFactory.Create(question, closeBracket), condition, ifTrue, ifFalse)
        {
            _condition = condition;
            _ifTrue = ifTrue;
            _ifFalse = ifFalse;
        }

        public IExpression Condition { get { return _condition; } }
        public IExpression IfTrue { get { return _ifTrue; } }
        public IExpression IfFalse { get { return _ifFalse; } }
    }
}
