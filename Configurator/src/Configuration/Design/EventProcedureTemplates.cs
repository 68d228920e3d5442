/*
 * Static catalogue of the script event procedures that each kind of form element offers. Each
 * entry is an EventProcedureTemplate built from an event name, a Russian name and an upper-case
 * SET keyword. Where the event has parameters, it also gets parallel Russian and English
 * parameter-name arrays. Public properties expose one array per element kind, while the grid lists
 * share parameter names through private static fields. Some element kinds get an empty list, and
 * several events reuse the same keyword.
 */
namespace Configurator.Configuration.Design
{
    /// <summary>
    /// All members are set once by static field initializers, which run in textual order. The name
    /// fields used by m_GridTableEvents and m_DataGridEvents are declared above those arrays so
    /// they already hold values when the arrays are built.
    /// </summary>
    public static class EventProcedureTemplates
    {
        /// <summary>
        /// Each property returns the shared array instance itself. The readonly modifier only fixes
        /// the field reference, so writing into an element of a returned array would change it for
        /// every caller. Command bar buttons offer a single OnSelect event mapped to SETONSELECT.
        /// </summary>
        public static EventProcedureTemplate[] CommandBarButtonEvents { get { return m_CommandBarButtonEvents; } }
        /// <summary>
        /// Edit fields offer three events: OnChar passes a character and a count, and the two focus
        /// events take no parameters.
        /// </summary>
        public static EventProcedureTemplate[] EditEvents { get { return m_EditEvents; } }
        /// <summary>
        /// Buttons offer OnClick plus the same three input and focus events as edit fields, and
        /// OnClick uses the SETONPRESS keyword.
        /// </summary>
        public static EventProcedureTemplate[] ButtonEvents { get { return m_ButtonEvents; } }
        /// <summary>
        /// Forms offer eight events covering show, hide, initialization, OK, cancel, screen
        /// orientation change, tap-and-hold and a system key press. Only the orientation event
        /// takes a parameter.
        /// </summary>
        public static EventProcedureTemplate[] FormEvents { get { return m_FormEvents; } }
        /// <summary>
        /// Labels offer only OnClick, mapped to SETONPRESS like the button click.
        /// </summary>
        public static EventProcedureTemplate[] LabelEvents { get { return m_LabelEvents; } }
        /// <summary>
        /// Check boxes offer six events, including a double click that passes x and y, and a
        /// tap-and-hold event.
        /// </summary>
        public static EventProcedureTemplate[] CheckBoxEvents { get { return m_CheckBoxEvents; } }
        /// <summary>
        /// Date-time pickers offer the edit field's three events plus OnTapAndHold.
        /// </summary>
        public static EventProcedureTemplate[] DateTimePickerEvents { get { return m_DateTimePickerEvents; } }
        /// <summary>
        /// Grid tables offer eight events. Column click passes the column number. Cell click,
        /// double click and edit start pass the row key and column number, and edit end adds the
        /// value. Current-row change passes the row key, tap-and-hold passes nothing, and
        /// OnCompareRows passes two elements and a column number.
        /// </summary>
        public static EventProcedureTemplate[] GridTableEvents { get { return m_GridTableEvents; } }
        /// <summary>
        /// Data grids share grid tables' first six events and OnTapAndHold, lack OnCompareRows, and
        /// add six more for thirteen in all. OnGetIdType and OnGetCount take no parameters,
        /// OnSelect and OnUpdate take three each, OnSave takes a row key and value, and OnSetSort
        /// takes a column number and sort direction.
        /// </summary>
        public static EventProcedureTemplate[] DataGridEvents { get { return m_DataGridEvents; } }
        /// <summary>
        /// Combo boxes offer the edit field's three events plus OnSelectionChange and OnTapAndHold.
        /// </summary>
        public static EventProcedureTemplate[] ComboBoxEvents { get { return m_ComboBoxEvents; } }
        /// <summary>
        /// Group boxes get an empty array rather than null, so callers that iterate it simply find
        /// no events; DrawingBox and ScrollablePanel follow the same pattern.
        /// </summary>
        public static EventProcedureTemplate[] GroupBoxEvents { get { return m_GroupBoxEvents; } }
        /// <summary>
        /// Backed by m_tabControlEvents, whose single OnChangeTab event passes one parameter,
        /// lastTab.
        /// </summary>
        public static EventProcedureTemplate[] TabControlEvents { get { return m_tabControlEvents; } }
        public static EventProcedureTemplate[] ScrollablePanelEvents { get { return m_ScrollablePanelEvents; } }
        /// <summary>
        /// Picture boxes offer click, the two focus events and OnSizeChanged, none of which takes
        /// parameters.
        /// </summary>
        public static EventProcedureTemplate[] PictureBoxEvents { get { return m_PictureBoxEvents; } }
        /// <summary>
        /// HTML documents offer only OnDocumentComplete, with no parameters.
        /// </summary>
        public static EventProcedureTemplate[] HtmlDocumentEvents { get { return m_HtmlDocumentEvents; } }
        /// <summary>
        /// Selection boxes offer four events. OnPress reuses the SETONPRESS keyword of the click
        /// events, and OnLButtonDblClk passes x and y as in check boxes.
        /// </summary>
        public static EventProcedureTemplate[] SelectionBoxEvents { get { return m_SelectionBoxEvents; } }
        public static EventProcedureTemplate[] DrawingBoxEvents { get { return m_DrawingBoxEvents; } }
        /// <summary>
        /// Table boxes offer eight header and row events, none of which declares parameters.
        /// </summary>
        public static EventProcedureTemplate[] TableBoxEvents { get { return m_TableBoxEvents; } }
        //Edit
        private static readonly EventProcedureTemplate[] m_EditEvents =
            {
                new EventProcedureTemplate("OnChar", "ПриВводе", "SETONCHAR", new string[] { "символ", "количество" }, new string[] { "char", "count" }),
                new EventProcedureTemplate("OnSetFocus", "ПриПолучФокуса", "SETONSETFOCUS"),
                new EventProcedureTemplate("OnKillFocus", "ПриПотереФокуса", "SETONKILLFOCUS")
            };

        //Button
        private static readonly EventProcedureTemplate[] m_ButtonEvents =
            {
                new EventProcedureTemplate("OnClick", "ПриНажатии", "SETONPRESS"),
                new EventProcedureTemplate("OnChar", "ПриВводе", "SETONCHAR", new string[] { "символ", "количество" }, new string[] { "char", "count" }),
                new EventProcedureTemplate("OnSetFocus", "ПриПолучФокуса", "SETONSETFOCUS"),
                new EventProcedureTemplate("OnKillFocus", "ПриПотереФокуса", "SETONKILLFOCUS"),
            };

        //Label 
        private static readonly EventProcedureTemplate[] m_LabelEvents =
            {
                new EventProcedureTemplate("OnClick", "ПриНажатии", "SETONPRESS")
            };

        //Form 
        private static readonly EventProcedureTemplate[] m_FormEvents =
            {
                new EventProcedureTemplate("OnShow", "ПриПоказе", "SETONSHOW"),
                new EventProcedureTemplate("OnHide", "ПриСкрытии", "SETONHIDE"),
                new EventProcedureTemplate("OnInitDialog", "ПриИнициализации", "SETONINITDIALOG"),
                new EventProcedureTemplate("OnOk", "ПриВыбореOK", "SETONOK"),
                new EventProcedureTemplate("OnCancel", "ПриВыбореОтмены", "SETONCANCEL"),
                new EventProcedureTemplate("OnChangeOrientationScreen", "ПриСменеОриентацииЭкрана", "SETONCHANGEORIENTATION", new string[] { "ориентация" }, new string[] { "orientation" }),
                new EventProcedureTemplate("OnTapAndHold", "ПриУдержании", "SETONTAPANDHOLD"),
                new EventProcedureTemplate("OnSystemKeyDown", "ПриНажатииСистемнойКнопки", "SETONKEYDOWN")
            };

        //CheckBox
        private static readonly EventProcedureTemplate[] m_CheckBoxEvents =
            {
                new EventProcedureTemplate("OnClick", "ПриНажатии", "SETONPRESS"),
                new EventProcedureTemplate("OnChar", "ПриВводе", "SETONCHAR", new string[] { "символ", "количество" }, new string[] { "char", "count" }),
                new EventProcedureTemplate("OnSetFocus", "ПриПолучФокуса", "SETONSETFOCUS"),
                new EventProcedureTemplate("OnKillFocus", "ПриПотереФокуса", "SETONKILLFOCUS"),
                new EventProcedureTemplate("OnLButtonDblClk", "ПриДвойномНажатии", "SETONLBUTTONDBLCLK", new string[] { "x", "y" }, new string[] { "x", "y" }),
                new EventProcedureTemplate("OnTapAndHold", "ПриУдержании", "SETONTAPANDHOLD")
            };

        //DateTimePicker
        private static readonly EventProcedureTemplate[] m_DateTimePickerEvents =
            {
                new EventProcedureTemplate("OnChar", "ПриВводе", "SETONCHAR", new string[] { "символ", "количество" }, new string[] { "char", "count" }),
                new EventProcedureTemplate("OnSetFocus", "ПриПолучФокуса", "SETONSETFOCUS"),
                new EventProcedureTemplate("OnKillFocus", "ПриПотереФокуса", "SETONKILLFOCUS"),
                new EventProcedureTemplate("OnTapAndHold", "ПриУдержании", "SETONTAPANDHOLD")
            };

        //GroupBox
        private static readonly EventProcedureTemplate[] m_GroupBoxEvents =
            {
            };

        //PictureBox
        private static readonly EventProcedureTemplate[] m_PictureBoxEvents =
            {
                new EventProcedureTemplate("OnClick", "ПриНажатии", "SETONPRESS"),
                new EventProcedureTemplate("OnSetFocus", "ПриПолучФокуса", "SETONSETFOCUS"),
                new EventProcedureTemplate("OnKillFocus", "ПриПотереФокуса", "SETONKILLFOCUS"),
                new EventProcedureTemplate("OnSizeChanged", "ПриИзмененииРазмера", "SETONSIZECHANGED"),
            };

        //HtmlDocument
        private static readonly EventProcedureTemplate[] m_HtmlDocumentEvents =
            {
                new EventProcedureTemplate("OnDocumentComplete", "ПриДокументСформирован", "SETONDOCUMENTCOMPLETE"),
            };

        //DrawingBox
        private static readonly EventProcedureTemplate[] m_DrawingBoxEvents =
            {
            };

        //GridTableColumn, DataGridColumn
        private static string ColumnNumRus = "номерСтолбца";
        /// <summary>
        /// Parameter names shared by the grid and data grid templates. The Rus and Eng fields form
        /// pairs, and each template keeps its Russian and English arrays in the same order, for
        /// example row key first and column number second for cell events.
        /// </summary>
        private static string ColumnNumEng = "columnNum";
        private static string RowNumRus = "ключСтроки";
        private static string RowNumEng = "rowId";
        private static string ValueRus = "значение";
        private static string ValueEng = "value";
        /// <summary>
        /// The same two array instances are passed to several templates in both grid lists rather
        /// than being rebuilt for each event.
        /// </summary>
        private static readonly string[] CellParamsRus = new string[] { RowNumRus, ColumnNumRus };
        private static readonly string[] CellParamsEng = new string[] { RowNumEng, ColumnNumEng };

        //TabControl
        private static readonly EventProcedureTemplate[] m_tabControlEvents =
        {
                new EventProcedureTemplate("OnChangeTab", "ПриСменеТекущейЗакладки", "SETONCHANGETAB", 
                                                             new string[] { "стараяЗакладка" }, 
                                                             new string[] { "lastTab" })
        };

        //GridTable
        private static readonly EventProcedureTemplate[] m_GridTableEvents =
            {
                new EventProcedureTemplate("OnColumnClick", "ПриНажатииНаСтолбец", "SETONCOLUMNCLICK", new string[] {ColumnNumRus }, new string[] { ColumnNumEng }),
                new EventProcedureTemplate("OnLabelClick", "ПриНажатииПоЯчейке", "SETONLABELCLICK", CellParamsRus, CellParamsEng),
                new EventProcedureTemplate("OnLabelDblClk", "ПриДвойномНажатииПоЯчейке", "SETONLABELDBLCLICK", CellParamsRus, CellParamsEng),
                new EventProcedureTemplate("OnBeginLabelEdit", "ПриНачалеРедактированияЯчейки", "SETONBEGINLABELEDIT", CellParamsRus, CellParamsEng),
                new EventProcedureTemplate("OnEndLabelEdit", "ПриОкончанииРедактированияЯчейки", "SETONENDLABELEDIT", 
                                        new string[] {RowNumRus, ColumnNumRus, ValueRus }, 
                                        new string[] { RowNumEng, ColumnNumEng, ValueEng }),
                new EventProcedureTemplate("OnItemChanged", "ПриСменеТекущейСтроки", "SETONITEMCHANGED", new string[] {RowNumRus }, new string[] { RowNumEng }),
                new EventProcedureTemplate("OnTapAndHold", "ПриУдержании", "SETONTAPANDHOLD"),
                new EventProcedureTemplate("OnCompareRows", "ПриСравненииСтрок", "SETONCOMPAREROWS", 
                                                                                new string[] { "первыйЭлемент", "второйЭлемент", ColumnNumRus },
                                                                                new string[] { "firstElement", "secondElement", ColumnNumEng })
            };

        //DataGrid
        private static readonly EventProcedureTemplate[] m_DataGridEvents =
            {
                new EventProcedureTemplate("OnColumnClick", "ПриНажатииНаСтолбец", "SETONCOLUMNCLICK", new string[] {ColumnNumRus }, new string[] { ColumnNumEng }),
                new EventProcedureTemplate("OnLabelClick", "ПриНажатииПоЯчейке", "SETONLABELCLICK", CellParamsRus, CellParamsEng),
                new EventProcedureTemplate("OnLabelDblClk", "ПриДвойномНажатииПоЯчейке", "SETONLABELDBLCLICK", CellParamsRus, CellParamsEng),
                new EventProcedureTemplate("OnBeginLabelEdit", "ПриНачалеРедактированияЯчейки", "SETONBEGINLABELEDIT", CellParamsRus, CellParamsEng),
                new EventProcedureTemplate("OnEndLabelEdit", "ПриОкончанииРедактированияЯчейки", "SETONENDLABELEDIT",
                                        new string[] {RowNumRus, ColumnNumRus, ValueRus },
                                        new string[] { RowNumEng, ColumnNumEng, ValueEng }),
                new EventProcedureTemplate("OnItemChanged", "ПриСменеТекущейСтроки", "SETONITEMCHANGED", new string[] {RowNumRus }, new string[] { RowNumEng }),
                new EventProcedureTemplate("OnGetIdType", "ПриПолученииТипаИдентификатора", "SETGETIDTYPE"),
                new EventProcedureTemplate("OnGetCount", "ПриПолученииКоличестваСтрок", "SETGETCOUNT"),
                new EventProcedureTemplate("OnSelect", "ПриВыборкеСтрок", "SETSELECT",
                                                        new string[] { "смещение", "количествоСтрок", "массивСтрок" },
                                                        new string[] { "shift", "rowsCount", "rowsArray" }),
                new EventProcedureTemplate("OnSave", "ПриСохранении", "SETSAVE",
                                                        new string[] { "ключСтроки", "значение" },
                                                        new string[] { "rowId", "value" }),
                new EventProcedureTemplate("OnTapAndHold", "ПриУдержании", "SETONTAPANDHOLD"),
                new EventProcedureTemplate("OnSetSort", "ПриУстановкеСортировки", "SETSETSORT",
                                                        new string[] {ColumnNumRus, "направлениеСортировки" },
                                                        new string[] {ColumnNumEng, "sortDirection" }),
                new EventProcedureTemplate("OnUpdate", "ПриМодификации", "SETUPDATE",
                                                        new string[] {"смещение", "количествоСтрок", "массивСтрок" },
                                                        new string[] {"sift", "rowsCount", "rowsArray" })
            };

        //TableBox
        private static readonly EventProcedureTemplate[] m_TableBoxEvents =
            {
                new EventProcedureTemplate("OnHeaderPress", "ПриНажатииНаШапку", "SETONHEADERPRESS"),
                new EventProcedureTemplate("OnHeaderLongPress", "ПриУдержанииНаШапке", "SETONHEADERLONGPRESS"),
                new EventProcedureTemplate("OnRowPress", "ПриНажатииНаСтроке", "SETONROWPRESS"),
                new EventProcedureTemplate("OnRowLongPress", "ПриУдержанииНаСтроке", "SETONROWLONGPRESS"),
                new EventProcedureTemplate("OnRowDoublePress", "ПриДвойномНажатииПоСтроке", "SETONROWDOUBLEPRESS"),
                new EventProcedureTemplate("OnRowTap", "ПриКасанииСтроки", "SETONROWTAP"),
                new EventProcedureTemplate("OnCurrentRowChanged", "ПриСменеТекущейСтроки", "SETONCURRENTROWCHANGED"),
                new EventProcedureTemplate("OnRowOutput", "ПриВыводеСтроки", "SETONROWOUTPUT")
            };

        //ComboBox
        private static readonly EventProcedureTemplate[] m_ComboBoxEvents =
            {
                new EventProcedureTemplate("OnChar", "ПриВводе", "SETONCHAR", new string[] { "символ", "количество" }, new string[] { "char", "count" }),
                new EventProcedureTemplate("OnSetFocus", "ПриПолучФокуса", "SETONSETFOCUS"),
                new EventProcedureTemplate("OnKillFocus", "ПриПотереФокуса", "SETONKILLFOCUS"),
                new EventProcedureTemplate("OnSelectionChange", "ПриИзмененииВыбора", "SETONSELCHAGNE"),
                new EventProcedureTemplate("OnTapAndHold", "ПриУдержании", "SETONTAPANDHOLD")
            };

        //CommandBarButton
        private static readonly EventProcedureTemplate[] m_CommandBarButtonEvents =
            {
                new EventProcedureTemplate("OnSelect", "ПриВыборе", "SETONSELECT")
            };

        //SelectionBox
        private static readonly EventProcedureTemplate[] m_SelectionBoxEvents =
            {
                new EventProcedureTemplate("OnTapAndHold", "ПриУдержании", "SETONTAPANDHOLD"),
                new EventProcedureTemplate("OnLButtonDblClk", "ПриДвойномНажатии", "SETONLBUTTONDBLCLK", new string[] { "x", "y" }, new string[] { "x", "y" }),
                new EventProcedureTemplate("OnPress", "ПриНажатии", "SETONPRESS"),
                new EventProcedureTemplate("OnChange", "ПриИзменении", "SETONCHANGE")
            };

        //ScrollablePanel
        private static readonly EventProcedureTemplate[] m_ScrollablePanelEvents =
            {
            };
    }
}
