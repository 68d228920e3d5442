/*
 * Whether a text change in the code editor was an insertion or a deletion.
 */
namespace Configurator.UI.Components.CodeEditor
{
    public enum TextModificationType
    {
        Insert,
        Delete
    }
}
