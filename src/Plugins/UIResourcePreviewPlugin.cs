/*
 * Lists every .ui file under a chosen directory as a folder tree in the editor's shared tree view,
 * and shows the selected file's loaded node in the property panel. openFile fills mAllUIFiles, and
 * only when it finds at least one file does createPreviewUI hook the tree events and toolbar
 * buttons and rebuild the tree. closeFile and shutdown undo those hooks through destroyPreviewUI.
 * Selecting a file node passes its tag, the full file path, to setPropertyObject. That method
 * loads the node through the editor and wraps it in a C# object via createCSObject.
 */
using Editor.Plugins.NodeEditor;
using Editor.Plugins.NodeEditor.Widgets;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Editor.Plugins
{
    /// <summary>
    /// Cannot load, save or create files; the "file" it opens is a directory path handed to
    /// openFile.
    /// </summary>
    class UIResourcePreviewPlugin : IPlugin
    {
        protected string mName;
        protected object mNode;
        /// <summary>
        /// The same name must reach activateEditor in init and unactivateEditor in shutdown, or the
        /// preview editor stays active.
        /// </summary>
        protected string mEditorClassName;
        /// <summary>
        /// An empty string means no directory is open; isFileOpened tests against it and closeFile
        /// resets it.
        /// </summary>
        protected string mResourcePath = "";

        /// <summary>
        /// Keyed by Type.Name, the short name without namespace, because createCSObject looks types
        /// up by the node's ClassName.
        /// </summary>
        protected Dictionary<string, NodeEditorPlugin.NodeType> mNodeTypes = new Dictionary<string, NodeEditorPlugin.NodeType>();

        /// <summary>
        /// 所有的ui文件路径，只带绝对路径，不带名称
        /// </summary>
        protected List<string> mAllUIFiles = new List<string>();
        public UIResourcePreviewPlugin()
        {
            mName = "UI资源";
            mEditorClassName = "UIPreviewEditor";

            // Layout is the only registered type, so only nodes whose ClassName is "Layout" get a
            // property object.
            addNodeType(typeof(Layout), Keys.None);
        }
        public void init()
        {
            // Only switches the editor and camera; the tree is built later, by openFile.
            EditorGlobal.Singleton.global.app.activateEditor(mEditorClassName);
            EditorUI.Singleton.mainForm.setCameraMode(CameraMode.Camera_2D);

        }
        public void shutdown()
        {
            // Removing event handlers that were never added does nothing in C#, so this teardown
            // also runs when no directory was opened.
            destroyPreviewUI();

            EditorGlobal.Singleton.global.app.unactivateEditor(mEditorClassName);
            EditorUI.Singleton.setSelectPropertyObject(null, null);
        }

        public virtual string getName()
        {
            return mName;
        }

        public bool isSupportLoadFile(string filename)
        {
            return false;
        }

        public bool isSupportSaveFile(string filename)
        {
            return false;
        }

        public bool isSupportNewFile()
        {
            return false;
        }

        public Dictionary<string, string> getSupportLoadExt()
        {
            return new Dictionary<string, string>();
        }

        public Dictionary<string, string> getSupportSaveExt()
        {
            return new Dictionary<string, string>();
        }

        public void newFile()
        {
        }

        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            //当选择到一个编辑器里面的结点后，检测一棵树的所有结点的颜色。这样方便看到那棵该编辑的树
            object node = e.Node.Tag;
            if (node != null)
            {
                Color nc = Color.Thistle;
                // Children of a tagged node are tinted; tree_BeforeClearSelectedNodes sets them
                // back to Transparent before a selection is cleared.
                foreach (TreeNode c in e.Node.Nodes)
                {
                    c.BackColor = nc;
                }
            }
            // Runs even when the tag is null, as on folder nodes; setPropertyObject then returns
            // early and the panel keeps its previous object.
            setPropertyObject(node);
        }

        private void tree_BeforeClearSelectedNodes(object sender, EventArgs e)
        {
            MultiSelectTreeview.MultiSelectTreeview tree = (MultiSelectTreeview.MultiSelectTreeview)sender;
            foreach (TreeNode itr in tree.SelectedNodes)
            {
                foreach (TreeNode c in itr.Nodes)
                {
                    c.BackColor = Color.Transparent;
                }
            }
        }

        public void setPropertyObject(Object node)
        {
            if (node == null)
            {
                return;
            }
            // The tag is the full path string stored by addTreeNode, so the cast relies on tags
            // only ever being strings.
            var editorNode = EditorGlobal.Singleton.global.app.editor.loadNode((string)node);
            // Null when the node's class is not registered; that null still goes to the panel
            // together with editorNode.
            Object csNode = this.createCSObject(editorNode);
            EditorUI.Singleton.setSelectPropertyObject(csNode, editorNode);
        }

        protected void Play_Click(object sender, EventArgs e)
        {
            EditorGlobal.Singleton.global.app.editor.play();
        }
        protected void Stop_Click(object sender, EventArgs e)
        {
            EditorGlobal.Singleton.global.app.editor.stop();
        }

        protected virtual void createToolbar()
        {
            var ts = EditorUI.Singleton.toolStrip;
            // Takes the toolbar's first two items as play and stop; destroyToolbar detaches the
            // same handlers from the same positions.
            ts.Items[0].Click += this.Play_Click;
            ts.Items[1].Click += this.Stop_Click;
        }

        protected void destroyToolbar()
        {
            var ts = EditorUI.Singleton.toolStrip;
            ts.Items[0].Click -= this.Play_Click;
            ts.Items[1].Click -= this.Stop_Click;
        }

        TreeNode findOrCreateTreeNode(string nodeName, TreeNode parentTreeNode, string fullFileName)
        {
            if (parentTreeNode == null)
            {
                return null;
            }

            TreeNode ret;
            // searchAllChildren is false, so only direct children are matched, by the Name key
            // that the new node gets just below.
            TreeNode[] vArray = parentTreeNode.Nodes.Find(nodeName, false);
            if (vArray.Length <= 0)
            {
                ret = new TreeNode(nodeName);
                //结点名称制作成一样，方便回溯
                ret.Name = nodeName;
                ret.Tag = fullFileName;
                parentTreeNode.Nodes.Add(ret);
            }
            else
            {
                // An existing node keeps its original Tag, and fullFileName is ignored.
                ret = vArray[0];
            }
            return ret;
        }

        void addTreeNode(string fileName, TreeNode rootNode)
        {
            string path = Directory.GetCurrentDirectory() + "\\res\\";
            string relFileName = fileName.Replace(path, "");

            string[] dirArray = relFileName.Split('\\');

            TreeNode tn = rootNode;
            foreach (string dir in dirArray)
            {
                //如果是文件，那么记录到tag里面
                string tag;
                // Only the segment ending in ".ui" carries the full path, which makes that node
                // loadable when selected; folder nodes get null.
                if (dir.EndsWith(".ui"))
                {
                    tag = fileName;
                }
                else
                {
                    tag = null;
                }
                //如果这个目录下已经存在名字为dir的结点，那么就继续往子结点寻找
                //如果找不到，则创建
                tn = findOrCreateTreeNode(dir, tn, tag);
            }
        }

        void updateTree(object selectedObject)
        {
            TreeView tree = EditorUI.Singleton.tree;
            if (selectedObject == null)
            {
                // Whichever branch runs below, the new root is selected and scrolled into view;
                // only the null branch catches exceptions thrown while doing so.
                selectedObject = tree.SelectedNode != null ? tree.SelectedNode.Tag : null;
            }

            // Clearing first drops every earlier node together with its tag before the tree is
            // rebuilt from mAllUIFiles.
            tree.Nodes.Clear();

            TreeNode rootNode = new TreeNode("res");
            tree.Nodes.Add(rootNode);

            if (selectedObject == null)
            {

                try
                {
                    tree.SelectedNode = rootNode;
                    tree.SelectedNode.EnsureVisible();
                }
                catch (Exception ex)
                {
                    ex.GetBaseException();
                }
            }
            else
            {
                tree.SelectedNode = rootNode;
                tree.SelectedNode.EnsureVisible();
            }

            //级联创建结点
            foreach (string file in mAllUIFiles)
            {
                // Files that share folder prefixes merge under the same nodes, because addTreeNode
                // reuses existing children.
                addTreeNode(file, rootNode);
            }
        }

        void createPreviewUI()
        {
            EditorUI.Singleton.tree.AfterSelect += this.tree_AfterSelect;
            EditorUI.Singleton.tree.BeforeClearSelectedNodes += this.tree_BeforeClearSelectedNodes;
            // destroyPreviewUI sets LabelEdit back to false.
            EditorUI.Singleton.tree.LabelEdit = true;
            createToolbar();

            updateTree(null);
        }
        void destroyPreviewUI()
        {
            //反订阅树的消息
            EditorUI.Singleton.tree.AfterSelect -= this.tree_AfterSelect;
            EditorUI.Singleton.tree.BeforeClearSelectedNodes -= this.tree_BeforeClearSelectedNodes;
            // Clears the context menu, the property panel, the nodes and both forms of selection,
            // so no stale tag remains selectable.
            EditorUI.Singleton.tree.ContextMenuStrip = null;
            EditorUI.Singleton.setSelectPropertyObject(null, null);
            EditorUI.Singleton.tree.Nodes.Clear();
            EditorUI.Singleton.tree.SelectedNode = null;
            EditorUI.Singleton.tree.SelectedNodes.Clear();
            EditorUI.Singleton.tree.LabelEdit = false;
            destroyToolbar();
        }

        public void openFile(string filename)
        {
            mResourcePath = filename;
            // Cleared first so files from an earlier directory do not carry over into the count
            // check below.
            mAllUIFiles.Clear();
            EditorGlobal.Singleton.getFilePath(mResourcePath, mAllUIFiles, "ui");
            
            // mResourcePath is already set at this point, so isFileOpened reports true even when
            // no .ui files were found.
            if (mAllUIFiles.Count <= 0)
            {
                MessageBox.Show("选择的目录下没有.ui的文件");
                return;
            }

            createPreviewUI();
        }

        public void saveFile(string filename)
        {
        }

        public bool isFileOpened()
        {
            return mResourcePath != "";
        }

        public void closeFile()
        {
            destroyPreviewUI();

            mResourcePath = "";

            // Runs after mResourcePath is reset, so the plugin already reports no open directory
            // when the editor closes its node.
            EditorGlobal.Singleton.global.app.editor.closeNode();
        }

        public void addNodeType(Type t, Keys hotkey = Keys.None)
        {
            NodeEditorPlugin.NodeType nt = new NodeEditorPlugin.NodeType();
            nt.type = t;
            nt.hotKey = hotkey;
            // The indexer overwrites, so registering a second type with the same short name
            // replaces the first.
            mNodeTypes[t.Name] = nt;
        }

        /// <summary>
        /// 返回null表示不支持
        /// </summary>
        /// <param name="className"></param>
        /// <returns></returns>
        public Type getNodeType(string className)
        {
            // A missing key throws KeyNotFoundException and a null name throws
            // ArgumentNullException; both are caught here, so either case yields null.
            try
            {
                return mNodeTypes[className].type;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 创建一个C#的树结点对象
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public object createCSObject(dynamic node)
        {
            if (node == null)
            {
                return null;
            }
            // node is dynamic, so ClassName is resolved at runtime, and a node without that member
            // throws here.
            string className = node.ClassName;
            Type t = getNodeType(className);
            if (t == null)
            {
                return null;
            }
            var parameters = new object[] { EditorGlobal.Singleton.global, node };
            // Builds the registered type by its full name with the editor global and the node as
            // constructor arguments, so the type needs a matching constructor. For example,
            // ClassName "Layout" constructs Layout(global, node).
            return t.Assembly.CreateInstance(t.FullName, false,System.Reflection.BindingFlags.Default, null, parameters, null, null);
        }
    }
}
