/*
 * Keeps an ordered list of form elements that belong to one container. While an element is in the
 * list, its Parent points at that container. After each add or remove the collection raises
 * CollectionChanged so listeners can follow the edit. Insert, RemoveAt and the indexer report the
 * position. Add, Remove and Clear report only the element, so the event's Index stays -1. The same
 * type hands out ids: CanAddItem and GetNewItemId compare ids without regard to letter case, while
 * Find compares them exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Collections;

using Configurator.Configuration.Design;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.UI.Utils;
using Configurator.Utils;


namespace Configurator.Configuration.FormElements
{
    #region /// FormControlCollection ///
    [Serializable]
    public class FormControlCollection : IList<FormElement>, 
                                         ICloneable, IUniqItemCollection
    {
        #region Поля

        /// <summary>
        /// Container given as Parent to every element placed in the list. It is fixed at
        /// construction and passed unchanged to clones.
        /// </summary>
        private readonly IFormElementContainer m_Owner;
        /// <summary>
        /// Backing list. Its order is the order seen through IndexOf, the indexer and enumeration.
        /// </summary>
        private readonly List<FormElement> m_DesignElements = new List<FormElement>();
        #endregion Поля

        #region Конструкторы

        public FormControlCollection(IFormElementContainer owner)
        {
            m_Owner = owner;
        }

        #endregion Конструкторы

        #region Свойства

        public IFormElementContainer Owner
        {
            get
            {
                return m_Owner;
            }
        }

        #endregion

        #region События

        /// <summary>
        /// Insert, RemoveAt, Add, Remove and the indexer raise this after the backing list has
        /// changed. Clear raises one Remove per element while the elements are still in the list,
        /// and empties the list afterwards.
        /// </summary>
        public event EventHandler<FormElementsChangedEventArgs> CollectionChanged;

        #endregion

        #region Область описания методов, реализующих интерфейс IList<DesignElement>

        public int IndexOf(FormElement item)
        {
            return m_DesignElements.IndexOf(item);
        }

        public void Insert(int index, FormElement item)
        {
            m_DesignElements.Insert(index, item);
            // Parent is set after insertion, so a handler sees the element already in the list and
            // already parented.
            item.Parent = this.m_Owner;
            this.OnCollectionChanged( ChangeType.Add, item, index);
        }

        public void RemoveAt(int index)
        {
            // The element is read before it is removed so its Parent can be cleared and it can be
            // passed to the event. An index out of range throws here and leaves the list
            // unchanged.
            var currentElement = m_DesignElements[index];

            m_DesignElements.RemoveAt(index);
            currentElement.Parent = null;
            this.OnCollectionChanged( ChangeType.Remove, currentElement, index);
        }

        public FormElement this[int index]
        {
            get { return m_DesignElements[index]; }
            set
            {
                // Replacing an element raises two events at the same index: Remove for the old
                // element, then Add for the new one. Assigning null stores null in the list and
                // raises only the Remove.
                var currentElement = m_DesignElements[index];
                m_DesignElements[index] = value;
                currentElement.Parent = null;
                this.OnCollectionChanged( ChangeType.Remove, currentElement, index);

                if (value != null)
                {
                    value.Parent = this.Owner;
                    this.OnCollectionChanged(ChangeType.Add, value, index);
                }
            }
        }

        #endregion Область описания методов, реализующих интерфейс IList<DesignElement>

        #region Область описания методов, реализующих интерфейс ICollection<DesignElement>

        public void Add(FormElement item)
        {
            m_DesignElements.Add(item);
            item.Parent = this.m_Owner;
            this.OnCollectionChanged( ChangeType.Add, item);
        }

        public void Clear()
        {
            // Each element is detached and reported as removed while it is still in the list.
            // Changing this collection from a handler during the loop would break the enumeration.
            foreach (var item in m_DesignElements)
            {
                item.Parent = null;
                this.OnCollectionChanged( ChangeType.Remove, item);
            }
            m_DesignElements.Clear();
        }

        public bool Contains(FormElement item)
        {
            return m_DesignElements.Contains(item);
        }

        public void CopyTo(FormElement[] array, int arrayIndex)
        {
            m_DesignElements.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get
            {
                return m_DesignElements.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public bool Remove(FormElement item)
        {
            // Parent is cleared and a Remove event is raised even when the element was not in the
            // list. The returned flag is the only sign of whether it was there.
            var result = m_DesignElements.Remove(item);
            item.Parent = null;
            this.OnCollectionChanged(ChangeType.Remove, item);
            return result;
        }

        public IEnumerator<FormElement> GetEnumerator()
        {
            return m_DesignElements.GetEnumerator();
        }

        #endregion Область описания методов, реализующих интерфейс ICollection<DesignElement>

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_DesignElements.GetEnumerator();
        }

        #region Область описания открытых методов

        public FormElement Find(string id)
        {
            // Linear search with exact, case-sensitive id comparison. Returns the first match, or
            // null.
            foreach (var currentElement in this)
            {
                if (currentElement.Id == id)
                {
                    return currentElement;
                }
            }
            return null;
        }

        #endregion Область описания открытых методов

        #region Область описания приватных методов

        private void OnCollectionChanged(ChangeType changeType, FormElement item)
        {
            if (this.CollectionChanged != null)
            {
                this.CollectionChanged(this, new FormElementsChangedEventArgs(changeType, item));
            }
        }

        private void OnCollectionChanged(ChangeType changeType, FormElement item, int index)
        {
            if (this.CollectionChanged != null)
            {
                this.CollectionChanged(this, new FormElementsChangedEventArgs(changeType, item, index));
            }
        }

        #endregion Область описания приватных методов

        #region Область описания методов, реализующих интерфейс ICloneable
        
        public object Clone()
        {
            // The new collection starts with no CollectionChanged subscribers, so the Add calls
            // below raise nothing. Each clone still gets its Parent set to the same owner.
            var result = new FormControlCollection(this.Owner);
            foreach (var currentElement in this)
            {
                result.Add(currentElement.Clone() as FormElement);
            }
            return result;
        }
        #endregion Область описания методов, реализующих интерфейс ICloneable

        #region Область описания методов, реализующих интерфейс IUniqItemCollection

        public bool CanAddItem(string newItemId)
        {
            foreach (var item in this)
            {
                // Case-insensitive: an id that differs from an existing one only in letter case is
                // refused.
                if (string.Equals(item.Id, newItemId, StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            return true;
        }

        public string GetNewItemId(IUniqName item)
        {
            return GetNewItemId( item.BaseName);
        }

        /// <summary>
        /// Appends 1, 2, 3 and so on to baseName and returns the first result that no element uses,
        /// ignoring case. Example: with ids "Box1" and "box2" present and baseName "Box", the tries
        /// Box1 and Box2 both hit, so "Box3" is returned.
        /// </summary>
        public string GetNewItemId(string baseName)
        {
            int x = 1;

            bool done = false;
            string nn = string.Empty;

            while (!done)
            {
                // done is assumed true for each candidate and reset to false on the first clash,
                // which sends the loop on to the next number.
                done = true;
                nn = string.Format("{0}{1}", baseName, x);

                foreach (var item in this)
                {
                    if (string.Equals(item.Id, nn, StringComparison.OrdinalIgnoreCase))
                    {
                        done = false;
                        break;
                    }
                }

                x++;
            }
            return nn;
        }

        #endregion  Область описания методов, реализующих интерфейс IUniqItemCollection

        public override string ToString()
        {
            // Combines the default object text with the element count, for example
            // "...FormControlCollection (Count = 3)".
            return string.Format("{0} (Count = {1})", base.ToString(), Count);
        }

    }

    /// <summary>
    /// Payload of CollectionChanged: the kind of change, the element involved and, for changes that
    /// have a position, its index.
    /// </summary>
    public class FormElementsChangedEventArgs : EventArgs
    {
        private readonly ChangeType m_ChangeType;
        private readonly FormElement m_Element;
        /// <summary>
        /// -1 marks events raised without a position, as from Add, Remove and Clear.
        /// </summary>
        private int m_Index = -1;

        public FormElementsChangedEventArgs(ChangeType changeType, FormElement Element)
        {
            m_ChangeType= changeType;
            m_Element = Element;
        }

        public FormElementsChangedEventArgs(ChangeType changeType, FormElement Element, int Index)
        {
            m_ChangeType = changeType;
            m_Element = Element;
            m_Index = Index;
        }

        public ChangeType ChangeType
        {
            get { return m_ChangeType; }
        }

        public FormElement Element
        {
            get { return m_Element; }
        }

        public int Index
        {
            get { return m_Index; }
            set { m_Index = value; }
        }
    }
    #endregion
}
