/*
 * One branch header or terminator of a conditional chain; its Kind decides how many operators
 * follow it and which next construction closes it. The first constructor nests a condition
 * expression, and the second leaves Expression null and nests nothing.
 */
using Antlr.Runtime;

namespace L9Analysis
{
    /// <summary>
    /// if &lt;expression&gt;
    /// if &lt;expression&gt; then [&lt;value&gt;]
    /// elsif &lt;expression&gt; then [&lt;value&gt;]
    /// elsif &lt;expression&gt; [&lt;value&gt;]
    /// else [&lt;value&gt;]
    /// endif
    /// </summary>
    public class IfConstruction : L9Constructon, IBeginEndConstruction
    {
        private readonly Kind _kind;
        private readonly IExpression _expression;
        public IExpression Expression { get { return _expression; } }

        public IfConstruction(Kind kind, IToken keyword, IExpression expression, IToken secondToken = null)
            : base(LocationFactory.Create(keyword, expression, secondToken), expression)
        {
            _expression = expression;
            _kind = kind;
        }

        public IfConstruction(Kind kind, IToken keyword, IToken secondToken = null)
            : base(LocationFactory.Create(keyword, secondToken))
        {
            _expression = null;
            _kind = kind;
        }

        public OperatorsBlockLength BlockLength
        {
            get
            {
                // Endif holds nothing, plain If and Elsif govern one operator, and every other
                // kind, including the Then, Slash and Else forms, governs a many-operator block.
                if (_kind == Kind.Endif)
                    return OperatorsBlockLength.NoOperators;
                else if (_kind == Kind.If || _kind == Kind.Elsif)
                    return OperatorsBlockLength.SingleOperator;
                else
                    return OperatorsBlockLength.ManyOperators;
            }
        }

        public bool EndsByConstruction(IBeginEndConstruction construction)
        {
            // Slash kinds close only at a backslash; all other kinds can close only at another
            // IfConstruction.
            if (_kind == Kind.IfSlash || _kind == Kind.ElsifSlash || _kind == Kind.ElseSlash)
                return construction is BackslashConstruction;
            else
            {
                var ifConstruction = construction as IfConstruction;
                if (ifConstruction == null)
                    return false;

                // A Then branch closes at any following else, elsif or endif form but not at a new
                // if; reading _kind of the other instance works because private access in C# is
                // per type.
                if (_kind == Kind.IfThen || _kind == Kind.ElsifThen)
                {
                    return ifConstruction._kind == Kind.Else ||
                        ifConstruction._kind == Kind.ElseSlash ||
                        ifConstruction._kind == Kind.Elsif ||
                        ifConstruction._kind == Kind.ElsifSlash ||
                        ifConstruction._kind == Kind.ElsifThen ||
                        ifConstruction._kind == Kind.Endif;
                }
                else if (_kind == Kind.Else)
                {
                    // Else closes only at endif.
                    return ifConstruction._kind == Kind.Endif;
                }
            }
            // Plain If, Elsif and Endif reach this line and are never closed by a construction.
            return false;
        }

        public enum Kind
        {
            IfThen,
            IfSlash,
            If,
            ElsifThen,
            ElsifSlash,
            Elsif,
            ElseSlash,
            Else,
            Endif
        }
    }
}
