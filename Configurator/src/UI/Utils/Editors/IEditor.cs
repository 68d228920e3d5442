/*
 * The base of all editors, which exposes the document being edited.
 */
using Configurator.UI.Utils.EditorDocuments;

namespace Configurator.UI.Utils.Editors
{
	public interface IEditor
	{
		IEditorDocument EditedDocument { get; }
	}
}
