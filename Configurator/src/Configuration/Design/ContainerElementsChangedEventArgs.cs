using System;

namespace Configurator.Configuration.Design
{
	/// <summary>
	/// Describes the <code>EditorDocument.ElementsChanged</code> event.
	/// </summary>
	public class ContainerElementsChangedEventArgs : ItemsChangedEventArgs
	{
		/// <summary>
		/// Holds the container whose collection changed, which may be a nested container rather
		/// than the document that raised the event.
		/// </summary>
		private readonly IElementContainer m_ChangedElement;

		/// <summary>
		/// Gets <code>IElementContainer</code> that generated changed event.
		/// </summary>
		public IElementContainer ChangedElement
		{
			get { return m_ChangedElement; }
		}

		/// <summary>
		/// Creates instance of the <code>ContainerElementsChangeEventArgs</code> class.
		/// </summary>
		/// <param name="changedElement"><code>IElementContainer</code>, That was changed.</param>
		/// <param name="changeType">Type of the changes.</param>
		/// <param name="item">Added or removed item.</param>
		/// <param name="index">Index of the affected <code>item</code>.</param>
		public ContainerElementsChangedEventArgs(IElementContainer changedElement,
		                                         ChangeType changeType, DesignElement item, int index)
			: base(changeType, item, index)
		{
			// The base class keeps the change type, item and index. This class adds only the
			// container.
			m_ChangedElement = changedElement;
		}
	}
}
