/*
 * Exposes a particle emitter that lives in Lua as a set of editable properties, so a PropertyGrid
 * can show and change it. Nothing is stored on the C# side: each getter and setter forwards to the
 * dynamic mLuaObject. Vectors and colours pass through EditorGlobal.Singleton helpers in both
 * directions. The Category, Description and Editor attributes control how the grid groups, labels
 * and edits each value.
 */
using Editor.EditorCore;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using Editor.Plugins.NodeEditor;
using Editor.Plugins.NodeEditor.Nodes;

namespace Editor.Plugins.NodeEditor.Nodes
{
    /// <summary>
    /// ExpandableObjectConverter lets a grid show this object as an expandable node with its own
    /// properties when it appears as the value of another property.
    /// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [DefaultProperty("ParticleEmitter")]
    class ParticleEmitter
    {
        /// <summary>
        /// Every property and ToString dispatch through this field at runtime, so a Lua object must
        /// be assigned before the instance is shown in a grid; calling members on a null dynamic
        /// throws a RuntimeBinderException.
        /// </summary>
        public dynamic mLuaObject = null;

        public ParticleEmitter()
        {
        }

        /// <summary>
        /// The body is empty, so calling this on the base class creates nothing and leaves
        /// mLuaObject as it was.
        /// </summary>
        public virtual void CreateLuaObject()
        {

        }
        
        ~ParticleEmitter()
        {
        }

        public override string ToString()
        {
            // The grid shows this as the node's text, so the label comes from the Lua object's
            // ClassName rather than from any C# type name.
            return mLuaObject.ClassName;
        }

        #region Properties
        /// <summary>
        /// UIBoolEditor supplies the grid editor for this flag; the value is read from and written
        /// to the Lua object on every access.
        /// </summary>
        [Description("发射器是否起效"), Category("基础属性"), Editor(typeof(UIBoolEditor),typeof(UITypeEditor))]
        public bool Active
        {
            get { return mLuaObject.isActivate(); }
            set { mLuaObject.setActivate(value); }
        }
        [Category("基础属性"), Description("发射器名称")]
        public string 发射器名称
        {
            get { return mLuaObject.getName(); }
            set { mLuaObject.setName(value); }
        }
        [Category("基础属性"), Description("发射器位置")]
        public Vector3 发射器位置
        {
            // The Lua side returns its own vector type, so toVector3 converts it for the grid and
            // toCCVector3 converts edited values back before they are stored.
            get { return EditorGlobal.Singleton.toVector3(mLuaObject.getPosition()); }
            set {
                mLuaObject.setPosition(EditorGlobal.Singleton.toCCVector3(value));
            }
        }
        [Description("设置发射的粒子可以偏离发射方向的最大角（按角度计算，参看 direction）。此值设置为10允许粒子在任一方向上最多偏离发射方向10度。值180意味着可以朝任意方向发射，而0意味着总是精确地沿发射器方向发射"), Category("基础属性")]
        public float 发射角度
        {
            // The explicit cast is needed because a dynamic number returned from Lua has no
            // implicit conversion to float at runtime; the same pattern applies to every float
            // property below.
            get { return (float)mLuaObject.getAngle(); }
            set { mLuaObject.setAngle(value); }
        }
        [Category("基础属性"), Description("颜色区间开始的颜色,发射出的粒子会从ColourRangeStart到ColourRangeEnd随机取一个值"), Editor(typeof(Editor.EditorCore.CustomColorEditor), typeof(UITypeEditor)), TypeConverter(typeof(System.Drawing.HexColorConverter))] 
        public System.Drawing.Color ColourRangeStart
        {
            // Colours are converted both ways: toColor for display and toColor4F when writing
            // back. HexColorConverter handles the colour's text form in the grid.
            get { return EditorGlobal.Singleton.toColor(mLuaObject.getColourRangeStart()); }
            set { mLuaObject.setColourRangeStart(EditorGlobal.Singleton.toColor4F(value)); }
        }
        [Category("基础属性"), Description("颜色区间结束的颜色,发射出的粒子会从ColourRangeStart到ColourRangeEnd随机取一个值"), Editor(typeof(Editor.EditorCore.CustomColorEditor), typeof(UITypeEditor)), TypeConverter(typeof(System.Drawing.HexColorConverter))]
        public System.Drawing.Color ColourRangeEnd
        {
            get { return EditorGlobal.Singleton.toColor(mLuaObject.getColourRangeEnd()); }
            set { mLuaObject.setColourRangeEnd(EditorGlobal.Singleton.toColor4F(value)); }
        }
        [Description("设置发射器的方向"), Category("基础属性")]
        public Vector3 Direction
        {
            get { return EditorGlobal.Singleton.toVector3(mLuaObject.getDirection()); }
            set { mLuaObject.setDirection(EditorGlobal.Singleton.toCCVector3(value)); }
        }
        [Description("设置每秒要发射多少粒子"), Category("基础属性")]
        [ParticleEmitterId(1000)]
        public float 发射器频率
        {
            // The ParticleEmitterId attribute above tags only this property; the getter and setter
            // follow the same float pattern as the others.
            get { return (float)mLuaObject.getEmissionRate(); }
            set { mLuaObject.setEmissionRate(value); }
        }
        [Description("设置每个粒子在被销毁之前存活的随机最小秒数"), Category("基础属性")]
        public float 最小生命持续时间
        {
            get { return (float)mLuaObject.getMinTimeToLive(); }
            set { mLuaObject.setMinTimeToLive(value); }
        }
        [Description("设置每个粒子在被销毁之前存活的随机最大秒数"), Category("基础属性")]
        public float 最大生命持续时间
        {
            get { return (float)mLuaObject.getMaxTimeToLive(); }
            set { mLuaObject.setMaxTimeToLive(value); }
        }
        [Description("设置每个粒子发射时的最小速度"), Category("基础属性")]
        public float 最小发射速度
        {
            get { return (float)mLuaObject.getMinParticleVelocity(); }
            set { mLuaObject.setMinParticleVelocity(value); }
        }
        [Description("设置每个粒子发射时的最大速度"), Category("基础属性")]
        public float 最大发射速度
        {
            get { return (float)mLuaObject.getMaxParticleVelocity(); }
            set { mLuaObject.setMaxParticleVelocity(value); }
        }
        [Description("设置发射器处于活动状态的随机最小秒数"),Category("高级属性")]
        public float 最小发射持续时间
        {
            get { return (float)mLuaObject.getMinDuration(); }
            set { mLuaObject.setMinDuration(value); }
        }
        [Description("设置发射器处于活动状态的随机最大秒数"), Category("高级属性")]
        public float 最大发射持续时间
        {
            get { return (float)mLuaObject.getMaxDuration(); }
            set { mLuaObject.setMaxDuration(value); }
        }
        [Description("设置重新开始发射需要等待的随机最小秒数"), Category("高级属性")]
        public float 重复发射最小延迟
        {
            get { return (float)mLuaObject.getMinRepeatDelay(); }
            set { mLuaObject.setMinRepeatDelay(value); }
        }
        [Description("设置重新开始发射需要等待的随机最大秒数"), Category("高级属性")]
        public float 重复发射最大延迟
        {
            get { return (float)mLuaObject.getMaxRepeatDelay(); }
            set { mLuaObject.setMaxRepeatDelay(value); }
        }
        [Description("让这个发射器发射一个发射器出来（而不是发射一个普通粒子），需要指定一个在这里粒子效果中存在的发射器的名字，这个名字定义在发射器的Name属性中"), Category("高级属性")]
        public string EmittedEmitter
        {
            // The name is passed through unchanged, and nothing here checks that an emitter with
            // this name exists.
            get { return mLuaObject.getEmittedEmitter(); }
            set { mLuaObject.setEmittedEmitter(value); }
        }
        #endregion
    }
}
