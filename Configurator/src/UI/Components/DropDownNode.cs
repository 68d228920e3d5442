/*
 * A tree node that carries a fixed numeric Id and a Selectable flag, both set through its
 * constructors. Its Text hides the node's display text and returns Name, and ToString reports that
 * value.
 */
using System;
using System.Windows.Forms;

namespace Configurator.UI.Components
{
	public class DropDownNode : TreeNode
	{

		#region Data

		private readonly long m_Id;

		#endregion

		public DropDownNode()
		{
		}

		public DropDownNode(long Id, bool Selectable, string Text)
			: base(Text)
		{
			m_Id = Id;
			this.Selectable = Selectable;
		}

		public DropDownNode(long Id, bool Selectable, string Text, int ImageIndex, int SelectedImageIndex)
			: base(Text, ImageIndex, SelectedImageIndex)
		{
			m_Id = Id;
			this.Selectable = Selectable;
		}

		public bool Selectable { get; set; }

		public override String ToString()
		{
			return GetType().Name + " (Id=" + Id.ToString() + ", Name=" + Text + ")";
		}

		#region Properties

		public long Id
		{
			get { return m_Id; }
		}

		/// <summary>
		/// This hides TreeNode.Text and returns Name, not the text passed to the constructor, so
		/// the caption and this value can differ.
		/// </summary>
		public new string Text
		{
			get { return Name; }
		}

		#endregion

	}

}
