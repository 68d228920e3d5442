using System;

namespace Configurator.Configuration.Design
{
    /// <summary>
    /// Class ItemChangedEventArgs
    /// </summary>
    public class ItemChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Both values are fixed at construction; a handler cannot change which element or property
        /// is reported.
        /// </summary>
        private readonly DesignElement m_DesignElement;
        private readonly string m_PropertyName;

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemChangedEventArgs"/> class.
        /// </summary>
        /// <param name="designElement">дизайн</param>
        /// <param name="propertyName">Имя свойства</param>
        public ItemChangedEventArgs(DesignElement designElement, string propertyName)
        {
            // No null checks are made; either argument may be null.
            m_DesignElement = designElement;
            m_PropertyName = propertyName;
        }
        /// <summary>
        /// Дизайн
        /// </summary>
        /// <value>The config item.</value>
        public DesignElement DesignElement
        {
            get { return m_DesignElement; }
        }

        /// <summary>
        /// Имя свойства
        /// </summary>
        /// <value>The name of the property.</value>
        public string PropertyName
        {
            get { return m_PropertyName; }
        }
    }
}
