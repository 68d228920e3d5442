/*
 * Edits a menu hierarchy in a dialog. The constructor places the given root TreeNode into a
 * TreeViewEx. Each structural edit (adding an item, subitem or separator, deleting, moving, drag
 * and drop) changes both the visual TreeNode and the ConfigurationNode in its Tag, at the same
 * index, so the two trees stay parallel. Toolbar buttons, context menu items, double-click and
 * Ctrl+arrow keys all call the same private methods. UpdateToolbarButtons asks
 * MenuOperationsHelper which actions the selected node allows. Drag and drop shares m_DragNode, an
 * edge-scrolling timer and a thin position label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Configurator.Configuration;
using Configurator.Configuration.Design;
using Configurator.Configuration.FormElements;
using Configurator.Properties;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Utils;
using Configurator.Utils;

namespace Configurator.UI.Forms
{
    public partial class MenuEditorForm : Form, ISupportsContextHelp
    {
        #region Properties

        /// <summary>
        /// Root TreeNode being edited. InsertMenuItem casts its Tag to IUniqItemCollection and to
        /// INode, so adding items needs a Tag that implements both.
        /// </summary>
        public TreeNode TreeMenu { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// The passed node is added to the tree view itself rather than a copy, so every edit
        /// changes the caller's TreeNode hierarchy and its tagged configuration nodes in place;
        /// nothing in this form reverts them when Cancel is pressed.
        /// </summary>
        public MenuEditorForm(TreeNode menu)
        {
            // Must run first: SetMenuTree, SetLanguage and the label setup all write to controls
            // that InitializeComponent creates.
            InitializeComponent();

            // TreeMenu has to be assigned before SetMenuTree, which adds it to the tree view.
            TreeMenu = menu;
            SetMenuTree();
            SetLanguage();

            // Both cursors are built from resource byte arrays and are swapped in by
            // treeViewMenu_GiveFeedback for the Move and Copy drag effects.
            m_CopyCursor = new Cursor(new MemoryStream(Properties.Resources.copy));
            m_MoveCursor = new Cursor(new MemoryStream(Properties.Resources.move));

            // The interval is never set, so the Windows Forms default applies; each tick during a
            // drag may scroll the tree by one node near its top or bottom edge.
            m_Timer = new Timer();
            m_Timer.Tick += timer_Tick;
            // A 4-pixel-high bordered label parented to the tree view, drawn as a thin line under
            // the node the pointer is over; treeViewMenu_DragOver positions it and the drag
            // handlers show or hide it.
            m_LblPos = new Label();
            m_LblPos.Parent = treeViewMenu;
            m_LblPos.BorderStyle = BorderStyle.FixedSingle;
            m_LblPos.Height = 4;
            m_LblPos.Width = 100;
            m_LblPos.Visible = false;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// BeginUpdate/EndUpdate suppress redrawing while the tree is cleared and refilled with the
        /// single root node.
        /// </summary>
        private void SetMenuTree()
        {
            treeViewMenu.BeginUpdate();
            treeViewMenu.Nodes.Clear();
            treeViewMenu.Nodes.Add(TreeMenu);
            treeViewMenu.EndUpdate();

            // After the add, the tree holds exactly one root, TreeMenu, at index 0; expanding it
            // shows the first menu level when the dialog opens.
            if (treeViewMenu.Nodes[0] != null)
            {
                treeViewMenu.Nodes[0].Expand();
            }
        }

        /// <summary>
        /// Texts come from Program.Language by key. The shortcut hints appended in parentheses
        /// match the keys handled in ProcessCmdKey and the ShortcutKeys set on the context menu
        /// items.
        /// </summary>
        public void SetLanguage()
        {
            Text = Program.Language["MEF_Caption"];

            // ToolBar
            btnLeft.ToolTipText = Program.Language["MEF_ButtonLeft"] + " (Ctrl+Left)";
            btnRight.ToolTipText = Program.Language["MEF_ButtonRight"] + " (Ctrl+Right)";
            btnUp.ToolTipText = Program.Language["MEF_ButtonUp"] + " (Ctrl+Up)";
            btnDown.ToolTipText = Program.Language["MEF_ButtonDown"] + " (Ctrl+Down)";
            tsmiDelete.Text = Program.Language["MEF_Delete"];

            // Buttons
            btnOk.Text = Program.Language["btnOk"];
            btnCancel.Text = Program.Language["btnCancel"];

            // MenuItem layouts
            tsmiProperty.Text = Program.Language["MEF_Properties"];
            tsmiAddSubItem.Text = Program.Language["MEF_AddSubMenuItem"];
            tsmiAddSeparator.Text = Program.Language["MEF_AddSeparator"];
            tsmiAddItem.Text = Program.Language["MEF_AddMenuItem"];

            // ToolStrip
            tsbtnAddItem.ToolTipText = Program.Language["MEF_AddMenuItem"] + " (Insert)";
            tsbtnAddSubitem.ToolTipText = Program.Language["MEF_AddSubMenuItem"] + " (Ctrl+Insert)";
            tsbtnAddSeparator.ToolTipText = Program.Language["MEF_AddSeparator"];
            tsbtnDelete.ToolTipText = Program.Language["MEF_Delete"] + " (Delete)";
            tsbtnProperties.ToolTipText = Program.Language["MEF_Properties"] + " (Alt+Enter)";
        }

        #endregion Methods

        /// <summary>
        /// Created once in the constructor and reused for every drag.
        /// </summary>
        private readonly Cursor m_CopyCursor;
        private readonly Cursor m_MoveCursor;

        #region Events Methods

        /// <summary>
        /// Fires for any mouse button. Selecting the node under the pointer before the context menu
        /// opens makes InitContextMenu and the menu actions work on the clicked node rather than on
        /// the previous selection. A click on empty space keeps the old selection.
        /// </summary>
        private void treeViewMenu_MouseClick(object sender, MouseEventArgs e)
        {
            TreeNode node = treeViewMenu.HitTest(e.X, e.Y).Node;

            if (node != null)
                treeViewMenu.SelectedNode = node;
        }

        /// <summary>
        /// Cancelling Opening suppresses the whole menu when InitContextMenu finds no selection or
        /// a node type it does not handle.
        /// </summary>
        private void contextMenuStripMenuEditor_Opening(object sender, CancelEventArgs e)
        {
            if (!InitContextMenu())
                e.Cancel = true;
        }

        private void tsmiAddItem_Click(object sender, EventArgs e)
        {
            AddItem();
        }

        /// <summary>
        /// Inserts a new item as the next sibling of the selection. For example, a node at index 2
        /// under parent P gets the new item at index 3 of P. Nothing is added when the selection is
        /// a PopupMenu or has no parent, such as the root.
        /// </summary>
        private void AddItem()
        {
            TreeNode node = treeViewMenu.SelectedNode;
            if (node == null)
            {
                return;
            }

            if (!(treeViewMenu.SelectedNode.Tag is PopupMenu))
            {
                if (node.Parent == null)
                {
                    return;
                }

                InsertMenuItem(node.Index + 1, node.Parent);
            }
        }

        private void tsmiAddSeparator_Click(object sender, EventArgs e)
        {
            AddSeparator();
        }

        private void tsmiAddSubItem_Click(object sender, EventArgs e)
        {
            AddSubitem();
        }

        /// <summary>
        /// The new subitem is appended as the last child of the selected node.
        /// </summary>
        private void AddSubitem()
        {
            TreeNode node = treeViewMenu.SelectedNode;

            if (node == null)
                return;

            AddMenuItem(node);
        }

        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            DeleteMenuItem();
        }

        private void tsmiProperty_Click(object sender, EventArgs e)
        {
            Edit();
        }

        /// <summary>
        /// Going through the toolbar button's PerformClick makes double-click follow the same route
        /// as the toolbar; PerformClick raises Click only when the button is enabled and available,
        /// so UpdateToolbarButtons also governs double-click editing.
        /// </summary>
        private void treeViewMenu_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            tsbtnProperties.PerformClick();
        }

        #endregion Events Methods

        #region Other Methods

        /// <summary>
        /// Appending is an insert at Nodes.Count, one past the last child.
        /// </summary>
        private void AddMenuItem(TreeNode node)
        {
            InsertMenuItem(node.Nodes.Count, node);
        }

        /// <summary>
        /// Creates a PopupMenuItem, gives it a new id from the root collection and a text view
        /// keyed by that id, then opens the property editor. Only when the editor confirms is the
        /// item inserted, at the same index, into the configuration node and into the tree.
        /// Declining leaves both untouched.
        /// </summary>
        private void InsertMenuItem(int index, TreeNode node)
        {
            if (node == null)
                return;

            var configurationNode = node.Tag as ConfigurationNode;

            PopupMenuItem item = new PopupMenuItem();
            // The new item is passed to GetNewItemId before it is attached anywhere, so the id is
            // chosen against the root's collection.
            item.Id = (TreeMenu.Tag as IUniqItemCollection).GetNewItemId(item);
            item.View = new Configuration.View(ViewType.Text, item.Id);

            if (WindowManager.EditElementProperties(TreeMenu.Tag as Configurator.Configuration.INode, item, null))
            {
                configurationNode.Nodes.Insert(index, item);
                // The tree node from item.GetTreeNode() goes to the same index as the
                // configuration insert, keeping the two child lists aligned.
                node.Nodes.InsertSelected(index, item.GetTreeNode(), true);
            }
        }

        /// <summary>
        /// Places a separator next to the selection. Below the root, it goes directly after the
        /// selected node in that node's parent. At the root (Level 0) or when the configuration
        /// node has no parent, it is appended as the last child of the selection. For example,
        /// selecting the item at index 1 of submenu S puts the separator at index 2 of S.
        /// </summary>
        private void AddSeparator()
        {
            if (treeViewMenu.SelectedNode == null || treeViewMenu.SelectedNode.Tag == null)
                return;

            var separator = new Separator();

            // Direct cast; Tag was checked for null above, so a non-ConfigurationNode tag throws
            // here.
            var configurationNode = (ConfigurationNode)treeViewMenu.SelectedNode.Tag;
            if (configurationNode.Parent != null && treeViewMenu.SelectedNode.Level != 0)
            {
                configurationNode.Parent.Nodes.Insert(treeViewMenu.SelectedNode.Index + 1, separator);
                treeViewMenu.SelectedNode.Parent.Nodes.InsertSelected(treeViewMenu.SelectedNode.Index + 1, separator.GetTreeNode(), true);
            }
            else
            {
                configurationNode.Nodes.Add(separator);
                treeViewMenu.SelectedNode.Nodes.AddSelected(separator.GetTreeNode(), true);
            }
        }

        /// <summary>
        /// Returns true only when a node was actually removed. The order is: permission check,
        /// parent check, then confirmation.
        /// </summary>
        private bool DeleteMenuItem()
        {
            if (treeViewMenu.SelectedNode == null || treeViewMenu.SelectedNode.Tag == null || !MenuOperationsHelper.CanRemove(treeViewMenu.SelectedNode.Tag as INode))
            {
                return false;
            }

            // Only Shift alone counts; Shift with Ctrl or Alt gives a different ModifierKeys value
            // and the confirmation is shown.
            bool shiftPressed = ModifierKeys == Keys.Shift;

            // Removal needs the parent's configuration node; a parent tag of another type aborts
            // the delete.
            ConfigurationNode configurationNodeParent = treeViewMenu.SelectedNode.Parent.Tag as ConfigurationNode;
            if (configurationNodeParent == null)
            {
                return false;
            }

            // questionText stays empty for tags that match none of the branches below, for example
            // a PopupMenuItem with some other Type. Without Shift, such a node is then not
            // deleted, because the confirmation is only asked for a non-empty question.
            string questionText = string.Empty;

            if (treeViewMenu.SelectedNode.Tag is Separator)
            {
                questionText = Program.Language["MEF_QuestionDeleteSeparator"];
            }
            else if (treeViewMenu.SelectedNode.Tag is PopupMenuItem)
            {
                if ((treeViewMenu.SelectedNode.Tag as PopupMenuItem).Type == TypeMenuItem.MenuItem)
                {
                    questionText = Program.Language["MEF_QuestionDeleteMenuItem"];
                }
                else if ((treeViewMenu.SelectedNode.Tag as PopupMenuItem).Type == TypeMenuItem.SubMenu)
                {
                    questionText = Program.Language["MEF_QuestionDeleteSubMenu"];
                }
            }

            if (shiftPressed || (!string.IsNullOrEmpty(questionText) && WindowManager.ShowConfirmationMessage(questionText)))
            {
                // The configuration node is removed from its parent before the tree node is
                // removed, while SelectedNode still points at the node being deleted.
                configurationNodeParent.Nodes.Remove((ConfigurationNode)treeViewMenu.SelectedNode.Tag);
                treeViewMenu.SelectedNode.Remove();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens the property dialog for the selection. This is allowed for a PopupMenuItem at any
        /// level, or for any configuration node at Level 0. System items return before any dialog
        /// is shown.
        /// </summary>
        private void Edit()
        {
            TreeNode treeNode = treeViewMenu.SelectedNode;
            ConfigurationNode configurationNode = (ConfigurationNode)treeNode.Tag;
            if (configurationNode == null)
            {
                return;
            }

            if (!(configurationNode is PopupMenuItem) && treeNode.Level != 0)
            {
                return;
            }

            PropertiesForm propertiesForm = new PropertiesForm();
            propertiesForm.Source = configurationNode;
            // Runs when OK is pressed in the property dialog. A PopupMenuItem whose edited id is
            // no longer unique produces a message, and the OK is cancelled.
            propertiesForm.OkPressing += delegate(object sender, OkPressingEventArgs e)
            {
                if (configurationNode is PopupMenuItem && !((PopupMenuItem)configurationNode).IsUnique())
                {
                    WindowManager.ShowInformationMessage(Program.Language["MEF_DuplicateMenuItemId"]);
                    e.Cancel = true;
                }
            };

            string oldName = configurationNode.Id;

            if (configurationNode is PopupMenuItem)
            {
                if (((PopupMenuItem)configurationNode).IsSystem)
                {
                    return;
                }

                if (propertiesForm.ShowDialog() == DialogResult.OK)
                {
                    // Rebuilds the label as "[Id] view text", cut to 256 characters by
                    // LimitWithElipses. For example, Id "Open" with view text "Open file" gives
                    // "[Open] Open file".
                    treeNode.Text = StringUtils.LimitWithElipses(string.Format("[{0}] {1}", configurationNode.Id,
                        ((PopupMenuItem)configurationNode).View.ToString(ConfigurationDocument.Current.MainDictionaryRU, true)), 256);
                }
            }
            else if (configurationNode is PopupMenu)
            {
                if (propertiesForm.ShowDialog() == DialogResult.OK)
                {
                    // PopupMenu nodes show their Text property instead of the bracketed id form.
                    treeNode.Text = configurationNode.Text;
                }
            }
        }

        /// <summary>
        /// Sets the state of each context menu entry for the selected node type and returns false
        /// to suppress the menu. Handled cases are PopupMenuItem (system or not), Separator, and a
        /// ConfigurationNode at Level 0. Any other selection cancels the menu.
        /// </summary>
        private bool InitContextMenu()
        {
            if (treeViewMenu.SelectedNode == null)
                return false;

            if (treeViewMenu.SelectedNode.Tag is PopupMenuItem)
            {
                if (((PopupMenuItem)treeViewMenu.SelectedNode.Tag).IsSystem)
                {
                    // A system item directly under the root (Level 1) can still get a sibling
                    // after it; deeper system items allow nothing.
                    if (treeViewMenu.SelectedNode.Level == 1)
                        tsmiAddItem.Enabled = true;
                    else
                        tsmiAddItem.Enabled = false;
                    tsmiAddItem.Visible = true;
                    tsmiAddSeparator.Enabled = false;
                    tsmiAddSeparator.Visible = true;
                    tsmiAddSubItem.Enabled = false;
                    tsmiAddSubItem.Visible = true;
                    tsmiDelete.Enabled = false;
                    tsmiDelete.Visible = true;
                    tsmiProperty.Enabled = false;
                    tsmiProperty.Visible = true;
                }
                else
                {
                    tsmiAddItem.Enabled = true;
                    tsmiAddItem.Visible = true;
                    tsmiAddSeparator.Enabled = tsmiAddSeparator.Visible = true;
                    tsmiAddSubItem.Enabled = tsmiAddSubItem.Visible = true;
                    tsmiDelete.Enabled = tsmiDelete.Visible = true;
                    tsmiProperty.Enabled = tsmiProperty.Visible = true;
                }
            }
            else if (treeViewMenu.SelectedNode.Tag is Separator)
            {
                // A separator can get a sibling item or separator and can be deleted, but it has
                // no properties and no children.
                tsmiAddItem.Visible = tsmiAddItem.Enabled = true;
                tsmiAddSeparator.Visible = tsmiAddSeparator.Enabled = true;
                tsmiAddSubItem.Enabled = tsmiAddSubItem.Visible = false;
                tsmiDelete.Visible = tsmiDelete.Enabled = true;
                tsmiProperty.Visible = tsmiProperty.Enabled = false;
            }
            else if (treeViewMenu.SelectedNode.Tag is ConfigurationNode && treeViewMenu.SelectedNode.Level == 0)
            {
                // At the root, only subitems and separators can be added; the root cannot be
                // deleted or edited from this menu.
                tsmiAddItem.Enabled = false;
                tsmiAddItem.Visible = false;
                tsmiAddSeparator.Enabled = tsmiAddSeparator.Visible = true;
                tsmiAddSubItem.Enabled = tsmiAddSubItem.Visible = true;
                tsmiDelete.Enabled = tsmiDelete.Visible = false;
                tsmiProperty.Enabled = tsmiProperty.Visible = false;
            }
            else
            {
                return false;
            }

            // Available reflects the visibility set above even before the menu is shown, unlike
            // Visible. The divider therefore appears only when Delete or Properties will be listed
            // below it.
            if (tsmiDelete.Available || tsmiProperty.Available)
            {
                toolStripSeparator1.Visible = true;
            }
            else
            {
                toolStripSeparator1.Visible = false;
            }

            return true;
        }

        #endregion Other Methods

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Setting DialogResult closes a modally shown form; no extra check of the tree runs here.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Replaces the system cursors with the resource cursors for Move and Copy effects. For
        /// None or other effects the default cursors return. The tree's cursor is reset to the
        /// default in DragDrop and DragLeave.
        /// </summary>
        private void treeViewMenu_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            if (e.Effect == DragDropEffects.Move)
            {
                e.UseDefaultCursors = false;
                treeViewMenu.Cursor = m_MoveCursor;
            }
            else if (e.Effect == DragDropEffects.Copy)
            {
                e.UseDefaultCursors = false;
                treeViewMenu.Cursor = m_CopyCursor;
            }
            else
            {
                e.UseDefaultCursors = true;
            }
        }

        #region DragAndDrop

        /// <summary>
        /// m_DragNode is set in ItemDrag and cleared after every drop. m_TempDropNode remembers the
        /// last node under the pointer, so the position label is moved only when the target
        /// changes.
        /// </summary>
        private TreeNode m_DragNode;
        private TreeNode m_TempDropNode;
        private readonly Timer m_Timer;
        private readonly Label m_LblPos;

        /// <summary>
        /// The node is selected before the type checks, so pressing on the root PopupMenu or a
        /// system item still selects it even though no drag starts.
        /// </summary>
        private void treeViewMenu_ItemDrag(object sender, ItemDragEventArgs e)
        {
            //Set the drag node and select it
            m_DragNode = (TreeNode)e.Item;
            treeViewMenu.SelectedNode = m_DragNode;

            var configurationNode = (ConfigurationNode)m_DragNode.Tag;

            if (configurationNode is PopupMenu)
            {
                return;
            }

            if (configurationNode is PopupMenuItem && ((PopupMenuItem)configurationNode).IsSystem)
            {
                return;
            }

            treeViewMenu.PointToClient(Control.MousePosition);

            // Both Copy and Move are allowed so DragOver can pick either; DoDragDrop does not
            // return until the drag ends.
            treeViewMenu.DoDragDrop(e.Item, DragDropEffects.Copy | DragDropEffects.Move);
        }

        /// <summary>
        /// Completes a drop: the dragged node and its configuration node are detached and
        /// reinserted relative to the node under the pointer. The cleanup afterwards runs whether
        /// or not the drop was accepted.
        /// </summary>
        private void treeViewMenu_DragDrop(object sender, DragEventArgs e)
        {
            //The mouse locations are relative to the screen, so they must be
            //converted to client coordinates.
            Point targetPoint = treeViewMenu.PointToClient(new Point(e.X, e.Y));

            //Select the node at the mouse position.
            TreeNode targetNode = treeViewMenu.GetNodeAt(targetPoint);

            var configurationNode = (ConfigurationNode)m_DragNode.Tag;

            // Dropping onto the node itself or any of its descendants is rejected, since the
            // subtree would otherwise be attached inside itself; GetNodes lists every descendant.
            if (targetNode != null && m_DragNode != targetNode && !GetNodes(m_DragNode).Contains(targetNode))
            {
                // Both nodes are removed first, so targetNode.Index below is read after removal.
                // For example, siblings A(0), B(1), C(2): dragging A onto C removes A, C becomes
                // index 1, and A is inserted at 2, giving B, C, A.
                m_DragNode.Remove();
                configurationNode.Remove();
                // With Ctrl held, the dragged node becomes the first child of the target.
                // Otherwise it follows the target in the target's parent, at the same index in
                // both trees.
                if (KeyState.IsCtrlPressed(e))
                {
                    targetNode.Nodes.Insert(0, m_DragNode);
                    ((ConfigurationNode)targetNode.Tag).Nodes.Insert(0, configurationNode);
                }
                else
                {
                    targetNode.Parent.Nodes.Insert(targetNode.Index + 1, m_DragNode);
                    ((ConfigurationNode)targetNode.Parent.Tag).Nodes.Insert(targetNode.Index + 1, configurationNode);
                }
                targetNode.Expand();
                treeViewMenu.SelectedNode = m_DragNode;
            }

            // Resets all drag state: no drag node, timer stopped, default cursor, marker hidden.
            // The toolbar is then refreshed because the selection's position may have changed.
            m_DragNode = null;
            m_Timer.Enabled = false;
            treeViewMenu.Cursor = Cursors.Default;
            m_LblPos.Visible = false;

            treeViewMenu.Invalidate();
            UpdateToolbarButtons();
        }

        /// <summary>
        /// Shows the marker and starts edge scrolling; DragOver hides the marker again over targets
        /// that cannot be used.
        /// </summary>
        private void treeViewMenu_DragEnter(object sender, DragEventArgs e)
        {
            m_LblPos.Visible = true;
            m_Timer.Enabled = true;
        }

        /// <summary>
        /// Leaving the tree stops scrolling and clears the custom cursor and marker; m_DragNode
        /// stays set until a drop.
        /// </summary>
        private void treeViewMenu_DragLeave(object sender, EventArgs e)
        {
            m_Timer.Enabled = false;
            treeViewMenu.Cursor = Cursors.Default;
            m_LblPos.Visible = false;
            treeViewMenu.Invalidate();
        }

        /// <summary>
        /// Chooses the drag effect for the node under the pointer. It is None over empty space,
        /// system items, PopupMenu nodes, and the dragged node or its descendants. Otherwise it is
        /// Copy with Ctrl and Move without. The effect decides the cursor in GiveFeedback.
        /// </summary>
        private void treeViewMenu_DragOver(object sender, DragEventArgs e)
        {
            //A tree does not automatically scroll when the
            //mouse reaches the top/bottom of the treeview.
            //So we need to set a timer.
            Point targetPoint = PointToClient(new Point(e.X, e.Y));

            //Select the node at the mouse position.
            TreeNode targetNode = treeViewMenu.GetNodeAt(treeViewMenu.PointToClient(new Point(e.X, e.Y)));

            if (targetNode == null)
            {
                m_LblPos.Visible = false;
                e.Effect = DragDropEffects.None;
                treeViewMenu.Invalidate();
                return;
            }

            if (targetNode.Tag is PopupMenuItem && ((PopupMenuItem)targetNode.Tag).IsSystem)
            {
                m_LblPos.Visible = false;
                e.Effect = DragDropEffects.None;
            }
            else if (targetNode.Tag is PopupMenu)
            {
                m_LblPos.Visible = false;
                e.Effect = DragDropEffects.None;
            }
            else if (m_DragNode == targetNode || GetNodes(m_DragNode).Contains(targetNode))
            {
                m_LblPos.Visible = false;
                e.Effect = DragDropEffects.None;
            }
            else
            {
                m_LblPos.Visible = true;
                if (KeyState.IsCtrlPressed(e))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.Move;
                }
            }

            // The marker is moved only when the target node changes. It starts 20 pixels left of
            // the node's bounds and sits on its bottom edge; for example, Bounds.Left 40 and
            // Bounds.Bottom 36 put it at (20, 35).
            if (m_TempDropNode != targetNode)
            {
                m_LblPos.Left = targetNode.Bounds.Left - 20;
                m_LblPos.Top = targetNode.Bounds.Bottom - 1;
                m_TempDropNode = targetNode;
                treeViewMenu.Invalidate();
            }
        }

        /// <summary>
        /// Edge scrolling during a drag. When the point is above 30 pixels, the previous visible
        /// node is brought into view; when it is within 30 pixels of the bottom, the next one is.
        /// For example, with a tree 279 pixels high the bottom zone is Y &gt; 249. At most one node
        /// scrolls per tick.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            Point p = PointToClient(Control.MousePosition);
            TreeNode node = treeViewMenu.GetNodeAt(p);
            if (node == null)
                return;

            if (p.Y < 30)
            {
                if (node.PrevVisibleNode != null)
                {
                    node = node.PrevVisibleNode;
                    node.EnsureVisible();
                    treeViewMenu.Invalidate();
                }
            }
            else if (p.Y > treeViewMenu.Size.Height - 30)
            {
                if (node.NextVisibleNode != null)
                {
                    node = node.NextVisibleNode;
                    node.EnsureVisible();
                    treeViewMenu.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets the all subnodes of node
        /// </summary>
        /// <param name="Node">The node.</param>
        /// <returns>List<TreeNode> - list of subnodes</returns>
        private static List<TreeNode> GetNodes(TreeNode Node)
        {
            // Depth-first, pre-order: each child is listed before its own descendants. For
            // example, children A (with child A1) and B give [A, A1, B]. The recursion depth
            // equals the subtree depth.
            List<TreeNode> Nodes = new List<TreeNode>();
            foreach (TreeNode child in Node.Nodes)
            {
                Nodes.Add(child);
                Nodes.AddRange(GetNodes(child));
            }

            return Nodes;
        }

        #endregion DragAndDrop

        private void btnLeft_Click(object sender, EventArgs e)
        {
            MoveNodeToUpperLevel();
        }

        private void btnRight_Click(object sender, EventArgs e)
        {
            MoveNodeToLowerLevel();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveNodeUp();
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveNodeDown();
        }

        /// <summary>
        /// Swaps the selection with its next sibling.
        /// </summary>
        private void MoveNodeDown()
        {
            TreeNode selectedNode = treeViewMenu.SelectedNode;
            ConfigurationNode selectedConfigurationNode = (ConfigurationNode)selectedNode.Tag;

            if (selectedNode == null)
            {
                return;
            }

            if (treeViewMenu.SelectedNode.NextNode == null)
            {
                return;
            }

            treeViewMenu.BeginUpdate();
            TreeNode parentOld = treeViewMenu.SelectedNode.Parent;
            // indexNew is read before removal; once the node is removed, that sibling shifts down
            // by one, so inserting at indexNew lands right after it. For example, A(0), B(1),
            // C(2): moving A uses indexNew 1, removal leaves B at 0, and the result is B, A, C.
            int indexNew = treeViewMenu.SelectedNode.NextNode.Index;
            selectedNode.Remove();
            selectedConfigurationNode.Remove();
            parentOld.Nodes.Insert(indexNew, selectedNode);
            ((ConfigurationNode)parentOld.Tag).Nodes.Insert(indexNew, selectedConfigurationNode);
            treeViewMenu.SelectedNode = selectedNode;
            treeViewMenu.EndUpdate();

            UpdateToolbarButtons();
        }

        /// <summary>
        /// Moves the selection out of its parent to directly after that parent. Level 0 and Level 1
        /// nodes are left alone, so direct children of the root stay in the root.
        /// </summary>
        private void MoveNodeToUpperLevel()
        {
            TreeNode selectedNode = treeViewMenu.SelectedNode;
            ConfigurationNode selectedConfigurationNode = (ConfigurationNode)selectedNode.Tag;

            if (selectedNode == null)
            {
                return;
            }

            if (selectedNode.Level <= 1)
            {
                return;
            }

            treeViewMenu.BeginUpdate();
            // Computed before removal: removing a child does not change the parent's own index.
            // For example, submenu S at index 2 of the root, with child X: X is inserted at index
            // 3 of the root.
            int indexNew = selectedNode.Parent.Index + 1;
            TreeNode parentNew = selectedNode.Parent.Parent;
            selectedNode.Remove();
            selectedConfigurationNode.Remove();
            parentNew.Nodes.Insert(indexNew, selectedNode);
            ((ConfigurationNode)parentNew.Tag).Nodes.Insert(indexNew, selectedConfigurationNode);
            treeViewMenu.SelectedNode = selectedNode;
            treeViewMenu.EndUpdate();

            UpdateToolbarButtons();
        }

        /// <summary>
        /// Makes the selection the last child of its previous sibling, which is then expanded.
        /// There must be a previous sibling, and it must not be a system item.
        /// </summary>
        private void MoveNodeToLowerLevel()
        {
            TreeNode selectedNode = treeViewMenu.SelectedNode;
            ConfigurationNode selectedConfigurationNode = (ConfigurationNode)selectedNode.Tag;

            if (selectedNode == null)
            {
                return;
            }

            if (treeViewMenu.SelectedNode.PrevNode == null)
            {
                return;
            }

            TreeNode parentNew = treeViewMenu.SelectedNode.PrevNode;
            if (parentNew.Tag is PopupMenuItem && ((PopupMenuItem)parentNew.Tag).IsSystem)
            {
                return;
            }

            treeViewMenu.BeginUpdate();
            selectedNode.Remove();
            selectedConfigurationNode.Remove();
            parentNew.Nodes.Add(selectedNode);
            ((ConfigurationNode)parentNew.Tag).Nodes.Add(selectedConfigurationNode);
            parentNew.Expand();
            treeViewMenu.SelectedNode = selectedNode;
            treeViewMenu.EndUpdate();

            UpdateToolbarButtons();
        }

        /// <summary>
        /// Swaps the selection with its previous sibling, but refuses when that sibling is a system
        /// item.
        /// </summary>
        private void MoveNodeUp()
        {
            TreeNode selectedNode = treeViewMenu.SelectedNode;
            ConfigurationNode selectedConfigurationNode = (ConfigurationNode)selectedNode.Tag;

            if (selectedNode == null)
            {
                return;
            }

            if (treeViewMenu.SelectedNode.PrevNode == null)
            {
                return;
            }

            if (selectedNode.PrevNode.Tag is PopupMenuItem && ((PopupMenuItem)selectedNode.PrevNode.Tag).IsSystem)
            {
                return;
            }

            treeViewMenu.BeginUpdate();
            TreeNode parentOld = treeViewMenu.SelectedNode.Parent;
            // Inserting at the previous sibling's index puts the node before it. For example,
            // A(0), B(1), C(2): moving C uses indexNew 1, and the result is A, C, B.
            int indexNew = treeViewMenu.SelectedNode.PrevNode.Index;
            selectedNode.Remove();
            selectedConfigurationNode.Remove();
            parentOld.Nodes.Insert(indexNew, selectedNode);
            ((ConfigurationNode)parentOld.Tag).Nodes.Insert(indexNew, selectedConfigurationNode);
            treeViewMenu.SelectedNode = selectedNode;
            treeViewMenu.EndUpdate();

            UpdateToolbarButtons();
        }

        #region Overrides of Form

        /// <summary>
        /// Processes a dialog box key.
        /// </summary>
        /// <returns>
        /// true if the key was processed by the control; otherwise, false.
        /// </returns>
        /// <param name="msg">[in,out] A <see cref="T:System.Windows.Forms.Message"/>, passed by reference, that represents the Win32 message to process.</param><param name="keyData">One of the <see cref="T:System.Windows.Forms.Keys"/> values that represents the key to process.</param>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // With nothing selected, node is null and the move keys do nothing.
            var node = treeViewMenu.SelectedNode != null ? treeViewMenu.SelectedNode.Tag as INode : null;

            // Runs before the tree view gets the key, so Ctrl+arrow combinations never reach the
            // tree's own navigation. They return true even when the move is refused, which
            // swallows the key.
            switch (keyData)
            {
                // MenuOperationsHelper decides whether the move is allowed; the Move methods then
                // apply their own tree-level checks as well.
                case Keys.Left | Keys.Control:
                    if (node != null && MenuOperationsHelper.CanMoveToUpperLevel(node))
                    {
                        MoveNodeToUpperLevel();
                    }
                    return true;
                case Keys.Right | Keys.Control:
                    if (node != null && MenuOperationsHelper.CanMoveToLowerLevel(node))
                    {
                        MoveNodeToLowerLevel();
                    }
                    return true;
                case Keys.Up | Keys.Control:
                    if (node != null && MenuOperationsHelper.CanMoveUp(node))
                    {
                        MoveNodeUp();
                    }
                    return true;
                case Keys.Down | Keys.Control:
                    if (node != null && MenuOperationsHelper.CanMoveDown(node))
                    {
                        MoveNodeDown();
                    }
                    return true;
                // F1 opens context help for this form; GetCommand supplies the topic.
                case Keys.F1:
                    MainForm.ShowHelp(this, this);
                    return true;
                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        #endregion Overrides of Form

        /// <summary>
        /// Every selection change refreshes the toolbar. The move and drop methods also call
        /// UpdateToolbarButtons directly, because a move can change the allowed actions while the
        /// same node stays selected.
        /// </summary>
        private void treeViewMenu_AfterSelect(object sender, TreeViewEventArgs e)
        {
            UpdateToolbarButtons();
        }

        /// <summary>
        /// Enables the toolbar from MenuOperationsHelper's rules for the selected node. With no
        /// selection, every button is disabled.
        /// </summary>
        private void UpdateToolbarButtons()
        {
            if (treeViewMenu.SelectedNode != null)
            {
                // Direct cast: each selected node's Tag is expected to implement INode.
                var node = (INode)treeViewMenu.SelectedNode.Tag;

                // Update buttons for moving nodes
                btnLeft.Enabled = MenuOperationsHelper.CanMoveToUpperLevel(node);
                btnRight.Enabled = MenuOperationsHelper.CanMoveToLowerLevel(node);
                btnUp.Enabled = MenuOperationsHelper.CanMoveUp(node);
                btnDown.Enabled = MenuOperationsHelper.CanMoveDown(node);

                // Update buttons for modifying
                tsbtnAddItem.Enabled = MenuOperationsHelper.CanAddSiblingItem(node);
                tsbtnAddSeparator.Enabled = MenuOperationsHelper.CanAddSiblingSeparator(node);
                tsbtnAddSubitem.Enabled = MenuOperationsHelper.CanAddSubItem(node);
                tsbtnDelete.Enabled = MenuOperationsHelper.CanRemove(node);
                // Properties is enabled for everything except PopupMenu nodes, system items and
                // separators.
                tsbtnProperties.Enabled = !(node is PopupMenu)
                                        && !(node is PopupMenuItem && ((PopupMenuItem)node).IsSystem)
                                        && !(node is Separator);
            }
            else
            {
                tsbtnAddItem.Enabled = false;
                tsbtnAddSeparator.Enabled = false;
                tsbtnAddSubitem.Enabled = false;
                tsbtnDelete.Enabled = false;
                tsbtnProperties.Enabled = false;
                
                btnLeft.Enabled = false;
                btnRight.Enabled = false;
                btnUp.Enabled = false;
                btnDown.Enabled = false;
            }
        }

        #region Implementation of ISupportsContextHelp

        /// <summary>
        /// Topic key used by the context help system; F1 in ProcessCmdKey passes this form to
        /// MainForm.ShowHelp.
        /// </summary>
        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand("MenuEditor");
        }

        #endregion Implementation of ISupportsContextHelp

        private void tsbtnAddItem_Click(object sender, EventArgs e)
        {
            AddItem();
        }

        private void tsbtnAddSubitem_Click(object sender, EventArgs e)
        {
            AddSubitem();
        }

        private void tsbtnAddSeparator_Click(object sender, EventArgs e)
        {
            AddSeparator();
        }

        private void tsbtnProperties_Click(object sender, EventArgs e)
        {
            Edit();
        }

        private void tsbtnDelete_Click(object sender, EventArgs e)
        {
            DeleteMenuItem();
        }

        /// <summary>
        /// Delete removes the selection when MenuOperationsHelper allows it. F2 starts an inline
        /// rename of the node's Id.
        /// </summary>
        private void treeViewMenu_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (MenuOperationsHelper.CanRemove(treeViewMenu.SelectedNode.Tag as INode))
                {
                    DeleteMenuItem();
                }
            }
            else if (e.KeyCode == Keys.F2)
            {
                TreeNode treeNode = treeViewMenu.SelectedNode;
                var configurationNode = (ConfigurationNode)treeNode.Tag;
                if (configurationNode == null)
                {
                    return;
                }

                // Same gate as Edit: only a PopupMenuItem, or a node at Level 0, passes.
                if (!(configurationNode is PopupMenuItem) && treeNode.Level != 0)
                {
                    return;
                }

                if (configurationNode is PopupMenuItem && ((PopupMenuItem)configurationNode).IsSystem)
                {
                    return;
                }

                // Level 0 nodes are then excluded too, so in effect only non-system PopupMenuItems
                // below the root can be renamed inline.
                if (treeViewMenu.SelectedNode.Tag is ConfigurationNode && treeViewMenu.SelectedNode.Level == 0)
                {
                    return;
                }

                // The label is reduced to the bare Id so the user edits the Id rather than the
                // "[Id] text" display. LabelEdit is enabled only for this edit and is switched off
                // again in AfterLabelEdit.
                treeNode.Text = configurationNode.Id;
                treeViewMenu.LabelEdit = true;
                treeViewMenu.SelectedNode.BeginEdit();
            }
        }

        /// <summary>
        /// Applies an inline rename to the configuration node's Id, then validates it. The tree's
        /// own label change is always cancelled and the label is rebuilt from the node instead.
        /// </summary>
        private void treeViewMenu_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            ConfigurationNode configurationNode = (ConfigurationNode)e.Node.Tag;
            string oldName = configurationNode.Id;
            string newName = e.Label;
            treeViewMenu.LabelEdit = false;
            // Cancelling stops the tree from keeping the typed text; the code below sets
            // e.Node.Text itself.
            e.CancelEdit = true;

            // e.Label is null when the edit was cancelled or unchanged; an unchanged or null name
            // skips validation but still restores the display text.
            if (newName != null && oldName != newName)
            {
                configurationNode.Id = newName;

                // Reads the PropertyAttribute declared on the node type's Id property through
                // reflection. Without one, only the uniqueness check runs.
                PropertyAttribute propertyAttribute = Attribute.GetCustomAttributes(configurationNode.GetType().GetProperty("Id")).OfType<PropertyAttribute>().FirstOrDefault();
                // The regex is case-insensitive and single-line. IsMatch succeeds on a match
                // anywhere in the label unless the pattern is anchored. A failing name reverts the
                // Id and shows the attribute's message by language key.
                if (propertyAttribute != null && !Regex.IsMatch(e.Label, propertyAttribute.InputFilter,
                    RegexOptions.IgnoreCase | RegexOptions.Singleline))
                {
                    configurationNode.Id = oldName;
                    WindowManager.ShowErrorMessage(Program.Language[propertyAttribute.InputFilterMessage]);
                }
                else if (configurationNode is PopupMenuItem && !((PopupMenuItem)configurationNode).IsUnique())
                {
                    configurationNode.Id = oldName;
                    WindowManager.ShowInformationMessage(Program.Language["MEF_DuplicateMenuItemId"]);
                }
            }

            // The display text is always rebuilt, even when the rename was skipped or reverted,
            // because F2 replaced it with the bare Id.
            if (configurationNode is PopupMenuItem)
            {
                e.Node.Text = StringUtils.LimitWithElipses(string.Format("[{0}] {1}", configurationNode.Id,
                    ((PopupMenuItem)configurationNode).View.ToString(ConfigurationDocument.Current.MainDictionaryRU, true)), 256);
            }
            else if (configurationNode is PopupMenu)
            {
                e.Node.Text = configurationNode.Text;
            }
        }
    }
}
