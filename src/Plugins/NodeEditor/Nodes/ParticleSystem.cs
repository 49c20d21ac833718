/*
 * Wraps a Lua-side particle system object so that its settings can be edited in a property grid.
 * The Lua-object constructor casts the object it receives to cc.ParticleSystem. It then builds
 * emitter and affector collections over that same object and installs the dynamic type descriptor
 * provider on this instance. Each scalar property keeps no C# copy of its value and forwards
 * straight to a getter or setter on the Lua object, so the grid shows its current state. The
 * renderer type and the renderer wrapper are worked out again from the Lua object's current
 * renderer on every read.
 */
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DefaultProperty("ParticleSystem")]
    class ParticleSystem
    {
        /// <summary>
        /// Built from the same cast Lua object as the affector collection, so both collections act
        /// on one particle system.
        /// </summary>
        EmitterCollection mEmitterCollection;
        AffectCollection mAffectCollection;
        /// <summary>
        /// Cast Lua particle system that every property below reads and writes through.
        /// </summary>
        dynamic mLuaObject;

        /// <summary>
        /// Leaves the Lua object and both collections unset, and every property here dereferences
        /// mLuaObject, so only the Lua-object constructor yields an instance whose properties can
        /// be read.
        /// </summary>
        public ParticleSystem()
        {

        }

        public ParticleSystem(dynamic luaObject)
        {
            // The tolua cast gives the incoming Lua value the cc.ParticleSystem type, so the
            // particle-system methods called below can be reached on it.
            mLuaObject = EditorGlobal.Singleton.global.tolua.cast.Call(luaObject,"cc.ParticleSystem");
            mEmitterCollection = new EmitterCollection(mLuaObject);
            // The descriptor provider is installed last, after both collections exist, so that the
            // property state flags on Emitters and Affectors are applied to fully built members.
            mAffectCollection = new AffectCollection(mLuaObject);
            DynamicTypeDescriptor.ProviderInstaller.Install(this);
        }

        /// <summary>
        /// Exposes the cast Lua object to callers that need to pass it back to Lua.
        /// </summary>
        public dynamic getLuaObject()
        {
            return mLuaObject;
        }

        [Category("ParticleEffectNode"), Description("粒子默认宽度")]
        public float DefaultWidth
        {
            get
            {
                return (float)mLuaObject.getDefaultWidth();
            }

            set
            {
                mLuaObject.setDefaultWidth(value);
            }
        }

        [Category("ParticleEffectNode"), Description("粒子默认高度")]
        public float DefaultHeight
        {
            get
            {
                return (float)mLuaObject.getDefaultHeight();
            }

            set
            {
                mLuaObject.setDefaultHeight(value);
            }
        }

        [Category("ParticleEffectNode"), Description("速度因子，改变速度因子的大小，能修改全部粒子发射器和影响器的速度，默认为1，表示1倍速度，2表示2倍速度，如此类推")]
        public float SpeedFactor
        {
            get
            {
                return (float)mLuaObject.getSpeedFactor();
            }

            set
            {
                mLuaObject.setSpeedFactor(value);
            }
        }

        [Category("ParticleEffectNode"), Description("通常粒子系统是基于帧率被更新的；但是随着更极端的帧率范围，这可以给出不同的结果，特别是低帧率。你可以使用这个选项设定升级频率为固定的间隔，在低帧率时，粒子更新会按固定的间隔重复，直到帧率恢复正常。0值意为默认帧时间循环")]
        public float IterationInterval
        {
            get
            {
                return (float)mLuaObject.getIterationInterval();
            }

            set
            {
                mLuaObject.setIterationInterval(value);
            }
        }


        [Category("ParticleEffectNode"), Description("本地坐标。默认情况下，粒子是被发射到世界空间的，例如，如果你改变了粒子系统所在的节点，它不会影响到粒子本身（只是粒子发射器）。\r\n这就意味着给出了一般期望的行为，即建立了真实世界的粒子离开发射它们的物体后独立运动的模型。\r\n但是，要建立一些效果，你可能想让粒子保持附加在粒子发射器所在的局部空间内并直接跟随它们。\r\n这个选项就可以让你实现这一点")]
        public bool LocalSpace
        {
            get
            {
                return (bool)mLuaObject.getKeepParticlesInLocalSpace();
            }

            set
            {
                mLuaObject.setKeepParticlesInLocalSpace(value);
            }
        }


        [Category("ParticleEffectNode"), Description("当粒子系统在其已经无法可见需要停止更新时设置。默认情况下，可见粒子系统一直更新，即使不在视口内。这意味着当它们进入视口时可以保证一致性。但是，更新粒子系统所花费的代价可能是很昂贵的。 \r\n这个选项让你在粒子系统上设置一个'timeout'时限，以便如果它这么长时间不可见，即停止更新，直到它下次可见。值0表示关闭timeout，总是更新")]
        public float NonVisibleTimeout
        {
            get
            {
                return (float)mLuaObject.getNonVisibleUpdateTimeout();
            }
            set
            {
                mLuaObject.setNonVisibleUpdateTimeout(value);
            }
        }


        [Category("ParticleEffectNode"), Description("单独剔除，所有的粒子系统都被包括在一个包含这个系统所有粒子的边界盒内。这对一般的局部的有限的粒子系统，如大部分粒子是同时可见的或是同时不可见的，是足够的。但是，对于那些在更大面积上扩散的粒子（例如，一个雨水系统），实际上你也许想要单独的处理每一个粒子以便节约时间，因为很可能只有一小部分的粒子是可见的。你可以通过设置这个参数为真，做到这一点")]
        public bool CullIndividual
        {
            get
            {
                return (bool)mLuaObject.getCullIndividually();
            }
            set
            {
                mLuaObject.setCullIndividually(value);
            }

        }


        [Category("ParticleEffectNode"), Description("排序渲染。默认情况下，粒子是不排序的。\r\n若设定这个属性为'真'，粒子将会根据摄影机的位置关系被排序，最远的优先。\r\n通过花费一小点儿排序的代价，就可以制作出特定的渲染效果")]
        public bool Sorted
        {
            get
            {
                return (bool)mLuaObject.getSortingEnabled();
            }
            set
            {
                mLuaObject.setSortingEnabled(value);
            }
        }

        /// <summary>
        /// The pool size maps to the Lua particle quota, and the emitter pool size below maps to
        /// the emitted emitter quota.
        /// </summary>
        [Category("ParticleEffectNode"), Description("粒子池大小")]
        public uint PoolSize
        {
            get
            {
                return (uint)mLuaObject.getParticleQuota();
            }
            set
            {
                mLuaObject.setParticleQuota(value);
            }
        }

        [Category("ParticleEffectNode"), Description("发射器池大小")]
        public uint EmitterPoolSize
        {
            get
            {
                return (uint)mLuaObject.getEmittedEmitterQuota();
            }
            set
            {
                mLuaObject.setEmittedEmitterQuota(value);
            }
        }

        [Category("BillboardParticleRenderer"), Description("这实际上是'公告板'粒子渲染器（默认）的一个属性，同时也是通过在系统声明中直接声明的方法给粒子渲染器传递属性的一个示例。使用默认渲染器的粒子被用公告板进行渲染，即由2个旋转到面向指定方向的三角形组成的矩形构成的平面。但是，定向一个公告板有不止一种方法。传统方法是公告板直接面对摄像机：这也是默认的方法。但是，这种安排只是对于表现像光晕一样的模糊的球状物看上去还算可以。对于更多的诸如激光射线这样的线性效果，事实上你想要粒子有其自己的方向")]
        public ParticleRendererType RendererType
        {
            // The enum is passed to Lua as its integer value. The grid is then refreshed so that
            // Renderer, whose wrapper type depends on this value, is read again and shows the new
            // renderer.
            set
            {
                mLuaObject.setRenderType((int)value);
                EditorUI.Singleton.propertyGrid.Refresh();
            }
            get
            {
                // The renderer's Lua class name decides the type. Only the name
                // "EffectParticleSystemRenderer" gives EffectParticle, and every other class name,
                // including any unknown one, falls back to BillBoardParticle.
                var renderer = mLuaObject.getRenderer();
                if (renderer.getClassInfo().getClassName() == "EffectParticleSystemRenderer")
                    return ParticleRendererType.EffectParticle;
                else
                    return ParticleRendererType.BillBoardParticle;
            }

        }

        [Category("ParticleEffectNode"), Description("Renderer")]
        public ParticleRenderer Renderer
        {
            // Only the wrapped Lua object of the given renderer is handed to Lua, so the C#
            // wrapper itself is not kept.
            set
            {
                mLuaObject.setRenderer(value.getLuaObject());
            }

            get
            {
                // Goes through the RendererType getter, so the choice follows the same class-name
                // test. Each read builds a new wrapper around the current Lua renderer, and
                // wrappers from earlier reads are not reused.
                if (RendererType == ParticleRendererType.BillBoardParticle)
                {
                    return new BillboardParticleRenderer(mLuaObject.getRenderer());
                }
                else
                {
                    return new EffectParticleSystemRenderer(mLuaObject.getRenderer());
                }

            }
        }

        [Category("粒子发射器"), Description("所有的粒子发射器集合"), Editor(typeof(EmitterCollectionEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DynamicTypeDescriptor.PropertyStateFlags(DynamicTypeDescriptor.PropertyFlags.LocalizeDisplayName | DynamicTypeDescriptor.PropertyFlags.LocalizeCategoryName | DynamicTypeDescriptor.PropertyFlags.LocalizeDescription | DynamicTypeDescriptor.PropertyFlags.LocalizeEnumerations | DynamicTypeDescriptor.PropertyFlags.ExpandIEnumerable)]
        public EmitterCollection Emitters
        {
            get
            {
                return mEmitterCollection;
            }
            // Replacing the collection only swaps this C# field and makes no call on the Lua
            // object.
            set
            {
                mEmitterCollection = value;
            }
        }

        [Category("粒子影响器"), Description("所有的粒子影响器集合"), Editor(typeof(AffectorCollectionEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DynamicTypeDescriptor.PropertyStateFlags(DynamicTypeDescriptor.PropertyFlags.LocalizeDisplayName | DynamicTypeDescriptor.PropertyFlags.LocalizeCategoryName | DynamicTypeDescriptor.PropertyFlags.LocalizeDescription | DynamicTypeDescriptor.PropertyFlags.LocalizeEnumerations | DynamicTypeDescriptor.PropertyFlags.ExpandIEnumerable)]
        public AffectCollection Affectors
        {
            get
            {
                return mAffectCollection;
            }
            // As with Emitters, this assignment changes only the C# reference held here and calls
            // nothing on the Lua particle system.
            set
            {
                mAffectCollection = value;
            }
        }
    }
}
