/*
 * Represents a table column requisite. Create names the column "A0" followed by the number, so 3
 * gives "A03" and 12 gives "A012", and defaults the type to "String".
 */
using System;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.CustomTypeEditors;

namespace Configurator.Configuration
{
	public class TableRequisite : Requisite
	{
		public TableRequisite() {}

		public static TableRequisite Create(int RequisiteNumber) 
		{
			return new TableRequisite { ColumnName = "A0" + RequisiteNumber, Type = "String"};
		}
		
		[Property(DisplayName = "Prop_Type", Category = "Prop_Properties", Description = "Prop_RegisterObjectTypeDescription", Editor = typeof(TableNodeTypeEditor), TypeConverter = typeof(TypeNameConverter), Order = 30, Required=true)]
		public override String Type
		{
			get { return base.Type; }
			set { base.Type = value; }
		}

		/// <summary>
		/// This hides the base property rather than overriding it, so setting it through a
		/// Requisite reference skips OnChanged(true). The getter is private, so outside code can
		/// only set it.
		/// </summary>
		public new virtual bool EnabledFilter
		{
			private get { return base.EnabledFilter; }
			set
			{
				base.EnabledFilter = value;
				OnChanged(true);
			}
		}
	}
}
