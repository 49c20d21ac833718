/*
 * Drives the curve editor form through its private controls and its view's mouse handlers, and
 * checks the effect root's x position curve in the Lua engine. Each test first calls OpenOn or
 * NewAnimatedEffect, which closes any open CurveForm, so Form, View and Tree always resolve the
 * one open form. Px converts ms and values to view pixels with the view's own mapping, so points
 * have to be recomputed after a pan or zoom. Mouse and Drag feed press, move and release straight
 * to the view. Times, Values and Selected read the keys back. Hold writes Mono's keyboard state so
 * modifier checks see Ctrl or Alt, and WithKey always releases the key again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Editor.EditorCore.CurveEditor;
using Editor.Properties;
using Xunit;

namespace Editor.Tests
{
    /// <summary>
    /// Issue 11: the curve editor (CurveForm, CurveView). Each test starts from a new effect document
    /// (File > New > 光效) whose root node, still selected, has position keys at 0, 300 and 600 ms
    /// holding (0,0,0), (40,20,10) and (0,0,0); the curve editor is opened anew from 编辑 > 曲线编辑器
    /// and mostly shows the curve 位置_1 (the x component). The mouse reaches the view as the user's
    /// presses, drags and releases do, with Ctrl or Alt held in Mono's keyboard state.
    /// </summary>
    public class CurveEditorTests
    {
        static dynamic G { get { return EditorGlobal.Singleton.global; } }
        static dynamic Root { get { return G.app.editor.Root; } }
        /// <summary>
        /// Channel 9 is the one NewAnimatedEffect keys. X is that channel's curve, and its first
        /// component is the x value.
        /// </summary>
        static dynamic X { get { return Root.getAnimation("default").findChannel(Root, 9).getCurve(); } }

        /// <summary>
        /// SingleOrDefault gives null when no curve editor is open and throws if two are, hence the
        /// close in NewAnimatedEffect.
        /// </summary>
        static CurveForm Form { get { return Application.OpenForms.OfType<CurveForm>().SingleOrDefault(); } }
        static CurveView View { get { return Ctl<CurveView>("mCurveView"); } }
        static MultiSelectTreeview.MultiSelectTreeview Tree { get { return Ctl<MultiSelectTreeview.MultiSelectTreeview>("mCurveMultiSelectTreeview"); } }

        static T Ctl<T>(string name)
        {
            // Reads a private control of the open form. With no form open, GetValue on this
            // instance field throws.
            return (T)typeof(CurveForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        // A new effect document with the three position keys, and no curve editor open.
        static void NewAnimatedEffect()
        {
            if (Form != null)
            {
                // The old form is closed so the menu below opens a fresh one bound to the new
                // document.
                Form.Close();
            }
            EditorApp.Field<ToolStripMenuItem>("newToolStripMenuItem").DropDownItems["光效"].PerformClick();
            // Each pass sets the translation and then keys it, giving (0,0,0) at 0 ms, (40,20,10)
            // at 300 ms and (0,0,0) at 600 ms.
            EditorApp.Lua(@"local r = app.editor.Root
                  for i, ms in ipairs({0, 300, 600}) do
                      if i == 2 then r:setTranslation(40, 20, 10) else r:setTranslation(0, 0, 0) end
                      cc.AnimationUtils:setKeyFrame(r, 9, ms)
                  end");
        }

        // 编辑 > 曲线编辑器 on the new document, showing the curve of that name.
        static void OpenOn(string curve)
        {
            NewAnimatedEffect();
            EditorApp.Field<ToolStripMenuItem>("CurveToolStripMenuItem").PerformClick();
            // Nodes[0].Nodes[0] is the effect root's entry. Picking one of its children by text
            // shows that curve in the view.
            Tree.SelectedNode = Tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == curve);
        }

        static List<CsCurve> Curves()
        {
            // The view's private list of shown curves. Tests read index 0 as the curve being
            // edited.
            return (List<CsCurve>)typeof(CurveView).GetField("mCsCurves", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(View);
        }

        // Where the view shows a value at a time in ms.
        static Point Px(double ms, double value)
        {
            // The ms value is divided by AnimationFrameTime because the view's conversion works in
            // frames. It is rounded to a whole pixel, as a real mouse position would be.
            PointF p = View.convertKeyValueToPixelPoint((float)(ms / Settings.Default.AnimationFrameTime), (float)value);
            return new Point((int)Math.Round(p.X), (int)Math.Round(p.Y));
        }

        static void Mouse(string what, MouseButtons button, Point p)
        {
            // The click count is 1 for Down and Up and 0 for Move. The button stays set on moves,
            // as while it is held during a drag.
            EditorApp.Invoke(View, "OnMouse" + what, new MouseEventArgs(button, what == "Move" ? 0 : 1, p.X, p.Y, 0));
        }

        static void Drag(MouseButtons button, Point from, params Point[] to)
        {
            Mouse("Down", button, from);
            foreach (Point p in to)
            {
                Mouse("Move", button, p);
            }
            // The release is at the last move point, or at the start when there are no moves,
            // which makes a plain click.
            Mouse("Up", button, to.Length > 0 ? to[to.Length - 1] : from);
        }

        static Point Offset(Point p, int dx, int dy)
        {
            return new Point(p.X + dx, p.Y + dy);
        }

        /// <summary>Marks a key held in Mono's X11 keyboard state, which ModifierKeys reads (MainWindowTests.HoldControl for any key).</summary>
        static void Hold(Keys key, bool down)
        {
            Assembly forms = typeof(Control).Assembly;
            object driver = forms.GetType("System.Windows.Forms.XplatUI").GetField("driver", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // The keyboard object hangs off the driver and is read as either a static or an
            // instance field.
            object keyboard = driver.GetType().GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).GetValue(driver);
            byte[] keys = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(keyboard);
            // The table is indexed by the key code; a set high bit (0x80) marks the key as down,
            // and zero releases it.
            keys[(int)key] = (byte)(down ? 0x80 : 0);
        }

        static void WithKey(Keys key, Action action)
        {
            Hold(key, true);
            try
            {
                action();
            }
            finally
            {
                // Released in finally, so a failing action does not leave Ctrl or Alt down for
                // later tests, which share the process.
                Hold(key, false);
            }
        }

        // Times (ms) and x values of the keys.
        static double[] Times()
        {
            dynamic c = X;
            // Point times are fractions of the channel and are scaled by its duration to ms. For
            // example, a key moved 60 pixels right of 300 ms reads 366.67 after rounding to two
            // places.
            return Enumerable.Range(0, (int)c.getPointCount()).Select(i => Math.Round((double)c.getPoint(i).getTime() * (double)Root.getAnimation("default").findChannel(Root, 9).getDuration(), 2)).ToArray();
        }

        static double[] Values()
        {
            dynamic c = X;
            // getValue(0) is the x component. getValue(1) would be y, as in J72.
            return Enumerable.Range(0, (int)c.getPointCount()).Select(i => Math.Round((double)c.getPoint(i).getValue(0), 2)).ToArray();
        }

        static bool[] Selected()
        {
            CsCurve c = Curves()[0];
            // Selection flags come from the first shown curve, one for each key of X.
            return Enumerable.Range(0, (int)X.getPointCount()).Select(i => c.isKeyFrameSelected(i)).ToArray();
        }

        static double At(double t)
        {
            // evaluate takes a time as a fraction of the duration (0.25 is 150 ms here). The first
            // element of its result is x, and NaN stands for an empty result.
            dynamic v = X.evaluate(t);
            foreach (dynamic x in v)
            {
                return (double)x;
            }
            return double.NaN;
        }

        [Fact]
        public void J16_OpenTheCurveEditorFromTheMenuAndF2()
        {
            EditorApp.Run(f =>
            {
                NewAnimatedEffect();
                EditorApp.Field<ToolStripMenuItem>("CurveToolStripMenuItem").PerformClick();
                TreeNode root = Tree.Nodes[0].Nodes[0];
                // The form's tree lists the selected effect root by its name, with its three
                // position components below it.
                Assert.Equal((string)Root.getName(), root.Text);
                Assert.Equal(new[] { "位置_1", "位置_2", "位置_3" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Form.Close();
                // After Close the form is no longer among the open forms.
                Assert.Null(Form);

                // F2 on the main tree, as a key-up, opens the curve editor again.
                EditorApp.Invoke(EditorUI.Singleton.tree, "OnKeyUp", new KeyEventArgs(Keys.F2));
                Assert.True(Form.Visible);
                Assert.Equal(3, Tree.Nodes[0].Nodes[0].Nodes.Count);
            });
        }

        [Fact]
        public void J67_PickCurvesInTheTree()
        {
            EditorApp.Run(f =>
            {
                OpenOn("位置_2");
                // Picking 位置_2 shows only the curve with float index 1.
                Assert.Equal(new[] { 1 }, Curves().Select(c => c.floatIndex));
                TreeNode third = Tree.Nodes[0].Nodes[0].Nodes[2];
                // A click with Ctrl held adds the third curve to the selection instead of
                // replacing it.
                WithKey(Keys.ControlKey, () =>
                {
                    MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, third.Bounds.X + 5, third.Bounds.Y + 5, 0);
                    EditorApp.Invoke(Tree, "OnMouseDown", click);
                    EditorApp.Invoke(Tree, "OnMouseUp", click);
                });
                Assert.Equal(new[] { 1, 2 }, Curves().Select(c => c.floatIndex));
                Tree.SelectedNode = Tree.Nodes[0].Nodes[0];
                // Selecting the node's entry shows all three of its curves.
                Assert.Equal(new[] { 0, 1, 2 }, Curves().Select(c => c.floatIndex));
            });
        }

        [Fact]
        public void J68_PanAndScaleTheView()
        {
            EditorApp.Run(f =>
            {
                OpenOn("位置_1");
                Point key = Px(300, 40), origin = Px(0, 0);
                // Middle-drag pans the view. The moves of (20,10) and then (10,-30) add up to
                // (30,-20), and every point shifts by that much.
                Drag(MouseButtons.Middle, new Point(100, 100), new Point(120, 110), new Point(130, 80));
                Assert.Equal(Offset(key, 30, -20), Px(300, 40));

                origin = Px(0, 0);
                // Alt with a left drag 20 pixels up scales the value axis: afterwards the key of
                // value 40 sits 100 pixels above the zero line.
                WithKey(Keys.Menu, () => Drag(MouseButtons.Left, new Point(100, 100), new Point(100, 80)));
                Assert.Equal(origin.Y - 100, Px(300, 40).Y);
                // Alt with a right drag of 20 pixels left scales the time axis to 2 frames per
                // cell, which puts the 300 ms key 225 pixels right of the origin.
                WithKey(Keys.Menu, () => Drag(MouseButtons.Right, new Point(200, 100), new Point(190, 100), new Point(180, 100)));
                Assert.Equal(2, View.getFramePerCell());
                Assert.Equal(origin.X + 225, Px(300, 40).X);
            });
        }

        [Fact]
        public void J69_SelectKeysByClickAndByBox()
        {
            EditorApp.Run(f =>
            {
                OpenOn("位置_1");
                // A click within a few pixels of a key selects it alone. The text boxes then show
                // its value 40 and its frame 9.
                Drag(MouseButtons.Left, Offset(Px(300, 40), 2, -2));
                Assert.Equal(new[] { false, true, false }, Selected());
                Assert.Equal("40", Ctl<TextBox>("mKeyValueText").Text);
                Assert.Equal(9.0, double.Parse(Ctl<TextBox>("mKeyTimeText").Text), 3);

                // A box dragged from below left of the first key to above right of the second
                // selects those two keys.
                Drag(MouseButtons.Left, Offset(Px(0, 0), -10, 10), Offset(Px(300, 40), 10, -10));
                Assert.Equal(new[] { true, true, false }, Selected());
                // A click on empty space clears the selection.
                Drag(MouseButtons.Left, Offset(Px(0, 0), -50, -50));
                Assert.Equal(new[] { false, false, false }, Selected());
            });
        }

        [Fact]
        public void J70_MoveKeysInEachMoveMode()
        {
            EditorApp.Run(f =>
            {
                OpenOn("位置_1");
                ComboBox mode = Ctl<ComboBox>("mMoveMode");
                // The first click selects the key. The next drag moves it because it is already
                // selected (see OnlySelectedKeysAreDragged).
                Drag(MouseButtons.Left, Px(300, 40));
                Drag(MouseButtons.Left, Px(300, 40), Offset(Px(300, 40), 30, -15), Offset(Px(300, 40), 60, -30));
                // The default mode moves both ways: 60 pixels right and 30 up take the key from
                // 300 ms and 40 to 366.67 ms and 60.
                Assert.Equal(new double[] { 0, 366.67, 600 }, Times());
                Assert.Equal(new[] { 0, 60.0, 0 }, Values());

                mode.SelectedItem = "横向";
                // 横向 moves only in time, so the vertical part of this drag is ignored and the key
                // returns to 300 ms at value 60.
                Drag(MouseButtons.Left, Px(366.67, 60), Offset(Px(366.67, 60), -60, 30));
                Assert.Equal(new double[] { 0, 300, 600 }, Times());
                Assert.Equal(new[] { 0, 60.0, 0 }, Values());

                mode.SelectedItem = "纵向";
                // 纵向 moves only in value, so the key returns to 40 while its time stays at 300 ms.
                Drag(MouseButtons.Left, Px(300, 60), Offset(Px(300, 60), 60, 30));
                Assert.Equal(new double[] { 0, 300, 600 }, Times());
                Assert.Equal(new[] { 0, 40.0, 0 }, Values());
            });
        }

        [Fact]
        public void J71_EditTangentsShareOrSeparateWithTheStrengthSaved()
        {
            // TangentFactor is saved in the settings, so it is restored in the finally for later
            // tests.
            float old = Settings.Default.TangentFactor;
            try
            {
                EditorApp.Run(f =>
                {
                    OpenOn("位置_1");
                    Ctl<TrackBar>("trackBarTangentFactor").Value = 10;
                    // A new Settings instance reads 0.1, which shows the track bar value 10 was
                    // saved, not just shown.
                    Assert.Equal(0.1f, new Settings().TangentFactor);

                    // The out handle of the selected key at 300 ms lies 50 pixels right of it.
                    Drag(MouseButtons.Left, Px(300, 40));
                    Ctl<ComboBox>("mInterpolationTypeCombox").SelectedItem = "HERMITE";
                    Ctl<CheckBox>("SeparateCheckBox").Checked = true;
                    Assert.False(Ctl<CheckBox>("ShareCheckBox").Checked);
                    Assert.True(Ctl<CheckBox>("SeparateCheckBox").Checked);
                    // With the factor at 0.1 the out handle is drawn 50 pixels right of the key,
                    // as the comment above says.
                    Point handle = Offset(Px(300, 40), 50, 0);
                    Drag(MouseButtons.Left, handle, Offset(handle, 0, -30));
                    dynamic key = X.getPoint(1);
                    // Dragging the out handle 30 pixels up sets the out tangent to 0.6 × 300 × 0.1
                    // = 18, while the in tangent stays 0 in separate mode.
                    Assert.Equal(0.6 * 300 * 0.1, (double)key.getOutValue(0), 2);
                    Assert.Equal(0.0, (double)key.getInValue(0));
                    // Hermite halfway between 300 and 600 ms gives the midpoint 20 plus a quarter
                    // of each end's tangent, less the far end's (0): 20 + 18/8 = 22.25.
                    Assert.Equal(20 + 18 / 8.0, At(0.75), 2);

                    Ctl<CheckBox>("ShareCheckBox").Checked = true;
                    handle = Offset(Px(300, 40), -50, 0);
                    // In share mode, dragging the in handle 30 pixels down sets both tangents to
                    // 18.
                    Drag(MouseButtons.Left, handle, Offset(handle, 0, 30));
                    Assert.Equal(18.0, (double)key.getInValue(0), 2);
                    Assert.Equal(18.0, (double)key.getOutValue(0), 2);
                });
            }
            finally
            {
                // On the window's thread: the change reaches the engine's Lua state, which the form's timer uses too.
                EditorApp.Run(f => Settings.Default.TangentFactor = old);
            }
        }

        [Fact]
        public void J72_AddAndDeleteAKeyWithTheMouse()
        {
            EditorApp.Run(f =>
            {
                OpenOn("位置_1");
                // Ctrl with a middle click on the curve at 150 ms adds a key there. Its x is 20
                // and its y is 10, half of the 0 to 20 segment.
                WithKey(Keys.ControlKey, () => Drag(MouseButtons.Middle, Px(150, 20)));
                Assert.Equal(new double[] { 0, 150, 300, 600 }, Times());
                Assert.Equal(new[] { 0, 20.0, 40, 0 }, Values());
                Assert.Equal(10.0, (double)X.getPoint(1).getValue(1), 3);

                // A repaint of the control's own, as on a resize, hit-tests the same keys.
                View.Refresh();
                // Alt with a middle click on a key deletes it.
                WithKey(Keys.Menu, () => Drag(MouseButtons.Middle, Px(300, 40)));
                Assert.Equal(new double[] { 0, 150, 600 }, Times());
            });
        }

        [Fact]
        public void J73_TypeAKeysFrameAndValue()
        {
            EditorApp.Run(f =>
            {
                OpenOn("位置_1");
                Drag(MouseButtons.Left, Px(300, 40));
                TextBox value = Ctl<TextBox>("mKeyValueText"), frame = Ctl<TextBox>("mKeyTimeText");
                value.Text = "25";
                EditorApp.Invoke(value, "OnKeyDown", new KeyEventArgs(Keys.Return));
                frame.Text = "12";
                // Enter commits each box. Frame 12 is 400 ms, since frame 9 was 300 ms in J69.
                EditorApp.Invoke(frame, "OnKeyDown", new KeyEventArgs(Keys.Return));
                Assert.Equal(new double[] { 0, 400, 600 }, Times());
                Assert.Equal(new[] { 0, 25.0, 0 }, Values());

                // Text that is no number changes nothing.
                value.Text = frame.Text = "abc";
                EditorApp.Invoke(value, "OnKeyDown", new KeyEventArgs(Keys.Return));
                EditorApp.Invoke(frame, "OnKeyDown", new KeyEventArgs(Keys.Return));
                Assert.Equal(new double[] { 0, 400, 600 }, Times());
                Assert.Equal(new[] { 0, 25.0, 0 }, Values());
            });
        }

        [Fact]
        public void J74_SetTheInterpolationOfTheSelectedKeys()
        {
            EditorApp.Run(f =>
            {
                OpenOn("位置_1");
                ComboBox type = Ctl<ComboBox>("mInterpolationTypeCombox");
                Drag(MouseButtons.Left, Px(0, 0));
                // Only the selected first key becomes STEP. It holds 0 until the next key, so the
                // value at 150 ms is still 0.
                type.SelectedItem = "STEP";
                Assert.Equal((double)G.cc.InterpolationType.STEP, (double)X.getPoint(0).getType());
                Assert.Equal(0.0, At(0.25));
                Assert.Equal((double)G.cc.InterpolationType.LINEAR, (double)X.getPoint(1).getType());

                Drag(MouseButtons.Left, Px(300, 40));
                // The combo box follows the selection, showing the type of the key just picked.
                Assert.Equal("LINEAR", type.SelectedItem);
                Drag(MouseButtons.Left, Px(0, 0));
                Assert.Equal("STEP", type.SelectedItem);
            });
        }

        // The help box is a modal MessageBox (HelpButton_Click), so the test stops at the button.
        [Fact]
        public void J75_TheHelpButtonOpensTheHelpBox()
        {
            EditorApp.Run(f =>
            {
                OpenOn("位置_1");
                Button help = Ctl<Button>("HelpButton");
                Assert.True(help.Visible);
                Assert.NotNull(help.BackgroundImage);
                // Control's private ClickEvent key indexes the button's Events list, so the
                // handler can be checked without showing the modal box.
                object key = typeof(Control).GetField("ClickEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                System.ComponentModel.EventHandlerList events = (System.ComponentModel.EventHandlerList)typeof(System.ComponentModel.Component).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(help);
                Assert.Equal("HelpButton_Click", events[key].GetInvocationList().Single().Method.Name);
            });
        }

        [Fact]
        public void AKeyIsAddedOnlyOnTheCurveAwayFromKeys()
        {
            EditorApp.Run(f =>
            {
                OpenOn("位置_1");
                WithKey(Keys.ControlKey, () =>
                {
                    // With Ctrl held, a middle click on an existing key, one off the curve (the
                    // curve is 20 at 150 ms, not 60) and one past the last key each add nothing.
                    Drag(MouseButtons.Middle, Px(300, 40));
                    Drag(MouseButtons.Middle, Px(150, 60));
                    Drag(MouseButtons.Middle, Px(700, 0));
                });
                Assert.Equal(new double[] { 0, 300, 600 }, Times());
            });
        }

        [Fact]
        public void OnlyNodesWithAnimationsAreShown()
        {
            EditorApp.Run(f =>
            {
                NewAnimatedEffect();
                var main = EditorUI.Singleton.tree;
                // Creates a child EffectNode that has no keys, then selects both the root and the
                // child.
                main.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text.StartsWith("创建EffectNode")).PerformClick();
                main.SelectedNodes = new List<TreeNode> { main.Nodes[0], main.Nodes[0].Nodes[0] };
                EditorApp.Field<ToolStripMenuItem>("CurveToolStripMenuItem").PerformClick();
                // Only the animated root gets an entry in the curve tree.
                Assert.Equal(new[] { (string)Root.getName() }, Tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            });
        }

        [Fact]
        public void OnlySelectedKeysAreDragged()
        {
            EditorApp.Run(f =>
            {
                OpenOn("位置_1");
                // A press on an unselected key selects it, but the same drag does not move it; J70
                // clicks once before dragging.
                Drag(MouseButtons.Left, Px(300, 40), Offset(Px(300, 40), 60, -30));
                Assert.Equal(new double[] { 0, 300, 600 }, Times());
                Assert.Equal(new[] { 0, 40.0, 0 }, Values());
                Assert.Equal(new[] { false, true, false }, Selected());
            });
        }
    }
}
