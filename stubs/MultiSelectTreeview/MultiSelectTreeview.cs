// Stand-in for the MultiSelectTreeview library: a TreeView that keeps several selected nodes, written
// from the project's callers. A plain click selects one node, Ctrl+click adds or removes a node,
// Shift+click selects the visible nodes from the last clicked one. Selected nodes are painted with the
// highlight colour (the text keeps its colour, which Mono also uses for an unfocused SelectedNode); a
// node gets its own colour back when it leaves the selection. The TreeView's own
// SelectedNode is the node clicked last.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MultiSelectTreeview
{
    public class MultiSelectTreeview : TreeView
    {
        List<TreeNode> mSelectedNodes = new List<TreeNode>();
        // The painted nodes with their own BackColor.
        Dictionary<TreeNode, Color[]> mOwnColors = new Dictionary<TreeNode, Color[]>();
        // Where a Shift+click range starts.
        TreeNode mAnchor;
        // Set while this class moves the TreeView's own selection: no click logic, no AfterSelect.
        bool mQuiet;

        // Raised before a selection of one node or of many is cleared or replaced; SelectedNodes
        // still holds it.
        public event EventHandler BeforeClearSelectedNodes;

        // The selected nodes in the order they were selected.
        public List<TreeNode> SelectedNodes
        {
            get
            {
                // Nodes taken out of the tree leave the selection.
                mSelectedNodes.RemoveAll(n => n.TreeView != this);
                paint();
                return mSelectedNodes;
            }
            set
            {
                clearing();
                mSelectedNodes = value == null ? new List<TreeNode>() : value.Where(n => n.TreeView == this).ToList();
                paint();
                mAnchor = mSelectedNodes.LastOrDefault();
                moveBase(mAnchor);
            }
        }

        // Setting a node makes it the only selected one; null clears the selection.
        public new TreeNode SelectedNode
        {
            get { return base.SelectedNode; }
            set
            {
                if (value == null || value == base.SelectedNode)
                {
                    single(value);
                }
                base.SelectedNode = value;
            }
        }

        void moveBase(TreeNode node)
        {
            mQuiet = true;
            base.SelectedNode = node;
            mQuiet = false;
        }

        void paint()
        {
            foreach (TreeNode n in mOwnColors.Keys.ToList())
            {
                if (!mSelectedNodes.Contains(n))
                {
                    // A colour set by someone else while the node was selected stays.
                    if (n.BackColor == SystemColors.Highlight)
                    {
                        n.BackColor = mOwnColors[n][0];
                    }
                    mOwnColors.Remove(n);
                }
            }
            foreach (TreeNode n in mSelectedNodes)
            {
                // A colour someone set on a selected node becomes its own colour.
                Color[] own;
                if (!mOwnColors.TryGetValue(n, out own))
                {
                    own = mOwnColors[n] = new Color[] { n.BackColor };
                }
                if (n.BackColor != SystemColors.Highlight)
                {
                    own[0] = n.BackColor;
                    n.BackColor = SystemColors.Highlight;
                }
            }
        }

        void clearing()
        {
            if (mSelectedNodes.Count > 0 && BeforeClearSelectedNodes != null)
            {
                BeforeClearSelectedNodes(this, EventArgs.Empty);
            }
        }

        void single(TreeNode node)
        {
            clearing();
            mSelectedNodes.Clear();
            if (node != null)
            {
                mSelectedNodes.Add(node);
            }
            mAnchor = node;
            paint();
        }

        void addVisible(TreeNodeCollection nodes, List<TreeNode> list)
        {
            foreach (TreeNode n in nodes)
            {
                list.Add(n);
                if (n.IsExpanded)
                {
                    addVisible(n.Nodes, list);
                }
            }
        }

        // Works out the selection after node is chosen; false when Ctrl+click took node out of it.
        bool choose(TreeNode node, TreeViewAction action)
        {
            Keys keys = action == TreeViewAction.ByMouse || action == TreeViewAction.ByKeyboard ? ModifierKeys : Keys.None;
            if ((keys & Keys.Control) != 0 && action == TreeViewAction.ByMouse)
            {
                mAnchor = node;
                bool add = !mSelectedNodes.Remove(node);
                if (add)
                {
                    mSelectedNodes.Add(node);
                }
                paint();
                return add;
            }
            List<TreeNode> visible = new List<TreeNode>();
            addVisible(Nodes, visible);
            int from = visible.IndexOf(mAnchor), to = visible.IndexOf(node);
            if ((keys & Keys.Shift) != 0 && from >= 0 && to >= 0)
            {
                List<TreeNode> range = visible.GetRange(Math.Min(from, to), Math.Abs(from - to) + 1);
                if (from > to)
                {
                    range.Reverse();
                }
                clearing();
                mSelectedNodes = range;
                paint();
                return true;
            }
            single(node);
            return true;
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);
            if (mQuiet || e.Cancel)
            {
                return;
            }
            if (!choose(e.Node, e.Action))
            {
                // Ctrl+click took the node out: the TreeView keeps a node that is still selected.
                e.Cancel = true;
                if (!mSelectedNodes.Contains(base.SelectedNode))
                {
                    moveBase(mSelectedNodes.LastOrDefault());
                }
                if (base.SelectedNode != null)
                {
                    OnAfterSelect(new TreeViewEventArgs(base.SelectedNode, e.Action));
                }
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            if (!mQuiet)
            {
                base.OnAfterSelect(e);
                paint();
            }
        }

        // A click on the TreeView's own selected node raises no BeforeSelect, so it is handled here.
        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            if (e.Button != MouseButtons.Left || e.Node != base.SelectedNode)
            {
                return;
            }
            List<TreeNode> old = mSelectedNodes.ToList();
            if (!choose(e.Node, TreeViewAction.ByMouse))
            {
                moveBase(mSelectedNodes.LastOrDefault());
            }
            if (base.SelectedNode != null && !old.SequenceEqual(mSelectedNodes))
            {
                OnAfterSelect(new TreeViewEventArgs(base.SelectedNode, TreeViewAction.ByMouse));
            }
        }
    }
}
