using System;
using System.IO;

namespace Configurator.UI.Components.PropertyGridEx.Validators
{
    /// <summary>
    /// Refuses the path of a file that doesn't exist; an empty value passes.
    /// </summary>
    public class FileValidator : IValueValidator
    {
        public ValueValidationResult Validate(object value, object valueContainer)
        {
            string path = Convert.ToString(value);
            if (path.Length == 0 || File.Exists(path))
                return ValueValidationResult.Valid;
            return new ValueValidationResult(ValueValidationResult.ValidationResultCategory.InvalidValue,
                string.Format(Program.Language["FMsg_FileNotFound"], path));
        }
    }
}
