using System;

namespace Configurator.Configuration.Design
{
    /// <summary>
    /// Описывает аргументы события ItemsChanged
    /// </summary>
    public class ItemsChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Change type and element are fixed after construction; only Index can be changed later.
        /// </summary>
        private readonly ChangeType m_ChangeType;
        private readonly DesignElement m_Element;
        /// <summary>
        /// -1 means no index was given; the two-argument constructor leaves it at -1.
        /// </summary>
        private int m_Index = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="changeType">Тип модификации</param>
        /// <param name="Element">Элемент</param>
        public ItemsChangedEventArgs(ChangeType changeType, DesignElement Element)
        {
            m_ChangeType = changeType;
            m_Element = Element;
        }
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="changeType">Тип модификации</param>
        /// <param name="Element">Элемент</param>
        /// <param name="Index">Индекс</param>
        public ItemsChangedEventArgs(ChangeType changeType, DesignElement Element, int Index)
        {
            // Index is stored as given, with no range check against any collection.
            m_ChangeType = changeType;
            m_Element = Element;
            m_Index = Index;
        }

        /// <summary>
        /// Тип модификации
        /// </summary>
        /// <value>The type of the change.</value>
        public ChangeType ChangeType
        {
            get { return m_ChangeType; }
        }
        /// <summary>
        /// Элемент
        /// </summary>
        /// <value>The element.</value>
        public DesignElement Element
        {
            get { return m_Element; }
        }
        /// <summary>
        /// Индекс
        /// </summary>
        /// <value>The index.</value>
        public int Index
        {
            get { return m_Index; }
            set { m_Index = value; }
        }
    }
}
