/*
 * A WinForms dialog that adds or edits one entry of the dictionaries held in
 * LanguageUtilities.Language objects. With no secondary language, it edits a code plus a Russian
 * and an English text and writes both main dictionaries. With a secondary language, it hides the
 * English box, locks the code and group, and writes only the secondary dictionary, taking group
 * structure from the Russian one. The text boxes switch between real line breaks and tabs and
 * their escaped forms \n and \t as the checkbox changes, and stored values are always escaped.
 * After the dialog closes, the caller reads Code and Flag.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Text.RegularExpressions;


namespace DictionariesControls
{
	public class AddAndEditForm : System.Windows.Forms.Form
    {
        #region Variables

        private System.ComponentModel.IContainer components;
        LanguageUtilities.Language _langRU;
        LanguageUtilities.Language _langENG;
        /// <summary>
        /// Null selects the two-language mode. Non-null selects the single-text mode that writes
        /// only this dictionary.
        /// </summary>
        LanguageUtilities.Language _langSecondary;//мова 3-го языка

        /// <summary>
        /// The text of tbValue as last seen by its TextChanged handler, before conversion.
        /// tbStringId_TextChanged auto-fills tbValue only while this is empty.
        /// </summary>
        private string _userStr;
        private string _userStrEng;
        private string _code;
        private string _prefix;
        /// <summary>
        /// True once the code-change warning has been shown or is not needed. Set in
        /// AddAndEditForm_Load.
        /// </summary>
        private bool _msgShow;

        /// <summary>
        /// Localized strings keyed by code. SetText fills it, and message boxes and the tooltip
        /// read from it.
        /// </summary>
        private Hashtable m_htTexts;

        #endregion

        #region Classes methods
        public AddAndEditForm(LanguageUtilities.Language langRU, LanguageUtilities.Language langENG, string selectGroup, bool flag, 
            LanguageUtilities.Language langSecondary, string prefix)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Hiding the English row and shrinking the form by that box's height leaves a single
            // text field.
            if (langSecondary != null)
            {
                tbValueEng.Visible = false;
                lblTextEng.Visible = false;
                this.Height -= tbValueEng.Height;
            }

            _langSecondary = langSecondary;
            // локализация
            m_htTexts = new Hashtable();
            // DefaultSetText reads _langSecondary to choose its label keys, so it must run after
            // the assignment above.
            DefaultSetText();
            if (_langSecondary != null)
            {
                tbStringId.Enabled = false;
                cbGroup.Enabled = false;
            }
            _userStr = "";
            _userStrEng = "";
            _langRU = langRU;
            _langENG = langENG;
            _code = String.Empty;

            // формируем список разделов. если редактирование, то ставим выделенный курсор на раздел, который был выделен во время вызова данной формы.
            _flag = -1;
            Prefix = prefix;
            string strGroup;
            int count;
            // Groups always come from the Russian dictionary. Each item is shown as "<code> text",
            // with the text taken from the secondary dictionary when one is given; that format is
            // what GetStrCodeSelectGroup parses back.
            string[] groups = _langRU.GetGroups();
            for (int i = 0; i < groups.Length; i++)
            {
                if (_langSecondary != null)
                {
                    if (_langSecondary.IsExist(groups[i]))
                    {
                        strGroup = "<" + groups[i] + "> " + _langSecondary[groups[i]];
                    }
                    else
                    {
                        strGroup = "<" + groups[i] + "> ";
                    }
                }
                else
                {
                    strGroup = "<" + groups[i] + "> " + _langRU[groups[i]];
                }
                count = cbGroup.Items.Add(strGroup);
                // Preselects the group the caller passed in. If none matches, nothing is selected,
                // and new entries become top-level groups.
                if (groups[i]== selectGroup)
                {
                    cbGroup.SelectedIndex = count;
                }
            }

            System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
            // Relies on DefaultSetText having stored this key already; an absent key would make
            // ToString fail here.
            toolTip.SetToolTip(btnAutoGenerate, m_htTexts["DictView9_uniqueCode"].ToString());
  
            // Checked is set before the handlers below are attached, so the initial state triggers
            // no conversion. Later toggles re-run the conversion on both boxes.
            chbIsShowSpecSymbols.Checked = flag;
            chbIsShowSpecSymbols.CheckedChanged += new EventHandler(tbValue_TextChanged);
            chbIsShowSpecSymbols.CheckedChanged += new EventHandler(tbValueEng_TextChanged);
		}

        /// <summary>
        /// Rewrites the box so it shows either real control characters (checkbox off) or escaped \n
        /// and \t (checkbox on), then moves the caret by the change in length.
        /// </summary>
        private void tbValue_TextChanged(object sender, System.EventArgs e)
        {
            _userStr = tbValue.Text;
            int number = tbValue.SelectionStart;
            string text = tbValue.Text;
            int textLengthOld = text.Length;
            if (!this.chbIsShowSpecSymbols.Checked)
            {
                // Escaped \n (2 chars) becomes CR LF (2 chars), so the length is unchanged.
                // Escaped \t (2 chars) becomes one tab, so the caret moves back 1: "a\t" with the
                // caret at 3 becomes "a" plus a tab with the caret at 2.
                text = text.Replace(@"\n", "\r\n");
                text = text.Replace(@"\t", "\t");
            }
            else
            {
                text = text.Replace("\n", @"\n");
                // A typed Enter is CR LF. The previous replace turns it into CR followed by an
                // escaped \n, and this step drops the CR, so the 2 real characters become the
                // 2-char escape "\n".
                text = text.Replace("\r\\n", @"\n");
                text = text.Replace("\t", @"\t");
            }
            tbValue.Text = text;
            // Clamps the caret at 0 when the text shrinks past it.
            if (number + (text.Length - textLengthOld) > 0)
                tbValue.SelectionStart = number + (text.Length - textLengthOld);
            else
                tbValue.SelectionStart = 0;
        }

        /// <summary>
        /// Same conversion as tbValue_TextChanged, applied to the English box.
        /// </summary>
        private void tbValueEng_TextChanged(object sender, System.EventArgs e)
        {
            _userStrEng = tbValueEng.Text;
            int number = tbValueEng.SelectionStart;
            string text = tbValueEng.Text;
            int textLengthOld = text.Length;
            if (!this.chbIsShowSpecSymbols.Checked)
            {
                text = text.Replace(@"\n", "\r\n");
                text = text.Replace(@"\t", "\t");
            }
            else
            {
                text = text.Replace("\n", @"\n");
                text = text.Replace("\r\\n", @"\n");
                text = text.Replace("\t", @"\t");
            }
            tbValueEng.Text = text;
            if (number + (text.Length - textLengthOld) > 0)
                tbValueEng.SelectionStart = number + (text.Length - textLengthOld);
            else
                tbValueEng.SelectionStart = 0;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Prepended by GetUniqueStringId when the given id does not already match prefix plus
        /// name.
        /// </summary>
        public string Prefix
        {
            get { return _prefix; }
            set { _prefix = value; }
        }

		private int _flag;
		/// <summary>
		/// -1 until something is written. It becomes 1 after a change to an existing entry or any
		/// secondary write, and 2 after a new entry is added to a main dictionary.
		/// </summary>
		public int Flag
		{
			get
			{
				return this._flag;
			}
		}

		/// <summary>
		/// Set only in btnOk_Click after validation passes; it stays empty if the dialog is
		/// cancelled.
		/// </summary>
		public string Code
		{
			get
			{
				return this._code;
			}
		}

        #endregion

		#region Buttons events

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

        /// <summary>
        /// Выбор раздела
        /// </summary>
		private void comboChapter_SelectedIndexChanged(object sender, EventArgs e)
		{
			char[] chrSchetchuhk = {' ', '<', '>' };
			if (cbGroup.Items[cbGroup.SelectedIndex].ToString() != "")
			{
				string groupCode=cbGroup.Items[cbGroup.SelectedIndex].ToString().Split(chrSchetchuhk)[1];
			}
		}
        // Определение выбранного раздела
        private string GetStrCodeSelectGroup()
        {
            char[] chrSchetchuhk = { ' ', '<', '>' };
            string strGroupCode = String.Empty;
            // определяем выбранный раздел
            if (cbGroup.SelectedIndex!=-1 && cbGroup.Items[cbGroup.SelectedIndex].ToString() != "")
            {
                // Splitting "<Menu> File" on space, '<' and '>' gives "", "Menu", "", "File", so
                // element 1 is the group code.
                strGroupCode = cbGroup.Items[cbGroup.SelectedIndex].ToString().Split(chrSchetchuhk)[1];
            }
            return strGroupCode;
        }

        /// <summary>
        /// On success it writes the dictionaries and closes. Any exception, including validation
        /// messages thrown on purpose, is shown in a box and the dialog stays open.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            try
            {
                #region Проверки
                if (tbStringId.Text == "" || tbValue.Text == "" || (_langSecondary == null && tbValueEng.Text == ""))
                {
                    // In secondary mode, empty fields close the dialog without writing anything,
                    // so Flag stays -1.
                    if (_langSecondary != null)
                    {
                        this.Close();
                        return;
                    }
                    else
                    {
                        throw new Exception((string)m_htTexts["DictView9_warningNotFill"]);
                    }
                }
                #endregion

                this._code = tbStringId.Text;

                string newValueRU = tbValue.Text;
                // Uses the same escaping as the checkbox-on view, so the stored value is identical
                // whichever view the user was in.
                newValueRU = newValueRU.Replace("\n", @"\n");
                newValueRU = newValueRU.Replace("\r\\n", @"\n");
                newValueRU = newValueRU.Replace("\t", @"\t");

                #region Changing or add non-RU dictionarry

                if (_langSecondary != null)
                {
                    addIntoLangSecondary(_code, newValueRU);
                }

                #endregion

                else
                {
                    //язык Ru

                    #region LanguageName.RU

                    string newValueENG = tbValueEng.Text;
                    newValueENG = newValueENG.Replace("\n", @"\n");
                    newValueENG = newValueENG.Replace("\r\\n", @"\n");
                    newValueENG = newValueENG.Replace("\t", @"\t");

                    // проверка - в случае одинаковых индентификаторов в русском словаре
                    addIntoLangMain(ref _langRU, _code, newValueRU);
                    addIntoLangMain(ref _langENG, _code, newValueENG);

                    #endregion
                }

                    this.Close();
            }
            catch (Exception ex)
            {
                // The caption and any thrown validation text come from m_htTexts.
                MessageBox.Show(ex.Message, (string)m_htTexts["DictView9_attention"]);
            }
        }

        #endregion

        #region Common methods
        /// <summary>
        // Добавка или смена для Языка
        /// </summary>
        private void addIntoLangSecondary(string code, string value)
        {
            #region LanguageName.RU+ ENG are same part
            // A new code that is itself a Russian group is added as a group. Otherwise its Russian
            // parent group is created in the secondary dictionary if absent, with empty text, and
            // the entry goes into it. An existing code just gets its value replaced. Flag is 1 in
            // every branch.
            if (_langSecondary.IsExist(code) == false)
            {
                if (_langRU.IsGroup(code))
                {
                    _langSecondary.AddGroup(code, value);
                }
                else
                {
                    if (_langSecondary.IsExist(_langRU.GetStrCodeGroup(code)) == false)
                    {//если нет группы, то создаем
                        _langSecondary.AddGroup(_langRU.GetStrCodeGroup(code), String.Empty);
                    }
                    _langSecondary.AddIntoGroup(code, value, _langRU.GetStrCodeGroup(code));
                }
            }
            else
            {
                _langSecondary.ChangeAtStrCode(code, value);
            }
            _flag = 1;
            #endregion
        }

        /// <summary>
        /// Works on whichever main dictionary is passed. Its code path depends on _oldStrCode, the
        /// code the dialog opened with.
        /// </summary>
        private void addIntoLangMain(ref LanguageUtilities.Language _lang, string code, string value)
        {
            // проверка - в случае одинаковых индентификаторов в русском словаре
            if (_lang.IsExist(code) && code != this._oldStrCode)
            {
                // A duplicate is rejected unless it is the entry being edited, so saving an
                // unchanged code is allowed.
                throw new Exception((string)m_htTexts["DictView9_warningItemAlready"]);
            }

            // смена кода
            if (_lang.IsExist(this._oldStrCode))
            {
                // Editing an existing entry renames it to the new code, then sets its value at the
                // new code, so the group is kept and the selected group is ignored.
                _lang.ChangeStrCode(this._oldStrCode, code);
                _lang.ChangeAtStrCode(code, value);
                _flag = 1;
                return;
            }

            string strCodeGroup = GetStrCodeSelectGroup();
            // A new entry goes into the selected group. With no group selected, or when the code
            // equals the group's own code, it is added as a top-level group.
            if (strCodeGroup != String.Empty &&
                code != strCodeGroup)
            {
                _lang.AddIntoGroup(code, value, strCodeGroup);
            }
            else
            {
                _lang.AddGroup(code, value);
            }
            _flag = 2;
        }
        #endregion

        /// <summary>
        /// Auto-fills tbValue with the stored text of an existing code, until the user has typed
        /// text of their own.
        /// </summary>
        private void tbStringId_TextChanged(object sender, System.EventArgs e)
        {
            string code = tbStringId.Text;
            if(_langRU.IsExist(code) && _userStr == "")
            {
                // The handler is detached so the auto-filled text is not recorded in _userStr;
                // otherwise the next id change would see user text and stop auto-filling.
                tbValue.TextChanged -= new EventHandler(tbValue_TextChanged);
                if (_langSecondary != null)
                {
                    if (_langSecondary.IsExist(code))
                    {
                        tbValue.Text = _langSecondary[code];
                    }
                    else
                    {
                        tbValue.Text = String.Empty;
                    }
                }
                else
                {
                    tbValue.Text = _langRU[code];
                }
                tbValue.TextChanged += new EventHandler(tbValue_TextChanged);
            }
            else
            {
                // Assigning here fires tbValue_TextChanged, which reconverts the restored text.
                tbValue.Text = _userStr;
            }
        }

        /// <summary>
        /// Builds a free id from "Id" when the box is empty, otherwise from the typed id.
        /// </summary>
        private void btnAutoGenerate_Click(object sender, System.EventArgs e)
        {
            if (tbStringId.Text == "")
                tbStringId.Text = GetUniqueStringId("Id");
            else
                tbStringId.Text = GetUniqueStringId(tbStringId.Text);
        }

        /// <summary>
        /// Returns begStr (with Prefix added if no prefix-plus-name match is found) when it is free
        /// or is the code being edited. Otherwise it strips trailing digits and appends 1, 2, 3...
        /// until the Russian dictionary lacks the result. With Prefix "ui_", "Save" becomes
        /// "ui_Save", then "ui_Save1" if "ui_Save" exists.
        /// </summary>
        public string GetUniqueStringId(string begStr)
        {
            //если русское название передается и уже есть префикс, то добавим к нему имя в транслите
            System.Text.RegularExpressions.Regex regex =
                new System.Text.RegularExpressions.Regex(this.Prefix + "([А-Яа-яA-Za-z_0-9]+[А-Яа-яA-Za-z_]+)[0-9]*",
                System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled);
            System.Text.RegularExpressions.Match match = regex.Match(begStr);
            if (!match.Success)
            { begStr = this.Prefix + begStr; }
            if (begStr == _oldStrCode) return begStr;
            //еще раз проверим:
            //если идентификатор уже существует в словаре, то вычислим его базовую
            //часть (без цифр в конце) и создадим на ее базе новый идентификатор
            if (!_langRU.IsExist(begStr)) return begStr;

            // The first group must end in a letter or underscore, so greedy matching leaves
            // trailing digits outside it: "Btn12" gives "Btn". It needs at least 2 characters
            // before the digits.
            regex =
                new System.Text.RegularExpressions.Regex("([А-Яа-яA-Za-z_0-9]+[А-Яа-яA-Za-z_]+)[0-9]*",
                System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled);
            match = regex.Match(begStr);
            if (match.Success)
                begStr = match.Result("$1");
            else
            {
                //но может быть префикса изначально и не будет, тогда просто выкинем цифры
                regex =
                    new System.Text.RegularExpressions.Regex("([А-Яа-яA-Za-z_]+)[0-9]*",
                    System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled);
                match = regex.Match(begStr);
                if (match.Success)
                {
                    begStr = match.Result("$1");
                }
            }
            //теперь begStr содержит базу идентификатора
            string resStr;
            int i = 1;
            while (true)
            {
                resStr = begStr + i.ToString();
                // Reaching the edited entry's own code also counts as free.
                if (_langRU.IsExist(resStr) == false || resStr == _oldStrCode)
                {
                    return resStr;
                }
                i++;
            }
        }
        /// <summary>
        /// The code shown when the form loaded, so callers must set tbStringId.Text before showing
        /// the dialog. It lets an edit keep or reuse its own code.
        /// </summary>
        string _oldStrCode;
        private void AddAndEditForm_Load(object sender, EventArgs e)
        {
            _oldStrCode = this.tbStringId.Text;
            // Only an existing code needs the one-time warning about changing it.
            if (_langRU.IsExist(this.tbStringId.Text))
            {
                _msgShow = false;
            }
            else
            {
                _msgShow = true;
            }
        }

        /// <summary>
        /// Any key, navigation keys included, triggers the warning once per dialog.
        /// </summary>
        private void tbStringId_KeyDown(object sender, KeyEventArgs e)
        {
            if (!_msgShow)
            {
                MessageBox.Show((string)m_htTexts["DictView9_warningEditCode"], (string)m_htTexts["DictView9_attention"],
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                _msgShow = true;
            }
        }

        #region Locale
        /// <summary>
        /// Russian defaults. SetText can be called afterwards to override any of them.
        /// </summary>
        private void DefaultSetText() 
        {
            SetText("DictView9_id", "Id");
            SetText("DictView9_showSymbol", "Отображать служебные символы");
            SetText("DictView9_editDictionary", "Редактирование словаря");
            SetText("DictView9_group", "Раздел");
            SetText("DictView9_ok", "Ок");
            SetText("DictView9_cancel", "Отмена");

            // The two-language mode labels both text boxes, and the secondary mode uses one plain
            // text label.
            if (_langSecondary == null)
            {
                SetText("DictView9_textRU", "Текст (RU)");
                SetText("DictView9_textENG", "Текст (ENG)");
            }
            else 
            {
                SetText("DictView9_text", "Текст");
            }

            SetText("DictView9_attention", "Внимание");
            SetText("DictView9_warningEditCode", "Внимание! \nИзменение кода может привести к некорректной работе подчиненных словарей!");
            SetText("DictView9_warningNotFill", "Не заполнены поля");
            SetText("DictView9_uniqueCode", "Уникальный код");
            SetText("DictView9_warningItemAlready", "Запись с таким кодом уже есть в словаре");
            
        }

        /// <summary>
        /// Запоминание текстовок, доля локализации
        /// </summary>
        public void SetText(string code, string text)
        {
            // Every key is stored. Only known keys also update a control, and "DictView9_text" and
            // "DictView9_textRU" both set lblText.
            m_htTexts[code] = text;

            if (code == "DictView9_id")
                this.lblId.Text = text;
            else if (code == "DictView9_showSymbol")
                this.chbIsShowSpecSymbols.Text = text;
            else if (code == "DictView9_editDictionary")
                this.Text = text;
            else if (code == "DictView9_group")
                this.lblChapter.Text = text;
            else if (code == "DictView9_ok")
                this.btnOk.Text = text;
            else if (code == "DictView9_cancel")
                this.btnCancel.Text = text;
            else if (code == "DictView9_text")            
                this.lblText.Text = text;
            else if (code == "DictView9_textENG")
                this.lblTextEng.Text = text;
            else if (code == "DictView9_textRU")
                this.lblText.Text = text;
        }

        #endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Designer created code

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblText;
        /// <summary>
        /// Public so the caller can prefill the value, id, group and checkbox before the dialog is
        /// shown.
        /// </summary>
        public System.Windows.Forms.TextBox tbValue;
        private System.Windows.Forms.Label lblChapter;
        public System.Windows.Forms.ComboBox cbGroup;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TableLayoutPanel tlPanel;
        private System.Windows.Forms.Label lblId;
        public System.Windows.Forms.TextBox tbStringId;
        private System.Windows.Forms.Button btnAutoGenerate;
        private System.Windows.Forms.Panel pnlButtons;
        public System.Windows.Forms.CheckBox chbIsShowSpecSymbols;
        private System.Windows.Forms.Label lblTextEng;
        public System.Windows.Forms.TextBox tbValueEng;

        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddAndEditForm));
            this.btnOk = new System.Windows.Forms.Button();
            this.lblText = new System.Windows.Forms.Label();
            this.tbValue = new System.Windows.Forms.TextBox();
            this.lblChapter = new System.Windows.Forms.Label();
            this.cbGroup = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tlPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tbValueEng = new System.Windows.Forms.TextBox();
            this.lblTextEng = new System.Windows.Forms.Label();
            this.lblId = new System.Windows.Forms.Label();
            this.tbStringId = new System.Windows.Forms.TextBox();
            this.btnAutoGenerate = new System.Windows.Forms.Button();
            this.chbIsShowSpecSymbols = new System.Windows.Forms.CheckBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.tlPanel.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(1, 0);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblText
            // 
            this.lblText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblText.AutoSize = true;
            this.lblText.Location = new System.Drawing.Point(3, 79);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(55, 13);
            this.lblText.TabIndex = 3;
            this.lblText.Text = "Text :";
            // 
            // tbValue
            // 
            this.tlPanel.SetColumnSpan(this.tbValue, 4);
            this.tbValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbValue.Location = new System.Drawing.Point(64, 57);
            this.tbValue.Multiline = true;
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new System.Drawing.Size(332, 57);
            this.tbValue.TabIndex = 0;
            this.tbValue.TextChanged += new System.EventHandler(this.tbValue_TextChanged);
            // 
            // lblChapter
            // 
            this.lblChapter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblChapter.AutoSize = true;
            this.lblChapter.Location = new System.Drawing.Point(3, 7);
            this.lblChapter.Name = "lblChapter";
            this.lblChapter.Size = new System.Drawing.Size(55, 13);
            this.lblChapter.TabIndex = 6;
            this.lblChapter.Text = "Chapter:";
            // 
            // cbGroup
            // 
            this.cbGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlPanel.SetColumnSpan(this.cbGroup, 4);
            this.cbGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGroup.FormattingEnabled = true;
            this.cbGroup.Location = new System.Drawing.Point(64, 3);
            this.cbGroup.Name = "cbGroup";
            this.cbGroup.Size = new System.Drawing.Size(332, 21);
            this.cbGroup.TabIndex = 3;
            this.cbGroup.SelectedIndexChanged += new System.EventHandler(this.comboChapter_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(105, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tlPanel
            // 
            this.tlPanel.AutoSize = true;
            this.tlPanel.ColumnCount = 5;
            this.tlPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15.31216F));
            this.tlPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.39524F));
            this.tlPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502125F));
            this.tlPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.39524F));
            this.tlPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.39524F));
            this.tlPanel.Controls.Add(this.tbValueEng, 0, 3);
            this.tlPanel.Controls.Add(this.lblTextEng, 0, 3);
            this.tlPanel.Controls.Add(this.lblChapter, 0, 0);
            this.tlPanel.Controls.Add(this.lblText, 0, 2);
            this.tlPanel.Controls.Add(this.lblId, 0, 1);
            this.tlPanel.Controls.Add(this.cbGroup, 1, 0);
            this.tlPanel.Controls.Add(this.tbValue, 1, 2);
            this.tlPanel.Controls.Add(this.tbStringId, 1, 1);
            this.tlPanel.Controls.Add(this.btnAutoGenerate, 2, 1);
            this.tlPanel.Controls.Add(this.chbIsShowSpecSymbols, 1, 4);
            this.tlPanel.Controls.Add(this.pnlButtons, 3, 5);
            this.tlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlPanel.Location = new System.Drawing.Point(0, 0);
            this.tlPanel.MaximumSize = new System.Drawing.Size(399, 239);
            this.tlPanel.MinimumSize = new System.Drawing.Size(399, 239);
            this.tlPanel.Name = "tlPanel";
            this.tlPanel.RowCount = 6;
            this.tlPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlPanel.Size = new System.Drawing.Size(399, 239);
            this.tlPanel.TabIndex = 0;
            // 
            // tbValueEng
            // 
            this.tlPanel.SetColumnSpan(this.tbValueEng, 4);
            this.tbValueEng.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbValueEng.Location = new System.Drawing.Point(64, 120);
            this.tbValueEng.Multiline = true;
            this.tbValueEng.Name = "tbValueEng";
            this.tbValueEng.Size = new System.Drawing.Size(332, 57);
            this.tbValueEng.TabIndex = 8;
            this.tbValueEng.TextChanged += new System.EventHandler(this.tbValueEng_TextChanged);
            // 
            // lblTextEng
            // 
            this.lblTextEng.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTextEng.AutoSize = true;
            this.lblTextEng.Location = new System.Drawing.Point(3, 135);
            this.lblTextEng.Name = "lblTextEng";
            this.lblTextEng.Size = new System.Drawing.Size(55, 26);
            this.lblTextEng.TabIndex = 7;
            this.lblTextEng.Text = "Text (ENG):";
            // 
            // lblId
            // 
            this.lblId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblId.AutoSize = true;
            this.lblId.Location = new System.Drawing.Point(3, 34);
            this.lblId.Name = "lblId";
            this.lblId.Size = new System.Drawing.Size(55, 13);
            this.lblId.TabIndex = 5;
            this.lblId.Text = "Id:";
            // 
            // tbStringId
            // 
            this.tbStringId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbStringId.Location = new System.Drawing.Point(64, 30);
            this.tbStringId.Name = "tbStringId";
            this.tbStringId.Size = new System.Drawing.Size(95, 20);
            this.tbStringId.TabIndex = 4;
            this.tbStringId.TextChanged += new System.EventHandler(this.tbStringId_TextChanged);
            this.tbStringId.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbStringId_KeyDown);
            // 
            // btnAutoGenerate
            // 
            this.btnAutoGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAutoGenerate.Location = new System.Drawing.Point(165, 30);
            this.btnAutoGenerate.Name = "btnAutoGenerate";
            this.btnAutoGenerate.Size = new System.Drawing.Size(27, 21);
            this.btnAutoGenerate.TabIndex = 5;
            this.btnAutoGenerate.Text = "=";
            this.btnAutoGenerate.UseVisualStyleBackColor = true;
            this.btnAutoGenerate.Click += new System.EventHandler(this.btnAutoGenerate_Click);
            // 
            // chbIsShowSpecSymbols
            // 
            this.chbIsShowSpecSymbols.AutoSize = true;
            this.tlPanel.SetColumnSpan(this.chbIsShowSpecSymbols, 4);
            this.chbIsShowSpecSymbols.Location = new System.Drawing.Point(64, 183);
            this.chbIsShowSpecSymbols.Name = "chbIsShowSpecSymbols";
            this.chbIsShowSpecSymbols.Size = new System.Drawing.Size(129, 17);
            this.chbIsShowSpecSymbols.TabIndex = 1;
            this.chbIsShowSpecSymbols.Text = "Show special symbols";
            this.chbIsShowSpecSymbols.UseVisualStyleBackColor = true;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlButtons.AutoSize = true;
            this.tlPanel.SetColumnSpan(this.pnlButtons, 2);
            this.pnlButtons.Controls.Add(this.btnOk);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Location = new System.Drawing.Point(202, 206);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(194, 26);
            this.pnlButtons.TabIndex = 2;
            // 
            // AddAndEditForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(399, 239);
            this.Controls.Add(this.tlPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddAndEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "s";
            this.Load += new System.EventHandler(this.AddAndEditForm_Load);
            this.tlPanel.ResumeLayout(false);
            this.tlPanel.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
