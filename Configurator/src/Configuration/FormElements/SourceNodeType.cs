/*
 * Whether a bindable data source is a requisite or a table.
 */
namespace Configurator.Configuration.FormElements
{
    public enum SourceNodeType
    {
        Requisite, Table
    }
}
