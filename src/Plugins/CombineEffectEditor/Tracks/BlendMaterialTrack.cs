/*
 * Wraps a Lua-side blend-material track so that its play time, blend-mode flag and material show
 * as editable properties. Each access forwards to the wrapped object.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using Editor.Plugins.MaterialEditor;

namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    class BlendMaterialTrack : BaseTrack
    {
        public BlendMaterialTrack(Object luaObject)
        {
            mLuaObject = luaObject;
        }

        [DescriptionAttribute("持续多久，单位是秒，-1表示无限"), CategoryAttribute("BlendMaterial")]
        public float TimeToPlay
        {
            get { return (float)mLuaObject.getTimeToPlay(); }
            set { mLuaObject.setTimeToPlay(value); }
        }

        [DescriptionAttribute("是否使用材质混合方式"), CategoryAttribute("BlendMaterial")]
        public bool OverrideBlendMode
        {
            get { return mLuaObject.getOverrideBlendMode(); }
            set { mLuaObject.setOverrideBlendMode(value); }
        }

        [DescriptionAttribute("材质信息"), CategoryAttribute("BillboardParticleRenderer")]
        public BlendMaterial Material
        {
            // Each read builds a fresh BlendMaterial around the object the Lua side returns. The
            // setter is empty, so assigning this property has no effect.
            get { return new BlendMaterial(mLuaObject.getMaterical()); }
            set { }
        }
    }


}
