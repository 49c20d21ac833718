/*
 * Exposes one terrain splatting layer of a dynamic material as properties that a property grid
 * shows as an expandable object. Every getter and setter first checks whether the layer index is
 * within the material's TERRAIN_LAYER_COUNT define. If it is, getters read the live material value
 * into a backing field, and setters write the field and then push it to the material. If it is
 * not, the backing fields act as a local cache of the last value.
 */
using System;
using System.Drawing;
using System.Drawing.Design;

namespace Editor.Plugins.MaterialEditor
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class SplattingLayer
    {
        /// <summary>
        /// Defaults returned while the layer has no sampler.
        /// </summary>
        protected bool mMipMap = true;
        protected bool mLinear = true;
        private PointF mTextureRepeat = new PointF(10, 10);
        private String mSurfaceLayer = "";

        TextureSplatting mParent;
        dynamic mLuaMaterial;
        int mLayerIndex;
        public SplattingLayer(object material, int layerIndex)
        {
            mLuaMaterial = material;
            mLayerIndex = layerIndex;
        }


        /// <summary>
        /// True only for 0 &lt;= index &lt; layer count, so a count of "3" allows indices 0 to 2.
        /// The define is parsed only if present, and int.Parse throws if its value is not an
        /// integer.
        /// </summary>
        bool hasLayer()
        {
            return mLayerIndex >= 0 && MaterialCore.Singleton.hasDefineInMaterial(mLuaMaterial,"TERRAIN_LAYER_COUNT") && mLayerIndex < int.Parse(MaterialCore.Singleton.getDefineInMaterial(mLuaMaterial, "TERRAIN_LAYER_COUNT"));
        }
        /// <summary>
        /// Layer 0 samples u_diffuseTexture, and any other layer k samples u_surfaceLayerMap(k+1),
        /// so index 1 maps to u_surfaceLayerMap2. Returns null when hasLayer fails.
        /// </summary>
        dynamic getSampler()
        {
            if (hasLayer())
            {
                if (mLayerIndex > 0)
                    return mLuaMaterial.getParameter("u_surfaceLayerMap" + (mLayerIndex + 1)).getSampler();
                else
                    return mLuaMaterial.getParameter("u_diffuseTexture").getSampler();
            }
            return null;
        }
        [System.ComponentModel.Category("TexCoordScale"), System.ComponentModel.Description("纹理坐标的缩放值"), System.ComponentModel.TypeConverter(typeof(PointFConverter))]
        public PointF Repeat
        {
            get
            {
                if (hasLayer())
                {
                    // Names are one-based, so index 0 reads v_texCoordTerrainRepeat1. This
                    // overwrites the cached value with the material's value.
                    mTextureRepeat = EditorGlobal.Singleton.toPointF(mLuaMaterial.getParameter("v_texCoordTerrainRepeat" + (mLayerIndex + 1)).getVector2());
                }
                return mTextureRepeat;
            }
            set
            {
                // Stored even without a layer, so the getter returns it until the layer exists.
                mTextureRepeat = value;
                if (hasLayer())
                    mLuaMaterial.getParameter("v_texCoordTerrainRepeat" + (mLayerIndex + 1)).setVector2(EditorGlobal.Singleton.toCCPointF(mTextureRepeat));
            }
        }

        [System.ComponentModel.Category("MaterialTexture"), System.ComponentModel.Description("纹理资源路径")]
        [System.ComponentModel.Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        [UIFilenameEditor.FileDialogFilter("图片文件(*.png;*.jpg)|*.png;*.jpg|*.*|*.*")]
        public String Texture
        {
            get
            {
                // Each getSampler call re-evaluates hasLayer and fetches the parameter again.
                if (getSampler()!=null)
                {
                    mSurfaceLayer = getSampler().getTextureName();
                }
                return mSurfaceLayer;
            }
            set
            {
                mSurfaceLayer = value;
                if (getSampler() != null)
                {
                    getSampler().setTextureName(mSurfaceLayer);
                }
            }
        }
        [System.ComponentModel.Category("MaterialTexture"), System.ComponentModel.Description("纹理资源路径")]
        public bool MipMap
        {
            get
            {
                if (getSampler() != null)
                {
                    mMipMap = getSampler().getMipmap();
                }
                return mMipMap;
            }
            set
            {
                // Assigned before the sampler check, so the value survives when the layer is
                // absent.
                mMipMap = value;
                if (getSampler() != null)
                {
                    getSampler().setMipmap(mMipMap);
                }
            }
        }
        [System.ComponentModel.Category("MaterialTexture"), System.ComponentModel.Description("纹理放大缩小时是否使用线性插值过滤方式")]
        public bool Linear
        {
            get
            {
                if (getSampler() != null)
                {
                    mLinear = getSampler().isLinearMode();
                }
                return mLinear;
            }
            set
            {
                // Passes value rather than the field, which hold the same value here.
                mLinear = value;
                if (getSampler() != null)
                {
                    getSampler().setLinearMode(value);
                }
            }
        }
    }
}
