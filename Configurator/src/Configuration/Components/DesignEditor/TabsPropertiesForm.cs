/*
 * Lets the user edit a collection of design tab pages in a modal dialog: add, remove, reorder,
 * rename, and change each tab's view, disabled state and header icon. The collection passed to the
 * constructor is shown as list rows whose Tag holds a copy of each tab page. Selecting a row loads
 * that copy into a PropertyBag shown in the property grid, and grid edits are written back to the
 * copy and to the row text. The original collection is written by Save on Ok, which replaces its
 * contents with the row tags in list order, or by Restore on Cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Configurator.Configuration.Design;
using Configurator.UI.Forms;
using Configurator.UI.Utils;
using Configurator.UI.Components.PropertyGridEx;

namespace Configurator.Configuration.Components.DesignEditor
{
	public partial class TabsPropertiesForm : Form, ISupportsContextHelp
	{
		public TabsPropertiesForm()
		{
			InitializeComponent();
			// Replaces the designer's fixed captions with strings from Program.Language; the id
			// column shares the Prop_Name key with the property grid's name row.
			SetLanguage();
		}

		private void SetLanguage()
		{
			btnRemove.Text = Program.Language["btnDelete"];
			btnAdd.Text = Program.Language["btnAdd"];
			columnId.Text = Program.Language["Prop_Name"];
			columnText.Text = Program.Language["Prop_Text"];
			btnCancel.Text = Program.Language["btnCancel"];
			btnOk.Text = Program.Language["btnOk"];
			Text = Program.Language["TPE_Caption"];
			gbTabPages.Text = Program.Language["Prop_Tabs"];
		}

		/// <summary>
		/// The caller's collection; only Save and Restore write to it.
		/// </summary>
		private readonly DesignElementCollection m_tabs;

		private readonly PropertyBag m_bag = new PropertyBag();

        /// <summary>
        /// Document of the DesignTabs that owns the collection, searched by IsIdAvailable for
        /// clashing ids.
        /// </summary>
        readonly DesignDocument _document;

		public TabsPropertiesForm(DesignElementCollection tabCollection)
			: this()
		{
			m_tabs = tabCollection;
			// The collection's Owner must be a DesignTabs, or this cast throws
			// InvalidCastException.
			_document = ((DesignTabs)tabCollection.Owner).Document;
			LoadTabs();
		}

		private bool IsIdAvailable(string tabId)
		{
            // An id is free only if the document finds no element with it and no list row has it
            // as its Name; the second check covers rows added or renamed here, which reach the
            // collection only on Save.
            return _document.Find(tabId, null) == null && !listView1.Items.ContainsKey(tabId);
		}

		private void LoadTabs()
		{
			foreach (DesignTabPage tab in m_tabs)
			{
				// Row Name is set to the id so Items.ContainsKey in IsIdAvailable can find it; the
				// second column shows the view text.
				ListViewItem val = new ListViewItem(new string[2] { tab.Id, tab.View.ToString(ConfigurationDocument.Current.MainDictionaryRU, true) }) { Name = tab.Id };
				// The row works on a copy, so grid edits leave the original tab untouched until
				// Save; the copy's Elements receives the same element objects, not copies of them.
				DesignTabPage clone = new DesignTabPage(tab.Id) { View = tab.View, Disabled = tab.Disabled, Icon = tab.Icon };
			    foreach (DesignElement element in tab.Elements)
			        clone.Elements.Add(element);
			    val.Tag = clone;
				listView1.Items.Add(val);
			}
			if (listView1.Items.Count > 0)
			{
				listView1.Items[0].Selected = true;
			}
		}

		private void TabsPropertiesForm_Load(object sender, EventArgs e)
		{
			// Repeats, when the form loads, the first-row selection that LoadTabs made from the
			// constructor.
			if (listView1.Items.Count > 0)
			{
				listView1.Items[0].Selected = true;
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// Save writes the rows back before setting DialogResult closes the dialog.
			Save();
			DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Restore();
			DialogResult = DialogResult.Cancel;
		}

		private void Restore()
		{
			// Refills the collection with its own items in their current order, by way of a
			// temporary collection with the same Owner.
			DesignElementCollection coll = new DesignElementCollection(m_tabs.Owner);
			foreach (DesignElement tabPage in m_tabs)
			{
			    coll.Add(tabPage);
			}
			m_tabs.Clear();
			foreach (DesignElement tabPage2 in coll)
			{
				m_tabs.Add(tabPage2);
			}
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			// Clearing first leaves the new row as the only selection once it is selected, so the
			// grid shows it.
			listView1.SelectedItems.Clear();
			// Tries the localized tab-page prefix followed by 1, 2, 3 and so on; if the ids ending
			// in 1 and 2 are taken, the new tab gets the one ending in 3.
			int n = 1;
			while (!IsIdAvailable(Program.Language["UN_TabPage"] + n))
			{
				n++;
			}
			ListViewItem val = new ListViewItem(new string[2] { Program.Language["UN_TabPage"] + n, Program.Language["UN_TabPage"] + n })
			{
				Name = Program.Language["UN_TabPage"] + n
			};
			DesignTabPage tp = new DesignTabPage(val.Name);
			// A new tab starts with a text view whose text is its own id, matching both columns of
			// the row.
			tp.View = new View(ViewType.Text, tp.Id);
			val.Tag = tp;
			listView1.Items.Add(val);
			val.Selected = true;
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			// Removal only affects the list; the collection changes on Save.
			if (listView1.SelectedItems.Count > 0)
			{
				int selectedIndex = listView1.SelectedItems[0].Index;
				listView1.SelectedItems[0].Remove();
				// The row after the removed one slides into selectedIndex; when the last row was
				// removed the index steps back, e.g. removing index 2 of 3 rows selects index 1,
				// and removing the only row gives -1 and selects nothing.
				if (selectedIndex >= listView1.Items.Count)
				{
					selectedIndex--;
				}
				if (selectedIndex >= 0)
				{
					listView1.Items[selectedIndex].Selected = true;
				}
			}
		}

		private void btnUp_Click(object sender, EventArgs e)
		{
			if (listView1.SelectedItems.Count > 0)
			{
				ListViewItem item = listView1.SelectedItems[0];
				int index = item.Index;
				if (index > 0)
				{
					// Moves the row one place up by removing and reinserting it; BeginUpdate and
					// EndUpdate hold back repainting between the two steps. The top row stays
					// where it is.
					listView1.BeginUpdate();
					item.Remove();
					listView1.Items.Insert(index - 1, item);
					listView1.EndUpdate();
				}
			}
		}

		private void btnDown_Click(object sender, EventArgs e)
		{
			if (listView1.SelectedItems.Count > 0)
			{
				ListViewItem item = listView1.SelectedItems[0];
				int index = item.Index;
				// The last row cannot move down.
				if (index < listView1.Items.Count - 1)
				{
					listView1.BeginUpdate();
					item.Remove();
					listView1.Items.Insert(index + 1, item);
					listView1.EndUpdate();
				}
			}
		}

		private void listView1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (listView1.SelectedItems.Count > 0)
			{
				// The bag is cleared before reading the selected copy's properties so rows of the
				// earlier selection do not remain; with no selection the grid gets an empty bag.
				m_bag.Properties.Clear();
				m_bag.GetObjectProperties(listView1.SelectedItems[0].Tag);
				propertiesTabPage.SelectedObject = m_bag;
			}
			else
			{
				m_bag.Properties.Clear();
				propertiesTabPage.SelectedObject = m_bag;
			}
			// Moves the grid's focus to the name row.
			propertiesTabPage.SelectCell(Program.Language["Prop_Name"]);
		}

		private void Save()
		{
			// The collection takes the row tags in list order, so moves, additions and removals
			// made here become its order and content.
			m_tabs.Clear();
			foreach (ListViewItem item in listView1.Items)
			{
				m_tabs.Add(item.Tag as DesignTabPage);
			}
		}

		private void propertiesTabPage_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			if (listView1.SelectedItems.Count <= 0)
			{
			    return;
			}
			// Changes are told apart by comparing the row label with localized strings; labels
			// matching none of them are ignored.
			if (e.ChangedItem.Label == Program.Language["Prop_View"])
			{
                ((DesignTabPage)listView1.SelectedItems[0].Tag).View = (View)e.ChangedItem.Value;
                listView1.SelectedItems[0].SubItems[1].Text = ((View)e.ChangedItem.Value).ToString(ConfigurationDocument.Current.MainDictionaryRU, true);
			}
			else if (e.ChangedItem.Label == Program.Language["Prop_Name"])
			{
				// An empty or taken id is refused with a message, and the bag's id is set back to
				// the old value.
				if (string.IsNullOrEmpty((string)e.ChangedItem.Value))
				{
					WindowManager.ShowInformationMessage(Program.Language["UN_IdCanNotBeEmpty"], WindowManager.AdditionalInfoElementType.None);
					m_bag.SetId((string)e.OldValue);
				}
				else if (!IsIdAvailable((string)e.ChangedItem.Value))
				{
					WindowManager.ShowInformationMessage(Program.Language["UN_ExistNameMessage"], WindowManager.AdditionalInfoElementType.None);
					m_bag.SetId((string)e.OldValue);
				}
				else
				{
					((DesignTabPage)listView1.SelectedItems[0].Tag).Id = e.ChangedItem.Value.ToString();
					listView1.SelectedItems[0].SubItems[0].Text = e.ChangedItem.Value.ToString();
					// Name must follow the id so later IsIdAvailable checks see the new id and not
					// the old one.
					listView1.SelectedItems[0].Name = e.ChangedItem.Value.ToString();
				}
			}
			else if (e.ChangedItem.Label == Program.Language["Prop_Disabled"])
		    {
		        ((DesignTabPage) listView1.SelectedItems[0].Tag).Disabled = (bool)e.ChangedItem.Value;
		    }
			else
			{
				if (e.ChangedItem.Label != Program.Language["Prop_TabHeaderIcon"])
				{
					return;
				}
                ((DesignTabPage) listView1.SelectedItems[0].Tag).Icon = (IconPointer) e.ChangedItem.Value;
			}
		}

		public HelpCommand GetCommand()
		{
			// Help topic for this form, given through ISupportsContextHelp.
			return HelpCommand.CreateTopicCommand("TabsEditor");
		}

		private void TabsPropertiesForm_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is set in the designer, so F1 reaches this handler whichever control has
			// focus.
			if (e.KeyCode == Keys.F1)
			{
				MainForm.ShowHelp(this, this);
			}
		}
	}
}
