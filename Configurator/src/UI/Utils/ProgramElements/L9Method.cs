/*
 * Base for functions and procedures that owns their parameter list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Configurator.UI.Utils.ProgramElements
{
	public abstract class L9Method : L9TypeMember
	{
		private readonly List<L9Variable> _parameters;

		protected L9Method(ProgramElementPurpose methodPurpose, string englishName, string russianName, IEnumerable<L9Variable> parameters, string descriptionKey = null)
			: base(methodPurpose, englishName, russianName, descriptionKey)
		{
			// The parameters are copied, so later changes to the sequence passed in do not reach
			// this method.
			_parameters = new List<L9Variable>(parameters);
		}
		/// <summary>
		/// Name-only form: the single name serves as both English and Russian name, and each
		/// parameter name becomes an untyped L9Variable.
		/// </summary>
		public L9Method(ProgramElementPurpose methodPurpose, string name, IEnumerable<string> parameterNames):
			this(methodPurpose, name, name, parameterNames.Select(n => new L9Variable(n)), null)
		{
		}

		public L9Variable[] GetParameters()
		{
			// Returns a new array on each call, so callers cannot change the stored list.
			return _parameters.ToArray();
		}
	}
}
