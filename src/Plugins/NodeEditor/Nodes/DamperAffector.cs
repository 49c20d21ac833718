/*
 * Exposes a script-side damper affector's X and Y damping factors as editable properties. Each
 * getter and setter reads or writes straight through to mLuaObject, so that object must be set
 * first, either by the luaObject constructor or by CreateLuaObject.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultProperty("DamperAffector")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    class DamperAffector : ParticleAffector
    {
        public DamperAffector() : base()//构造函数
        {
        }

        /// <summary>
        /// Wraps an existing script object instead of creating a new one.
        /// </summary>
        public DamperAffector(object luaObject)
        {
            mLuaObject = luaObject;
        }

        ~DamperAffector()
        {
        }

        public override void CreateLuaObject()
        {
            mLuaObject = EditorGlobal.Singleton.global.cc.DamperAffector.create();
        }

        [CategoryAttribute("DamperAffector"), DescriptionAttribute("X轴方向阻尼系数,每次减少对应方向上速度分量的百分比")]
        public float Damping_x
        {
            get
            {
                // The value from the script object is cast to float for the property.
                return (float)mLuaObject.getDamperX();
            }
            set
            {
                mLuaObject.setDamperX(value);
            }
        }
        [CategoryAttribute("DamperAffector"), DescriptionAttribute("Y轴方向阻尼系数,每次减少对应方向上速度分量的百分比")]
        public float Damping_y
        {
            get
            {
                return (float)mLuaObject.getDamperY();
            }
            set
            {
                mLuaObject.setDamperY(value);
            }
        }

    }
}
