/*
 * Sets a named property on an object by reflection as an undoable command, whose Do returns the
 * command that sets back the previous value.
 */
using Configurator.Utils;

namespace Configurator.Configuration.Components.DesignEditor.UndoUtils
{
    internal class ChangePropertyCommand : ICommand
    {
        protected readonly object m_Target;

        protected readonly string m_PropertyName;

        private readonly object m_Value;

        public ChangePropertyCommand(object Target, string PropertyName, object Value)
        {
            this.m_Target = Target;
            this.m_PropertyName = PropertyName;
            this.m_Value = Value;
        }

        #region ICommand Members

        /// <summary>
        /// Subclasses override this so the inverse keeps their type.
        /// </summary>
        protected virtual ChangePropertyCommand CreateUndoCommand(object oldValue)
        {
            return new ChangePropertyCommand(this.m_Target, this.m_PropertyName, oldValue);
        }

        public ICommand Do()
        {
            // The current value is read first because it becomes the value of the returned
            // inverse; running that inverse swaps the two back again.
            object oldValue = ReflectionUtilities.GetProperty(m_Target, m_PropertyName);

            ReflectionUtilities.SetProperty(m_Target, m_PropertyName, m_Value);

            return this.CreateUndoCommand(oldValue);
        }

        #endregion
    }
}
