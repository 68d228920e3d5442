using System;

namespace Configurator.Configuration.Design
{
    /// <summary>
    /// Класс <see cref="ItemChangingEventArgs"/>
    /// </summary>
    public class ItemChangingEventArgs : EventArgs
    {
        /// <summary>
        /// Element and property name are read-only, while NewValue can be set, so a handler may
        /// replace the value about to be applied.
        /// </summary>
        private readonly DesignElement m_DesignElement;
        private readonly string m_PropertyName;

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
        /// <summary>
        /// Значение которое надо установить
        /// </summary>
        /// <value>The new value.</value>
        public object NewValue { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="designElement">дизайн</param>
        /// <param name="propertyName">имя свойства</param>
        /// <param name="NewValue">Новое значение</param>
        public ItemChangingEventArgs(DesignElement designElement, string propertyName, object NewValue)
        {
            // Arguments are stored as given, without validation.
            m_DesignElement = designElement;
            m_PropertyName = propertyName;
            // The parameter shadows the property, so "this." is needed to assign the property.
            this.NewValue = NewValue;
        }
    }
}
