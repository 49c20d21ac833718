/*
 * Groups the scale, colour and opacity press effects of a target node under one expandable
 * property grid entry. Each getter builds a new wrapper from the stored Lua state and target node.
 * Each setter ignores its input, so edits happen inside the expanded wrappers.
 */
using System.ComponentModel;

namespace Editor.Plugins.UIEditor.Widgets
{
    /// <summary>
    /// 点击效果
    /// </summary>
    [DefaultProperty("PressedEffect")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PressedEffect
    {
        private dynamic mLua;
        private dynamic mTargetNode;
        public PressedEffect(object lua,object targetNode) { mLua = lua;mTargetNode = targetNode; }

        [Category("效果")]
        [Description("")]
        public ScalePressedEffect 缩放效果
        {
            get
            {
                // Each read creates a fresh wrapper, and this class keeps none of them.
                return new ScalePressedEffect(mLua,mTargetNode);
            }
            // The empty setter accepts assignments from the grid and discards them.
            set {  }
        }
        [Description("")]
        [Category("效果")]
        public ColorPressedEffect 变色效果
        {
            get 
            {
                return new ColorPressedEffect(mLua, mTargetNode);
            }
            set { }
        }
        [Category("效果")]
        [Description("")]
        public OpacityPressedEffect 透明度效果
        {
            get
            {
                return new OpacityPressedEffect(mLua, mTargetNode);
            }
            set { }
        }
    }
}
