/*
 * Names a language type and holds its members in a NamedElementContainer, where either name finds
 * a member, ignoring case.
 */
using System.Collections.Generic;

namespace Configurator.UI.Utils.ProgramElements
{
	public class L9Type: NamedElement
	{
		private readonly NamedElementContainer<L9TypeMember> _members = new NamedElementContainer<L9TypeMember>();
		/// <summary>
		/// Shared placeholder used wherever a type is unknown.
		/// </summary>
		private static readonly L9Type _undefinedType = new L9Type("#Undefined", "#Неопределено");

		public L9Type(string englishName, string russianName, params L9TypeMember[] members) : base(ProgramElementPurpose.Type, englishName, russianName)
		{
			_members.AddRange(members);
		}

		public static L9Type Undefined
		{
			get { return _undefinedType; }
		}

		/// <summary>
		/// Virtual so that subclasses can rebuild the members on demand.
		/// </summary>
		public virtual NamedElementContainer<L9TypeMember> Members
		{
			get { return _members; }
		}
	}
}
