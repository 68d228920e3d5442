/*
 * Event data that carries one DocumendSide value, fixed at construction and exposed read-only
 * through DocumentSide.
 */
using System;
namespace Configurator.UI.Utils.FindReplace
{
    public class DocumentSideReachedEventArgs : EventArgs
    {
        /// <summary>
        /// Assigned only in the constructor.
        /// </summary>
        private DocumendSide _documentSide;

        public DocumentSideReachedEventArgs(DocumendSide documentSide)
        {
            _documentSide = documentSide;
        }

        public DocumendSide DocumentSide => _documentSide;
    }
}
