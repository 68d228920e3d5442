/*
 * The contract for an editor document that can be opened and activated and that exposes its
 * selected content.
 */
namespace Configurator.UI.Utils.EditorDocuments
{
	public interface IEditorDocument
	{
		bool IsOpened();
		bool Open();
		bool IsActive();
		void Activate();

		ISelectableDocumentFragment SelectedContent { get; }
	}
}
