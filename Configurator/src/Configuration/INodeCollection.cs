/*
 * Node collection contract that can be addressed both by position and by string Id; most lookups
 * and removals come in an INode form and an Id form, and it raises both CollectionChanged and a
 * separate ElementChanged event.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Configurator.Configuration
{
    /// <summary>
    /// Интерфейс коллекции узлов
    /// </summary>
    public interface INodeCollection : IEnumerable<INode>, INotifyCollectionChanged
    {
        int Count { get; }

        INode this[int index] { get; set; }

        /// <summary>
        /// The Id indexer is read-only; nodes are placed only through the int indexer, Add or
        /// Insert.
        /// </summary>
        INode this[string Id] { get; }

        event NotifyCollectionChangedEventHandler CollectionChanged;

        event System.EventHandler ElementChanged;

        bool Contains(INode Node);

        bool Contains(string Id);

        void Add(INode Node);
        
        int IndexOf(INode Node);

        int IndexOf(string Id);
        
        void Insert(int index, INode Node);

        void Remove(INode Node);

        void Remove(string Id);

        void Clear();

        INode[] ToArray();

    }
}
