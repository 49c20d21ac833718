/*
 * Wraps a Lua-side random size interpolator affector so the editor's property grid can read and
 * edit it. Every property getter queries mLuaObject and every setter writes straight back to it,
 * so no values are cached on the C# side. The Lua object must exist before any property is
 * touched, either passed to the constructor or made by CreateLuaObject.
 */
namespace Editor.Plugins.NodeEditor.Nodes
{
    /// <summary>
    /// 线性差值范围缩放影响器
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [System.ComponentModel.DefaultProperty("RandomSizeInterpolatorAffector")]
    class RandomSizeInterpolatorAffector: ParticleAffector
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public RandomSizeInterpolatorAffector()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="luaObject">effectAffector需要初始化的默认lua对象</param>
        public RandomSizeInterpolatorAffector(dynamic luaObject)
        {
            // Adopts an existing Lua affector; the parameterless constructor leaves mLuaObject
            // unset until CreateLuaObject runs.
            mLuaObject = luaObject;
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~RandomSizeInterpolatorAffector()
        {
        }

        /// <summary>
        /// 创建lua对象
        /// </summary>
        public override void CreateLuaObject()
        {
            // Replaces any previous mLuaObject with a fresh instance made by the cc table's
            // RandomSizeInterpolatorAffector factory.
            mLuaObject = EditorGlobal.Singleton.global.cc.RandomSizeInterpolatorAffector.create();
        }

        #region 可修改属性
        /// <summary>
        /// 大小1
        /// </summary>
        [System.ComponentModel.Category("RandomSizeInterpolatorAffector")]
        [System.ComponentModel.Description("大小1")]
        public RangePointF Size_1
        {
            get
            {
                // Builds a new RangePointF from getSize1's result on each read, so only assigning
                // the property pushes changes back to Lua.
                return new RangePointF(mLuaObject.getSize1());
            }
            set
            {
                // Packs the four fields into a cc.vec4 in the order Width, Height, ScaleStart,
                // ScaleEnd before passing it to setSize1.
                mLuaObject.setSize1(EditorGlobal.Singleton.global.cc.vec4.Call(value.Width, value.Height, value.ScaleStart, value.ScaleEnd));
            }
        }
        /// <summary>
        /// 大小2
        /// </summary>
        [System.ComponentModel.Category("RandomSizeInterpolatorAffector")]
        [System.ComponentModel.Description("大小2")]
        public RangePointF Size_2
        {
            get
            {
                return new RangePointF(mLuaObject.getSize2());
            }
            set
            {
                // Same packing as Size_1, sent through setSize2.
                mLuaObject.setSize2(EditorGlobal.Singleton.global.cc.vec4.Call(value.Width, value.Height, value.ScaleStart, value.ScaleEnd));
            }
        }
        /// <summary>
        /// 大小3
        /// </summary>
        [System.ComponentModel.Category("RandomSizeInterpolatorAffector")]
        [System.ComponentModel.Description("大小3")]
        public RangePointF Size_3
        {
            get
            {
                return new RangePointF(mLuaObject.getSize3());
            }
            set
            {
                // Same packing as Size_1, sent through setSize3.
                mLuaObject.setSize3(EditorGlobal.Singleton.global.cc.vec4.Call(value.Width, value.Height, value.ScaleStart, value.ScaleEnd));
            }
        }
        /// <summary>
        /// Size_2所在的时间位置（取值范围0~1）
        /// </summary>
        [System.ComponentModel.Category("RandomSizeInterpolatorAffector")]
        [System.ComponentModel.Description("Size_2所在的时间位置（取值范围0~1）")]
        public float Mid
        {
            get
            {
                // The dynamic Lua result is cast explicitly so the property returns a typed float.
                return (float)mLuaObject.getMid();
            }
            set
            {
                // Passed through unchanged; nothing here clamps the value to the documented 0 to 1
                // range.
                mLuaObject.setMid(value);
            }
        }
        /// <summary>
        /// 插值时间与粒子生命周期的比例（取值范围0~1）
        /// </summary>
        [System.ComponentModel.Category("RandomSizeInterpolatorAffector")]
        [System.ComponentModel.Description("插值时间与粒子生命周期的比例（取值范围0~1）")]
        public float InterTimeRate
        {
            get
            {
                return (float)mLuaObject.getInterTimeRate();
            }
            set
            {
                // Also unclamped here, like Mid.
                mLuaObject.setInterTimeRate(value);
            }
        }
        #endregion
    }
}
