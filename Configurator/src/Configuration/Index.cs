/*
 * Index is one ordered key made of configuration nodes. Two indexes are equal when they hold the
 * very same node objects in the same order. IndexesCollection holds the keys of a catalog or
 * document and reconciles them lazily. Any Changed event on the owner marks them stale, and the
 * next enumeration recomputes them. Recomputation first loads keys left on the main head, once. It
 * then drops keys that reference unavailable items and adds a single-item key for each enabled
 * requisite no key covers. WriteXml emits the keys as KEYS/KEY entries tagged by node kind.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace Configurator.Configuration
{
	public class Index : ObservableCollection<ConfigurationNode>
	{
		public Index (System.Collections.Generic.IEnumerable<ConfigurationNode> elements)
			: base(elements)
		{
		}

		public override bool Equals(object obj)
		{
			if (base.Equals(obj))
				return true;

			var index = obj as Index;
			if (index == null)
				return false;

			if (Count != index.Count)
				return false;

			for (int i = 0; i < Count; i++) {
				// Casting to object forces a reference comparison, so two distinct nodes with
				// equal content still make the indexes differ.
				if ((object)this[i] != (object)index[i])
					return false;
			}
			return true;
		}		
	}
	
	class IndexesCollection : System.Collections.Generic.IEnumerable<Index>
	{
		private readonly ConfigurationNode _node;
		private bool _indexesUpdated;
		private readonly System.Collections.Generic.List<Index> _indexes = new System.Collections.Generic.List<Index> ();
		
		private IndexesCollection (ConfigurationNode node)
		{
			this._node = node;
			// Any change to the owner invalidates the cached keys. The recompute happens only on
			// the next enumeration.
			this._node.Changed += _node_Changed;
		}
		
		public IndexesCollection (Catalog node) : this ((ConfigurationNode)node)
		{
		}
		
		public IndexesCollection (Document node) : this ((ConfigurationNode)node)
		{
		}
		
		void _node_Changed (object sender, System.EventArgs e)
		{
			this._indexesUpdated = false;
		}
		
		public System.Collections.Generic.IEnumerable<ConfigurationNode> GetAvailableIndexItems (bool withGroupings = true)
		{
			// Catalog groupings are offered as key items only for catalogs, and only when
			// withGroupings is true.
			if (this._node is Catalog && withGroupings)
				return this.GetRequisites().Concat(this._node["Groupings"].Nodes.Cast<ConfigurationNode>());
			
			return this.GetRequisites();
		}
		
		private ElementHead GetMainHead ()
		{
			// A document's requisites live under "Head", while a catalog's live under
			// "Elements/Head". Other owners, or a catalog without Elements, have no head.
			if (this._node is Document)
				return this._node["Head"] as ElementHead;
			if (this._node is Catalog && this._node["Elements"]!= null)
				return this._node["Elements"]["Head"] as ElementHead;
			return null;
		}
		
		private System.Collections.Generic.IEnumerable<ConfigurationNode> GetRequisites()
		{
			var head = this.GetMainHead();
			if (head != null)
				return head.Nodes.Cast<ConfigurationNode>();
			return new Requisite[0];
		}

		public void UpdateCollection(System.Collections.Generic.IEnumerable<Index> newValues)
		{
			this._indexes.Clear();
			this._indexes.AddRange(newValues);
			
			var allIndexedItems = new System.Collections.Generic.HashSet<ConfigurationNode>(this._indexes.SelectMany(index => (System.Collections.Generic.IEnumerable<ConfigurationNode>)index));
			
			foreach (var attribute in this.GetRequisites().Cast<Requisite>()) {
				// A requisite's EnabledFilter becomes true exactly when it appears in at least one
				// of the new keys, and false otherwise.
				attribute.EnabledFilter = allIndexedItems.Contains(attribute);
			}
		}
		
		private void UpdateIndexes ()
		{
			if (!this._indexesUpdated) {
				var mainHead = this.GetMainHead();
				if ((mainHead != null) && (mainHead.Indexes != null)) {
					this.UpdateCollection(mainHead.Indexes);
					// Keys stored on the head are consumed once and then cleared, so later
					// refreshes work only from this collection.
					mainHead.Indexes = null;
				}
				// Available items are all groupings plus the requisites whose EnabledFilter is
				// true. Right after a load, requisites absent from every key are filtered out
				// here.
				var possibleElements = new System.Collections.Generic.HashSet<ConfigurationNode>(this.GetAvailableIndexItems(true).Where(node => !(node is Requisite) || ((Requisite)node).EnabledFilter));
				// A key that contains even one unavailable item is removed whole. For example, a
				// key on a deleted grouping or a disabled requisite disappears.
				foreach (var removedIndex in this._indexes.Where(index => index.Any(item => !possibleElements.Contains(item))).ToList()) {
					this._indexes.Remove(removedIndex);
				}

				// An enabled requisite that appears in no key gets its own one-item key, appended
				// after the existing keys.
				foreach (var newIndexEntry in possibleElements.Where(requisite => requisite is Requisite && this._indexes.All(index => !index.Contains(requisite))).Cast<Requisite>().ToList()) {
					this._indexes.Add(new Index(new[]{newIndexEntry}));
				}
				
				this._indexesUpdated = true;
			}
		}
		
		public void WriteXml(System.Xml.XmlWriter xmlWriter)
		{
			// Nothing, not even an empty KEYS element, is written when the owner reports no keys.
			if (((INodeWithIndexes)this._node).Indexes.Count() == 0)
				return ;
			xmlWriter.WriteStartElement("KEYS");
			
			foreach (var index in this._indexes) {
				xmlWriter.WriteStartElement("KEY");
				
				foreach (var node in index) {
					string tagName;
					// The types are tested in this order. Any node that is not a Requisite, such
					// as a grouping, is written as GROUP.
					if (node is CodeRequisite)
						tagName = "CODE";
					else if (node is NameRequisite)
						tagName = "NAME";
					else if (node is Requisite)
						tagName = "ATTR";
					else
						tagName = "GROUP";
					
					xmlWriter.WriteStartElement(tagName);
					xmlWriter.WriteAttributeString("ID", node.Id);
					xmlWriter.WriteEndElement();
				}
				
				xmlWriter.WriteEndElement();
			}

			xmlWriter.WriteEndElement();
		}
		
		public System.Collections.Generic.IEnumerator<Index> GetEnumerator ()
		{
			// Enumeration refreshes stale keys first, so the list can change between enumerations
			// after the owner changes.
			this.UpdateIndexes();
			return this._indexes.GetEnumerator();
		}
		
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
		{
			return this.GetEnumerator();
		}
	}
}
