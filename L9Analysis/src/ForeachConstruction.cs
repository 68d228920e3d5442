/*
 * Collection loop header; only the collection expression is nested, while the loop variable is
 * kept as plain token text.
 */
using Antlr.Runtime;

namespace L9Analysis
{
    /// <summary>
    /// for each Variable in Collection do Statement[value]
    /// </summary>
    public class ForeachConstruction : BeginCycleConstruction
    {
        private readonly string _variableName;
        private readonly IExpression _collection;

        public string VariableName { get { return _variableName; } }
        public IExpression Collection { get { return _collection; } }

        public ForeachConstruction(CycleBlockKind blockKind, IToken keyFor, IToken keyEach, IToken variableName, IToken keyIn, IExpression collection, IToken endToken = null)
            : base(blockKind, LocationFactory.Create(keyFor, keyEach, variableName, keyIn, collection, endToken), collection)
        {
            // The variable token widens the location but, unlike the iterator of a counting loop,
            // is not a construction with its own position.
            _variableName = variableName.Text;
            _collection = collection;
        }
    }
}
