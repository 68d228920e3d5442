/*
 * A document fragment that can be selected, and checked for selection and validity.
 */
namespace Configurator.UI.Utils.EditorDocuments
{
	public interface ISelectableDocumentFragment : IDocumentFragment
	{
		bool IsSelected();
		void Select();
		bool IsValid();
	}
}
