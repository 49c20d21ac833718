using System.Windows.Forms;

namespace Editor.Plugins
{
    /// <summary>
    /// Plugin for model files: it names the file extension and editor class and lists the node
    /// types a model document can hold.
    /// </summary>
    class ModelEditorPlugin:NodeEditorPlugin
    {
        public ModelEditorPlugin()
        {
            mName = "模型";
            mExt = "model";
            mEditorClassName = "ModelEditor";

            addNodeType(typeof(Plugins.NodeEditor.Nodes.ModelNode), Keys.D1);
        }

        public override void init()
        {
            base.init();
            EditorUI.Singleton.mainForm.setCameraMode(CameraMode.Camera_3D);
        }
    }
}
