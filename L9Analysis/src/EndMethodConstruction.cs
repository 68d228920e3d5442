/*
 * Closing marker of a method that spans the keyword to the end operator; IsEndProcedure only
 * echoes the flag passed by the caller, and the marker holds no operators and is ended by nothing.
 */
using Antlr.Runtime;

namespace L9Analysis
{
    public class EndMethodConstruction : L9Constructon, IBeginEndConstruction
    {
        private readonly bool _isEndProcedure;

        public bool IsEndProcedure { get { return _isEndProcedure; } }

        public EndMethodConstruction(IToken keyword, IToken endoperator, bool isEndProcedure)
            : base(LocationFactory.Create(keyword, endoperator))
        {
            _isEndProcedure = isEndProcedure;
        }

        public OperatorsBlockLength BlockLength { get { return OperatorsBlockLength.NoOperators; } }

        public bool EndsByConstruction(IBeginEndConstruction construction)
        {
            return false;
        }
    }
}
