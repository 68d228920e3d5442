/*
 * A callable that yields a value. Its return type is either given explicitly or, when only a name
 * and parameter names are known, set to L9Type.Undefined.
 */
using System.Collections.Generic;

namespace Configurator.UI.Utils.ProgramElements
{
	class L9Function : L9Method
	{
		private readonly L9Type _returnType;

		public L9Function(string englishName, string russianName, L9Type returnType, IEnumerable<L9Variable> parameters, string descriptionKey = null)
			: base(ProgramElementPurpose.Function, englishName, russianName, parameters, descriptionKey)
		{
			_returnType = returnType;
		}
		public L9Function(string name, IEnumerable<string> parameterNames):
			base(ProgramElementPurpose.Function, name, parameterNames)
		{
			_returnType = L9Type.Undefined;
		}

		public override L9Type GetReturnType()
		{
			return _returnType;
		}
	}
}
