/*
 * Shows a pop-up tool window that lists functions and procedures so the user can jump to their
 * line, with a collapsible panel of recent jumps below the list. The constructor fills funcList
 * from name/line pairs. It fills histList from the newest ten history names, matching each one to
 * a funcList row to borrow that row's line and icon. Typing in textBox1 moves the selection to the
 * first row, at or after the current one, whose name starts with the typed text. Enter or a
 * double-click in either grid closes the form and raises OnListSelect with that row's line and
 * name; Escape or losing focus also closes the form.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Configurator.UI.Components.CodeEditor
{
	public class APEditFuncList : Form
	{
		private IContainer components;
		private ImageList funcImageList;
		private TextBox textBox1;
		private Button historyOpen;
		private Label lblJumpsHistory;
		private Label label1;
		private DataGridView funcList;
		private DataGridView histList;
		private DataGridViewImageColumn iconColumn;
		private DataGridViewTextBoxColumn nameColumn;
		private DataGridViewImageColumn dataGridViewImageColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;

		/// <summary>
		/// Flipped by historyOpen_Click before it is used, so it holds the opposite of the state
		/// about to be shown; historyOpen_Paint also reads it to draw a minus or a plus.
		/// </summary>
		private bool hisOpen = true;

		/// <summary>
		/// funcArr holds pairs: a name prefixed by a kind letter, then its line as text. 'f' picks
		/// the function icon, 'p' the procedure icon, and any other letter leaves no icon. For
		/// example {"fMain", "12"} gives a row showing "Main" with Tag 12. An odd length, an empty
		/// name entry or a non-numeric line throws. funcHis may be null.
		/// </summary>
		public APEditFuncList(string[] funcArr, StringCollection funcHis, bool hOpen)
		{
			InitializeComponent();
			SetLanguage();

			for (var i = 0; i < funcArr.Length; i += 2)
			{
				var row = new DataGridViewRow { Height = 17 };
				var imageCell = new DataGridViewImageCell();
				if (funcArr[i][0] == 'f')
					imageCell.Value = Properties.Resources.function_normal;
				else if (funcArr[i][0] == 'p')
					imageCell.Value = Properties.Resources.proc;

				// Drops the kind letter so the shown name, and the history lookup below, use the
				// bare name.
				funcArr[i] = funcArr[i].Substring(1, funcArr[i].Length - 1);

				// The line number lives in the text cell's Tag, which funcList_DoubleClick reads
				// back.
				var textCell = new DataGridViewTextBoxCell { Value = funcArr[i], Tag = int.Parse(funcArr[i + 1]) };

				row.Cells.Add(imageCell);
				row.Cells.Add(textCell);
				funcList.Rows.Add(row);
			}

			if (funcHis != null)
			{
				// Takes at most ten entries, walking funcHis from its end so the newest entry
				// comes first.
				for (var i = 0; i < 10; i++)
				{
					if (i >= funcHis.Count)
						break;

					var rowNew = new DataGridViewRow { Height = 17 };

					var cell = new DataGridViewImageCell { Style = { BackColor = Color.FromArgb(128, 255, 128) } };
					var cell2 = new DataGridViewTextBoxCell { Style = { BackColor = Color.FromArgb(128, 255, 128) }, Value = funcHis[funcHis.Count - 1 - i] };
					cell2.Style.ForeColor = Color.DarkRed;
					// Tag -1 and dark red mark a name not found in funcList; funcList_DoubleClick
					// ignores such rows.
					cell2.Tag = -1;

					foreach (DataGridViewRow rowOld in funcList.Rows)
					{
						DataGridViewImageCell imgCel = null;

						// imgCel remembers the image cell seen before the text cell in the same
						// row, so a match copies that row's icon.
						foreach (var cel in rowOld.Cells)
						{
							if (cel is DataGridViewTextBoxCell && (string)((DataGridViewTextBoxCell)cel).Value == funcHis[funcHis.Count - 1 - i])
							{
								cell2.Style.ForeColor = Color.Blue;
								cell2.Tag = ((DataGridViewTextBoxCell)cel).Tag;
								cell.Value = imgCel != null ? imgCel.Value : null;
								imgCel = null;
								break;

							}
							if (cel is DataGridViewImageCell)
								imgCel = (DataGridViewImageCell)cel;
						}
						// Stops scanning rows once a match has supplied a positive line.
						if ((int)cell2.Tag > 0)
							break;
					}

					rowNew.Cells.Add(cell);
					rowNew.Cells.Add(cell2);

					histList.Rows.Add(rowNew);

					// Grows with each row, 17 pixels per row plus 15, so three rows give 66.
					histList.Height = (histList.Rows.Count * 17) + 15;
				}
			}

			// Stored inverted because historyOpen_Click flips it back, so the panel ends in the
			// hOpen state with the matching height applied and OnHistOpen raised.
			hisOpen = !hOpen;

			historyOpen_Click(this, null);
		}

		private void SetLanguage()
		{
			Text = Program.Language["FLF_Caption"];
			lblJumpsHistory.Text = Program.Language["FLF_JumpsHistory"];
		}

		private void APEditFuncList_Deactivate(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Draws a minus sign, and adds a vertical stroke when the history is collapsed, which
		/// turns it into a plus.
		/// </summary>
		private void historyOpen_Paint(object sender, PaintEventArgs e)
		{
			var g = e.Graphics;
			g.DrawLine(Pens.Black, 1, 4, 7, 4);
			if (!hisOpen)
				g.DrawLine(Pens.Black, 4, 1, 4, 7);
		}

		private void historyOpen_Click(object sender, EventArgs e)
		{
			hisOpen = !hisOpen;
			historyOpen.Refresh();
			if (!hisOpen)
			{
				histList.Visible = false;
				// 210 fits everything above histList; when open, the history adds its own height
				// plus 10, so three rows give 286.
				Height = 210;
			}
			else
			{
				Height = 210 + histList.Height + 10;
				histList.Visible = true;
			}

			// Listeners tell the state apart by the argument: an EventArgs instance when opened,
			// null when closed.
			if (OnHistOpen != null)
				OnHistOpen(this, hisOpen ? new EventArgs() : null);
		}

		/// <summary>
		/// Returning false lets every key, Escape included, continue through normal processing.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Escape)
				Close();
			return false;
		}

		private void funcList_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter acts like a double-click on whichever grid sent it.
			if (e.KeyData == Keys.Return)
				funcList_DoubleClick(sender, null);
		}

		private void textBox1_KeyUp(object sender, KeyEventArgs e)
		{
			if (textBox1.Text == "")
				return;

			if (e.KeyData == Keys.Up)
				textBox1.SelectionStart = textBox1.Text.Length;

			//поиск при вводе букв
			if (!char.IsLetterOrDigit((char)e.KeyCode) && !char.IsSymbol((char)e.KeyCode))
				return;

			//при удалении букв
			if (e.KeyData == Keys.Back)
			{
				try
				{
					var r = funcList.CurrentCell.RowIndex;
					var findBool = false;
					for (var i = r; i >= 0; i--)
					{
						foreach (DataGridViewCell c in funcList.Rows[i].Cells)
						{
							if (c is DataGridViewTextBoxCell)
							{
								var s1 = textBox1.Text.ToLower();
								var s2 = ((string)c.Value).ToLower();
								s2.Substring(0, s1.Length);
								if (s2.IndexOf(s1) < 0)
								{
									funcList.CurrentCell = c;
									findBool = true;
									break;
								}
							}
						}
						if (findBool)
							break;
					}
				}
				catch { }
			}
			else //при добавлении
			{
				try
				{
					// Searches forward from the current row. Any exception, such as one from a
					// null CurrentCell, is swallowed and leaves the selection as it was.
					var r = funcList.CurrentCell.RowIndex;
					var findBool = false;
					for (var i = r; i < funcList.Rows.Count; i++)
					{
						foreach (DataGridViewCell c in funcList.Rows[i].Cells)
						{
							if (c is DataGridViewTextBoxCell)
							{
								var s1 = textBox1.Text.ToLower();
								var s2 = ((string)c.Value).ToLower();
								// Cutting the name to the typed length turns IndexOf into a
								// case-insensitive prefix test. Typed "ge" matches "GetValue",
								// while typed "got" cuts "Go" to "go", which does not contain
								// "got".
								s2 = s2.Substring(0, Math.Min(s1.Length, s2.Length));
								if (s2.IndexOf(s1) >= 0)
								{
									funcList.CurrentCell = c;
									findBool = true;
									break;
								}
							}
						}
						if (findBool)
							break;
					}
				}
				catch { }
			}
		}

		private void textBox1_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter always confirms the funcList selection, even if histList was used last.
			if (e.KeyData == Keys.Return)
				funcList_DoubleClick(funcList, null);
			else if (e.KeyData == Keys.Down) //Как только поле активно стрелка вниз
			{
				if (funcList.CurrentCell == null)
					return;
				var curr = funcList.CurrentCell.RowIndex; //выбираем строку
				// On the last row Down does nothing.
				if (curr != funcList.Rows.Count - 1) //Если не последняя то
				{
					foreach (DataGridViewCell dgc in funcList.Rows[curr + 1].Cells)
					//берем ячейку следующей строки
					{
						if (dgc is DataGridViewTextBoxCell) //которая имеет значения
						{
							funcList.CurrentCell = dgc; //и делаем текущей
						}
					}
				}
			}
			else if (e.KeyData == Keys.Up) //как только поле активно стрелка вверх
			{
				if (funcList.CurrentCell == null)
					return;
				var curr = funcList.CurrentCell.RowIndex; //выбираем строку
				// On the first row the selection stays put, but the caret is still moved to the
				// end below.
				if (curr != 0) //Если не первая то
				{
					foreach (DataGridViewCell dgc in funcList.Rows[curr - 1].Cells)
					//берем ячейку предыдущей строки
					{
						if (dgc is DataGridViewTextBoxCell) //которая имеет значения
						{
							funcList.CurrentCell = dgc; //и делаем текущей
						}
					}
				}

				textBox1.SelectionStart = textBox1.Text.Length;
			}
			else if (textBox1.Text == "")
				//Если поле пустое, то снова выделяем первую строку (потому что она может быть выделена цветом истории)
			{
				// Does nothing if funcList has no rows.
				if (funcList.Rows.Count == 0)
					return;
				foreach (DataGridViewCell dgc in funcList.Rows[0].Cells)
				//берем ячейку первой строки
				{
					if (dgc is DataGridViewTextBoxCell) //которая имеет значения
					{
						funcList.CurrentCell = dgc; //и делаем текущей
					}
				}
			}
		}

		private void funcList_DoubleClick(object sender, EventArgs e)
		{
			// sender may be funcList or histList, since both grids route DoubleClick and Enter
			// here.
			if (((DataGridView)sender).CurrentCell == null)
				return;

			var curRRow = ((DataGridView)sender).CurrentCell.OwningRow;
			var line = 0;
			string name = null;
			foreach (DataGridViewCell c in curRRow.Cells)
			{
				if (c is DataGridViewTextBoxCell)
				{
					// Reads the line from the Tag set by the constructor; line stays 0 if the row
					// has no text cell.
					line = (int)((DataGridViewTextBoxCell)c).Tag;
					name = (string)((DataGridViewTextBoxCell)c).Value;
				}
			}

			// Negative lines are history names with no match in funcList, so nothing happens and
			// the form stays open.
			if (line < 0)
				return;

			// Closes before raising OnListSelect, so handlers run after the list is gone.
			Close();

			if (OnListSelect != null)
			{
				var args = new SelEventArgs(line, name);
				OnListSelect(this, args);
			}
		}

		private void funcList_SelectionChanged(object sender, EventArgs e)
		{
			// Setting CurrentCell raises SelectionChanged again, but the new cell is a text cell,
			// so the re-entry stops after one step.
			if (((DataGridView)sender).CurrentCell is DataGridViewImageCell)
				//чтобы выделялась вся строка, когда выбранна ячейка только с иконкой
			{
				foreach (DataGridViewCell dgc in ((DataGridView)sender).CurrentRow.Cells)
				//берем ячейку текущей строки
				{
					if (dgc is DataGridViewTextBoxCell) //которая имеет значения
					{
						((DataGridView)sender).CurrentCell = dgc; //и делаем текущей
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Both grids share the funcList handlers; histList sits at y 186, just below the 210 base
		/// height used by historyOpen_Click.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			var resources = new ComponentResourceManager(typeof(APEditFuncList));
			funcImageList = new ImageList(components);
			textBox1 = new TextBox();
			historyOpen = new Button();
			lblJumpsHistory = new Label();
			label1 = new Label();
			funcList = new DataGridView();
			iconColumn = new DataGridViewImageColumn();
			nameColumn = new DataGridViewTextBoxColumn();
			histList = new DataGridView();
			dataGridViewImageColumn1 = new DataGridViewImageColumn();
			dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
			((ISupportInitialize)funcList).BeginInit();
			((ISupportInitialize)histList).BeginInit();
			SuspendLayout();
			// 
			// funcImageList
			// 
			funcImageList.ImageStream = (ImageListStreamer)resources.GetObject("funcImageList.ImageStream");
			funcImageList.TransparentColor = Color.Transparent;
			funcImageList.Images.SetKeyName(0, "func.png");
			funcImageList.Images.SetKeyName(1, "proc.png");
			// 
			// textBox1
			// 
			textBox1.Location = new Point(12, 9);
			textBox1.Name = "textBox1";
			textBox1.Size = new Size(264, 20);
			textBox1.TabIndex = 1;
			textBox1.KeyDown += textBox1_KeyDown;
			textBox1.KeyUp += textBox1_KeyUp;
			// 
			// historyOpen
			// 
			historyOpen.Location = new Point(12, 171);
			historyOpen.Name = "historyOpen";
			historyOpen.Size = new Size(10, 10);
			historyOpen.TabIndex = 2;
			historyOpen.UseVisualStyleBackColor = true;
			historyOpen.Click += historyOpen_Click;
			historyOpen.Paint += historyOpen_Paint;
			// 
			// lblJumpsHistory
			// 
			lblJumpsHistory.AutoSize = true;
			lblJumpsHistory.Location = new Point(28, 170);
			lblJumpsHistory.Name = "lblJumpsHistory";
			lblJumpsHistory.Size = new Size(72, 13);
			lblJumpsHistory.TabIndex = 3;
			lblJumpsHistory.Text = "Jumps History";
			lblJumpsHistory.DoubleClick += historyOpen_Click;
			// 
			// label1
			// 
			label1.Location = new Point(31, 165);
			label1.Margin = new Padding(0);
			label1.Name = "label1";
			label1.RightToLeft = RightToLeft.No;
			label1.Size = new Size(258, 26);
			label1.TabIndex = 4;
			label1.Text = "________________________________________";
			// 
			// funcList
			// 
			funcList.AccessibleRole = AccessibleRole.None;
			funcList.AllowUserToAddRows = false;
			funcList.AllowUserToDeleteRows = false;
			funcList.AllowUserToResizeColumns = false;
			funcList.AllowUserToResizeRows = false;
			funcList.BackgroundColor = SystemColors.Window;
			funcList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			funcList.ColumnHeadersVisible = false;
			funcList.Columns.AddRange(new DataGridViewColumn[] { iconColumn, nameColumn });
			funcList.EditMode = DataGridViewEditMode.EditProgrammatically;
			funcList.GridColor = SystemColors.Window;
			funcList.Location = new Point(12, 34);
			funcList.MultiSelect = false;
			funcList.Name = "funcList";
			funcList.ReadOnly = true;
			funcList.RowHeadersVisible = false;
			funcList.SelectionMode = DataGridViewSelectionMode.CellSelect;
			funcList.Size = new Size(264, 130);
			funcList.TabIndex = 5;
			funcList.SelectionChanged += funcList_SelectionChanged;
			funcList.DoubleClick += funcList_DoubleClick;
			funcList.KeyDown += funcList_KeyDown;
			// 
			// iconColumn
			// 
			iconColumn.HeaderText = "";
			iconColumn.Name = "iconColumn";
			iconColumn.ReadOnly = true;
			iconColumn.Width = 20;
			// 
			// nameColumn
			// 
			nameColumn.HeaderText = "";
			nameColumn.Name = "nameColumn";
			nameColumn.ReadOnly = true;
			nameColumn.Width = 220;
			// 
			// histList
			// 
			histList.AllowUserToAddRows = false;
			histList.AllowUserToDeleteRows = false;
			histList.AllowUserToResizeColumns = false;
			histList.AllowUserToResizeRows = false;
			histList.BackgroundColor = Color.FromArgb(128, 255, 128);
			histList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			histList.ColumnHeadersVisible = false;
			histList.Columns.AddRange(new DataGridViewColumn[] { dataGridViewImageColumn1, dataGridViewTextBoxColumn1 });
			histList.EditMode = DataGridViewEditMode.EditProgrammatically;
			histList.GridColor = Color.FromArgb(128, 255, 128);
			histList.Location = new Point(12, 186);
			histList.MultiSelect = false;
			histList.Name = "histList";
			histList.ReadOnly = true;
			histList.RowHeadersVisible = false;
			histList.SelectionMode = DataGridViewSelectionMode.CellSelect;
			histList.Size = new Size(264, 45);
			histList.TabIndex = 6;
			histList.SelectionChanged += funcList_SelectionChanged;
			histList.DoubleClick += funcList_DoubleClick;
			histList.KeyDown += funcList_KeyDown;
			// 
			// dataGridViewImageColumn1
			// 
			dataGridViewImageColumn1.HeaderText = "";
			dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
			dataGridViewImageColumn1.ReadOnly = true;
			dataGridViewImageColumn1.Width = 20;
			// 
			// dataGridViewTextBoxColumn1
			// 
			dataGridViewTextBoxColumn1.HeaderText = "";
			dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			dataGridViewTextBoxColumn1.ReadOnly = true;
			dataGridViewTextBoxColumn1.Width = 220;
			// 
			// APEditFuncList
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			AutoSize = true;
			ClientSize = new Size(288, 238);
			Controls.Add(histList);
			Controls.Add(funcList);
			Controls.Add(lblJumpsHistory);
			Controls.Add(historyOpen);
			Controls.Add(textBox1);
			Controls.Add(label1);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "APEditFuncList";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Function list";
			Deactivate += APEditFuncList_Deactivate;
			((ISupportInitialize)funcList).EndInit();
			((ISupportInitialize)histList).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}


		/// <summary>
		/// Carries the chosen line number and name to OnListSelect handlers.
		/// </summary>
		public class SelEventArgs : EventArgs
		{
			public int line;
			public string name;

			public SelEventArgs(int l, string n)
			{
				line = l;
				name = n;
			}
		}

		public delegate void SelectionDelegate(object sender, EventArgs e);

		/// <summary>
		/// Raised by funcList_DoubleClick with a SelEventArgs, after the form has closed.
		/// </summary>
		public event SelectionDelegate OnListSelect;

		public delegate void OpenDelegate(object sender, EventArgs e);

		public event OpenDelegate OnHistOpen;
	}
}
