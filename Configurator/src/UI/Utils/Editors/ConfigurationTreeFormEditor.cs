/*
 * Exposes the sorting and expanding commands of a configuration tree form as an ITreeViewEditor
 * and forwards each command to the form. It caches whether child nodes can be sorted and refreshes
 * that on every tree selection. CanSortChildNodesChanged is raised only when the cached value
 * actually flips.
 */
using System;
using Configurator.UI.Forms;
using Configurator.UI.Utils.EditorDocuments;
using System.Windows.Forms;

namespace Configurator.UI.Utils.Editors {
	class ConfigurationTreeFormEditor : ITreeViewEditor {
		private ConfigurationTreeForm _form;
		private bool _canSortChildNodes;

		public ConfigurationTreeFormEditor(ConfigurationTreeForm form) {
			_form = form;
			_form.treeViewConf.AfterSelect += (s, e) => UpdateCanSortChildNodes();
			// Sets the initial value. No handler can be attached yet, so no change event is seen
			// for it.
			UpdateCanSortChildNodes();
		}
		private void UpdateCanSortChildNodes() {
			CanSortChildNodes = _form.CanSortChildNodes();
		}

		public bool CanSortChildNodes {
			get { return _canSortChildNodes; }
			private set {
				if (_canSortChildNodes != value) {
					_canSortChildNodes = value;
					OnCanSortChildNodesChanged();
				}
			}
		}
		private void OnCanSortChildNodesChanged() {
			if (CanSortChildNodesChanged != null) {
				CanSortChildNodesChanged(this, EventArgs.Empty);
			}
		}
		public event EventHandler CanSortChildNodesChanged;

	    public void SortChildNodesInAlphabeticalOrder() {
	        _form.SortChildNodesInAlphabeticalOrder();
	    }
	    public void SortChildNodesInReverseAlphabeticalOrder() {
	        _form.SortChildNodesInReverseAlphabeticalOrder();
	    }

	    public void CollapseChildrenNodes() {
	        _form.CollapseChildrenNodes();
	    }
	    public void ExpandChildrenNodes() {
	        _form.ExpandChildrenNodes();
	    }

        #region IEditor Members

        public IEditorDocument EditedDocument {
            // Returns the shared current tree document, not one tied to this form.
            get { return ConfigurationTreeDocument.Current; }
        }

        #endregion
    }
}
