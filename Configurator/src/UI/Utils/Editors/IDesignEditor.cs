/*
 * A form-design editor that aligns, sizes and spaces the selected controls.
 * CanChangeControlsLayout and its change event gate these commands.
 */
using System;

namespace Configurator.UI.Utils.Editors
{
	public interface IDesignEditor : IEditor
	{
		bool CanChangeControlsLayout { get; }
		
		event EventHandler CanChangeControlsLayoutChanged;

		void AlignLeft();
		void AlignRight();
		void AlignTop();
		void AlignBottom();
		void CenterHorizontally();
		void CenterVertically();
		void SameWidth();
		void SameHeight();
		void SameSize();
		void MakeHorizontalSpacingEqual();
		void MakeVerticalSpacingEqual();
	}
}
