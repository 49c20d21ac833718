/*
 * Lets a property grid edit a scripted scene object's fog settings and height map file. Each
 * property reads its value through dynamic calls on mLuaObject, which the two-argument constructor
 * assigns. Each fog setter reads the whole fog value, changes one field and writes it back with
 * setFog.
 */
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;

using Editor.EditorCore;
using System.Drawing;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultProperty("Scene")]
    public class Scene : Node
    {
        public Scene()
        {
        }

        /// <summary>
        /// Keeps both handles. Only mLuaObject is used by the properties below, so it must be set
        /// before the grid reads any of them.
        /// </summary>
        public Scene(object lua, object luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

        /// <summary>
        /// 雾化类型
        /// </summary>
        [Category("Fog"), Description("雾化类型")]
        public FogMode FogMode {
            // The stored value is cast straight to the enum. A number with no matching FogMode
            // member still passes through unchanged.
            get { return (FogMode)(mLuaObject.getFog().FogMode); }
            set {
                // Read-modify-write: the other fog fields keep their current values. setFog stores
                // the edited fog, so the change does not depend on getFog returning a live
                // reference.
                dynamic fog = mLuaObject.getFog();
                fog.FogMode = (int)value;
                mLuaObject.setFog(fog);
            }
        }

        /// <summary>
        /// 雾化颜色
        /// </summary>
        [Category("Fog"), Description("雾化颜色"), EditorAttribute(typeof(CustomColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(HexColorConverter))]
        public Color FogColor {
            // EditorGlobal converts between the scene's color value and System.Drawing.Color in
            // both directions.
            get { return EditorGlobal.Singleton.toColor(mLuaObject.getFog().FogColor); }
            set {
                dynamic fog = mLuaObject.getFog();
                fog.FogColor = EditorGlobal.Singleton.toColor4F(value);
                mLuaObject.setFog(fog);
            }
        }

        /// <summary>
        /// 雾化开始距离
        /// </summary>
        [Category("Fog"), Description("雾化开始距离")]
        public float FogStart {
            // The dynamic result is cast explicitly to float so the grid gets a typed value.
            get { return (float)(mLuaObject.getFog().FogStart); }
            set {
                dynamic fog = mLuaObject.getFog();
                fog.FogStart = value;
                mLuaObject.setFog(fog);
            }
        }

        /// <summary>
        /// 雾化结束距离
        /// </summary>
        [Category("Fog"), Description("雾化结束距离")]
        public float FogEnd {
            get { return (float)(mLuaObject.getFog().FogEnd); }
            set {
                dynamic fog = mLuaObject.getFog();
                fog.FogEnd = value;
                mLuaObject.setFog(fog);
            }
        }

        /// <summary>
        /// 浓度参数
        /// </summary>
        [Category("Fog"), Description("浓度参数")]
        public float FogDensity {
            get { return (float)(mLuaObject.getFog().FogDensity); }
            set {
                dynamic fog = mLuaObject.getFog();
                fog.FogDensity = value;
                mLuaObject.setFog(fog);
            }
        }

        /// <summary>
        /// 高度图文件
        /// </summary>
        [Category("Scene"), Description("高度图文件"), EditorAttribute(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        [UIFilenameEditor.FileDialogFilter("高度图文件(*.hmap)|*.hmap|*.*|*.*")]
        public string HeightMap {
            // The file path is read and written directly, with no read-modify-write round trip
            // like the fog properties.
            get { return mLuaObject.getHeightMap(); }
            set { mLuaObject.setHeightMap(value); }
        }
    }
}
