using System;

namespace Configurator.Configuration
{
    public interface INode
    {
        event EventHandler Changed;
        /// <summary>
        /// Child access by position or by Id, mirroring the node collection.
        /// </summary>
        INode this[int index] { get; set; }
        INode this[string id] { get; }

        string Id { get; set; }
        string Text { get; }
        /// <summary>
        /// Builds the path from the root, joining node texts or selected keys with the separator.
        /// </summary>
        string GetFullPath(string PathSeparator);
        string GetFullPath(string pathSeparator, Func<INode, string> keySelector);

        INode Parent { get; set; }
        INodeCollection Nodes { get; }
    }
}
