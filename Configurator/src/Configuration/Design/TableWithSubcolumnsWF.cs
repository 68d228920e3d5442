/*
 * A WinForms control that paints a table header whose columns can be stacked into several rows
 * under a parent column. Columns are added in order. ColumnTree links them into a doubly linked
 * list in that order and derives parent, level, start column and span from each column's Location
 * relative to the previous one. It also rescales widths so that every row of a group spans the
 * group's widest row. The Paint handler walks the linked list and works out each cell's left edge
 * and height. It draws each cell as a gradient bitmap with an optional icon and text shortened to
 * fit, then fills the unused width and draws optional grid lines.
 */
namespace Configurator.Configuration.Design {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Windows.Forms;

    #endregion

    public class TableWithSubcolumnsWF : UserControl {

        /// <summary>
        /// Width is the drawn width, which ColumnTree rewrites when it rescales; InitWidth keeps
        /// the requested width as the base for every rescale.
        /// </summary>
        public class Column {

            #region Fields
            public int Width;
            public int InitWidth;
            public ColumnLocation Location;
            public string Header;
            public Bitmap Image;
            public System.Windows.Forms.HorizontalAlignment HorizontalAlignment;
            #endregion

            #region Properties
            public string Text {
                get {
                    return Header;
                }

                set {
                    Header = value;
                }
            }
            #endregion

            #region Constructor
            public Column(int width, ColumnLocation location, string header, System.Drawing.Bitmap icon) {
                Width = InitWidth = width;
                Location = location;
                Header = header;
                Image = icon;
            }
            #endregion
        }

        /// <summary>
        /// Builds the header layout incrementally, so the result depends on the order in which
        /// columns are added.
        /// </summary>
        private class ColumnTree {

            #region Fields
            /// <summary>
            /// _roots holds the top-level group starters in order; _last is the list tail, and each
            /// Add appends after it.
            /// </summary>
            private List<TreeNode> _roots;
            private TreeNode _last;

            // Число объединений ячеек в структуре для подсчета высоты
            private int _leavesCount;
            /// <summary>
            /// Starts at 1 because there is always a top row, and grows by one when a node lands
            /// one level deeper than any before it.
            /// </summary>
            private int _levelsCount;
            #endregion

            #region Properties
            public List<TreeNode> Roots {
                get {
                    return _roots;
                }
            }

            public int LeavesCount {
                get {
                    return _leavesCount;
                }
            }

            public int LevelsCount {
                get {
                    return _levelsCount;
                }
            }
            #endregion

            #region Constructor
            public ColumnTree() {
                _last = null;
                _leavesCount = 0;
                _roots = new List<TreeNode>();

                // Всегда есть один уровень
                _levelsCount = 1;
            }
            #endregion

            #region Methods
            public void Clear() {
                _roots.Clear();
                _last = null;

                _leavesCount = 0;

                // Всегда есть один уровень
                _levelsCount = 1;
            }

            /// <summary>
            /// Example: NewColumn A (column 0), OnNextRow B (level 1 under A, column 0, A.SpanCount
            /// 1), SameColumn C (level 1 under A, column 1, A.SpanCount 2), then NewColumn D starts
            /// at column 0 + 2 = 2.
            /// </summary>
            public void Add(Column value) {
                TreeNode node = new TreeNode(value) { Prev = _last };

                if (_last != null)
                    _last.Next = node;

                // Определяем номер отрисовываемого столбца, обновляем количество объединений и родителей
                switch (value.Location) {
                    // Following a top-level node, the new node goes to the next free column after
                    // the last root's span. It becomes a root only if it is the very first node;
                    // otherwise it stays a top-level sibling reached only through the list.
                    case ColumnLocation.SameColumn:
                        _leavesCount++;

                        if (_last == null || _last.Parent == null) {
                            if (_roots.Count > 0)
                                node.Column = _roots[_roots.Count - 1].Column + (_roots[_roots.Count - 1].SpanCount > 0 ? _roots[_roots.Count - 1].SpanCount : 1);

                            if (_last == null)
                                _roots.Add(node);
                        } else {
                            // Following a child node, the new node becomes another child of the
                            // same parent at the same level.
                            node.Parent = _last.Parent;
                            _last.Parent.ChildCount++;
                            node.Level = _last.Level;

                            // Runs after the node is linked and given its level, because
                            // UpdateWidth walks Next links and compares levels.
                            UpdateWidth(_roots[_roots.Count - 1]);

                            UpdateSpan(_last.Parent);

                            node.Column = _last.Column + (_last.SpanCount > 0 ? _last.SpanCount : 1);
                        }
                        break;

                    // Places the node one row under the previous node as its child, starting at
                    // the parent's column. As the first node ever, it instead becomes a root like
                    // NewColumn.
                    case ColumnLocation.OnNextRow:
                        if (_last != null) {
                            node.Parent = _last;
                            _last.ChildCount++;
                            node.Level = _last.Level + 1;

                            UpdateWidth(_roots[_roots.Count - 1]);

                            UpdateSpan(_last);

                            node.Column = _last.Column;

                        } else {
                            _leavesCount++;

                            if (_roots.Count > 0)
                                node.Column = _roots[_roots.Count - 1].Column + (_roots[_roots.Count - 1].SpanCount > 0 ? _roots[_roots.Count - 1].SpanCount : 1);

                            _roots.Add(node);
                        }
                        break;

                    case ColumnLocation.NewColumn:
                        _leavesCount++;

                        if (_roots.Count > 0)
                            node.Column = _roots[_roots.Count - 1].Column + (_roots[_roots.Count - 1].SpanCount > 0 ? _roots[_roots.Count - 1].SpanCount : 1);

                        _roots.Add(node);
                        break;
                }

                if (node.Level > _levelsCount - 1)
                    _levelsCount++;

                // Records the deepest level in the latest group; Paint uses it to decide which
                // cells stretch down to the bottom of the header.
                if (_roots.Count > 0 && _roots[_roots.Count - 1].ChildLevel < node.Level)
                    _roots[_roots.Count - 1].ChildLevel = node.Level;

                _last = node;
            }

            /// <summary>
            /// Adds one to the node and every ancestor, so each added child widens all enclosing
            /// cells by one column.
            /// </summary>
            private void UpdateSpan(TreeNode node) {
                if (node == null)
                    return;

                node.SpanCount++;

                UpdateSpan(node.Parent);
            }

            /// <summary>
            /// The first pass sums InitWidth for the top row (the root plus following SameColumn
            /// nodes), then for each lower row, read as the children of the previous row's last
            /// cell, and keeps the largest total. The second pass stretches narrower rows to that
            /// total. For example, root 150 over children 40 and 60 gives totals [150, 100], so the
            /// children become ceil(150*40/100)=60 and 150-60=90.
            /// </summary>
            private void UpdateWidth(TreeNode node) {
                if (node == null)
                    return;

                List<int> totalInit = new List<int>();
                TreeNode current = node;
                int level = 1;
                bool canMove = true;

                int totalThisLevelInit = node.Value.InitWidth;
                while (current.Next != null && current.Next.Value.Location == ColumnLocation.SameColumn) {
                    current = current.Next;
                    totalThisLevelInit += current.Value.InitWidth;
                }

                int maxMultipleWidthInit = totalThisLevelInit;
                totalInit.Add(totalThisLevelInit);

                canMove = true;
                while (current != null & canMove) {
                    int totalLevelInit = 0;
                    for (int i = 0, cnt = current.ChildCount; i < cnt; i++) {
                        current = current.Next;
                        totalLevelInit += current.Value.InitWidth;
                    }

                    if (totalLevelInit > maxMultipleWidthInit)
                        maxMultipleWidthInit = totalLevelInit;

                    totalInit.Add(totalLevelInit);

                    // The walk ends at the list tail or when the next node sits at a shallower
                    // level, which means the group is finished.
                    if (current == null || current.Next == null || current.Next.Level < current.Level)
                        canMove = false;

                    level += 1;
                }

                // Обновляем ширину
                current = node;
                int totalWidth = 0;
                while (current.Next != null && current.Next.Value.Location == ColumnLocation.SameColumn) {
                    // Each top-row cell except the last is scaled up with ceiling rounding; the
                    // last cell below gets the remainder, so the row sums exactly to the group
                    // width.
                    current.Value.Width = (int)Math.Ceiling(maxMultipleWidthInit * (double)current.Value.InitWidth / totalInit[0]);
                    totalWidth += current.Value.Width;
                    current = current.Next;
                }

                current.Value.Width = maxMultipleWidthInit - totalWidth;

                level = 1;
                canMove = true;
                while (current != null & canMove) {
                    int childCount = current.ChildCount;
                    int totalLevelWidth = 0;
                    for (int i = 0; i < childCount; i++) {
                        current = current.Next;
                        // Only rows narrower than the group are scaled; the widest row keeps its
                        // requested widths.
                        if (totalInit[level] < maxMultipleWidthInit) {
                            if (i != childCount - 1) {
                                current.Value.Width = (int)Math.Ceiling(maxMultipleWidthInit * (double)current.Value.InitWidth / totalInit[level]);
                                totalLevelWidth += current.Value.Width;
                            } else {
                                current.Value.Width = maxMultipleWidthInit - totalLevelWidth;
                            }
                        } else {
                            current.Value.Width = current.Value.InitWidth;
                        }
                    }

                    if (current == null || current.Next == null || current.Next.Level < current.Level)
                        canMove = false;

                    level += 1;
                }
            }
            #endregion
        }

        /// <summary>
        /// A node carries two sets of links: Parent for nesting, and Prev/Next for the add order
        /// that Paint walks.
        /// </summary>
        private class TreeNode {

            #region Properties
            public TreeNode Parent { get; set; }

            public TreeNode Prev { get; set; }

            public TreeNode Next { get; set; }

            public Column Value { get; set; }

            // Количество дочерних узлов
            public int ChildCount { get; set; }

            // Количество объединяемых колонок, 0 - объединений с ячейками нет
            public int SpanCount { get; set; }

            /// <summary>
            /// 0 for the top header row; each OnNextRow step adds one.
            /// </summary>
            public int Level { get; set; }

            /// <summary>
            /// The grid column where the cell starts, counting the spans of earlier groups.
            /// </summary>
            public int Column { get; set; }

            // Максимальный уровень вложения
            public int ChildLevel { get; set; }
            #endregion

            #region Constructor
            public TreeNode(Column value) {
                Value = value;

                Parent = null;
                Prev = null;
                Next = null;

                ChildCount = 0;
                SpanCount = 0;
                Level = 0;
                Column = 0;
                ChildLevel = 0;
            }
            #endregion
        }

        #region Fields
        private ColumnTree _columns;

        // Draw GridLines
        private bool _gridLines;

        /// <summary>
        /// Pixel height of one header row; a cell's top is Level times this value.
        /// </summary>
        private const int ColumnHeight = 24;

        private System.ComponentModel.IContainer components;
        #endregion

        #region Properties
        public bool GridLines {
            get {
                return _gridLines;
            }

            set {
                _gridLines = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// InitializeComponent attaches the Paint handler that draws the header.
        /// </summary>
        public TableWithSubcolumnsWF() {
            InitializeComponent();
            _columns = new ColumnTree();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Location is read relative to the column added just before this one, so columns must be
        /// added in display order.
        /// </summary>
        public void AddColumn(int width, ColumnLocation location, string header, System.Drawing.Bitmap icon) {
            Column column = new Column(width, location, header, icon);
            _columns.Add(column);
        }

        public void AddColumn(Column column) {
            _columns.Add(column);
        }

        /// <summary>
        /// Walking Next from the first root reaches every added column, because all nodes are
        /// linked in one list.
        /// </summary>
        public void UpdateHorAlign(System.Windows.Forms.HorizontalAlignment alignment) {
            if (_columns.Roots.Count == 0)
                return;

            for (TreeNode current = _columns.Roots[0]; current != null; current = current.Next)
                current.Value.HorizontalAlignment = alignment;
        }

        /// <summary>
        /// Nothing here requests a repaint, so the old header stays on screen until the next Paint.
        /// </summary>
        public void ClearColumns() {
            _columns.Clear();
        }

        /// <summary>
        /// Draws through CreateGraphics rather than e.Graphics, after filling the clip region
        /// white.
        /// </summary>
        private void TableWithSubcolumnsWF_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
            System.Drawing.Graphics graphics = ((TableWithSubcolumnsWF)sender).CreateGraphics();

            graphics.FillRegion(new System.Drawing.SolidBrush(Color.White), e.Graphics.Clip);

            if (_columns.Roots.Count == 0) {
                graphics.Dispose();
                return;
            }

            TreeNode current = _columns.Roots[0];
            int left = 0;
            int multipleLeft = 0;
            int multipleWidth = 0;
            TreeNode firstChildOwner = current;
            while (current != null) {
                // Определяем левую координату объединенного столбца, кладем его для дочерних столбцов
                if (current.Value.Location == ColumnLocation.NewColumn) {
                    // A new group records its left edge at the right edge of the previous cell;
                    // its child rows snap back to that edge.
                    firstChildOwner = current;
                    multipleLeft = left;
                    if (current.Prev != null)
                        multipleLeft += current.Prev.Value.Width;
                }

                /* "Прыгаем" от первого родительского столбца к следующему,
				 * от дочернего - к его родителю.
				 * У первых ячеек столбца нет ссылки на предыдущие, значит нет и ссылки на родителей
				 * */
                if (current.Value.Width == 0) {
                    // Zero-width cells are skipped and do not move the running left coordinate.
                    current = current.Next;
                    continue;
                }

                // After a cell at the same or a deeper level, this cell continues to its right;
                // otherwise it starts a new row at the group's left. Example: root 0..140, first
                // child at 0, second child at 0+80.
                if (current.Prev != null && current.Prev.Level >= current.Level) {
                    left += current.Prev.Value.Width;
                } else
                    left = multipleLeft;

                // Высота колонки: количество строк * 24
                int colHeight = ColumnHeight;

                // Cells at or below the group's deepest level stretch to the header bottom. With
                // three levels, a childless root gets 24*3=72 px and a level-1 leaf gets 24*2=48
                // px.
                if (current.Level >= firstChildOwner.ChildLevel)
                    colHeight *= _columns.LevelsCount - current.Level;

                System.Drawing.Bitmap resultImage = EmptyColumn(current.Value.Width, colHeight);

                /* Если не получается сделать изображение для столбца
				 * Используем эту проверку как невалидность столбца
				 * и пропускаем его в отрисовке
				 **/
                if (resultImage == null) {
                    current = current.Next;
                    continue;
                }

                System.Drawing.Graphics graph = System.Drawing.Graphics.FromImage(resultImage);

                // Цифры координат позиций рисуемых объектов (иконка, текст) в столбце
                int top = 4;
                // The icon goes at (2, 4) and shifts the text start 18 px to the right.
                int curLeft = 2;
                if (current.Value.Image != null) {
                    graph.DrawImage(current.Value.Image, new System.Drawing.Point(2, top));
                    curLeft += 18;
                }

                int textWidth = current.Value.Width - curLeft;

                // Рисуем текст (выравнивание зависит от положения ячейки)
                if (textWidth > 1) {
                    // Text is drawn into a separate bitmap of text width minus one by 19 px, then
                    // placed at (curLeft, 6).
                    System.Drawing.Bitmap b = new Bitmap(textWidth - 1, 19);
                    System.Drawing.Graphics bmpGraph = System.Drawing.Graphics.FromImage(b);
                    bmpGraph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                    System.Drawing.Font font = new Font("Tahoma", 9f);
                    int wholeLength = (int)bmpGraph.MeasureString(current.Value.Header, font).Width;

                    string resultText = current.Value.Header;

                    // Left and Center drop two trailing characters and add "."; Right drops two
                    // leading ones and prepends "." instead. Example: "Amount" becomes "Amou.",
                    // then "Amo.", measured again after each step until it fits or one character
                    // remains.
                    while (wholeLength > textWidth && resultText.Length > 1) {
                        switch (current.Value.HorizontalAlignment) {
                            case System.Windows.Forms.HorizontalAlignment.Left:
                            case System.Windows.Forms.HorizontalAlignment.Center:
                                resultText = resultText.Substring(0, resultText.Length - 2) + ".";
                                break;

                            case System.Windows.Forms.HorizontalAlignment.Right:
                                if (resultText.Length > 2)
                                    resultText = "." + resultText.Substring(2);
                                else
                                    resultText = ".";
                                break;
                        }

                        wholeLength = (int)bmpGraph.MeasureString(resultText, font).Width;
                    }

                    System.Drawing.PointF point = new System.Drawing.PointF();

                    switch (current.Value.HorizontalAlignment) {
                        // Center uses half the spare width (integer division); Right keeps a 2 px
                        // right margin.
                        case System.Windows.Forms.HorizontalAlignment.Left:
                            point.X = 0f;
                            point.Y = 0f;
                            break;

                        case System.Windows.Forms.HorizontalAlignment.Center:
                            point.X = (textWidth - wholeLength) / 2;
                            point.Y = 0f;
                            break;

                        case System.Windows.Forms.HorizontalAlignment.Right:
                            point.X = textWidth - wholeLength - 2;
                            point.Y = 0f;
                            break;
                    }

                    bmpGraph.DrawString(resultText, font, new System.Drawing.SolidBrush(Color.Black), point);
                    graph.DrawImageUnscaled(b, curLeft, 6);

                    // multipleWidth just below keeps this cell's width so the code after the loop
                    // can find the right edge of the last cell with text.
                    bmpGraph.Dispose();
                    b.Dispose();

                    // Ширина объединенного столбца для расчета верхней границы в GridLines
                    multipleWidth = current.Value.Width;
                }

                // Отрисовка координатной сетки

                if (GridLines) {
                    // The vertical grid line sits at the cell's right edge and runs from the
                    // cell's bottom to the bottom of the control.
                    graphics.DrawLine(new System.Drawing.Pen(Color.FromArgb(255, 242, 242, 242), 0.2f), left + current.Value.Width - 1, current.Level * ColumnHeight + colHeight - 1, left + current.Value.Width - 1, ((TableWithSubcolumnsWF)sender).Height);
                }

                graphics.DrawImageUnscaled(resultImage, left, current.Level * ColumnHeight);
                graph.Dispose();
                resultImage.Dispose();

                current = current.Next;
            }

            // Если ширина таблицы больше суммарной ширины столбцов, то рисуем пустое поле
            if (left + multipleWidth < Width) {
                // After the loop, left plus multipleWidth marks where the drawn header ends; any
                // width left over in the control gets one full-height blank header cell.
                int columnHeight = ColumnHeight * _columns.LevelsCount;
                System.Drawing.Bitmap result = EmptyColumn(Width - left - multipleWidth, columnHeight);

                if (result != null) {
                    graphics.DrawImageUnscaled(result, left + multipleWidth, 0);
                    result.Dispose();
                }
            }

            // GridLines для ячеек

            for (int i = (_columns.LevelsCount - 1) * ColumnHeight + ColumnHeight + 20; GridLines && i < ((TableWithSubcolumnsWF)sender).Height; i += 20) {
                // Row lines are drawn every 20 px, starting 20 px below the bottom of the header.
                graphics.DrawLine(new System.Drawing.Pen(System.Drawing.Color.FromArgb(255, 230, 230, 230), 0.2f), 0, i, ((TableWithSubcolumnsWF)sender).Width, i);
            }

            graphics.Dispose();
        }

        /// <summary>
        /// Draws a blank header cell: a light border, a bottom shade line, a white-to-gray vertical
        /// gradient and a white top band of 8 px. Returns null when either side is 1 px or less;
        /// otherwise the caller disposes the bitmap.
        /// </summary>
        private System.Drawing.Bitmap EmptyColumn(int width, int height) {
            if (width <= 1 || height <= 1)
                return null;

            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(width, height);
            System.Drawing.Graphics bmpGraph = System.Drawing.Graphics.FromImage(bmp);

            // Рамка по контуру изображения
            System.Drawing.Rectangle borderRect = new System.Drawing.Rectangle(0, 0, width - 1, height - 1);
            // Линия по краю изображения
            bmpGraph.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.FromArgb(255, 231, 232, 234), 1f), borderRect);
            // Тень снизу
            bmpGraph.DrawLine(new Pen(Color.FromArgb(255, 213, 213, 213), 1f), 0, height - 1, width - 1, height - 1);
            // Градиент
            bmpGraph.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(borderRect, System.Drawing.Color.White, Color.FromArgb(255, 241, 242, 244), 90f), borderRect);
            // Тень сверху
            bmpGraph.FillRectangle(new System.Drawing.SolidBrush(Color.FromArgb(255, 255, 255, 255)), 0, 0, width - 1, 8);

            bmpGraph.Dispose();

            return bmp;
        }
        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // TableWithSubcolumnsWF
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TableWithSubcolumnsWF";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TableWithSubcolumnsWF_Paint);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
