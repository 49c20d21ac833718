/*
 * Rebuilds the editor selection from the tree's selected nodes, skipping the node held in mNode.
 * It also builds a property object for a node through reflection on its class name, hands it to
 * the property UI and refreshes the animation editor if one exists.
 */
using System;
using System.Windows.Forms;

namespace Editor.Plugins
{
    partial class NodeEditorPlugin : IPlugin
    {
        private void updateSelectRectByTree()
        {
            // Clearing first leaves only the current tree selection selected.
            EditorGlobal.Singleton.global.app.editor.clearSelect();
            foreach (TreeNode treeNode in EditorUI.Singleton.tree.SelectedNodes)
            {
                if (treeNode.Tag != mNode)
                {
                    EditorGlobal.Singleton.global.app.editor.selectNode(treeNode.Tag);
                }

            }
        }

        public virtual object createCSObject(dynamic node)
        {
            if (node == null)
                return null;

            string className = node.ClassName;
            Type t = getNodeType(className);
            if (t == null)
                return null;
            // The resolved type needs a constructor taking the global object and the node, in that
            // order.
            Object[] param = new Object[] { EditorGlobal.Singleton.global, node };
            return t.Assembly.CreateInstance(t.FullName, false, System.Reflection.BindingFlags.Default, null, param, null, null);
        }
        public void setPropertyObject(dynamic node)
        {
            dynamic obj = createCSObject(node);

            // obj is null when the node is null or its class name resolves to no type.
            EditorUI.Singleton.setSelectPropertyObject(obj, node);

            if (mAnimationEditor != null)
                mAnimationEditor.refresh();
        }
    }
}
