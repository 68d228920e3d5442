/*
 * Checks identifiers against existing siblings before nodes or form elements are added or renamed,
 * and produces free numbered identifiers. UniqItemCollection answers membership by item id through
 * a supplied selector, ignoring case. UniqueHelper's static checks choose rules by the runtime
 * types of node and group. On a conflict they show a localized message through WindowManager and
 * return false. Within a form, form elements, design-layout elements and popup menus share one id
 * space.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using Configurator.UI.Utils;
using Configurator.Configuration.FormElements;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.Validators;
using Configurator.Configuration.Design;

namespace Configurator.Configuration
{
	public class UniqItemCollection<TUniqItem> : System.Collections.ObjectModel.ObservableCollection<TUniqItem>, IUniqItemCollection
	{
		private Func<TUniqItem, string> _getId;

		public UniqItemCollection(Func<TUniqItem, string> getId)
		{
			_getId = getId;
		}

		public bool CanAddItem(string newItemId)
		{
			// The comparison is OrdinalIgnoreCase, so an existing "Name1" blocks "NAME1". An empty
			// collection accepts any id.
			return this.Any(i => _getId(i).Equals(newItemId, StringComparison.OrdinalIgnoreCase)) == false;
		}

        public string GetNewItemId(IUniqName item)
        {
            return GetNewItemId(item.BaseName);
        }

        /// <summary>
        /// Tries baseName1, baseName2 and so on, and returns the first free one. With items
        /// "Field1" and "Field2" the result is "Field3"; with only "Field2" it is "Field1".
        /// </summary>
        public string GetNewItemId(string baseName)
        {
            for (int i = 1; ; i++)
            {
                string result = string.Format("{0}{1}", baseName, i);
                if (CanAddItem(result))
                {
                    return result;
                }
            }
        }
    }

    public static class UniqueHelper
    {
		public static bool CanAddNode(INode group, INode node, IPropertiesEnumerator properties, bool silent = false, IList<string> reservedIdentificators = null)
        {
			// Form sizes are checked by id and by dimensions, read as Id, Width and Height through
			// the properties enumerator.
			if (node is FormSize && group is FormSizesGroup)
			{
				if (!CanAddFormSize((FormSizesGroup)group, (FormSize)node, (string)(properties.GetPropertyValue("Id")), Convert.ToInt32(properties.GetPropertyValue("Width")), Convert.ToInt32(properties.GetPropertyValue("Height"))))
				{
					return false;
				}
			}
			else if (group is IUniqItemCollection)
            {
				// A Requisite must also have a column name that is unique among the group's
				// Requisites, checked before its id.
				if (node is Requisite)
                {
                    string newColumnName = (string)properties.GetPropertyValue("ColumnName");
                    if (!CanAddRequisite(group, newColumnName))
                        return false;
                }

				string id = (string)properties.GetPropertyValue("Id");

				if (!CanAddUniqItem((IUniqItemCollection)group, id, silent))
				{
					return false;
				}

				// Ids in a grouping container must also be free in the collection at the first
				// child of the first child of the group's parent. The cast requires that position
				// to hold an IUniqItemCollection.
				if (group is CatalogGroupingGroup && !CanAddUniqItem((IUniqItemCollection)group.Parent.Nodes[0].Nodes[0], id, silent))
				{
					return false;
				}

				// A Requisite added to an ElementHead whose parent is a Group with id "Elements"
				// must also be free in the second child of that Group's parent.
				if (group is ElementHead && node is Requisite && group.Parent is Group && group.Parent.Id == "Elements" && !CanAddUniqItem((IUniqItemCollection)group.Parent.Parent.Nodes[1], id, silent))
				{
					return false;
				}
			}

			// Reserved names are checked for any group type after the checks above. Here, as with
			// the form-size and column-name messages, the message is shown even when silent is
			// true.
			if (reservedIdentificators != null)
			{
				string id = (string)properties.GetPropertyValue("Id");

				if (reservedIdentificators.Contains(id))
				{
					WindowManager.ShowInformationMessage(string.Format(Program.Language["UN_ReservedNameMessage"], id));
					return false;
				}
			}

            return true;
		}

		public static bool CanAddUniqItem(IUniqItemCollection group, string id, bool silent = false)
		{
			if (group.CanAddItem(id) == false)
			{
				if (!silent)
				{
					WindowManager.ShowInformationMessage(Program.Language["UN_ExistNameMessage"]);
				}
				return false;
			}

			return true;
		}

		private static bool CanAddFormSize(FormSizesGroup group, FormSize size, string newId, int newWidth, int newHeight)
		{
			// Sizes below FormSize's minimum width or height are rejected before any duplicate
			// check.
			if (newWidth < FormSize.MinimumWidth || newHeight < FormSize.MininumHeight)
			{
				WindowManager.ShowInformationMessage(Program.Language["ErrIncorrectFormSize"]);
				return false;
			}

			// An existing size conflicts if its Id matches exactly or if both width and height
			// match. An existing "Big" of 800x600 blocks a new "Other" of 800x600. Cast throws if
			// the group holds a node that is not a FormSize.
			if (group.Nodes.Cast<FormSize>().Any(node => node.Id == newId || (node.Width == newWidth && node.Height == newHeight)))
			{
				WindowManager.ShowInformationMessage(Program.Language["ErrSizeAlreadyExists"]);
				return false;
			}

			return true;
		}

		public static bool CanAddFormElement(ConfigurationForm form, FormElement element, string newId = null)
		{
			// With no new id given, the element's current id is checked.
			if (string.IsNullOrEmpty(newId))
			{
                newId = element.Id;
			}

			// The form's own names from resources, compared ignoring case, cannot be used as
			// element ids.
			if (string.Equals(newId, Properties.Resources.FormEnglishName, StringComparison.OrdinalIgnoreCase)
				|| string.Equals(newId, Properties.Resources.FormRussianName, StringComparison.OrdinalIgnoreCase))
			{
				WindowManager.ShowInformationMessage(Program.Language["MsgCanNotAddElementWithIdForm"]);
				return false;
			}

			if (FormElementAlreadyExists(form, newId, element))
			{
				return false;
			}

			if (FormMenuAlreadyExists(form, newId))
			{
				return false;
			}

			return true;
		}

		public static bool CanAddFormMenu(ConfigurationForm form, PopupMenu element, FormMenu associatedFormMenu, string newId = null)
		{
			if (string.IsNullOrEmpty(newId))
			{
				newId = element.Id;
			}

			// The menu's associated FormMenu is skipped in the element check and the menu itself
			// in the menu check, so keeping a menu's current id passes.
			if (FormElementAlreadyExists(form, newId, associatedFormMenu))
			{
				return false;
			}

			if (FormMenuAlreadyExists(form, newId, element))
			{
				return false;
			}

			return true;
		}

		public static bool CanAddGridColumn(ConfigurationForm form, string columnId, bool silent = false)
		{
			return true;
		}

		public static bool FormElementAlreadyExists(ConfigurationForm form, string id, FormElement noCheckElement = null, bool silent = false)
		{
			var designs = form.Nodes.OfType<FormDesign>();
			object result = null;

			// Сначала ищем среди элементов формы
			result = form.Elements.FirstOrDefault(el => el != noCheckElement && string.Equals(el.Id, id, StringComparison.OrdinalIgnoreCase));

			// Если не найден, ищем в макетах оформления
			if (result == null)
			{
				// Reached only when no other form element has the id. Each FormDesign document is
				// searched, by id and the excluded element's TypeName when one is given, otherwise
				// by id alone. The first hit stops the search.
				foreach (var design in designs)
				{
					if (noCheckElement != null)
					{
						result = design.Document.Find(id, noCheckElement.TypeName);
					}
					else
					{
						result = design.Document.Find(id);
					}

					if (result != null)
					{ break; }
				}
			}

			if (result != null)
			{
				// Any hit returns true. The message names the form's path joined with "." from
				// node texts, plus the conflicting id; a column hit is shown as its owner
				// element's id, a dot, and the column id, for example "Grid1.Col2".
				if (result is FormBaseColumn)
				{
					FormElement owner = (FormElement)((FormBaseColumn)result).Parent;
					if (!silent)
					{
						WindowManager.ShowInformationMessage(string.Format("{0}\r\n{1} - {2}.{3}", Program.Language["MsgIdAlreadyExists"], form.GetFullPath(".", n => n.Text), owner.Id, ((FormBaseColumn)result).Id));
					}
				}
				else if (result is FormElement)
				{
					if (!silent)
					{
						WindowManager.ShowInformationMessage(string.Format("{0}\r\n{1} - {2}", Program.Language["MsgIdAlreadyExists"], form.GetFullPath(".", n => n.Text), ((FormElement)result).Id));
					}
				}
				else if (result is DesignElement)
				{
					if (!silent)
					{
						WindowManager.ShowInformationMessage(string.Format("{0}\r\n{1} - {2}", Program.Language["MsgIdAlreadyExists"], form.GetFullPath(".", n => n.Text), ((DesignElement)result).Id));
					}
				}

				return true;
			}

			return false;
		}

		public static bool FormMenuAlreadyExists(ConfigurationForm form, string id, PopupMenu noCheckElement = null, bool silent = false)
		{
			// Menus are matched ignoring case, skipping noCheckElement, so a menu can keep its own
			// id.
			var result = form.FormMenus.FirstOrDefault(m => m != noCheckElement && string.Equals(m.Id, id, StringComparison.OrdinalIgnoreCase));

			if (result != null)
			{
				if (!silent)
				{
					WindowManager.ShowInformationMessage(string.Format("{0}\r\n{1} - {2}", Program.Language["MsgIdAlreadyExists"], form.GetFullPath(".", n => n.Text), result.Id));
				}

				return true;
			}

			return false;
		}

		public static string GetNewFormElementId(INode group, FormElement element)
        {
			// Elements without IUniqName get null, and a FormCommandBar gets its base name without
			// a number.
			if (element is IUniqName == false)
			{
				return null;
			}

			IUniqName formElement = (IUniqName)element;

			if (element is FormCommandBar)
			{
				return formElement.BaseName;
			}

			// Counts up from 1 until the name is neither a form element found by FindFormElement
			// nor a menu id (ignoring case). The group must be a ConfigurationForm or the casts
			// throw.
			int i = 0;
			while (true)
			{
				i++;
				string curName = string.Format("{0}{1}", formElement.BaseName, i);
				if (((ConfigurationForm)group).FindFormElement(curName) == null && !((ConfigurationForm)group).FormMenus.Exists(m => string.Equals(m.Id, curName, StringComparison.OrdinalIgnoreCase)))
				{
					return curName;
				}
			}
		}

        public static bool CanAddRequisite(INode group, string newColumnName)
        {
            // Column names are compared ignoring case, and the message names the Text of the
            // Requisite already using it.
            foreach(INode node in group.Nodes)
                if (node is Requisite && String.Compare(((Requisite)node).ColumnName, newColumnName, true) == 0)
                {
                    WindowManager.ShowInformationMessage(string.Format(Program.Language["FMsg_ColumnNameIsNotUnique"], node.Text));
                    return false;
                }
            return true;
        }

	}
}
