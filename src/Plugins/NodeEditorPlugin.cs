/*
 * Mirrors a Lua-side node hierarchy in the editor's shared WinForms tree and keeps a registry of
 * node types with optional hotkeys. The CS_ methods take Lua userdata, wrap it with
 * LuaTableDynamic, find the matching TreeNode through findTreeNodeByLuaNode, and then add, remove,
 * move, swap or select tree entries. The constructor publishes the instance as Singleton, and
 * shutdown later clears the global editor references and destroys the UI.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LuaInterface;

namespace Editor.Plugins
{
    internal partial class NodeEditorPlugin : IPlugin
    {
        protected string mName;
        protected string mExt;
        /// <summary>
        /// Passed to unactivateEditor during shutdown.
        /// </summary>
        protected string mEditorClassName;
        protected INodeEditorTool mActivateNodeTool = null;

        protected AnimationEditor mAnimationEditor = null;
        /// <summary>
        /// Keyed by the type's short Name, so two types with the same name in different namespaces
        /// share one entry.
        /// </summary>
        protected Dictionary<string, NodeType> mNodeTypes = new Dictionary<string, NodeType>();
        protected List<INodeEditorTool> mNodeTool = new List<INodeEditorTool>();
        private List<ToolStripItem> mAllToolItems = new List<ToolStripItem>();

        private Point Position = new Point(0, 0);
        public NodeEditorPlugin()
        {
            // A later instance replaces this one as Singleton.
            Singleton = this;
        }

        public virtual void shutdown()
        {
            // The global editor, property callback and property selection are all cleared after
            // the animation editor shuts down and the UI is destroyed, so shared UI state keeps no
            // reference to this instance.
            EditorUI.Singleton.animationEditor = null;
            if (mAnimationEditor != null)
            {
                mAnimationEditor.shutdown();
            }

            destroyUI();
            mNodeTool.Clear();
            EditorGlobal.Singleton.app.cs.setPropertyObject = null;
            EditorGlobal.Singleton.global.app.unactivateEditor(mEditorClassName);
            EditorUI.Singleton.setSelectPropertyObject(null, null);
        }

        public void addNodeType(Type t, Keys hotkey = Keys.None)
        {
            NodeType node_type = new NodeType();
            node_type.type = t;
            node_type.hotKey = hotkey;
            // Assigning through the indexer replaces an entry with the same name rather than
            // throwing as Add would.
            this.mNodeTypes[t.Name] = node_type;
        }

        public Type getNodeType(string className)
        {
            // An unknown or null class name throws inside the lookup, and the catch turns that
            // into null.
            try
            {
                return this.mNodeTypes[className].type;
            }
            catch (Exception)
            {
                return null;
            }

        }

        public Keys getNodeHotkey(string className)
        {
            // An unregistered name falls back to Keys.None in the same way.
            try
            {
                return this.mNodeTypes[className].hotKey;
            }
            catch (Exception)
            {
                return Keys.None;
            }

        }

        public virtual string getName()
        {
            return mName;
        }

        public void CS_setPropertyObject(LuaUserData node)
        {
            setPropertyObject(LuaTableDynamic.createLuaDynamic(node));
        }

        public void CS_updateTree(LuaUserData node)
        {
            updateTree(LuaTableDynamic.createLuaDynamic(node));
        }

        public void CS_addNode(LuaUserData node, LuaUserData selectedNode, double index)
        {
            dynamic luaNode = LuaTableDynamic.createLuaDynamic(node);
            dynamic selected = LuaTableDynamic.createLuaDynamic(selectedNode);
            // The tree parent comes from the node's own getParent(), not from selectedNode.
            dynamic parent = findTreeNodeByLuaNode(luaNode.getParent());
            // The double index is truncated by the cast, for example 2.9 becomes 2.
            addTreeNode(parent, luaNode, selected, (int)index);
        }

        public void CS_deleteNode(LuaUserData node)
        {
            TreeNode treeNode = findTreeNodeByLuaNode(LuaTableDynamic.createLuaDynamic(node));
            // Lua nodes with no tree entry are ignored.
            if (treeNode != null)
            {
                treeNode.Remove();
            }
        }

        public void CS_modifyNode(LuaUserData node, LuaUserData newParent)
        {
            dynamic luaNode = LuaTableDynamic.createLuaDynamic(node);
            dynamic parent = LuaTableDynamic.createLuaDynamic(newParent);
            TreeNode treeNode = findTreeNodeByLuaNode(luaNode);
            TreeNode newNode = findTreeNodeByLuaNode(parent);
            if (treeNode != null)
            {
                treeNode.Remove();
            }
            // A node without a tree entry gets none under its new parent either.
            if (newNode != null && treeNode != null)
            {
                newNode.Nodes.Add(treeNode);
            }
        }

        public void CS_swapNode(LuaUserData node1, LuaUserData node2)
        {
            dynamic luaNode = LuaTableDynamic.createLuaDynamic(node1);
            dynamic newNode = LuaTableDynamic.createLuaDynamic(node2);
            TreeNode treeNode = findTreeNodeByLuaNode(luaNode);
            TreeNode newTreeNode = findTreeNodeByLuaNode(newNode);
            // Both nodes are handled in treeNode's parent collection, and the node at the lower
            // index is moved first so the higher index stays valid. Example [A,T,B,C,N] with T at
            // 1 and N at 4: removing N and inserting it at 1 gives [A,N,T,B,C], then moving T to 4
            // gives [A,N,B,C,T].
            int index = treeNode.Index;
            int index2 = newTreeNode.Index;
            TreeNodeCollection nodes = treeNode.Parent.Nodes;
            if (index < index2)
            {
                nodes.Remove(newTreeNode);
                nodes.Insert(index, newTreeNode);
                nodes.Remove(treeNode);
                nodes.Insert(index2, treeNode);
            }
            else
            {
                nodes.Remove(treeNode);
                nodes.Insert(index2, treeNode);
                nodes.Remove(newTreeNode);
                nodes.Insert(index, newTreeNode);
            }
        }

        public void CS_selectNodes(LuaTable selectNodes)
        {
            dynamic nodes = LuaTableDynamic.createLuaDynamic(selectNodes);
            List<TreeNode> treeNodes = new List<TreeNode>();
            // Lua nodes with no tree entry are skipped rather than failing the whole selection.
            foreach (dynamic luaNode in nodes)
            {
                TreeNode treeNode = findTreeNodeByLuaNode(luaNode);
                if (treeNode != null)
                {
                    // Expands collapsed ancestors and scrolls so each selected node can be seen.
                    treeNode.EnsureVisible();
                    treeNodes.Add(treeNode);
                }
            }
            // Replaces the tree's whole selection rather than adding to it.
            EditorUI.Singleton.tree.SelectedNodes = treeNodes;
        }
    }
}
