/*
 * Shows a set of materials as a one-level tree under a 'Root' node and edits the selected one in a
 * property grid. setMaterials stores the dictionary and rebuilds the tree, and selecting a node
 * puts its ModelMaterial into the grid and hands the grid to the animation editor. With several
 * nodes selected, a grid edit is replayed by reflection onto each selected material. Closing hands
 * the grid back, clears MaterialCore data and notifies MaterialUI.
 */
using Editor.Plugins.NodeEditor;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Editor.Plugins.MaterialEditor
{
    public partial class MaterialDialog : Form
    {
        public MaterialDialog()
        {
            InitializeComponent();
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            MaterialCore.Singleton.saveMaterials();
            Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The tree is rebuilt at once, so mMaterials must be set here before updateMaterialTree
        /// runs, since that method reads its Count directly.
        /// </summary>
        public void setMaterials(Dictionary<String, Object> materials)
        {
            mMaterials = materials;
            updateMaterialTree();
        }

        public void updateMaterialTree()
        {
            // Clearing first keeps a rebuild from duplicating nodes; an empty dictionary leaves
            // the tree with no nodes at all, not even Root.
            MaterialTree.Nodes.Clear();

            if (mMaterials.Count <= 0)
                return;

            // Root's null Tag gives an empty grid when selected, and the multi-select handler
            // skips it.
            TreeNode root = new TreeNode("Root");
            root.Tag = null;
            MaterialTree.Nodes.Add(root);

            foreach (KeyValuePair<String, Object> pair in mMaterials)
            {
                String path = pair.Key;
                // Keys split on '#' with empty pieces dropped, and the second piece labels the
                // node: 'a##b' gives ['a','b'] and the label 'b', so each key needs at least two
                // non-empty pieces.
                String[] pathNames = path.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);

                TreeNode node = new TreeNode(pathNames[1]);
                // The value is cast to dynamic, so the ModelMaterial constructor overload is
                // picked at run time from the value's actual type.
                node.Tag = new ModelMaterial((dynamic)pair.Value);

                root.Nodes.Add(node);
            }

            MaterialTree.ExpandAll();
        }

        private void MaterialTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ModelMaterial material = e.Node.Tag as ModelMaterial;
            MaterialPropertyGrid.SelectedObject = material;
            EditorUI.Singleton.animationEditor.setPropertyGrid(MaterialPropertyGrid, true);
        }

        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MaterialCore.Singleton.saveMaterials();
        }

        private void MaterialDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The grid is handed back before MaterialCore data is cleared, and MaterialUI is told
            // last.
            EditorUI.Singleton.animationEditor.setPropertyGrid(null, false);
            MaterialCore.Singleton.clearData();

            MaterialUI.Singleton.notifyDialogClosed();
        }

        private void MaterialDialog_Load(object sender, EventArgs e)
        {
            MaterialPropertyGrid.PropertyValueChanged += MaterialPropertyGrid_PropertyValueChanged;
        }

        private void MaterialPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // 只处理多选的无效果
            List<TreeNode> nodes = MaterialTree.SelectedNodes;
            if (nodes.Count <= 1)
                return;

            // 获取PropertyPath
            List<String> propertyPath = new List<String>();
            // Collects labels from the changed row up to, but not including, the grid's top item.
            // Labels are used as property names, so each must match the real property name.
            for (GridItem item = e.ChangedItem; item.Parent != null; item = item.Parent)
            {
                propertyPath.Add(item.Label);
            }

            // 反转数组
            propertyPath.Reverse();

            // Tag(Root)Label(MaterialName)不进入设置
            // That top label is the category row, which the grid shows only when sorted by category.
            if ((MaterialPropertyGrid.PropertySort & PropertySort.Categorized) != 0)
                propertyPath.RemoveAt(0);

            foreach (TreeNode node in nodes)
            {
                Object root = node.Tag;
                // The 'Root' tree node has no material (its Tag is null); nothing is set on it.
                if (root == null)
                    continue;
                // Despite the names, parent holds the current value and root its owner; parents[i]
                // ends up as the object owning props[i]. For the path ['Diffuse','X'], parents
                // becomes [material, Diffuse value] and props becomes [Diffuse, X].
                Object parent = root;
                System.Reflection.PropertyInfo prop = null;
                List<Object> parents = new List<Object>();
                List<System.Reflection.PropertyInfo> props = new List<System.Reflection.PropertyInfo>();
                // Walks the same property path on each selected material; a null value above the
                // leaf stops the walk, so that material is left unchanged. The leaf's own value may
                // be null, since it is replaced.
                for (int i = 0; i < propertyPath.Count; i++)
                {
                    String each = propertyPath[i];
                    root = parent;
                    prop = root.GetType().GetProperty(each);
                    parent = prop.GetValue(root);

                    if (parent == null && i < propertyPath.Count - 1)
                        break;

                    parents.Add(root);
                    props.Add(prop);
                }

                // Only a complete walk is written. Writing goes leaf first, then each owner's
                // property is set again to the child it held, so a boxed struct copy from GetValue
                // is stored back: X is set on the Diffuse value, then Diffuse on the material.
                if (parents.Count == propertyPath.Count)
                {
                    for (int i = propertyPath.Count - 1; i >= 0; i--)
                    {
                        String path = propertyPath[i];
                        Object parentValue = parents[i];
                        System.Reflection.PropertyInfo p = props[i];
                        if (i == propertyPath.Count - 1)
                        {
                            p.SetValue(parentValue, e.ChangedItem.Value);
                        }
                        else
                        {
                            p.SetValue(parentValue, parents[i + 1]);
                        }
                    }
                }
            }
        }
    }
}
