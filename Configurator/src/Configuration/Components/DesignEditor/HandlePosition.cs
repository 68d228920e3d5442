using System;

namespace Configurator.Configuration.Components.DesignEditor
{
    /// <summary>
    /// Позиция хэндла контрола
    /// </summary>
    [Flags]
    public enum HandlePosition
    {
        /// <summary>
        /// Flag values combine, for example Left | Top = 5 for a corner handle.
        /// </summary>
        Left = 1, Right = 2, Top = 4, Bottom = 8
    }
}
