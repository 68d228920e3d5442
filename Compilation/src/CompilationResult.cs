namespace Compilation
{
    /// <summary>
    /// Результат компиляции.
    /// </summary>
    public enum CompilationResult
    {
        /// <summary>
        /// Номер по умолчанию
        /// </summary>
        None                = 1,
        /// <summary>
        /// Ошибок не попдаеться
        /// </summary>
        OK                  = 2,
        /// <summary>
        /// Ошибка компиляции
        /// </summary>
        CompilationError    = 3,
        /// <summary>
        /// Ошибка
        /// </summary>
        InternalError       = 4,
        /// <summary>
        /// Операция прервана
        /// </summary>
        Cancelled           = 5
    };
}
