using System;

namespace Configurator.Configuration.Design
{
    /// <summary>
    /// Аргументы события, связанного с графическим элементом
    /// </summary>
    public class DesignElementEventArgs : EventArgs
    {
        /// <summary>
        /// Wraps the element that the event refers to.
        /// </summary>
        public DesignElementEventArgs(DesignElement element)
        {
            DesignElement = element;
        }

        public DesignElement DesignElement { get; set; }
    }
}
