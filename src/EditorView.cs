/*
 * Routes this control's mouse and keyboard input to the editor application. The mouse handlers
 * pass the button and pixel position to the camera controller and show the result of a move in the
 * status label. Key presses run editing shortcuts, and then every key reaches the camera
 * controller. Ctrl plus the wheel changes the saved ScreenScale setting within its limits.
 */
using System;
using System.Windows.Forms;
using Editor.Plugins;
using Editor.Properties;

namespace Editor
{
    public partial class EditorView : UserControl
    {
        public EditorView()
        {
            InitializeComponent();
        }

        public delegate void KeyEventHandler(object sender, KeyEventArgs e);
        /// <summary>
        /// Backing delegate for DialogKey; it stays null until something subscribes.
        /// </summary>
        private KeyEventHandler _keyEventHandler;
        public event KeyEventHandler DialogKey
        {
            add { _keyEventHandler += value; }
            remove { _keyEventHandler -= value; }
        }

        /// <summary>
        /// Raises DialogKey with keyData, which holds the key code combined with any modifier
        /// flags. base.ProcessDialogKey is never called, and false reports the key as unprocessed.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (_keyEventHandler != null)
            _keyEventHandler(this, new KeyEventArgs(keyData));
            return false;
            
        }

        private void EditorView_Load(object sender, EventArgs e)
        {
        }

        private void view_MouseMove(object sender, MouseEventArgs e)
        {
            if (EditorGlobal.Singleton.global == null) return;
            // The button is passed as its integer value together with the pixel coordinates, and
            // the controller's result is cast to a string for display.
            var worldPos = EditorGlobal.Singleton.global.app.cameraController.MouseMove((int)e.Button, e.X, e.Y);
            EditorUI.Singleton.statusLabel.Text = (string)(worldPos);
        }

        private void view_MouseDown(object sender, MouseEventArgs e)
        {
            if (EditorGlobal.Singleton.global == null) return;
            EditorGlobal.Singleton.global.app.cameraController.MoveDown((int)e.Button, e.X, e.Y);
        }

        private void view_MouseUp(object sender, MouseEventArgs e)
        {
            if (EditorGlobal.Singleton.global == null) return;
            EditorGlobal.Singleton.global.app.cameraController.MoveUp((int)e.Button, e.X, e.Y);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Exact equality means only Ctrl on its own matches, so Ctrl+Shift with the wheel does
            // nothing. base.OnMouseWheel is not called, so the MouseWheel event is not raised
            // either.
            if (ModifierKeys == Keys.Control)
            {
                // A standard wheel notch has a Delta of 120, which changes the scale by 120 / 2400
                // = 0.05.
                Settings.Default.ScreenScale += e.Delta / 2400f;
                // Clamps the new value to the range from ScreenScaleMin to ScreenScaleMax.
                if (Settings.Default.ScreenScale < Settings.Default.ScreenScaleMin)
                {
                    Settings.Default.ScreenScale = Settings.Default.ScreenScaleMin;
                }
                else if (Settings.Default.ScreenScale > Settings.Default.ScreenScaleMax)
                {
                    Settings.Default.ScreenScale = Settings.Default.ScreenScaleMax;
                }
            }
        }

        /// <summary>
        /// Toggles between stopped and normal speed. Any nonzero speed, such as 2.0, becomes 0, and
        /// resuming always sets 1.0. Unlike the input handlers, it does not check for a null
        /// global.
        /// </summary>
        public void pause()
        {
            var speed = EditorGlobal.Singleton.global.cc.Director.getInstance().getSpeed();
            EditorGlobal.Singleton.global.cc.Director.getInstance().setSpeed(speed == 0.0 ? 1.0 : 0.0);
        }

        private void EditorView_KeyDown(object sender, KeyEventArgs e)
        {
            if (EditorGlobal.Singleton.global == null) return;
            // Each shortcut has its own test, and setting SuppressKeyPress keeps the matching
            // KeyPress from firing.
            if (e.KeyCode == Keys.Pause)
            {
                pause();
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
            if (e.Control && e.KeyCode == Keys.Z)
            {
                EditorGlobal.Singleton.global.app.undoRedoManager.undo();
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
            if (e.Control && e.KeyCode == Keys.Y)
            {
                EditorGlobal.Singleton.global.app.undoRedoManager.redo();
                e.SuppressKeyPress = true;
                e.Handled = true;
            }


            if (e.Control && e.KeyCode == Keys.C)
            {
                // Ctrl+C and Ctrl+V are marked handled only when the node plugin exists.
                if (NodeEditorPlugin.Singleton != null)
                {
                    NodeEditorPlugin.Singleton.copy();
                    e.SuppressKeyPress = true;
                    e.Handled = true;
                }
            }
            if (e.Control && e.KeyCode == Keys.V)
            {
                if (NodeEditorPlugin.Singleton != null)
                {
                    NodeEditorPlugin.Singleton.paste();
                    e.SuppressKeyPress = true;
                    e.Handled = true;
                }
            }

            // The backtick/tilde key starts a label edit on the selected tree node.
            if (e.KeyCode == Keys.Oemtilde && EditorUI.Singleton.tree.SelectedNode != null)
            {
                EditorUI.Singleton.tree.SelectedNode.BeginEdit();
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
            if (e.KeyCode == Keys.Delete)
            {
                EditorGlobal.Singleton.global.app.editor.commandDeleteSelectNodes();
                e.SuppressKeyPress = true;
                e.Handled = true;
            }

            // Runs for every key, including those already handled above.
            EditorGlobal.Singleton.global.app.cameraController.KeyDown(e.Control, e.Alt, e.Shift, (int)e.KeyCode);
        }
    }
}
