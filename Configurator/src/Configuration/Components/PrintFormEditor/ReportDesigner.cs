/*
 * A grid editor control for print forms. It keeps row headers (`pRowHead`) that hold the cells, a
 * list of selected rectangular blocks with a selection mode, scroll bars, and two context menus.
 * It reports state to its host through the `Notification` event, using numeric codes. Search
 * either steps from the current cell or scans the selection, moving the current cell to each hit,
 * or it returns every match as a list of text triples. Combine and Uncombine merge or split the
 * selected range, marking the cells and saving them to the undo buffers first. Undo and Redo swap
 * one buffered step back and forth, gated by `canUndo` and `canRedo`.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;

using Configurator.UI.Components;

namespace Configurator.Configuration.Components.PrintFormEditor
{
    /// <summary>
    /// Класс "таблица" - элемент управления EditorControl, позволяет создавать, просматривать и редактировать таблицы
    /// на основе стандартного класса UserControl, включает в себя элементы: необходимого бордюра по размеру таблицы,
    /// автоматически регулирующиеся по размеру полос прокрутки.
    /// Создаётся стандартным образом и поддерживает все его методы + собственные и переопределенные
    /// </summary>
    public partial class ReportDesigner : UserControl
    {
        /// <summary> Делегат, отправляющий сообщения об изменениях внутри системы </summary>
        public delegate void NotificationDelegate(object sender, NotifEventArgs e);
        /// <summary> Событие, генерируемое при необходимости отправить сообщения об изменениях внутри системы </summary>
        public event NotificationDelegate Notification;

        /// <summary>
        /// Default geometry in pixels. These are used directly as rectangle widths and heights when
        /// regions are built, for example the header strips in Uncombine.
        /// </summary>
        public int defRowHeaderWidth = 50;		// by default 
        public int defRowHeight = 20;
        public int defColHeaderHeight = 20;		// by default 
        public int defColWidth = 75;
        public int defSBarSize = 15;
        /// <summary>
        /// Origin of the header strips: Uncombine uses `defXOffset` as the left edge of the
        /// row-header strip and `defYOffset` as the top of the column-header strip.
        /// </summary>
        public int defXOffset;
        public int defYOffset;

        /// <summary>
        /// Default font and colours given to the temporary `SCellProp` created in Uncombine.
        /// </summary>
        public Font defFont = new Font("Arial", 8, FontStyle.Regular);
        public Color defFrCol = Color.Black;
        public Color defBkCol = Color.Transparent;

        /// <summary>
        /// Holds the merged ranges. Combine adds a range by its top-left and bottom-right points,
        /// and Uncombine removes it by the top-left point only.
        /// </summary>
        private readonly CombinedCells combiCells;	// диспетчер объединенных ячеек
        private TextBox newCellEdit;	// прямоугольник для ввода текста
        private bool bShift;	            // нажата ли клавиша Shift
        private bool bCtrl;		            // нажата ли клавиша Ctrl

        #region Выделение ячеек
        /// <summary>
        /// The mode decides how `FindInTable` with `bSel` reads the selection: `Row` uses
        /// `iSelRow`, `Column` uses `iSelCol`, and `Cells` uses `selectedBlocks`. `All` and `Cell`
        /// answer `NoSel`, and the other values find nothing.
        /// </summary>
        public enum SelectionMode
        {
            Cell,
            Cells,
            Row,
            Column,
            All,
            None,
            Form
        }
        private SelectionMode selMode = SelectionMode.Cell;
        /// <summary>
        /// Each row of the array is one block, with two corner points in any order: X is the column
        /// and Y is the row. `selectedBlocks.Length / 2` is therefore the block count, for example
        /// a `[2,2]` array has Length 4, which is 2 blocks.
        /// </summary>
        private Point[,] selectedBlocks = new Point[1, 2];  //выделенные блоки, для выделения отдельных ячеек нужны координаты левого верхнего и правого нижнего углов
        private Sect[] RowSect;         // множество сечений по текущему виду
        private Sect[] undoRowSect;     // данные о сечениях для отката
        /// <summary>
        /// Column and row numbers of whole selected columns or rows, read by the `Column` and `Row`
        /// search modes.
        /// </summary>
        private int[] iSelCol = new int[1];	// выделенные столбцы
        private int[] iSelRow = new int[1]; // выделенные строки 
        private Sect[] ColSect;         // множество сечений по текущему виду
        private Sect[] undoColSect;     // данные о сечениях для отката
        private int iSectNum = 1;		// сечения
        private bool bSelSect = false;	// были ли сделаны сечения
        #endregion

        #region Свойства ячеек
        private ToolTip helper;
        private Point mouseCord = Point.Empty;

        // столбцы
        private SColProp[] pColHead;										// описание заголовков столбцов
        private SColProp[] undoColProp;										// данные о размерах и скрытии столбцов для отката
        private SColProp ResizingCol;
        /// <summary>
        /// Cell of the last search hit, written by `CheckCell`. Both stepwise searches also use it
        /// as the scratch start point before scanning.
        /// </summary>
        private Point schStop = Point.Empty;
        /// <summary>
        /// First column used for drawing. `SetCurrentCell` sets it three columns before the target
        /// and never below 1; `iStRow` is handled the same way.
        /// </summary>
        private int iStCol = 1;

        // строки
        private SRowProp[] pRowHead;										// описание заголовков строк
        private SRowProp[] undoRowProp;										// данные о размерах и скрытии строк для отката
        /// <summary>
        /// Cells saved for undo. Combine compares its length before and after `GetOrCreateCell` to
        /// decide whether to save a cell explicitly.
        /// </summary>
        private SCellProp[] undoCells;										// данные об изменениях в ячейках для отката
        private SRowProp ResizingRow;
        private int iStRow = 1;
        #endregion

        #region "Редактор ячеек"
        /// <summary>
        /// Left at the integer default 0, which is the Windows `WM_NULL` value. 0x0100 and 0x0101
        /// are the standard Windows key-down and key-up message numbers.
        /// </summary>
        private int WM_NULL;		// переменная для работы с TextBox
        private int WM_KEYDOWN = 0x0100;		// -‘’-//
        private int WM_KEYUP = 0x0101;		// -‘’-//
        #endregion
        
        #region Навигация в таблице
        /// <summary>
        /// Last column (X) and last row (Y) that the search loops reach. Every loop runs from 0 up
        /// to and including these values.
        /// </summary>
        private Point endForm = Point.Empty;//конечное значение для форм в таблице
        private Point endOfScroll = Point.Empty;//конечное значение для скроллинга
        private int[,] iCurColWidth = new int[1, 2];
        private int[,] iCurRowHeight = new int[1, 2];
        private HScrollBar horSBar;
        private VScrollBar verSBar;
        #endregion

        #region Контекстное меню
        /// <summary>
        /// The cell menu is read by item index elsewhere, so the order of its Add calls matters.
        /// </summary>
        private ContextMenuStrip cellContextMenu;
        private readonly ContextMenuStrip headContextMenu;			// меню для заголовков строк и столбцов
        #endregion

        #region Окно свойств ячеек
        public Image screenImg;						// скриншот экрана (для обновления и перерисовки)
        public Image screenInv;
        private CellPropDlg propDlg;
        #endregion

        #region константы для оповещения подключаемых модулей
        /// <summary>
        /// Event codes for the host. In `GotFocus` the undo code is combined with `TOTRUE` or
        /// `TOFALSE` by bitwise OR, not by addition.
        /// </summary>
        private const int NOTIFY_UNDOCHANGE = 10001;		// случилось действие, требующее отката
        private const int NOTIFY_REDOCHANGE = 10002;		// вернулись назад
        private const int NOTIFY_SAVECHANGE = 10003;		// сохранились
        private const int NOTIFY_CUTCHANGE = 10004;		// вырезали
        private const int NOTIFY_COPYCHANGE = 10005;		// скопировали
        private const int NOTIFY_PASTECHANGE = 10006;	// вставили
        private const int NOTIFY_TOTRUE = 21000;		// изменение состояния вызванного оповещением, true
        private const int NOTIFY_TOFALSE = 22000;	// изменение состояния вызванного оповещением, false
        #endregion

        #region Откат
        /// <summary>
        /// Allow one undo or redo step. `OnUndo` and `OnRedo` flip both flags together, so at most
        /// one of them is true after either runs.
        /// </summary>
        private bool canUndo;
        private bool canRedo;
        private bool saveState = true;
        #endregion


        #region Конструктор - "размещение новой таблицы"
        /// <summary>
        /// Builds the menus and scroll bars and wires the mouse, resize and focus handlers. The
        /// current cell and `endForm` start at (1,1).
        /// </summary>
        public ReportDesigner()
        {
            // `ResizeRedraw` makes the control repaint its whole area on every resize instead of
            // only the newly exposed part.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.ContainerControl, true);	// обязательно для обработки TextBox на указанной форме

            // Both corners at (1,1) make a single-cell selection at the same start position as
            // `iStCol` and `iStRow`.
            selectedBlocks[0, 0] = new Point(1, 1);
            selectedBlocks[0, 1] = new Point(1, 1);

            combiCells = new CombinedCells();

            // настройка контекстного меню ячейки
            cellContextMenu = new ContextMenuStrip();
            // Undo and Redo must stay at indices 0 and 1, and Paste at index 4:
            // `cellContextMenu_Opening` and `ReportDesigner_Click` enable them by those positions.
            cellContextMenu.Items.Add("Undo", null, OnUndo);
            cellContextMenu.Items.Add("Redo", null, OnRedo);
            // Undo and Redo start disabled. Their real state is applied each time the menu opens.
            cellContextMenu.Items[0].Enabled = false;
            cellContextMenu.Items[1].Enabled = false;
            cellContextMenu.Items.Add("Cut", Configurator.Properties.Resources.MainToolbar_Cut, OnCut);
            cellContextMenu.Items.Add("Copy", Configurator.Properties.Resources.MainToolbar_Copy, OnCopy);
            cellContextMenu.Items.Add("Paste", Configurator.Properties.Resources.MainToolbar_PasteFromClipBoard, OnPaste);
            cellContextMenu.Items.Add("Combine", null, OnCombine);
            cellContextMenu.Items.Add(new ToolStripSeparator());
            cellContextMenu.Items.Add("Properties", null, OnProperties);

            // настройка контекстного меню заголовков строк и столбцов
            headContextMenu = new ContextMenuStrip();
            // The header menu has no index-based lookups here, so its order only affects the
            // display.
            headContextMenu.Items.Add("Insert", null, OnInsert);
            headContextMenu.Items.Add("Delete", null, OnDelete);
            headContextMenu.Items.Add(new ToolStripSeparator());
            headContextMenu.Items.Add("Include to section", null, OnIncludeToSection);
            headContextMenu.Items.Add("Exclude from section", null, OnExcludeFromSection);
            headContextMenu.Items.Add(new ToolStripSeparator());
            headContextMenu.Items.Add("Size", null, OnResizeColRow);
            headContextMenu.Items.Add(new ToolStripSeparator());
            headContextMenu.Items.Add("Set color", Configurator.Properties.Resources.PrintFormDesigner_setCol, OnSetCol);
            headContextMenu.Items.Add("Remove color", Configurator.Properties.Resources.PrintFormDesigner_remCol, OnRemCol);

            // Both bars start with a range of 0..1 and share `ScrollHandler`. They are added as
            // child controls so they draw over the grid.
            horSBar = new HScrollBar();
            horSBar.Minimum = 0;
            horSBar.Maximum = 1;
            horSBar.Scroll += new ScrollEventHandler(ScrollHandler);
            Controls.Add(horSBar);

            verSBar = new VScrollBar();
            verSBar.Minimum = 0;
            verSBar.Maximum = 1;
            verSBar.Scroll += new ScrollEventHandler(ScrollHandler);
            Controls.Add(verSBar);

            endForm = new Point(1, 1);
            endOfScroll = new Point();

            // A click refreshes the Paste state, and the handlers below drive selection, resizing
            // and editing.
            Click += new EventHandler(ReportDesigner_Click);

            MouseDown += new MouseEventHandler(ReportDesigner_MouseDown);
            MouseMove += new MouseEventHandler(ReportDesigner_MouseMove);
            MouseUp += new MouseEventHandler(ReportDesigner_MouseUp);
            MouseWheel += new MouseEventHandler(ReportDesigner_MouseWheel);
            MouseDoubleClick += new MouseEventHandler(ReportDesigner_MouseDoubleClick);

            Resize += new EventHandler(ReportDesigner_Resize);
            GotFocus += new EventHandler(ReportDesigner_GotFocus);

            // Lets the Undo and Redo items reflect `canUndo` and `canRedo` at the moment the menu
            // is shown.
            cellContextMenu.Opening += new System.ComponentModel.CancelEventHandler(cellContextMenu_Opening);
        }

        /// <summary>
        /// Copies the undo and redo flags into the Enabled state of items 0 and 1. It has to run on
        /// every opening because the flags change after the menu is built.
        /// </summary>
        void cellContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (canUndo == true)
            {
                cellContextMenu.Items[0].Enabled = true;
            }
            else
            {
                cellContextMenu.Items[0].Enabled = false;
            }

            if (canRedo == true)
            {
                cellContextMenu.Items[1].Enabled = true;
            }
            else
            {
                cellContextMenu.Items[1].Enabled = false;
            }
        }

        /// <summary>
        /// Looks for any of the three custom clipboard formats (cell, row, column). If one is
        /// present it sends one notification code and enables Paste (item 4); otherwise it sends
        /// the other code and disables Paste.
        /// </summary>
        void ReportDesigner_Click(object sender, EventArgs e)
        {
            if (Configurator.Utils.ClipboardHelper.ContainsData("PrnFrmCell") ||
                Configurator.Utils.ClipboardHelper.ContainsData("PrnFrmRow") ||
                Configurator.Utils.ClipboardHelper.ContainsData("PrnFrmCol"))
            {
                if (Notification != null)
                {
                    NotifEventArgs n = new NotifEventArgs();
                    n.hWnd = Handle;
                    n.sCode = 30494;
                    Notification(this, n);
                }
                cellContextMenu.Items[4].Enabled = true;
            }
            else
            {
                if (Notification != null)
                {
                    NotifEventArgs n = new NotifEventArgs();
                    n.hWnd = Handle;
                    n.sCode = 30710;
                    Notification(this, n);
                }
                cellContextMenu.Items[4].Enabled = false;
            }
        }

        /// <summary>
        /// On focus it sends three fixed codes, then the undo state. The same `NotifEventArgs`
        /// object is reused, and only `sCode` changes between the four calls.
        /// </summary>
        void ReportDesigner_GotFocus(object sender, EventArgs e)
        {
            if (Notification != null)
            {
                NotifEventArgs n = new NotifEventArgs();
                n.hWnd = Handle;

                n.sCode = 30492;
                Notification(this, n);

                n.sCode = 30493;
                Notification(this, n);

                n.sCode = 30706;
                Notification(this, n);

                // 10001 | 21000 gives 30489 when `canUndo` is true, and 10001 | 22000 gives 30705
                // when it is false.
                n.sCode = NOTIFY_UNDOCHANGE | (canUndo ? NOTIFY_TOTRUE : NOTIFY_TOFALSE);
                Notification(this, n);
            }
        }
        #endregion

        #region Поиск в таблице
        /// <summary>
        /// Tests one cell's text and its decoding against `sData`. The caller must already have
        /// lower-cased `sData` when `bCase` is false, because only the cell side is lowered here.
        /// On a hit it stores the cell in `schStop` and makes it the current cell, then returns
        /// true.
        /// </summary>
        private bool CheckCell(SCellProp curCell, string sData, bool bCase, bool bWord)
        {
            string str = new string(curCell.cellData);
            if (!bCase)
            {
                str = str.ToLower();
            }
            bool check = false;

            check = str.Contains(sData);
            string dec = null;
            if (curCell.cellDec != null)
            {
                dec = (!bCase) ? (curCell.cellDec.ToLower()) : (curCell.cellDec);
            }

            // The whole-word position check runs against the cell text here and against the
            // decoding below, and a match in either one is enough.
            int found = str.IndexOf(sData);
            // The whole-word test here accepts only space, tab, CR or LF (or the string edge) on
            // either side of the first occurrence. For example "tax" matches in "tax rate" but not
            // in "taxes", because 'e' follows it.
            if (bWord && found >= 0)
            {
                if (found != 0)
                {
                    check = check && (str[found - 1] == (char)' '
                        || str[found - 1] == (char)'\t'
                        || str[found - 1] == (char)'\r'
                        || str[found - 1] == (char)'\n');
                }
                if (found != str.Length - sData.Length)
                {
                    check = check
                        && (str[found + sData.Length] == (char)' '
                           || str[found + sData.Length] == (char)'\t'
                           || str[found + sData.Length] == (char)'\r'
                           || str[found + sData.Length] == (char)'\n');
                }

            }

            // The decoding passes on its own terms: `decCheck` starts true and is narrowed by the
            // same boundary rule only when `bWord` is set.
            if (dec != null && dec.Contains(sData))
            {
                bool decCheck = true;
                if (bWord)
                {
                    // This index is taken from the decoding in the same case as sData.
                    found = dec.IndexOf(sData);
                    if (found != 0)
                    {
                        decCheck = decCheck && (dec[found - 1] == (char)' '
                            || dec[found - 1] == (char)'\t'
                            || dec[found - 1] == (char)'\r'
                            || dec[found - 1] == (char)'\n');
                    }
                    if (found != dec.Length - sData.Length)
                    {
                        decCheck = decCheck
                            && ((char)dec[found + sData.Length] == (char)' '
                               || (char)dec[found + sData.Length] == (char)'\t'
                               || (char)dec[found + sData.Length] == (char)'\r'
                               || (char)dec[found + sData.Length] == (char)'\n');
                    }
                }
                // OR-ing means that a whole-word match in the decoding wins even when the text
                // failed.
                check = check || decCheck;
            }

            // A hit moves the selection, so a following stepwise search starts from this cell.
            if (check)
            {
                schStop = new Point(curCell.iCol, curCell.iRow);
                SetCurrentCell(schStop);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Makes `cell` the single selected cell and sets the selection mode to `Cell`. It scrolls
        /// so that the cell sits about three columns and rows from the top-left corner, then
        /// redraws.
        /// </summary>
        public void SetCurrentCell(Point cell)
        {
            // For example, cell (10,2) gives `iStCol` 7 and `iStRow` 1, because the row value is
            // clamped to 1.
            this.iStCol = Math.Max(cell.X - 3, 1);
            this.iStRow = Math.Max(cell.Y - 3, 1);
            this.selectedBlocks[0, 0] = cell;
            this.selectedBlocks[0, 1] = cell;
            this.selMode = SelectionMode.Cell;
            Graphics gr = CreateGraphics();
            DrawFullScreen(gr, gr.Clip, false);
        }

        /// <summary>
        /// Forward search with case ignored, no whole-word test, and the whole table as scope.
        /// </summary>
        public SearchError FindInTable(string sData)
        {
            return FindInTable(sData, false, false, false, false);
        }

        /// <summary>
        /// The same as above, with a choice of direction.
        /// </summary>
        public SearchError FindInTable(string sData, bool bBkwd)
        {
            return FindInTable(sData, bBkwd, false, false, false);
        }

        /// <summary>
        /// With `bSel`, it scans the current selection in the way `selMode` defines. Without it, it
        /// steps from the cell after or before the current one to the table's end or start, with no
        /// wrap-around. It stops at the first hit, which becomes the current cell, and otherwise
        /// returns `NotFound`.
        /// </summary>
        public SearchError FindInTable(string sData, bool bBkwd, bool bCase, bool bWord, bool bSel)
        {
            SCellProp sCell = null;

            // Lowering `sData` once here is what `CheckCell` relies on for case-insensitive
            // matching.
            if (!bCase)
            {
                sData = sData.ToLower();
            }

            if (bSel)
            {
                switch (selMode)
                {
                    case SelectionMode.Row:
                        // An empty or null row list cannot be searched, so the caller gets `NoSel`
                        // rather than `NotFound`.
                        if (iSelRow == null || iSelRow.Length == 0)
                        {
                            return SearchError.NoSel;
                        }
                        if (bBkwd)
                        {
                            for (int j = 0; j < iSelRow.Length; j++)
                            {
                                for (int i = endForm.X; i >= 0; i--)
                                {
                                    sCell = SCellProp.GetCellProp(pRowHead,
                                            new Point(i, iSelRow[j]));
                                    if (sCell == null)
                                    {
                                        continue;
                                    }
                                    if (CheckCell(sCell, sData, bCase, bWord))
                                    {
                                        return SearchError.None;
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int j = iSelRow.Length - 1; j >= 0; j--)
                            {
                                for (int i = 0; i <= endForm.X; i++)
                                {
                                    sCell = SCellProp.GetCellProp(pRowHead,
                                            new Point(i, iSelRow[j]));
                                    if (sCell == null)
                                    {
                                        continue;
                                    }
                                    if (CheckCell(sCell, sData, bCase, bWord))
                                    {
                                        return SearchError.None;
                                    }
                                }
                            }
                        }
                        break;
                    case SelectionMode.Column:
                        // For each row (from `endForm.Y` down, or from 0 up), every selected
                        // column is tested; the direction flag sets the row order.
                        if (iSelCol == null || iSelCol.Length == 0)
                        {
                            return SearchError.NoSel;
                        }
                        if (bBkwd)
                        {
                            for (int j = endForm.Y; j >= 0; j--)
                            {
                                for (int i = 0; i < iSelCol.Length; i++)
                                {
                                    sCell = SCellProp.GetCellProp(pRowHead,
                                            new Point(iSelCol[i], j));
                                    if (sCell == null)
                                    {
                                        continue;
                                    }
                                    if (CheckCell(sCell, sData, bCase, bWord))
                                    {
                                        return SearchError.None;
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int j = 0; j <= endForm.Y; j++)
                            {
                                for (int i = iSelCol.Length - 1; i >= 0; i--)
                                {
                                    sCell = SCellProp.GetCellProp(pRowHead,
                                            new Point(iSelCol[i], j));
                                    if (sCell == null)
                                    {
                                        continue;
                                    }
                                    if (CheckCell(sCell, sData, bCase, bWord))
                                    {
                                        return SearchError.None;
                                    }
                                }
                            }
                        }
                        break;
                    case SelectionMode.Cells:
                        // Each block is normalised with Min and Max, so corners stored in either
                        // order give the same rectangle. Cells are scanned row by row and left to
                        // right.
                        for (int j = 0; j < selectedBlocks.Length / 2; j++)
                        {
                            for (int i = Math.Min(selectedBlocks[j, 0].Y, selectedBlocks[j, 1].Y); i <= Math.Max(selectedBlocks[j, 0].Y, selectedBlocks[j, 1].Y); i++)
                            {
                                for (int k = Math.Min(selectedBlocks[j, 0].X, selectedBlocks[j, 1].X); k <= Math.Max(selectedBlocks[j, 0].X, selectedBlocks[j, 1].X); k++)
                                {
                                    sCell = SCellProp.GetCellProp(pRowHead,
                                            new Point(k, i));
                                    if (sCell == null)
                                    {
                                        continue;
                                    }
                                    if (CheckCell(sCell, sData, bCase, bWord))
                                    {
                                        return SearchError.None;
                                    }
                                }
                            }
                        }
                        break;
                    // A single cell or the whole table is not treated as a search scope here.
                    case SelectionMode.All:
                    case SelectionMode.Cell:
                        return SearchError.NoSel;
                    // `None` and `Form` search nothing and end with `NotFound`.
                    default:
                        break;
                }
            }
            else
            {
                // The backward start is the cell left of the current one. From column 0 it moves
                // to `endForm.X` on the row above, and the row is clamped at 0; for example (0,3)
                // starts at (endForm.X, 2).
                if (bBkwd)
                {
                    schStop.X = (this.selectedBlocks[0, 0].X == 0)
                        ? endForm.X : this.selectedBlocks[0, 0].X - 1;
                    schStop.Y = (this.selectedBlocks[0, 0].X == 0)
                        ? Math.Max(this.selectedBlocks[0, 0].Y - 1, 0) : this.selectedBlocks[0, 0].Y;

                    for (int j = schStop.Y; j >= 0; j--)
                    {
                        for (int i = endForm.X; i >= 0; i--)
                        {
                            // On the start row the inner loop jumps straight to `schStop.X`, so
                            // cells right of the start point are skipped only on that row.
                            if (j == schStop.Y && i == endForm.X)
                            {
                                i = schStop.X;
                            }
                            sCell = SCellProp.GetCellProp(pRowHead, new Point(i, j));
                            if (sCell == null)
                            {
                                continue;
                            }
                            if (CheckCell(sCell, sData, bCase, bWord))
                            {
                                return SearchError.None;
                            }
                        }
                    }
                }
                else
                {
                    // The forward start is the cell right of the current one. From the last column
                    // it moves to column 0 on the next row; for example, with `endForm.X` = 5,
                    // (5,3) starts at (0,4) and (2,3) starts at (3,3).
                    schStop.X = (this.selectedBlocks[0, 0].X == this.endForm.X)
                        ? 0 : this.selectedBlocks[0, 0].X + 1;
                    schStop.Y = (this.selectedBlocks[0, 0].X == this.endForm.X)
                        ? this.selectedBlocks[0, 0].Y + 1 : this.selectedBlocks[0, 0].Y;

                    for (int j = schStop.Y; j <= endForm.Y; j++)
                    {
                        for (int i = 0; i <= endForm.X; i++)
                        {
                            // On the start row, the columns before `schStop.X` are skipped. Every
                            // later row is scanned from column 0.
                            if (j == schStop.Y && i == 0)
                            {
                                i = schStop.X;
                            }
                            sCell = SCellProp.GetCellProp(pRowHead, new Point(i, j));
                            if (sCell == null)
                            {
                                continue;
                            }
                            if (CheckCell(sCell, sData, bCase, bWord))
                            {
                                return SearchError.None;
                            }
                        }
                    }
                }
            }
            // Reached when no cell matched, and also after the `Row`, `Column` and `Cells` scans
            // end without a hit.
            return SearchError.NotFound;
        }

        /// <summary>
        /// Lists every matching cell without moving the selection. It returns null when the table
        /// has no rows or nothing matches.
        /// </summary>
        public string[] FindInTable(string sData, bool bCase, bool bWord)
        {
            string[] fStr = null;
            string str = "";
            string arStr = "";
            string drStr = "";

            if (!bCase)
            {
                sData = sData.ToLower();
            }

            // No rows means nothing to search, so the result is null rather than an empty array.
            if (this.pRowHead == null)
            {
                return null;
            }
            foreach (SRowProp row in this.pRowHead)
            {
                if (row.rowCellsHead == null)
                {
                    continue;
                }
                foreach (SCellProp cell in row.rowCellsHead)
                {
                    arStr = "";
                    drStr = "";
                    str = new string(cell.cellData);
                    if (str != null && IsMatch(str, sData, bCase, bWord))
                    {
                        arStr = "Text: \"" + str + "\"";
                    }
                    str = cell.cellDec;
                    if (str != null && IsMatch(str, sData, bCase, bWord))
                    {
                        drStr = "Decoding: \"" + str + "\"";
                    }
                    // A cell is reported when its text, its decoding or both match. The line shows
                    // each matching part.
                    if (!(arStr == "" && drStr == ""))
                    {
                        if (fStr == null)
                        {
                            fStr = new string[0];
                        }
                        // Each hit adds three entries: a display line, the column, then the row.
                        // The array length is always a multiple of 3, and entry k*3+1 and k*3+2
                        // give the position of hit k.
                        Array.Resize<string>(ref fStr, fStr.Length + 3);
                        fStr[fStr.Length - 3] =
                                "Cell: (" + cell.iCol.ToString() + ", "
                                + cell.iRow.ToString() + ") " + arStr + " " + drStr;
                        fStr[fStr.Length - 2] = cell.iCol.ToString();
                        fStr[fStr.Length - 1] = cell.iRow.ToString();
                    }
                }
            }
            return fStr;
        }

        /// <summary>
        /// Tests for the first occurrence only. With `bWord`, the characters on either side must
        /// not be a letter or digit, which differs from `CheckCell`'s whitespace-only rule: "total"
        /// matches inside "sub-total" here but not in `CheckCell`.
        /// </summary>
        private bool IsMatch(string main, string search, bool bCase, bool bWord)
        {
            if (!bCase)
            {
                main = main.ToLower();
                search = search.ToLower();
            }

            int found = main.IndexOf(search);
            if (found >= 0)
            {
                if (!bWord)
                {
                    return true;
                }
                else
                {
                    // The non-short-circuit `&` is harmless: each side guards its own index with
                    // `found == 0` or the end-of-string test before it reads a character.
                    if (((found == 0 || !Char.IsLetterOrDigit(main[found - 1])))
                        & ((found + search.Length == main.Length
                        || !Char.IsLetterOrDigit(main[found + search.Length]))))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region Операции клипборда
        /// <summary>
        /// Handles both merge and split, chosen by comparing `sender.ToString()` with the item
        /// captions. Merging uses only the first selected block.
        /// </summary>
        private void OnCombine(object sender, EventArgs e)
        {
            if (sender.ToString() == "Combine")
            {		// объединение выделенных ячеек
                // The corners are normalised, so dragging the selection in any direction gives the
                // same top-left and bottom-right points.
                int leftverh = Math.Min(this.selectedBlocks[0, 0].X, this.selectedBlocks[0, 1].X);
                int leftvert = Math.Min(this.selectedBlocks[0, 0].Y, this.selectedBlocks[0, 1].Y);
                int rightverh = Math.Max(this.selectedBlocks[0, 0].X, this.selectedBlocks[0, 1].X);
                int righvert = Math.Max(this.selectedBlocks[0, 0].Y, this.selectedBlocks[0, 1].Y);

                // The parameterless `SafeBuffer` runs before any cell is touched.
                SafeBuffer();

                int iUndoLength;
                if (undoCells != null)
                {
                    iUndoLength = undoCells.Length;
                }
                else
                {
                    iUndoLength = 0;
                }

                // `GetOrCreateCell` returns indices, not cell numbers: X indexes `pRowHead` and Y
                // indexes that row's `rowCellsHead`.
                Point firstCell = GetOrCreateCell(new Point(leftverh, leftvert), false);

                // An explicit undo save is made only when `undoCells` is still null or did not
                // grow during `GetOrCreateCell`.
                if (undoCells == null || iUndoLength == undoCells.Length)
                {
                    SafeBuffer(pRowHead[firstCell.X].rowCellsHead[firstCell.Y],
                                    SafeType.Cell);
                }

                this.selectedBlocks[0, 0] = this.selectedBlocks[0, 1] = new Point(leftverh, leftvert);
                // The anchor (top-left) cell holds the full span: (`iCol`, `iRow`) to (`iCol2`,
                // `iRow2`). For a selection (2,3)-(4,5), the anchor gets `iCol2` = 4 and `iRow2` =
                // 5.
                pRowHead[firstCell.X].rowCellsHead[firstCell.Y].iCol = leftverh;
                pRowHead[firstCell.X].rowCellsHead[firstCell.Y].iRow = leftvert;
                pRowHead[firstCell.X].rowCellsHead[firstCell.Y].iCol2 = rightverh;
                pRowHead[firstCell.X].rowCellsHead[firstCell.Y].iRow2 = righvert;

                // Registered by both corners. Uncombine later removes it by the top-left point
                // alone.
                combiCells.AddCombiCell(new Point(leftverh, leftvert), new Point(rightverh, righvert));

                // Every cell in the range except the anchor is marked as covered. For (2,3)-(4,5)
                // that is 8 of the 9 cells.
                for (int j = leftvert; j <= righvert; j++)
                {
                    for (int i = leftverh; i <= rightverh; i++)
                    {
                        if (i == leftverh && j == leftvert)
                        {
                            continue;
                        }

                        if (undoCells != null)
                        {
                            iUndoLength = undoCells.Length;
                        }
                        else
                        {
                            iUndoLength = 0;
                        }

                        Point curCell = GetOrCreateCell(new Point(i, j), false);

                        if (undoCells == null || iUndoLength == undoCells.Length)
                        {
                            SafeBuffer(pRowHead[curCell.X].rowCellsHead[curCell.Y],
                                    SafeType.Cell);
                        }

                        // Covered cells point back to the anchor through `iCol2` and `iRow2` (here
                        // 2 and 3) instead of holding a span.
                        pRowHead[curCell.X].rowCellsHead[curCell.Y].iCol2 = leftverh;
                        pRowHead[curCell.X].rowCellsHead[curCell.Y].iRow2 = leftvert;
                        // Covered cells lose their text; only the anchor's text remains visible.
                        pRowHead[curCell.X].rowCellsHead[curCell.Y].cellType |= SCellProp.CellType.Combined;
                        pRowHead[curCell.X].rowCellsHead[curCell.Y].cellData = null;
                    }
                }

                // The redraw area is enlarged by 3 pixels on each side so that the frame lines on
                // the merged cell's border are repainted too.
                Rectangle cmbRect = GetSelectionRectangle(new Point(leftverh, leftvert),
                        new Point(rightverh, righvert));
                Region reg = new Region(new Rectangle(cmbRect.X - 3, cmbRect.Y - 3,
                        cmbRect.Width + 6, cmbRect.Height + 6));
                Graphics gr = CreateGraphics();
                // The selection was collapsed to the anchor above, so the mode returns to
                // single-cell before drawing.
                selMode = SelectionMode.Cell;
                DrawFullScreen(gr, reg, false);
                gr.Dispose();
            }
            else if (sender.ToString() == "Uncombine")
            {	// разделение

                // Splitting works from the first corner of the first block. `selEdge` is kept to
                // restore the selection afterwards.
                Point selEdge = this.selectedBlocks[0, 0];
                // A separate copy of the anchor keeps its span and frame arrays readable after
                // `OnDelKey` changes the table.
                SCellProp curCell = new
                        SCellProp(defFont, defBkCol, defFrCol);
                curCell.CopyFrom(SCellProp.GetCellProp(pRowHead, this.selectedBlocks[0, 0]));
                Rectangle rect = GetSelectionRectangle(new Point(curCell.iCol,
                        curCell.iRow), new Point(curCell.iCol2, curCell.iRow2));
                Region reg = new Region(new Rectangle(rect.Left - 3, rect.Top - 3,
                        rect.Width + 6, rect.Height + 6));
                // The column-header and row-header strips next to the range are added to the
                // region so the headers repaint with the cells.
                reg.Union(new Rectangle(rect.Left, this.defYOffset,
                            rect.Width, defColHeaderHeight));
                reg.Union(new Rectangle(this.defXOffset, rect.Top,
                            this.defRowHeaderWidth, rect.Height));

                //если это объединённая ячейка
                if (curCell.iCol2 > 0)
                {
                    selMode = SelectionMode.Cells;
                    // The selection is rebuilt to cover every cell except the anchor. For an
                    // anchor at (2,3) spanning to (4,5), block 0 is (3,3)-(4,3), the rest of the
                    // first row, and block 1 is (2,4)-(4,5), the rows below.
                    if (curCell.iCol2 != curCell.iCol)
                    {
                        Point[,] curSel = new Point[2, 2];
                        curSel[0, 0] = new Point(curCell.iCol + 1, curCell.iRow);
                        curSel[0, 1] = new Point(curCell.iCol2, curCell.iRow);

                        // With a single row only block 0 is needed, so it is written into the
                        // existing array instead of a new two-block one.
                        if (curCell.iRow != curCell.iRow2)
                        {
                            curSel[1, 0] = new Point(curCell.iCol, curCell.iRow + 1);
                            curSel[1, 1] = new Point(curCell.iCol2, curCell.iRow2);
                            this.selectedBlocks = (Point[,])curSel.Clone();
                        }
                        else
                        {
                            this.selectedBlocks[0, 0] = curSel[0, 0];
                            this.selectedBlocks[0, 1] = curSel[0, 1];
                        }
                    }
                    else if (curCell.iRow != curCell.iRow2)
                    {
                        // A single-column span is everything below the anchor in the same column.
                        this.selectedBlocks[0, 0] = new Point(curCell.iCol, curCell.iRow + 1);
                        this.selectedBlocks[0, 1] = new Point(curCell.iCol, curCell.iRow2);
                    }
                    else
                    {
                        // A span of one cell has nothing to split, so it returns before any change
                        // or redraw.
                        return;
                    }
                    // `OnDelKey` is applied to the covered cells selected above, and then the
                    // anchor itself is reset.
                    OnDelKey();

                    Point cellPoint = SCellProp.GetCellInd(pRowHead, new Point(curCell.iCol, curCell.iRow));
                    // The anchor's frame settings are restored from the copy. Cloning keeps the
                    // table cell from sharing arrays with the temporary object.
                    pRowHead[cellPoint.X].rowCellsHead[cellPoint.Y].bFrame = (byte[])curCell.bFrame.Clone();
                    pRowHead[cellPoint.X].rowCellsHead[cellPoint.Y].frameStyle = (DashStyle[])curCell.frameStyle.Clone();
                    SafeBuffer(pRowHead[cellPoint.X].rowCellsHead[cellPoint.Y],
                                SafeType.Cell);
                    // An `iCol2` and `iRow2` of -1 mark the anchor as no longer merged; the branch
                    // above treats only `iCol2` > 0 as merged.
                    pRowHead[cellPoint.X].rowCellsHead[cellPoint.Y].iCol2 = -1;
                    pRowHead[cellPoint.X].rowCellsHead[cellPoint.Y].iRow2 = -1;

                    // A fresh one-block array replaces any two-block selection built for the
                    // split, leaving just the original cell selected.
                    this.selectedBlocks = new Point[1, 2];
                    this.selectedBlocks[0, 0] = selEdge;
                    this.selectedBlocks[0, 1] = selEdge;
                    selMode = SelectionMode.Cell;

                    combiCells.DelCombiCell(selEdge);

                    DrawFullScreen(CreateGraphics(), reg, false);
                }
            }
        }

        /// <summary>
        /// Copying is delegated; the selection is left unchanged.
        /// </summary>
        private void OnCopy(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void OnPaste(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        /// <summary>
        /// Copying must come first: deleting first would put the already-cleared cells on the
        /// clipboard.
        /// </summary>
        private void OnCut(object sender, EventArgs e)
        {
            CopyToClipboard();
            OnDelKey();
        }
        #endregion

        #region Контекстное меню
        /// <summary>
        /// Restores the buffered step and swaps the flags, so the next available action is Redo.
        /// </summary>
        private void OnUndo(object sender, EventArgs e)
        {
            if (canUndo)
            {
                // The same five undo arrays are passed to `RestoreSafeBuffer` as in `OnRedo`.
                RestoreSafeBuffer(undoColProp, undoRowProp, undoCells, undoRowSect, undoColSect, true);
                if (Notification != null)
                {
                    NotifEventArgs n = new NotifEventArgs();
                    n.hWnd = Handle;
                    n.sID = 0;
                    n.sCode = 30705;

                    n.hWnd = Handle;
                    n.sID = 0;
                    n.sCode = 30490;
                }
                canUndo = false;
                canRedo = true;
            }
        }

        /// <summary>
        /// Restores the buffered step and swaps the flags back, so Undo is available again.
        /// </summary>
        private void OnRedo(object sender, EventArgs e)
        {
            if (canRedo)
            {
                RestoreSafeBuffer(undoColProp, undoRowProp, undoCells, undoRowSect, undoColSect, true);

                if (Notification != null)
                {
                    NotifEventArgs n = new NotifEventArgs();
                    n.hWnd = Handle;
                    n.sID = 0;
                    n.sCode = 30489;

                    n.hWnd = Handle;
                    n.sID = 0;
                    n.sCode = 30706;
                }

                canUndo = true;
                canRedo = false;
            }
        }

        /// <summary>
        /// Public entry points for the host. They pass `this` and a null `EventArgs`, which the
        /// handlers do not read.
        /// </summary>
        public void Undo()
        {
            OnUndo(this, null);
        }

        public void Redo()
        {
            OnRedo(this, null);
        }
        #endregion
    }
}
