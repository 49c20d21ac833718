/*
 * Drives the combined skill effect plugin through the running editor window. Each test runs inside
 * EditorApp.Run and starts with NewCe. It then acts through the same menu items, tool buttons,
 * keys and private handlers the UI uses, and checks the tree labels, the property grid's object or
 * the Lua editor state read through the dynamic global. All helpers share one track tree and
 * assume its root is Nodes[0], so they only work after NewCe. Round-trip tests save to a file in
 * the temp folder and open it in a fresh document before comparing.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Editor.EditorCore;
using Xunit;

namespace Editor.Tests
{
    /// <summary>
    /// The combined skill effect plugin (技能, .ce) on the shown EditorForm: documents, the track
    /// tree, track editing with undo, the parameter nodes dropped on the view and the preview scene.
    /// </summary>
    public class CombineEffectTests
    {
        /// <summary>
        /// The plugin is fetched from the form's private plugin dictionary under the same key as
        /// the File &gt; New item. A missing key throws here.
        /// </summary>
        static IPlugin Plugin { get { return (IPlugin)EditorApp.Field<IDictionary>("mPlugins")["技能"]; } }
        static TreeView Tree { get { return EditorUI.Singleton.tree; } }
        /// <summary>
        /// Dynamic, so paths such as app.editor.Root resolve against the Lua state only at run
        /// time.
        /// </summary>
        static dynamic Lua { get { return EditorGlobal.Singleton.global; } }

        // A private handler of the plugin (or of its base).
        static object Do(string method, params object[] args)
        {
            // Handlers are called directly with event args built by the test, so no real input or
            // focus is needed.
            return EditorApp.Invoke(Plugin, method, args);
        }

        /// <summary>
        /// Fixed names under the temp folder, so each run overwrites the files of the last one.
        /// </summary>
        static string Temp(string name) { return Path.Combine(Path.GetTempPath(), "ce9-" + name); }

        // File > New > 技能.
        static void NewCe()
        {
            // The New item's drop-down holds one entry per plugin, keyed by the same name used for
            // Plugin.
            var menu = EditorApp.Field<ToolStripMenuItem>("newToolStripMenuItem");
            ((ToolStripMenuItem)menu.DropDownItems["技能"]).PerformClick();
        }

        static ToolStripItem TreeMenu(string text)
        {
            // First throws when no item has this text, so a renamed menu entry fails the test at
            // once rather than clicking nothing.
            return Tree.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == text);
        }

        // The context menu's "创建<type>" on the selected root.
        static void Create(string type)
        {
            // The root is selected first so the create item always applies to the document root,
            // whatever the previous test step selected.
            Tree.SelectedNode = Tree.Nodes[0];
            TreeMenu("创建" + type).PerformClick();
        }

        // A key in the track tree.
        static void Key(Keys keys) { Do("MultiSelectTreeview_KeyDown", Tree, new KeyEventArgs(keys)); }

        /// <summary>
        /// Only the root's direct children are read, that is, the tracks the tree shows; internal
        /// tracks are absent (see J53).
        /// </summary>
        static string[] Labels() { return Tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray(); }

        static object Select(TreeNode node)
        {
            // Clearing first forces a selection change even when the node is already selected, so
            // the grid is always refilled from the node.
            Tree.SelectedNode = null;
            Tree.SelectedNode = node;
            return EditorUI.Singleton.propertyGrid.SelectedObject;
        }

        // Every property of a grid object as "name=text", Transforms opened up.
        static string Dump(object o)
        {
            // TypeDescriptor gives the same properties the PropertyGrid lists. Invariant converter
            // text keeps the comparison independent of culture, and Transforms are expanded so
            // their inner values are compared too.
            return string.Join("; ", TypeDescriptor.GetProperties(o).Cast<PropertyDescriptor>().Select(pd =>
            {
                object v = pd.GetValue(o);
                return pd.Name + "=" + (v is Editor.Plugins.NodeEditor.Nodes.Transform ? "{" + Dump(v) + "}" : pd.Converter.ConvertToInvariantString(v));
            }));
        }

        // Gives every editable property of a grid object another value, as the grid does.
        static void EditAll(object o)
        {
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(o))
            {
                // nv stays null for any type not handled below, so such properties keep their
                // value.
                object v = pd.GetValue(o), nv = null;
                // A Transform is recursed into before the read-only check, because its own
                // properties are edited in place even when the Transform property itself cannot be
                // set.
                if (v is Editor.Plugins.NodeEditor.Nodes.Transform) EditAll(v);
                else if (pd.IsReadOnly) continue;
                else if (v is string) nv = v + "改";
                else if (v is float) nv = (float)v + 1.5f;
                else if (v is int) nv = (int)v + 2;
                else if (v is bool) nv = !(bool)v;
                else if (v is Vector3) nv = new Vector3(1, 2, 3);
                else if (pd.PropertyType.IsEnum) nv = Enum.GetValues(pd.PropertyType).Cast<object>().Last(e => !e.Equals(v));
                // For example, an int 3 becomes 5, a float 1 becomes 2.5, and an enum takes the
                // last value that differs from the current one. SetValue goes through the
                // descriptor, as a grid edit does.
                if (nv != null) pd.SetValue(o, nv);
            }
        }

        static string[] Types()
        {
            // Every "创建" item except the root's own type names a creatable track type.
            // Substring(2) drops the two-character prefix.
            return Tree.ContextMenuStrip.Items.Cast<ToolStripItem>().Where(i => i.Text.StartsWith("创建") && i.Text != "创建CombineEffect")
                .Select(i => i.Text.Substring(2)).ToArray();
        }

        [Fact]
        public void J7_NewCeShowsAnEmptyEffectAndTheCeTools()
        {
            EditorApp.Run(f =>
            {
                NewCe();
                // The Lua editor's class confirms that the 技能 plugin, not another one, set up the
                // document.
                Assert.Equal("CombineEffectEditor", (string)Lua.app.editor.ClassName);
                Assert.Single(Tree.Nodes);
                Assert.Equal("root", Tree.Nodes[0].Text);
                Assert.Empty(Tree.Nodes[0].Nodes);
                var tools = EditorUI.Singleton.toolStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
                // Subset allows other tool items, but the four parameter buttons and 设置场景 must all
                // be there.
                Assert.Subset(tools.ToHashSet(), new[] { "SourceModel", "SourcePos", "TargetModel", "TargetPos", "设置场景" }.ToHashSet());
                // Exactly 15 track types are offered once CombineEffect itself is excluded.
                Assert.Equal(15, Types().Length);
            });
        }

        [Fact]
        public void J8_OpenReadsTheTracksBack()
        {
            string path = Temp("open.ce");
            EditorApp.Run(f =>
            {
                NewCe();
                Create("FlyEffectTrack");
                Create("PlayClipTrack");
                EditorApp.Call("saveFile", path);
                NewCe();
                EditorApp.Call("openFile", path);
                // Labels read "id.type", with ids given in creation order starting at 1.
                Assert.Equal(new[] { "1.FlyEffectTrack", "2.PlayClipTrack" }, Labels());
                // Selecting a track puts a wrapper named after the track's class into the grid.
                Assert.Equal("PlayClipTrack", Select(Tree.Nodes[0].Nodes[1]).GetType().Name);
            });
        }

        [Fact]
        public void J9_SaveWritesToTheOpenedFile()
        {
            string path = Temp("save.ce");
            EditorApp.Run(f =>
            {
                NewCe();
                EditorApp.Call("saveFile", path);
                EditorApp.Call("openFile", path);
                Create("CEFileTrack");
                // mFileName is a non-public instance property. Setting it gives the Save menu item
                // this file as its target.
                typeof(EditorForm).GetProperty("mFileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, path);
                EditorApp.Field<ToolStripMenuItem>("saveToolStripMenuItem").PerformClick();
                NewCe();
                EditorApp.Call("openFile", path);
                Assert.Equal(new[] { "1.CEFileTrack" }, Labels());
            });
        }

        [Fact]
        public void J10_SaveAsWritesANewFile()
        {
            string path = Temp("saveas.ce");
            // Deleting first means the open below can only find what this saveFile call wrote.
            File.Delete(path);
            EditorApp.Run(f =>
            {
                NewCe();
                Create("NodeShakeTrack");
                // What Save As does with the name its dialog gave.
                Assert.True((bool)EditorApp.Call("saveFile", path));
                EditorApp.Call("openFile", path);
                Assert.Equal(new[] { "1.NodeShakeTrack" }, Labels());
            });
        }

        [Fact]
        public void J53_TreeShowsIdAndNameHidesInternalTracksAndSelectionShowsProperties()
        {
            EditorApp.Run(f =>
            {
                NewCe();
                Create("CameraShakeTrack");
                Create("AnimationSpeedTrack");
                Create("StaticEffectTrack");
                // The second child (AnimationSpeedTrack, per the labels below) is marked internal.
                // It drops out of the tree while the later ids stay 3 and 4, so ids are not
                // renumbered.
                Lua.app.editor.Root.Children[2].Internal = true;
                Create("PlayClipTrack");
                Assert.Equal(new[] { "1.CameraShakeTrack", "3.StaticEffectTrack", "4.PlayClipTrack" }, Labels());

                // Index 1 is now the track with id 3, because the hidden one is skipped.
                var grid = Select(Tree.Nodes[0].Nodes[1]);
                Assert.Equal("StaticEffectTrack", grid.GetType().Name);
                // The ID is read as the grid shows it: through the descriptor and its converter.
                Assert.Equal("3", TypeDescriptor.GetProperties(grid)["ID"].Converter.ConvertToInvariantString(TypeDescriptor.GetProperties(grid)["ID"].GetValue(grid)));
                Assert.Equal("CombineEffect", Select(Tree.Nodes[0]).GetType().Name);

                // A track of a class the editor has no wrapper for selects nothing.
                Lua.app.editor.commandCreateTrack("BaseTrack");
                // Nodes[3] is the BaseTrack node. The grid keeps the root's CombineEffect object,
                // which was selected just before.
                Assert.Equal("CombineEffect", Select(Tree.Nodes[0].Nodes[3]).GetType().Name);
            });
        }

        [Fact]
        public void J54_TracksOfEveryTypeAreEditedDeletedRenamedUndoneAndReadBack()
        {
            string path = Temp("tracks.ce");
            EditorApp.Run(f =>
            {
                NewCe();
                var types = Types();
                // One track of each type, so the ids run 1..n in the order of Types().
                foreach (var type in types)
                    Create(type);
                Assert.Equal(types.Select((t, i) => (i + 1) + "." + t), Labels());

                // Edit every track's properties in the grid (a name edit rebuilds the tree).
                var shown = Enumerable.Range(0, types.Length).ToArray();
                // Each track is looked up again by index, because a name edit rebuilds the tree
                // and leaves earlier TreeNode objects stale.
                foreach (int i in shown)
                    EditAll(Select(Tree.Nodes[0].Nodes[i]));
                // The label's text is edited, "1." prefix and all.
                Do("mTree_AfterLabelEdit", Tree, new NodeLabelEditEventArgs(Tree.Nodes[0].Nodes[0], "1.震屏"));
                // Snapshot of every track's properties after the edits, compared with the reloaded
                // file at the end.
                var edited = shown.Select(i => Dump(Select(Tree.Nodes[0].Nodes[i]))).ToArray();

                // Undo a create; delete the second track, undo and redo that (Ctrl+Z / Ctrl+Y).
                Create("PlayClipTrack");
                // The undo removes the PlayClipTrack just created, so the count is back to
                // types.Length and the rename is kept.
                Key(Keys.Control | Keys.Z);
                var labels = Labels();
                Assert.Equal("1.震屏", labels[0]);
                Assert.Equal(types.Length, labels.Length);
                Tree.SelectedNode = Tree.Nodes[0].Nodes[1];
                TreeMenu("删除轨迹(&D)").PerformClick();
                // The delete removes just the second track.
                Assert.Equal(labels.Where((l, i) => i != 1), Labels());
                Key(Keys.Control | Keys.Z);
                Assert.Equal(labels, Labels());
                Key(Keys.Control | Keys.Y);
                // Redo deletes the second track again.
                Assert.Equal(labels.Length - 1, Labels().Length);
                // This last undo restores the deleted track, so the saved file holds all tracks,
                // matching labels.
                Key(Keys.Control | Keys.Z);

                EditorApp.Call("saveFile", path);
                NewCe();
                EditorApp.Call("openFile", path);
                Assert.Equal(labels, Labels());
                // Every property edited above, the rename included, must survive the save and
                // load.
                Assert.Equal(edited, shown.Select(i => Dump(Select(Tree.Nodes[0].Nodes[i]))).ToArray());
            });
        }

        [Fact]
        public void J55_DroppingTheParameterButtonsPlacesTheParameterNodes()
        {
            EditorApp.Run(f =>
            {
                NewCe();
                var view = EditorUI.Singleton.mainView;
                // A point a third across and three quarters down the view, in client coordinates.
                var client = new Point(view.Width / 3, view.Height * 3 / 4);
                // Drag events carry screen coordinates, while screenToWorld takes client ones. The
                // world point is where each parameter node is expected to land.
                Point screen = view.PointToScreen(client);
                var world = (object[])Lua.app.cameraController.screenToWorld(client.X, client.Y);
                foreach (var name in new[] { "SourceModel", "SourcePos", "TargetModel", "TargetPos" })
                {
                    var button = EditorUI.Singleton.toolStrip.Items.Cast<ToolStripItem>().First(i => i.Text == name);
                    // What ToolStripItem.DoDragDrop hands over: the item under the ToolStripItem format.
                    var data = new DataObject();
                    // The format key is the type's full name, which is what ToolStripItem drags
                    // use.
                    data.SetData(typeof(ToolStripItem).ToString(), button);
                    // Copy is allowed and the effect starts as None, so DragEnter has to set Copy
                    // itself.
                    var e = new DragEventArgs(data, 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.None);
                    Do("mainView_DragEnter", view, e);
                    Assert.Equal(DragDropEffects.Copy, e.Effect);
                    Do("mainView_DragDrop", view, e);

                    // The drop adds a Params entry named after the button. The Model buttons
                    // create ModelNode, the Pos buttons a plain Node.
                    dynamic node = Lua.app.editor.Params[name];
                    Assert.Equal(name.EndsWith("Model") ? "ModelNode" : "Node", (string)node.ClassName);
                    // Only X and Z are checked against the point under the cursor, to 6 decimal
                    // places.
                    Assert.Equal((double)world[0], (double)node.TranslationX, 6);
                    Assert.Equal((double)world[2], (double)node.TranslationZ, 6);
                }
                // The TargetModel node takes its mesh from the setting's TargetModelFile, with
                // null compared as empty.
                Assert.Equal((string)Lua.app.setting.TargetModelFile ?? "", (string)Lua.app.editor.Params.TargetModel.MeshFile);
            });
        }

        [Fact]
        public void J56_ThePreviewSceneIsLoadedFromTheChosenFile()
        {
            // A scene is taken only from inside the program's folder (whose name ends in a
            // separator in the program, though not in the test host).
            string folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
            // The scene file has to lie inside folder; the finally below removes it even when an
            // assertion fails.
            string file = Path.Combine(folder, "ce9-preview.effect");
            try
            {
                EditorApp.Run(f =>
                {
                    // An effect saved by the engine's effect editor.
                    dynamic effects = Lua.app.createObject("EffectEditor");
                    effects.newNode();
                    effects.save(file);
                    NewCe();
                    // What buttonScene_Click does with the file its dialog gave.
                    string rel = UIFilenameEditor.GetRelativePath(folder, file);
                    Lua.app.editor.setSceneFile(rel);
                    // The editor keeps the relative name and loads the scene, whose root is an
                    // EffectNode.
                    Assert.Equal("ce9-preview.effect", (string)Lua.app.editor.SceneFile);
                    Assert.Equal("EffectNode", (string)Lua.app.editor.Scene.ClassName);
                });
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void NextTrackIsKeptByIdAndOnlyNamesATrackOfTheDocument()
        {
            EditorApp.Run(f =>
            {
                NewCe();
                Create("CameraShakeTrack");
                Create("CEFileTrack");
                var grid = Select(Tree.Nodes[0].Nodes[0]);
                var next = TypeDescriptor.GetProperties(grid)["NextTrackID"];
                // 2 is the id of the CEFileTrack, which is a track of this document, so the value
                // is kept.
                next.SetValue(grid, 2);
                Assert.Equal(2, next.GetValue(grid));
                next.SetValue(grid, 7);
                // No track has id 7, so the value reads back as 0.
                Assert.Equal(0, next.GetValue(grid));
                next.SetValue(grid, 2);
                Tree.SelectedNode = Tree.Nodes[0].Nodes[1];
                TreeMenu("删除轨迹(&D)").PerformClick();
                // Deleting the referenced track clears NextTrackID, and undoing the delete
                // restores 2.
                Assert.Equal(0, next.GetValue(grid));
                Key(Keys.Control | Keys.Z);
                Assert.Equal(2, next.GetValue(grid));
            });
        }

        [Fact]
        public void PastedTrackGetsANewIdAfterTheSelectedOneAndOnlyTracksArePasted()
        {
            EditorApp.Run(f =>
            {
                NewCe();
                Create("ModelAppearanceTrack");
                Create("CEFileTrack");
                Create("CEFileTrack");
                dynamic root = Lua.app.editor.Root;
                // The first child, ModelAppearanceTrack, is given a distinct translation so the
                // copy can be recognised.
                dynamic first = root.Children[1];
                first.Transform.TranslationX = 5;
                // paste(): what the clipboard gave, rebuilt, pasted on the selected track.
                dynamic copy = Lua.cc.StreamObject.createFromBinaryString((string)first.saveToBinaryString());
                copy.SpriteFrameFiles = null;
                Lua.app.editor.commandCopyNode(copy, first);
                // The pasted track gets id 4, one past the highest id, and is placed right after
                // the track it was pasted on.
                Assert.Equal(new[] { "1.ModelAppearanceTrack", "4.ModelAppearanceTrack", "2.CEFileTrack", "3.CEFileTrack" }, Labels());
                // The copy keeps the translation of 5.
                Assert.Equal(5.0, (double)root.Children[2].Transform.TranslationX);
                // EqualsObject against the original's Transform is false, so the pasted track does
                // not share the original's Transform.
                Assert.False((bool)root.Children[2].Transform.EqualsObject(first.Transform));

                // Pasting the whole root and creating a CombineEffect track both add nothing:
                // there are still four tracks.
                Lua.app.editor.commandCopyNode(Lua.cc.StreamObject.createFromBinaryString((string)root.saveToBinaryString()), first);
                Lua.app.editor.commandCreateTrack("CombineEffect");
                Assert.Equal(4, Labels().Length);
            });
        }
    }
}
