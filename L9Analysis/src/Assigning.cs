/*
 * Represents an assignment operator: the target member access and the new value expression become
 * its two nested constructions, and its location spans from the target's absolute location to the
 * value's.
 */
using Antlr.Runtime;

namespace L9Analysis
{
    public class Assigning : L9Constructon, IOperator
    {
        private readonly TypeMemberAccess _variable;
        private readonly IExpression _newValue;

        public Assigning(TypeMemberAccess variable, IExpression newValue)
            : base(LocationFactory.Create(variable.GetAbsoluteLocation(), newValue.GetAbsoluteLocation()), new IL9Construction[] { variable, newValue })
        {
            _variable = variable;
            _newValue = newValue;
        }

        public TypeMemberAccess Variable { get { return _variable; } }
        public IExpression NewValue { get { return _newValue; } }
    }
}
