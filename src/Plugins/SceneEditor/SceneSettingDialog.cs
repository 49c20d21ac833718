using System;
using System.Windows.Forms;

namespace Editor.Plugins.SceneEditor
{
    /// <summary>
    /// Asks for the scene size and tile size of a new scene. The fields keep the typed values only
    /// when the dialog is closed with OK.
    /// </summary>
    public partial class SceneSettingDialog : Form
    {
        public int mSceneWidth = 1024;
        public int mSceneHeight = 1024;
        public int mTileWidth = 32;
        public int mTileHeight = 32;

        public SceneSettingDialog()
        {
            InitializeComponent();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            mSceneWidth = (int)numericSceneWidth.Value;
            mSceneHeight = (int)numericSceneHeight.Value;
            mTileWidth = (int)numericTileWidth.Value;
            mTileHeight = (int)numericTileHeight.Value;
        }
    }
}
