/*
 * Shows the editor's current method as a tool strip button with its name and icon. When opened, it
 * offers a menu of all methods sorted by name, and choosing one jumps to that definition.
 * Assigning CodeEditor subscribes to the editor's two change events and syncs the button at once.
 * A collection change only sets a dirty flag, and the menu is rebuilt from GetAllFunctions the
 * next time it opens. The button's own drop-down is hidden, and a separate ContextMenuStrip is
 * shown below the button instead.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Configurator.Properties;
using Configurator.UI.Utils;
using Configurator.UI.Utils.Editors;
using Configurator.UI.Utils.L9Structures;

namespace Configurator.UI.Components.CodeEditor
{
	public class FunctionSelectorControl : ToolStripDropDownButton
	{
		private ICodeEditor codeEditor;
		private IContainer components;
		private ImageList funcImageList;

		public FunctionSelectorControl()
		{
			InitializeComponent();
			// The button gets an empty drop-down of its own; the list actually shown is _menu.
			DropDown = new ToolStripDropDown();
		}

		public ICodeEditor CodeEditor
		{
			get { return codeEditor; }
			set
			{
				// Moves the event subscriptions from the old editor to the new one, then calls
				// both handlers so the caption is right at once.
				if (codeEditor != value)
				{
					if (codeEditor != null)
					{
						codeEditor.CurrentFunctionChanged -= codeEditor_CurrentFunctionChanged;
						codeEditor.FunctionCollectionChanged -= codeEditor_FunctionCollectionChanged;
					}
					codeEditor = value;
					if (codeEditor != null)
					{
						codeEditor.CurrentFunctionChanged += codeEditor_CurrentFunctionChanged;
						codeEditor.FunctionCollectionChanged += codeEditor_FunctionCollectionChanged;

						codeEditor_CurrentFunctionChanged(codeEditor, System.EventArgs.Empty);
						codeEditor_FunctionCollectionChanged(codeEditor, System.EventArgs.Empty);
					}
					
					Enabled = codeEditor != null;
					_needUpdateDropDownItems = true;
				}
			}
		}

		/// <summary>
		/// Items from the last rebuild, kept so UpdateDropDownItems can reuse one item per method
		/// instead of creating it again.
		/// </summary>
		private readonly List<ToolStripItem> _dropDownItems = new List<ToolStripItem>();
		private bool _needUpdateDropDownItems = true;

		private readonly ContextMenuStrip _menu = new ContextMenuStrip();

		private void UpdateDropDownItems()
		{
			if (!_needUpdateDropDownItems)
				return;

			List<L9MethodDefinition> allFunctions = CodeEditor.GetAllFunctions().ToList();

			var functionItems = new Dictionary<L9MethodDefinition, ToolStripItem>();
			// Indexes the previous items by their method tag; where tags repeat, the first item
			// wins.
			foreach (var item in _dropDownItems)
				if (item.Tag is L9MethodDefinition && !functionItems.ContainsKey((L9MethodDefinition) item.Tag)) 
					functionItems.Add((L9MethodDefinition) item.Tag, item);
			
			var getItem = new System.Func<L9MethodDefinition, ToolStripItem>(func =>
			{
				ToolStripItem tsitem;
				if (!functionItems.TryGetValue(func, out tsitem))
					tsitem = CreateGoToMethodItem(func);
				return tsitem;
			});
			
			_dropDownItems.Clear();
			if (codeEditor != null)
				_dropDownItems.AddRange(allFunctions.OrderBy(m => m.Name).Select(f=>getItem(f)));
			
			_menu.Items.Clear();
			_menu.Items.AddRange(_dropDownItems.ToArray());

			// Cleared only after a rebuild, so later openings reuse the menu until the editor
			// reports a change.
			_needUpdateDropDownItems = false;
		}


		private void codeEditor_FunctionCollectionChanged(object sender, System.EventArgs e)
		{
			_needUpdateDropDownItems = true;
		}


		private void codeEditor_CurrentFunctionChanged(object sender, System.EventArgs e)
		{
			// With no current method, the button shows the localized no-method text and no image.
			L9MethodDefinition m = codeEditor != null ? CodeEditor.GetCurrentFunction() : null;
			if (m == null)
			{
				Image = null;
				Text = Program.Language["APET_NoCurrentMethod"];
			}
			else
			{
				Image = MethodImage(m);
				Text = m.Name;
			}
		}


		private Image MethodImage(L9MethodDefinition method)
		{
			// Looks the icon up by key, so these keys must match the names set in
			// InitializeComponent.
			return funcImageList.Images[method.IsProcedure ? "proc.png" : "func.png"];
		}

		private ToolStripItem CreateGoToMethodItem(L9MethodDefinition method)
		{
			return new ToolStripMenuItem(method.Name, MethodImage(method), (o, ea) => { codeEditor.GoToFunctionDefinition(method); }) 
				{ Tag = method, ToolTipText = string.Format(Program.Language["APET_LineNumber"], method.RelativeLocation.FirstLine + 1) };
		}

		private void FunctionSelectorControl_DropDownOpening(object sender, System.EventArgs e)
		{
			// Hides the built-in drop-down and shows _menu at the button's bottom-left corner,
			// converted to screen coordinates through Parent.
			HideDropDown();
			UpdateDropDownItems();
			_menu.Show(Parent.PointToScreen(new Point(Bounds.Left, Bounds.Bottom)));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			var resources = new ComponentResourceManager(typeof(FunctionSelectorControl));
			funcImageList = new ImageList(components);
			// 
			// funcImageList
			// 
			funcImageList.ImageStream = (ImageListStreamer)resources.GetObject("funcImageList.ImageStream");
			funcImageList.TransparentColor = Color.Transparent;
			funcImageList.Images.SetKeyName(0, "func.png");
			funcImageList.Images.SetKeyName(1, "proc.png");
			// 
			// FunctionSelectorControl
			// 
			DropDownOpening += FunctionSelectorControl_DropDownOpening;
		}
	}
}
