/*
 * Shows, in a single tool window, a tree of the constructions parsed from the module in the active
 * code editor, and selects a construction's text in that editor when its node is clicked. The
 * window is created once through Current, owned by the main form, and closing only hides it. It
 * follows editor switches through ActiveEditorChanged, moving its Updated subscription from the
 * previous module to the new one. Every update rebuilds the tree, but only while the window is
 * visible, and becoming visible triggers a rebuild too.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using L9Analysis;
using Configurator.UI.Utils.Editors;

namespace Configurator.UI.Forms
{
	/// <summary>
	/// Interaction logic for L9ConstructionsForm.xaml
	/// </summary>
	public partial class L9ConstructionsForm
	{
		private static L9ConstructionsForm _current;

		/// <summary>
		/// Created on first use; because Window_Closing cancels the close, the same instance is
		/// reused for the rest of the run.
		/// </summary>
		private static L9ConstructionsForm Current
		{
			get
			{
				if (_current == null)
				{
					_current = new L9ConstructionsForm();
					WindowInteropHelper helper = new WindowInteropHelper(_current);
					helper.Owner = MainForm.Current.Handle;
				}

				return _current;
			}
		}

		public static void ShowWindow()
		{
			if (Current.IsVisible)
			{
				Current.Activate();
			}
			else
			{
				Current.Show();
			}
		}

		private L9ConstructionsForm()
		{
			InitializeComponent();
			EditorsManager.ActiveEditorChanged += EditorsManager_ActiveEditorChanged;

			ICodeEditor editor = EditorsManager.ActiveEditor as ICodeEditor;
			if (editor != null)
			{
				editor.EditedModule.Updated += EditedModule_Updated;
				UpdateTree();
			}
		}

		void EditorsManager_ActiveEditorChanged(object sender, ActiveEditorChangedEventArgs e)
		{
			ICodeEditor prev = e.PreviouslyActiveEditor as ICodeEditor;
			if (prev != null)
			{
				prev.EditedModule.Updated -= EditedModule_Updated;
			}
			ICodeEditor editor = EditorsManager.ActiveEditor as ICodeEditor;
			if (editor != null)
			{
				editor.EditedModule.Updated += EditedModule_Updated;
			}
			UpdateTree();
		}

		void EditedModule_Updated(object sender, EventArgs e)
		{
			UpdateTree();
		}

		TreeViewItem NewItem(IL9Construction construction)
		{
			TreeViewItem result = new TreeViewItem();
			result.Tag = construction;
			// Each node is labelled with the construction's runtime type name, and nodes are built
			// recursively and fully expanded.
			result.Header = construction.GetType().Name;
			foreach (IL9Construction nested in construction.NestedConstructions)
			{
				result.Items.Add(NewItem(nested));
			}
			result.IsExpanded = true;
			return result;
		}

		void UpdateTree()
		{
			// A hidden window skips the rebuild; Window_IsVisibleChanged rebuilds when the window
			// is shown again, so updates made while it was hidden still appear.
			if (this.IsVisible)
			{
				treeParseResult.Items.Clear();

				ICodeEditor editor = EditorsManager.ActiveEditor as ICodeEditor;
				if (editor == null)
				{
					return;
				}

				// Top-level order is variable definitions, then functions, then the other code
				// constructions.
				foreach (IL9Construction c in editor.EditedModule.VariableDefinitions)
				{
					treeParseResult.Items.Add(NewItem(c));
				}

				foreach (IL9Construction func in editor.EditedModule.Functions)
				{
					treeParseResult.Items.Add(NewItem(func));
				}

				foreach (IL9Construction c in editor.EditedModule.CodeConstructions)
				{
					treeParseResult.Items.Add(NewItem(c));
				}
			}
		}

		private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			UpdateTree();
		}

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Hide();
			// Cancelling keeps the instance alive so Current can show it again.
			e.Cancel = true;
		}

		private void treeParseResult_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			TreeViewItem item = treeParseResult.SelectedItem as TreeViewItem;

			if (item != null)
			{
				// Maps the node back to its construction through Tag and highlights the
				// construction's absolute span in the active editor.
				CodeConstructionLocation location = ((IL9Construction)item.Tag).GetAbsoluteLocation();
				ICodeEditor editor = EditorsManager.ActiveEditor as ICodeEditor;
				editor.SelectSubstring(location.BeginPosition, location.Length);
			}
		}
	}
}
