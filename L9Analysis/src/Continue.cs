/*
 * A continue operator whose location covers only its keyword token.
 */
using Antlr.Runtime;

namespace L9Analysis
{
    public class Continue : L9Constructon, IOperator
    {
        public Continue(IToken keyContinue)
            : base(LocationFactory.Create(keyContinue))
        {
        }
    }
}
