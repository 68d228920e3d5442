using System;
using System.Drawing;
using System.Xml.Serialization;

namespace Configurator.Configuration.Components.PrintFormEditor
{
    /// <summary>
    /// Report table template. Short attribute names keep the XML compact, while the full-name
    /// private fields hold the values.
    /// </summary>
    [Serializable]
	public class Maket
	{
		/// <summary>
		/// XmlSerializer only writes public members, so each private field is exposed through a
		/// short public attribute property.
		/// </summary>
		[XmlAttribute] public int RHW { get { return RowHeaderWidth; } set { RowHeaderWidth = value; } }
		[XmlAttribute] public int RH { get { return RowHeight; } set { RowHeight = value; } }
		[XmlAttribute] public int CHH { get { return ColHeaderHeight; } set { ColHeaderHeight = value; } }
		[XmlAttribute] public int CW { get { return ColWidth; } set { ColWidth = value; } }
		[XmlAttribute] public int XOff { get { return XOffset; } set { XOffset = value; } }
		[XmlAttribute] public int YOff { get { return YOffset; } set { YOffset = value; } }
		[XmlAttribute] public int SBS { get { return SBarSize; } set { SBarSize = value; } }

		[XmlAttribute] public string FF { get { return FontFamily; } set { FontFamily = value; } }
		[XmlAttribute] public float FS { get { return FontSize; } set { FontSize = value; } }
		[XmlAttribute] public bool FBld { get { return FontBold; } set { FontBold = value; } }
		[XmlAttribute] public bool FItl { get { return FontItalic; } set { FontItalic = value; } }
		[XmlAttribute] public bool FUnd { get { return FontUnderline; } set { FontUnderline = value; } }
		[XmlAttribute] public bool FStr { get { return FontStrikeout; } set { FontStrikeout = value; } }
		/// <summary>
		/// Colors are stored as ARGB integers because Color itself does not serialize to a plain
		/// attribute.
		/// </summary>
		[XmlAttribute] public int FC { get { return FrCol; } set { FrCol = value; } }
		[XmlAttribute] public int BC { get { return BkCol; } set { BkCol = value; } }
		/// <summary>
		/// These defaults apply whenever an attribute is missing from the XML, since the
		/// parameterless constructor leaves them in place.
		/// </summary>
		private int RowHeaderWidth = 50;
		private int RowHeight = 20;
		private int ColHeaderHeight = 20;
		private int ColWidth = 75;
		private int XOffset;
		private int YOffset;
		private int SBarSize = 15;

		private string FontFamily = "Arial";
		private float FontSize = 8;
		private bool FontBold;
		private bool FontItalic;
		private bool FontUnderline;
		private bool FontStrikeout;
		private int FrCol = Color.Black.ToArgb();
		/// <summary>
		/// The Transparent default has alpha 0, so a loaded BC without alpha restored would also be
		/// transparent.
		/// </summary>
		private int BkCol = Color.Transparent.ToArgb();

        /// <summary>
        ///  Информация об определенном разделе шаблона таблицы отчета, определённом числом строк(колонок)
        /// </summary>
        public class SectProp
        {
            /// <summary>
            /// Название раздела;
            /// </summary>
            [XmlAttribute]
            public string name { get; set; }
            /// <summary>
            /// Начальная строка(колонка) раздела;
            /// </summary>
            [XmlAttribute]
            public int iS { set; get; }
            /// <summary>
            /// Конечная строка(колонка) раздела
            /// </summary>
            [XmlAttribute]
            public int iE { set; get; }
        }
        /// <summary>
        /// Информация об определённой ячейке шаблона таблицы отчёта
        /// </summary>
        public class CellProp
        {
            /// <summary>
            /// данные, хранящиеся в ячейке
            /// </summary>
            public string CellData;
            /// <summary>
            /// Строка-комметарий, сохраняемая совместно
            /// </summary>
            public string CellDec;
            /// <summary>
            /// Рамочка ячейки
            /// 0 - границы ячейки
            /// 1 - границы ячейки
            /// 2 - углы ячейки
            /// 3 - не определенно
            /// </summary>
            public byte[] CellFrame;
            /// <summary>
            /// Строковый массив словарных статей
            /// </summary>
            public string[] CellDS;
            /// <summary>
            /// -1 is the value for a cell whose XC or YC attribute is absent.
            /// </summary>
            private int iComX = -1;     //Величина сжатия (X+/X-) ячейки для совпадения ячейки контрола ее размеру на макете
            private int iComY = -1;     //Величина сжатия (Y+/Y-) ячейки для совпадения ячейки контрола ее размеру на макете

            /// <summary>
            /// Колонка
            /// </summary>
            [XmlAttribute]
            public int i { get; set; }
            /// <summary>
            /// Величина сжатия (X+/X-) ячейки для совпадения ячейки контрола ее размеру на макете
            /// </summary>
            [XmlAttribute]
            public int XC { get { return iComX; } set { iComX = value; } }
            /// <summary>
            /// Величина сжатия (Y+/Y-) ячейки для совпадения ячейки контрола ее размеру на макете
            /// </summary>
            [XmlAttribute]
            public int YC { get { return iComY; } set { iComY = value; } }
            /// <summary>
            /// The attribute stays attached to the property even though the doc comment sits
            /// between them.
            /// </summary>
            [XmlAttribute]
            /// <summary>
            /// Тип контрола, соответстввующего данной ячейке в форме
            /// </summary>
            public string type { get; set; }

            [XmlAttribute]
            /// <summary>
            /// Cемейство шрифт
            /// </summary>
            public string FF { get; set; }

            [XmlAttribute]
            /// <summary>
            /// Размер шрифта
            /// </summary>
            public float FS { get; set; }

            [XmlAttribute]
            /// <summary>
            /// Жирность шрифта
            /// </summary>
            public bool FBld { get; set; }

            [XmlAttribute]
            /// <summary>
            /// Наклонность шрифта
            /// </summary>
            public bool FItl { get; set; }

            [XmlAttribute]
            /// <summary>
            /// Подчеркнутость шрифта
            /// </summary>
            public bool FUnd { get; set; }

            [XmlAttribute]
            /// <summary>
            /// Зачеркнутость шрифта
            /// </summary>
            public bool FStr { get; set; }

            /// <summary>
            /// Colors are ARGB integers, as in the template-level FC and BC; unset values read as
            /// 0.
            /// </summary>
            [XmlAttribute]
            /// <summary>
            /// Цвет фона шрифта
            /// </summary>
            public int BC { get; set; }

            [XmlAttribute]
            /// <summary>
            /// Цвет текста
            /// </summary>
            public int TC { get; set; }

            [XmlAttribute]
            /// <summary>
            /// Цвет рамки
            /// </summary>
            public int FC { get; set; }

            [XmlAttribute]
            /// <summary>
            /// Горизонтальное выравнивание
            /// </summary>
            public string HA { get; set; }

            [XmlAttribute]
            /// <summary>
            /// Вертикавльное выравнивание
            /// </summary>
            public string VA { get; set; }

            /// <summary>
            /// MD is kept as a string, so any text survives serialization unchanged.
            /// </summary>
            [XmlAttribute]
            /// <summary>
            /// Флаг объединения ячейки
            /// </summary>
            public string MD { get; set; }
        }

        /// <summary>
        /// Информация об определённой строке таблицы отчета
        /// </summary>
        public class RowProp
        {
            /// <summary>
            /// Номер строки шаблона отчета
            /// </summary>
            [XmlAttribute]
            public int i { get; set; }
            /// <summary>
            /// Высота строки шаблона отчета
            /// </summary>
            [XmlAttribute]
            public int h { get; set; }
            /// <summary>
            /// Кол-во ячеек в строке шаблона отчета
            /// </summary>
            [XmlAttribute]
            public int c { get; set; }

            /// <summary>
            /// массив (каждый елемент- структура CellProp)
            /// </summary>
            public Maket.CellProp[] Cells;
        }
        /// <summary>
        /// Информация об определённом столбце таблицы отчета
        /// </summary>
        public class ColProp
        {
            /// <summary>
            /// Номер столбца шаблона отчета
            /// </summary>
            [XmlAttribute]
            public int i { get; set; }
            /// <summary>
            /// Ширина столбца шаблона отчета
            /// </summary>
            [XmlAttribute]
            public int w { get; set; }
            /// <summary>
            /// Кол-во ячеек в столбце шаблона отчета
            /// </summary>
            [XmlAttribute]
            public int c { get; set; }
        }

        /// <summary>
        /// These arrays are null until assigned; an absent section list deserializes as null, not
        /// empty.
        /// </summary>
        public SectProp[] RowSecs;  //массив, описывающих строковые разделы шаблона таблицы  (каждый елемент- структура SectProp)
        public SectProp[] ColSecs;  //массивы, описывающих колоночные разделы шаблона таблицы  (каждый елемент- структура SectProp)

        public RowProp[] Rows;        //массив, описывающих строки шаблона таблицы  (каждый елемент- структура RowProp)
        public ColProp[] Cols;        //массивы, описывающих столбцы шаблона таблицы  (каждый елемент- структура ColProp)


        /// <summary>
        /// XmlSerializer requires a public parameterless constructor; it keeps the field defaults.
        /// </summary>
        public Maket()
        {

        }
        /// <summary>
        /// Every field is overwritten here. defFont must not be null, and the colors are reduced to
        /// ARGB integers.
        /// </summary>
        public Maket(int RowHW, int RowH, int ColHH, int ColW, int XOffset, int YOffset, int SBarSize, Font defFont, Color FrCol, Color BkCol)
        {
            RHW = RowHW;
            RH = RowH;
            CHH = ColHH;
            CW = ColW;
            XOff = XOffset;
            YOff = YOffset;
            SBS = SBarSize;

            FF = defFont.FontFamily.Name;
            FS = defFont.Size;
            FBld = defFont.Bold;
            FItl = defFont.Italic;
            FUnd = defFont.Underline;
            FStr = defFont.Strikeout;
            FC = FrCol.ToArgb();
            BC = BkCol.ToArgb();
        }
	}
}
