/*
 * Edits one print form as an MDI child window with two tab pages built at runtime: a layout
 * designer loaded from the form's Maket, and a code editor on the form's module file. SaveAll is
 * the only write path: it captures the designer's table into a new Maket assigned to the print
 * form and saves the editor text back to the module file, and closing the window always calls it.
 * Tab switches and window activation move focus to the editor and keep the MDI parent's status bar
 * cursor text in step. Notifications from the designer are re-raised through this form's own
 * Notification event.
 */
using System;
using System.Windows.Forms;
using Configurator.UI.Components.CodeEditor;
using Configurator.UI.Forms;
using System.Drawing;

namespace Configurator.Configuration.Components.PrintFormEditor
{
	public partial class PrintFormDesignerForm : MdiChildBase
	{
		public event NotificationDelegate Notification;

		private readonly PrintForm curPrintForm;

		private readonly APEditControl newEdit;

		private readonly ReportDesigner RepDsg;

		public PrintFormDesignerForm(PrintForm pf)
		{
			InitializeComponent();
			SetLanguage();

			curPrintForm = pf;

			// Replaces the localized caption that SetLanguage just set, so the window shows the
			// print form's Id.
			Text = pf.Id;

			RepDsg = new ReportDesigner();
			RepDsg.Dock = DockStyle.Fill;
			RepDsg.BackColor = Color.White;
			RepDsg.Name = "ReportDesigner";
			RepDsg.Notification += newTable_Notification;
			
			// The designer is filled from the print form's stored layout before either tab page
			// exists.
			RepDsg.LoadTable(curPrintForm.Mak);

            newEdit = new APEditControl();
            newEdit.Dock = DockStyle.Fill;
            PrintFormModule = new ConfigurationModule(pf.Id) { Module = pf.File };

			var TP1 = new TabPage();
			TP1.Text = @"Maket";
			TP1.Name = "tabPageMaket";
			TP1.Controls.Add(RepDsg);
			printFormTabControl.TabPages.Add(TP1);

			TP1 = new TabPage();
			TP1.Text = @"Module";
			TP1.Name = "tabPageModule";
			TP1.Controls.Add(newEdit);
			printFormTabControl.TabPages.Add(TP1);
			// Opened once the editor is inside this form, which it asks for its module.
			// The module file path is ModulesFolder joined with the print form's File name.
			newEdit.OpenFile(ConfigurationDocument.Current.ModulesFolder + "\\" + curPrintForm.File);

			newEdit.SelectionOrTextChanged += newEdit_SelectionOrTextChanged;
		}

		private void SetLanguage()
		{
			Text = Program.Language["PFE_Caption"];
		}

		void newEdit_SelectionOrTextChanged(object sender, EventArgs e)
		{
			// Cursor position is reported only while the module tab is selected; switching away
			// clears it in the tab handler below.
			if(printFormTabControl.SelectedTab.Name == "tabPageModule")
				SetStatusCursorPositionText("Ln: " + (newEdit.Line + 1) + "  Col: " + (newEdit.Column + 1) + "  Sel: " + newEdit.SelectionLength);
		}

		void SetStatusCursorPositionText(string Text)
		{
			// Without an MDI parent the text is dropped; with one, the parent must be a MainForm
			// or the cast throws.
			if (MdiParent != null)
				((MainForm)MdiParent).SetStatusCursorPositionText(Text);
		}

		private void newTable_Notification(object sender, EventArgs e)
		{
			// The designer must raise NotifEventArgs, since the arguments are cast before
			// forwarding; with no subscribers the notification is ignored.
			if (Notification != null)
				Notification(sender, (UI.Components.NotifEventArgs)e);
		}

		/// <summary>
		/// Puts the layout into the print form, which the configuration writes, and the module text
		/// into its file.
		/// </summary>
		public void SaveAll()
		{
			// A fresh Maket is filled each save and replaces the print form's layout, instead of
			// the object loaded in the constructor being updated.
			var maket = new Maket();
			RepDsg.SaveTable(maket);
			curPrintForm.Mak = maket;
			newEdit.SaveFile(ConfigurationDocument.Current.ModulesFolder + "\\" + curPrintForm.File);
		}

		private void PrintFormDesignerForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing never prompts or cancels; both layout and module are written every time.
			SaveAll();
		}

		public string Module { get { return curPrintForm.File; } }

		/// <summary>
		/// The print form's module, whose structure the code editor keeps.
		/// </summary>
		public ConfigurationModule PrintFormModule { get; private set; }

		private void printFormTabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Leaving the module tab clears the status text; entering it gives the editor keyboard
			// focus.
			if(printFormTabControl.SelectedTab.Name != "tabPageModule")
			{
				SetStatusCursorPositionText("");
			}
			else
				newEdit.Focus();
		}

		private void PrintFormDesignerForm_Activated(object sender, EventArgs e)
		{
			if (printFormTabControl.SelectedTab.Name == "tabPageModule")
				newEdit.Focus();
		}


		public delegate void NotificationDelegate(object sender, UI.Components.NotifEventArgs e);
	}
}
