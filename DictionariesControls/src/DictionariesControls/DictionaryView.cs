using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using LanguageUtilities;


namespace DictionariesControls
{
    /// <summary>
    /// A user control that owns the list, the filter box, the hide-translated check box and the
    /// context menu, and keeps the dictionaries it is given in sync with what the list shows.
    /// </summary>
    public class DictionaryView : UserControl
    {
        #region [Для работы с заголовком].
        
        /// <summary>
        /// The signature matches HeaderWndProc, so that method can be handed around as an instance
        /// of this delegate.
        /// </summary>
        public delegate void CallbackDelegate(ref Message m);
        

        // The message filter object.
        private MessFilter _messFilter;

        /// <summary>
        /// Used with command 5 on the list's handle to get the window handle that the message
        /// filter is built for.
        /// </summary>
        [DllImport("user32.dll")]
		private static extern IntPtr GetWindow(IntPtr handle, uint cmd);

		[DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr handle, int index, int newLong);

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr handle);

        /// <summary>
        /// The Win32 erase-background message; its WParam carries the device context to paint into.
        /// </summary>
        const int WM_ERASEBKGND = 0x0014;

        /// <summary>
        /// Paints the whole client rectangle of the control aqua when an erase-background message
        /// arrives; every other message passes through untouched.
        /// </summary>
        private void HeaderWndProc(ref Message m)
        {
            if (m.Msg == WM_ERASEBKGND)
            {
                Graphics g;
                // For this message WParam is the device context handle, so Graphics draws straight
                // onto the window being erased.
                g = Graphics.FromHdc(m.WParam);
                IntPtr pHeader = GetWindow(DicView.Handle, 5);
                Rectangle Rec = this.ClientRectangle;
                g.FillRectangle(Brushes.Aqua, Rec);
            }           
        }

        #endregion

        #region [Свойства].
        /// <summary>
        /// Прзнак изменения содержимого словаря. 
        /// По умолчанию = false
        /// </summary>
        public bool p_bIsContentChanged
        {
            // Set to true by Language_ContentChange whenever an attached dictionary raises
            // OnContentChanged; nothing in this control sets it back to false.
            get { return m_bIsContentChanged; }
        }

        /// <summary>
        /// Passed unchanged to every AddAndEditForm this control opens; FillRU and FillENG
        /// overwrite it with the prefix they receive.
        /// </summary>
        public string Prefix
        {
            get
            {
                return _prefix;
            }
            set
            {
                _prefix = value;
            }
        }

        /// <summary>
        /// Text prefilled into the value box of the add dialogs and cleared after them; on Load a
        /// non-empty value makes FindItem look for a row with this exact main text.
        /// </summary>
        public string TempValue
        {
            get 
            {
                return _tempValue;
            }
            set 
            { 
                _tempValue = value; 
            }
        }

        /// <summary>
        /// A null value is stored at once and secondary mode is switched off. A non-null value is
        /// taken only when a main dictionary is present and the control is editable; in read-only
        /// mode or with no main dictionary it is ignored and the old value stays.
        /// </summary>
        public Language LangSecondary
        {
            set 
            {
                if (value == null)
                {
                    _langSecondary = value;
                    UnSetSecondaryLanguage();
                    return;
                }
                if (_langRU != null && !ReadOnly)
                {//Если словарь уже заполнен и в режиме редактирования
                    // A dictionary marked Main cannot act as the secondary one, so it is refused
                    // with a warning and the old value is kept.
                    if (value.Main)
                    {//Если выбрали язык отличный от вторичного
                        MessageBox.Show(m_lang["DictView9_warningIsNotSubLanguage"], m_lang["DictView9_attention"].ToString());
                        return;
                    }
                    _langSecondary = value;
                    // The check may show a warning dialog and, if the user agrees, reshape the
                    // secondary dictionary to match the main one before returning true.
                    if (CheckCorrectSecondaryLanguage())
                    {
                        // Order matters: clearing the menu state first and unchecking
                        // tsmiSecondary makes the secondary click handler's condition true, so it
                        // switches to secondary mode and shows the extra columns, then
                        // SetSecondaryLanguage puts the two optional items back into the menu.
                        UnSetSecondaryLanguage();
                        tsmiSecondary.Checked = false;
                        secondaryToolStripMenuItem_Click(tsmiSecondary, EventArgs.Empty);
                        SetSecondaryLanguage();
                        tsmiSecondary.Enabled = true;
                    }
                    else
                    {
                        // The user refused the correction, so the mismatching dictionary is
                        // dropped and secondary mode is turned off.
                        _langSecondary = null;
                        UnSetSecondaryLanguage();
                    }
                }
            }
            get { return _langSecondary; }
        }

        /// <summary>
        /// The setter stores the code only when SetSelect reports success, which happens whenever
        /// the list has rows; if the code is absent the first row gets selected, yet the requested
        /// code is still stored.
        /// </summary>
        public string StrCode
        {
            get { return _strCode; }
            set { if (SetSelect(value)) _strCode = value; }
        }

        /// <summary>
        /// Returns the Lang name of the main dictionary, or an empty string when no main dictionary
        /// is attached.
        /// </summary>
        public string NameMasterLanguage
        {
            get
            {
                if (_langRU != null)
                    return _langRU.Lang;
                return string.Empty;
            }
        }

        /// <summary>
        /// With no main dictionary the control is always read-only; a dictionary marked Main
        /// accepts the requested value; a non-main dictionary refuses editing with a warning and
        /// stays read-only.
        /// </summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                if (_langRU == null)
                    _readOnly = true;
                else if (_langRU.Main == true)
                    _readOnly = value;
                else if (_langRU.Main == false && value == false)
                {
                    MessageBox.Show(m_lang["DictView9_warningIsNotMasterLanguage"], m_lang["DictView9_attention"]);
                    _readOnly = true;
                }
                // Entering read-only mode drops the secondary dictionary and EditOnlySecondary,
                // then switches the menus to the locked master view; leaving it re-enables the
                // menus.
                if (_readOnly)
                {
                    if (LangSecondary != null)
                        _langSecondary = null;
                    m_bEditOnlySecondary = false;
                    SetReadOnlyMode();
                }
                else
                    UnSetReadOnlyMode();
            }
        }

        /// <summary>
        /// Свойство, возвращающее строку текста выбранного элемента
        /// </summary>
        public string Text
        {
            // Returns the secondary translation of StrCode when a secondary dictionary is
            // attached, otherwise the main dictionary's text for it.
            get
            {
                if (LangSecondary != null)
                    return LangSecondary[this.StrCode];
                else
                    return _langRU[this.StrCode];                
            }
        }

        /// <summary>
        /// The flag is always stored; without a main dictionary nothing else happens. With a
        /// secondary dictionary it locks or unlocks the master menu item; without one, turning it
        /// on forces read-only mode.
        /// </summary>
        public bool EditOnlySecondary
        {
            get { return m_bEditOnlySecondary; }
            set
            {
                m_bEditOnlySecondary = value;
                if (_langRU == null)
                    return;
                if (LangSecondary != null)
                {
                    if (m_bEditOnlySecondary)
                        SetEditOnlySecondaryDictionary();
                    else
                        UnSetEditOnlySecondaryDictionary();
                }
                else
                {
                    if (m_bEditOnlySecondary)
                        ReadOnly = true;
                }
             }
        }

        public bool IsLangChanges
        {
            get { return m_bIsLangChanges; }
        }

        /// <summary>
        /// Passes straight through to the border style of the inner list.
        /// </summary>
        public System.Windows.Forms.BorderStyle InnerBorder
        {
            get 
            {
                return DicView.BorderStyle;
            }
            set
            {
                DicView.BorderStyle = value;
            }
        }

        /// <summary>
        /// Acts only when the value actually changes. Turning it on makes the header non-clickable
        /// and installs a message filter whose left-button events are turned back into column
        /// clicks; turning it off removes the filter and restores normal header clicks.
        /// </summary>
        public bool FlatHeader
        {
            get { return _flatHeader; }
            set
            {
                if (value != _flatHeader)
                {
                    _flatHeader = value;
                    if (_flatHeader)
                    {
                        DicView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
                        // Reading DicView.Handle creates the list's window if it does not exist
                        // yet, so the filter always gets a real handle.
                        _messFilter = new MessFilter(GetWindow(DicView.Handle, 5));
                        _messFilter.LButtonDown += new EventHandler(_messFilter_LButtonDown);
                        System.Windows.Forms.Application.AddMessageFilter(_messFilter);
                    }
                    else
                    {
                        System.Windows.Forms.Application.RemoveMessageFilter(_messFilter);
                        DicView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the click's X to a column, ignoring clicks within 8 pixels of a column's right
        /// border and 7 of its left one so border drags do not sort. With widths 100, 200, 200 and
        /// X = 150: first column ends at 100 and 150 &lt; 92 fails; second spans 100 to 300 and 107
        /// &lt; 150 &lt; 292, so column 1 is clicked. X = 95 matches no column and nothing happens.
        /// </summary>
        private void _messFilter_LButtonDown(Object sender, EventArgs e)
        {
            int ColumnWidth = 0;
            int ColumnPrevWidth = 0;
            // The cast requires the filter to raise this event with MouseEventArgs.
            int PosX = ((MouseEventArgs)e).X;

            int ColNum = -1;
            for (int i = 0; i < DicView.Columns.Count; i++)
            {
                ColumnWidth += DicView.Columns[i].Width;
                if (PosX < ColumnWidth - 8 && PosX > ColumnPrevWidth + 7)
                {
                    ColNum = i;
                    break;
                }
                ColumnPrevWidth += DicView.Columns[i].Width;
            }
            if (ColNum >-1)
            {
                ColumnClickEventArgs ev = new ColumnClickEventArgs(ColNum);
                DicView_ColumnClick(DicView, ev);
            }
        }

        /// <summary>
        /// The interface dictionary that supplies every caption and message; setting it relabels
        /// the menu, columns and controls through SetText.
        /// </summary>
        public Language Language
        {
            get { return m_lang; }
            set { m_lang = value; SetText(); }
        }

        /// <summary>
        /// Codes listed here get a grey row, a locked id field in the edit dialog and a disabled
        /// Delete item. The setter replaces the whole set; a duplicate in the input makes
        /// Dictionary.Add throw an ArgumentException. The getter returns the live key collection.
        /// </summary>
        public IEnumerable<string> PredefinedCodes
        {
            get
            {
                return _predefinedCodes.Keys;   
            }
            set
            {
                _predefinedCodes.Clear();
                foreach (string s in value)
                    _predefinedCodes.Add(s, s);
            }
        }

        /// <summary>
        /// True only while an add or edit dialog is open modally.
        /// </summary>
        public bool IsInEditMode
        {
            get;
            private set;
        }

        /// <summary>
        /// Stored in the filter text box, so setting it raises TextChanged, which rebuilds the list
        /// and fires FilterChanged.
        /// </summary>
        public string Filter
        {
            get
            {
                return txtFilter.Text;
            }
            set
            {
                txtFilter.Text = value;
            }
        }

        #endregion

        #region[Поля].
        private bool _flatHeader;
        private string _strCode;
        private string _tempValue;
        private string _prefix;
        private Language m_lang;
        /// <summary>
        /// The main dictionary; its groups and items decide which rows exist and in which order.
        /// </summary>
        private Language _langRU;
        /// <summary>
        /// The English companion dictionary, looked up by the same codes as the main one.
        /// </summary>
        private Language _langENG;
        /// <summary>
        /// The secondary dictionary; null when secondary mode is off.
        /// </summary>
        private Language _langSecondary;
        /// <summary>
        /// Remembers the special-symbols check box of the last add or edit dialog so the next
        /// dialog opens in the same state.
        /// </summary>
        private bool _isShow;
        private bool _readOnly;
        private bool m_bEditOnlySecondary;
        private bool _isLangFill;
        private bool m_bIsContentChanged;
        private bool m_bIsLangChanges;
        /// <summary>
        /// Orders groups and items in FillNewAttempt; its Column picks the sort key and is set by
        /// column clicks and reset when the view mode changes.
        /// </summary>
        private LangItemComparer _iLangComparer;

        /// <summary>
        /// Переменная для определения нужно упаковывать элементы или разворачивать
        /// </summary>
        private bool _isElementsFold = true;

        /// <summary>
        /// Массив содержит строковые константы для формата добавления/редактирования записи основного словаря
        /// </summary>
        private readonly string[] m_arrStrAddFormMain = { 
                                                            "DictView9_id",
                                                            "DictView9_showSymbol",
                                                            "DictView9_number",
                                                            "DictView9_editDictionary",
                                                            "DictView9_group",
                                                            "DictView9_ok", 
                                                            "DictView9_cancel",
                                                            "DictView9_textRU",
                                                            "DictView9_textENG",
                                                            "DictView9_attention",
                                                            "DictView9_warningEditCode",
                                                            "DictView9_warningNotFill",
                                                            "DictView9_uniqueCode",
                                                            "DictView9_warningItemAlready",
                                                            "DictView9_warningUncorrectCompliance",
                                                            "DictView9_warningAbsentCompliance",
                                                            "DictView9_warningTextUncorrectCompliance",
                                                            "DictView9_warningCountUncorrectCompliance"
                                                        };
        
        /// <summary>
        /// Массив содержит строковые константы для формата добавления/редактирования записи вторичного словаря
        /// </summary>
        private readonly string[] m_arrStrAddFormSecondary = { 
                                                            "DictView9_id",
                                                            "DictView9_showSymbol",
                                                            "DictView9_number",
                                                            "DictView9_editDictionary",
                                                            "DictView9_group",
                                                            "DictView9_ok", 
                                                            "DictView9_cancel",
                                                            "DictView9_text",
                                                            "DictView9_textENG",
                                                            "DictView9_attention",
                                                            "DictView9_warningEditCode",
                                                            "DictView9_warningNotFill",
                                                            "DictView9_uniqueCode",
                                                            "DictView9_warningItemAlready",
                                                            "DictView9_warningUncorrectCompliance",
                                                            "DictView9_warningAbsentCompliance",
                                                            "DictView9_warningTextUncorrectCompliance",
                                                            "DictView9_warningCountUncorrectCompliance"
                                                        };

        /// <summary>
        /// Массив содержит строковые константы для формы предупреждения о том, что вторичный словарь требует корректировки
        /// </summary>
        private readonly string[] m_arrStrWarningForm = { 
                                                            "DictView9_attention",
                                                            "DictView9_formWarningYes",
                                                            "DictView9_formWarningNo", 
                                                            "DictView9_UncorrectSubLanguage",
                                                            "DictView9_AnswerCorrectingSubLanguage"
                                                         };

        /// <summary>
        /// Used as a set: each key maps to itself and only ContainsKey and Keys are read.
        /// </summary>
        private readonly Dictionary<string, string> _predefinedCodes = new Dictionary<string,string>();

        #endregion

        #region [Конструкторы, создание и развертывание интерфейса].

        /// <summary>
        /// Controls must exist before SetText runs, so InitializeComponent comes first. Empty
        /// Language objects keep _langRU, _langENG and m_lang non-null until real dictionaries are
        /// supplied. The list starts read-only with the secondary menu item disabled.
        /// </summary>
        public DictionaryView()
        {
            _strCode = string.Empty;
            TempValue = string.Empty;
            _readOnly = true;
            InitializeComponent();
            EditOnlySecondary = false;
            m_bIsLangChanges = false;
            _langRU = new Language();
            _langENG = new Language();
            m_lang = new Language();
            SetText();

            tsmiSecondary.Enabled = false;
            //Включачем двойную буферизацию контрола работы со словарем
            System.Type t = typeof(System.Windows.Forms.ListView);
            // SetStyle is protected on Control, so reflection enables double buffering and full
            // repaint on the inner list to cut the flicker caused by clearing and refilling every
            // row.
            t.InvokeMember("SetStyle", System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.InvokeMethod, null, DicView,
                new object[] { System.Windows.Forms.ControlStyles.ResizeRedraw |
		        System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
                System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer,
                true });

            // Sorting starts on column 0, the code column.
            _iLangComparer = new LangItemComparer(0);

            // Key presses on both the control and the list feed the filter, so typing anywhere in
            // the control narrows the rows.
            KeyPress += new KeyPressEventHandler(DicView_KeyPress);
            DicView.KeyPress += new KeyPressEventHandler(DicView_KeyPress);
        }

        // Заполнение словаря
        private void Fill()
        {
            FillNewAttempt();
        }

        /// <summary>
        /// Передача основного словаря
        /// </summary>
        /// <param name="lang">Основной словарь</param>
        public void FillRU(Language lang, string prefix)
        {
            // Subscribes to the dictionary's change notifications, stores the prefix, forces
            // read-only mode (which resets the menus) and rebuilds the rows. A null dictionary
            // leaves the list as it is, and later rebuilds return at once.
            _langRU = lang;
            if (_langRU != null)
            {
                _langRU.OnContentChanged += new EventHandler<LanguageContentChangedEventArgs>(Language_ContentChange);
                this.Prefix = prefix;
                ReadOnly = true;
                FillNewAttempt();
            }
        }

        /// <summary>
        /// Передача англ. словаря
        /// </summary>
        /// <param name="lang">Англ. словарь</param>
        public void FillENG(Language lang, string prefix)
        {
            // Works like FillRU for the English dictionary: the same change handler, the prefix,
            // forced read-only mode and a rebuild.
            _langENG = lang;
            if (_langENG != null)
            {
                _langENG.OnContentChanged += new EventHandler<LanguageContentChangedEventArgs>(Language_ContentChange);
                this.Prefix = prefix;
                ReadOnly = true;
                FillNewAttempt();
            }
        }

        /// <summary>
        /// Проиницилизировать текст контрола, назначив ему текст из словаря интерфейса
        /// </summary>
        private void SetText()
        {
            // The two optional menu items are checked for null before use. Column captions follow
            // the layout: three columns are code, main and English; five are code, secondary,
            // main, English and comments.
            if (tsmiShowingMasterInfo != null)
                tsmiShowingMasterInfo.Text = m_lang["DictView9_columnMasterDictionary"];
            if (tsmiCorrecting != null)
                tsmiCorrecting.Text = m_lang["DictView9_onlyMissing"];
            DicView.Columns[0].Text = m_lang["DictView9_code"];
            if (DicView.Columns.Count < 4)
            {
                DicView.Columns[1].Text = m_lang["DictView9_masterRU"];
                DicView.Columns[2].Text = m_lang["DictView9_masterENG"];
            }
            if (DicView.Columns.Count > 3)
            {
                DicView.Columns[1].Text = m_lang["DictView9_secondary"];
                DicView.Columns[2].Text = m_lang["DictView9_masterRU"];
                DicView.Columns[3].Text = m_lang["DictView9_masterENG"];
                DicView.Columns[4].Text = m_lang["DictView9_comments"];
            }
            tsmiMaster.Text = m_lang["DictView9_master"];
            tsmiSecondary.Text = m_lang["DictView9_secondary"];
            tsmiCollapse.Text = m_lang["DictView9_collapse"];
            tsmiExpand.Text = m_lang["DictView9_expand"];
            tsmiAddItem.Text = m_lang["DictView9_add"];
            tsmiDelete.Text = m_lang["DictView9_delete"];
            tsmiAddGroup.Text = m_lang["DictView9_addGroup"];
            tsmiEdit.Text = m_lang["DictView9_edit"];
            lblFilter.Text = m_lang["DictView9_filter"];
            hideTranslated.Text = m_lang["DictView9_hideTranslated"];
            collapseExpandButton.Text = m_lang["DictView9_collapseExpandButton"];
        }

        /// <summary>
        /// The main dictionary is always saved; the English and secondary ones only when attached.
        /// </summary>
        public void SaveLanguages()
        {
            _langRU.Save();
            if(_langENG!=null)
                _langENG.Save();
            if (_langSecondary != null)
                _langSecondary.Save();
        }

        /// <summary>
        /// Событие, возникающее при нажатии двойного клика в текстовом контроле выбранного элемента списка
        /// </summary>
        public event EventHandler OnSetTextDoubleClick;

        /// <summary>
        /// Метод, вызывающий соытие OnSetTextDoubleClick
        /// </summary>
        /// <param name="e">Нет параметров</param>
        protected virtual void SetTextDoubleClick(EventArgs e)
        {
            // Raised on a double click or Enter on an item row, after _strCode holds the item's
            // code.
            if(OnSetTextDoubleClick != null)
                 OnSetTextDoubleClick(this, e);
        }

        #endregion

        #region[Обработка контекстного меню.]

        /// <summary>
        /// Обработка нажатия клавиш для ввода текста фильтра (Backspace удаляет последний символ)
        /// </summary>
        private void DicView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace removes the last filter character and any printable character is appended;
            // other control characters are ignored. For filter "abc", Backspace gives "ab", and
            // each change rebuilds the list.
            if (e.KeyChar == (char)Keys.Back)
            {
                if (Filter.Length > 0)
                {
                    Filter = Filter.Substring(0, Filter.Length - 1);
                }
            }
            else
            {
                if (!char.IsControl(e.KeyChar))
                {
                    Filter += e.KeyChar.ToString();
                }
            }
        }

        private bool IsCodePredifined(string code)
        {
            return _predefinedCodes.ContainsKey(code);
        }

        /// <summary>
        /// Выключает работу со вторичным языком
        /// </summary>
        private void UnSetSecondaryLanguage()
        {
            // Disables and unchecks the secondary view item, removes the two optional items from
            // the context menu and clears EditOnlySecondary through its setter.
            tsmiSecondary.Enabled = false;
            tsmiSecondary.Checked = false;
            contextMenu.Items.Remove(tsmiCorrecting);
            contextMenu.Items.Remove(tsmiShowingMasterInfo);
            EditOnlySecondary = false;
        }

        /// <summary>
        /// Служит для удаления группы при нажатии кнопки "Удалить"
        /// </summary>
        /// <param name="_lang">Словарь для удаления группы</param>
        /// <param name="index">Индекс выбранной группы для удаления</param>
        /// <param name="strId">Строковый идентификатор выбранной группы для удаления</param>
        private void ForDelete(ref Language _lang, int index, string strId)
        {
            // Asks a different confirmation for a group that still has items and for an empty one.
            // The group row is collapsed before deletion, the list is rebuilt and the row at the
            // old index is selected, or the last row if the list got shorter: with 8 rows left and
            // old index 9, row 7 is selected.
            if (!_lang.IsEmptyGroup(strId))
            {
                if (MessageBox.Show(m_lang["DictView9_warningDeleteGroup"], m_lang["DictView9_attention"],
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    if (DicView.Items[strId] != null)
                        DicView.Items[strId].StateImageIndex = 0;
                    // In this branch the list is rebuilt only when DeleteGroup reports success;
                    // the empty-group branch rebuilds unconditionally.
                    if (_lang.DeleteGroup(strId))
                        FillNewAttempt();
                    if (DicView.Items.Count > 0)
                    {
                        if (DicView.Items.Count - 1 < index)
                            SetSelect(DicView.Items[DicView.Items.Count - 1].Name);
                        else
                            SetSelect(DicView.Items[index].Name);
                    }
                }
            }
            else
            {
                if (MessageBox.Show(m_lang["DictView9_warningDeleteEmptyGroup"], m_lang["DictView9_attention"],
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    if (DicView.Items[strId] != null)
                        DicView.Items[strId].StateImageIndex = 0;
                    _lang.DeleteGroup(strId);
                    FillNewAttempt();
                    if (DicView.Items.Count > 0)
                    {
                        if (DicView.Items.Count - 1 < index)
                            SetSelect(DicView.Items[DicView.Items.Count - 1].Name);
                        else
                            SetSelect(DicView.Items[index].Name);
                    }
                }
            }
        }

        /// <summary>
        /// Действие при нажатии кнопки "Удалить" из контекстного меню.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Row text and Name both hold the code. A single item is deleted from the main and
            // English dictionaries after one confirmation, with a rebuild after each successful
            // delete. A group goes through ForDelete once per dictionary, so the user is asked
            // twice.
            if (DicView.SelectedItems.Count < 1)
                return;
            int index = DicView.SelectedItems[0].Index;
            string strId = DicView.SelectedItems[0].Text;
            if (!_langRU.IsGroup(strId))
            {
                if (MessageBox.Show(m_lang["DictView9_warningDeleteItem"], m_lang["DictView9_attention"],
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    if (_langRU.Delete(strId))
                        FillNewAttempt();
                    if (_langENG.Delete(strId))
                        FillNewAttempt();
                    if (DicView.Items.Count > 0)
                    {
                        if (DicView.Items.Count - 1 < index)
                            SetSelect(DicView.Items[DicView.Items.Count - 1].Name);
                        else
                            SetSelect(DicView.Items[index].Name);
                    }
                }
            }
            else
            {
                ForDelete(ref _langRU, index, strId);
                ForDelete(ref _langENG, index, strId);
                return;
            }
        }

        /// <summary>
        /// Проинициализировать форму текстом из словаря
        /// </summary>
        /// <param name="f">Форма, где нужно выставить текст</param>
        private void SetTextAddAndEditForm(AddAndEditForm f)
        {
            // Pushes localized strings into the dialog; the two key lists differ only in the label
            // of the first text field, which names the main language in the main view and is
            // generic in the secondary view.
            if (LangSecondary != null)
            {//Если в режиме вторичного словаря
                for (int i = 0; i < m_arrStrAddFormSecondary.Length; i++)
                    f.SetText(m_arrStrAddFormSecondary[i], m_lang[m_arrStrAddFormSecondary[i]]);
            }
            else//Для основного словаря
            {
                for (int i = 0; i < m_arrStrAddFormMain.Length; i++)
                    f.SetText(m_arrStrAddFormMain[i], m_lang[m_arrStrAddFormMain[i]]);
            }
        }

        /// <summary>
        /// Hiding or showing translated items changes which rows pass the filter, so the list is
        /// rebuilt.
        /// </summary>
        private void hideTranslated_CheckedChanged(object sender, EventArgs e)
        {
            FillNewAttempt();
        }

        /// <summary>
        /// Действие с элементом при нажатии кнопки "Редактировать" из контекстного меню.
        /// </summary>
        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog is opened for the selected group, or for the group that holds the
            // selected item. In master view no secondary dictionary is passed, so the dialog edits
            // the main texts; otherwise LangSecondary is passed. The group box is locked so an
            // edit cannot move the entry. Any exception ends in a message box.
            try
            {
                if (DicView.SelectedItems.Count > 0)
                {
                    AddAndEditForm Addform;
                    if (tsmiMaster.Checked)
                    {
                        if (_langRU.IsGroup(DicView.SelectedItems[0].Name))
                            Addform = new AddAndEditForm(_langRU, _langENG,
                                DicView.SelectedItems[0].Name, _isShow, null, Prefix);
                        else
                            Addform = new AddAndEditForm(_langRU, _langENG, _langRU.GetStrCodeGroup(DicView.SelectedItems[0].Name),
                                _isShow, null, Prefix);
                    }
                    else
                    {
                        if (_langRU.IsGroup(DicView.SelectedItems[0].Name))
                            Addform = new AddAndEditForm(_langRU, _langENG, DicView.SelectedItems[0].Name,
                                _isShow, LangSecondary, Prefix);
                        else
                            Addform = new AddAndEditForm(_langRU, _langENG, _langRU.GetStrCodeGroup(DicView.SelectedItems[0].Name),
                                _isShow, LangSecondary, Prefix);
                    }
                    Addform.cbGroup.Enabled = false;
                    // Column 1 holds the main text in master view and the secondary text in
                    // secondary view, so the dialog starts with whatever the user sees.
                    Addform.tbValue.Text = DicView.SelectedItems[0].SubItems[1].Text;
                    // In secondary view without master info a row has only code and secondary
                    // text, so the second field starts empty.
                    Addform.tbValueEng.Text = DicView.SelectedItems[0].SubItems.Count > 2 ?
                        DicView.SelectedItems[0].SubItems[2].Text : string.Empty;
                    Addform.tbStringId.Text = DicView.SelectedItems[0].Name;
                    // Predefined codes keep their id: the id box is disabled.
                    if (IsCodePredifined(DicView.SelectedItems[0].Name))
                        Addform.tbStringId.Enabled = false;
                    SetTextAddAndEditForm(Addform);
                    IsInEditMode = true;
                    Addform.ShowDialog();
                    IsInEditMode = false;
                    // Flag above zero means the dialog changed something, so the rows are rebuilt;
                    // the check box state is read before the dialog is disposed.
                    if (Addform.Flag > 0)
                        FillNewAttempt();
                    _isShow = Addform.chbIsShowSpecSymbols.Checked;
                    Addform.Dispose();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, m_lang["DictView9_attention"]);
            }
        }

        /// <summary>
        /// Действие с элементом при нажатии кнопки "Добавить" из контекстного меню.
        /// </summary>
        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Always opens in main mode with no secondary dictionary. With a selection the new
            // entry goes into the selected group, or into the selected item's group, and gets an
            // id derived from the selected code; without one the group is empty. TempValue is
            // prefilled and cleared afterward, and the new code is selected.
            try
            {
                AddAndEditForm Addform;
                if (DicView.SelectedItems.Count > 0)
                {
                    if (_langRU.IsGroup(DicView.SelectedItems[0].Name))
                        Addform = new AddAndEditForm(_langRU, _langENG, DicView.SelectedItems[0].Name, _isShow, null, Prefix);
                    else
                        Addform = new AddAndEditForm(_langRU, _langENG, _langRU.GetStrCodeGroup(DicView.SelectedItems[0].Name),
                            _isShow, null, Prefix);
                    Addform.tbStringId.Text = Addform.GetUniqueStringId(DicView.SelectedItems[0].Name);                    
                }
                else
                    Addform = new AddAndEditForm(_langRU, _langENG, string.Empty, _isShow, null, Prefix);
                Addform.tbValue.Text = TempValue;
                SetTextAddAndEditForm(Addform);
                IsInEditMode = true;
                Addform.ShowDialog();
                IsInEditMode = false;
                if (Addform.Flag > 0)
                    FillNewAttempt();                
                // If the dialog was cancelled, SetSelect falls back to the first row.
                SetSelect(Addform.Code);
                _isShow = Addform.chbIsShowSpecSymbols.Checked;
                Addform.Dispose();
                TempValue = string.Empty;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, m_lang["DictView9_attention"]);
            }
        }

        /// <summary>
        /// Обработка двойного щелчка для содания/обработки событий.
        /// </summary>
        private void DicView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The row under the pointer is selected first; a right double click stops there. A
            // group row flips between expanded and collapsed and clears _strCode; an item row
            // stores its code, raises OnSetTextDoubleClick and opens the editor when the control
            // is editable.
            SetSelect(DicView.HitTest(e.Location).Item.Name);
            if (e.Button == MouseButtons.Right)
                return;
            string strId = DicView.SelectedItems[0].Name;
            if (_langRU.IsGroup(strId))//Если выделенный элемент - группа
            {
                // 1 - index flips 0 to 1 and 1 to 0, toggling the group; the rebuild then copies
                // the new state into the fresh row.
                DicView.SelectedItems[0].StateImageIndex = 1 - DicView.SelectedItems[0].StateImageIndex;
                FillNewAttempt();
                _strCode = string.Empty;
            }
            else
            {
                _strCode = DicView.SelectedItems[0].Name;             
                SetTextDoubleClick(e);
                if (!ReadOnly)
                    editToolStripMenuItem_Click(null, null);
            }
        }

        /// <summary>
        /// Выделить элемент по строковому идентификатору
        /// </summary>
        /// <param name="strCode">Строковый идентификатор необходимого элемента</param>
        private bool SetSelect(string strCode)
        {
            // Selects, focuses and scrolls to the row for the code. If the code has no row but its
            // group row exists, the group is expanded and the list rebuilt so the row appears. An
            // empty or absent code selects the first row. Returns false only when the list has no
            // rows.
            int index=0;
            //Если выделяемый элемент скрыт - отобразить его
            if (DicView.Items.Count > 0)
            {
                if (strCode != string.Empty)
                {
                    if (DicView.Items[strCode] == null && DicView.Items[_langRU.GetStrCodeGroup(strCode)] != null)
                    {
                        DicView.Items[_langRU.GetStrCodeGroup(strCode)].StateImageIndex = 1;
                        FillNewAttempt();
                    }
                    if (DicView.Items[strCode] != null)
                        index = DicView.Items[strCode].Index;
                }
                DicView.Items[index].Selected = true;
                DicView.Items[index].Focused = true;
                DicView.EnsureVisible(index);
                return true;
            }
            return false;
        }

        /// <summary>
        /// When the control first loads, a pending TempValue wins and is searched by text;
        /// otherwise StrCode is selected if the main dictionary has it, then its group, then the
        /// first row.
        /// </summary>
        private void DictionaryView_Load(object sender, EventArgs e)
        {
            if (StrCode != null)
            {
                if (StrCode != string.Empty)
                {
                    if (TempValue != string.Empty)
                    {//Если добавляется элемент из незаполненных
                        FindItem(TempValue);
                    }
                    else
                    {//Иначе преходим на уже выделенную группу или элемент из StrCode
                        if (DicView.Items.Count > 0)
                        {
                            if (_langRU.IsExist(StrCode))//Если есть элемент в словаре
                                SetSelect(StrCode);
                            else if (_langRU.IsExist(_langRU.GetStrCodeGroup(StrCode)))
                                SetSelect(_langRU.GetStrCodeGroup(StrCode));
                            else
                                SetSelect(DicView.Items[0].Name);
                        }
                    }
                }
            }
            // Ensures some row is selected whenever the list has rows, so keyboard handling always
            // has a SelectedItems[0].
            if (DicView.SelectedItems.Count == 0 && DicView.Items.Count > 0)
                SetSelect(DicView.Items[0].Name);
        }

        /// <summary>
        /// Обработка нажатий стрелок для свертывание и развертывания групп 
        /// </summary>
        private void DictionaryView_KeyDown(object sender, KeyEventArgs e)
        {
            // Left or Enter collapses an expanded group, Left on an item collapses its parent
            // group and selects the group row, Right or Enter expands a collapsed group, and Enter
            // on an item reports it like a double click. Each group action returns after its
            // rebuild so one key never both collapses and expands.
            if (DicView.SelectedItems.Count <= 0)
                return;
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Return)//Левая стрелка и Enter
            {
                if (_langRU.IsGroup(DicView.SelectedItems[0].Name))//Если открыта
                    if (DicView.SelectedItems[0].StateImageIndex == 1)
                    {
                        DicView.SelectedItems[0].StateImageIndex = 0;
                        FillNewAttempt();
                        return;
                    }
            }
            // The parent group row must exist in the list; it does whenever the item row is shown,
            // since items are listed only under their group row.
            if (e.KeyCode == Keys.Left && !_langRU.IsGroup(DicView.SelectedItems[0].Name) //Свернуть группу
                && DicView.Items[_langRU.GetStrCodeGroup(DicView.SelectedItems[0].Name)].StateImageIndex == 1)
            {
                string s = _langRU.GetStrCodeGroup(DicView.SelectedItems[0].Name);                
                DicView.Items[s].StateImageIndex = 0;
                FillNewAttempt();
                // The rebuild removed the item's row, so nothing got reselected; the collapsed
                // group row is selected instead.
                DicView.Items[s].Selected = true;
                return;
            }
            if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Return)//Правая стрелка и Enter
            {
                if (_langRU.IsGroup(DicView.SelectedItems[0].Name))//Если закрыта
                    if (DicView.SelectedItems[0].StateImageIndex == 0)
                    {
                        DicView.SelectedItems[0].StateImageIndex = 1;
                        FillNewAttempt();
                        return;
                    }
            }
            if (e.KeyCode == Keys.Return && !_langRU.IsGroup(DicView.SelectedItems[0].Name))
            {  
                _strCode = DicView.SelectedItems[0].Name;
                SetTextDoubleClick(e);                    
            }
            // Up and Down move the selection by hand and suppress the key so the list does not
            // move it a second time.
            if (e.KeyCode == Keys.Up)
            {
                int index = DicView.SelectedIndices[0] - 1;
                if (index >= 0)
                {
                    foreach (ListViewItem cur in DicView.SelectedItems)
                         cur.Selected = false;
                    DicView.Items[index].Selected = true;
                    e.SuppressKeyPress = true; // Отменяем требуемую обработку
                }
            }
            if (e.KeyCode == Keys.Down)
            {
                int index = DicView.SelectedIndices[0] + 1;
                if (index < DicView.Items.Count)
                {
                    foreach (ListViewItem cur in DicView.SelectedItems)
                        cur.Selected = false;
                    DicView.Items[index].Selected = true;
                    e.SuppressKeyPress = true; // Отменяем требуемую обработку
                }
            }
        }

        /// <summary>
        /// Обработка одинарного щелчка для раскрытия и сворачивания групп.
        /// </summary>
        private void DicView_MouseClick(object sender, MouseEventArgs e)
        {
            // The click only toggles a group when it falls in the leftmost 15 pixels, where the
            // plus or minus state image is drawn; elsewhere it just selects the row.
            SetSelect(DicView.HitTest(e.Location).Item.Name);
            if (e.X < 15)
            {
                if (e.Button == MouseButtons.Right)
                return;

                string strId = DicView.SelectedItems[0].Name;

                if (_langRU.IsGroup(strId))
                {
                    DicView.SelectedItems[0].StateImageIndex = 1 - DicView.SelectedItems[0].StateImageIndex;
                    FillNewAttempt();
                    _strCode = string.Empty;
                }
            }
        }

        /// <summary>
        /// Добавление группы записей словаря.
        /// Действие при нажатии кнопки "Добавить группу" из контекстного меню
        /// </summary>
        private void addChapterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A group has no parent, so the group code is empty and the group box locked. With a
            // selection the new id is derived from the selected code, and the new group is
            // selected once the dialog closes.
            AddAndEditForm Addform = new AddAndEditForm(_langRU, _langENG, string.Empty, _isShow, null, Prefix);
            Addform.cbGroup.Enabled = false;
            if (DicView.SelectedItems.Count > 0)
                Addform.tbStringId.Text = Addform.GetUniqueStringId(DicView.SelectedItems[0].Name);
            Addform.tbValue.Text = TempValue;
            SetTextAddAndEditForm(Addform);
            IsInEditMode = true;
            Addform.ShowDialog();
            IsInEditMode = false;
            if (Addform.Flag > 0)
                FillNewAttempt();
            SetSelect(Addform.Code);
            _isShow = Addform.chbIsShowSpecSymbols.Checked;
            Addform.Dispose();
            TempValue = string.Empty;
        }

        /// <summary>
        /// Changes only the sort key and rebuilds; clicking the same column again sorts the same
        /// way, since direction is never flipped here.
        /// </summary>
        private void DicView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            _iLangComparer.Column = e.Column;
            FillNewAttempt();
        }

        /// <summary>
        /// Установить курсор, на указанном элементе, куда будет добавляться/редактирваоться текст
        /// </summary>
        /// <param name="findText">искомый текст</param>
        private void FindItem(string findText)
        {
            // Searches the main dictionary in group order, testing each group's text before its
            // items, for text exactly equal to findText. The first match is selected and TempValue
            // cleared; with no match, or empty text, the first row is selected and TempValue kept.
            if (findText != string.Empty)
            { 
                string[] arrGroups = _langRU.GetGroups();
                for (int i = 0; i < arrGroups.Length; i++)
                {
                    if (_langRU[arrGroups[i]] == findText)
                    {
                        SetSelect(arrGroups[i]);
                        TempValue = string.Empty;
                        return;
                    }
                    else
                    {
                        string[] arrItems = _langRU.GetItemsInGroup(arrGroups[i]);
                        for (int j = 0; j < arrItems.Length; j++)
                        {
                            if (_langRU[arrItems[j]] == findText)
                            {
                                SetSelect(arrItems[j]);
                                TempValue = string.Empty;
                                return;
                            }
                        }
                    }
                }
            }
            if (DicView.Items.Count > 0)
                SetSelect(DicView.Items[0].Name);
        }

        /// <summary>
        /// Действие, при открытии контекстного меню.
        /// Установка пунктов меню в зависимости от текущего состояния.
        /// </summary>
        private void contextMenu_Opening(object sender, CancelEventArgs e)
        {           
            // In secondary view only Edit can be used, and only with a selection. In master view
            // Add group needs edit mode; Add, Edit and Delete also need a selected row, and Delete
            // stays off for predefined codes.
            if (tsmiSecondary.Checked) //Если режим вторичный словарь
            {
                contextMenu.Items[tsmiAddGroup.Name].Enabled = false;
                contextMenu.Items[tsmiAddItem.Name].Enabled = false;
                contextMenu.Items[tsmiDelete.Name].Enabled = false;
                if (DicView.SelectedItems.Count > 0)
                    contextMenu.Items[tsmiEdit.Name].Enabled = true;
                else
                    contextMenu.Items[tsmiEdit.Name].Enabled = false;
            }
            else
            {
                if (ReadOnly) //Если включен режим только чтение
                    contextMenu.Items[tsmiAddGroup.Name].Enabled = false;
                else
                    contextMenu.Items[tsmiAddGroup.Name].Enabled = true;
                if (DicView.SelectedItems.Count > 0 && !ReadOnly) //Если режим редактирования на основном
                { 
                    contextMenu.Items[tsmiAddItem.Name].Enabled = true;
                    contextMenu.Items[tsmiDelete.Name].Enabled = !IsCodePredifined(DicView.SelectedItems[0].Name);
                    contextMenu.Items[tsmiEdit.Name].Enabled = true;
                }
                else
                {
                    contextMenu.Items[tsmiAddItem.Name].Enabled = false;
                    contextMenu.Items[tsmiDelete.Name].Enabled = false;
                    contextMenu.Items[tsmiEdit.Name].Enabled = false;
                }                
            }
        }

        #endregion

        #region[Смена состояния]
        /// <summary>
        /// Showing only entries missing from the secondary dictionary changes the filter, so the
        /// list is rebuilt.
        /// </summary>
        private void correctingToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            FillNewAttempt();
        }

        /// <summary>
        /// Выделение "Свернуть все".
        /// </summary>
        private void collapseToolStripMenuItem_Click(object sender, EventArgs e)
        {            
            // Rebuilding copies each group's state from the old rows, so changing the old rows
            // first is how the collapse carries into the new list.
            for (int i = 0; i < DicView.Items.Count; i++)
            {
                if (DicView.Items[i].StateImageIndex == 1)
                    DicView.Items[i].StateImageIndex = 0;
            }
            FillNewAttempt();
        }

        /// <summary>
        /// Выделение "Развернуть все".
        /// </summary>
        private void expandToolStripMenuItem_Click(object sender, EventArgs e)
        {            
            // Like collapse all, but turns every 0 into 1 before the rebuild.
            for (int i = 0; i < DicView.Items.Count; i++)
            {
                if (DicView.Items[i].StateImageIndex == 0)
                    DicView.Items[i].StateImageIndex = 1;
            }
            FillNewAttempt();
        }

        /// <summary>
        /// Переключение состояния всех групп: свернуть или развернуть
        /// </summary>
        private void changeFoldState()
        {
            // Turns states index1 into index2 and flips the flag: the first call, with
            // _isElementsFold true, turns 0 into 1 and expands all; the next turns 1 into 0. The
            // toggle follows the flag alone, not the current state of the groups.
            int index1 = 0, index2 = 1;
            if (!_isElementsFold)
            {
                index1 = 1;
                index2 = 0;
            }
            _isElementsFold = !_isElementsFold;

            for (int i = 0; i < DicView.Items.Count; i++)
            {
                if (DicView.Items[i].StateImageIndex == index1)
                    DicView.Items[i].StateImageIndex = index2;
            }
            FillNewAttempt();
        }

        /// <summary>
        /// Sorting returns to the code column. The switch happens only from secondary view or in
        /// edit mode; it checks the master item, disables and unchecks both optional items, drops
        /// the extra columns and rebuilds.
        /// </summary>
        private void masterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _iLangComparer.Column = 0;
            if (tsmiSecondary.Checked || !ReadOnly)
            {
                tsmiSecondary.Checked = false;
                tsmiMaster.Checked = true;
                tsmiMaster.CheckState = CheckState.Indeterminate;
                tsmiCorrecting.Enabled = false;
                tsmiShowingMasterInfo.Enabled = false;
                tsmiCorrecting.Checked = false;
                tsmiShowingMasterInfo.Checked = false;                
                HideItemFromMasterLanguage();
                FillNewAttempt();
            }
        }

        /// <summary>
        /// Acts when master view is on or neither view is checked. It switches to secondary view,
        /// enables the optional items and turns on the master columns, calling their handler
        /// directly so the columns appear even without a CheckedChanged event.
        /// </summary>
        private void secondaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tsmiMaster.Checked || (!tsmiMaster.Checked && !tsmiSecondary.Checked))
            {
                tsmiMaster.Checked = false;
                tsmiSecondary.Checked = true;
                tsmiSecondary.CheckState = CheckState.Indeterminate;
                tsmiCorrecting.Enabled = true;
                tsmiShowingMasterInfo.Enabled = true;
                tsmiShowingMasterInfo.Checked = true;
                showingToolStripMenuItem_CheckedChanged(tsmiShowingMasterInfo, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Adds or removes the main and English columns beside the secondary text; showing them
        /// also rebuilds the rows.
        /// </summary>
        private void showingToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (tsmiShowingMasterInfo.Checked)
            {
                ShowItemFromMasterLanguage();
            }
            else
            {
                HideItemFromMasterLanguage();
            }
        }

        private void collapseExpandButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            changeFoldState();
        }

        /// <summary>
        /// Grows the three-column layout to five, reusing column 1 for the secondary text and
        /// column 2 for the main text and adding English and comment columns 300 pixels wide; an
        /// existing five-column layout is left as it is.
        /// </summary>
        private void ShowItemFromMasterLanguage()
        {
            if (DicView.Columns.Count < 4)
            {
                DicView.Columns[1].Text = m_lang["DictView9_secondary"];
                DicView.Columns[2].Text = m_lang["DictView9_masterRU"];
                DicView.Columns.Add(m_lang["DictView9_masterENG"], 300);
                DicView.Columns.Add(m_lang["DictView9_comments"], 300);
            }
            FillNewAttempt();
        }

        /// <summary>
        /// Acts only on the five-column layout. Column 4 is removed before column 3 so the second
        /// index is still valid. Column meanings change between layouts, so any sort key above
        /// column 1 falls back to the code column.
        /// </summary>
        private void HideItemFromMasterLanguage()
        {
            if (DicView.Columns.Count == 5)
            {
                DicView.Columns.RemoveAt(4);
                DicView.Columns.RemoveAt(3);
                DicView.Columns[1].Text = m_lang["DictView9_masterRU"];
                DicView.Columns[2].Text = m_lang["DictView9_masterENG"];                
                if (_iLangComparer.Column > 1)
                    _iLangComparer.Column = 0;                
                if (DicView.SelectedItems.Count > 0)
                    DicView.EnsureVisible(DicView.SelectedItems[0].Index);
            }
        }

        /// <summary>
        /// Inserts both items just before the last two menu entries. With the ten base entries, the
        /// first goes in at index 8 before Expand all, and the second at 11 - 2 = 9, giving the
        /// order separator, only missing, master columns, Expand all, Collapse all.
        /// </summary>
        private void SetSecondaryLanguage()
        {
            tsmiCorrecting.Name = "tsmiCorrecting";
            tsmiCorrecting.Size = new System.Drawing.Size(174, 22);
            tsmiCorrecting.Text = m_lang["DictView9_onlyMissing"];
            tsmiCorrecting.CheckOnClick = true;
            tsmiCorrecting.CheckedChanged += new System.EventHandler(this.correctingToolStripMenuItem_CheckedChanged);
            contextMenu.Items.Insert(contextMenu.Items.Count - 2, tsmiCorrecting);
            tsmiShowingMasterInfo.Name = "tsmiShowingMasterInfo";
            tsmiShowingMasterInfo.Size = new System.Drawing.Size(174, 22);
            tsmiShowingMasterInfo.Text = m_lang["DictView9_columnMasterDictionary"];
            tsmiShowingMasterInfo.CheckOnClick = true;
            tsmiShowingMasterInfo.CheckedChanged += new System.EventHandler(this.showingToolStripMenuItem_CheckedChanged);
            contextMenu.Items.Insert(contextMenu.Items.Count - 2, tsmiShowingMasterInfo);
        }

        /// <summary>
        /// Checking tsmiSecondary first makes the master click handler's condition true, so it
        /// switches the view to master and drops the extra columns; then the master item is
        /// disabled and unchecked and UnSetSecondaryLanguage disables the secondary item, leaving
        /// neither view item usable.
        /// </summary>
        private void SetReadOnlyMode()
        {
            tsmiSecondary.Checked = true;
            masterToolStripMenuItem_Click(tsmiMaster, EventArgs.Empty);
            tsmiMaster.Enabled = false;
            tsmiMaster.Checked = false;
            UnSetSecondaryLanguage();            
        }

        /// <summary>
        /// Re-enables both view items and the edit actions; with a secondary dictionary the view
        /// switches to secondary, otherwise to master with the secondary item disabled.
        /// </summary>
        private void UnSetReadOnlyMode()
        {
            tsmiMaster.Enabled = true;
            tsmiSecondary.Enabled = true;
            if (LangSecondary != null)
                secondaryToolStripMenuItem_Click(tsmiSecondary, EventArgs.Empty);
            else
            {
                masterToolStripMenuItem_Click(tsmiMaster, EventArgs.Empty);
                tsmiSecondary.Enabled = false;
            }
            tsmiAddGroup.Enabled = true;
            tsmiAddItem.Enabled = true;
            tsmiDelete.Enabled = true;
            tsmiEdit.Enabled = true;
        }

        /// <summary>
        /// Only the secondary view stays reachable: the master item is disabled and the view
        /// switched to secondary.
        /// </summary>
        private void SetEditOnlySecondaryDictionary()
        {
            tsmiMaster.Enabled = false;
            tsmiMaster.Checked = false;
            if (LangSecondary != null)
                secondaryToolStripMenuItem_Click(tsmiSecondary, EventArgs.Empty);
        }

        private void UnSetEditOnlySecondaryDictionary()
        {
            tsmiMaster.Enabled = true;
        }

        /// <summary>
        /// Any change marks the content as changed. When a code is renamed in the main or English
        /// dictionary, the secondary dictionary renames the same entry so its codes keep matching.
        /// </summary>
        private void Language_ContentChange(object sender, LanguageContentChangedEventArgs e)
        {
            m_bIsContentChanged = true;
            if (e.ChangeType == LanguageChangeType.ChangeCode)
            {
                if (LangSecondary != null && LangSecondary.IsExist(e.PreviousValue))
                {
                    LangSecondary.ChangeStrCode(e.PreviousValue, e.AffectedElementCode);
                }
            }
        }

        #endregion

        #region[Работа со вторичными словарями]

        /// <summary>
        /// Производит проверку соответствия wторичного словаря основному. 
        /// При неимении соответствия, уведомляет об этом пользователя, 
        /// о корректировке вторичного с учетом основного.
        /// </summary>
        /// <returns>Истину, если соответствие обнаружено, либо пользователь "согласился"
        /// на корректировку. В другом варианте - ложь.</returns>
        private bool CheckCorrectSecondaryLanguage()
        {
            // Starts true, so with no secondary or no main dictionary nothing is checked and true
            // is returned. Each secondary group and item is sorted into absent (no such code in
            // the main dictionary) or misplaced (group versus item mismatch, or an item under a
            // different group than in the main one).
            bool result = true; 
            if (LangSecondary != null && _langRU != null)
            {
                System.Collections.ArrayList AbsentItemsInMaster = new System.Collections.ArrayList();
                System.Collections.ArrayList UncorrectPosItems = new System.Collections.ArrayList();

                string[] arrGroups = LangSecondary.GetGroups();
                //проверка 1 части - на то как сопоставляются группы
                for (int i = 0; i < arrGroups.Length; i++)//для каждой группы 
                {
                    //Проверка наличия (присутствия) группы во вторичном словаре
                    if (_langRU.IsExist(arrGroups[i]))//Если группа вторичного языка есть в основном
                    {
                        //и не является группой, то значит - неверное размещение-занесение 
                        if(!_langRU.IsGroup(arrGroups[i]))
                        {
                            // The code is a group in the secondary dictionary but an item in the
                            // main one.
                            UncorrectPosItems.Add(arrGroups[i]);
                            if (result)
                                result = false;
                        }
                    }
                    else//Если группа второчиного языка отсутствует в основном
                    {//Значит не корректный второй словарь
                        AbsentItemsInMaster.Add(arrGroups[i]);
                        if (result)
                            result = false;
                    }
                    //Проверка элементов группы
                    string[] arrItemsInGroup = _langSecondary.GetItemsInGroup(arrGroups[i]);
                    for (int j = 0; j < arrItemsInGroup.Length; j++)//для каждого элемента группы 
                    {
                        //Если элемент вторичного словаря есть в основном
                        if (_langRU.IsExist(arrItemsInGroup[j]))
                        {
                            if(_langRU.IsGroup(arrItemsInGroup[j]))
                            {
                                UncorrectPosItems.Add(arrItemsInGroup[j]);
                                if (result)
                                    result = false;
                            }
                            else if(_langRU.GetStrCodeGroup(arrItemsInGroup[j])!=
                                _langSecondary.GetStrCodeGroup(arrItemsInGroup[j]))
                            {
                                UncorrectPosItems.Add(arrItemsInGroup[j]);
                                if (result)
                                    result = false;
                            }
                        }
                        else
                        {//Если элемента вторичного словаря нет в основном
                            AbsentItemsInMaster.Add(arrItemsInGroup[j]);
                            if (result)
                                result = false;
                        }
                    }
                }
                //Если в одном из двух случаев выше обнаружено не соответствие
                if (!result)
                {
                        // The warning lists a count header and then each code with its secondary
                        // text, first the absent ones and then the misplaced ones.
                        formWarning warnForm = new formWarning();
                        for (int i = 0; i < m_arrStrWarningForm.Length; i++)
                            warnForm.SetText(m_arrStrWarningForm[i], m_lang[m_arrStrWarningForm[i]]);
                        //<формирования текста предупреждения для пользователя>

                        string strWarning = string.Empty;
                        if (AbsentItemsInMaster.Count > 0)
                        {
                            // A blank line separates a section only from text written before it.
                            if (strWarning != string.Empty)
                                strWarning += "\r\n";
                            strWarning += m_lang["DictView9_warningAbsentItemsInMaster"] + " (" +
                                m_lang["DictView9_warningCountUncorrectCompliance"] + ": " + AbsentItemsInMaster.Count.ToString() +
                                "). " + m_lang["DictView9_warningAbsentItemsInMasterToBeDeleted"] + "\r\n";
                        }
                        for (int i = 0; i < AbsentItemsInMaster.Count; i++)
                            strWarning += AbsentItemsInMaster[i].ToString() + ", " +
                                m_lang["DictView9_warningTextUncorrectCompliance"] + ": " +
                                _langSecondary[AbsentItemsInMaster[i].ToString()] + "\r\n";
                        if (UncorrectPosItems.Count > 0)
                        {
                            if (strWarning != string.Empty)
                                strWarning += "\r\n";
                            strWarning += m_lang["DictView9_warningUncorrectPositionItems"] + " (" +
                                m_lang["DictView9_warningCountUncorrectCompliance"] + ": " + UncorrectPosItems.Count.ToString() +
                                "). " + m_lang["DictView9_warningUncorrectPositionItemsToBeMoved"] + "\r\n";
                        }
                        for (int i = 0; i < UncorrectPosItems.Count; i++)
                            strWarning += UncorrectPosItems[i].ToString() + ", " +
                                m_lang["DictView9_warningTextUncorrectCompliance"] + ": " +
                                _langSecondary[UncorrectPosItems[i].ToString()] + "\r\n";
                        //<\формирования текста предупреждения для пользователя>
                        warnForm.p_sWarning = strWarning;
                        warnForm.ShowDialog();
                        // Agreeing reshapes and saves the secondary dictionary and turns the
                        // result into true; refusing shows a message and returns false.
                        if (warnForm.p_bAnswer)//Ответ пользователя на корректировку
                        {
                            CorrectSecondaryLanguage();
                            result = true;
                        }
                        else
                        {
                            MessageBox.Show(m_lang["DictView9_warningUncorrectSubLanguage"], m_lang["DictView9_attention"]);
                        }
                        warnForm.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// Произвести корректировку вторичного словаря в соответствии с основным
        /// </summary>
        private void CorrectSecondaryLanguage()
        {            
            // First pass over main groups: create missing groups with empty text, turn same-coded
            // items into groups with their text kept, and move items present in the secondary
            // dictionary into the same group as in the main one. Items missing from the secondary
            // dictionary are not added. The result is saved.
            string[] arrGroupsMain = _langRU.GetGroups();
            for (int i = 0; i < arrGroupsMain.Length; i++)
            {
                if (!_langSecondary.IsExist(arrGroupsMain[i]))//Если группа отсутствует
                    _langSecondary.AddGroup(arrGroupsMain[i], string.Empty);//Создаем её
                else
                {
                    if (!_langSecondary.IsGroup(arrGroupsMain[i]))//Иначе, 
                    {//Меняем элемент на группу
                        // The text is read before Delete so it survives the change from item to
                        // group.
                        string val = _langSecondary[arrGroupsMain[i]];
                        _langSecondary.Delete(arrGroupsMain[i]);
                        _langSecondary.AddGroup(arrGroupsMain[i], val);
                    }
                }
                //Проверка нахождения элементов в правильных группах
                string[] arrItems = _langRU.GetItemsInGroup(arrGroupsMain[i]);
                for (int j = 0; j < arrItems.Length; j++)//для каждого эл-нта группы
                {
                    if (_langSecondary.IsExist(arrItems[j]))//если эл-нт присутствует в вторичном
                    {
                        if (_langSecondary.GetStrCodeGroup(arrItems[j]) != arrGroupsMain[i])//и нах-ся на неверной позиции
                            _langSecondary.ChangeGroupForItem(arrItems[j], arrGroupsMain[i]);//устанавливаем верную позицию
                    }
                }
            }
            // The group list is read again after the first pass, so groups created there are also
            // checked.
            string[] arrGroupsSecondary = _langSecondary.GetGroups();
            for (int i = 0; i < arrGroupsSecondary.Length; i++)
            {
                string[] arrItems = _langSecondary.GetItemsInGroup(arrGroupsSecondary[i]);
                for (int j = 0; j < arrItems.Length; j++)//для каждого эл-нта группы
                {
                    // Items and then groups with no counterpart in the main dictionary are
                    // deleted.
                    if (!_langRU.IsExist(arrItems[j]))//Если эл-нт отсутствует в основном, 
                        _langSecondary.Delete(arrItems[j]);//удаляем его
                }
                if (!_langRU.IsExist(arrGroupsSecondary[i]))//Если группа отсутствует в основном, 
                    _langSecondary.DeleteGroup(arrGroupsSecondary[i]);//удаляем её
            }
            _langSecondary.Save();
        }
        #endregion

        #region Заполнение списка
        /// <summary>
        /// The rows are rebuilt before FilterChanged fires, so handlers see the filtered list.
        /// </summary>
        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            FillNewAttempt();
            OnFilterChanged();
        }

        public event EventHandler FilterChanged;

        protected void OnFilterChanged()
        {
            if(FilterChanged != null)
            {
                FilterChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Name holds the code so Items[code] lookups and selection restore work. In secondary view
        /// column 1 is the secondary text, red and blank if missing, then main, English and comment
        /// when master info is shown. In master view the main text is followed by English when that
        /// dictionary is attached, red and blank if missing, and predefined codes get a grey
        /// background.
        /// </summary>
        private ListViewItem GetListViewItemByLangSortValue(LangSortValue value, bool isGroup)
        {
            var item = new ListViewItem(value.Code);
            item.Name = value.Code;
            if (tsmiSecondary.Checked)
            {
                if (_langSecondary.IsExist(value.Code))
                    item.SubItems.Add(_langSecondary[value.Code]);
                else
                {
                    item.ForeColor = System.Drawing.Color.Red;
                    item.SubItems.Add("");
                }

                if (tsmiShowingMasterInfo.Checked)
                {
                    item.SubItems.Add(_langRU[value.Code]);
                    if (_langENG.IsExist(value.Code))
                        item.SubItems.Add(_langENG[value.Code]);
                    else
                        item.SubItems.Add("");
                    item.SubItems.Add(_langRU.GetCommentByCode(value.Code));
                }
            }
            else
            {
                item.SubItems.Add(_langRU[value.Code]);
                if (_langENG != null)
                {
                    if (_langENG.IsExist(value.Code))
                        item.SubItems.Add(_langENG[value.Code]);
                    else
                    {
                        item.ForeColor = System.Drawing.Color.Red;
                        item.SubItems.Add("");
                    }
                }
                if (IsCodePredifined(value.Code))
                {
                    item.BackColor = System.Drawing.Color.LightGray;
                }
            }
            if (isGroup)
            {
                // Group rows inherit the expand state of the current row with the same code, or
                // start collapsed; this only works because FillNewAttempt clears the list after
                // all new rows are built.
                if (DicView.Items[value.Code] != null)
                    item.StateImageIndex = DicView.Items[value.Code].StateImageIndex;
                else
                    item.StateImageIndex = 0;
            }
            return item;
        }

        #region [Работа с LangSortValue].
        /// <summary>
        /// Gathers every text for a code; secondary and English texts stay unset when those
        /// dictionaries lack the code, which CheckFilter and IsTranslated read as missing.
        /// </summary>
        private LangSortValue ValueFromCode(string code)
        {
            LangSortValue value = default(LangSortValue);
            value.Code = code;
            value.Text = _langRU[code];
            
            if (_langSecondary != null && _langSecondary.IsExist(code))
                value.TextSubDict = _langSecondary[code];
            
            if (_langENG != null && _langENG.IsExist(code))
                value.TextENG = _langENG[code];
                        
            value.Comment = _langRU.GetCommentByCode(code);
            return value;
        }

        /// <summary>
        /// Возвращает результат проверки на соотвтетсвие фильтру.
        /// </summary>
        private bool CheckFilter(LangSortValue item)
        {
            // In only-missing mode, codes already in the secondary dictionary are dropped before
            // the text test. The filter then matches, ignoring case, a substring of the code, the
            // main text or the English text when present; an empty filter matches everything.
            // Filter "ok" matches code "btnOK".
            if (tsmiCorrecting.Checked && _langSecondary != null && _langSecondary.IsExist(item.Code))
                return false;
            if (item.TextENG != null)
                return (item.Code.IndexOf(Filter, StringComparison.OrdinalIgnoreCase) >= 0 ||
                    item.Text.IndexOf(Filter, StringComparison.OrdinalIgnoreCase) >= 0 ||
                    item.TextENG.IndexOf(Filter, StringComparison.OrdinalIgnoreCase) >= 0);
            return (item.Code.IndexOf(Filter, StringComparison.OrdinalIgnoreCase) >= 0 ||
                    item.Text.IndexOf(Filter, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>
        /// Возвращает результат проверки на переведенность.
        /// </summary>
        private bool IsTranslated(LangSortValue item)
        {
            // With no secondary dictionary everything counts as translated, so hide translated
            // then removes every item, and every group too, since a group with no items is skipped
            // when that box is checked.
            return LangSecondary == null || (LangSecondary.IsExist(item.Code) && item.TextENG != null && item.Text != null);
        }
        #endregion

        /// <summary>
        /// Remembers the selected code, sorts the main groups, and for each group builds its
        /// filtered, sorted items. A group with no matching items is skipped if it fails the filter
        /// itself or hide translated is checked: with filter "abc", a group whose code and text
        /// lack "abc" and whose items all fail disappears, but one whose text has "abc" stays
        /// alone. Items are added only under expanded groups.
        /// </summary>
        public void FillNewAttempt()
        {
            if (_langRU == null)
                return;

            string selectedCode = string.Empty;
            if (DicView.SelectedItems.Count > 0)
            {
                selectedCode = DicView.SelectedItems[0].Name;
            }
            var groups = _langRU.GetGroups().Select(code => ValueFromCode(code)).OrderBy(code => code, _iLangComparer).ToList();
            
            var items = new List<ListViewItem>();
            for (int i = 0; i < groups.Count; i++)
            {
                var innerItems = _langRU.GetItemsInGroup(groups[i].Code).Select(code => ValueFromCode(code)).Where(item => CheckFilter(item) &&
                    !(hideTranslated.Checked && IsTranslated(item))).OrderBy(item => item, _iLangComparer).ToList();
                
                if (innerItems.Count == 0 && (!CheckFilter(groups[i]) || hideTranslated.Checked))
                    continue;
                ListViewItem igroup = GetListViewItemByLangSortValue(groups[i], true);
                
                items.Add(igroup);                
                if (igroup.StateImageIndex == 1)                
                    items.AddRange(innerItems.Select(item => GetListViewItemByLangSortValue(item, false)));
            }
            // Clearing comes after all rows are built so GetListViewItemByLangSortValue could read
            // the old groups' states.
            DicView.Items.Clear();
            DicView.Items.AddRange(items.ToArray());
            
            // The old selection is restored only if that code still has a row, for example not
            // when its group was just collapsed.
            if (selectedCode != string.Empty && DicView.Items[selectedCode] != null)
            {
                DicView.Items[selectedCode].Selected = true;
                DicView.EnsureVisible(DicView.Items[selectedCode].Index);
            }
        }

        #endregion

        #region Освобождение ресурсов
        /// <summary>
        /// Unregisters the application-wide message filter along with the other components before
        /// the base class disposes the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                System.Windows.Forms.Application.RemoveMessageFilter(_messFilter);
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Код, автоматически созданный конструктором компонентов

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the layout: filter panel docked at the top, the list in the middle starting with
        /// three columns, and a bottom strip with the hide-translated box and the collapse/expand
        /// link. The two optional menu items are created here but added to the menu only by
        /// SetSecondaryLanguage.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DictionaryView));
            this.DicView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAddItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiMaster = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSecondary = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiExpand = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCollapse = new System.Windows.Forms.ToolStripMenuItem();
            this.StateList = new System.Windows.Forms.ImageList(this.components);
            this.tsmiCorrecting = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowingMasterInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.lblFilter = new System.Windows.Forms.Label();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.collapseExpandButton = new System.Windows.Forms.LinkLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.hideTranslated = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.contextMenu.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // DicView
            // 
            this.DicView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom 
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.DicView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.DicView.ContextMenuStrip = this.contextMenu;
            this.DicView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.DicView.FullRowSelect = true;
            this.DicView.GridLines = true;
            this.DicView.HideSelection = false;
            this.DicView.Location = new System.Drawing.Point(0, 25);
            this.DicView.MultiSelect = false;
            this.DicView.Name = "DicView";
            this.DicView.ShowGroups = false;
            this.DicView.ShowItemToolTips = true;
            this.DicView.Size = new System.Drawing.Size(547, 408);
            this.DicView.StateImageList = this.StateList;
            this.DicView.TabIndex = 2;
            this.DicView.UseCompatibleStateImageBehavior = false;
            this.DicView.View = System.Windows.Forms.View.Details;                       
            this.DicView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.DicView_ColumnClick);
            this.DicView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DictionaryView_KeyDown);
            this.DicView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DicView_MouseClick);
            this.DicView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DicView_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Code";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Text (RU)";
            this.columnHeader2.Width = 200;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Text (ENG)";
            this.columnHeader3.Width = 200;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddItem,
            this.tsmiAddGroup,
            this.tsmiEdit,
            this.tsmiDelete,
            this.toolStripSeparator1,
            this.tsmiMaster,
            this.tsmiSecondary,
            this.toolStripSeparator2,
            this.tsmiExpand,
            this.tsmiCollapse});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(186, 192);
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            // 
            // tsmiAddItem
            // 
            this.tsmiAddItem.Name = "tsmiAddItem";
            this.tsmiAddItem.Size = new System.Drawing.Size(185, 22);
            this.tsmiAddItem.Text = "Add";
            this.tsmiAddItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // tsmiAddGroup
            // 
            this.tsmiAddGroup.Name = "tsmiAddGroup";
            this.tsmiAddGroup.Size = new System.Drawing.Size(185, 22);
            this.tsmiAddGroup.Text = "Add group";
            this.tsmiAddGroup.Click += new System.EventHandler(this.addChapterToolStripMenuItem_Click);
            // 
            // tsmiEdit
            // 
            this.tsmiEdit.Name = "tsmiEdit";
            this.tsmiEdit.Size = new System.Drawing.Size(185, 22);
            this.tsmiEdit.Text = "Edit";
            this.tsmiEdit.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.Size = new System.Drawing.Size(185, 22);
            this.tsmiDelete.Text = "Delete";
            this.tsmiDelete.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(182, 6);
            // 
            // tsmiMaster
            // 
            this.tsmiMaster.Checked = true;
            this.tsmiMaster.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.tsmiMaster.Name = "tsmiMaster";
            this.tsmiMaster.Size = new System.Drawing.Size(185, 22);
            this.tsmiMaster.Text = "Main dictionary";
            this.tsmiMaster.Click += new System.EventHandler(this.masterToolStripMenuItem_Click);
            // 
            // tsmiSecondary
            // 
            this.tsmiSecondary.Name = "tsmiSecondary";
            this.tsmiSecondary.Size = new System.Drawing.Size(185, 22);
            this.tsmiSecondary.Text = "Secondary dictionary";
            this.tsmiSecondary.Click += new System.EventHandler(this.secondaryToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(182, 6);
            // 
            // tsmiExpand
            // 
            this.tsmiExpand.Name = "tsmiExpand";
            this.tsmiExpand.Size = new System.Drawing.Size(185, 22);
            this.tsmiExpand.Text = "Expand all";
            this.tsmiExpand.Click += new System.EventHandler(this.expandToolStripMenuItem_Click);
            // 
            // tsmiCollapse
            // 
            this.tsmiCollapse.Name = "tsmiCollapse";
            this.tsmiCollapse.Size = new System.Drawing.Size(185, 22);
            this.tsmiCollapse.Text = "Collapse all";
            this.tsmiCollapse.Click += new System.EventHandler(this.collapseToolStripMenuItem_Click);
            // 
            // StateList
            // 
            this.StateList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("StateList.ImageStream")));
            this.StateList.TransparentColor = System.Drawing.Color.Transparent;
            this.StateList.Images.SetKeyName(0, "UpgradeReport_Plus.gif");
            this.StateList.Images.SetKeyName(1, "UpgradeReport_Minus.gif");
            // 
            // tsmiCorrecting
            // 
            this.tsmiCorrecting.Name = "tsmiCorrecting";
            this.tsmiCorrecting.Size = new System.Drawing.Size(32, 19);
            // 
            // tsmiShowingMasterInfo
            // 
            this.tsmiShowingMasterInfo.Name = "tsmiShowingMasterInfo";
            this.tsmiShowingMasterInfo.Size = new System.Drawing.Size(32, 19);
            // 
            // lblFilter
            // 
            this.lblFilter.AutoSize = true;
            this.lblFilter.Location = new System.Drawing.Point(3, 5);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(32, 13);
            this.lblFilter.TabIndex = 3;
            this.lblFilter.Text = "Filter:";
            // 
            // txtFilter
            // 
            this.txtFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilter.Location = new System.Drawing.Point(64, 2);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(480, 20);
            this.txtFilter.TabIndex = 5;
            this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);
            // 
            // collapseExpandButton
            // 
            this.collapseExpandButton.AutoSize = true;
            this.collapseExpandButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.collapseExpandButton.LinkColor = System.Drawing.Color.Black;
            this.collapseExpandButton.Location = new System.Drawing.Point(161, 0);
            this.collapseExpandButton.Margin = new System.Windows.Forms.Padding(3);
            this.collapseExpandButton.Name = "collapseExpandButton";
            this.collapseExpandButton.Padding = new System.Windows.Forms.Padding(0, 4, 3, 0);
            this.collapseExpandButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.collapseExpandButton.Size = new System.Drawing.Size(110, 17);
            this.collapseExpandButton.TabIndex = 8;
            this.collapseExpandButton.TabStop = true;
            this.collapseExpandButton.Text = "Collapse / Expand all";
            this.collapseExpandButton.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.collapseExpandButton.VisitedLinkColor = System.Drawing.Color.Black;
            this.collapseExpandButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.collapseExpandButton_LinkClicked);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitContainer1.Location = new System.Drawing.Point(0, 436);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.hideTranslated);            
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.collapseExpandButton);
            this.splitContainer1.Size = new System.Drawing.Size(547, 25);
            this.splitContainer1.SplitterDistance = 272;
            this.splitContainer1.TabIndex = 9;
            // 
            // hideTranslated
            // 
            this.hideTranslated.AutoSize = true;
            this.hideTranslated.Dock = System.Windows.Forms.DockStyle.Left;
            this.hideTranslated.Location = new System.Drawing.Point(0, 0);
            this.hideTranslated.Name = "hideTranslated";
            this.hideTranslated.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.hideTranslated.Size = new System.Drawing.Size(100, 25);
            this.hideTranslated.TabIndex = 6;
            this.hideTranslated.Text = "Hide translated";
            this.hideTranslated.UseVisualStyleBackColor = true;
            this.hideTranslated.CheckedChanged += new System.EventHandler(this.hideTranslated_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblFilter);
            this.panel1.Controls.Add(this.txtFilter);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(547, 25);
            this.panel1.TabIndex = 10;
            // 
            // DictionaryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.DicView);
            this.Name = "DictionaryView";
            this.Size = new System.Drawing.Size(547, 461);
            this.Load += new System.EventHandler(this.DictionaryView_Load);
            this.contextMenu.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// The list itself; each row's Name is its code, and group rows keep their expand state in
        /// StateImageIndex.
        /// </summary>
        private System.Windows.Forms.ListView DicView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        /// <summary>
        /// Index 0 is the plus image shown on collapsed groups and index 1 the minus image on
        /// expanded ones.
        /// </summary>
        private System.Windows.Forms.ImageList StateList;
        /// <summary>
        /// Контекстное меню
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmiEdit;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelete;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddGroup;
        /// <summary>
        /// The only-missing item; shown in the menu only while a secondary dictionary is attached.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem tsmiCorrecting;
        /// <summary>
        /// The master-columns item; shown in the menu only while a secondary dictionary is
        /// attached.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem tsmiShowingMasterInfo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiCollapse;
        private System.Windows.Forms.ToolStripMenuItem tsmiExpand;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// Checked while the list shows the main view.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem tsmiMaster;
        /// <summary>
        /// Checked while the list shows the secondary view; row building and the menu rules read
        /// this flag.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem tsmiSecondary;        
        private System.Windows.Forms.Label lblFilter;
        private System.Windows.Forms.TextBox txtFilter;
        private System.Windows.Forms.LinkLabel collapseExpandButton;
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// When checked, items that IsTranslated accepts are left out of the rebuilt list.
        /// </summary>
        private System.Windows.Forms.CheckBox hideTranslated;
        private System.Windows.Forms.Panel panel1;
        
        #endregion
       
    }
}
