using System;
using System.Windows.Forms;

namespace Editor.EditorCore.AnimationEditor
{
    /// <summary>
    /// Modeless window that shows the animation's clip in a property grid; edits go straight to the
    /// script clip through AnimationClip.
    /// </summary>
    public partial class AnimationClipEditor : Form
    {
        public AnimationClipEditor(AnimationClock clock, dynamic animation)
        {
            InitializeComponent();
            mPropertyGrid.SelectedObject = new AnimationClip(clock, animation.getClip());
        }
    }
}
