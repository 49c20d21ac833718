/*
 * Exposes a skeleton-animation effect's settings to a property grid, where each property reads
 * from and writes to the script object held in mLuaObject. Several setters do more than store a
 * value: they also update the running animation so the change shows at once. The debug toggles act
 * only when a SkeletonInstance exists. The constructor sets mLuaObject, which every property
 * accessor needs.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultProperty("SkeletonEffectNode")]
    public class SkeletonEffectNode : EffectNode
    {
        /// <summary>
        /// Stores both handles as given; nothing here checks them for null.
        /// </summary>
        public SkeletonEffectNode(object lua, object luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }
        [Description("骨骼动画文件")]
        [Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [UIFilenameEditor.FileDialogFilterAttribute("骨骼动画文件(*.json)|*.json|*.*|*.*")]
        [Category("SkeletonEffectNode")]
        public string SkeletonFile
        {
            get
            {

                   return mLuaObject.SkeletonFile;
            }
            set
            {

                    mLuaObject.setSkeletonFile(value);
            }
        }
        [Editor(typeof(AnimationNameSelectorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("SkeletonEffectNode")]
        [Description("默认播放的动画")]
        public string DefaultAnimation
        {
            get
            {

                   return mLuaObject.DefaultAnimation;
            }
            set
            {

                    // The mix is set before DefaultAnimation is overwritten because it needs the
                    // previous name as the source. For example, switching from "idle" to "run"
                    // sets a 0.2 mix from idle to run, then plays "run" with the current loop
                    // flag.
                    mLuaObject.setMix(mLuaObject.DefaultAnimation, value, 0.2);
                    mLuaObject.DefaultAnimation = value;
                    mLuaObject.playAnimation(mLuaObject.DefaultAnimation, mLuaObject.DefaultAnimationLoop);
            }
        }
        [Description("默认播放的动画是否自动循环")]
        [Category("SkeletonEffectNode")]
        public bool DefaultAnimationLoop
        {
            get
            {

                   return (bool)mLuaObject.DefaultAnimationLoop;
            }
            set
            {

                    mLuaObject.DefaultAnimationLoop = value;
                    // Replays the current default animation so the new loop flag is used right
                    // away.
                    mLuaObject.playAnimation(mLuaObject.DefaultAnimation, mLuaObject.DefaultAnimationLoop);
            }
        }
        [Editor(typeof(SkinNameSelectorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("SkeletonEffectNode")]
        [Description("默认皮肤")]
        public string DefaultSkin
        {
            get
            {

                   return mLuaObject.DefaultSkin;
            }
            set
            {

                    mLuaObject.DefaultSkin = value;
                    // Stores the skin name and also applies it to the running skeleton.
                    mLuaObject.setSkin(value);
            }
        }
        [Category("SkeletonEffectNode")]
        [Description("骨骼动画整体缩放")]
        [TypeConverter(typeof(PointFConverter))]
        public PointF 骨骼动画整体缩放
        {
            get
            {

                   // Calls getSkeletonScale once for each component and casts each to float to
                   // build the PointF.
                   return new PointF((float)mLuaObject.getSkeletonScale().x, (float)mLuaObject.getSkeletonScale().y);
            }
            set
            {

                    // Converts the grid's PointF with EditorGlobal before passing it on.
                    mLuaObject.setSkeletonScale(EditorGlobal.Singleton.toCCPointF(value));
            }
        }
        [Category("调试选项")]
        [Description("显示骨头上的挂接Slot")]
        public bool 显示Slot
        {
            get
            {

                   // With no SkeletonInstance the grid shows false, and the setter ignores any
                   // value, so the toggle stays off until an instance exists.
                   return (bool)(mLuaObject.SkeletonInstance == null ? false : mLuaObject.SkeletonInstance.isDebugSlotsVisible());
            }
            set
            {

                    if (mLuaObject.SkeletonInstance != null)
                    {
                        mLuaObject.SkeletonInstance.setDebugSlotsVisible(value);
                    }
            }
        }
        [Description("显示骨骼树状结构")]
        [Category("调试选项")]
        public bool 显示Bone
        {
            get
            {

                   // Same null handling as the slot toggle: false when no instance exists.
                   return (bool)(mLuaObject.SkeletonInstance == null ? false : mLuaObject.SkeletonInstance.isDebugBonesVisible());
            }
            set
            {

                    if (mLuaObject.SkeletonInstance != null)
                    {
                        mLuaObject.SkeletonInstance.setDebugBonesVisible(value);
                    }
            }
        }
    }
}
