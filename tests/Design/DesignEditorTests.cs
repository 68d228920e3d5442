/*
 * Drives DesignEditorControl directly and checks that its editing commands change both the
 * DesignDocument's element list and the controls the editor shows, and that the document reverts
 * and reapplies each command as one step. In the first test, each step selects, edits, undoes or
 * redoes, and its assertions rely on the state the steps before it left. The second test passes
 * copied elements through a WinForms DataObject into another editor, undoes the whole paste at
 * once, and then checks that a copied tab page keeps its icon.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Configurator.Configuration;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.Configuration.Design;
using Configurator.Configuration.FormElements;
using Xunit;

namespace Tests.Design
{
    public class DesignEditorTests
    {
        /// <summary>
        /// Appends a button to the document's element list and returns it. The tests then reach the
        /// editor's control for it through GetControl with the same id.
        /// </summary>
        private static DesignButton Button(DesignDocument document, string id, int x, int y, int width, int height)
        {
            var button = new DesignButton(id) { X = x, Y = y, Width = width, Height = height };
            document.Elements.Add(button);
            return button;
        }

        [Fact]
        public void AlignSameSizeBringToFrontAndDeleteAreUndoneAndRedoneOneStepEach()
        {
            using (var editor = new DesignEditorControl())
            {
                DesignDocument document = editor.Document;
                DesignButton main = Button(document, "Main", 10, 10, 80, 30);
                DesignButton other = Button(document, "Other", 50, 60, 40, 20);
                DesignButton back = Button(document, "Back", 100, 100, 30, 30);
                // Elements are added at the end of the list, which is the back of the z-order.
                Assert.Equal(new[] { main, other, back }, document.Elements.ToArray());

                // Other is selected first and main last, and main becomes SelectedMain. The align
                // and same-size commands below take their values from that element.
                editor.AddToSelection(other);
                editor.AddToSelection(main);
                Assert.Same(main, editor.SelectedMain);

                // AlignLeft moves other's X from 50 to main's 10. SameSize then makes it 80 by 30,
                // like main, and the control's width follows the element.
                editor.AlignLeft();
                editor.SameSize();
                Assert.Equal(new[] { 10, 80, 30 }, new[] { other.X, other.Width, other.Height });
                Assert.Equal(80, editor.GetControl("Other").Width);

                // Each command is its own undo step. The first Undo reverts only SameSize, giving
                // 40 by 20 with X still 10. The second Undo reverts AlignLeft, so X is back at 50
                // and Y was never touched.
                document.Undo();
                Assert.Equal(new[] { 10, 40, 20 }, new[] { other.X, other.Width, other.Height });
                Assert.Equal(40, editor.GetControl("Other").Width);
                document.Undo();
                Assert.Equal(50, other.X);
                Assert.Equal(60, other.Y);
                // Redo reapplies just the align step: X returns to 10 but the width stays 40.
                document.Redo();
                Assert.Equal(10, other.X);
                Assert.Equal(40, other.Width);

                editor.ClearSelection();
                editor.AddToSelection(back);
                // Bringing to front moves the element to index 0 of the list and its control to
                // child index 0, which is the front of the WinForms z-order.
                editor.BringToFrontSelection();
                Assert.Same(back, document.Elements[0]);
                Control backControl = editor.GetControl("Back");
                Assert.Equal(0, backControl.Parent.Controls.GetChildIndex(backControl));
                // Undo restores the order of creation and leaves a redo step pending, which the
                // delete below then discards.
                document.Undo();
                Assert.Equal(new[] { main, other, back }, document.Elements.ToArray());
                Assert.True(document.CanRedo);

                editor.ClearSelection();
                editor.AddToSelection(other);
                editor.DeleteSelectedElements();
                // A new action drops what was undone before it.
                Assert.False(document.CanRedo);
                Assert.Null(editor.GetControl("Other"));
                Assert.DoesNotContain(other, document.Elements);
                // Undo puts the deleted element back in its old place between main and back and
                // recreates its control. Redo removes both again.
                document.Undo();
                Assert.Equal(new[] { main, other, back }, document.Elements.ToArray());
                Assert.NotNull(editor.GetControl("Other"));
                document.Redo();
                Assert.Null(editor.GetControl("Other"));
            }
        }

        [Fact]
        public void ElementsCopiedThroughClipBoardDataPasteAsIndependentCopiesUndoneAsOne()
        {
            using (var source = new DesignEditorControl())
            using (var target = new DesignEditorControl())
            {
                DesignButton first = Button(source.Document, "First", 20, 30, 60, 25);
                DesignButton second = Button(source.Document, "Second", 20, 70, 60, 25);
                source.AddToSelection(first);
                source.AddToSelection(second);

                // As DesignEditorForm.CopyToClipBoard: copies of the selected elements, keyed by
                // the "ClipBoardData" format.
                var copied = new ClipBoardData(source.SelectedElements.Select(e => e.CopyTo()), new FormElement[0], new Dictionary<string, string>());
                // The copies are stored under the same format name that GetDataPresent and GetData
                // ask for below.
                var dataObject = new DataObject("ClipBoardData", copied);
                // The source element is moved after copying, yet the pasted element still has X
                // 20. This shows the data holds the copies made by CopyTo, not the source
                // elements.
                first.X = 200;

                Assert.True(dataObject.GetDataPresent("ClipBoardData"));
                var pasted = (ClipBoardData)dataObject.GetData("ClipBoardData");
                // BeginUndoAction and EndUndoAction group the adds for both elements, so the
                // single Undo below removes both pasted elements and their controls.
                target.Document.BeginUndoAction();
                foreach (DesignElement element in pasted.DesignElements)
                {
                    target.AddDesignElement(element, null);
                    target.AddToSelection(element);
                }
                target.Document.EndUndoAction();

                // The ids are sorted because only which elements arrived is checked, not their
                // order.
                Assert.Equal(new[] { "First", "Second" }, target.Document.Elements.Select(e => e.Id).OrderBy(id => id).ToArray());
                Assert.Equal(20, target.Document.Find("First").X);
                // The pasted element's Y of 70 becomes its control's Top.
                Assert.Equal(70, target.GetControl("Second").Top);
                Assert.Equal(2, target.SelectedElements.Length);

                target.Document.Undo();
                Assert.Empty(target.Document.Elements);
                Assert.Null(target.GetControl("First"));
            }

            // A copied tab page keeps its icon, still guarded against deletion, when the source
            // page's icon is replaced.
            var list = new ConfigurationImageList();
            // The icon belongs to an image list, and the page refers to it through an IconPointer
            // made from that list.
            var icon = new ConfigurationIcon("Star", Color.Empty, new Bitmap(16, 16));
            list.Icons = new List<ConfigurationIcon> { icon };
            var page = new DesignTabPage("Page1") { Icon = IconPointer.Create(list, icon) };
            var pageCopy = (DesignTabPage)page.CopyTo();
            // Clearing the source page's icon leaves the copy pointing at the same
            // ConfigurationIcon, and the icon still reports its deletion as suppressed.
            page.Icon = null;
            Assert.Same(icon, pageCopy.Icon.Icon);
            Assert.True(icon.IsDeletingSuppressed());
        }
    }
}
