/*
 * Literal token whose Value is the token text cut to the computed location length, which must not
 * exceed the text length.
 */
using Antlr.Runtime;

namespace L9Analysis
{
    public class Constant : L9Constructon, IExpression
    {
        private readonly string _value;

        public Constant(IToken lexem)
            : base(LocationFactory.Create(lexem))
        {
            _value = lexem.Text.Substring(0, this.RelativeLocation.Length);
        }

        public string Value
        {
            get { return _value; }
        }
    }
}
