/*
 * Exposes a material's terrain texture splatting settings as editable properties. The presence of
 * the TERRAIN_LAYER_COUNT define on the material acts as the on/off switch. Enabling writes that
 * define with the layer count, pushes each layer's repeat vector, creates samplers for layers two
 * and up, and binds the splatting texture; disabling removes the define and those parameters.
 * Layer count and texture name are cached in fields, but while the define exists the getters
 * re-read them from the material. Layer objects are created on first use and cached per index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Editor.Plugins.MaterialEditor
{
    [DefaultProperty("TextureSplatting")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TextureSplatting : MaterialEffect
    {
        dynamic mLuaMaterial;
        /// <summary>
        /// Used as the count when splatting is enabled before the material has its own define.
        /// </summary>
        int mLayerCount = 3;
        /// <summary>
        /// Keyed by zero-based layer index; an entry, once created, stays for this object's
        /// lifetime.
        /// </summary>
        Dictionary<int,SplattingLayer> mLayers = new Dictionary<int,SplattingLayer>();
        string mSplattingTexture = "";

        public TextureSplatting(object material)
        {
            mLuaMaterial = material;
        }

        [Browsable(false)]
        public Object LuaMaterial
        {
            get { return mLuaMaterial; }
        }

        [Category("TextureSplatting")]
        [Description("是否启用颜色相加模式或者变亮效果")]
        public bool Active
        {
            get { return MaterialCore.Singleton.hasDefineInMaterial(mLuaMaterial, "TERRAIN_LAYER_COUNT"); }
            set
            {
                if (value)
                {
                    MaterialCore.Singleton.setDefineInMaterial("TERRAIN_LAYER_COUNT", mLayerCount.ToString(), mLuaMaterial);

                    // Runs after the define is set so the setter's define check passes and the
                    // cached name is pushed to any existing sampler.
                    SplattingTexture = mSplattingTexture;
                    for (int i = 0; i < mLayerCount; i++)
                    {
                        // Parameter names are one-based: layer index 0 drives
                        // v_texCoordTerrainRepeat1.
                        mLuaMaterial.getParameter("v_texCoordTerrainRepeat" + (i + 1)).setVector2(EditorGlobal.Singleton.toCCPointF(getLayer(i).Repeat));
                    }

                    // Starts at 1, so with a count of 3 only u_surfaceLayerMap2 and
                    // u_surfaceLayerMap3 get fresh mipmapped, linear samplers; the first layer
                    // gets none here.
                    for (int i = 1; i < mLayerCount; i++)
                    {
                        var tex =  EditorGlobal.Singleton.global.cc.Sampler.create();
                        tex.setMipmap(true);
                        tex.setLinearMode(true);
                        mLuaMaterial.getParameter("u_surfaceLayerMap" + (i + 1)).setSampler(tex);
                    }

                    mLuaMaterial.getParameter("u_splattingTexture").setSampler(mSplattingTexture, true);
                }
                else
                {
                    MaterialCore.Singleton.removeDefineInMaterial("TERRAIN_LAYER_COUNT", mLuaMaterial);

                    // Clears a fixed four slots, matching Layer1 to Layer4, whatever the current
                    // layer count is.
                    for (int i = 0; i < 4; i++)
                    {
                        mLuaMaterial.removeParameter("v_texCoordTerrainRepeat" + (i + 1));
                        mLuaMaterial.removeParameter("u_surfaceLayerMap" + (i + 1));
                    }

                    mLuaMaterial.removeParameter("u_splattingTexture");
                }

                // Runs in both branches, after the material has changed.
                MaterialCore.Singleton.refreshAnimationEditor();
            }
        }

        [Category("TextureSplatting")]
        [Description("混合层数")]
        public int LayerCount
        {
            get
            {
                // int.Parse throws if the define's value is not a plain integer.
                if (MaterialCore.Singleton.hasDefineInMaterial(mLuaMaterial, "TERRAIN_LAYER_COUNT"))
                    mLayerCount = int.Parse(MaterialCore.Singleton.getDefineInMaterial(mLuaMaterial, "TERRAIN_LAYER_COUNT"));

                return mLayerCount;
            }

            set
            {
                // Stored even while inactive, so the next enable uses it; there is no range check.
                mLayerCount = value;
                // While inactive only the field changes and the material is left alone.
                if (MaterialCore.Singleton.hasDefineInMaterial(mLuaMaterial, "TERRAIN_LAYER_COUNT"))
                {
                    for (int i = 0; i < mLayerCount; i++)
                    {
                        mLuaMaterial.getParameter("v_texCoordTerrainRepeat" + (i + 1)).setVector2(EditorGlobal.Singleton.toCCPointF(getLayer(i).Repeat));
                    }

                    for (int i = 1; i < mLayerCount; i++)
                    {
                        var texture = EditorGlobal.Singleton.global.cc.Sampler.create();
                        texture.setMipmap(true);
                        texture.setLinearMode(true);
                        mLuaMaterial.getParameter("u_surfaceLayerMap" + (i + 1)).setSampler(texture);
                    }

                    // The define is rewritten after the parameters for the new count are filled.
                    MaterialCore.Singleton.setDefineInMaterial("TERRAIN_LAYER_COUNT", mLayerCount.ToString(), mLuaMaterial);
                }
            }
        }

        /// <summary>
        /// Returns the same instance for an index on every call, creating it on first request.
        /// </summary>
        SplattingLayer getLayer(int index)
        {
            SplattingLayer layer;
            if (!mLayers.TryGetValue(index, out layer))
            {
                layer = new SplattingLayer(mLuaMaterial, index);
                mLayers[index] = layer;
            }

            return layer;
        }

        [Category("Layers")]
        [Description("第1层混合纹理")]
        public SplattingLayer Layer1
        {
            get { return getLayer(0); }
            // Assignments are ignored; edits take effect through the instance the getter returns.
            set
            {

            }
        }

        [Category("Layers")]
        [Description("第2层混合纹理")]
        public SplattingLayer Layer2
        {
            get { return getLayer(1); }
            set
            {

            }
        }

        [Category("Layers")]
        [Description("第3层混合纹理")]
        public SplattingLayer Layer3
        {
            get { return getLayer(2); }
            set
            {

            }
        }

        [Category("Layers")]
        [Description("第4层混合纹理")]
        public SplattingLayer Layer4
        {
            get { return getLayer(3); }
            set
            {

            }
        }

        /// <summary>
        /// Returns null while splatting is inactive, which the texture property uses to skip the
        /// material.
        /// </summary>
        protected dynamic getSplattingSampler()
        {
            if (MaterialCore.Singleton.hasDefineInMaterial(mLuaMaterial, "TERRAIN_LAYER_COUNT"))
            {
                return mLuaMaterial.getParameter("u_splattingTexture").getSampler();
            }

            return null;
        }

        [Category("MaterialTexture")]
        [Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [UIFilenameEditor.FileDialogFilter("图片文件(*.png;*.jpg)|*.png;*.jpg|*.*|*.*")]
        [Description("调剂纹理")]
        public string SplattingTexture
        {
            get
            {
                if (getSplattingSampler() != null)
                {
                    // While active, the material's texture name replaces the cached one.
                    mSplattingTexture = getSplattingSampler().getTextureName();
                }
                return mSplattingTexture;
            }
            set
            {
                // Cached first so an inactive material still gets this name when splatting is
                // enabled.
                mSplattingTexture = value;

                if (getSplattingSampler() != null)
                {
                    getSplattingSampler().setTextureName(mSplattingTexture);
                }
            }
        }
    }
}
