using System;

namespace Configurator.Configuration
{
	/// <summary>
	/// A node of the configuration tree with children, a parent, an id and a change event.
	/// </summary>
	public interface INode
	{
		event EventHandler Changed;
		
		INode this[int index] { get; set; }
		INode this[string id] { get; }
		String GetFullPath (string PathSeparator);
		String GetFullPath (string pathSeparator, Func<INode, string> keySelector);
		INode Parent { get; set; }
		INodeCollection Nodes {get;}
		string Id { get; set; }
		string Text { get; }
	}
}
