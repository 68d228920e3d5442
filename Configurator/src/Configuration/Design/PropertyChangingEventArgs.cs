using System;

namespace Configurator.Configuration.Design
{
    /// <summary>
    /// Аргументы, передаваемые когда меняется свойство элемента
    /// </summary>
	public class PropertyChangingEventArgs : EventArgs
	{
        /// <summary>
        /// Имя свойства, которое меняется
        /// </summary>
        /// <value>The name of the property.</value>
		public string PropertyName { get; set; }

        /// <summary>
        /// Новое значение свойства
        /// </summary>
        /// <value>The new value.</value>
		public object NewValue { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="PropertyName">Имя изменяемого свойства</param>
        /// <param name="NewValue">Новое значение свойства</param>
		public PropertyChangingEventArgs(string PropertyName, object NewValue)
		{
			// Parameters share names with the properties, so "this." is needed; without it each
			// parameter would assign to itself.
			this.PropertyName = PropertyName;
			this.NewValue = NewValue;
		}
	}
}
