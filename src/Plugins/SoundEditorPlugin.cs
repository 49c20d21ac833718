using System.Windows.Forms;

namespace Editor.Plugins
{
    /// <summary>
    /// Plugin for sound files: it names the file extension and editor class and lists the node
    /// types a sound document can hold.
    /// </summary>
    class SoundEditorPlugin:NodeEditorPlugin
    {
        public SoundEditorPlugin()
        {
            mName = "声音";
            mExt = "sound";
            mEditorClassName = "SoundEditor";

            addNodeType(typeof(Plugins.NodeEditor.Nodes.SoundSourceNode), Keys.D1);
        }

        public override void init()
        {
            base.init();
            EditorUI.Singleton.mainForm.setCameraMode(CameraMode.Camera_3D);
        }
    }
}
