/*
 * Holds the ordered children of a ConfigurationNode. Every member's Parent is set to the owner,
 * and each member's Changed event is forwarded as one ElementChanged event. Add, Insert, the int
 * indexer's setter, Remove and Clear each update the list, the parent link and the subscription,
 * and then raise CollectionChanged with the matching action. Lookups by Id scan the list one by
 * one and cast every member to ConfigurationNode.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Configurator.UI.Utils;

namespace Configurator.Configuration
{
	[Serializable()]
	public class ConfigurationNodeCollection : INodeCollection, IEnumerable<INode>, System.Collections.Specialized.INotifyCollectionChanged
	{
		/// <summary>
		/// These events are static, so a handler attached once receives raises from every
		/// collection instance.
		/// </summary>
		public static event AddOrRemoveConfigurationHandler AddConfigurationForm;
		public static event AddOrRemoveConfigurationHandler RemoveConfigurationForm;
		public delegate void AddOrRemoveConfigurationHandler(string module);
		public delegate void INodeHandler(INode node);
		/// <summary>
		/// Set as the Parent of every node added, inserted or assigned here.
		/// </summary>
		private readonly ConfigurationNode m_OwnerNode;
					
		private List<INode> List { get; set; }

		public ConfigurationNodeCollection(ConfigurationNode owner)
		{
			m_OwnerNode = owner;
			List = new List<INode>();
		}

		public INode this[int index]
		{
			get
			{
				return List[index];
			}
			set
			{
				// The replaced node is detached and a Replace collection event is raised.
				INode oldNode = List[index];
				// Assigning the instance that is already stored returns early, with no event and
				// no change to subscriptions.
				if (oldNode == value)
					return;
				List[index] = value;
				oldNode.Changed -= Node_Changed;
				oldNode.Parent = null;
				value.Parent = m_OwnerNode;
				value.Changed += Node_Changed;
				OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Replace, value, oldNode, index));
			}
		}

        /// <summary>
        /// Unlike the int indexer, an unknown id gives null instead of throwing.
        /// </summary>
        public INode this[string Id]
        {
            get
            {
                int index = this.IndexOf(Id);
                if (index < 0)
                    return null;
                else
                    return (ConfigurationNode)List[index];
            }
        }

        public int Count
		{
			get
			{
				return List.Count;
			}
		}

		public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;
        public event EventHandler ElementChanged;

        protected void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, e);
            }
        }

        /// <summary>
        /// The sender is the collection, not the changed child, so handlers cannot tell which
        /// member changed.
        /// </summary>
        protected void OnElementChanged()
        {
            if (ElementChanged != null)
            {
                ElementChanged(this, EventArgs.Empty);
            }
        }

		private void onAddConfigurationForm(string module)
		{
			if (AddConfigurationForm != null)
			{
				AddConfigurationForm(module);
			}
		}

		private void onRemoveConfigurationForm(string module)
		{
			if (RemoveConfigurationForm != null)
			{
				RemoveConfigurationForm(module);
			}
		}

		public void Add(INode Node)
		{
			this.List.Add(Node);
			Node.Parent = m_OwnerNode;
		    Node.Changed += Node_Changed;
            // The event index is Count - 1, the position the node was just appended at.
            OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Add, Node, this.List.Count - 1));
		}

        void Node_Changed(object sender, EventArgs e)
        {
            OnElementChanged();
        }

		public void Remove(INode Node)
		{
			// Nodes whose Parent is not this owner are ignored without any event. The index is
			// read before removal so the Remove event can report the old position.
			if (Node.Parent == m_OwnerNode)
			{
                Node.Changed -= Node_Changed;
				int index = this.List.IndexOf(Node);
				if (this.List.Remove(Node))
				{
					Node.Parent = null;
					OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Remove, Node, index));
				}
			}
		}

        public void Remove(string Id)
        {
            INode node = this[Id];
            if (node != null)
                this.Remove(node);
        }

		public void Clear()
		{
            // Iterates over a copy because the loop removes from List. A single Reset event
            // follows, not one Remove event per node.
            foreach (INode node in new List<INode>(this.List))
            {
                node.Changed -= Node_Changed;
                this.List.Remove(node);
                node.Parent = null;
            }

            OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }

		public int IndexOf(INode Node)
		{
			return this.List.IndexOf(Node);
		}

		public int IndexOf(String Id)
		{
			for (int i = 0; i < this.List.Count; i++)
			{
				// Uses case-sensitive string equality and returns the first match when ids repeat.
				// A member that is not a ConfigurationNode makes the cast throw.
				if (((ConfigurationNode)List[i]).Id == Id)
				{
					return i;
				}
			}

			return -1;
		}

		public INode GetById(String id)
		{
			// Same result as this[id]; the list is scanned twice when the id is present.
			if(IndexOf(id)!=-1)
			{
				return this[id];
			}
			
			return null;
		}

		public bool Contains(INode Node)
		{
			return List.Contains(Node);
		}

		public bool Contains(String Id)
		{
			return (this.IndexOf(Id) >= 0);
		}

		public void Insert(int index, INode Node)
		{
			// An index outside 0..Count makes List.Insert throw before Parent is set or an event
			// is raised.
			List.Insert(index, Node);
			Node.Parent = m_OwnerNode;
            Node.Changed += Node_Changed;
            OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Add, Node, index));
		}

		public INode[] ToArray()
		{
			return List.ToArray();
		}

		#region IEnumerable Members

		public IEnumerator<INode> GetEnumerator()
		{
			return List.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.List.GetEnumerator();
		}

		#endregion
	}
}
