/*
 * A tree-view editor that can sort child nodes either way and collapse or expand them.
 * CanSortChildNodes and its change event gate sorting.
 */
using System;

namespace Configurator.UI.Utils.Editors
{
	internal interface ITreeViewEditor : IEditor
	{
		bool CanSortChildNodes { get; }

		event EventHandler CanSortChildNodesChanged;

		void SortChildNodesInAlphabeticalOrder();
		void SortChildNodesInReverseAlphabeticalOrder();
		void CollapseChildrenNodes();
		void ExpandChildrenNodes();
	}
}
