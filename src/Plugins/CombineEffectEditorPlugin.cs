/*
 * Connects a combine effect from the Lua side, held as a dynamic object, to the editor's WinForms
 * tree, toolbar, context menu and main view. init registers the wrapper types and parameter names
 * that later drive the menus, the toolbar and the property grid, and exposes handlers to Lua.
 * newFile or openFile stores the effect and then builds the UI, and the tree is filled from the
 * effect's direct children; closeFile tears the UI down before releasing the effect. Tree
 * selection, label edits, keys, menu clicks and drops on the main view are forwarded to the Lua
 * editor, and Lua calls back through the CS_ methods to rebuild the tree or change the selection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using LuaInterface;
using Microsoft.CSharp;
using System.ComponentModel;

using Editor.Plugins.NodeEditor;
using Editor.Plugins.CombineEffectEditor;
using Editor.Plugins.CombineEffectEditor.Tracks;

namespace Editor.Plugins
{
    class CombineEffectEditorPlugin : NodeEditorPlugin
    {
        /// <summary>
        /// The Lua-side effect being edited, or null when no file is open, which is what
        /// isFileOpened reports. updateTree reads it, so it must be set before createUI runs.
        /// </summary>
        protected dynamic mCombineEffect;
        /// <summary>
        /// Maps a wrapper's short type name to its type. The same key is the create-menu label
        /// suffix, the name sent to commandCreateTrack, and the ClassName looked up when a Lua node
        /// is wrapped.
        /// </summary>
        protected Dictionary<string, Type> mTrackTypes = new Dictionary<string, Type>();
        /// <summary>
        /// Names of parameter nodes. Each one becomes a draggable toolbar button, and its text is
        /// later passed to createCEParamsNode on drop.
        /// </summary>
        protected List<string> mCEParamTypes = new List<string>();

        public CombineEffectEditorPlugin()
        {
            mName = "技能";
            mExt = "ce";
            mEditorClassName = "CombineEffectEditor";
        }
        public override void shutdown()
        {
            // Both collections are emptied so that a later init, which adds to them, starts from
            // nothing.
            mTrackTypes.Clear();
            mCEParamTypes.Clear();
            base.shutdown();
        }
        public void addTrackType(Type t)
        {
            // Assigning through the indexer lets a repeated Name overwrite the earlier type
            // instead of throwing, as Add would.
            mTrackTypes[t.Name] = t;
        }
        public Type getTrackType(string className)
        {
            Type type;
            // A name that was never registered yields null, not an exception, and callers treat
            // null as no wrapper for that node.
            mTrackTypes.TryGetValue(className, out type);
            return type;
        }
        public override void init()
        {
            base.init();
            EditorGlobal.Singleton.global.app.activateEditor("CombineEffectEditor");
            // CombineEffect is in the same map as the tracks, so it gets a create-menu item like
            // them. The root node, whose Tag is the effect itself, can also be wrapped on
            // selection when its ClassName matches.
            addTrackType(typeof(CombineEffect));
            addTrackType(typeof(CameraShakeTrack));
            addTrackType(typeof(CEFileTrack));
            addTrackType(typeof(StaticEffectTrack));
            addTrackType(typeof(FlyEffectTrack));
            addTrackType(typeof(AttractEffectTrack));
            addTrackType(typeof(ChannelEffectTrack));
            addTrackType(typeof(NodeShakeTrack));
            addTrackType(typeof(AnimationFreezeTrack));
            addTrackType(typeof(AnimationSpeedTrack));
            addTrackType(typeof(BlendMaterialTrack));
            addTrackType(typeof(AnimationChangeTrack));
            addTrackType(typeof(ModelAppearanceTrack));
            addTrackType(typeof(ModelTransformTrack));
            addTrackType(typeof(PlayClipTrack));
            addTrackType(typeof(SphericalCameraTrack));


            // This list must be filled before createToolBar reads it, which happens from createUI
            // after a file is created or opened.
            mCEParamTypes.Add("SourceModel");
            mCEParamTypes.Add("SourcePos");
            mCEParamTypes.Add("TargetModel");
            mCEParamTypes.Add("TargetPos");


            // destroyUI later deactivates and clears this tool, so no node tool stays active after
            // a file is closed.
            mActivateNodeTool = new MoveTool();
            mActivateNodeTool.activate();

            registerLuaFunction();

            EditorUI.Singleton.mainForm.setCameraMode(CameraMode.Camera_3D);
        }

        /// <summary>
        /// Each handler is found by name with GetMethod, which finds only public methods, so the
        /// CS_ handlers must stay public. The returned Lua functions are stored on app.cs so Lua
        /// code can call them. CS_selectNodes is taken from the base NodeEditorPlugin type but is
        /// still bound to this instance.
        /// </summary>
        protected override void registerLuaFunction()
        {
            EditorGlobal.Singleton.app.cs.setPropertyObject = EditorGlobal.Singleton.luaInterface.RegisterFunction("CS_setPropertyObject", this, typeof(CombineEffectEditorPlugin).GetMethod("CS_setPropertyObject"));
            EditorGlobal.Singleton.app.cs.updateCombineTree = EditorGlobal.Singleton.luaInterface.RegisterFunction("CS_updateCombineTree", this, typeof(CombineEffectEditorPlugin).GetMethod("CS_updateCombineTree"));
            EditorGlobal.Singleton.app.cs.selectTrackObject = EditorGlobal.Singleton.luaInterface.RegisterFunction("CS_selectTrackObject", this, typeof(CombineEffectEditorPlugin).GetMethod("CS_selectTrackObject"));
            EditorGlobal.Singleton.app.cs.selectNodes = EditorGlobal.Singleton.luaInterface.RegisterFunction("CS_selectNodes", this, typeof(NodeEditorPlugin).GetMethod("CS_selectNodes"));
        }

        public override void newFile()
        {
            // The effect is assigned before createUI because updateTree reads it to build the root
            // node.
            mCombineEffect = EditorGlobal.Singleton.global.app.editor.newCombineEffect();
            createUI();
        }

        public override void openFile(string filename)
        {
            mCombineEffect = EditorGlobal.Singleton.global.app.editor.loadCombineEffect(filename);
            createUI();
        }

        public override bool isFileOpened()
        {
            return mCombineEffect != null;
        }

        public override void closeFile()
        {
            // The UI is destroyed while the effect still exists, then the Lua editor closes the
            // effect, and clearing the field makes isFileOpened return false.
            destroyUI();
            EditorGlobal.Singleton.global.app.editor.closeCombineEffect();
            mCombineEffect = null;
        }

        protected override void createUI()
        {
            // Builds one create item per registered track type, with the Type stored in Tag for
            // AddTrackMenu_Click, followed by copy, paste and delete items. It then hooks the
            // tree, toolbar and main-view events that destroyUI unhooks.
            ContextMenuStrip menuStrip = new ContextMenuStrip();
            foreach (KeyValuePair<string, Type> i in mTrackTypes)
            {
                ToolStripMenuItem menuItem = new ToolStripMenuItem();
                menuItem.Text = "创建" + i.Key;
                menuItem.Tag = i.Value;
                menuItem.Click += new System.EventHandler(this.AddTrackMenu_Click);
                menuStrip.Items.Add(menuItem);
            }

            menuStrip.Items.Add(new ToolStripSeparator());
            {
                ToolStripMenuItem menuItemCopy = new ToolStripMenuItem();
                menuItemCopy.Text = "复制(&C)";
                menuItemCopy.Click += new System.EventHandler(this.CopyNodeMenu_Click);
                menuStrip.Items.Add(menuItemCopy);

                ToolStripMenuItem menuItemPaste = new ToolStripMenuItem();
                menuItemPaste.Text = "粘贴(&P)";
                menuItemPaste.Click += new System.EventHandler(this.PasteNodeMenu_Click);
                menuStrip.Items.Add(menuItemPaste);

                menuStrip.Items.Add(new ToolStripSeparator());
                ToolStripMenuItem menuItemDel = new ToolStripMenuItem();
                menuItemDel.Text = "删除轨迹(&D)";
                menuItemDel.Click += new System.EventHandler(this.DelTrackMenu_Click);
                menuStrip.Items.Add(menuItemDel);
                EditorUI.Singleton.tree.ContextMenuStrip = menuStrip;
                EditorUI.Singleton.tree.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);
                EditorUI.Singleton.tree.AfterLabelEdit += mTree_AfterLabelEdit;
                // Label editing is on only while a file is open; destroyUI turns it off again.
                EditorUI.Singleton.tree.LabelEdit = true;
                EditorUI.Singleton.tree.KeyDown += new KeyEventHandler(MultiSelectTreeview_KeyDown);

                createToolBar();

                updateTree();

                EditorUI.Singleton.mainView.AllowDrop = true;
                EditorUI.Singleton.mainView.DragDrop += new DragEventHandler(mainView_DragDrop);
                EditorUI.Singleton.mainView.DragEnter += new DragEventHandler(mainView_DragEnter);

            }

        }
        protected void createToolBar()
        {
            // The first two existing tool strip items are treated as play and stop by position, so
            // their order in the toolbar matters.
            EditorUI.Singleton.toolStrip.Items[0].Click += Play_Click;
            EditorUI.Singleton.toolStrip.Items[1].Click += Stop_Click;

            foreach (string ts in mCEParamTypes)
            {
                ToolStripButton button = new ToolStripButton(ts);
                button.MouseDown += new MouseEventHandler(buttonNodeCreate_MouseDown);
                addTool(button);
            }
            {
                ToolStripButton button = new ToolStripButton("设置场景");
                button.Click += new EventHandler(buttonScene_Click);
                addTool(button);
            }

        }

        private void buttonScene_Click(object sender, EventArgs e)
        {
            FileDialog dialog = new OpenFileDialog();
            dialog.Title = "选择场景";
            dialog.Filter = "场景文件(*.scene;*.effect)|*.scene;*.effect|*.*|*.*";

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string relFilename = UIFilenameEditor.GetRelativePath(AppDomain.CurrentDomain.BaseDirectory, dialog.FileName);
                // A relative path beginning with ".." is treated as outside the editor's base
                // directory and is rejected with a message, so only paths below that directory
                // reach setSceneFile.
                if (relFilename.StartsWith(".."))
                {
                    MessageBox.Show("不能使用编辑器目录之外的资源:\r\nfrom:" + AppDomain.CurrentDomain.BaseDirectory 
                        + "to:" + dialog.FileName + "rel:" + relFilename);
                    // The dialog is disposed on both the rejected path and the normal path.
                    dialog.Dispose();
                    return;
                }

                EditorGlobal.Singleton.global.app.editor.setSceneFile(relFilename);
            }
            dialog.Dispose();
        }

        private void buttonNodeCreate_MouseDown(object sender, MouseEventArgs e)
        {
            var buttonItem = sender as ToolStripButton;
            // The button passes itself as the drag data with a copy effect, and the drop handler
            // reads its Text to know which parameter node to create.
            buttonItem.DoDragDrop(buttonItem, DragDropEffects.Copy);
        }
        private void mainView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ToolStripItem)))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void mainView_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ToolStripItem)))
            {
                var buttonItem = e.Data.GetData(typeof(ToolStripItem)) as ToolStripItem;

                // Drop coordinates arrive in screen space, so they are converted to main-view
                // client coordinates before being passed to global.cc.p. Its result is the
                // position given to createCEParamsNode.
                Point pt = EditorUI.Singleton.mainView.PointToClient(new Point(e.X, e.Y));
                dynamic wpos = EditorGlobal.Singleton.global.cc.p.Call(pt.X, pt.Y);
                EditorGlobal.Singleton.global.app.editor.createCEParamsNode(buttonItem.Text, wpos);
            }
        }

        protected override void destroyUI()
        {
            // Each handler added in createUI is removed here. Removing with a new delegate works
            // because delegates to the same method on the same instance compare equal.
            EditorUI.Singleton.tree.AfterSelect -= new TreeViewEventHandler(tree_AfterSelect);
            EditorUI.Singleton.tree.ContextMenuStrip = null;
            // The property grid is cleared along with the tree nodes, so nothing from the closing
            // effect stays on display.
            EditorUI.Singleton.setSelectPropertyObject(null, null);

            EditorUI.Singleton.tree.Nodes.Clear();
            EditorUI.Singleton.tree.AfterLabelEdit -= mTree_AfterLabelEdit;
            EditorUI.Singleton.tree.LabelEdit = false;
            EditorUI.Singleton.tree.KeyDown -= new KeyEventHandler(MultiSelectTreeview_KeyDown);

            destroyToolbar();

            EditorUI.Singleton.mainView.AllowDrop = false;
            EditorUI.Singleton.mainView.DragDrop -= new DragEventHandler(mainView_DragDrop);
            EditorUI.Singleton.mainView.DragEnter -= new DragEventHandler(mainView_DragEnter);

            if (mActivateNodeTool != null)
            {
                mActivateNodeTool.deactivate();
                mActivateNodeTool = null;
            }
        }

        private void DelTrackMenu_Click(object sender, EventArgs e)
        {
            if (EditorUI.Singleton.tree.SelectedNode == null)
                return;
            // The Tag is the Lua object itself, so it can be the root effect as well as a track.
            // Deletion goes through the editor's command.
            dynamic track = EditorUI.Singleton.tree.SelectedNode.Tag;
            EditorGlobal.Singleton.global.app.editor.commandDeleteTrack(track);
        }

        private void AddTrackMenu_Click(object sender, EventArgs e)
        {
            // The Tag holds the Type set in createUI. The tree selection is only checked for
            // presence, and only the type's short Name is sent to commandCreateTrack.
            Type t = (sender as ToolStripMenuItem).Tag as Type;
            if (t == null)
                return;

            if (EditorUI.Singleton.tree.SelectedNode == null)
                return;
            EditorGlobal.Singleton.global.app.editor.commandCreateTrack(t.Name);
        }
        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            dynamic t = e.Node.Tag;

            selectObject(t);
        }
        public override object createCSObject(dynamic node)
        {
            // Returns null for a null node or an unregistered ClassName. Otherwise it builds the
            // wrapper through the constructor that takes the node, so each registered type needs
            // such a constructor or CreateInstance throws.
            if (node == null)
                return null;

            string className = node.ClassName;

            Type ot = getTrackType(className);
            if (ot == null)
                return null;

            object[] args = new object[]{ node};
            return ot.Assembly.CreateInstance(
                ot.FullName,
                false,
                System.Reflection.BindingFlags.Default,
                null,
                args,
                null,
                null);
        }
        private void selectObject(dynamic node)
        {
            // As in createCSObject, a ClassName with no registered track type selects nothing.
            string className = node.ClassName;

            Type ot = getTrackType(className);
            if (ot == null)
                return;
            object[] args = new object[] { node };
            // A new wrapper is created on every selection. It goes to the property grid with the
            // raw node, and the animation editor, when present, is refreshed to match.
            object o = ot.Assembly.CreateInstance(
                ot.FullName,
                false,
                System.Reflection.BindingFlags.Default,
                null,
                args,
                null,
                null);

            if (o != null)
            {
                EditorUI.Singleton.setSelectPropertyObject(o, node);

                if (mAnimationEditor != null)
                {
                    mAnimationEditor.refresh();
                }
            }
        }

        //LUA调用
        public void CS_setPropertyObject(LuaUserData node)
        {
        }
        public void CS_updateCombineTree()
        {
            // Lets Lua ask for a full rebuild of the tree from the current effect.
            updateTree();
        }
        public void CS_selectTrackObject(LuaUserData track)
        {
            // The userdata is wrapped as a dynamic so it can be used like the Tag objects in the
            // tree. The property grid is updated first, then the matching tree node is looked up
            // and selected.
            dynamic node = LuaInterface.LuaTableDynamic.createLuaDynamic(track);
            selectObject(node);
            TreeNode treeNode = findTreeNodeByLuaNode(node);
            EditorUI.Singleton.tree.SelectedNode = treeNode;
        }

        private void addTreeNode(TreeNode parentTrack, dynamic effectTrack)
        {
            // Tracks with no ClassName or flagged Internal are left out. Only one level is added,
            // since updateTree passes just the effect's direct children and nothing recurses.
            if (effectTrack.ClassName == null || effectTrack.Internal == true)
                return;

            // The label is built as "id.name", for example "3.Shake"; renaming stores only the
            // part after the id prefix in Name.
            string txt = effectTrack.getTrackId() + "." + effectTrack.getName();
            TreeNode node = new TreeNode(txt);
            node.Tag = effectTrack;
            parentTrack.Nodes.Add(node);
        }
        private void updateTree()
        {
            MultiSelectTreeview.MultiSelectTreeview tree = EditorUI.Singleton.tree;
            // The tree is rebuilt from scratch each time, so the previous selection is lost, and
            // ExpandAll reopens every node afterwards.
            tree.Nodes.Clear();

            TreeNode root = new TreeNode(mCombineEffect.getName());
            root.Tag = mCombineEffect;
            tree.Nodes.Add(root);

            // A null child list is tolerated and leaves only the root in the tree.
            if (mCombineEffect.getChildren() != null)
            {
                foreach (dynamic t in mCombineEffect.getChildren())
                {
                    addTreeNode(root, t);
                }
            }
            tree.ExpandAll();

        }
        //树状结构编辑
        private void mTree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // An empty or blank label cancels the edit, which keeps the old text and leaves Name
            // unchanged.
            if (String.IsNullOrWhiteSpace(e.Label))
            {
                e.CancelEdit = true;
                return;
            }

            dynamic luaNode = e.Node.Tag;

            // The rename is written directly to the node rather than through a command, so it is
            // not placed on the undo stack like deletes and creates.
            // The edited text still starts with the "id." prefix that addTreeNode shows on
            // tracks (not on the root), and that prefix is not part of the name.
            string prefix = e.Node.Parent == null ? "" : luaNode.getTrackId() + ".";
            // For example, with track id 4 the label "4.Hit" stores "Hit", while "Hit" typed
            // without the prefix is stored unchanged. On the root the prefix is empty, so the
            // whole label is stored.
            luaNode.Name = e.Label.StartsWith(prefix) ? e.Label.Substring(prefix.Length) : e.Label;

            // Accepting the edit keeps the typed text, prefix included, as the node label until
            // updateTree rebuilds the tree.
            e.CancelEdit = false;
        }
        private void MultiSelectTreeview_KeyDown(object sender, KeyEventArgs e)
        {
            // The three key checks are independent. Undo and redo need Ctrl, while Delete works
            // with any modifiers and calls commandDeleteSelectNodes with no argument, unlike the
            // context-menu delete, which passes the selected node's Tag.
            if (e.Control && e.KeyCode == Keys.Z)
            {
                EditorGlobal.Singleton.global.app.undoRedoManager.undo();
            }
            if (e.Control && e.KeyCode == Keys.Y)
            {
                EditorGlobal.Singleton.global.app.undoRedoManager.redo();
            }

            if (e.KeyCode == Keys.Delete)
            {
                EditorGlobal.Singleton.global.app.editor.commandDeleteSelectNodes();
            }
        }
    }//class
}//namespace
