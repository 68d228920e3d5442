using Antlr.Runtime;

namespace L9Analysis
{
    /// <summary>
    /// Binary operation node; the operator token is accepted but plays no part in the span or the
    /// stored state.
    /// </summary>
    public class BinaryOperatorExpression : L9Constructon, IExpression
    {
        private readonly IExpression _firstExpression;
        private readonly IExpression _secondExpression;

        /// <summary>
        /// Создётся объект 'BinaryOperatorExpression'
        /// </summary>
        /// <param name="firstExpression">Левое выражение операции</param>
        /// <param name="secondExpression">Правое выражение операции</param>
        /// <param name="operatorLexem">Лексема, по которой будет получена информация о позиции оператора</param>
        public BinaryOperatorExpression(IExpression firstExpression, IExpression secondExpression, IToken operatorLexem)
            : base(LocationFactory.Create(firstExpression.RelativeLocation, secondExpression.RelativeLocation), firstExpression, secondExpression)
        {
            _firstExpression = firstExpression;
            _secondExpression = secondExpression;
        }


        public IExpression FirstExpression
        {
            get { return _firstExpression; }
        }

        public IExpression SecondExpression
        {
            get { return _secondExpression; }
        }
    }
}
