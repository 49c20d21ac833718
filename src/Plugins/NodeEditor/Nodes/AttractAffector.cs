/*
 * Exposes an attract particle affector to the editor's property grid, with every property get and
 * set forwarded to the script-side object held in mLuaObject. No values are kept on the C# side,
 * so the grid always shows what the script object currently holds. The parameterless constructor
 * does not assign mLuaObject, so it must be set some other way, such as CreateLuaObject, before
 * any property is used. Numeric getters cast the script's results to float, and vectors pass
 * through EditorGlobal conversion helpers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design;

using Editor.EditorCore;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DefaultProperty("AttractAffector")]
    class AttractAffector : ParticleAffector
    {
        public AttractAffector()
        {
        }

        /// <summary>
        /// Wraps an existing script object instead of creating one, so the grid edits that object
        /// directly.
        /// </summary>
        public AttractAffector(Object luaObject)
        {
            mLuaObject = luaObject;
        }

        ~AttractAffector()
        {
        }

        public override void CreateLuaObject()
        {
            // Builds a new script affector through the global table's AttractAffector.create,
            // passing the cc entry from the same table.
            mLuaObject = EditorGlobal.Singleton.@global.AttractAffector.create(EditorGlobal.Singleton.@global.cc);
        }

        [Category("AttractAffector")]
        [Description("被吸附的速度1，单位是像素/秒")]
        public float Velocity1
        {
            set
            {
                mLuaObject.setVelocity1(value);
            }

            get
            {
                return (float)mLuaObject.getVelocity1();

            }
        }

        [Category("AttractAffector")]
        [Description("被吸附的速度2，单位是像素/秒")]
        public float Velocity2
        {
            set
            {
                mLuaObject.setVelocity2(value);
            }

            get
            {
                return (float)mLuaObject.getVelocity2();

            }
        }

        [Category("AttractAffector")]
        [Description("被吸附的速度3，单位是像素/秒")]
        public float Velocity3
        {
            set
            {
                mLuaObject.setVelocity3(value);
            }

            get
            {
                return (float)mLuaObject.getVelocity3();

            }
        }

        /// <summary>
        /// No range check is done here, so a value outside 0 to 1 is passed to the script
        /// unchanged.
        /// </summary>
        [Category("AttractAffector")]
        [Description("Velocity2所在的时间位置（取值范围0~1）")]
        public float Mid
        {
            set
            {
                mLuaObject.setMid(value);
            }

            get
            {
                return (float)mLuaObject.getMid();

            }
        }

        /// <summary>
        /// The sign sets direction and the magnitude scales the interpolated velocity; for example,
        /// Intensity 2 at a current velocity of 50 pixels per second gives 100.
        /// </summary>
        [Category("AttractAffector")]
        [Description("粒子被吸附的力度：正值表示向吸引点靠拢, 负表示远离吸引点。强度值会和当前插值后的吸附速度相乘")]
        public float Intensity
        {
            set
            {
                mLuaObject.setIntensity(value);
            }

            get
            {
                return (float)mLuaObject.getIntensity();

            }
        }

        [Category("AttractAffector")]
        [Description("粒子被吸附的点")]
        public Vector3 AttractPosition
        {
            set
            {
                // The editor Vector3 is converted to the script's vector type before being passed
                // on, and the getter converts it back.
                mLuaObject.setAttractPosition(EditorGlobal.Singleton.toCCVector3(value));
            }

            get
            {
                return EditorGlobal.Singleton.toVector3(mLuaObject.getAttractPosition());

            }
        }

        [Category("AttractAffector")]
        [Description("吸附点指定的位置是世界位置")]
        public bool AttractToWorldPosition
        {
            set
            {
                mLuaObject.setAttractToWorldPosition(value);
            }

            get
            {
                // Boolean getters call is-prefixed script methods rather than get-prefixed ones.
                return mLuaObject.isAttractToWorldPosition();

            }
        }

        [Category("AttractAffector")]
        [Description("当粒子被吸附到被吸附的点后即停止运动")]
        public bool StopWhenReached
        {
            set
            {
                mLuaObject.setStopWhenReached(value);
            }

            get
            {
                return mLuaObject.isStopWhenReached();

            }
        }
    }
}
