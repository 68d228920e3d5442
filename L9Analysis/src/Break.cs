/*
 * A break operator whose location covers only its keyword token.
 */
using Antlr.Runtime;

namespace L9Analysis
{
    public class Break : L9Constructon, IOperator
    {
        public Break(IToken keyBreak)
            : base(LocationFactory.Create(keyBreak))
        {
        }
    }
}
