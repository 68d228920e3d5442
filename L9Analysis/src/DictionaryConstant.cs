/*
 * Dictionary reference whose location spans the keyword to the identifier constant, and that
 * constant is its only nested construction.
 */
using Antlr.Runtime;

namespace L9Analysis
{
    public class DictionaryConstant : L9Constructon, IExpression
    {
        private readonly Constant _dictionaryId;

        public DictionaryConstant(IToken keyDict, Constant dictionaryId)
            : base(LocationFactory.Create(keyDict, dictionaryId), dictionaryId)
        {
            _dictionaryId = dictionaryId;
        }

        public Constant DictionaryId { get { return _dictionaryId; } }
    }
}
