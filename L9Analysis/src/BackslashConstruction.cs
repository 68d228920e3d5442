/*
 * Marks a backslash that closes Slash-kind cycles and slash if-branches; it holds no operators and
 * no construction ends it.
 */
using Antlr.Runtime;

namespace L9Analysis
{
    public class BackslashConstruction : L9Constructon, IBeginEndConstruction
    {
        public BackslashConstruction(IToken backslash)
            : base(LocationFactory.Create(backslash))
        {
        }

        public OperatorsBlockLength BlockLength { get { return OperatorsBlockLength.NoOperators; } }

        public bool EndsByConstruction(IBeginEndConstruction construction)
        {
            return false;
        }
    }
}
