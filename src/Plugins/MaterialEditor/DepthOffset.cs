/*
 * Exposes a depth-offset effect of a dynamic Lua material for property-grid editing. Active
 * toggles the NO_Z_FIGHTING define together with the u_depthOffset parameter. Z_DepthOffset goes
 * through the mDepthOffset cache, so a value set while inactive reaches the material once Active
 * is set.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

namespace Editor.Plugins.MaterialEditor
{
    [DefaultProperty("DepthOffset")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DepthOffset : MaterialEffect
    {
        public dynamic mLuaMaterial;
        float mDepthOffset;

        public DepthOffset(object material)
        {
            mLuaMaterial = material;
        }

        [Browsable(false)]
        public object LuaMaterial { get { return mLuaMaterial; } }

        [Category("DepthOffset"), Description("是否启用深度缓冲偏移")]
        public bool Active
        {
            get { return MaterialCore.Singleton.hasDefineInMaterial(mLuaMaterial, "NO_Z_FIGHTING"); }
            set
            {
                if (value)
                {
                    MaterialCore.Singleton.setDefineInMaterial("NO_Z_FIGHTING", "", mLuaMaterial);
                    // Enabling writes the cached mDepthOffset into the parameter, so an offset
                    // chosen before activation is kept.
                    mLuaMaterial.getParameter("u_depthOffset").setFloat(mDepthOffset);
                }
                else
                {
                    MaterialCore.Singleton.removeDefineInMaterial("NO_Z_FIGHTING", mLuaMaterial);
                    mLuaMaterial.removeParameter("u_depthOffset");
                }
                MaterialCore.Singleton.refreshAnimationEditor();
            }
        }
        [Category("DepthOffset"), Description("渲染的深度偏移值，如果大于0则靠前渲染，小于0则靠后渲染,此值的范围为[-1,1],一般都很小")]
        public float Z_DepthOffset
        {
            get
            {
                // Without the define, the getter drops any leftover parameter and returns the
                // cached value instead of reading the material.
                if (!MaterialCore.Singleton.hasDefineInMaterial(mLuaMaterial, "NO_Z_FIGHTING"))
                    mLuaMaterial.removeParameter("u_depthOffset");
                else
                    mDepthOffset = (float)mLuaMaterial.getParameter("u_depthOffset").getFloat();
                return mDepthOffset;
            }
            set
            {
                mDepthOffset = value;
                // The value is only written through when the parameter exists; otherwise it stays
                // cached until Active is enabled.
                if (mLuaMaterial.hasParameter("u_depthOffset"))
                    mLuaMaterial.getParameter("u_depthOffset").setFloat(mDepthOffset);
            }
        }
    }
}
