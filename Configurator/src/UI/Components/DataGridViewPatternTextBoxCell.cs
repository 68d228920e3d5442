using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using Configurator.UI.Components.PropertyGridEx;

namespace Configurator.UI.Components
{
    /// <summary>
    /// Provides a represention of a <see cref="System.Windows.Forms.DataGridViewColumn" /> that supports matching a given pattern
    /// </summary>
    public class DataGridViewPatternTextBoxCell : DataGridViewTextBoxCell
    {
        [DllImport("User32.dll")]
        public static extern bool GetCaretPos(out POINT lpPoint);
        [DllImport("User32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Triggers whenever someone interacts with the cell
        /// </summary>
        public override void InitializeEditingControl(int rowIndex, Object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            TextBox textBox = DataGridView.EditingControl as TextBox;

            textBox.SelectAll();
            if (textBox != null)
            {
                textBox.TextChanged += new EventHandler(textBox_TextChanged);
            }
        }

        /// <summary>
        /// Triggers whenever we're done interacting with this cell
        /// </summary>
        public override void DetachEditingControl()
        {
            TextBox textBox = DataGridView.EditingControl as TextBox;
            if (textBox != null)
            {
                // Removing a new delegate still works because delegates compare by target and
                // method.
                textBox.TextChanged -= new EventHandler(textBox_TextChanged);
            }
            _filterToolTip.Hide();
            base.DetachEditingControl();
        }

        InfoToolTip _filterToolTip =new InfoToolTip()
        {
            IsBalloon=true
        };
        string _BufferText = "";
        string _Pattern="";
        int _BufferIndex = 0;

        /// <summary>
        /// Catches every keystroke while in edit mode and checks for a case it's not in our filter pattern
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // Only edits in the current cell's own column are checked, because the handler stays
            // on the shared editing control.
            if (DataGridView != null)
                if ((DataGridView.CurrentCell != null) && (DataGridView.CurrentCell.OwningColumn == OwningColumn))
                {                                    
                    TextBox tb = sender as TextBox;
                    if (tb.Text.Length > 0)
                    {
                        // An empty pattern string, the default, matches anything.
                        if (Regex.IsMatch(tb.Text, _Pattern, 
                            RegexOptions.IgnoreCase)) //check against regex
                        {
                            _filterToolTip.Hide();
                            _BufferText = tb.Text;
                            POINT p;
                            GetCaretPos(out p);
                            // Message 0x00D7 is sent with the caret point packed into lParam and
                            // the result stored as the restore index for the next rejected edit.
                            _BufferIndex = (int)SendMessage(tb.Handle, 0x00D7, IntPtr.Zero, MakeLParam(p.x, p.y));
                        }
                        else //reset to known working state
                        {
                            // Rejected text is replaced by the last accepted text, which raises
                            // TextChanged again; that text matched before, so the nested call
                            // takes the accepting branch.
                            tb.Text = _BufferText;

                            tb.SelectionStart = (_BufferIndex);
                            tb.Focus();

                            if (!(string.IsNullOrEmpty(ErrorMessage))) //show error prompt
                            {

                                if (_filterToolTip.IsActive)
                                {
                                    // While the tooltip is visible, a repeat error only restarts
                                    // its timer rather than opening another balloon.
                                    _filterToolTip.ResetTimer(); //DON'T SPAM THE USER, SHOW ONLY ONE ERROR AT A TIME!
                                }
                                else
                                {
                                    // ErrorMessage is a key into Program.Language; the balloon
                                    // sits just below the text box and lasts 4000 ms.
                                    _filterToolTip.Show(Program.Language[ErrorMessage], (Control)sender, new Point(0, ((Control)sender).Height), 4000);
                                }
                            }
                        }
                    }else
                    {
                        //empty so we reset the history
                        _BufferText = "";
                        _BufferIndex = 0;
                    }
                }
        }

        /// <summary>
        /// Language independent error message that should be displayed after invalid input
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                _errorMessage = value;
            }
        }
        string _errorMessage;

        private static IntPtr MakeLParam(int wLow, int wHigh)
        {
            // Packs two 16-bit values: x=10, y=20 gives (20 << 16) | 10 = 0x0014000A; x is masked
            // to 16 bits, y is not.
            return (IntPtr)((wHigh << 16) | (wLow & 0xffff));
        }

        /// <summary>
        /// Regex pattern that user input must match
        /// </summary>
        public string Pattern
        {
            get
            {
                return _Pattern;
            }
            set
            {
                _Pattern = value;
            }
        }

        /// <summary>
        /// Clone must copy custom fields; DataGridView builds new rows and cells by cloning the
        /// template.
        /// </summary>
        public override Object Clone()
        {

            DataGridViewPatternTextBoxCell cell = (DataGridViewPatternTextBoxCell)base.Clone();
            cell.Pattern = Pattern;
            cell._BufferText = _BufferText;
            cell._BufferIndex = _BufferIndex;
            cell.ErrorMessage = ErrorMessage;
            return cell;
        }
    }
}
