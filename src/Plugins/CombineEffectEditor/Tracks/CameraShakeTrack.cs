/*
 * Exposes the camera shake settings of a Lua-side object as typed properties, grouped under one
 * category with descriptions for property-grid editing. Each getter calls the object's matching
 * getter and casts the result, and each setter forwards the value to the matching setter. Nothing
 * is cached here, so the Lua object holds all state. The constructor must supply that object
 * before any property is used.
 */
using System;
using System.ComponentModel;

namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    // 相机抖动Track
    internal class CameraShakeTrack : Track
    {
        public CameraShakeTrack(Object luaObject)
        {
            // Every property reads and writes through this stored reference.
            mLuaObject = luaObject;
        }

        //震动波的类型
        [Description("震动波的类型")]
        [Category("CameraShakeTrack")]
        public Wave ShakeWave
        {
            // The stored integer is cast to a Wave member, and the setter writes the enum's
            // integer back.
            get { return (Wave)mLuaObject.getShakeShape(); }
            set { mLuaObject.setShakeShape((int)value); }
        }

        // 相机抖动的方向模式
        [Description("相机抖动的方向模式")]
        [Category("CameraShakeTrack")]
        public NodeShakeMode CameraShakeMode
        {
            // Works the same way as ShakeWave, using NodeShakeMode.
            get { return (NodeShakeMode)mLuaObject.getShakeMode(); }
            set { mLuaObject.setShakeMode((int)value); }
        }

        //抖动的频率
        [Category("CameraShakeTrack")]
        [Description("抖动的频率")]
        public float Frequency
        {
            // The value is cast to float here and in the getters below, matching the float the
            // setter passes in.
            get { return (float)mLuaObject.getFrequency(); }
            set { mLuaObject.setFrequency(value); }
        }

        //抖动的振幅
        [Category("CameraShakeTrack")]
        [Description("抖动的振幅")]
        public float Amplitude
        {
            get { return (float)mLuaObject.getAmplitude(); }
            set { mLuaObject.setAmplitude(value); }
        }

        //抖动的线性衰减因子
        [Category("CameraShakeTrack")]
        [Description("抖动的线性衰减因子")]
        public float LAFactor
        {
            get { return (float)mLuaObject.getLAFactor(); }
            set { mLuaObject.setLAFactor(value); }
        }

        // 抖动的二次衰减因子
        [Description("抖动的二次衰减因子")]
        [Category("CameraShakeTrack")]
        public float SAFactor
        {
            get { return (float)mLuaObject.getSAFactor(); }
            set { mLuaObject.setSAFactor(value); }
        }

        // 抖动的持续时间
        [Description("抖动的持续时间")]
        [Category("CameraShakeTrack")]
        public float Duration
        {
            get { return (float)mLuaObject.getDuration(); }
            set { mLuaObject.setDuration(value); }
        }

    }
}
