/*
 * Closing marker of a keyword loop that spans the end keyword to the end operator; Keyword cycles
 * end at it, it holds no operators and nothing ends it.
 */
using Antlr.Runtime;

namespace L9Analysis
{
    /// <summary>
    /// enddo [value]
    /// </summary>
    public class EndCycleConstruction : L9Constructon, IBeginEndConstruction
    {
        public EndCycleConstruction(IToken enddo, IToken endoperator)
            : base(LocationFactory.Create(enddo, endoperator))
        {
        }

        public OperatorsBlockLength BlockLength { get { return OperatorsBlockLength.NoOperators; } }

        public bool EndsByConstruction(IBeginEndConstruction construction)
        {
            return false;
        }
    }
}
