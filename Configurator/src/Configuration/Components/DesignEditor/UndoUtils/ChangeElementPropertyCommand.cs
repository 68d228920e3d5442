/*
 * Property change command for a design element: like its base it sets the value by reflection and
 * returns an inverse, but the inverse is of this type too, so both directions report the element
 * as affected.
 */
using System.Collections.Generic;

using Configurator.Configuration.Design;
using Configurator.Utils;

namespace Configurator.Configuration.Components.DesignEditor.UndoUtils
{
	internal class ChangeElementPropertyCommand : ChangePropertyCommand, IDesignElementsCommand, ICommand
	{
		public ChangeElementPropertyCommand(DesignElement Target, string PropertyName, object Value) : base(Target, PropertyName, Value)
		{
		}

		#region ICommand Members

		protected override ChangePropertyCommand CreateUndoCommand(object oldValue)
		{
			// The target entered the constructor as a DesignElement, so this cast holds.
			return new ChangeElementPropertyCommand((DesignElement)base.m_Target, base.m_PropertyName, oldValue);
		}

		#endregion

		#region IDesignElementsCommand Members

		public IEnumerable<DesignElement> GetAffectedElements()
		{
			return new DesignElement[] {
            	(DesignElement)base.m_Target
            };
		}

		#endregion
	}
}
