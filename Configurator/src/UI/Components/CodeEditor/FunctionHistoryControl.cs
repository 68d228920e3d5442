/*
 * Provides a toolbar drop-down button that lists up to five recently visited functions that still
 * exist in the attached code editor. The names come from the history list of the first open form,
 * when that form is a MainForm. The control rebuilds its own context menu each time the editor
 * reports a change of current function or of the function set. Clicking the button shows that menu
 * below it instead of the standard drop-down. Choosing an item moves the editor to that function's
 * definition.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Collections.Generic;
using Configurator.UI.Forms;
using Configurator.UI.Utils.Editors;
using Configurator.UI.Utils.L9Structures;

namespace Configurator.UI.Components.CodeEditor
{
    public partial class FunctionHistoryControl : ToolStripDropDownButton
    {   
        /// <summary>
        /// Items built on the last rebuild; cleared and refilled by UpdateDropDownItems.
        /// </summary>
        private readonly List<ToolStripItem> _dropDownItems = new List<ToolStripItem>();
        /// <summary>
        /// Shown instead of the button's DropDown, which is left empty.
        /// </summary>
        private readonly ContextMenuStrip _menu = new ContextMenuStrip();
	    private ICodeEditor codeEditor;

        public FunctionHistoryControl()
        {
            InitializeComponent();
            DropDown = new ToolStripDropDown();
            Enabled = false;
        }

		/// <summary>
		/// Используевый редактор кода.
		/// </summary>
        public ICodeEditor CodeEditor
        {
	    get { return codeEditor; }
		set
		{
			// Handlers are removed from the old editor first, so it stops triggering rebuilds for
			// this control.
			if(codeEditor != value)
			{
				if(codeEditor != null)
				{
					codeEditor.CurrentFunctionChanged -= codeEditor_CurrentFunctionChanged;
					codeEditor.FunctionCollectionChanged -= codeEditor_FunctionCollectionChanged;
				}
                codeEditor = value;
				if(codeEditor != null)
				{
					codeEditor.CurrentFunctionChanged += codeEditor_CurrentFunctionChanged;
					codeEditor.FunctionCollectionChanged += codeEditor_FunctionCollectionChanged;
                    // Both handlers are called at once so the menu is filled right after
                    // attaching.
                    codeEditor_CurrentFunctionChanged(codeEditor, EventArgs.Empty);
					codeEditor_FunctionCollectionChanged(codeEditor, EventArgs.Empty);
				}
				// For a non-null editor, UpdateDropDownItems then overrides this from the menu
				// item count. For null it returns early, so the button stays disabled.
				Enabled = codeEditor != null;
				UpdateDropDownItems();
			}
		}
        }

	    private void UpdateDropDownItems()
        {
            if (CodeEditor == null)
		        return;
			List<L9MethodDefinition> functions = CodeEditor.GetAllFunctions().ToList();
		    _dropDownItems.Clear();
			_menu.Items.Clear();
            if (Application.OpenForms[0] is MainForm && ((MainForm)Application.OpenForms[0]).m_FuncHistory.Count > 0)
            {
                var funcHis = ((MainForm) Application.OpenForms[0]).m_FuncHistory;
                int i = 0;
                // The history is walked from its last entry backwards, and entries with no
                // matching function are skipped. Example: history [A, B, C] with only A and C
                // defined gives items C, A. A name listed twice yields two items.
                while (_dropDownItems.Count < 5 && i < funcHis.Count)
                {
                    var selFunc = functions.Where(f => f.Name == funcHis[funcHis.Count - i - 1]);
                    if (selFunc.Count() > 0)
                        _dropDownItems.Add(CreateGoToMethodItem(selFunc.First()));
                    i++;
                }
                if (_dropDownItems.Count > 0)
					_menu.Items.AddRange(_dropDownItems.ToArray());
            }
			if(_menu.Items.Count > 0)
				Enabled = true;
			else
				Enabled = false;
        }

		#region Обработчики событий кодового редактора.
        private void codeEditor_FunctionCollectionChanged(object sender, EventArgs e)
        {
			UpdateDropDownItems();
        }

		private void codeEditor_CurrentFunctionChanged(object sender, EventArgs e)
        {
			UpdateDropDownItems();
        }
		#endregion
       
        #region Методы, связанные с процедурами и функциями
		/// <summary>
		/// Получить изображение функции или процедуры.
		/// </summary>
		private System.Drawing.Image MethodImage(L9MethodDefinition method)
		{
			return funcImageList.Images[(method.IsProcedure ? "proc.png" : "func.png")];
		}

		/// <summary>
		/// Создать пункт "Перейти к процедуре заголовка".
		/// </summary>
		private ToolStripItem CreateGoToMethodItem(L9MethodDefinition method)
		{
			// The click reads the codeEditor field when it fires. The tooltip shows FirstLine + 1,
			// so a stored 9 appears as 10.
			return new ToolStripMenuItem(method.Name, MethodImage(method), ((o, ea) => codeEditor.GoToFunctionDefinition(method)))
				{
					Tag = method,
					ToolTipText = String.Format(Program.Language["APET_LineNumber"], method.RelativeLocation.FirstLine + 1),
				};
		}

		#endregion

		private void FunctionHistoryControl_DropDownOpening(object sender, EventArgs e)
		{
			// Bounds is relative to Parent, so the button's bottom-left corner is converted to
			// screen coordinates to anchor the menu there.
			HideDropDown();
			_menu.Show(Parent.PointToScreen(new System.Drawing.Point(Bounds.Left, Bounds.Bottom)));
		}

    }
}
