/*
 * Represents a method call by its name and argument expressions. Its location runs from the start
 * of the name to the closing bracket. Two constructors take the name from a FieldAccessComponent
 * and two from a name token. The overloads without parameters delegate with an empty array, and
 * the argument expressions become nested constructions of the call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Antlr.Runtime;

namespace L9Analysis {
	/// <summary>
	/// Executable expression.
	/// 
	/// method(param1, param2)
	/// </summary>
	public class MethodCallComponent : L9Constructon, IMemberAccessComponent {
		readonly string _name;
		readonly List<IExpression> _parameters;
		
		/// <summary>
		/// The span starts at the member access's absolute location. The member access's nested
		/// constructions, not the member access itself, are adopted alongside the parameters.
		/// </summary>
		public MethodCallComponent(FieldAccessComponent memberAccess, IEnumerable<IExpression> parameters, IToken openBracket, IToken closeBracket)
			: base(LocationFactory.Create(memberAccess.GetAbsoluteLocation(), closeBracket), memberAccess.NestedConstructions.Concat(parameters.Cast<IL9Construction>()))
		{
			_name = memberAccess.Name;

			// A separate copy, so later changes to the caller's sequence do not alter Parameters.
			// The sequence is enumerated twice, once by the base constructor and once here.
			_parameters = new List<IExpression>(parameters);
		}
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Method ArgumentNullException throws if token is null")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Method ArgumentNullException throws if token is null")]
		public MethodCallComponent(FieldAccessComponent memberAccess, IToken openBracket, IToken closeBracket)
			: this(memberAccess, new IExpression[0], openBracket, closeBracket)
		{
		}

		/// <summary>
		/// The span runs from the method name token to closeBracket, merged by
		/// LocationFactory.Create.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Method ArgumentNullException throws if token is null")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Method ArgumentNullException throws if token is null")]
		public MethodCallComponent(IToken methodName, IEnumerable<IExpression> parameters, IToken openBracket, IToken closeBracket)
			: base(LocationFactory.Create(methodName, closeBracket), parameters.Cast<IL9Construction>())
		{
			_name = methodName.Text;

			_parameters = new List<IExpression>(parameters);
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Method ArgumentNullException throws if token is null")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Method ArgumentNullException throws if token is null")]
		public MethodCallComponent(IToken methodName, IToken openBracket, IToken closeBracket)
			: this(methodName, new IExpression[0], openBracket, closeBracket)
		{
		}

		/// <summary>
		/// Name of the executable component.
		/// </summary>
		/// <value>
		/// Method name.
		/// </value>
		public string Name {
			get { return this._name; }
		}
		
		/// <summary>
		/// Parameters of the method call
		/// </summary>
		/// <value>
		/// Array of parameters
		/// </value>
		public IList<IExpression> Parameters {
			// Returns a read-only wrapper over the stored list, so callers cannot add or remove
			// arguments through it.
			get { return _parameters.AsReadOnly(); }
		}
	}
}
