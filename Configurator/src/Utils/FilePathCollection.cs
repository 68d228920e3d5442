using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Configurator.Utils
{
    /// <summary>
    /// Collection of path of files
    /// </summary>
    public class FilePathCollection : ICollection<string>, INotifyCollectionChanged
    {
        /// <summary>
        /// Max count of elements in collection, -1 is default is infinite
        /// </summary>
        public int MaxItemCount
        {
            get
            {
                return _maxItemCount;
            }
            // Setting a smaller limit trims the oldest entries at once.
            set
            {
                _maxItemCount = value;

                RemoveExcessItems();
            }
        }

        /// <summary>
        /// Returns file path at given index, 0 index is for the newest element
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string this[int index]
        {
            // Index 0 is the newest path, while enumeration yields the oldest first.
            get
            {
                return _filePaths[index];
            }
        }

        /// <summary>
        /// Adds a file path to the colleciton
        /// </summary>
        /// <param name="item"></param>
        public void Add(string item)
        {
            // Null and empty paths are ignored silently.
            if (!String.IsNullOrEmpty(item))
            {
                // A duplicate is moved to the front instead of stored twice, raising Remove then
                // Add.
                Remove(item);

                _filePaths.Insert(0, item);

                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, 0));

                RemoveExcessItems();
            }
        }

        /// <summary>
        /// Removes all file paths from the collection
        /// </summary>
        public void Clear()
        {
            _filePaths.Clear();

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Returns true if collection contains given file path
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Contains(string item)
        {
            return _filePaths.Contains(item);
        }

        /// <summary>
        /// Copies the elements of the collection to an array
        /// </summary>
        /// <param name="array"></param>
        /// <param name="arrayIndex"></param>
        public void CopyTo(string[] array, int arrayIndex)
        {
            _filePaths.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Count of the elements in this collection
        /// </summary>
        public int Count
        {
            get { return _filePaths.Count; }
        }

        /// <summary>
        /// True if collection is readonly, false by default
        /// </summary>
        public bool IsReadOnly
        {
            get { return false;}
        }

        /// <summary>
        /// Removes given file path from collection if it exist
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Remove(string item)
        {
            // The index is taken before removal so the Remove event reports where the item was.
            int index = _filePaths.IndexOf(item);
            bool result = _filePaths.Remove(item);

            if (result)
            {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
            }
            
            return result;
        }

        /// <summary>
        /// Gets enumerator for this collection
        /// </summary>
        /// <returns></returns>
        // Public, so that the XML serializer finds it from the derived collection too.
        public IEnumerator<string> GetEnumerator()
        {
            // Oldest first, the reverse of the indexer.
            return _filePaths.AsEnumerable<string>().Reverse().GetEnumerator();
        }

        /// <summary>
        /// Gets enumerator for this collection
        /// </summary>
        /// <returns></returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<string>)this).GetEnumerator();
        }

        /// <summary>
        /// Raises, when collection changes
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Removes elements from collection if there is more elements than max is allowed
        /// </summary>
        private void RemoveExcessItems()
        {
            if (_maxItemCount >= 0)
            {
                // Also runs when Count equals the limit, giving an empty range and a Remove event
                // with no items.
                if (_filePaths.Count >= _maxItemCount)
                {
                    // Entries at and beyond the limit are the oldest ones.
                    List<string> oldItems = _filePaths.GetRange(_maxItemCount, _filePaths.Count - _maxItemCount);

                    _filePaths.RemoveRange(_maxItemCount, _filePaths.Count - _maxItemCount);

                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, oldItems, _maxItemCount));
                }
            }
        }

        /// <summary>
        /// Raises CollectionChanged event
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (CollectionChanged != null)
                CollectionChanged(this, e);
        }


        private List<string> _filePaths = new List<string>();
        /// <summary>
        /// -1 means no limit.
        /// </summary>
        private int _maxItemCount = -1;
    }
}
