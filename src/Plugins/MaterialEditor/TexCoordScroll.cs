/*
 * Exposes a scripted material's texture-offset settings as properties for a property grid, working
 * through the dynamic material object in mLuaMaterial. Active toggles the TEXTURE_OFFSET define
 * together with the u_textureOffset parameter, and TexScroll edits that parameter's vector
 * directly. The animation properties look up an animation on u_textureOffset by the internal name
 * from the global AnimationUtils. When that animation exists they read and write its clip, channel
 * and curve; when it does not, they fall back to private fields. AnimationActive reads those
 * fields when it builds a new animation, so repeat count, duration and direction set beforehand
 * take effect on creation.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Editor.Plugins.MaterialEditor
{
    [TypeConverter(typeof (ExpandableObjectConverter))]
    [DefaultProperty("TexCoordScroll")]
    public class TexCoordScroll : MaterialEffect
    {
        /// <summary>
        /// Declared dynamic, so every member call on it is resolved at run time against the script
        /// object, with no compile-time checking.
        /// </summary>
        private dynamic mLuaMaterial;

        [Browsable(false)]
        public object LuaMaterial
        {
            get { return mLuaMaterial; }
        }

        /// <summary>
        /// These hold the values used while no animation exists: _repeatCount starts at 0,
        /// _duration is in seconds, and _animationScroll is the default scroll target (1,0).
        /// </summary>
        private int _repeatCount;
        private float _duration = 1f;
        private PointF _animationScroll = new PointF(1, 0);

        public TexCoordScroll(object material)
        {
            mLuaMaterial = material;
        }

        private string MaterialInternalAnimationName
        {
            get { return EditorGlobal.Singleton.global.cc.AnimationUtils.getMaterialInternalAnimation(); }
        }

        [Description("纹理UV滚动是否起效果")]
        [Category("TexCoordScroll")]
        public bool Active
        {
            get {
                    // Only the presence of the define decides the result, not whether
                    // u_textureOffset exists.
                    return MaterialCore.Singleton.hasDefineInMaterial(mLuaMaterial,"TEXTURE_OFFSET");
            }
            set
            {
                if (value)
                {
                    MaterialCore.Singleton.setDefineInMaterial("TEXTURE_OFFSET", "", mLuaMaterial);
                    mLuaMaterial.getParameter("u_textureOffset").setVector2(mLuaMaterial.getParameter("u_textureOffset").getVector2());
                }
                else
                {
                    MaterialCore.Singleton.removeDefineInMaterial("TEXTURE_OFFSET", mLuaMaterial);
                    // Turning off removes the parameter itself as well as the define, not just the
                    // shader switch.
                    mLuaMaterial.removeParameter("u_textureOffset");
                }

                // Runs in both branches so the animation editor picks up the changed define and
                // parameter.
                MaterialCore.Singleton.refreshAnimationEditor();

            }
        }


        [Category("TexCoordScale")]
        [TypeConverter(typeof (PointFConverter))]
        [MaterialParameterName("u_textureOffset", MaterialParameterType.VECTOR2)]
        [Description("纹理坐标的缩放值")]
        public PointF TexScroll
        {
            get
            {
                return EditorGlobal.Singleton.toPointF(mLuaMaterial.getParameter("u_textureOffset").getVector2());
            }
            set
            {
                mLuaMaterial.getParameter("u_textureOffset").setVector2(EditorGlobal.Singleton.toCCPointF(value));

            }
        }

        private dynamic getAnimation()
        {
            var offset = mLuaMaterial.getParameter("u_textureOffset");
           return offset.getAnimation(MaterialInternalAnimationName);
        }

        /// <summary>
        /// Returns null when the offset parameter has no animation under the internal name.
        /// Otherwise it returns the channel that findChannel gives for the parameter and 1, and
        /// AnimationActive uses this as its on/off test.
        /// </summary>
        private dynamic getChannel()
        {
            var offset = mLuaMaterial.getParameter("u_textureOffset");
            var animation = offset.getAnimation(MaterialInternalAnimationName);
            if (animation!=null)
            {
                return animation.findChannel(offset, 1);
            }
            return null;
        }

        [Description("纹理UV滚动动画")]
        [Category("TexCoordScroll")]
        public bool AnimationActive
        {
            get
            {
                return getChannel() != null;
            }
            set
            {
                var offset = mLuaMaterial.getParameter("u_textureOffset");
                if (!value)
                {
                    // Only the animation registered under the internal name is removed; the offset
                    // keeps whatever value it last had.
                    var animation = offset.getAnimation(MaterialInternalAnimationName);
                    if (animation!=null)
                    {
                        offset.removeAnimation(animation);
                    }
                }
                else
                {
                    offset.setVector2(EditorGlobal.Singleton.toCCPointF(new PointF(0,0)));
                    // The animation scrolls from (0,0) to the direction (by default (1,0)) over
                    // _duration; the direction, repeat count and duration stored while no
                    // animation existed are applied here.
                    var animation = offset.createAnimationFromTo(MaterialInternalAnimationName, 1,
                        EditorGlobal.Singleton.@global.table.pack.Call(0,0), EditorGlobal.Singleton.@global.table.pack.Call(_animationScroll.X,_animationScroll.Y), 4,
                        _duration);
                    // The repeat count is set on the clip before play starts; it comes from
                    // _repeatCount, which is 0 unless changed while no animation existed.
                    var clip = animation.getClip();
                    clip.setRepeatCount(_repeatCount);
                    clip.play();
                }
            }
        }


        [Category("TexCoordScroll")]
        [Description("纹理UV滚动的重复次数")]
        public int AnimationRepeatCount
        {
            get
            {
                // A live clip's value takes precedence over the cached field.
                var animation = getAnimation();
                if (animation != null)
                {
                    var clip = animation.getClip();
                    return (int)clip.getRepeatCount();
                }
                return _repeatCount;
            }
            set
            {
                // While an animation exists, only the clip is changed and _repeatCount keeps its
                // older value, so turning the animation off and on again restores that older
                // count.
                var animation = getAnimation();
                if (animation!=null)
                {
                    var clip = animation.getClip();
                    clip.setRepeatCount(value);
                }
                else
                {
                    _repeatCount = value;
                }
            }
        }


        [Category("TexCoordScroll")]
        [Description("纹理UV滚动一次的时长")]
        public float AnimationDuration
        {
            get
            {
                var channel = getChannel();
                if (channel==null)
                {
                    return _duration;
                }
                // The channel stores milliseconds and this property uses seconds; for example, a
                // channel duration of 2500 is returned as 2.5.
                return (float)channel.getDuration()/1000;
            }
            set
            {
                var channel = getChannel();

                if (channel == null)
                {
                    _duration = value;
                    return;
                }
                channel.setDuration(value*1000);
                // The animation's total must be recalculated before it is copied to the clip,
                // otherwise the clip keeps the length from before the change.
                getAnimation().recalcDuration();
                var animation = getAnimation();
                var clip = animation.getClip();
                clip.setDuration(animation.getDuration());
                // The field is kept in step so that a recreated animation gets the same duration.
                _duration = value;
            }
        }

        [Category("TexCoordScale")]
        [TypeConverter(typeof (PointFConverter))]
        [Description("纹理UV滚动动画的滚动方向")]
        public PointF AnimationScroll
        {
            get
            {
                var channel = getChannel();
                if (channel == null)
                {
                    return _animationScroll;
                }
                // Curve point 1 holds the scroll target: value 0 is X and value 1 is Y. Copying
                // them into the field means a later recreation reuses this direction.
                var point = channel.getCurve().getPoint(1);
                _animationScroll.X = (float)point.getValue(0);
                _animationScroll.Y = (float)point.getValue(1);

                return _animationScroll;
            }
            set
            {
                // The field is updated even when no channel exists, so the value applies the next
                // time AnimationActive creates the animation.
                _animationScroll = value;
                var channel = getChannel();
                if (channel != null)
                {
                    var point = channel.getCurve().getPoint(1);
                    point.setValue(0, _animationScroll.X);
                    point.setValue(1, _animationScroll.Y);
                }

            }

        }

    }
}
