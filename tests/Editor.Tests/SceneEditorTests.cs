/*
 * Tests of the scene plugin, each run inside the editor's form through EditorApp.Run. A test
 * builds a scene from the File > New menu, then drives toolbar buttons, the property grid and the
 * main view's protected mouse and key handlers. It checks the Lua-side map and the node tree,
 * often after saving to a temp file and opening that file again. Modal dialogs are answered by
 * WithDialogs, which hooks Application.Idle while a step runs and hands each newly shown form to
 * the next answer in turn. SaveAs and Open call the form's saveFile and openFile, then set
 * mFileName, so a later click on the Save menu item writes to the same file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Editor.EditorCore;
using Editor.Plugins.NodeEditor.Nodes;
using Xunit;

namespace Editor.Tests
{
    /// <summary>
    /// The scene plugin (场景, .scene) driven through the shown EditorForm. The modal dialogs its
    /// handlers open (the new-scene dialog, the height-map file dialog and message boxes) are
    /// answered from an Application.Idle hook on the UI thread, which fills in the dialog's
    /// controls and clicks its button as the user would.
    /// </summary>
    public class SceneEditorTests
    {
        /// <summary>
        /// The active plugin's Lua editor object, read again on every access; after a cancelled
        /// new-scene dialog it is null, as J48 checks.
        /// </summary>
        static dynamic Editor { get { return EditorGlobal.Singleton.global.app.editor; } }
        /// <summary>
        /// The first top-level tree entry; this throws when the tree is empty.
        /// </summary>
        static TreeNode Root { get { return EditorUI.Singleton.tree.Nodes[0]; } }

        // Runs step and answers the modal dialogs it opens, in order, each once it is shown.
        static void WithDialogs(Action step, params Action<Form>[] answers)
        {
            // next indexes answers, and last remembers the dialog already answered, so repeated
            // Idle events while that dialog stays open do not answer it twice.
            int next = 0;
            Form last = null;
            EventHandler idle = (s, e) =>
            {
                // The candidate is the last visible open form that is not the editor's main form,
                // so a dialog opened over another one is picked first.
                Form dlg = Application.OpenForms.Cast<Form>().LastOrDefault(x => x != EditorApp.Form && x.Visible);
                // Once every answer has been used, any further dialog is left alone.
                if (dlg != null && dlg != last && next < answers.Length)
                {
                    last = dlg;
                    answers[next++](dlg);
                }
            };
            // The hook must be attached before step runs, because step blocks in the dialog's
            // modal loop, and Idle is raised from inside that loop.
            Application.Idle += idle;
            // finally detaches the hook even when the step throws, so it cannot answer dialogs
            // belonging to a later test.
            try { step(); }
            finally { Application.Idle -= idle; }
            // This fails when fewer dialogs appeared than answers were given.
            Assert.Equal(answers.Length, next);
        }

        static Action<Form> Sizes(params string[] sizes)
        {
            // The boxes are filled by name in this order, so Sizes("640", "480", "32", "16") sets
            // scene width, scene height, tile width and tile height; with fewer strings, the
            // remaining boxes keep their values.
            string[] names = { "numericSceneWidth", "numericSceneHeight", "numericTileWidth", "numericTileHeight" };
            return d =>
            {
                for (int i = 0; i < sizes.Length; i++) d.Controls[names[i]].Text = sizes[i];
                ((Button)d.Controls["buttonOK"]).PerformClick();
            };
        }

        /// <summary>
        /// This clicks the form's CancelButton and throws if the form has none.
        /// </summary>
        static readonly Action<Form> Cancel = d => d.CancelButton.PerformClick();

        // A file dialog: the file name typed into its name box, then its accept button.
        static Action<Form> FileName(string path)
        {
            return d =>
            {
                // The file dialog's name box is taken to be its first ComboBox with the DropDown
                // style.
                d.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                ((IButtonControl)d.AcceptButton).PerformClick();
            };
        }

        /// <summary>
        /// Closes the form; here it answers the second dialog that follows the height-map file
        /// dialog.
        /// </summary>
        static readonly Action<Form> Close = d => d.Close();

        static void NewScene(params Action<Form>[] answers)
        {
            // The 场景 entry under File > New; clicking it opens the new-scene dialog, which the
            // answers fill in.
            var item = (ToolStripMenuItem)EditorApp.Field<ToolStripMenuItem>("newToolStripMenuItem").DropDownItems["场景"];
            WithDialogs(() => item.PerformClick(), answers);
        }

        static ToolStripItem Tool(object tagOrText)
        {
            // Node-type buttons carry their Type in Tag, while other buttons are matched by Text;
            // First throws when nothing matches.
            return EditorUI.Singleton.toolStrip.Items.Cast<ToolStripItem>().First(i => Equals(i.Tag, tagOrText) || Equals(i.Text, tagOrText));
        }

        static void AddNode(Type type)
        {
            // The root is selected first, so the node tool acts on it.
            EditorUI.Singleton.tree.SelectedNode = Root;
            Tool(type).PerformClick();
        }

        static void SetProperty(string name, object value)
        {
            // Writes through the TypeDescriptor of the grid's selected object; an unknown name
            // gives a null descriptor and the call throws.
            object obj = EditorUI.Singleton.propertyGrid.SelectedObject;
            TypeDescriptor.GetProperties(obj)[name].SetValue(obj, value);
        }

        static object GetProperty(string name)
        {
            object obj = EditorUI.Singleton.propertyGrid.SelectedObject;
            return TypeDescriptor.GetProperties(obj)[name].GetValue(obj);
        }

        static void Raise(string handler, EventArgs e)
        {
            // Calls Control's protected On* method on the main view by reflection, so the view's
            // overrides run without a real window message.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(EditorUI.Singleton.mainView, new object[] { e });
        }

        static void Drag(int x0, int y0, int x1, int y1)
        {
            // A drag is a press at the start, a single move straight to the end with a click count
            // of 0, and a release at the end.
            Raise("OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x0, y0, 0));
            Raise("OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x1, y1, 0));
            Raise("OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
        }

        static string TempFile(string ext)
        {
            // The "N" format gives 32 hex digits with no dashes, so each call yields a new file
            // name.
            return Path.Combine(Path.GetTempPath(), "scene-" + Guid.NewGuid().ToString("N") + ext);
        }

        static HashSet<string> Obstacles()
        {
            // The keys ("col,row") of the map's obstacle set, walked with Lua's next.
            var set = new HashSet<string>();
            // next is Lua's global next: it returns the pair after the key r[0], starting from
            // null, and returns null after the last key.
            dynamic next = EditorGlobal.Singleton.global.next, tiles = Editor.Root.Map.Obstacles;
            for (dynamic r = next.Call(tiles, null); r != null; r = next.Call(tiles, r[0])) set.Add((string)r[0]);
            return set;
        }

        static void SaveAs(string path)
        {
            // What Save As does once its file dialog returns the name.
            Assert.True((bool)EditorApp.Call("saveFile", path));
            // mFileName is set by reflection, as the dialog path would set it, so the Save menu
            // item then writes to this path.
            typeof(EditorForm).GetProperty("mFileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(EditorApp.Form, path);
        }

        static void Open(string path)
        {
            // What Open does once its file dialog returns the name.
            EditorApp.Call("openFile", path);
            typeof(EditorForm).GetProperty("mFileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(EditorApp.Form, path);
        }

        /// <summary>
        /// These are the types inserted in J8; after reopening, each comes back named with its Name
        /// followed by "1".
        /// </summary>
        static readonly Type[] NodeTypes = { typeof(Node), typeof(Scene), typeof(AIModelNode), typeof(ModelNode), typeof(Billboard2DNode),
            typeof(Billboard3DNode), typeof(EffectFileNode), typeof(SoundSourceNode), typeof(SphericalCameraNode) };

        static string[] Children()
        {
            // Each root child as "text:ClassName", for example "Scene1:Scene".
            return Root.Nodes.Cast<TreeNode>().Select(n => n.Text + ":" + (string)((dynamic)n.Tag).ClassName).ToArray();
        }

        [Fact]
        public void J8_J10_SaveAsOpenAndSaveASceneWithEveryNodeType()
        {
            string file = TempFile(".scene");
            EditorApp.Run(f =>
            {
                // A 64 x 32 scene with 2 x 2 tiles gives 32 columns and 32 / 2 = 16 rows, which is
                // checked after reopening.
                NewScene(Sizes("64", "32", "2", "2"));
                // The nodes are put in by the engine: the grid wrappers of the effect-side types
                // read properties that the effect issue adds.
                foreach (Type t in NodeTypes) Editor.Root.insertChild(Editor.createNode(t.Name));
                // Selecting the root puts the scene's own properties in the grid for the
                // SetProperty calls.
                EditorUI.Singleton.tree.SelectedNode = Root;
                SetProperty("FogMode", FogMode.FOG_EXP);
                SetProperty("FogColor", Color.FromArgb(255, 255, 0, 0));
                SetProperty("FogEnd", 250f);
                SetProperty("HeightMap", "maps\\a.hmap");
                SaveAs(file);

                Open(file);
                // The children come back in insertion order, each with the suffix 1.
                Assert.Equal(NodeTypes.Select(t => t.Name + "1:" + t.Name), Children());
                Assert.Equal(new object[] { FogMode.FOG_EXP, Color.FromArgb(255, 255, 0, 0), 250f, "maps\\a.hmap" },
                    new[] { "FogMode", "FogColor", "FogEnd", "HeightMap" }.Select(GetProperty));
                Assert.Equal(16.0, (double)Editor.Root.Map.Rows);

                SetProperty("FogStart", 7f);
                // After Open, mFileName holds file, so this click saves FogStart into it; the
                // second Run reads it back in a fresh editor.
                EditorApp.Field<ToolStripMenuItem>("saveToolStripMenuItem").PerformClick();
            });
            EditorApp.Run(f =>
            {
                Open(file);
                Assert.Equal(7f, GetProperty("FogStart"));
            });
            File.Delete(file);
        }

        [Fact]
        public void J49_HeightMapOfTheSelectedNodeIsWrittenToAnHmapFile()
        {
            // The .hmap name is unique, and it sits in the test host's base folder.
            string dir = AppDomain.CurrentDomain.BaseDirectory, path = Path.Combine(dir, "scene-" + Guid.NewGuid().ToString("N") + ".hmap");
            // The file goes to the path relative to the exe folder. The test host's BaseDirectory
            // has no trailing '/', so that relative path starts with the folder's own name.
            string written = Path.Combine(dir, UIFilenameEditor.GetRelativePath(dir, path));
            // The folder of the relative-path target may not exist yet, so it is created first.
            Directory.CreateDirectory(Path.GetDirectoryName(written));
            try
            {
                EditorApp.Run(f =>
                {
                    NewScene(Sizes("320", "320", "32", "32"));
                    AddNode(typeof(Node));
                    // Node1 sits at x 48, height 5, z -80 on a 320 x 320 map.
                    SetProperty("位置", new Vector3(48, 5, -80));
                    EditorUI.Singleton.tree.SelectedNode = Root;
                    // The height-map tool runs with the root selected; the first answer types path
                    // into the file dialog, and the second closes the dialog that follows.
                    WithDialogs(() => Tool("创建高度图").PerformClick(), FileName(path), Close);
                });
                // 10 x 10 cells over the map, centred on the root; the node stands in cell (6, 2).
                string[] lines = File.ReadAllLines(written);
                // 320 / 32 = 10 cells on each side; line index 1 holds the size, and the value
                // rows start at index 4.
                Assert.Equal("size 10 10", lines[1]);
                // Invariant culture keeps the '.' decimal separator parsing the same under any
                // locale.
                double[][] rows = lines.Skip(4).Select(l => l.Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray()).ToArray();
                // The values fit a grid centred on the root: (48 + 160) / 32 = 6.5 gives column 6
                // and (-80 + 160) / 32 = 2.5 gives row 2; the sum check proves that no other cell
                // holds height.
                Assert.Equal(5.0, rows[2][6]);
                Assert.Equal(5.0, rows.SelectMany(r => r).Sum());
            }
            finally
            {
                File.Delete(written);
            }
        }

        [Fact]
        public void HeightMapOutsideTheEditorFolderIsRefused()
        {
            // A file in the system temp folder, which lies outside the editor's folder.
            string path = TempFile(".hmap");
            EditorApp.Run(f =>
            {
                NewScene(Sizes("64", "64", "1", "1"));
                WithDialogs(() => Tool("创建高度图").PerformClick(), FileName(path), Close);
            });
            // The tool must not have created the file.
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void J50_HideObstaclesButtonHidesAndShowsBothOverlays()
        {
            EditorApp.Run(f =>
            {
                NewScene(Sizes("64", "64", "1", "1"));
                dynamic map = Editor.MapEditor;
                // The button toggles, so a second click must restore both overlays.
                Tool("隐藏障碍块").PerformClick();
                Assert.Equal(new[] { false, false }, new bool[] { map.ObstacleNode.isVisible(), map.GridNode.isVisible() });
                Tool("隐藏障碍块").PerformClick();
                Assert.Equal(new[] { true, true }, new bool[] { map.ObstacleNode.isVisible(), map.GridNode.isVisible() });
            });
        }

        [Fact]
        public void J51_ObstacleToolPaintsTheTilesUnderTheMouseSavedAndReadBack()
        {
            string file = TempFile(".scene");
            EditorApp.Run(f =>
            {
                // 63 x 63 tiles of 1 x 1; Home puts the map's centre tile (31, 31) under the view's centre.
                NewScene(Sizes("63", "63", "1", "1"));
                // Home goes through the view's own OnKeyDown handler.
                Raise("OnKeyDown", new KeyEventArgs(Keys.Home));
                Tool("障碍块").PerformClick();
                // The pixel at the view's centre, over tile (31, 31) after Home.
                int x = EditorUI.Singleton.mainView.Width / 2, y = EditorUI.Singleton.mainView.Height / 2;
                // An 80-pixel stroke to the right, which should paint several tiles in a row.
                Drag(x, y, x + 80, y);
                HashSet<string> painted = Obstacles();
                // Keys take the form "col,row".
                Assert.Contains("31,31", painted);
                Assert.True(painted.Count > 1);
                SaveAs(file);

                Open(file);
                // The reopened map must hold exactly the same keys.
                Assert.Equal(painted, Obstacles());
                // A stroke that starts on an obstacle clears.
                Tool("障碍块").PerformClick();
                // A zero-length stroke on the already painted tile (31, 31) must remove only that
                // tile.
                Drag(x, y, x, y);
                Assert.Equal(painted.Count - 1, Obstacles().Count);
            });
            File.Delete(file);
        }

        [Fact]
        public void J48_NewSceneMakesTheMapOfTheTypedSizesAndCancelMakesNothing()
        {
            EditorApp.Run(f =>
            {
                NewScene(Sizes("640", "480", "32", "16"));
                dynamic map = Editor.Root.Map;
                // 640 / 32 = 20 columns and 480 / 16 = 30 rows.
                Assert.Equal(new double[] { 640, 480, 32, 16, 20, 30 },
                    new double[] { map.SceneWidth, map.SceneHeight, map.TileWidth, map.TileHeight, map.Columns, map.Rows });
                Assert.Equal("Scene", (string)((dynamic)Root.Tag).ClassName);

                // After a cancel there is no document, so the tree is empty and Editor is null.
                NewScene(Cancel);
                Assert.Empty(EditorUI.Singleton.tree.Nodes);
                Assert.Null(Editor);
            });
        }
    }
}
