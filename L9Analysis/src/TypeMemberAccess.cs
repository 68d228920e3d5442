/*
 * Member access chain used both as an expression and as an operator; its nested constructions are
 * exactly its components, in order, so Components can cast them back.
 */
using System.Collections.Generic;
using System.Linq;
using Antlr.Runtime;

namespace L9Analysis
{
    public class TypeMemberAccess : L9Constructon, IExpression, IOperator
    {
        public TypeMemberAccess(IMemberAccessComponent component)
            : base(component.GetAbsoluteLocation(), component)
        {
        }

        /// <summary>
        /// A bare variable token is wrapped in a single field-access component.
        /// </summary>
        public TypeMemberAccess(IToken variableName)
           : base(LocationFactory.Create(variableName), new FieldAccessComponent(variableName))
        {
        }

        /// <summary>
        /// otherComponents must hold at least one item, since the span ends at its last element; an
        /// empty list makes the index -1 and the indexer throws.
        /// </summary>
        public TypeMemberAccess(IMemberAccessComponent firstComponent, IList<IMemberAccessComponent> otherComponents)
            : base(
                LocationFactory.Create(firstComponent.GetAbsoluteLocation(), otherComponents[otherComponents.Count - 1].GetAbsoluteLocation()),
                new IMemberAccessComponent[] { firstComponent }.Concat(otherComponents).Cast<IL9Construction>()
                )
        {
        }

        public TypeMemberAccess(IToken variableName, IList<IMemberAccessComponent> otherComponents)
            : base(
            LocationFactory.Create(variableName, otherComponents[otherComponents.Count - 1].GetAbsoluteLocation()),
                new IMemberAccessComponent[] { new FieldAccessComponent(variableName) }.Concat(otherComponents).Cast<IL9Construction>()
                )
        {
        }

        public IList<IMemberAccessComponent> Components
        {
            get
            {
                return this.NestedConstructions.Cast<IMemberAccessComponent>().ToList();
            }
        }
    }
}
