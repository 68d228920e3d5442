using System;

namespace Configurator.Configuration.Design
{
    /// <summary>
    /// Аргументы, передаваемые когда изменилось свойство элемента
    /// </summary>
	public class PropertyChangedEventArgs : EventArgs
	{
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="propertyName">Имя свойства, которое было изменено</param>
        public PropertyChangedEventArgs(string propertyName)
		{
			// The name is kept as given, including null or empty.
			PropertyName = propertyName;
		}

        /// <summary>
        /// Имя свойства, которое было изменено
        /// </summary>
        /// <value>The name of the property.</value>
		public string PropertyName { get; set; }
	}
}
