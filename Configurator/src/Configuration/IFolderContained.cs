/*
 * Internal contract that gives an item a folder id, a View-typed folder text and a folder comment.
 */
using Configurator.Configuration.Design;

namespace Configurator.Configuration
{
    internal interface IFolderContained
    {
        string FolderId { get; set; }

        View FolderText { get; set; }

        string FolderComment { get; set; }
    }
}
