using System.Collections.Generic;

using Configurator.Configuration.Design;

namespace Configurator.Configuration.Components.DesignEditor.UndoUtils
{
    internal class AddElementCommand : IDesignElementsCommand, ICommand
    {
        private readonly IElementContainer m_Container;

        private readonly DesignElement m_Element;

        /// <summary>
        /// -1 means "append". Any index of 0 or more means insert at that position.
        /// </summary>
        private readonly int m_Index = -1;

        /// <summary>
        /// Appends the element at the end of the container when the command runs.
        /// </summary>
        public AddElementCommand(IElementContainer Container, DesignElement Element)
        {
            this.m_Container = Container;
            this.m_Element = Element;
        }

        /// <summary>
        /// Adds a new element on the specified index in container.
        /// </summary>
        /// <param name="Container">Container to add the element to.</param>
        /// <param name="Element">The added element.</param>
        /// <param name="Index">Index to insert the new element to.</param>
        public AddElementCommand(IElementContainer Container, DesignElement Element, int Index)
        {
            this.m_Container = Container;
            this.m_Element = Element;
            this.m_Index = Index;
        }

        #region ICommand Members

        public ICommand Do()
        {
        	if (m_Index >= 0) {
        		m_Container.Elements.Insert(m_Index, m_Element);
        	} else {
        		m_Container.Elements.Add(m_Element);
        	}
        	// The inverse removes this same element instance, so undo needs no index.
        	return new RemoveElementCommand(this.m_Container, this.m_Element);
        }

        #endregion

        #region IDesignElementsCommand Members

        public IEnumerable<DesignElement> GetAffectedElements()
        {
            return new DesignElement[] { this.m_Element };
        }

        #endregion
    }
}
