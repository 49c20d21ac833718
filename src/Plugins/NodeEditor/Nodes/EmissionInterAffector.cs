/*
 * Exposes an emission affector's settings for property-grid editing, grouped under one category.
 * Each property reads and writes straight through to the scripting object in mLuaObject, so this
 * class keeps no values of its own. That object comes either from the constructor argument or from
 * CreateLuaObject, which must run before any property is used after the parameterless constructor.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultProperty("EmissionInterAffector")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class EmissionInterAffector : ParticleAffector
    {
        public EmissionInterAffector()
        {
        }

        /// <summary>
        /// Wraps an object that already exists, so CreateLuaObject is not needed afterwards.
        /// </summary>
        public EmissionInterAffector(object luaObject)
        {
            mLuaObject = luaObject;
        }

        ~EmissionInterAffector()
        {
        }

        public override void CreateLuaObject()
        {
            // Replaces any object held before, so settings made on the earlier one are not carried
            // over.
            mLuaObject = EditorGlobal.Singleton.global.cc.EmissionInterAffector.create();
        }
 
        [Description("Rate1"), Category("EmissionInterAffector")]
        public float Rate1
        {
            // The script's returned value is cast to float before the grid shows it.
            get { return (float)mLuaObject.getRate1(); }
            set { mLuaObject.setRate1(value); }
        }
        [Description("Rate2"), Category("EmissionInterAffector")]
        public float Rate2
        {
            get { return (float)mLuaObject.getRate2(); }
            set { mLuaObject.setRate2(value); }
        }
        [Description("Rate3"), Category("EmissionInterAffector")]
        public float Rate3
        {
            get { return (float)mLuaObject.getRate3(); }
            set { mLuaObject.setRate3(value); }
        }
        [Description("Duration"), Category("EmissionInterAffector")]
        public float Duration
        {
            get { return (float)mLuaObject.getDuration(); }
            set { mLuaObject.setDuration(value); }
        }
        [Description("Mid"), Category("EmissionInterAffector")]
        public float Mid
        {
            get { return (float)mLuaObject.getMid(); }
            set { mLuaObject.setMid(value); }
        }
        [Description("EmitterIndex"), Category("EmissionInterAffector")]
        public int EmitterIndex
        {
            // Cast to int here, unlike the float-valued properties above.
            get { return (int)mLuaObject.getEmitterIndex(); }
            set { mLuaObject.setEmitterIndex(value); }
        }
	}
}
