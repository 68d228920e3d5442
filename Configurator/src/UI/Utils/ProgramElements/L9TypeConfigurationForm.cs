/*
 * Presents a configuration form as a type whose members are the form's elements. Each element
 * becomes a variable named by its Id and typed by the global type that matches its control kind. A
 * change on the form only marks the member list stale; L9TypeUpdatable rebuilds it on the next
 * read of Members.
 */
using System.Collections.Generic;
using System.Linq;
using Configurator.Configuration;
using Configurator.Configuration.FormElements;

namespace Configurator.UI.Utils.ProgramElements
{
	class L9TypeConfigurationForm: L9TypeUpdatable
	{
		private readonly ConfigurationForm _form;

		/// <summary>
		/// Maps an element's runtime class to a global type name. The checks run top to bottom, so
		/// an element that passes several tests gets the first match. A grid is split further by
		/// its GridType, and anything unmatched gets the Undefined type's English name.
		/// </summary>
		private static string GetTypeName(FormElement element)
		{
			if(element is FormMenu)
				return "PopupMenu";
			if(element is FormGrid)
			{
				switch(((FormGrid)element).GridType)
				{
					case GridType.Data:
						return "DataGrid";
					case GridType.Table:
						return "GridTable";
					case GridType.Tree:
						return "TreeGrid";
					default:
						return L9Type.Undefined.EnglishName;
				}
			}
			if(element is FormComboBox)
				return "FlatCB";
			if(element is FormEditBox)
				return "Edit";
			if(element is FormLabel)
				return "Text";
			if(element is FormDateTimePicker)
				return "DateTime";
			if(element is FormCheckBox)
				return "Checkbox";
			if(element is FormButton)
				return "Button";
			if(element is FormGroupBox)
				return "GroupBox";
			if(element is FormCommandBar)
				return "MainMenu";
			if(element is FormTabControl)
				return "Tab";
			if(element is FormPictureBox)
				return "PictureBox";
			if(element is FormHTMLDocument)
				return "HTMLDocument";
			if(element is FormSelectionBox)
				return "SelectionBox";
			if(element is FormDrawingBox)
				return "DrawingBox";
			return L9Type.Undefined.EnglishName;
		}

		/// <summary>
		/// Because this type is named Form, a rebuild also appends the members of any global type
		/// registered under that name.
		/// </summary>
		public L9TypeConfigurationForm(ConfigurationForm form): base("Form", "Форма")
		{
			_form = form;
			_form.Changed += _form_Changed;
		}

		~L9TypeConfigurationForm()
		{
			_form.Changed -= _form_Changed;
		}

		void _form_Changed(object sender, System.EventArgs e)
		{
			NotyfyMembersUpdated();
		}

		protected override IEnumerable<L9TypeMember> GetNewElements()
		{
			// When no global type carries the mapped name, the variable falls back to
			// L9Type.Undefined instead of failing the lookup.
			return _form.Elements.Select(element => new L9Variable(element.Id, element.Id, GlobalL9Elements.Types.Contains(GetTypeName(element)) ? GlobalL9Elements.Types[GetTypeName(element)] : L9Type.Undefined)).Cast<L9TypeMember>();
		}
	}
}
