/*
 * Asks for a new name for an identifier and renames it in the active text editor document. OK
 * looks for a searchable document, preferring the active one and otherwise taking the first, then
 * calls its rename with the scope options from the checkboxes.
 */
using System.Windows;
using System.Linq;
using Configurator.UI.Utils;
using Configurator.UI.Utils.EditorDocuments;
using System.Collections.Generic;

namespace Configurator.UI.Forms
{
	/// <summary>
	/// Interaction logic for RenameForm.xaml
	/// </summary>
	public partial class RenameForm : Window
	{
		private string _replaceableValue;
		private bool _isFunction;

		/// <summary>
		/// id/name to rename in code
		/// </summary>
		public string ReplaceableValue
		{
			get
			{
				return _replaceableValue;
			}
			set
			{
				_replaceableValue = value;
			}
		}

		/// <summary>
		/// true if ReplaceableValue is a function
		/// </summary>
		public bool IsFunction
		{
			get
			{
				return _isFunction;
			}
			set
			{
				_isFunction = value;
			}
		}

		public RenameForm(string initValue, bool isFunction)
		{            
			InitializeComponent();
			// The original value is kept apart from the text box, so the rename looks up the old
			// name even after the user edits the box.
			_replaceableValue = initValue;
			tbNewName.Text = initValue;
			this._isFunction = isFunction;
            tbOriginal.Text = initValue;
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
            IsEnabled = false;
            List<ISearchableEditorDocument> documents = EditorDocumentsManager.GetCurrentWindowDocuments().Where(d=>d is ISearchableEditorDocument).Cast<ISearchableEditorDocument>().ToList();
            // If no document is active, the first searchable one is used, and with none at all doc
            // is null.
            ISearchableEditorDocument doc = (from d in documents where (d.IsActive()) select d).FirstOrDefault() ?? documents.FirstOrDefault();
            // Only a TextEditorDocument can rename, so with any other document, or none, the
            // handler returns without renaming or closing.
            if(!(doc is TextEditorDocument))
                return;
            ((TextEditorDocument)doc).RenameInCurrent(_replaceableValue, tbNewName.Text, _isFunction, cbOnlyCurrentFunc.IsChecked.GetValueOrDefault(), cbInQuotes.IsChecked.GetValueOrDefault(), cbInComments.IsChecked.GetValueOrDefault());
            this.Close();
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}
	}
}
