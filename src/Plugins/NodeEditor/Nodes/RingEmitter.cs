/*
 * Lets a property grid edit a Lua-side ring emitter. An instance either adopts an existing Lua
 * object or creates one through CreateLuaObject. Each property reads and writes the Lua object
 * directly on every access, so the grid always shows the emitter's current values.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
namespace Editor.Plugins.NodeEditor.Nodes
{
    [TypeConverter(typeof(ExpandableObjectConverter)), DefaultProperty("RingEmitter")]
    class RingEmitter : AreaEmitter
    {
        public RingEmitter(object luaObject)
        {
            mLuaObject = luaObject;
        }
        public RingEmitter()
        {
        }
        public override void CreateLuaObject()
        {
            this.mLuaObject = EditorGlobal.Singleton.@global.cc.RingEmitter.create();
        }
        #region 属性
        [Category("RingEmitter"), TypeConverter(typeof(PointFConverter))]
        [Description("取值范围为[0, 1],取0时表示圆形体，取1表示圆，取之间值表示圆环")]
        public PointF 空心区域比例
        {
            get
            {
                // Each axis comes from its own Lua getter and is cast to float to build the
                // PointF.
                return new PointF((float)this.mLuaObject.getInnerSizeX(), (float)this.mLuaObject.getInnerSizeY());
            }
            set
            {
                // X and Y are written in two separate calls, unlike BoxEmitter, which sends one
                // converted point.
                this.mLuaObject.setInnerSizeX(value.X);
                this.mLuaObject.setInnerSizeY(value.Y);
            }
        }
        [Category("RingEmitter")]
        [Description("如果为360度就是环形发射器，如果小于360度则就是扇形发射器")]
        public float 扇形的张角
        {
            get
            {
                return (float)this.mLuaObject.getFanDegree();
            }
            set
            {
                // The angle is passed through unchecked: per the description, 360 gives a full
                // ring and smaller values give a fan.
                this.mLuaObject.setFanDegree(value);
            }
        }
        #endregion
    }
}
