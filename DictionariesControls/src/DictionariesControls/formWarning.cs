using System.Drawing;
using System.Windows.Forms;

namespace DictionariesControls
{
    /// <summary>
    /// Asks whether a secondary dictionary that does not match the main one should be corrected; lists
    /// the mismatches (p_sWarning) and keeps the answer in p_bAnswer.
    /// </summary>
    internal class formWarning : Form
    {
        private readonly Label lblQuestion = new Label();
        private readonly TextBox txtWarning = new TextBox();
        private readonly Button btnYes = new Button();
        private readonly Button btnNo = new Button();

        public formWarning()
        {
            Size = new Size(520, 360);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;

            lblQuestion.SetBounds(12, 12, 480, 36);
            txtWarning.SetBounds(12, 52, 480, 220);
            txtWarning.Multiline = true;
            txtWarning.ReadOnly = true;
            txtWarning.ScrollBars = ScrollBars.Both;
            btnYes.SetBounds(316, 284, 84, 26);
            btnYes.DialogResult = DialogResult.Yes;
            btnNo.SetBounds(408, 284, 84, 26);
            btnNo.DialogResult = DialogResult.No;
            Controls.AddRange(new Control[] { lblQuestion, txtWarning, btnYes, btnNo });
            AcceptButton = btnYes;
            CancelButton = btnNo;
        }

        /// <summary>The list of mismatches shown to the user.</summary>
        public string p_sWarning
        {
            set { txtWarning.Text = value; }
        }

        /// <summary>True when the user agreed to correct the secondary dictionary.</summary>
        public bool p_bAnswer
        {
            get { return DialogResult == DialogResult.Yes; }
        }

        public void SetText(string code, string text)
        {
            if (code == "DictView9_attention")
                Text = text;
            else if (code == "DictView9_formWarningYes")
                btnYes.Text = text;
            else if (code == "DictView9_formWarningNo")
                btnNo.Text = text;
            else if (code == "DictView9_UncorrectSubLanguage")
                lblQuestion.Text = text;
            else if (code == "DictView9_AnswerCorrectingSubLanguage")
                lblQuestion.Text += (lblQuestion.Text.Length > 0 ? " " : "") + text;
        }
    }
}
