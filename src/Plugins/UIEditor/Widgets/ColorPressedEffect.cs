/*
 * Exposes a color pressed effect to a property grid as an expandable object. Its two properties
 * keep no state of their own: each read and write goes through getEffect(), and the color is
 * converted between Color and the effect's 3B form by EditorGlobal.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Editor.Plugins.UIEditor.Widgets
{
    [DefaultProperty("ColorPressedEffect")]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ColorPressedEffect : PressedEffectBase
    {
        /// <summary>
        /// The body only assigns the base fields mLua, mTargetNode and mClassName and does not call
        /// getEffect() itself.
        /// </summary>
        public ColorPressedEffect(System.Object lua, System.Object targetNode)
        {
            mLua = lua;
            mTargetNode = targetNode;
            mClassName = "ColorPressedEffect";
        }

        [Category("效果"), Description("")]
        public float 动画长度
        {
            get { return (float)getEffect().getDuration(); }
            set { getEffect().setDuration(value); }
        }

        [System.ComponentModel.Editor(typeof(Editor.EditorCore.CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(System.Drawing.HexColorConverter))]
        [Category("效果"), Description("")]
        public Color 颜色
        {
            // Both directions go through EditorGlobal.Singleton, so a clean round trip depends on
            // toColorBy3B and toColor3B matching each other.
            get { return EditorGlobal.Singleton.toColorBy3B(getEffect().getColor()); }
            set { getEffect().setColor(EditorGlobal.Singleton.toColor3B(value)); }
        }
    };
}
