/*
 * Carries the documents added to and removed from the editor document set in one change
 * notification.
 */
using System;
using System.Collections.Generic;

namespace Configurator.UI.Utils.EditorDocuments
{
    internal class EditorDocumentsCollectionChangedEventArgs : EventArgs
    {
        public EditorDocumentsCollectionChangedEventArgs(IEnumerable<IEditorDocument> addedDocuments,
                                                         IEnumerable<IEditorDocument> removedDocuments)
        {
            // Copying here evaluates any lazy sequence once, so every read sees the same document
            // instances.
            _addedDocuments = new List<IEditorDocument>( addedDocuments );
            _removedDocuments = new List<IEditorDocument>( removedDocuments );
        }

        public IEnumerable<IEditorDocument> AddedDocuments
        {
            // Each read returns a fresh copy, so callers cannot alter the stored lists.
            get { return new List<IEditorDocument>( _addedDocuments ); }
        }

        public IEnumerable<IEditorDocument> RemovedDocuments
        {
            get { return new List<IEditorDocument>( _removedDocuments ); }
        }

        private readonly List<IEditorDocument> _addedDocuments;
        private readonly List<IEditorDocument> _removedDocuments;
    }
}
