/*
 * Backs the editing of indexes. An IndexView is one index: an ordered list of IndexItemView
 * entries, each holding a ConfigurationNode. Every IndexView shares one observable collection of
 * indexes for a single INodeWithIndexes container, which supplies the nodes that may be used;
 * catalog groupings are allowed only in the first position. Items enter only through the
 * constructor or Add, and both go through InsertItem, which rejects unavailable or already used
 * nodes and hooks up change tracking. Changing an item's Value swaps it with any sibling already
 * holding that node, and events fan out so every index refreshes its number, duplicate warning and
 * add state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using Configurator.Configuration;
using System.Collections.Specialized;

namespace Configurator.UI.Utils
{
    class IndexView : ObservableCollection<IndexItemView>
    {
        /// <summary>
        /// The collection of all indexes that this index belongs to; it is shared with its sibling
        /// IndexView objects.
        /// </summary>
        private readonly ObservableCollection<IndexView> _collection;
        private readonly INodeWithIndexes _container;

        public ObservableCollection<IndexView> Collection
        {
            get
            {
                return _collection;
            }
        }

        public INodeWithIndexes Container
        {
            get
            {
                return _container;
            }
        }

        public IEnumerable<ConfigurationNode> AvailableItems
        {
            get
            {
                // Groupings are always included here, so this is the widest set of nodes this
                // index may hold.
                return Container.GetAvailableIndexItems(true);
            }
        }

        public string Number
        {
            get
            {
                // Gives the 1-based position in the shared collection; for example, the third
                // index shows "3.".
                return string.Format("{0}.", Collection.IndexOf(this) + 1);
            }
        }

        public bool CanAddItem
        {
            get
            {
                // For a Catalog, groupings may only be the first item. All groupings are
                // subtracted, and one is added back if the first item is a grouping. Example: 5
                // available nodes of which 2 are groupings, with a grouping first, gives 5 + 1 - 2
                // = 4, so adding stays enabled until the index holds 4 items.
                int totalCount = AvailableItems.Count();
                if (Container is Catalog && this.Count > 0)
                {
                    IEnumerable<ConfigurationNode> groupings = ((Catalog)Container).GetGroupings();
                    if (groupings.Contains(this[0].Value))
                    {
                        totalCount++;
                    }
                    totalCount -= groupings.Count();
                }
                return this.Count != totalCount;
            }
        }

        public bool CanBeDeleted
        {
            get
            {
                return this.Count > 0;
            }
        }

        public string AddItemDescription
        {
            get
            {
                if (this.Count == 0)
                {
                    return Program.Language["IndexesWindowAddIndex"];
                }
                else
                {
                    return Program.Language["IndexesWindowAddItem"];
                }
            }
        }

        public string DuplicateWarning
        {
            get
            {            
                // Only indexes before this one are compared, so the first of two equal indexes
                // shows no warning. A later equal index names the earlier one by its 1-based
                // number.
                for (int i = 0; i < Collection.Count; i++)
                {
                    if (Collection[i] == this)
                    {
                        return null;
                    }

                    if (IsDiplicate(Collection[i]))
                    {
                        return string.Format(Program.Language["DuplicateIndex"], i + 1);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Raised by each index after any item Value change. Every IndexView in the shared
        /// collection subscribes to it, so a change in one index refreshes the duplicate warning
        /// and add state of the others.
        /// </summary>
        private event EventHandler ItemChanged;

        private IEnumerable<ConfigurationNode> GetUnusedItems()
        {
            // Except keeps the order of AvailableItems, so Add picks the first unused node in the
            // container's order.
            return AvailableItems.Except(this.Select(item => item.Value));
        }

        public IEnumerable<ConfigurationNode> GetAvailableItems(bool withGroupings)
        {
            return Container.GetAvailableIndexItems(withGroupings);
        }

        public void Add()
        {
            // Groupings are offered only for item 0; when no allowed unused node is left, nothing
            // is added.
            ConfigurationNode value = GetUnusedItems().Intersect(GetAvailableItems(this.Count == 0)).FirstOrDefault();
            if (value == null)
                return;
            // base.Add still goes through InsertItem, which checks the node again and subscribes
            // to the item's changes.
            IndexItemView newItem = new IndexItemView(this, value);
            base.Add(newItem);
        }

        /// <summary>
        /// Indexes count as equal only with the same length and the same nodes in the same order,
        /// so [A, B] and [B, A] differ.
        /// </summary>
        public bool IsDiplicate(IndexView other)
        {
            if (this.Count != other.Count)
            {
                return false;
            }
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Value != other[i].Value)
                {
                    return false;
                }
            }
            return true;
        }

        public Index AsIndex()
        {
            // Builds the model Index from the item nodes, in display order.
            return new Index(this.Select(item => item.Value));
        }

        public IndexView(ObservableCollection<IndexView> collection, INodeWithIndexes container, 
            IEnumerable<ConfigurationNode> items = null)
        {
            // The container must be set before items are added, because InsertItem asks it for the
            // available nodes.
            this._collection = collection;
            this._container = container;
            if (items != null)
            {
                // Each initial node must be available and appear only once; otherwise InsertItem
                // throws ArgumentException.
                foreach (ConfigurationNode node in items)
                {   
                    base.Add(new IndexItemView(this, node));
                }
            }
            // Subscribed after the initial items are added, so building the index raises no
            // derived-property notifications.
            this.PropertyChanged += new PropertyChangedEventHandler(IndexView_PropertyChanged);
            this._collection.CollectionChanged += new NotifyCollectionChangedEventHandler(_collection_CollectionChanged);
        }

        private void IndexView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The four properties below depend on Count, so a binding refreshes them whenever
            // items are added or removed.
            if (e.PropertyName == "Count")
            {
                this.OnPropertyChanged(new PropertyChangedEventArgs("CanAddItem"));
                this.OnPropertyChanged(new PropertyChangedEventArgs("CanBeDeleted"));
                this.OnPropertyChanged(new PropertyChangedEventArgs("AddItemDescription"));
                this.OnPropertyChanged(new PropertyChangedEventArgs("DuplicateWarning"));
            }
        }

        private void _collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs("Number"));
            this.OnPropertyChanged(new PropertyChangedEventArgs("DuplicateWarning"));
            // Each index re-subscribes to every index in the collection; removing the handler
            // first keeps it from being attached twice.
            foreach (IndexView index in this.Collection)
            {
                index.ItemChanged -= this.index_ItemChanged;
                index.ItemChanged += this.index_ItemChanged;
            }
        }

        private void index_ItemChanged(object sender, EventArgs e)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs("DuplicateWarning"));
            this.OnPropertyChanged(new PropertyChangedEventArgs("CanAddItem"));                
        }

        private bool _exchangingValues;

        /// <summary>
        /// Handles a change to an item's Value. If another item in this index already holds the new
        /// node, that item takes the old node instead; for example, in [A, B], setting the second
        /// item to A makes the first item B. _exchangingValues stops that inner assignment from
        /// starting a second swap, although the handler still runs for it and raises the
        /// notifications below. If the swapped-in node is not allowed at that position, such as a
        /// grouping moved away from position 0, the item is removed.
        /// </summary>
        private void itemView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value" && !this._exchangingValues)
            {
                ConfigurationNode newValue = ((IndexItemView)sender).Value;
                // The cast depends on IndexItemView raising PropertyChangedEventArgsEx, which
                // carries the node held before the change.
                ConfigurationNode oldValue = (ConfigurationNode)((PropertyChangedEventArgsEx)e).PreviousValue;
                int oldItemIndex = -1;
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].Value == newValue && this[i] != sender)
                    {
                        oldItemIndex = i;
                        break;
                    }
                }
                if (oldItemIndex >= 0)
                {
                    this._exchangingValues = true;
                    this[oldItemIndex].Value = oldValue;
                    this._exchangingValues = false;
                    if (!this[oldItemIndex].AvailableSiblings.Contains(this[oldItemIndex].Value))
                    {
                        this.RemoveAt(oldItemIndex);
                    }
                }
            }
            this.OnPropertyChanged(new PropertyChangedEventArgs("DuplicateWarning"));
            if (this.ItemChanged != null)
            {
                this.ItemChanged(this, EventArgs.Empty);
            }
        }

        #region ObservableCollection members

        /// <summary>
        /// Replacing an item by index is not allowed; items change through their Value property.
        /// </summary>
        protected override void SetItem(int index, IndexItemView item)
        {
            throw new NotSupportedException();
        }

        protected override void InsertItem(int index, IndexItemView item)
        {
            // The node must be in AvailableItems and not used by any current item; otherwise
            // ArgumentException is thrown.
            if (!this.GetUnusedItems().Contains(item.Value))
            {
                throw new ArgumentException("item must contain unused node from Container", "item");  
            }
            base.InsertItem(index, item);
            item.PropertyChanged += this.itemView_PropertyChanged;
        }

        protected override void RemoveItem(int index)
        {
            // Unsubscribes before removal so that a removed item no longer triggers swaps in this
            // index.
            this[index].PropertyChanged -= this.itemView_PropertyChanged;
            base.RemoveItem(index);
        }

        #endregion
    }

    /// <summary>
    /// One position in an index: it holds the chosen node and reports each change together with the
    /// previous node.
    /// </summary>
    class IndexItemView : INotifyPropertyChanged
    {
        private readonly IndexView _parent;

        private ConfigurationNode _value;

        public IndexView Parent
        {
            get
            {
                return _parent;
            }
        }

        public IEnumerable<ConfigurationNode> AvailableSiblings
        {
            get
            {
                return GetAvailableSiblings();
            }
        }

        public IEnumerable<ConfigurationNode> GetAvailableSiblings()
        {
            // Only the first position may hold groupings. An item not yet in its parent has
            // IndexOf -1, so it gets the set without groupings.
            bool withGroupings = Parent.IndexOf(this) == 0;
            return Parent.GetAvailableItems(withGroupings);
        }

        public ConfigurationNode Value
        {
            get
            {
                return _value;
            }
            set
            {
                // The event fires even when the new node equals the old one; the previous node
                // travels in PropertyChangedEventArgsEx for the parent's swap logic.
                ConfigurationNode previousValue = _value;
                _value = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgsEx("Value", previousValue));
                }
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        public IndexItemView(IndexView parent, ConfigurationNode value)
        {
            this._parent = parent;
            // Sets the field directly, so building an item raises no change event.
            this._value = value;
        }
    }

    /// <summary>
    /// A PropertyChangedEventArgs that also carries the property's value from before the change.
    /// </summary>
    public class PropertyChangedEventArgsEx : PropertyChangedEventArgs
    {
        private readonly object _previousValue;

        public object PreviousValue
        {
            get
            {
                return _previousValue;
            }
        }

        public PropertyChangedEventArgsEx(string propertyName, object previousValue) : base(propertyName)
        {
            this._previousValue = previousValue;
        }
    }
}
