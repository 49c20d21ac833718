/*
 * Exposes a scale pressed effect in a property grid, forwarding duration and scale to getEffect()
 * on every access.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Editor.Plugins.UIEditor.Widgets
{
    [DefaultProperty("ScalePressedEffect")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ScalePressedEffect : PressedEffectBase
    {
        public ScalePressedEffect(System.Object lua, System.Object targetNode)
        {
            mLua = lua;
            mTargetNode = targetNode;
            mClassName = "ScalePressedEffect";
        }

        [Category("效果"), Description("")]
        public float 动画长度
        {
            get { return (float)getEffect().getDuration(); }
            set { getEffect().setDuration(value); }
        }

        [Category("效果")]
        [TypeConverter(typeof(System.Drawing.PointFConverter))]
        [Description("")]
        public PointF 缩放比例
        {
            // PointFConverter lets the grid edit the pair as text, while EditorGlobal.Singleton
            // converts between PointF and the effect's point type on each read and write; the
            // setter adds no checks.
            get { return EditorGlobal.Singleton.toPointF(getEffect().getScale()); }
            set { getEffect().setScale(EditorGlobal.Singleton.toCCPointF(value)); }
        }
    };
}
