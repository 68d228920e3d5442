/*
 * A named value member with a fixed type. The name-only constructor uses one name for both
 * languages and types the variable as L9Type.Undefined.
 */
namespace Configurator.UI.Utils.ProgramElements
{
	public class L9Variable: L9TypeMember
	{
		private readonly L9Type _returnType;

		public L9Variable(string englishName, string russianName, L9Type returnType, string descriptionKey = null)
			: base(ProgramElementPurpose.Variable, englishName, russianName, descriptionKey)
		{
			_returnType = returnType;
		}

		public L9Variable(string name) :
			this(name, name, L9Type.Undefined)
		{
		}

		public override L9Type GetReturnType()
		{
			return _returnType;
		}
	}
}
