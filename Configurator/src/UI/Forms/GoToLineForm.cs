/*
 * A small dialog that asks for a line number. The text box is configured with a digits-only
 * pattern, and Ok is enabled only while it is non-empty. Ok sets DialogResult.OK, and the caller
 * then reads LineNumber. Assigning Language relabels the buttons and the caption.
 */
using System;
using System.Windows.Forms;
using Configurator.UI.Components;
using LanguageUtilities;

namespace Configurator.UI.Forms
{
  public partial class GoToLineForm : Form
  {
    public GoToLineForm()
    {
      InitializeComponent();
    }

    private Language m_Language;
    public Language Language
    {
      get { return this.m_Language; }
      set
      {
        this.m_Language = value;
        SetComponentText();
      }
    }

    private void SetComponentText()
    {
      // A null Language keeps the designer texts.
      if (m_Language != null)
      {
        this.btnOk.Text = m_Language["btnOk"];
        this.btnCancel.Text = m_Language["btnCancel"];
        this.Text = m_Language["GoToLineFormCaption"];
      }
    }

    public int LineNumber
    {
      get
      {
        int lineNumber = 0;
        // Text that does not fit an int, such as "99999999999", gives int.MaxValue instead of
        // throwing.
        if (!int.TryParse(this.tbLineNumber.Text, out lineNumber))
          return int.MaxValue;
        return lineNumber;
      }
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
    }

    private void tbLineNumber_TextChanged(object sender, EventArgs e)
    {
      btnOk.Enabled = tbLineNumber.Text.Length > 0;
    }

    private void GoToLineForm_Load(object sender, EventArgs e)
    {
      // This centres the dialog over the main window. For example, if the main window has Left 100
      // and Width 800 and this dialog has Width 300, then Left is 100 + 250 = 350.
      this.Left = MainForm.Current.Left + (MainForm.Current.Width - this.Width) / 2;
      this.Top = MainForm.Current.Top + (MainForm.Current.Height - this.Height) / 2;
    }
  }
}
