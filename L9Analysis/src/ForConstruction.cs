/*
 * Counting loop header: the iterator, start and end expressions are nested, while the keyword,
 * equality and to tokens only widen the location.
 */
using Antlr.Runtime;

namespace L9Analysis
{
    /// <summary>
    /// for &lt;variable&gt; = &lt;expression ifer&gt; to &lt;expression ifer&gt; do &lt;operator&gt; [&lt;value&gt;]
    /// </summary>
    public class ForConstruction : BeginCycleConstruction
    {
        private readonly TypeMemberAccess _iterator;
        private readonly IExpression _startValue;
        private readonly IExpression _endValue;

        public TypeMemberAccess Iterator { get { return _iterator; } }
        public IExpression StartValue { get { return _startValue; } }
        public IExpression EndValue { get { return _endValue; } }

        /// <summary>
        /// endToken is optional and only affects the location; blockKind goes to the base class and
        /// decides whether a backslash, an end-cycle marker or nothing closes the loop.
        /// </summary>
        public ForConstruction(CycleBlockKind blockKind, IToken keyFor, TypeMemberAccess iterator, IToken equality, IExpression startValue, IToken keyTo, IExpression endValue, IToken endToken = null)
            : base(blockKind, LocationFactory.Create(keyFor, iterator, equality, startValue, keyTo, endValue, endToken), iterator, startValue, endValue)
        {
            _iterator = iterator;
            _startValue = startValue;
            _endValue = endValue;
        }
    }
}
