/*
 * Holds the child design elements of one container in list order and keeps each child's Parent
 * pointing at the owning container while it is in the list. Insert, Add and the indexer update the
 * backing list, then set or clear Parent, then raise CollectionChanged so listeners see the
 * element already attached or detached. A tab page, for example, forwards these events to its
 * document. The collection also checks and generates identifiers that must be unique within it,
 * and it compares them without regard to case.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Configurator.Configuration.FormElements;

namespace Configurator.Configuration.Design
{
    /// <summary>
    /// Коллекция дочерних графических элементов. Контейнер 1-го уровня.
    /// </summary>
    [Serializable]
    public class DesignElementCollection : IList<DesignElement>, ICloneable, IUniqItemCollection
    {
        /// <summary>
        /// The container these elements belong to. It is assigned as Parent to each element added,
        /// and it is passed unchanged to clones of the collection.
        /// </summary>
        private readonly IElementContainer m_owner;

        private readonly List<DesignElement> m_designElements =
            new List<DesignElement>();

        public DesignElementCollection(IElementContainer owner)
        {
            m_owner = owner;
        }

        public event ItemsChangedHandler CollectionChanged;

        public IElementContainer Owner
        {
            get { return m_owner; }
        }

        #region IList<DesignElement> Members

        public int IndexOf(DesignElement item)
        {
            return m_designElements.IndexOf(item);
        }

        public void Insert(int index, DesignElement item)
        {
            m_designElements.Insert(index, item);
            // Parent is set before the event is raised, so a handler already finds the element
            // attached to the owner and can reach the document through its Parent chain.
            item.Parent = m_owner;
            OnCollectionChanged(ChangeType.Add, item, index);
        }

        public void RemoveAt(int index)
        {
            DesignElement element = m_designElements[index];
            m_designElements.RemoveAt(index);
            // A null slot is removed silently: no Parent is reset and no event is raised.
            if (element != null)
            {
                element.Parent = null;
                OnCollectionChanged(ChangeType.Remove, element, index);
            }
        }

        public DesignElement this[int index]
        {
            get { return m_designElements[index]; }
            set
            {
                // Replacing a slot raises Remove for the old element and then Add for the new one,
                // both with the same index. A null on either side skips its half.
                DesignElement oldItem = m_designElements[index];
                m_designElements[index] = value;
                if (oldItem != null)
                {
                    oldItem.Parent = null;
                    OnCollectionChanged(ChangeType.Remove, oldItem, index);
                }
                if (value != null)
                {
                    value.Parent = m_owner;
                    OnCollectionChanged(ChangeType.Add, value, index);
                }
            }
        }

        #endregion

        #region ICollection<DesignElement> Members

        public void Add(DesignElement item)
        {
            m_designElements.Add(item);
            item.Parent = m_owner;
            OnCollectionChanged(ChangeType.Add, item);
        }

        public void Clear()
        {
            //Реверс, чтобы вызывать обратную перерисовку
            foreach (DesignElement el in m_designElements.Reverse<DesignElement>())
            {
                if (el == null)
                    continue;
                el.Parent = null;
                OnCollectionChanged(ChangeType.Remove, el);
            }
            // The list is emptied only after all Remove events have run, so handlers still see the
            // elements in the collection. These events carry no index.
            m_designElements.Clear();
        }

        public bool Contains(DesignElement item)
        {
            return m_designElements.Contains(item);
        }

        public void CopyTo(DesignElement[] array, int arrayIndex)
        {
            m_designElements.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return m_designElements.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(DesignElement item)
        {
            // The index is read before removal so the event can report where the item was. For an
            // item that is not in the list, IndexOf gives -1 and Remove returns false, but Parent
            // is still cleared and the event is still raised with index -1.
            int index = m_designElements.IndexOf(item);
            bool rv = m_designElements.Remove(item);
            item.Parent = null;
            OnCollectionChanged(ChangeType.Remove, item, index);
            return rv;
        }

        #endregion

        #region IEnumerable<DesignElement> Members

        public IEnumerator<DesignElement> GetEnumerator()
        {
            return m_designElements.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_designElements.GetEnumerator();
        }

        #endregion

        public DesignElement Find(string id)
        {
            // Matches Id exactly and case-sensitively and returns null when nothing matches.
            // CanAddItem and GetNewItemId, by contrast, ignore case.
            return this.FirstOrDefault(de => de.Id == id);
        }

        private void OnCollectionChanged(ChangeType changeType, DesignElement item)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, new ItemsChangedEventArgs(changeType, item));
            }
        }

        private void OnCollectionChanged(ChangeType changeType, DesignElement item, int index)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, new ItemsChangedEventArgs(changeType, item, index));
            }
        }

        #region ICloneable Members

        public object Clone()
        {
            // The clone keeps the same owner, and Add sets each cloned element's Parent to it. The
            // copies therefore point at the original container, not at a new one.
            var newCollection = new DesignElementCollection(Owner);
            foreach (DesignElement el in this)
            {
                newCollection.Add(el.Clone() as DesignElement);
            }
            return newCollection;
        }

        #endregion

        public bool CanAddItem(string newItemId)
        {
            // True when no existing Id equals newItemId ignoring case. An empty collection always
            // returns true.
            return this.All(var => !String.Equals(var.Id, newItemId, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Generates id for new item handling possible conflicts in current collection
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public string GetNewItemId(IUniqName item)
        {
            return GetNewItemId(item.BaseName);
        }

        public string GetNewItemId(string baseName)
        {
            // Tries the suffixes 1, 2, 3 and so on. With base "Label" and existing ids "label1"
            // and "Label2", it tests Label1 (clash, ignoring case), Label2 (clash) and Label3
            // (free). At that point i is 4, so i - 1 yields Label3.
            int i = 1;
            bool res = false;
            while (!res)
            {
                string newId = String.Format("{0}{1}", baseName, i);
                res = this.All(var => !String.Equals(var.Id, newId, StringComparison.OrdinalIgnoreCase));
                i++;
            }
            return String.Format("{0}{1}", baseName, i - 1);
        }

        public override string ToString()
        {
            return string.Format("{0} (Count = {1})", base.ToString(), Count);
        }
    }
}
