/*
 * Removes an element from a container as an undoable command; Do returns an AddElementCommand that
 * puts it back.
 */
using System.Collections.Generic;

using Configurator.Configuration.Design;

namespace Configurator.Configuration.Components.DesignEditor.UndoUtils
{
    internal class RemoveElementCommand : IDesignElementsCommand, ICommand
    {
        private readonly DesignElement m_Element;

        private readonly IElementContainer m_Container;
        public RemoveElementCommand(IElementContainer Container, DesignElement Element)
        {
            this.m_Container = Container;
            this.m_Element = Element;
        }

        #region ICommand Members

        public ICommand Do()
        {
            // The position is taken before removal so the inverse inserts at the same place, e.g.
            // an element at index 2 of 5 returns to index 2; if IndexOf gives -1, the
            // AddElementCommand appends instead, since it inserts only for indexes of 0 or more.
            int index = this.m_Container.Elements.IndexOf(m_Element);
            this.m_Container.Elements.Remove(m_Element);

            return new AddElementCommand(this.m_Container, this.m_Element, index);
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
