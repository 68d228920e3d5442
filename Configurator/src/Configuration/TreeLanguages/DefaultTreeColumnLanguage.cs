/*
 * Supplies two fixed sets of configuration tree labels, one in Russian and one in English, and
 * each overridden member returns a constant string. Both classes override the same members in the
 * same order. Choosing one instance therefore switches the tree captions, the data type names and
 * the default code and name requisite names together. The end-of-function and end-of-procedure
 * keywords come from application resources instead of literals, so changing them needs no edit
 * here.
 */
namespace Configurator.Configuration.TreeLanguages
{
    /// <summary>
    /// Russian label set. CatalogListForm and DocumentListForm return the same text, as do
    /// CatalogElementForms and Forms, so a caption alone doesn't tell which node it belongs to.
    /// </summary>
    public class RussianTreeLanguage : ConfigurationTreeLanguage
    {
        public override string Configuration => "Конфигурация";

        public override string GlobalModules => "Глобальные модули";

        public override string Constants => "Константы";

        public override string Catalogs => "Справочники";
        public override string CatalogElements => "Элементы";
        public override string ElementHead => "Шапка";
        public override string TableParts => "Табличные части";
        public override string CatalogElementForms => "Формы";
        public override string CatalogElementForm => "ФормаЭлемента";
        public override string CatalogListForm => "ФормаСписка";
        public override string CatalogGroupings => "Группы";
        public override string CatalogGroupForm => "ФормаГруппы";
        public override string CatalogPrintForms => "Печатные формы";

        public override string Documents => "Документы";

        public override string DocumentListForm => "ФормаСписка";

        public override string DocumentForm => "ФормаДокумента";

        public override string Numerators => "Нумераторы";
        public override string Tables => "Таблицы";
        public override string Enumerations => "Перечисления";
        public override string Forms => "Формы";
        public override string ScreenSizes => "Размеры форм";
        public override string DialogForms => "Формы диалогов";
        public override string ReportForms => "Формы отчетов";
        public override string Resources => "Ресурсы";
        public override string Menus => "Меню";
        public override string Images => "Изображения";
        public override string Icons => "Иконки";
        public override string Dictionaries => "Словари";
        public override string StringType => "Строка";
        public override string NumberType => "Число";
        public override string DateTimeType => "ДатаВремя";
        public override string BoolType => "Логический";
        public override string PictureType => "Картинка";
        public override string UndefinedType => "Неопределенный";
        /// <summary>
        /// Both keywords are read from the resource file on each access.
        /// </summary>
        public override string EndFunctionWord => global::Configurator.Properties.Resources.EndFunctionRussianName;
        public override string EndProcedureWord => global::Configurator.Properties.Resources.EndProcedureRussianName;
        /// <summary>
        /// These two use auto-property initializers, which set the value once per instance. The
        /// expression-bodied members return their literal on each read, and either way the value
        /// never changes.
        /// </summary>
        public override string CodeRequisite { get; } = "Код";
        public override string NameRequisite { get; } = "Наименование";

        public override string Fonts => "Шрифты";
    }

    /// <summary>
    /// English label set with the same members as the Russian one. It also reuses "ListForm" and
    /// "Forms" for two members each.
    /// </summary>
    public class EnglishTreeLanguage : ConfigurationTreeLanguage
    {
        public override string Configuration => "Configuration";

        public override string GlobalModules => "Global modules";

        public override string Constants => "Constants";

        public override string Catalogs => "Catalogs";

        public override string CatalogElements => "Elements";
        public override string ElementHead => "Header";
        public override string TableParts => "Table parts";
        public override string CatalogElementForms => "Forms";
        public override string CatalogElementForm => "ElementForm";
        public override string CatalogListForm => "ListForm";
        public override string CatalogGroupings => "Groups";
        public override string CatalogGroupForm => "GroupForm";
        public override string CatalogPrintForms => "Print forms";

        public override string Documents => "Documents";

        public override string DocumentListForm => "ListForm";

        public override string DocumentForm => "DocumentForm";

        public override string Numerators => "Numerators";
        public override string Tables => "Tables";
        public override string Enumerations => "Enumerations";
        public override string Forms => "Forms";
        public override string ScreenSizes => "Form sizes";
        public override string DialogForms => "Dialog forms";
        public override string ReportForms => "Report forms";
        public override string Resources => "Resources";
        public override string Menus => "Menus";
        public override string Images => "Images";
        public override string Icons => "Icons";
        public override string Dictionaries => "Dictionaries";
        public override string StringType => "String";
        public override string NumberType => "Number";
        public override string DateTimeType => "DateTime";
        public override string BoolType => "Bool";
        public override string PictureType => "Picture";
        /// <summary>
        /// This text equals FormBaseColumn.DefaultType, which a new column receives as its Type.
        /// </summary>
        public override string UndefinedType => "Undefined";
        /// <summary>
        /// Taken from the English entries of the same resources the Russian set uses.
        /// </summary>
        public override string EndFunctionWord => global::Configurator.Properties.Resources.EndFunctionEnglishName;
        public override string EndProcedureWord => global::Configurator.Properties.Resources.EndProcedureEnglishName;
        /// <summary>
        /// These requisite names, like the Russian ones, are fixed per instance by initializers.
        /// </summary>
        public override string CodeRequisite { get; } = "Code";
        public override string NameRequisite { get; } = "Name";

        public override string Fonts => "Fonts";
    }
}
