using System;
using System.Drawing;

namespace Configurator.Configuration.Components.PrintFormEditor
{
	public partial class ReportDesigner
	{
		/// <summary>
		/// The queries over the merged areas. A merged area is stored as a rectangle whose Right and
		/// Bottom are its last column and row (see AddCombiCell).
		/// </summary>
		private partial class CombinedCells
		{
			/// <summary>
			/// The columns a whole-column selection at col must take so that no merged area is cut,
			/// highest first; null when no merged area touches col.
			/// </summary>
			public int[] GetColCorrection(int col)
			{
				bool touched;
				Rectangle span = Grow(new Rectangle(col, 0, 0, int.MaxValue), out touched);
				return touched ? Descending(span.Left, span.Right) : null;
			}

			/// <summary>
			/// The rows a whole-row selection at row must take so that no merged area is cut,
			/// highest first; null when no merged area touches row.
			/// </summary>
			public int[] GetRowCorrection(int row)
			{
				bool touched;
				Rectangle span = Grow(new Rectangle(0, row, int.MaxValue, 0), out touched);
				return touched ? Descending(span.Top, span.Bottom) : null;
			}

			/// <summary>
			/// The block from start to end widened to whole merged areas, as top-left Location and
			/// bottom-right (Right, Bottom); Rectangle.Empty when no widening is needed.
			/// </summary>
			public Rectangle CorrectSelection(Point start, Point end)
			{
				bool touched;
				Rectangle block = Block(start, end);
				Rectangle result = Grow(block, out touched);
				return result == block ? Rectangle.Empty : result;
			}

			/// <summary>
			/// True when any of the selected blocks (corner pairs, in any order) touches a merged
			/// area.
			/// </summary>
			public bool CheckCombies(Point[,] blocks)
			{
				for (int i = 0; i < blocks.GetLength(0); i++)
				{
					Rectangle block = Block(blocks[i, 0], blocks[i, 1]);
					foreach (Rectangle area in combiCells)
						if (Touches(area, block))
							return true;
				}
				return false;
			}

			/// <summary>
			/// Unites the block with every merged area it touches, again until none is added.
			/// </summary>
			private Rectangle Grow(Rectangle block, out bool touched)
			{
				Rectangle result = block;
				bool grown = true;
				touched = false;
				while (grown)
				{
					grown = false;
					foreach (Rectangle area in combiCells)
					{
						if (!Touches(area, result))
							continue;
						touched = true;
						Rectangle union = Rectangle.FromLTRB(Math.Min(area.Left, result.Left), Math.Min(area.Top, result.Top),
						                                     Math.Max(area.Right, result.Right), Math.Max(area.Bottom, result.Bottom));
						if (union != result)
						{
							result = union;
							grown = true;
						}
					}
				}
				return result;
			}

			private static Rectangle Block(Point a, Point b)
			{
				return Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
			}

			private static bool Touches(Rectangle a, Rectangle b)
			{
				return a.Left <= b.Right && a.Right >= b.Left && a.Top <= b.Bottom && a.Bottom >= b.Top;
			}

			private static int[] Descending(int first, int last)
			{
				var result = new int[last - first + 1];
				for (int i = 0; i < result.Length; i++)
					result[i] = last - i;
				return result;
			}
		}
	}
}
