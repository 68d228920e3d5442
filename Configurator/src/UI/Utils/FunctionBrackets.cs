/*
 * Two bracket styles for functions: slashes or begin/end operators.
 */
namespace Configurator.UI.Utils
{
    public enum FunctionBrackets
    {
        Slashes,
        BeginEndOperators
    }
}
