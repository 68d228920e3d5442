using System.Diagnostics.CodeAnalysis;
using Antlr.Runtime;

namespace L9Analysis
{
	/// <summary>
	/// Expression with a unary operator applied.
	/// </summary>
	public class UnaryOperatorExpression: L9Constructon, IExpression {
		readonly IExpression _expression;

		/// <summary>
		/// Location covers both the operator token and the operand. It uses the operand's relative
		/// location, which is its absolute one while the operand has no parent.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Method ArgumentNullException throws if token is null")]
		public UnaryOperatorExpression(IExpression expression, IToken operatorLexem)
			: base(LocationFactory.Create(expression.RelativeLocation, operatorLexem), expression)
		{
			_expression = expression;
		}

		/// <summary>
		/// Expression that operator is applied to
		/// </summary>
		/// <value>
		/// Expression
		/// </value>
		public IExpression Expression {
			get { return _expression; }
		}
	}
}
