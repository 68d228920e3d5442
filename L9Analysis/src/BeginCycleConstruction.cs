/*
 * Shared base for loop headers: the block kind given by the subclass decides both how many
 * operators follow the header and which closing construction ends the loop.
 */
using Antlr.Runtime;

namespace L9Analysis
{
    public abstract class BeginCycleConstruction : L9Constructon, IBeginEndConstruction
    {
        /// <summary>
        /// Set once in the constructor; both BlockLength and EndsByConstruction read it.
        /// </summary>
        private readonly CycleBlockKind _blockKind;

        public BeginCycleConstruction(CycleBlockKind blockKind, CodeConstructionLocation location, params IL9Construction[] nestedConstructions)
            : base(location, nestedConstructions)
        {
            _blockKind = blockKind;
        }

        public OperatorsBlockLength BlockLength
        {
            get
            {
                // Every kind other than SingleOperator, including Slash and Keyword (do ... enddo), reports
                // ManyOperators.
                if (_blockKind == CycleBlockKind.SingleOperator)
                    return OperatorsBlockLength.SingleOperator;
                else
                    return OperatorsBlockLength.ManyOperators;
            }
        }

        /// <summary>
        /// A Slash loop closes at a backslash and a Keyword loop at an end-cycle marker; any other
        /// kind, such as SingleOperator, is closed by no construction.
        /// </summary>
        public bool EndsByConstruction(IBeginEndConstruction construction)
        {
            if (_blockKind == CycleBlockKind.Slash)
                return construction is BackslashConstruction;
            else if (_blockKind == CycleBlockKind.Keyword)
                return construction is EndCycleConstruction;
            return false;
        }
    }
}
