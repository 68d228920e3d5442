namespace LanguageUtilities
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Класс "Язык".
    /// </summary>
    public class Language
    {
        /// <summary>
        /// Язык.
        /// </summary>
        private string strLanguage;

        /// <summary>
        /// Автор.
        /// </summary>
        private string strAuthor;

        /// <summary>
        /// Версия.
        /// </summary>
        private string strVersion;

        /// <summary>
        /// Дополнительная информация.
        /// </summary>
        private string strInfo;

        /// <summary>
        /// Путь к файлу из которого загружен язык.
        /// </summary>
        private string _path;

        /// <summary>
        /// Значения.
        /// </summary>
        private Hashtable _Values;

        /// <summary>
        /// Коментарии.
        /// </summary>
        private Hashtable _Comments;

        /// <summary>
        /// Отношения.
        /// </summary>
        private Hashtable _Groups;

        /// <summary>
        /// Является ли данный язык основным.
        /// </summary>
        private bool _isMain;

        /// <summary>
        /// Признак автоматического сохранения.
        /// </summary>
        private bool _autoSave;

        /// <summary>
        /// Специальное значение для отношений Groups.
        /// </summary>
        private const string SpecialGroupValue = "#group";

        /// <summary>
        /// Событие, вызываемое при изменении содержимого языкового файла.
        /// </summary>
        public event EventHandler<LanguageContentChangedEventArgs> OnContentChanged;
 
        /// <summary>
        /// Метод вызывается при изменении содержимого языкового файла.
        /// </summary>
        /// <param name="e">Параметры изменения языкового файла.</param>
        protected virtual void ContentChanged(LanguageContentChangedEventArgs e)
        {          
            if (OnContentChanged != null)
            {
                OnContentChanged(this, e);
            }
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса Language.
        /// </summary>
        public Language()
        {
            _Values = new Hashtable();
            _Groups = new Hashtable();
            _Comments = new Hashtable();
            this.AutoSave = false;
        }

        /// <summary>
        /// Определяет существует ли данный код.
        /// </summary>
        /// <param name="strCode">Код.</param>
        /// <returns>Существует ли в словаре данный код.</returns>
        public bool IsExist(string strCode)
        {
            if (_Values[strCode] == null || _Values[strCode].ToString() == string.Empty)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Значение по коду.
        /// </summary>
        /// <param name="strCode">Код.</param>
        /// <returns>Значение соответсвующее коду.</returns>
        public string this[string strCode]
        {
            get
            {
                if (!IsExist(strCode))
                {
                    return "<Id: " + strCode + ">";
                }
                else
                {
                    return Unescape((string)_Values[strCode]);
                }
            }
        }

        /// <summary>
        /// Получает все коды, имеющиеся в языковом файле.
        /// </summary>
        /// <returns>Массив кодов.</returns>
        public string[] GetAllCodes()
        {
            if (_Values.Count == 0)
            {
                return new string[0];
            }

            string[] strArray = new string[_Values.Count];
            _Values.Keys.CopyTo(strArray, 0);
            return strArray;
        }

        /// <summary>
        /// Получает и задаёт язык.
        /// </summary>
        public string Lang
        {
            get
            {
                return strLanguage;
            }

            set
            {
                strLanguage = value;
            }
        }

        /// <summary>
        /// Получает автора данного языкового файла.
        /// </summary>
        public string Author
        {
            get
            {
                return strAuthor;
            }
        }

        /// <summary>
        /// Получает версию данного языкового файла.
        /// </summary>
        public string Version
        {
            get
            {
                return strVersion;
            }
        }

        /// <summary>
        /// Получает дополнительную инфомации о язывом файле.
        /// </summary>
        public string Info
        {
            get
            {
                return strInfo;
            }
        }

        /// <summary>
        /// Получает путь к файлу из которого был получен данный Language.
        /// </summary>
        public string Path
        {
            get
            {
                return this._path;
            }
        }

        /// <summary>
        /// Получает количество кодов.
        /// </summary>
        public int Count
        {
            get
            {
                return _Values.Count;
            }
        }

        /// <summary>
        /// Получает и задаёт признак того, является ли данный Language основным.
        /// </summary>
        public bool Main
        {
            get
            {
                return this._isMain;
            }

            set
            {
                this._isMain = value;
            }
        }

        /// <summary>
        /// Получает и задаёт признак того, нужно ли автоматически сохранять словарь при каждом изменении.
        /// </summary>
        public bool AutoSave
        {
            get
            {
                return _autoSave;
            }

            set
            {
                _autoSave = value;
            }
        }

        /// <summary>
        /// Получает комментарий по коду.
        /// </summary>
        /// <param name="strCode">Код элемента.</param>
        /// <returns>Комментарий.</returns>
        public string GetCommentByCode(string strCode)
        {
            if (_Comments[strCode] != null)
            {
                return _Comments[strCode].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Сохраняет языковой файл по заданному пути.
        /// </summary>
        /// <param name="filename">Путь к файлу для сохранения.</param>
        private void Save(string filename)
        {
            int cnt = 0;
            // Only a ".lng" extension is written; any other extension makes Save return without
            // writing or raising an error.
            if (System.IO.Path.GetExtension(filename) == ".lng")
            {
                // Sized as four header lines, one spare slot for #MAIN, and one slot per code.
                // Group codes live in _Values too, so Count covers group lines as well as item
                // lines. Slots left unused stay null and are dropped before writing.
                string[] gLng = new string[4 + this.Count + 1];
                // Header lines are tab-separated and always in this order. If the language is
                // null, the line is still written with an empty value, and Load then rejects the
                // file.
                gLng[cnt++] = "#LANGUAGE\t" + strLanguage;
                gLng[cnt++] = "#AUTHOR\t" + strAuthor;
                gLng[cnt++] = "#VERSION\t" + strVersion;
                gLng[cnt++] = "#INFO\t" + strInfo;

                if (this.Main)
                {
                    gLng[cnt++] = "#MAIN";
                }

                // Hashtable order is unspecified, so groups and their items are sorted to give a
                // stable file layout between saves.
                string[] gs = this.GetGroups();
                Array.Sort(gs);
                for (int i = 0; i < gs.Length; i++)
                {
                    // Values are written exactly as stored, so escape sequences such as \n stay as
                    // two characters in the file. Only the indexer unescapes them on read.
                    gLng[cnt] = "#GROUP " + gs[i] + "=\"" + _Values[gs[i]] + "\"";
                    // A comment is appended as //text after the closing quote, which is the form
                    // rgComment expects on load.
                    if (_Comments[gs[i]] != null && _Comments[gs[i]].ToString() != string.Empty)
                    {
                        gLng[cnt] += "//" + _Comments[gs[i]];
                    }

                    cnt++;
                    // Only items whose group is one of the listed groups are written. A code with
                    // no group, for example one that appears before any #GROUP line, is not
                    // written.
                    string[] gItG = this.GetItemsInGroup(gs[i]);
                    Array.Sort(gItG);
                    for (int j = 0; j < gItG.Length; j++)
                    {
                        // Items with an empty value are skipped, so untranslated codes are lost on
                        // save.
                        if (_Values[gItG[j]].ToString() != string.Empty)
                        {
                            gLng[cnt] = gItG[j] + "=\"" + _Values[gItG[j]] + "\"";
                            if (_Comments[gItG[j]] != null && _Comments[gItG[j]].ToString() != string.Empty)
                            {
                                gLng[cnt] += "//" + _Comments[gItG[j]];
                            }

                            cnt++;
                        }
                    }
                }

                // Drops the null slots left by the skipped #MAIN line and by empty items.
                string[] gLngOut = gLng.Where(elem => elem != null).ToArray();

                // If the target directory does not exist, nothing is written and no error is
                // raised.
                if (Directory.Exists(new FileInfo(filename).DirectoryName))
                {
                    // Encoding.Unicode writes UTF-16 LE with a byte-order mark, which matches the
                    // encoding Load reads with.
                    File.WriteAllLines(filename, gLngOut, Encoding.Unicode);
                }
            }
        }

        /// <summary>
        /// Проверяет все ли строки были переведены.
        /// </summary>
        /// <returns>false - не все строки быми переведены; true - все строки быми переведены.</returns>
        public bool IsAllItemsTranslated()
        {
            // Only items that belong to a group are checked. A code outside every group never
            // makes this return false.
            string[] gs = GetGroups();
            for (int i = 0; i < gs.Length; i++)
            {
                string[] gItG = GetItemsInGroup(gs[i]);
                for (int j = 0; j < gItG.Length; j++)
                {
                    // An empty string counts as untranslated. A value of only spaces counts as
                    // translated.
                    if (_Values[gItG[j]].ToString() == string.Empty)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Сохраняет языковой файл по старому пути.
        /// </summary>
        public void Save()
        {
            // Path is null until the object is loaded from a file or SaveAs is called.
            Save(Path);
        }

        /// <summary>
        /// Сохраняет языковой файл по указанному пути.
        /// </summary>
        /// <param name="filename">Путь, по которому сохранить языковой файл.</param>
        public void SaveAs(string filename)
        {
            // Path is updated before writing, so later Save and AutoSave calls write to this file.
            this._path = filename;
            Save(Path);
        }

        /// <summary>
        /// Позволяет получить значение символа с учетом escape-последовательностей.
        /// </summary>
        /// <param name="strSource">Исходная строка.</param>
        /// <param name="mark">Отмечтик.</param>
        /// <returns>Значение символа с учетом escape-последовательностей.</returns>
        private static string GetValueByMark(string strSource, string mark)
        {
            Regex rg;
            // The mark is prefixed with a backslash so that '#' is matched literally. Whitespace
            // after the mark is skipped, and the rest of the line is captured. For example,
            // "#AUTHOR\tJohn" gives "John".
            rg = new Regex(@"^\s*\" + mark + @"\s*(.*)\r?", RegexOptions.Compiled | RegexOptions.Multiline);

            Match m = rg.Match(strSource);

            if (m.Success)
            {
                return m.Result("$1");
            }
            else
            {
                // A missing mark gives an empty string, so an empty value and an absent tag look
                // the same to callers.
                return string.Empty;
            }
        }

        /// <summary>
        /// Загружает языковой файл из файла.
        /// </summary>
        /// <param name="fileName">Имя файла языка.</param>
        /// <returns>Код указанного языка.</returns>
        public static Language Load(string fileName)
        {
            // Only a missing file whose name contains "maineng.lng" is created from the built-in
            // English main template. Any other missing file makes the FileStream below throw.
            if (!File.Exists(fileName) && fileName.Contains("maineng.lng"))
            {
                // Creates the empty file first. SaveAs then overwrites it only if the extension is
                // .lng and the directory exists.
                using (FileStream fs = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write))
                {
                }
                
                CreateEmptyLanguageENG(fileName, true);
            }

            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                Language lang = Language.Load(fs);
                // Path is set only for file loads. A Language loaded from a stream has a null Path
                // until SaveAs is called.
                lang._path = fileName;
                return lang;
            }
        }

        /// <summary>
        /// Загружает языковой файл из потока.
        /// </summary>
        /// <param name="stream">Поток, из которого читается языковой файл.</param>
        /// <returns>Код указанного языка.</returns>
        public static Language Load(Stream stream)
        {
            Language _Language = new Language();

            // Регулярное выражения для поиска элементов.
            Regex rgUnCmp = new Regex(@"\s*(\w+)\s*\=\s*""(.*)""\s*", RegexOptions.Multiline | RegexOptions.Compiled);
            // #MAIN is recognised only on the single line checked below, not anywhere in the file.
            Regex rgMain = new Regex(@"^\s*\#MAIN\s*", RegexOptions.Multiline | RegexOptions.Compiled);
            // The lazy (.*?) stops the group value at the first quote. Items use the greedy form,
            // so their values run to the last quote on the line.
            Regex rgGroups = new Regex(@"^\s*\#GROUP\s*(\w+)\s*\=\s*""(.*?)""\s*", RegexOptions.Multiline | RegexOptions.Compiled);
            // The comment is whatever follows // after the last quote on the line. For example,
            // a="x"//note gives "note". A line with no quotes gives an empty comment.
            Regex rgComment = new Regex(@""".*""\s*(//(?<comment>.*))?$");

            string[] _MarkTags = { "#LANGUAGE", "#AUTHOR", "#VERSION", "#INFO" };

            // ПРочитам весть файл.
            string[] gLangIn = null;
            using (StreamReader sr = new StreamReader(stream, Encoding.Unicode))
            {
                // Both CRLF and LF line endings are accepted. A trailing newline yields a final
                // empty line, which matches nothing and is ignored.
                gLangIn = sr.ReadToEnd().Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
            }

            string strLine = string.Empty;

            // Получим язык.
            for (int i = 0; i < _MarkTags.Length && i < gLangIn.Length; i++)
            {
                // Each header tag is searched only in the first four lines, in any order. A tag
                // placed later in the file is not seen.
                strLine = GetValueByMark(gLangIn[i], _MarkTags[0]);
                if (!string.IsNullOrEmpty(strLine))
                {
                    break;
                }
            }

            // Files with fewer than two lines, or with no #LANGUAGE value in the first four lines,
            // are rejected.
            if (gLangIn.Length < 2 || string.IsNullOrEmpty(strLine))
            {
                // Если в файле нет языка должна быть выброшена ошибка.
                throw new LanguageException("Incorrect language file structure");
            }

            _Language.strLanguage = strLine;

            // Получим автора.
            for (int i = 0; i < _MarkTags.Length && i < gLangIn.Length; i++)
            {
                strLine = GetValueByMark(gLangIn[i], _MarkTags[1]);
                if (!string.IsNullOrEmpty(strLine))
                {
                    break;
                }
            }

            // A missing author, version or info leaves an empty string, not null.
            _Language.strAuthor = strLine;

            // Версию.
            for (int i = 0; i < _MarkTags.Length && i < gLangIn.Length; i++)
            {
                strLine = GetValueByMark(gLangIn[i], _MarkTags[2]);
                if (!string.IsNullOrEmpty(strLine))
                {
                    break;
                }
            }

            _Language.strVersion = strLine;

            // И доп. информацию.
            for (int i = 0; i < _MarkTags.Length && i < gLangIn.Length; i++)
            {
                strLine = GetValueByMark(gLangIn[i], _MarkTags[3]);
                if (!string.IsNullOrEmpty(strLine))
                {
                    break;
                }
            }

            _Language.strInfo = strLine;

            // Теперь необходимо узнать, какую строку считать последней.
            int Index;
            // The line checked for #MAIN is the fifth line (index 4). If the file has four lines
            // or fewer, the last line is checked instead.
            if (_MarkTags.Length < gLangIn.Length)
            {
                Index = _MarkTags.Length;
            }
            else
            {
                Index = gLangIn.Length - 1;
            }

            // Проверка, является ли данный языковой файл основным.
            if (rgMain.Match(gLangIn[Index]).Success)
            {
                _Language._isMain = true;
                // Entries start after #MAIN at index 5, or at index 4 when there is no #MAIN. A
                // fifth line that is not #MAIN is therefore parsed as an entry.
                Index = _MarkTags.Length + 1;
            }
            else
            {
                _Language._isMain = false;
                Index = _MarkTags.Length;
            }

            // Начинаем загрузку непосредственно strCode к strValue
            string _langCurGroupName = string.Empty;

            while (Index < gLangIn.Length)
            {
                string Comment = string.Empty;
                Comment = rgComment.Match(gLangIn[Index]).Groups["comment"].Value;

                // Если это группа.
                Match matchGroups = rgGroups.Match(gLangIn[Index]);
                // Group lines are tested first. A #GROUP line would otherwise also match the item
                // pattern, because \s*(\w+) can match GROUP.
                if (matchGroups.Success)
                {
                    if (matchGroups.Result("$1") != string.Empty)
                    {
                        _langCurGroupName = matchGroups.Result("$1");
                        // A repeated code, whether group or item, overwrites the earlier one, so
                        // the last occurrence in the file wins.
                        _Language._Values[_langCurGroupName] = matchGroups.Result("$2");
                        _Language._Comments[_langCurGroupName] = Comment;
                        // The "#group" marker in _Groups is what makes a code a group. Items store
                        // their group's name there instead.
                        _Language._Groups[_langCurGroupName] = SpecialGroupValue;
                    }
                }
                else
                {
                    // Если это строковый код с комментарием.
                    Match matchUnCmp = rgUnCmp.Match(gLangIn[Index]);
                    if (matchUnCmp.Success)
                    {
                        if (matchUnCmp.Result("$1") != string.Empty)
                        {
                            _Language._Values[matchUnCmp.Result("$1")] = matchUnCmp.Result("$2");
                            _Language._Comments[matchUnCmp.Result("$1")] = Comment;
                            _Language._Groups[matchUnCmp.Result("$1")] = _langCurGroupName;
                        }
                    }
                }

                Index++;
            }

            // Loading never triggers saving. Callers must turn AutoSave on explicitly.
            _Language.AutoSave = false;

            return _Language;
        }

        /// <summary>
        /// Проверка, является ли данный код групой.
        /// </summary>
        /// <param name="strCode">Код группы.</param>
        /// <returns>является ли данный объект групой.</returns>
        public bool IsGroup(string strCode)
        {
            // Codes absent from _Groups, including codes never loaded, are not groups.
            if (_Groups[strCode] != null && _Groups[strCode].ToString() == SpecialGroupValue)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Позволяет выяснить, является ли группа пустой.
        /// </summary>
        /// <param name="strCodeGroup">Код группы.</param>
        /// <returns>true - если группа пустая; false - если группа непустая.</returns>
        public bool IsEmptyGroup(string strCodeGroup)
        {
            if (!this.IsGroup(strCodeGroup))
            {
                // A code that is not a group is reported as non-empty, not as empty.
                return false;
            }

            if (this.GetItemsInGroup(strCodeGroup).Length == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Получает все элементы, входящие в группу.
        /// </summary>
        /// <param name="strCodeGroup">Код группы.</param>
        /// <returns>Массив элементов, входящих в группу.</returns>
        public string[] GetItemsInGroup(string strCodeGroup)
        {
            if (!IsGroup(strCodeGroup))
            {
                return new string[0];
            }

            int cntr = 0;
            // Items are found by scanning every code's group tag, so the cost is linear in the
            // total number of codes. The result order is unspecified.
            foreach (string strKey in _Values.Keys)
            {
                // This indexes _Groups with every key of _Values, so each code in _Values is
                // expected to have an entry in _Groups.
                if (_Groups[strKey].ToString() == strCodeGroup)
                {
                    cntr++;
                }
            }

            string[] sArray = new string[cntr];
            int j = 0;
            foreach (string strKey in _Values.Keys)
            {
                if (_Groups[strKey].ToString() == strCodeGroup)
                {
                    sArray[j] = strKey;
                    j++;
                }
            }
            return sArray;
        }

        /// <summary>
        /// Получает все группы, перечисленные в language-файле.
        /// </summary>
        /// <returns>Массив всех групп, перечисленных в language-файле.</returns>
        public string[] GetGroups()
        {
            int cntr = 0;
            foreach (string strKey in _Groups.Keys)
            {
                if (IsGroup(strKey))
                {
                    cntr++;
                }
            }

            string[] sArray = new string[cntr];
            int j = 0;
            foreach (string strKey in _Groups.Keys)
            {
                if (IsGroup(strKey))
                {
                    sArray[j] = strKey;
                    j++;
                }
            }
            return sArray;
        }

        /// <summary>
        /// Получает код group'ы.
        /// </summary>
        /// <param name="strCode">Код.</param>
        /// <returns>Код group'ы.</returns>
        public string GetStrCodeGroup(string strCode)
        {
            // Returns "#group" for a group code itself, and an empty string for an unknown code or
            // an item outside any group.
            if (_Groups[strCode] != null)
            {
                return _Groups[strCode].ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Изменяет существующий код language-словаря.
        /// </summary>
        /// <param name="strCode">Код изменяемого string.</param>
        /// <param name="text">Значение нового кода.</param>
        /// <returns>Удачно ли проведено изменение кода </returns>
        public bool ChangeAtStrCode(string strCode, string text)
        {
            // Codes with an empty value count as absent, so this cannot fill in an untranslated
            // entry and returns false for it.
            if (IsExist(strCode))
            {
                string previousValue = (string)_Values[strCode];
                _Values[strCode] = text;
                // The event fires after the new value is stored but before any AutoSave write, so
                // a handler sees the new state in memory even if the save fails.
                ContentChanged(new LanguageContentChangedEventArgs(LanguageChangeType.ChangeValue, strCode, previousValue));

                if (AutoSave)
                {
                    Save();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Изменяет существующий strCode language-словаря.
        /// </summary>
        /// <param name="oldStrCode">Изменяемый strCode.</param>
        /// <param name="newStrCode">Новый strCode.</param>
        /// <returns>Удачно ли проведено изменение кода.</returns>
        public bool ChangeStrCode(string oldStrCode, string newStrCode)
        {
            // Codes with an empty value count as absent here too, so they cannot be renamed.
            if (IsExist(oldStrCode))
            {
                string strValue = (string)_Values[oldStrCode];
                string strGroupTag = (string)_Groups[oldStrCode];
                string strComment = (string)_Comments[oldStrCode];

                // The value, group and comment move together so the three tables stay keyed alike.
                // If newStrCode already exists, it is overwritten.
                _Values.Remove(oldStrCode);
                _Groups.Remove(oldStrCode);
                _Comments.Remove(oldStrCode);

                // Renaming a group does not update its items, which keep the old name as their
                // group tag.
                _Values[newStrCode] = strValue;
                _Groups[newStrCode] = strGroupTag;
                _Comments[newStrCode] = strComment;

                // For this change type, PreviousValue carries the old code rather than an old
                // value.
                ContentChanged(new LanguageContentChangedEventArgs(LanguageChangeType.ChangeCode, newStrCode, oldStrCode));

                if (AutoSave)
                {
                    Save();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Удаляет существующий код из language-словаря.
        /// </summary>
        /// <param name="strCode">Удаляемый код.</param>
        /// <returns>Удачно ли проведено удаление кода.</returns>
        public bool Delete(string strCode)
        {
            // Group codes cannot be removed here; DeleteGroup removes them.
            if (IsExist(strCode) && !IsGroup(strCode))
            {
                _Values.Remove(strCode);
                _Groups.Remove(strCode);
                _Comments.Remove(strCode);

                // GENERATE EVENT
                ContentChanged(new LanguageContentChangedEventArgs(LanguageChangeType.Delete, strCode, null));

                if (AutoSave)
                {
                    Save();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Удаляет существующую группу из language-словаря.
        /// </summary>
        /// <param name="strCodeGroup">Код удаляемой группы.</param>
        /// <returns>Удачно ли проведено удаление кода.</returns>
        public bool DeleteGroup(string strCodeGroup)
        {
            if (IsGroup(strCodeGroup))
            {
                string[] ss = GetItemsInGroup(strCodeGroup);

                for (int i = 0; i < ss.Length; i++)
                {
                    // Each item removal raises its own Delete event and, with AutoSave, its own
                    // save, followed by one more for the group.
                    Delete(ss[i]);
                }

                _Values.Remove(strCodeGroup);
                _Groups.Remove(strCodeGroup);
                _Comments.Remove(strCodeGroup);

                ContentChanged(new LanguageContentChangedEventArgs(LanguageChangeType.Delete, strCodeGroup, null));

                if (AutoSave)
                {
                    Save();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Добавляет строковый код указанный группе.
        /// </summary>
        /// <param name="strCode">Добавляемый код.</param>
        /// <param name="text">Значение кода.</param>
        /// <param name="strCodeGroup">Код group'ы, которой будет назначен данный strCode.</param>
        /// <returns>Удачно ли проведено добавление кода указанной группе 2.</returns>
        public bool AddIntoGroup(string strCode, string text, string strCodeGroup)
        {
            // The target must already be a group. An existing code with the same name is
            // overwritten.
            if (!IsGroup(strCodeGroup))
            {
                return false;
            }

            _Values[strCode] = text;
            // No comment is set, so GetCommentByCode returns empty for a new code.
            _Groups[strCode] = strCodeGroup;

            // GENERATE ADD EVENT
            ContentChanged(new LanguageContentChangedEventArgs(LanguageChangeType.Add, strCode, null));

            if (AutoSave)
            {
                Save();
            }

            return true;
        }

        /// <summary>
        /// Превращает строку языкового словаря в группу.
        /// </summary>
        /// <param name="strCodeGroup">Код группы.</param>
        /// <param name="text">Значение.</param>
        /// <returns>Удачно ли проведено добавление кода указанной группе.</returns>
        public bool AddGroup(string strCodeGroup, string text)
        {
            // The group is added only if no code with a non-empty value has this name. A name
            // whose value is empty is reused and becomes a group.
            if (!IsExist(strCodeGroup))
            {
                _Values[strCodeGroup] = text;
                _Groups[strCodeGroup] = SpecialGroupValue;

                // GENERATE ADD EVENT
                ContentChanged(new LanguageContentChangedEventArgs(LanguageChangeType.Add, strCodeGroup, null));

                if (AutoSave)
                {
                    Save();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Изменяет группу для данного элемента.
        /// </summary>
        /// <param name="strCode">Код элемента.</param>
        /// <param name="newStrCodeGroup">Код новой группы.</param>
        /// <returns>Удачно ли проведено изменение группы для данного элемента.</returns>
        public bool ChangeGroupForItem(string strCode, string newStrCodeGroup)
        {
            bool b = false;

            // strCode is not checked, so an unknown code gains a group tag without a value.
            if (IsGroup(newStrCodeGroup))
            {
                // The old group is captured before the change so the event can report it in
                // PreviousValue.
                string sExGroup = (string)_Groups[strCode];
                _Groups[strCode] = newStrCodeGroup;
                b = true;

                ContentChanged(new LanguageContentChangedEventArgs(LanguageChangeType.ChangeGroup, strCode, sExGroup));

                if (AutoSave)
                {
                    Save();
                }
            }

            return b;
        }

        /// <summary>
        /// Превращает элемент языкового файла в группу.
        /// </summary>
        /// <param name="strCodeGroup">Код группы.</param>
        /// <returns>Удачно ли была произведена конвертация.</returns>
        public bool ConvertItemToGroup(string strCodeGroup)
        {
            if (!this.IsGroup(strCodeGroup))
            {
                // A code without a value becomes a group with no text, and IsExist stays false for
                // it.
                _Groups[strCodeGroup] = SpecialGroupValue;

                ContentChanged(new LanguageContentChangedEventArgs(LanguageChangeType.ConvertToGroup, strCodeGroup, null));

                if (AutoSave)
                {
                    Save();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Объединяет текущий Language с другим (подходящим), добавляя туда все строки и группы, отсутствющие в текущем Language.
        /// </summary>
        /// <param name="another">Объединяемый Language.</param>
        /// <returns>Удачно ли было проведено объединение (true - удачно, false - неудачно).</returns>
        public bool CombineWith(Language another)
        {
            // переменая об удачном объединении.
            bool success = false;

            // сначала обработка для групп.
            foreach (string groupCode in another._Groups.Values)
            {
                // не добавлять групповые коды
                if (groupCode != SpecialGroupValue)
                {
                    // для группы добавлять её только если в данном языковом файле нет такой группы.
                    if (!this.IsGroup(groupCode))
                    {
                        // A plain item with this name already in this dictionary is kept, with its
                        // value, and turned into a group.
                        if (this.IsExist(groupCode))
                        {
                            this.ConvertItemToGroup(groupCode);
                        }
                        else
                        {
                            // The stored value is copied, still escaped as the file keeps it.
                            this.AddGroup(groupCode, (string)another._Values[groupCode]);
                        }

                        success = true;
                    }
                }
            }

            // теперь обработка для строковых кодов.
            foreach (string itemCode in another._Values.Keys)
            {
                // для строкового кода также проверять есть ли такая строка в нашем языковом файле
                if (!this.IsExist(itemCode))
                {
                    // The stored value is copied as well. Group codes of the other
                    // dictionary reach AddIntoGroup with "#group" as their group, which IsGroup
                    // rejects, so they come only from the first loop. The boolean result is not
                    // checked.
                    this.AddIntoGroup(itemCode, (string)another._Values[itemCode], (string)another._Groups[itemCode]);
                    // Success means at least one attempt was made, not that every code was
                    // actually added.
                    success = true;
                }
            }

            return success;
        }

        /// <summary>
        /// Создаёт новый словарь и возвращает его экземпляр.
        /// </summary>
        /// <param name="filename">Имя создаваемого файла.</param>
        /// <param name="nameLanguage">Имя языка.</param>
        /// <param name="main">Основной ли язык.</param>
        /// <returns>Созданный словарь.</returns>
        public static Language CreateLanguage(string filename, string nameLanguage, bool main)
        {
            return CreateLanguage(filename, nameLanguage, string.Empty, string.Empty, string.Empty, main);
        }

        /// <summary>
        /// Создаёт новый словарь по указанному пути и возвращает его экземпляр.
        /// </summary>
        /// <param name="filename">Имя создаваемого файла.</param>
        /// <param name="nameLanguage">Имя языка.</param>
        /// <param name="author">Автор.</param>
        /// <param name="version">Версия.</param>
        /// <param name="info">Дополнительная информация.</param>
        /// <param name="main">Основной ли язык.</param>
        /// <returns>Созданный словарь.</returns>
        public static Language CreateLanguage(string filename, string nameLanguage, string author, string version, string info, bool main)
        {
            // A null or empty language name returns null instead of creating anything.
            if (string.IsNullOrEmpty(nameLanguage))
            {
                return null;
            }

            // The template supplies groups and codes. Its header values are replaced below.
            Language l = CreateEmptyLanguage(null, main);
            l.Lang = nameLanguage;
            l.strAuthor = author;
            l.strVersion = version;
            l.strInfo = info;

            if (!string.IsNullOrEmpty(filename))
            {
                // With AutoSave off, the file is written only here. A null or empty filename
                // leaves an unsaved, pathless object.
                l.SaveAs(filename);
            }

            return l;
        }

        /// <summary>
        /// Создаёт пустой языковой файл.
        /// </summary>
        /// <param name="filename">Путь к языковому файлу, который будет создан.</param>
        /// <param name="main">Тип создаваемого языкового файла.</param>
        /// <returns>Созданный словарь.</returns>
        public static Language CreateEmptyLanguage(string filename, bool main)
        {
            // The resource name must match the embedded file exactly. A missing resource gives a
            // null stream, and Load then fails.
            Language temp = Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("Language.DictionaryTemplates." + (main ? "main.lng" : "dict.lng")));

            if (!string.IsNullOrEmpty(filename))
            {
                temp.SaveAs(filename);
            }

            return temp;
        }

        /// <summary>
        /// Создаёт пустой языковой файл с английскими кодами.
        /// </summary>
        /// <param name="filename">Путь к языковому файлу, который будет создан.</param>
        /// <param name="main">Тип создаваемого языкового файла.</param>
        /// <returns>Созданный словарь.</returns>
        public static Language CreateEmptyLanguageENG(string filename, bool main)
        {
            Language temp = Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("Language.DictionaryTemplates." + (main ? "maineng.lng" : "dicteng.lng")));

            if (!string.IsNullOrEmpty(filename))
            {
                temp.SaveAs(filename);
            }

            return temp;
        }

        /// <summary>
        /// Возвращает строковое значение объекта.
        /// </summary>
        /// <returns>Строковое значение объекта.</returns>
        public override string ToString()
        {
            return strLanguage;
        }

        /// <summary>
        /// Выполняет преобразование escape-последовательностей в строке.
        /// </summary>
        /// <param name="input">Строка, содержащая escape-последовательности.</param>
        /// <returns>Строка, содержащая результат обработки escape-последовательностей.</returns>
        internal static string Unescape(string input)
        {
            StringBuilder sb = new StringBuilder();
            bool escape = false;

            // A backslash starts an escape only if it is not itself escaped, so "\\\\n" gives a
            // backslash followed by n, not a newline.
            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == '\\' && !escape)
                {
                    escape = true;
                }
                else
                {
                    sb.Append(escape ? UnescapeChar(input[i]) : input[i].ToString());
                    escape = false;
                }
            }

            // A trailing lone backslash is kept as is instead of being dropped.
            if (escape)
            {
                sb.Append("\\");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Возвращает символ, полученный в результате разворачивания escape-последовательности.
        /// </summary>
        /// <param name="ch">Символ, следующий за символом '\'.</param>
        /// <returns>Функция вернёт разэкранированный символ, либо последовательность '\'+ch, если неизвестная escape-последовательность.</returns>
        private static string UnescapeChar(char ch)
        {
            switch (ch)
            {
                case 'r':
                    return "\r";
                case 'n':
                    return "\n";
                case 't':
                    return "\t";
                case '\\':
                    return "\\";
                case '\"':
                    return "\"";
                default:
                    // Unknown sequences keep their backslash. For example, "\q" stays "\q".
                    return "\\" + ch.ToString();
            }
        }
    }

    /// <summary>
    /// Класс, содержащий параметры события, вызываемого при изменении содержимого языкового файла.
    /// </summary>
    public class LanguageContentChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Тип изменения.
        /// </summary>
        public readonly LanguageChangeType ChangeType;

        /// <summary>
        /// Код изменяемого элемента.
        /// </summary>
        public readonly string AffectedElementCode;

        /// <summary>
        /// Предыдущее значение элемента языкового файла.
        /// </summary>
        public readonly string PreviousValue;

        /// <summary>
        /// Инициализирует новый экземпляр класса LanguageContentChangedEventArgs.
        /// </summary>
        /// <param name="changeType">Тип изменения.</param>
        /// <param name="affectedElementCode">Код изменяемого элемента.</param>
        /// <param name="previousValue">Предыдущее значение (содержимое) изменяемого элемента.</param>
        public LanguageContentChangedEventArgs(LanguageChangeType changeType, string affectedElementCode, string previousValue)
        {
            ChangeType = changeType;
            AffectedElementCode = affectedElementCode;
            // PreviousValue holds the old value for ChangeValue, the old code for ChangeCode, the
            // old group for ChangeGroup, and null otherwise.
            PreviousValue = previousValue;
        }
    }

    /// <summary>
    /// Класс исключения для работы с языковыми файлами.
    /// </summary>
    public class LanguageException : Exception
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса LanguageException.
        /// </summary>
        public LanguageException()
            : base()
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса LanguageException с заданным сообщением об ошибке.
        /// </summary>
        /// <param name="message">Сообщение об ошибке.</param>
        public LanguageException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Перечисление, определяющее вид изменения языкового файла.
    /// </summary>
    public enum LanguageChangeType
    {
        /// <summary>
        /// Добавление строки.
        /// </summary>
        Add, 

        /// <summary>
        /// Удаление строки.
        /// </summary>
        Delete, 

        /// <summary>
        /// Изменение кода строки.
        /// </summary>
        ChangeCode, 

        /// <summary>
        /// Изменение значения строки.
        /// </summary>
        ChangeValue, 

        /// <summary>
        /// Изменения группы для строки.
        /// </summary>
        ChangeGroup, 

        /// <summary>
        /// Конвертация строки в группу.
        /// </summary>
        ConvertToGroup
    }
}
