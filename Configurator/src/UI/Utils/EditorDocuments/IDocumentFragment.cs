/*
 * A piece of an editor document that knows its owner and can show itself.
 */
namespace Configurator.UI.Utils.EditorDocuments
{
	public interface IDocumentFragment
	{
		IEditorDocument Document { get; }
		void Show();
	}
}
