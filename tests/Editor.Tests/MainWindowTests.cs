/*
 * Tests drive the one running editor window through EditorApp, reaching private fields and
 * handlers by reflection, and then check the result in the engine (by running Lua and reading what
 * it returns) and in the status label. View and ViewKey call the private mouse and key handlers of
 * the engine view with a null sender and synthetic event args, just as WinForms would call them.
 * Every test works on the same window and engine, so tests that change Settings.Default put the
 * old values back in finally blocks. ExitTests closes the window and is kept in a collection of
 * its own.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Editor.Properties;
using Xunit;

namespace Editor.Tests
{
    /// <summary>
    /// The main window's own jobs (J1, J2, J4, J5, J6, J12, J20, J21, J25, J32, J33).
    /// </summary>
    public class MainWindowTests
    {
        static void View(string handler, MouseButtons button, int x, int y)
        {
            // The handler is a non-public instance method, so it has to be looked up with these
            // binding flags. The event args carry zero clicks and zero wheel delta.
            EditorApp.Run(f => typeof(EditorView).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(EditorApp.Field<EditorView>("mEditorPanel"), new object[] { null, new MouseEventArgs(button, 0, x, y, 0) }));
        }

        static void ViewKey(Keys key)
        {
            EditorApp.Run(f => typeof(EditorView).GetMethod("EditorView_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(EditorApp.Field<EditorView>("mEditorPanel"), new object[] { null, new KeyEventArgs(key) }));
        }

        static string Status()
        {
            // Most view tests read the world position or the view size back from this label.
            return EditorApp.Run(f => EditorUI.Singleton.statusLabel.Text);
        }

        [Fact]
        public void StartShowsTheWindowAndANewEntryPerPlugin()
        {
            EditorApp.Run(f =>
            {
                Assert.True(f.Visible);
                // The remaining checks confirm that the designer fields and EditorUI.Singleton
                // point to the same controls.
                Assert.True(EditorApp.Field<MultiSelectTreeview.MultiSelectTreeview>("mTree").CheckBoxes);
                Assert.Same(EditorApp.Field<TimeBeam.Timeline>("mTimeline"), EditorUI.Singleton.timeline);
                Assert.Same(EditorApp.Field<PropertyGrid>("mPropertyGrid"), EditorUI.Singleton.propertyGrid);
                ToolStrip toolStrip = EditorApp.Field<ToolStrip>("toolStrip1");
                Assert.Same(EditorApp.Field<ToolStripButton>("mPlayToolStripButton"), toolStrip.Items[0]);
                Assert.Same(EditorApp.Field<ToolStripButton>("mStopToolStripButton"), toolStrip.Items[1]);
                var names = EditorApp.Field<ToolStripMenuItem>("newToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text);
                // The new-document menu has one entry per plugin, in this order.
                Assert.Equal(new[] { "光效", "模型", "声音", "技能", "场景", "界面" }, names.ToArray());
                // The settings reached the engine at start.
                Assert.Equal((double)Settings.Default.ScreenScaleMax, (double)EditorGlobal.Singleton.app.setting["ScreenScaleMax"], 3);
            });
        }

        [Fact]
        public void TimerTickRunsOneEngineFrame()
        {
            // The timer may also tick by itself between these reads, which is why the check below
            // allows more than one frame.
            Assert.True(EditorApp.Field<Timer>("mTimer").Enabled);
            double frame = EditorApp.Lua("return app.frame");
            EditorApp.Run(f => EditorApp.Call("TimerTick", null, EventArgs.Empty));
            double next = EditorApp.Lua("return app.frame");
            Assert.True(next >= frame + 1);
        }

        [Fact]
        public void ResizingTheWindowResizesTheEngineView()
        {
            // The window is set to two different sizes so that the second one is a real change
            // that raises the resize handlers.
            EditorApp.Run(f => f.Size = new Size(1000, 700));
            EditorApp.Run(f => f.Size = new Size(1100, 760));
            EditorApp.Run(f =>
            {
                EditorView view = EditorApp.Field<EditorView>("mEditorPanel");
                Assert.Equal((double)view.Width, (double)EditorGlobal.Singleton.app.viewWidth);
                Assert.Equal((double)view.Height, (double)EditorGlobal.Singleton.app.viewHeight);
                // The status text reports both the view size and the window size.
                Assert.Equal(string.Format("相机视口大小：{0}x{1} 窗口大小：1100x760", view.Width, view.Height), EditorUI.Singleton.statusLabel.Text);
            });
        }

        [Fact]
        public void EnginePopupMenuRunsTheClickedEntry()
        {
            // popMenu is given a list of entries, each with text and func, and a position. The
            // func is called with its entry as self, so picked ends up holding the text of the
            // entry that was clicked.
            EditorApp.Lua("picked = nil; app.cs.popMenu({ {text='甲', func=function(self) picked = self.text end}, {text='乙', func=function(self) picked = self.text end} }, {x=10, y=20})");
            EditorApp.Run(f =>
            {
                ContextMenuStrip menu = EditorApp.Field<ContextMenuStrip>("menuStrip");
                Assert.Equal(new[] { "甲", "乙" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
                menu.Items[1].PerformClick();
                // The menu is closed so it does not stay open for the following tests.
                menu.Close();
            });
            Assert.Equal("乙", (string)EditorApp.Lua("return picked"));
        }

        [Fact]
        public void SettingsEditedInTheGridReachTheEngineAndAreKept()
        {
            // The original values are restored in finally, because Settings.Default is shared by
            // every test.
            bool showGrid = Settings.Default.ShowGrid;
            Size gridSize = Settings.Default.GridSize;
            EditorApp.Run(f =>
            {
                try
                {
                    EditorApp.Field<ToolStripMenuItem>("SettingToolStripMenuItem").PerformClick();
                    PropertyGrid grid = EditorApp.Field<PropertyGrid>("mPropertyGrid");
                    Assert.Same(Settings.Default, grid.SelectedObject);
                    // The zoom is moved away first, so the check further down can show that the
                    // settings edit reset it.
                    EditorApp.Lua("app.cameraController.zoom = 7");
                    PropertyDescriptorCollection props = TypeDescriptor.GetProperties(grid.SelectedObject);
                    // The value is set through the property descriptor, as the grid does, so the
                    // settings' change handlers run.
                    props["ShowGrid"].SetValue(Settings.Default, false);
                    props["GridSize"].SetValue(Settings.Default, props["GridSize"].Converter.ConvertFromString("64, 48"));
                    Assert.Equal("false 64x48", (string)EditorApp.Lua("local s = app.setting; return tostring(s.ShowGrid) .. ' ' .. s.GridSize.width .. 'x' .. s.GridSize.height"));
                    // refreshSetting ran: the zoom is ScreenScale again.
                    Assert.Equal((double)Settings.Default.ScreenScale, (double)EditorApp.Lua("return app.cameraController.zoom"), 3);

                    // What the next start reads: the edits, and the values still at their default whole.
                    Settings.Default.Reload();
                    // Reload reads back what was persisted, so these checks show that the edits
                    // were saved.
                    Assert.False(Settings.Default.ShowGrid);
                    Assert.Equal(new Size(64, 48), Settings.Default.GridSize);
                    Assert.Equal(Color.Red.ToArgb(), Settings.Default.AxisColor.ToArgb());
                    EditorApp.Call("updateSetting");
                    // After updateSetting the engine holds Color.Red as float components between 0
                    // and 1, giving 1 0 0 1.
                    Assert.Equal("1 0 0 1", (string)EditorApp.Lua("local c = app.setting.AxisColor; return string.format('%g %g %g %g', c.r, c.g, c.b, c.a)"));
                }
                finally
                {
                    Settings.Default.ShowGrid = showGrid;
                    Settings.Default.GridSize = gridSize;
                }
            });
        }

        [Fact]
        public void PauseMenuAndPauseKeyToggleTheEngineSpeed()
        {
            // The menu sets the speed to 0, and the Pause key then sets it back to 1.
            EditorApp.Run(f => EditorApp.Field<ToolStripMenuItem>("PauseToolStripMenuItem").PerformClick());
            Assert.Equal(0.0, (double)EditorApp.Lua("return cc.Director:getInstance():getSpeed()"));
            ViewKey(Keys.Pause);
            Assert.Equal(1.0, (double)EditorApp.Lua("return cc.Director:getInstance():getSpeed()"));
        }

        [Fact]
        public void AboutBoxClosesWithOk()
        {
            EditorApp.Run(f =>
            {
                // The menu shows it modally; the same form is shown here without blocking.
                AboutForm about = new AboutForm();
                about.Show(f);
                about.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
                Assert.Equal(DialogResult.OK, about.DialogResult);
                about.Dispose();
            });
        }

        [Fact]
        public void CameraSwitchActivatesTheChosenCamera()
        {
            EditorApp.Run(f => EditorApp.Field<ToolStripComboBox>("toolStripCameraType").SelectedIndex = 1);
            // Index 1 of the combo box selects the 3D camera and index 0 the 2D one.
            Assert.Equal("3D", (string)EditorApp.Lua("return app.cameraController.mode"));
            EditorApp.Run(f => EditorApp.Field<ToolStripComboBox>("toolStripCameraType").SelectedIndex = 0);
            Assert.Equal("2D", (string)EditorApp.Lua("return app.cameraController.mode"));
        }

        [Fact]
        public void MouseInTheViewMovesTheCameraAndShowsTheWorldPosition()
        {
            // The 2D camera at scale 1 makes one pixel equal to one world unit, so the offsets
            // below read straight back.
            EditorApp.Run(f => EditorApp.Field<ToolStripComboBox>("toolStripCameraType").SelectedIndex = 0);
            EditorApp.Lua("app.setting.ScreenScale = 1; app:refreshSetting()");
            // After Home, the centre of the view reads as the world origin.
            ViewKey(Keys.Home);
            EditorView view = EditorApp.Field<EditorView>("mEditorPanel");
            int cx = view.Width / 2, cy = view.Height / 2;
            View("view_MouseMove", MouseButtons.None, cx, cy);
            Assert.Equal("0.0, 0.0", Status());
            // A right-button drag of 50 pixels to the right pans the camera 50 units to the left.
            View("view_MouseDown", MouseButtons.Right, cx, cy);
            View("view_MouseMove", MouseButtons.Right, cx + 50, cy);
            View("view_MouseUp", MouseButtons.Right, cx + 50, cy);
            View("view_MouseMove", MouseButtons.None, cx, cy);
            Assert.Equal("-50.0, 0.0", Status());
            ViewKey(Keys.Home);
            View("view_MouseMove", MouseButtons.None, cx, cy + 10);
            // 10 pixels below the centre reads as y -10, so the world y axis points up while
            // screen y points down.
            Assert.Equal("0.0, -10.0", Status());
        }

        [Fact]
        public void CtrlWheelZoomsWithinTheLimits()
        {
            // The scale is put back in the outer finally, because other tests read
            // Settings.Default.
            float old = Settings.Default.ScreenScale;
            EditorView view = EditorApp.Field<EditorView>("mEditorPanel");
            MethodInfo wheel = typeof(EditorView).GetMethod("OnMouseWheel", BindingFlags.NonPublic | BindingFlags.Instance);
            Action<int> roll = delta => EditorApp.Run(f => wheel.Invoke(view, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, delta) }));
            try
            {
                EditorApp.Run(f =>
                {
                    EditorApp.Field<ToolStripComboBox>("toolStripCameraType").SelectedIndex = 0;
                    Settings.Default.ScreenScale = 1f;
                });
                roll(120);
                // Without Control held, the wheel leaves the scale unchanged.
                Assert.Equal(1f, Settings.Default.ScreenScale);
                ViewKey(Keys.Home);
                View("view_MouseMove", MouseButtons.None, view.Width / 2 + 55, view.Height / 2);
                // At scale 1 this is about 55 world units to the right of the centre.
                double x = double.Parse(Status().Split(',')[0]);
                HoldControl(true);
                try
                {
                    roll(240);
                    // Two notches of 120 take the scale from 1 to 1.1.
                    Assert.Equal(1.1f, Settings.Default.ScreenScale, 4);
                    // The engine zooms with it: the same mouse point is nearer the centre.
                    Assert.Equal(1.1, (double)EditorApp.Lua("return app.cameraController.zoom"), 4);
                    View("view_MouseMove", MouseButtons.None, view.Width / 2 + 55, view.Height / 2);
                    // At scale 1.1 the same 55-pixel offset maps to about 55 / 1.1 = 50 world
                    // units.
                    Assert.Equal(x / 1.1, double.Parse(Status().Split(',')[0]), 0.1);
                    roll(120 * 200);
                    // 200 notches go past either limit, so the scale clamps at ScreenScaleMax
                    // going up and at ScreenScaleMin going down.
                    Assert.Equal(Settings.Default.ScreenScaleMax, Settings.Default.ScreenScale);
                    roll(-120 * 200);
                    Assert.Equal(Settings.Default.ScreenScaleMin, Settings.Default.ScreenScale);
                }
                finally
                {
                    // Control is released in finally so that no later test sees it held.
                    HoldControl(false);
                }
            }
            finally
            {
                EditorApp.Run(f => Settings.Default.ScreenScale = old);
            }
        }

        /// <summary>Marks the Control key held in Mono's X11 keyboard state, which ModifierKeys reads.</summary>
        static void HoldControl(bool down)
        {
            Assembly forms = typeof(Control).Assembly;
            // The static driver field of XplatUI holds the platform driver, and its Keyboard field
            // holds the key state table.
            object driver = forms.GetType("System.Windows.Forms.XplatUI").GetField("driver", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            object keyboard = driver.GetType().GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).GetValue(driver);
            byte[] keys = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(keyboard);
            // The table is indexed by key code, and a set high bit (0x80) marks the key as down.
            keys[(int)Keys.ControlKey] = (byte)(down ? 0x80 : 0);
        }
    }

    /// <summary>
    /// J4 closes the one window of the run, so its collection runs last (see LastCollectionOrderer).
    /// </summary>
    [Collection("Exit")]
    public class ExitTests
    {
        [Fact]
        public void ExitClosesTheWindowAndStopsTheEngine()
        {
            EditorForm form = EditorApp.Form;
            EditorApp.Run(f => EditorApp.Field<ToolStripMenuItem>("menuExit").PerformClick());
            // The test waits for the window to close before checking that it is disposed.
            EditorApp.WaitClosed();
            Assert.True(form.IsDisposed);
            // The static Lua state field is null once the engine has been shut down.
            Assert.Null(typeof(Lua52.LuaDLL).GetField("mLua", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
        }
    }
}
