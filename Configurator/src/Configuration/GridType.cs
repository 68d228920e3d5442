/*
 * Four grid kinds: Table, Tree, Data and Box.
 */
namespace Configurator.Configuration
{
    public enum GridType
    {
        Table,
        Tree,
        Data,
        Box
    }
}
