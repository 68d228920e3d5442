/*
 * Defines a configuration tree node: id and display text, parent and children, child lookup by
 * position or id, full-path building, and change notification.
 */
using System;

namespace Configurator.Configuration
{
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
