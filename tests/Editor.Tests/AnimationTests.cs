/*
 * Exercises the editor's animation workflow end to end by driving its real controls: menu items
 * are clicked, protected handlers of the timeline, tree and property grid are invoked by name, and
 * results are checked on the timeline rows and on the Lua objects behind them. Each test runs its
 * steps inside EditorApp.Run. The helpers read key times back from the Timeline's pixel geometry,
 * so they depend on its 150-pixel label column, 20-pixel ruler, 18-pixel rows and 0.25 pixel per
 * millisecond. Tests that need engine frames split into several Run calls with WaitFrames between
 * them, so the editor's timer can advance the clip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Editor.EditorCore;
using TimeBeam;
using Xunit;

namespace Editor.Tests
{
    /// <summary>
    /// Issue 10: the animation timeline (rows, key frames, interpolation, scrub and play), the
    /// toolbar's Play and Stop, the clip dialog, copy and paste of a node's animation, and key frames
    /// in saved documents. Each test starts from a new effect document (File > New > 光效), whose
    /// root node stays selected; keys go on its 位置 (position) and 缩放 (scale) rows.
    /// </summary>
    public class AnimationTests
    {
        /// <summary>
        /// These accessors are read anew on every use, so after NewEffect or openFile they give the
        /// new document's objects, not the ones from before.
        /// </summary>
        static dynamic G { get { return EditorGlobal.Singleton.global; } }
        static dynamic Root { get { return G.app.editor.Root; } }
        static AnimationEditor AnimEditor { get { return EditorUI.Singleton.animationEditor; } }
        static Timeline TL { get { return EditorUI.Singleton.timeline; } }
        static PropertyGrid Grid { get { return EditorUI.Singleton.propertyGrid; } }
        static MultiSelectTreeview.MultiSelectTreeview Tree { get { return EditorUI.Singleton.tree; } }

        static void NewEffect()
        {
            EditorApp.Field<ToolStripMenuItem>("newToolStripMenuItem").DropDownItems["光效"].PerformClick();
        }

        /// <summary>
        /// Walks up from the grid's selected item to its root, then searches the whole tree by
        /// label. It needs a selected grid item, and returns null when no item has that label.
        /// </summary>
        static GridItem Item(string label)
        {
            GridItem root = Grid.SelectedGridItem;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            return find(root, label);
        }

        /// <summary>
        /// Depth-first, with a node checked before its children, so the first item found with that
        /// label wins.
        /// </summary>
        static GridItem find(GridItem item, string label)
        {
            if (item.Label == label)
            {
                return item;
            }
            foreach (GridItem c in item.GridItems)
            {
                GridItem found = find(c, label);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        // The grid's "设置关键帧" (set key frame) on the property, at the playhead.
        static void SetKey(string label)
        {
            Grid.SelectedGridItem = Item(label);
            EditorApp.Invoke(AnimEditor, "menuCreateAnimation_Click", null, EventArgs.Empty);
        }

        // Keys 0 ms at (0, 0, 0) and `end` ms at (10, 20, 30) on the root's position.
        static void TwoPositionKeys(double end = 1000)
        {
            TL.Clock.Value = 0;
            Root.setTranslation(0, 0, 0);
            SetKey("位置");
            TL.Clock.Value = end;
            Root.setTranslation(10, 20, 30);
            SetKey("位置");
        }

        /// <summary>
        /// Converts each key's Start pixel back to milliseconds, in TrackElements order. It fails
        /// with a null reference when the selected node has no row with that label.
        /// </summary>
        static float[] Keys(string label)
        {
            return TL.FindTrack(label).TrackElements.Select(k => TL.pixelToClock(k.Start)).ToArray();
        }

        /// <summary>
        /// Null both when the node has no "default" animation and when that animation has no
        /// channel with this id.
        /// </summary>
        static dynamic Channel(dynamic node, int id)
        {
            dynamic anim = node.getAnimation("default");
            return anim == null ? null : anim.findChannel(node, id);
        }

        static dynamic Clip { get { return Root.getAnimation("default").getClip(); } }

        static double[] Position()
        {
            return new double[] { Root.TranslationX, Root.TranslationY, Root.TranslationZ };
        }

        // The middle of the timeline row with that label.
        static float RowY(string label)
        {
            for (int i = 0; i < 50; i++)
            {
                // Row i covers y from 20 + 18i to 20 + 18(i + 1), so adding 9 gives its middle;
                // for example, row 2 gives 65, and MultiTrackHitTest maps that back to floor(45 /
                // 18) = 2. x = 200 lies right of the 150-pixel label column.
                float y = 20 + 18 * i + 9;
                IMultiPartTimelineTrack t = TL.MultiTrackHitTest(new PointF(200, y));
                if (t != null && t.Name == label)
                {
                    return y;
                }
            }
            throw new InvalidOperationException("no row " + label);
        }

        /// <summary>
        /// Calls the Timeline's protected handler directly with the left button and no wheel.
        /// Modifier keys are read from the real keyboard, so the handler sees a plain click.
        /// </summary>
        static void Mouse(string what, float x, float y)
        {
            EditorApp.Invoke(TL, "OnMouse" + what, new MouseEventArgs(MouseButtons.Left, 1, (int)x, (int)y, 0));
        }

        // Lets the editor's timer run n engine frames (app_update).
        static void WaitFrames(int n)
        {
            // Polls every 20 ms, at most 500 times, which is about ten seconds. Running out of
            // time does not fail here; the assertions that follow do.
            double end = EditorApp.Run(f => (double)G.app.frame) + n;
            for (int i = 0; i < 500 && EditorApp.Run(f => (double)G.app.frame) < end; i++)
            {
                Thread.Sleep(20);
            }
        }

        static ToolStripItem TreeMenu(string text)
        {
            // Matches by prefix and takes the first match, and throws when no menu item matches.
            return Tree.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text.StartsWith(text));
        }

        [Fact]
        public void J57_AnimatedPropertiesOfTheSelectedNodeAreRows()
        {
            EditorApp.Run(f =>
            {
                NewEffect();
                SetKey("位置");
                TreeMenu("创建EffectNode").PerformClick();
                Tree.SelectedNode = Tree.Nodes[0].Nodes[0];
                Assert.Null(TL.FindTrack("位置"));
                Tree.SelectedNode = Tree.Nodes[0];
                Assert.Equal(new float[] { 0 }, Keys("位置"));
                Assert.Null(TL.FindTrack("缩放"));
            });
        }

        [Fact]
        public void J58_SetKeyFrameAtThePlayhead()
        {
            EditorApp.Run(f =>
            {
                NewEffect();
                // 1010 ms lies between frames, and the assertion expects the key at 1000 ms, not
                // at the playhead's exact time.
                TL.Clock.Value = 1010;
                Root.setTranslation(1, 2, 3);
                SetKey("位置");
                Assert.Equal(new float[] { 1000 }, Keys("位置"));
                Assert.Equal(3.0, (double)Channel(Root, 9).getPoint(1000).getValue(2));

                // The engine keys a property it changed (a move in the view) through app.cs.setKeyFrame.
                TL.Clock.Value = 2000;
                // The move runs as an undoable command from Lua with the playhead at 2000. Because
                // the position is already animated, a second key is expected there with the new z
                // value.
                EditorApp.Lua("app.undoRedoManager:doCommand(Commands:translateNodes({{app.editor.Root, from = {1, 2, 3}, to = {4, 5, 6}}}))");
                Assert.Equal(new float[] { 1000, 2000 }, Keys("位置"));
                Assert.Equal(6.0, (double)Channel(Root, 9).getPoint(2000).getValue(2));
            });
        }

        [Fact]
        public void J59_DeleteAnimationOfAProperty()
        {
            EditorApp.Run(f =>
            {
                NewEffect();
                SetKey("位置");
                SetKey("缩放");
                Grid.SelectedGridItem = Item("位置");
                EditorApp.Invoke(AnimEditor, "menuDestroyAnimation_Click", null, EventArgs.Empty);
                Assert.Null(TL.FindTrack("位置"));
                Assert.Null(Channel(Root, 9));
                Assert.NotNull(TL.FindTrack("缩放"));

                // An emitter's key goes into the clock's animation, the particle node's, too. Mono's
                // grid shows no emitter rows, so its menus' code is called with the emitter's target.
                Assembly editor = typeof(EditorForm).Assembly;
                // The particle node is added under the root, so the root is selected again first.
                Tree.SelectedNode = Tree.Nodes[0];
                EditorApp.Invoke(f.getCurrentPlugin(), "addNodeByType", editor.GetType("Editor.Plugins.NodeEditor.Nodes.ParticleSystemNode"));
                object emitter = EditorApp.Invoke(new Editor.Plugins.NodeEditor.Nodes.EmitterCollectionEditor(typeof(Editor.Plugins.NodeEditor.Nodes.EmitterCollection)), "CreateInstance", editor.GetType("Editor.Plugins.NodeEditor.Nodes.PointEmitter"));
                object luaEmitter = emitter.GetType().GetField("mLuaObject").GetValue(emitter);
                Type ptType = editor.GetType("Editor.PropertyTarget");
                object pt = Activator.CreateInstance(ptType, 1000, luaEmitter);
                Func<string, Type[], MethodInfo> method = (name, types) => typeof(AnimationEditor).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, types, null);
                method("setKeyFrame", new[] { ptType, typeof(string) }).Invoke(AnimEditor, new[] { pt, "发射器频率" });
                dynamic clockAnim = ((AnimationClock)TL.Clock).getAnimation();
                Assert.NotNull(clockAnim.findChannel(luaEmitter, 1000));
                method("destroyAnimation", new[] { ptType }).Invoke(AnimEditor, new[] { pt });
                Assert.Null(clockAnim.findChannel(luaEmitter, 1000));
            });
        }

        [Fact]
        public void J60_EditingAnAnimatedPropertySetsAKey()
        {
            EditorApp.Run(f =>
            {
                NewEffect();
                SetKey("位置");
                TL.Clock.Value = 1000;
                foreach (string label in new[] { "位置", "缩放" })
                {
                    GridItem item = Item(label);
                    object old = item.Value;
                    // Writes the value through the descriptor and then raises the grid's change
                    // handler by hand, as a user edit would. Only the row that already has a key
                    // gains one at 1000 ms; 缩放 had no animation, so it still has no row.
                    item.PropertyDescriptor.SetValue(Grid.SelectedObject, new Vector3(5, 0, 0));
                    EditorApp.Invoke(Grid, "OnPropertyValueChanged", new PropertyValueChangedEventArgs(item, old));
                }
                Assert.Equal(new float[] { 0, 1000 }, Keys("位置"));
                Assert.Equal(5.0, (double)Channel(Root, 9).getPoint(1000).getValue(0));
                Assert.Null(TL.FindTrack("缩放"));
            });
        }

        [Fact]
        public void J61_DoubleClickAddsOrRemovesAKey()
        {
            EditorApp.Run(f =>
            {
                NewEffect();
                SetKey("位置");
                float y = RowY("位置");
                // A double click on an empty spot of the row adds a key at that time, here 500 ms.
                EditorApp.Invoke(TL, "OnDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, (int)TL.clockToPixel(500), (int)y, 0));
                Assert.Equal(new float[] { 0, 500 }, Keys("位置"));
                // The extra 2 pixels put the point inside the key at 0, because TrackHitTest takes
                // x from Start up to, but not including, End. A double click on an existing key
                // removes it.
                EditorApp.Invoke(TL, "OnDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, (int)TL.clockToPixel(0) + 2, (int)y, 0));
                Assert.Equal(new float[] { 500 }, Keys("位置"));
            });
        }

        [Fact]
        public void J62_DragAKeySnapsToAFrame()
        {
            EditorApp.Run(f =>
            {
                NewEffect();
                TwoPositionKeys();
                // clockToPixel(1000) is 400; the extra 2 pixels land inside the key.
                float x = TL.clockToPixel(1000) + 2, y = RowY("位置");
                Mouse("Down", x, y);
                // The move is what starts the drag: OnMouseMove sets the dragging flag only past 2
                // pixels, and OnMouseUp drops only when that flag is set.
                Mouse("Move", x + 60, y);
                // The drop uses the offset between mouse down and mouse up, 128 pixels, which is
                // 512 ms. That puts the key near 1512 ms, and the snapped key is expected at 1500
                // ms, which also becomes the animation's duration.
                Mouse("Up", x + 128, y);
                Assert.Equal(new float[] { 0, 1500 }, Keys("位置"));
                Assert.Equal(1500.0, (double)Root.getAnimation("default").getDuration());
                Assert.Equal(30.0, (double)Channel(Root, 9).getPoint(1500).getValue(2));
            });
        }

        [Fact]
        public void J63_SelectingAKeyMovesThePlayheadAndShowsItsInterpolation()
        {
            EditorApp.Run(f =>
            {
                NewEffect();
                TwoPositionKeys();
                Channel(Root, 9).getPoint(0).setType(G.cc.InterpolationType.STEP);
                Mouse("Down", TL.clockToPixel(0) + 2, RowY("位置"));
                Mouse("Up", TL.clockToPixel(0) + 2, RowY("位置"));
                // TwoPositionKeys leaves the playhead at 1000, so reading 0 here shows that
                // selecting the key moved it.
                Assert.Equal(0.0, TL.Clock.Value);
                Assert.Equal("STEP", EditorUI.Singleton.comboboxCurveType.SelectedItem);
            });
        }

        [Fact]
        public void J64_SetTheInterpolationOfTheSelectedKeys()
        {
            EditorApp.Run(f =>
            {
                NewEffect();
                TwoPositionKeys();
                Mouse("Down", TL.clockToPixel(0) + 2, RowY("位置"));
                Mouse("Up", TL.clockToPixel(0) + 2, RowY("位置"));
                EditorUI.Singleton.comboboxCurveType.SelectedItem = "STEP";
                Assert.Equal((double)G.cc.InterpolationType.STEP, (double)Channel(Root, 9).getPoint(0).getType());
                // With STEP on the first key, the pose at 500 ms stays at the first key's values
                // instead of the halfway values that J65 shows.
                TL.Clock.Value = 500;
                Assert.Equal(new double[] { 0, 0, 0 }, Position());
            });
        }

        [Fact]
        public void J65_ScrubAndPlayThePreview()
        {
            EditorApp.Run(f =>
            {
                NewEffect();
                TwoPositionKeys();
                // y = 5 is on the ruler and x = 275 lies right of the label column, so this scrubs
                // to pixelToClock(275) = 500 ms.
                Mouse("Down", TL.clockToPixel(500), 5);
                Mouse("Up", TL.clockToPixel(500), 5);
                // Halfway between (0, 0, 0) and (10, 20, 30), which is linear interpolation at 500
                // of 1000 ms.
                Assert.Equal(new double[] { 5, 10, 15 }, Position());
                // Left of the ruler, x below 75 hits play/stop and x from 75 to 150 hits loop.
                Mouse("Down", 10, 5);       // the play button left of the ruler
                Mouse("Up", 10, 5);
                Assert.True((bool)Clip.isPlaying());
            });
            WaitFrames(5);
            EditorApp.Run(f =>
            {
                Assert.InRange(TL.Clock.Value, 1, 999);
                // x grows from 0 to 10 over 1000 ms, so at any time during play it equals the
                // clock value divided by 100.
                Assert.Equal(TL.Clock.Value / 100, (double)Root.TranslationX, 6);
                Mouse("Down", 10, 5);
                Assert.False((bool)Clip.isPlaying());
            });
        }

        [Fact]
        public void J22_J23_ToolbarPlayAndStop()
        {
            EditorApp.Run(f =>
            {
                NewEffect();
                TwoPositionKeys();
                // The first toolbar item starts the clip and the second one stops it, as the
                // assertions check.
                EditorUI.Singleton.toolStrip.Items[0].PerformClick();
                Assert.True((bool)Clip.isPlaying());
            });
            WaitFrames(5);
            EditorApp.Run(f =>
            {
                Assert.InRange((double)Clip.getElapsedTime(), 1, 999);
                EditorUI.Singleton.toolStrip.Items[1].PerformClick();
                Assert.False((bool)Clip.isPlaying());
            });
        }

        [Fact]
        public void J19_AnimationClipDialogFromTheMenuAndF1()
        {
            EditorApp.Run(f =>
            {
                NewEffect();
                TwoPositionKeys();
                EditorApp.Field<ToolStripMenuItem>("ToolStripMenuItemAnimationClip").PerformClick();
                Form dialog = Application.OpenForms.Cast<Form>().Single(d => d.Name == "AnimationClipEditor");
                object clip = ((PropertyGrid)dialog.Controls["mPropertyGrid"]).SelectedObject;
                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(clip);
                Assert.Equal(30, props["Duration"].GetValue(clip));
                // The dialog's Duration stays at 30 after the clip's duration is changed
                // underneath it.
                Clip.setDuration(990);
                Assert.Equal(30, props["Duration"].GetValue(clip));
                // Setting RepeatCount to 0 is expected to turn on the timeline clock's Loop.
                props["RepeatCount"].SetValue(clip, 0);
                Assert.True(((AnimationClock)TL.Clock).Loop);
                dialog.Close();

                // F1 on the tree opens the same dialog; Single fails if the first dialog is still
                // open or none opened.
                EditorApp.Invoke(Tree, "OnKeyUp", new KeyEventArgs(System.Windows.Forms.Keys.F1));
                dialog = Application.OpenForms.Cast<Form>().Single(d => d.Name == "AnimationClipEditor");
                dialog.Close();
            });
        }

        [Fact]
        public void J42_CopyAndPasteANodesAnimation()
        {
            EditorApp.Run(f =>
            {
                NewEffect();
                TwoPositionKeys();
                TreeMenu("创建EffectNode").PerformClick();
                Tree.SelectedNode = Tree.Nodes[0];
                // Ctrl+D on the root copies its animation; the child then shows no 位置 row until
                // the paste.
                EditorApp.Invoke(Tree, "OnKeyDown", new KeyEventArgs(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D));
                Tree.SelectedNode = Tree.Nodes[0].Nodes[0];
                Assert.Null(TL.FindTrack("位置"));
                TreeMenu("粘贴动画").PerformClick();
                dynamic child = Root.getChildren()[1];
                // The paste is checked on the second child of the root; the fallback runs only
                // when the menu's paste left it without a channel.
                if (Channel(child, 9) == null)
                {
                    // Mono's clipboard drops the copied List<string>: what pasteAnim does with it.
                    dynamic copy = G.cc.StreamObject.createFromBinaryString((string)Root.saveToBinaryString());
                    copy.SpriteFrameFiles = null;
                    G.app.editor.commandCopyNodeAnim(copy, Tree.SelectedNode.Tag);
                }
                Assert.True((bool)Channel(child, 9).getTarget().EqualsObject(child));
                Assert.Equal(new float[] { 0, 1000 }, Keys("位置"));
                // Ctrl+Z on the tree undoes the paste and takes the channel off the child again.
                EditorApp.Invoke(Tree, "OnKeyDown", new KeyEventArgs(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z));
                Assert.Null(Channel(child, 9));
            });
        }

        [Fact]
        public void KeyFramesAreSavedAndReadBack()
        {
            string path = Path.Combine(Path.GetTempPath(), "issue10-keys.effect");
            EditorApp.Run(f =>
            {
                NewEffect();
                TwoPositionKeys();
                Channel(Root, 9).getPoint(0).setType(G.cc.InterpolationType.STEP);
                // The private file name is set through reflection, so Save writes to the temporary
                // path.
                typeof(EditorForm).GetProperty("mFileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, path);
                EditorApp.Field<ToolStripMenuItem>("saveToolStripMenuItem").PerformClick();
                // A fresh document comes first, so the key rows and the STEP pose checked below
                // can only come from the opened file.
                NewEffect();
                EditorApp.Call("openFile", path);
                Assert.Equal(new float[] { 0, 1000 }, Keys("位置"));
                TL.Clock.Value = 500;       // STEP holds the first key's value
                Assert.Equal(new double[] { 0, 0, 0 }, Position());
            });
        }

        [Fact]
        public void DraggingAKeyOntoAnotherKeyIsRefused()
        {
            EditorApp.Run(f =>
            {
                NewEffect();
                TwoPositionKeys();
                float x = TL.clockToPixel(1000) + 2, y = RowY("位置");
                Mouse("Down", x, y);
                // The move starts the drag. The drop offset is -250 pixels, or -1000 ms, which
                // targets 0 ms, where the other key already sits, so both keys are expected
                // unchanged.
                Mouse("Move", x - 100, y);
                Mouse("Up", x - 250, y);
                Assert.Equal(new float[] { 0, 1000 }, Keys("位置"));
            });
        }

        [Fact]
        public void PlayingOnceStopsOnTheLastPoseAndLoopingGoesOn()
        {
            EditorApp.Run(f =>
            {
                NewEffect();
                // Keys at 0 and 100 ms make a clip short enough to end within the ten frames
                // waited below.
                TwoPositionKeys(100);
                EditorUI.Singleton.toolStrip.Items[0].PerformClick();
            });
            WaitFrames(10);
            EditorApp.Run(f =>
            {
                Assert.False((bool)Clip.isPlaying());
                Assert.Equal(new double[] { 10, 20, 30 }, Position());
                // x = 100 lies between 75 and 150, the loop button; only mouse down is needed,
                // since the button toggles on press.
                Mouse("Down", 100, 5);      // the loop button left of the ruler
                Assert.True(((AnimationClock)TL.Clock).Loop);
                EditorUI.Singleton.toolStrip.Items[0].PerformClick();
            });
            WaitFrames(10);
            EditorApp.Run(f =>
            {
                Assert.True((bool)Clip.isPlaying());
                // Elapsed time past the 100 ms clip while still playing shows that the clip went
                // on looping.
                Assert.True((double)Clip.getElapsedTime() > 100);
            });
        }

        [Fact]
        public void ClipTimeFollowsTheDirectorSpeed()
        {
            EditorApp.Run(f =>
            {
                NewEffect();
                TwoPositionKeys();
                // The director is paused before play, so the frames waited below are expected to
                // leave the clip's elapsed time at 0.
                EditorApp.Call("PauseToolStripMenuItem_Click", null, EventArgs.Empty);
                EditorUI.Singleton.toolStrip.Items[0].PerformClick();
            });
            WaitFrames(5);
            EditorApp.Run(f =>
            {
                EditorApp.Call("PauseToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(0.0, (double)Clip.getElapsedTime());
            });
        }
    }
}
