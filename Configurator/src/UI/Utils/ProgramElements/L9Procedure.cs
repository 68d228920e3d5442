/*
 * A callable that produces no result.
 */
using System.Collections.Generic;

namespace Configurator.UI.Utils.ProgramElements
{
	class L9Procedure : L9Method
	{
		public L9Procedure(string englishName, string russianName, IEnumerable<L9Variable> parameters, string descriptionKey = null)
			: base(ProgramElementPurpose.Procedure, englishName, russianName, parameters, descriptionKey)
		{
		}
		public L9Procedure(string name, IEnumerable<string> parameterNames)
			: base(ProgramElementPurpose.Procedure, name, parameterNames)
		{
		}

		/// <summary>
		/// Null here, unlike the L9Type.Undefined of a function with unknown type, marks that no
		/// value is returned, so callers must check for it.
		/// </summary>
		public override L9Type GetReturnType()
		{
			return null;
		}
	}
}
