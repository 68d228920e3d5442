/*
 * Edits a format string made of key=value terms, where each key has a Latin and a Cyrillic
 * spelling. The string constructor parses its input with FormatRegex and fills the text boxes,
 * check box and combo box. Value rebuilds the string from those controls in the same fixed key
 * order, so a parsed string round-trips. Both constructors set per-field input filters, so each
 * FilteredTextBox rejects keystrokes whose text breaks its pattern.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace Configurator.UI.Components.PropertyGridEx.Components
{
    /// <summary>
    /// Interaction logic for FormatEditor.xaml
    /// </summary>
    public partial class FormatEditor : UserControl
    {
        const string NdFilter = @"^\d*$";
        const string NdsFilter = @"^.?$";
        /// <summary>
        /// Allows comma-separated digit groups such as "3,2,". The trailing comma keeps the text
        /// valid while the next group is being typed.
        /// </summary>
        const string NgFilter = @"^(\d+,?)*$";
        /// <summary>
        /// Bars single quotes because these values are written between quotes and FormatRegex ends
        /// a quoted value at the first quote.
        /// </summary>
        const string NzFilter = @"^[^']*$";

        const string NdsDefault = ".";
        const string NgsDefault = " ";

        /// <summary>
        /// Every term is optional but must appear in this order; a reordered or unknown key makes
        /// the whole match fail. For example, "ND=10;NFD=2" yields ND "10" and NFD "2". NN takes
        /// only one digit from 0 to 4.
        /// </summary>
        const string FormatRegex = @"^((ND|ЧЦ)=(?<ND>\d+);?)?((NFD|ЧДЦ)=(?<NFD>\d+);?)?((NDS|ЧРД)=(?<NDS>.);?)?((NGS|ЧРГ)=(?<NGS>.);?)?((NZ|ЧН)='(?<NZ>[^']*)';?)?((NLZ|ЧВН)=(?<NLZ>.);?)?((NG|ЧГ)=(?<NG>(\d+,?)+);?)?((NN|ЧО)=(?<NN>[01234]);?)?((DF|ДФ)='(?<DF>[^']*)';?)?((BF|БЛ)='(?<BF>[^']*)';?)?((BT|БИ)='(?<BT>[^']*)')?$";
        public FormatEditor() {
            InitializeComponent();
            Nd.Filter = Nfd.Filter = NdFilter;
            Nds.Filter = Ngs.Filter = NdsFilter;
            // If a separator field is left blank, it refills with these values when it loses
            // focus.
            Nds.EmptyValue = ".";
            Ngs.EmptyValue = " ";
            Ng.Filter = NgFilter;
            Nz.Filter = Df.Filter = Bf.Filter = Bt.Filter = NzFilter;
        }

        public FormatEditor(string inputStr) {
            InitializeComponent();
            Nd.Filter = Nfd.Filter = NdFilter;
            Nds.Filter = Ngs.Filter = NdsFilter;
            Nds.EmptyValue = ".";
            Ngs.EmptyValue = " ";
            Ng.Filter = NgFilter;
            Nz.Filter = Df.Filter = Bf.Filter = Bt.Filter = NzFilter;
            var rg = new Regex(FormatRegex);
            // An empty string matches because every term is optional, so null input takes the
            // success branch with defaults.
            if (inputStr == null)
                inputStr = "";
            var m = rg.Match(inputStr);

            if (m.Success) {

                if (m.Groups["ND"].Success)
                    Nd.Text = m.Groups["ND"].Value;

                if (m.Groups["NFD"].Success)
                    Nfd.Text = m.Groups["NFD"].Value;

                // A missing separator falls back to "." and a missing group separator to a space.
                Nds.Text = (m.Groups["NDS"].Success && !String.IsNullOrEmpty(m.Groups["NDS"].Value))
                    ? m.Groups["NDS"].Value
                    : ".";
                Ngs.Text = (m.Groups["NGS"].Success && !String.IsNullOrEmpty(m.Groups["NGS"].Value))
                    ? m.Groups["NGS"].Value
                    : " ";

                if (m.Groups["NZ"].Success)
                    Nz.Text = m.Groups["NZ"].Value;

                // Any single character other than "0" checks the box.
                Nlz.IsChecked = m.Groups["NLZ"].Success && !String.IsNullOrEmpty(m.Groups["NLZ"].Value) &&
                                m.Groups["NLZ"].Value != "0";

                if (m.Groups["NG"].Success)
                    Ng.Text = m.Groups["NG"].Value;

                // The digit maps directly to the combo index, and a missing term selects index 1.
                Nn.SelectedIndex = (m.Groups["NN"].Success && !String.IsNullOrEmpty(m.Groups["NN"].Value))
                           ? Convert.ToInt32(m.Groups["NN"].Value)
                           : 1;

                if (m.Groups["DF"].Success)
                    Df.Text = m.Groups["DF"].Value;

                if (m.Groups["BF"].Success)
                    Bf.Text = m.Groups["BF"].Value;

                if (m.Groups["BT"].Success)
                    Bt.Text = m.Groups["BT"].Value;
            }
            else {
                // Input that does not match leaves every other field blank.
                Nds.Text = ".";
                Ngs.Text = " ";
                Nlz.IsChecked = false;
                Nn.SelectedIndex = 1;
            }
        }

        public string Value
        {
            get
            {
                // The key spelling follows the current syntax-language setting.
                bool isRussian = Configurator.Utils.Settings.Current.SyntaxLanguage == Configurator.Utils.SyntaxLanguage.Russian;
                var sb = new StringBuilder("");
                string formatTerm;
                if (!String.IsNullOrEmpty(Nd.Text)) {
                    formatTerm = isRussian ? "ЧЦ" : "ND";
                    sb.Append(String.Format("{0}={1}", formatTerm, Nd.Text));
                }
                if (!String.IsNullOrEmpty(Nfd.Text)) {
                    // A ';' is added only when an earlier term was written.
                    if (sb.Length > 0)
                        sb.Append(';');
                    formatTerm = isRussian ? "ЧДЦ" : "NFD";
                    sb.Append(String.Format("{0}={1}", formatTerm, Nfd.Text));
                }
                if (!String.IsNullOrEmpty(Nds.Text)) {
                    if (sb.Length > 0)
                        sb.Append(';');
                    formatTerm = isRussian ? "ЧРД" : "NDS";
                    sb.Append(String.Format("{0}={1}", formatTerm, Nds.Text));
                }
                if (!String.IsNullOrEmpty(Ngs.Text)) {
                    if (sb.Length > 0)
                        sb.Append(';');
                    formatTerm = isRussian ? "ЧРГ" : "NGS";
                    sb.Append(String.Format("{0}={1}", formatTerm, Ngs.Text));
                }
                if (!String.IsNullOrEmpty(Nz.Text)) {
                    if (sb.Length > 0)
                        sb.Append(';');
                    formatTerm = isRussian ? "ЧН" : "NZ";
                    sb.Append(String.Format("{0}='{1}'", formatTerm, Nz.Text));
                }
                // NLZ is always written, so every later term prepends its ';' unconditionally.
                if (sb.Length > 0)
                    sb.Append(';');
                string value = (Nlz.IsChecked == true) ? "1" : "0";
                formatTerm = isRussian ? "ЧВН" : "NLZ";
                sb.Append(String.Format("{0}={1}", formatTerm, value));

                if (!String.IsNullOrEmpty(Ng.Text)) {
                    formatTerm = isRussian ? "ЧГ" : "NG";
                    sb.Append(String.Format(";{0}={1}", formatTerm, Ng.Text));
                }
                formatTerm = isRussian ? "ЧО" : "NN";
                // NN is always written. With Nd "10", default separators, NLZ unchecked, NN 1 and
                // English keys, the result is "ND=10;NDS=.;NGS= ;NLZ=0;NN=1".
                sb.Append(String.Format(";{0}={1}", formatTerm, Nn.SelectedIndex));
                if (!String.IsNullOrEmpty(Df.Text)) {
                    formatTerm = isRussian ? "ДФ" : "DF";
                    sb.Append(String.Format(";{0}='{1}'", formatTerm, Df.Text));
                }
                if (!String.IsNullOrEmpty(Bf.Text)) {
                    formatTerm = isRussian ? "БЛ" : "BF";
                    sb.Append(String.Format(";{0}='{1}'", formatTerm, Bf.Text));
                }
                if (!String.IsNullOrEmpty(Bt.Text)) {
                    formatTerm = isRussian ? "БИ" : "BT";
                    sb.Append(String.Format(";{0}='{1}'", formatTerm, Bt.Text));
                }
                return sb.ToString();
            }
        }
    }
}
