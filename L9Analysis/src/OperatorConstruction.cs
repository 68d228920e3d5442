/*
 * Statement wrapper: optional labels, the operator and an optional trailing condition become
 * nested constructions, while the if keyword and the end operator only widen the location; the
 * condition is kept in no field and is reachable only through NestedConstructions.
 */
using System.Collections.Generic;
using System.Linq;
using Antlr.Runtime;

namespace L9Analysis
{
    /// <summary>
    /// [&lt;label&gt;] &lt;operator> if &lt;expression&gt;;
    /// </summary>
    public class OperatorConstruction : L9Constructon
    {
        private readonly IOperator _operator;
        private readonly List<Label> _labels;

        /// <summary>
        /// The nested order is labels, then the operator, then the condition, with null entries
        /// skipped; the list is built before the base constructor runs.
        /// </summary>
        private static IEnumerable<IL9Construction> GetConstructions(IList<Label> labels, IOperator Operator, IExpression condition)
        {
            List<IL9Construction> constructions = new List<IL9Construction>();
            if (labels != null)
                constructions.AddRange(labels.Cast<IL9Construction>());
            if (Operator != null)
                constructions.Add(Operator);
            if (condition != null)
                constructions.Add(condition);
            return constructions;
        }

        public OperatorConstruction(IList<Label> labels, IOperator Operator, IToken keyIf, IExpression condition, IToken endoperator) :
            base(LocationFactory.Create(labels, Operator, keyIf, condition, endoperator),
                    GetConstructions(labels, Operator, condition)
                )
        {
            _operator = Operator;
            // A null label list becomes an empty one, and the copy keeps Labels independent of the
            // caller's list.
            _labels = labels == null
                ? new List<Label>()
                : new List<Label>(labels);
        }

        public IOperator Operator { get { return _operator; } }
        public IList<Label> Labels { get { return _labels.AsReadOnly(); } }
    }
}
