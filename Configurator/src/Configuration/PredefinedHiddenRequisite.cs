/*
 * Represents a read-only system field of documents or catalogs as a tree node. Its id is read from
 * the configuration's MainDictionaryRU by a fixed key on every access. The factory methods return
 * three fields for documents and four for catalogs. Only Id, Text and the GetFullPath overloads
 * work; indexers, Parent, Nodes and setting Id throw InvalidOperationException.
 */
using System;
using System.Collections.Generic;

namespace Configurator.Configuration
{
	class PredefinedHiddenRequisite : INode
	{
		private readonly string _dictionaryKey;
		
		private ConfigurationDocument _configuration;
		
		public static IEnumerable<PredefinedHiddenRequisite> GetDocumentRequisites(ConfigurationDocument configuration)
		{
			return new[] {
				new PredefinedHiddenRequisite("ObjIdDocFieldName", configuration),
				new PredefinedHiddenRequisite("DateTimeFieldName", configuration),
				new PredefinedHiddenRequisite("IsPostFieldName", configuration),
			};
		}
		
		public static IEnumerable<PredefinedHiddenRequisite> GetCatalogRequisites(ConfigurationDocument configuration)
		{
			return new[] {
				new PredefinedHiddenRequisite("IsDelFieldName", configuration),
				new PredefinedHiddenRequisite("ObjIdParFieldName", configuration),
				new PredefinedHiddenRequisite("ObjIdCtlgFieldName", configuration),
				new PredefinedHiddenRequisite("ObjIdCtlgGroupFieldName", configuration),
			};
		}
			
		private PredefinedHiddenRequisite(string dictionaryKey, ConfigurationDocument configuration)
		{
			_dictionaryKey = dictionaryKey;
			_configuration = configuration;
		}
		
		/// <summary>
		/// Declared to satisfy INode but never raised, because nothing about the node can change
		/// through it.
		/// </summary>
		public event EventHandler Changed;
		
		public INode this[int index] {
			get {
				throw new InvalidOperationException();
			}
			set {
				throw new InvalidOperationException();
			}
		}
		
		public INode this[string id] {
			get {
				throw new InvalidOperationException();
			}
		}
		
		public System.String Id {
			get {
				// The id follows the dictionary, so a changed dictionary entry changes the id
				// without any event.
				return _configuration.MainDictionaryRU[_dictionaryKey];
			}
			set {
				throw new InvalidOperationException();
			}
		}
		
		public System.String Text {
			get {
				return this.Id;
			}
		}
		
		/// <summary>
		/// With no parent, the full path is just the id and the separator is ignored.
		/// </summary>
		public System.String GetFullPath (string PathSeparator)
		{
			return this.Id;
		}
		
		public System.String GetFullPath (string pathSeparator, Func<INode, string> keySelector)
		{
			// The key selector is applied only to this node, since there are no ancestors to join.
			return keySelector(this);
		}
		
		public INode Parent {
			get { throw new InvalidOperationException(); }
			set { throw new InvalidOperationException(); }
		}
		
		public INodeCollection Nodes {
			get { throw new InvalidOperationException(); }
		}
	}
}
