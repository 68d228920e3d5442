/*
 * Presents a program module as a type whose members are what the module exports, and refreshes
 * them when the module reports an update.
 */
using System.Collections.Generic;
using System.Linq;
using Configurator.UI.Utils.L9Structures;

namespace Configurator.UI.Utils.ProgramElements
{
	class L9TypeModule: L9TypeUpdatable
	{
		private readonly L9Module _module;

		public L9TypeModule(L9Module module): base("#Module " + module.Name, "#Модуль " + module.Name)
		{
			if(module == null)
				throw new System.ArgumentNullException("module");
			_module = module;
			_module.Updated += _module_Updated;
		}

		~L9TypeModule()
		{
			_module.Updated -= _module_Updated;
		}

		/// <summary>
		/// Only marks the members stale; the rebuild happens on the next read of Members.
		/// </summary>
		void _module_Updated(object sender, System.EventArgs e)
		{
			NotyfyMembersUpdated();
		}

		protected override IEnumerable<L9TypeMember> GetNewElements()
		{
			// One definition may declare several names, and each exported name becomes its own
			// untyped variable.
			IEnumerable<L9TypeMember> variables = _module.VariableDefinitions.Where(d => d.Export).SelectMany(d => d.Names.Select(n => new L9Variable(n))).Cast<L9TypeMember>();
			// Exported functions contribute their DefinedMethod; in the combined sequence,
			// variables come first and functions after.
			IEnumerable<L9TypeMember> functions = _module.Functions.Where(f => f.Export).Select(f => f.DefinedMethod).Cast<L9TypeMember>();
			return variables.Concat(functions);
		}
	}
}
