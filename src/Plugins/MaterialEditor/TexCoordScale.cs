/*
 * Wraps a Lua-side material so a property grid can switch texture-coordinate scaling on or off and
 * edit it. Active adds or removes the TEXTURE_REPEAT define together with the u_textureRepeat
 * parameter. UVScale reads or writes that parameter's vector. While the parameter is absent, the
 * scale lives only in the cached mScale field and is pushed to the material the next time Active
 * is set true.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using LuaInterface;

namespace Editor.Plugins.MaterialEditor
{
    //texture repeat
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DefaultPropertyAttribute("TexCoordScale")]
    public class TexCoordScale : MaterialEffect
    {
        private dynamic mLuaMaterial = null;

        public TexCoordScale(dynamic material)
        {
            mLuaMaterial = material;
        }

        [Browsable(false)]
        public dynamic LuaMaterial
        {
            get
            {
                return mLuaMaterial;
            }
        }

        [Category("TexCoordScale"), Description("纹理缩放是否起效果")]
        public bool Active
        {
            get
            {
                // Active is worked out from whether the define is present; it is not stored on
                // this object.
                return MaterialCore.Singleton.hasDefineInMaterial(mLuaMaterial, "TEXTURE_REPEAT");
            }
            set
            {
                if (value)
                {
                    MaterialCore.Singleton.setDefineInMaterial("TEXTURE_REPEAT", "", mLuaMaterial);
                    // Seeds the parameter from the cached scale, so a value edited while inactive
                    // (default 1,1) takes effect on enabling.
                    mLuaMaterial.setVector2(mLuaMaterial.getParameter("u_textureRepeat"), EditorGlobal.Singleton.toCCPointF(mScale));
                }
                else
                {
                    MaterialCore.Singleton.removeDefineInMaterial("TEXTURE_REPEAT", mLuaMaterial);
                    // Once the parameter is removed, UVScale falls back to the cached field.
                    mLuaMaterial.removeParameter("u_textureRepeat");
                }

                MaterialCore.Singleton.refreshAnimationEditor();
            }
        }

        private PointF mScale = new PointF(1f, 1f);

        [Category("TexCoordScale"), Description("纹理坐标的缩放值")]
        [TypeConverter(typeof(PointFConverter))]
        [MaterialParameterName("u_textureRepeat", MaterialParameterType.VECTOR2)]
        public PointF UVScale
        {
            get 
            {
                if(mLuaMaterial.hasParameter("u_textureRepeat"))
                {
                    // Reading refreshes the cache from the material, so mScale tracks the live
                    // value whenever the parameter exists.
                    mScale = EditorGlobal.Singleton.toPointF(mLuaMaterial.getVector2(mLuaMaterial.getParameter("u_textureRepeat")));
                }
                return mScale; 
            }
            set 
            {
                mScale = value;

                // Without the parameter, the new value is only cached until Active is enabled.
                if (mLuaMaterial.hasParameter("u_textureRepeat"))
                {
                    mLuaMaterial.setVector2(mLuaMaterial.getParameter("u_textureRepeat"), EditorGlobal.Singleton.toCCPointF(mScale));
                }
            }
        }
    }
}
