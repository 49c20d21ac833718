/*
 * Configures the node editor for files with the "ui" extension, registering the widget and node
 * types it offers and the editor class name it uses. createUI subscribes to drag-and-drop and
 * property-grid events on the shared editor UI, and destroyUI unsubscribes them, so the two must
 * stay paired. init switches the main form to the 2D camera. Property edits made in the grid are
 * forwarded as strings to the application's editor object.
 */
using System.IO;
using System.Windows.Forms;
using Editor.Plugins.NodeEditor.Widgets;

namespace Editor.Plugins
{
    class UIEditorPlugin : NodeEditorPlugin
    {
        public UIEditorPlugin()
        {
            mName = "界面";
            mExt = "ui";
            mEditorClassName = "UIEditor";
            // Each type is paired with a Keys value: Layout through WidgetFile take digit keys D1
            // to D8, UIEffectNode and SoundSourceNode take D9 and D0, and the remaining twelve of
            // the twenty-two types take Keys.None.
            addNodeType(typeof(Editor.Plugins.NodeEditor.Widgets.Layout), Keys.D1);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Widgets.GridLine), Keys.None);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Widgets.Button), Keys.D2);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Widgets.EffectButton), Keys.None);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Widgets.Text), Keys.D3);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Widgets.CheckBox), Keys.None);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Widgets.ImageView), Keys.D4);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Widgets.Scaler), Keys.None);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Widgets.LoadingBar), Keys.None);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Widgets.PageView), Keys.None);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Widgets.ScrollView), Keys.D5);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Widgets.Slider), Keys.None);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Widgets.TextBMFont), Keys.D6);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Widgets.TextField), Keys.None);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Widgets.ListView), Keys.None);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Widgets.HtmlCtrl), Keys.D7);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Widgets.WidgetFile), Keys.D8);

            addNodeType(typeof(Editor.Plugins.NodeEditor.Nodes.UIEffectNode), Keys.D9);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Nodes.SoundSourceNode), Keys.D0);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Nodes.Billboard2DNode), Keys.None);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Nodes.Billboard3DNode), Keys.None);
            addNodeType(typeof(Editor.Plugins.NodeEditor.Nodes.CustomCameraNode), Keys.None);
        }

        protected override void createUI()
        {
            base.createUI();

            // These handlers live on the shared singleton views, so they stay attached until
            // destroyUI removes them.
            EditorUI.Singleton.mainView.DragEnter += new DragEventHandler(mainView_DragEnter);
            EditorUI.Singleton.mainView.DragDrop += new DragEventHandler(mainView_DragDrop);
            EditorUI.Singleton.mainView.AllowDrop = true;

            EditorUI.Singleton.propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid_PropertyValueChanged);
        }

        public override void init()
        {
            base.init();

            // The base init runs first, then the camera mode is set to 2D.
            EditorUI.Singleton.mainForm.setCameraMode(CameraMode.Camera_2D);
        }

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // A cleared value is not forwarded. A null old value goes as an empty string.
            if (e.ChangedItem.Value != null)
            {
                // The grid item's label names the property, and both values are passed through
                // ToString, so the editor receives text rather than typed values.
                EditorGlobal.Singleton.app.editor.onPropertyValueChanged(e.ChangedItem.Label, e.ChangedItem.Value.ToString(), e.OldValue == null ? "" : e.OldValue.ToString());
            }
        }

        protected override void destroyUI()
        {
            base.destroyUI();

            // Removing with a new delegate works because delegates compare equal when they have
            // the same target and method, which detaches the handler added in createUI.
            EditorUI.Singleton.mainView.DragEnter -= new DragEventHandler(mainView_DragEnter);
            EditorUI.Singleton.mainView.DragDrop -= new DragEventHandler(mainView_DragDrop);
            EditorUI.Singleton.mainView.AllowDrop = false;

            EditorUI.Singleton.propertyGrid.PropertyValueChanged -= new PropertyValueChangedEventHandler(propertyGrid_PropertyValueChanged);
        }

        private void mainView_DragEnter(object sender, DragEventArgs e)
        {
            // The effect is set to Copy only for file drops; for any other data it stays None, so
            // WinForms shows the no-drop cursor and DragDrop is not raised.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void mainView_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // For the FileDrop format the data is an array of full file paths.
                string[] paths = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (var p in paths)
                {
                    if (Path.GetExtension(p) == ".png")
                    {
                    }
                }
            }
        }
    }
}
