/*
 * Jump operator; the target label is stored only as token text, and the location spans the keyword
 * to the label.
 */
using Antlr.Runtime;

namespace L9Analysis
{
    public class Goto : L9Constructon, IOperator
    {
        private readonly string _label;

        public string Label
        {
            get { return _label; }
        }

        public Goto(IToken keyGoto, IToken label)
            : base(LocationFactory.Create(keyGoto, label))
        {
            _label = label.Text;
        }
    }
}
