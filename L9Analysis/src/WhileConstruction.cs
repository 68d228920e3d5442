/*
 * Describes a while cycle block that keeps its condition expression as a nested construction. Its
 * location spans the keyword, the expression and endToken, and a null endToken is skipped.
 */
using Antlr.Runtime;

namespace L9Analysis {
	/// <summary>
	/// While cycle.
	/// </summary>
	public class WhileConstruction: BeginCycleConstruction {
		readonly IExpression _expression;
		
		/// <summary>
		/// Cycle expression.
		/// </summary>
		public IExpression Expression {
			get { return this._expression; }
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public WhileConstruction(CycleBlockKind blockKind, IToken keyWhile, IExpression expression, IToken endToken = null)
			: base(blockKind, LocationFactory.Create(keyWhile, expression, endToken), expression)
		{
			_expression = expression;
		}
	}
}
