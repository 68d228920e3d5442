/*
 * One marker of a try block; its Kind, Try, Except or Endtry, decides the block length and which
 * following marker closes it.
 */
using Antlr.Runtime;

namespace L9Analysis
{
    /// <summary>
    /// try
    /// ...except
    /// ...endtry
    /// </summary>
    public class TryConstruction : L9Constructon, IBeginEndConstruction
    {
        private readonly Kind _kind;

        public TryConstruction(Kind kind, IToken keyword, IToken endoperator = null)
            : base(LocationFactory.Create(keyword, endoperator))
        {
            _kind = kind;
        }

        public OperatorsBlockLength BlockLength
        {
            get
            {
                // Only Endtry holds no operators; Try and Except govern many-operator blocks.
                if (_kind == Kind.Endtry)
                    return OperatorsBlockLength.NoOperators;
                else
                    return OperatorsBlockLength.ManyOperators;
            }
        }

        public bool EndsByConstruction(IBeginEndConstruction construction)
        {
            if (_kind == Kind.Endtry)
                return false;
            var tryConstruction = construction as TryConstruction;
            if (tryConstruction == null)
                return false;

            // Try and Except close at any following Except or Endtry marker but never at a new
            // Try, and Endtry is closed by nothing.
            return tryConstruction._kind != Kind.Try;
        }

        public enum Kind
        {
            Try,
            Except,
            Endtry
        }
    }
}
