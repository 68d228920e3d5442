/*
 * Exception that SubstringMatch throws when a search pattern fails to build as a regular
 * expression, keeping the original error as the inner exception.
 */
using System;

namespace Configurator.UI.Utils.EditorDocuments
{
  internal class RegularExpressionException : Exception
  {
    public RegularExpressionException() {}

    public RegularExpressionException(string message) : base(message) {}

    public RegularExpressionException(string message, Exception innerException) : base(message, innerException) {}
  }
}
