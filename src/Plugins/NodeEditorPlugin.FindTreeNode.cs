/*
 * Links Lua scene nodes to entries in the editor's tree view and sets up the animation editor.
 * findTreeNodeByLuaNode may first swap a node for its parent. It then walks each root of the tree
 * depth-first through fun_FindNode, matching each TreeNode's Tag with EqualsObject. init activates
 * the editor, adds a move tool, registers Lua functions and builds the animation editor that
 * CS_setKeyFrame later uses.
 */
using Editor.Plugins.NodeEditor;
using LuaInterface;
using System.Windows.Forms;

namespace Editor.Plugins
{
    partial class NodeEditorPlugin : IPlugin
    {
        public void CS_setKeyFrame(LuaUserData luaNode, string propertyName)
        {
            // Wraps the Lua userdata as a dynamic object so the animation editor can call its
            // members by name.
            dynamic node = LuaTableDynamic.createLuaDynamic(luaNode);
            mAnimationEditor.setKeyFrame(node, propertyName);
        }

        protected TreeNode findTreeNodeByLuaNode(object node)
        {
            dynamic curNode = node;
            // If the node is one of its parent's protected children, the search looks for the
            // parent's tree entry instead.
            if (curNode.getParent != null)
            {
                var parent = curNode.getParent();
                if (parent != null)
                {
                    if (parent.getProtectedChildren != null)
                    {
                        var protectedChildren = parent.getProtectedChildren();
                        foreach (var child in protectedChildren)
                        {
                            if (child.EqualsObject(curNode))
                            {
                                curNode = curNode.getParent();
                                break;
                            }
                        }
                    }
                }
            }

            // Roots are tried in order, and the first match wins; null means no Tag matched.
            foreach (TreeNode t in EditorUI.Singleton.tree.Nodes)
            {
                TreeNode tn = fun_FindNode(t, curNode);
                if (tn != null)
                    return tn;
            }
            return null;
        }

        TreeNode fun_FindNode(TreeNode tnParent, dynamic node)
        {
            if (tnParent == null)
                return null;

            // Checks the node itself before its children, so matches are found in pre-order.
            if (node.EqualsObject(tnParent.Tag))
            {
                return tnParent;
            }

            TreeNode nodeFinded = null;
            foreach (TreeNode tn in tnParent.Nodes)
            {
                nodeFinded = fun_FindNode(tn, node);
                if (nodeFinded != null)
                    break;
            }
            return nodeFinded;
        }

        public virtual void init()
        {
            EditorGlobal.Singleton.global.app.activateEditor(mEditorClassName);
            mNodeTool.Add(new MoveTool());
            registerLuaFunction();
            // CS_setKeyFrame relies on this instance, so init must run before any key frame is
            // set.
            mAnimationEditor = new AnimationEditor();
            mAnimationEditor.init(EditorUI.Singleton.timeline, EditorUI.Singleton.propertyGrid, EditorUI.Singleton.comboboxCurveType);
            EditorUI.Singleton.animationEditor = mAnimationEditor;
        }
    }
}
