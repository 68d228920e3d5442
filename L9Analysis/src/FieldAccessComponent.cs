/*
 * Holds the member name of a field access and computes its location from the tokens that spell it.
 * The plain and dotted forms take the name from token text. The bracket form nests its index
 * expression and takes a name only from a quoted string constant.
 */
using System.Diagnostics.CodeAnalysis;
using Antlr.Runtime;

namespace L9Analysis
{
	/// <summary>
	/// Class member access.
	/// 
	/// ...Name
	/// </summary>
	public class FieldAccessComponent: L9Constructon, IMemberAccessComponent {
		readonly string _name;

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Method ArgumentNullException throws if token is null")]
		public FieldAccessComponent(IToken variableName)
			: base(LocationFactory.Create(variableName))
		{
			// The location covers only the first line of the name token.
			_name = variableName.Text;
		}
		
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Method ArgumentNullException throws if token is null")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Method ArgumentNullException throws if token is null")]
		public FieldAccessComponent(IToken variableName, IToken dot)
			: base(LocationFactory.Create(dot, variableName))
		{
			// The location spans from the dot through the name, but the stored name is only the
			// name token's text.
			_name = variableName.Text;
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Method ArgumentNullException throws if token is null")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Method ArgumentNullException throws if token is null")]
		public FieldAccessComponent(IExpression variableNameExpression, IToken openBracket, IToken closeBracket)
			: base(LocationFactory.Create(openBracket, closeBracket), variableNameExpression)
		{
			// The name stays empty unless the expression is a Constant wrapped in double quotes.
			_name = "";
			
			//	constant is a string
			var asConstant = variableNameExpression as Constant;
			if (asConstant != null) {
				var len = asConstant.Value.Length;
				// The value needs more than two characters with a quote at each end. A quoted
				// six-character value like "name" yields name, while a bare pair of quotes keeps
				// the name empty.
				if ((len > 2) && (asConstant.Value[0] == '\"') && (asConstant.Value[len-1] == '\"')) {
					_name = asConstant.Value.Substring(1, len-2);
				}
			}
		}
		
		/// <summary>
		/// Member name.
		/// </summary>
		public string Name {
			get { return this._name; }
		}
	}
}
