/*
 * Exposes an opacity pressed effect in a property grid; both properties forward every get and set
 * to getEffect(), so edits apply directly and nothing is cached here.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Editor.Plugins.UIEditor.Widgets
{
    [DefaultProperty("OpacityPressedEffect")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class OpacityPressedEffect : PressedEffectBase
    {
        public OpacityPressedEffect(System.Object lua, System.Object targetNode)
        {
            mLua = lua;
            mTargetNode = targetNode;
            mClassName = "OpacityPressedEffect";
        }

        [Category("效果"), Description("")]
        public float 动画长度
        {
            get { return (float)getEffect().getDuration(); }
            set { getEffect().setDuration(value); }
        }

        [Category("效果"), Description("")]
        public float 透明度
        {
            // The getter casts getOpacity() to float; the setter passes the value on unchecked, so
            // any range rule lies with setOpacity.
            get { return (float)getEffect().getOpacity(); }
            set { getEffect().setOpacity(value); }
        }
    };
}
