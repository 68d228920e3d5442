/*
 * Contracts for an item identified by a GUID, for an item with a base name, and for a collection
 * that checks new ids and generates unique ones.
 */
namespace Configurator.Configuration
{
    public interface IUniquelyIdentified
    {
        string GUID { get; }
    }

    public interface IUniqName
    {
        string BaseName { get; }
    }

    public interface IUniqItemCollection
    {
        bool CanAddItem(string newItemId);

        string GetNewItemId(IUniqName item);

        string GetNewItemId(string baseName);
    }
}
