/*
 * Exposes a scripted camera's parameters as float properties for a property grid. Each getter
 * reads the current value from mLuaObject and casts it to float. Each setter writes one component
 * through the matching setter on mLuaObject and then calls applyCameraParam so the camera picks up
 * the change. Spherical position, look-at offset, field of view and clip planes all work this way,
 * and the node caches none of these values.
 */
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace Editor.Plugins.NodeEditor.Nodes
{
    /// <summary>
    /// ExpandableObjectConverter lets the grid show the node's properties as an expandable group.
    /// </summary>
    [DefaultProperty("CustomCameraNode")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CustomCameraNode : EffectNode
    {
       
        /// <summary>
        /// Both arguments are stored unchanged, and every property reads or writes through
        /// mLuaObject.
        /// </summary>
        public CustomCameraNode(object lua, object luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }
        /// <summary>
        /// Assigns nothing, so mLuaObject must be set before any property is read or written.
        /// </summary>
        public CustomCameraNode()
        {
           
        }

        [Category("CustomCameraNode")]
        [Description("半径，离原点的距离，一般是一个正数")]
        [PropertyId(500)]
        public float 球面坐标半径
        {
            get
            {
                // getSpherical packs radius, longitude and latitude into x, y and z; the radius is
                // x.
                return (float)mLuaObject.getSpherical().x;
            }
            set
            {
                // Only the radius is passed; longitude and latitude are not sent with it.
                mLuaObject.setSphericalRadius(value);
                mLuaObject.applyCameraParam();
            }
        }
        [Category("CustomCameraNode")]
        [Description("经度，0~360，0代表正前方，180代表正后方")]
        [PropertyId(501)]
        public float 球面坐标经度
        {
            get
            {
                // Longitude is y of the same vector; 0 faces forward and 180 faces behind.
                return (float)mLuaObject.getSpherical().y;
            }
            set
            {
                mLuaObject.setSphericalLon(value);
                mLuaObject.applyCameraParam();
            }
        }
        [Category("CustomCameraNode")]
        [PropertyId(502)]
        [Description("纬度，90代表水平位置，180代表底，0代表顶")]
        public float 球面坐标纬度
        {
            get
            {
                // Latitude is z: 0 is the top, 90 is horizontal and 180 is the bottom.
                return (float)mLuaObject.getSpherical().z;
            }
            set
            {
                mLuaObject.setSphericalLat(value);
                mLuaObject.applyCameraParam();
            }
        }
        [Category("CustomCameraNode")]
        [Description("相机观察点X轴的偏移量")]
        [PropertyId(503)]
        public float 相机中心点X偏移
        {
            get
            {
                // getOffset packs the look-at point's shift into x, y and z, and each property
                // reads one axis.
                return (float)mLuaObject.getOffset().x;
            }
            set
            {
                mLuaObject.setOffsetX(value);
                mLuaObject.applyCameraParam();
            }
        }
        [Category("CustomCameraNode")]
        [Description("相机观察点Y轴的偏移量")]
        [PropertyId(504)]
        public float 相机中心点Y偏移
        {
            get
            {
                return (float)mLuaObject.getOffset().y;
            }
            set
            {
                mLuaObject.setOffsetY(value);
                mLuaObject.applyCameraParam();
            }
        }
        [Category("CustomCameraNode")]
        [Description("相机观察点Z轴的偏移量")]
        [PropertyId(505)]
        public float 相机中心点Z偏移
        {
            get
            {
                return (float)mLuaObject.getOffset().z;
            }
            set
            {
                mLuaObject.setOffsetZ(value);
                mLuaObject.applyCameraParam();
            }
        }
        [Category("CustomCameraNode")]
        [Description("相机广角Fovy")]
        [PropertyId(506)]
        public float 相机广角
        {
            get
            {
                // The field of view comes back as a single value rather than a vector component.
                return (float)mLuaObject.getFieldOfView();
            }
            set
            {
                mLuaObject.setFieldOfView(value);
                mLuaObject.applyCameraParam();
            }
        }
        [Category("CustomCameraNode")]
        [Description("")]
        public float 相机近裁面
        {
            get
            {
                return (float)mLuaObject.getNearPlane();
            }
            set
            {
                mLuaObject.setNearPlane(value);
                mLuaObject.applyCameraParam();
            }
        }
        [Category("CustomCameraNode")]
        [Description("")]
        public float 相机远裁面
        {
            get
            {
                return (float)mLuaObject.getFarPlane();
            }
            set
            {
                // Like every setter here, applyCameraParam runs right after one value is written,
                // so each edit reaches the camera on its own.
                mLuaObject.setFarPlane(value);
                mLuaObject.applyCameraParam();
            }
        }
    }
}
