/*
 * Holds which curve keyframe is selected and which of its tangents.
 */
namespace Editor.EditorCore.CurveEditor
{
    public class KeyFrameSelect
    { // 前面的值是当前选中关键帧的索引 后面的值哪个切线选中
        public int keyFrameIndex;
        public bool inTagentSelected;
        public bool outTagentSelected;
    }
}
