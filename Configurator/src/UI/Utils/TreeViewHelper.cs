/*
 * Owner-draw helper for TreeView: DrawTreeNode paints one node per DrawNode event, placing the
 * glyph and image relative to the node's label rectangle.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Configurator.UI.Utils
{
	public static class TreeViewHelper
	{
		/// <summary>
		/// Draws a whole node of an OwnerDrawAll tree: the row background, the expand glyph, the
		/// node's image from imageList (by key, else by index) and its text, highlighted when
		/// selected. Positions follow the node's label bounds, where the tree itself hit-tests.
		/// </summary>
		public static void DrawTreeNode(TreeView treeView, DrawTreeNodeEventArgs e, ImageList imageList)
		{
			TreeNode node = e.Node;
			Rectangle label = node.Bounds;
			// A node with empty label bounds is not painted at all, background included.
			if (label.IsEmpty)
				return;

			Graphics g = e.Graphics;
			// The row is cleared across the whole client width, so the indent, glyph and image
			// area left of the label is repainted too.
			using (Brush back = new SolidBrush(treeView.BackColor))
				g.FillRectangle(back, new Rectangle(0, e.Bounds.Y, treeView.ClientSize.Width, e.Bounds.Height));

			int imageWidth = imageList != null ? imageList.ImageSize.Width : 0;
			// The image sits 3 pixels left of the label: a label X of 40 with 16-wide images gives
			// imageLeft 21.
			int imageLeft = label.X - imageWidth - 3;
			int middle = label.Y + label.Height / 2;

			if (node.Nodes.Count > 0 && (treeView.ShowPlusMinus && (node.Parent != null || treeView.ShowRootLines)))
			{
				// An 8x8 box centred half an indent left of the image: imageLeft 21 with Indent 19
				// gives X 21-9-4 = 8.
				Rectangle glyph = new Rectangle(imageLeft - treeView.Indent / 2 - 4, middle - 4, 8, 8);
				g.FillRectangle(SystemBrushes.Window, glyph);
				g.DrawRectangle(SystemPens.ControlDark, glyph);
				g.DrawLine(SystemPens.ControlText, glyph.X + 2, middle, glyph.Right - 2, middle);
				// The vertical bar turns the minus into a plus for collapsed nodes.
				if (!node.IsExpanded)
					g.DrawLine(SystemPens.ControlText, glyph.X + 4, glyph.Y + 2, glyph.X + 4, glyph.Bottom - 2);
			}

			if (imageList != null)
			{
				bool selected = node.IsSelected && !string.IsNullOrEmpty(node.SelectedImageKey);
				string key = selected ? node.SelectedImageKey : node.ImageKey;
				int index = node.IsSelected && node.SelectedImageIndex >= 0 ? node.SelectedImageIndex : node.ImageIndex;
				// A key that exists in the list overrides the index chosen above.
				if (!string.IsNullOrEmpty(key) && imageList.Images.ContainsKey(key))
					index = imageList.Images.IndexOfKey(key);
				if (index >= 0 && index < imageList.Images.Count)
					imageList.Draw(g, imageLeft, middle - imageList.ImageSize.Height / 2, index);
			}

			Font font = node.NodeFont ?? treeView.Font;
			Color foreColor = node.ForeColor.IsEmpty ? treeView.ForeColor : node.ForeColor;
			if (node.IsSelected)
			{
				bool focused = treeView.Focused;
				// An unfocused selection uses the control colour and keeps the normal text colour.
				g.FillRectangle(focused ? SystemBrushes.Highlight : SystemBrushes.Control, label);
				if (focused)
					foreColor = SystemColors.HighlightText;
			}
			TextRenderer.DrawText(g, node.Text, font, label, foreColor,
				TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
		}
	}
}
