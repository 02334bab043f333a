// Replaces the program's own HyrelPrinterControls.MultiSelectTreeview, which no file held: a tree
// view in which several nodes can be selected at once.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace HyrelPrinterControls
{
    /// <summary>
    /// SelectedNodes holds every selected node; SelectedNode is the one the tree itself shows as
    /// selected, the last one clicked. A click selects one node, a Ctrl+click adds or removes a
    /// node, a Shift+click selects the run of siblings from the last clicked node to this one. A
    /// right click on a selected node keeps the selection, so a context menu acts on all of it.
    /// </summary>
    public class MultiSelectTreeview : TreeView
    {
        private List<TreeNode> selectedNodes = new List<TreeNode>();
        private TreeNode anchorNode;
        private TreeNode unselectedByClick;
        private bool rearranging;

        public List<TreeNode> SelectedNodes
        {
            get { return selectedNodes; }
            set
            {
                selectedNodes = value ?? new List<TreeNode>();
                Invalidate();
            }
        }

        /// <summary>
        /// Setting it selects that node alone; null clears the selection.
        /// </summary>
        public new TreeNode SelectedNode
        {
            get { return base.SelectedNode; }
            set { SetSelectNode(value); }
        }

        /// <summary>
        /// Makes the node the only selected node, or clears the selection for null.
        /// </summary>
        public void SetSelectNode(TreeNode node)
        {
            unselectedByClick = null;
            selectedNodes.Clear();
            if (node != null) selectedNodes.Add(node);
            anchorNode = node;
            base.SelectedNode = node;
            Invalidate();
        }

        /// <summary>
        /// Puts the selected nodes, in tree order, into a new node at the place of the first of
        /// them, and selects that node. A selected node inside another selected node moves with
        /// it. The new node is of the same class as the first selected node (it needs a
        /// constructor without arguments) and is named "Group". Returns it, or null when nothing
        /// is selected.
        /// </summary>
        public TreeNode groupNodes()
        {
            List<TreeNode> nodes = TopSelectedNodes();
            if (nodes.Count == 0) return null;

            TreeNode first = nodes[0];
            TreeNodeCollection owner = Owner(first);
            int index = first.Index;
            TreeNode group = (TreeNode)Activator.CreateInstance(first.GetType());
            group.Text = "Group";

            Rearrange(() =>
            {
                foreach (TreeNode node in nodes)
                {
                    node.Remove();
                    group.Nodes.Add(node);
                }
                owner.Insert(Math.Min(index, owner.Count), group);
                group.Expand();
            });
            SetSelectNode(group);
            return group;
        }

        /// <summary>
        /// Takes the children out of every selected node that has a parent: they go, in order,
        /// to that node's place in its parent, and the emptied node is removed. The children
        /// become the selection. Top-level nodes (the project) are never ungrouped.
        /// </summary>
        public void unGroupNodes()
        {
            List<TreeNode> released = new List<TreeNode>();
            Rearrange(() =>
            {
                foreach (TreeNode group in TopSelectedNodes().Where(n => n.Parent != null && n.Nodes.Count > 0))
                {
                    TreeNodeCollection owner = group.Parent.Nodes;
                    int index = group.Index;
                    List<TreeNode> children = group.Nodes.Cast<TreeNode>().ToList();
                    group.Remove();
                    foreach (TreeNode child in children)
                    {
                        child.Remove();
                        owner.Insert(index++, child);
                        released.Add(child);
                    }
                }
            });
            if (released.Count == 0) return;
            SetSelectNode(released[0]);
            selectedNodes.AddRange(released.Skip(1));
        }

        /// <summary>
        /// Moves the node one place up among its siblings; the first one stays.
        /// </summary>
        public void upmoveNode(TreeNode node)
        {
            if (node == null || node.PrevNode == null) return;
            swapNodes(node.PrevNode, node);
        }

        /// <summary>
        /// Moves the node one place down among its siblings; the last one stays.
        /// </summary>
        public void downmoveNode(TreeNode node)
        {
            if (node == null || node.NextNode == null) return;
            swapNodes(node, node.NextNode);
        }

        /// <summary>
        /// Each node takes the other's place, with its children; the selection stays as it was.
        /// </summary>
        public void swapNodes(TreeNode node1, TreeNode node2)
        {
            if (node1 == null || node2 == null || node1 == node2) return;
            if (node1.Parent == node2.Parent && node1.Index > node2.Index)
            {
                TreeNode t = node1; node1 = node2; node2 = t;
            }
            TreeNodeCollection owner1 = Owner(node1), owner2 = Owner(node2);
            int index1 = node1.Index, index2 = node2.Index;
            TreeNode primary = base.SelectedNode;

            Rearrange(() =>
            {
                node2.Remove();
                node1.Remove();
                owner1.Insert(index1, node2);
                owner2.Insert(index2, node1);
                if (primary != null) base.SelectedNode = primary;
            });
        }

        /// <summary>
        /// The selection changes before the base class selects the node and raises AfterSelect,
        /// so AfterSelect handlers see the new SelectedNodes.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            TreeViewHitTestInfo hit = HitTest(e.Location);
            if (hit.Node != null && hit.Location != TreeViewHitTestLocations.PlusMinus)
            {
                ClickNode(hit.Node, ModifierKeys, e.Button);
                // The tree would go on showing the node just taken out of the selection.
                if (unselectedByClick != null && base.SelectedNode == unselectedByClick)
                    base.SelectedNode = selectedNodes.LastOrDefault();
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// The tree may select the clicked node only when the button goes up, so the node a
        /// Ctrl+click took out of the selection is kept from being selected until then.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            unselectedByClick = null;
        }

        /// <summary>
        /// The node a Ctrl+click took out of the selection does not become the tree's node.
        /// </summary>
        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            if (e.Node != null && e.Node == unselectedByClick)
                e.Cancel = true;
            base.OnBeforeSelect(e);
        }

        /// <summary>
        /// A node selected another way than by the mouse (the keyboard, or the tree itself)
        /// becomes the only selected node unless it is selected already.
        /// </summary>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            if (!rearranging && e.Action != TreeViewAction.ByMouse && e.Node != null && !selectedNodes.Contains(e.Node))
            {
                selectedNodes.Clear();
                selectedNodes.Add(e.Node);
                anchorNode = e.Node;
                Invalidate();
            }
            base.OnAfterSelect(e);
        }

        /// <summary>
        /// With DrawMode OwnerDrawText, as the composer sets it, every node in SelectedNodes is
        /// drawn highlighted, not only the tree's own SelectedNode.
        /// </summary>
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            bool selected = selectedNodes.Contains(e.Node);
            Color back = selected ? SystemColors.Highlight : (e.Node.BackColor.IsEmpty ? BackColor : e.Node.BackColor);
            Color fore = selected ? SystemColors.HighlightText : (e.Node.ForeColor.IsEmpty ? ForeColor : e.Node.ForeColor);
            using (SolidBrush brush = new SolidBrush(back))
                e.Graphics.FillRectangle(brush, e.Bounds);
            TextRenderer.DrawText(e.Graphics, e.Node.Text, e.Node.NodeFont ?? Font, e.Bounds, fore,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix);
            base.OnDrawNode(e);
        }

        private void ClickNode(TreeNode node, Keys modifiers, MouseButtons button)
        {
            unselectedByClick = null;
            if ((modifiers & Keys.Control) == Keys.Control)
            {
                if (selectedNodes.Remove(node))
                    unselectedByClick = node;
                else
                    selectedNodes.Add(node);
                anchorNode = node;
            }
            else if ((modifiers & Keys.Shift) == Keys.Shift && anchorNode != null && anchorNode.Parent == node.Parent && anchorNode.TreeView == this)
            {
                TreeNodeCollection owner = Owner(node);
                int from = Math.Min(anchorNode.Index, node.Index), to = Math.Max(anchorNode.Index, node.Index);
                selectedNodes.Clear();
                for (int i = from; i <= to; i++)
                    selectedNodes.Add(owner[i]);
            }
            else if (button != MouseButtons.Right || !selectedNodes.Contains(node))
            {
                selectedNodes.Clear();
                selectedNodes.Add(node);
                anchorNode = node;
            }
            Invalidate();
        }

        /// <summary>
        /// Moves nodes without the tree's own selection changes, made while nodes are taken out,
        /// resetting SelectedNodes.
        /// </summary>
        private void Rearrange(Action move)
        {
            rearranging = true;
            BeginUpdate();
            try
            {
                move();
            }
            finally
            {
                EndUpdate();
                rearranging = false;
            }
            Invalidate();
        }

        /// <summary>
        /// The selected nodes in tree order, leaving out those inside another selected node.
        /// </summary>
        private List<TreeNode> TopSelectedNodes()
        {
            List<TreeNode> result = new List<TreeNode>();
            Collect(Nodes, result);
            return result;
        }

        private void Collect(TreeNodeCollection nodes, List<TreeNode> result)
        {
            foreach (TreeNode node in nodes)
            {
                if (selectedNodes.Contains(node))
                    result.Add(node);
                else
                    Collect(node.Nodes, result);
            }
        }

        private TreeNodeCollection Owner(TreeNode node)
        {
            return node.Parent == null ? Nodes : node.Parent.Nodes;
        }
    }
}
