/*
 * Wraps an engine-side colour fader affector so a property grid can edit it. Every property reads
 * and writes straight through the wrapped Lua object, converting between System.Drawing.Color and
 * the engine colour type with EditorGlobal helpers. The Lua object comes either from the
 * constructor argument or from CreateLuaObject, and property access dereferences it.
 */
using Editor.EditorCore;
using System.Drawing;
using System.Drawing.Design;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)), System.ComponentModel.DefaultPropertyAttribute("ColourFaderAffector2")]
    internal class ColourFaderAffector2 : ParticleAffector
    {
        /// <summary>
        /// This constructor does not assign mLuaObject, so CreateLuaObject has to run before any
        /// property is touched.
        /// </summary>
        public ColourFaderAffector2() { }

        public ColourFaderAffector2(object luaObject) { mLuaObject = luaObject; }

        ~ColourFaderAffector2() { }

        public override void CreateLuaObject()
        {
           // Builds a fresh engine object through the global cc table and replaces any object
           // already wrapped.
           mLuaObject= EditorGlobal.Singleton.
               global.cc.ColourFaderAffector2.create(); 
        }

        [System.ComponentModel.Description("ColourAdj1"), System.ComponentModel.Category("ColourFaderAffector2")]
        [System.ComponentModel.TypeConverter(typeof(System.Drawing.HexColorConverter))]
        [System.ComponentModel.Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        public System.Drawing.Color ColourAdj1
        {
            // Nothing is cached, so each read reflects the engine's current colour.
            get { return EditorGlobal.Singleton.toColor (mLuaObject.getColourAdj1()); }
            set { mLuaObject.setColourAdj1(EditorGlobal.Singleton.toColor4F (value)); }
        }
        [System.ComponentModel.Description("ColourAdj2"), System.ComponentModel.Category("ColourFaderAffector2")]
        [System.ComponentModel.TypeConverter(typeof(System.Drawing.HexColorConverter))]
        [System.ComponentModel.Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        public System.Drawing.Color ColourAdj2
        {
            get { return EditorGlobal.Singleton.toColor(mLuaObject.getColourAdj2()); }
            set { mLuaObject.setColourAdj2(EditorGlobal.Singleton.toColor4F(value)); }
        }
        [System.ComponentModel.Description("StateChangeVal"), System.ComponentModel.Category("ColourFaderAffector2")]
        public float StateChangeVal
        {
            // Cast because the engine value arrives untyped.
            get { return (float)mLuaObject.getStateChange(); }
            // The value goes to the engine unchecked, with no range clamping here.
            set { mLuaObject.setStateChange(value); }
        }
    }
}
