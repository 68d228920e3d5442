/*
 * Return operator with an optional value expression, which is nested when it is given.
 */
using Antlr.Runtime;

namespace L9Analysis
{
    public class Return : L9Constructon, IOperator
    {
        private readonly IExpression _expression;

        public IExpression Expression
        {
            get { return _expression; }
        }

        public Return(IToken keyReturn, IExpression expression)
            : base(LocationFactory.Create(keyReturn, expression), expression)
        {
            _expression = expression;
        }

        /// <summary>
        /// Bare return: the location covers only the keyword and Expression stays null.
        /// </summary>
        public Return(IToken keyReturn)
            : base(LocationFactory.Create(keyReturn))
        {
            _expression = null;
        }
    }

}
