/*
 * Base for types whose members come from a source that changes. Subclasses produce the members in
 * GetNewElements and call NotyfyMembersUpdated when the source changes. The next read of Members
 * then rebuilds the list, and both the rebuild and the invalidation happen under the same lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Configurator.UI.Utils.ProgramElements
{
	[SuppressMessage("ReSharper", "CSharpWarnings::CS1587")]
	abstract partial class L9TypeUpdatable: L9Type
	{
		public override NamedElementContainer<L9TypeMember> Members
		{
			get
			{
				lock(_membersLock)
				{
					if(!_membersUpdated)
					{
						base.Members.Clear();
						base.Members.AddRange(GetNewElements());
						// Members of a global type with the same English name are added after the
						// generated ones. Since Add rebinds names, a global member replaces a
						// generated member of the same name.
						if(!string.IsNullOrEmpty(EnglishName) && GlobalL9Elements.Types.Names.Contains(EnglishName))
							base.Members.AddRange(GlobalL9Elements.Types[EnglishName].Members);
						_membersUpdated = true;
					}

					return base.Members;
				}
			}
		}
	}

	partial class L9TypeUpdatable
	{
		/// <summary>
		/// Starts false, so the first read of Members builds the list.
		/// </summary>
		private bool _membersUpdated;
		private readonly object _membersLock = new object();

		protected L9TypeUpdatable(string englishName, string russianName): base(englishName, russianName, new L9TypeMember[0]){}

		protected abstract IEnumerable<L9TypeMember> GetNewElements();
		protected void NotyfyMembersUpdated()
		{
			lock(_membersLock)
			{
				_membersUpdated = false;
			}
		}
	}
}
