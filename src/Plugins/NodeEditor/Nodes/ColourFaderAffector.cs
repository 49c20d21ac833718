/*
 * Wraps a scripted colour fader affector for a property grid: the dynamic object comes from the
 * constructor or CreateLuaObject, and ColourAdj converts colours on each access.
 */
using System.ComponentModel;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [TypeConverter(typeof(ExpandableObjectConverter)), DefaultProperty("ColourFaderAffector")]
   
    class ColourFaderAffector:ParticleAffector
    {
        public ColourFaderAffector()
        { 
        }
        public ColourFaderAffector(dynamic luaObject)
        {
            mLuaObject = luaObject;
        }
        ~ColourFaderAffector()
        {

        }
        /// <summary>
        /// The parameterless constructor does not assign mLuaObject, so this must run before
        /// ColourAdj is used.
        /// </summary>
        public override void CreateLuaObject()
        {
            mLuaObject = EditorGlobal.Singleton.global.cc.ColourFaderAffector.create();
        }
        [Editor(typeof(Editor.EditorCore.CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("ColourAdj"), Category("ColourFaderAffector"), TypeConverter(typeof(System.Drawing.HexColorConverter))]
        public System.Drawing.Color ColourAdj
        {
            // Nothing is cached; every get and set goes straight to mLuaObject.
            get { return EditorGlobal.Singleton.toColor(mLuaObject.getColourAdj()); }
            set { mLuaObject.setColourAdj(EditorGlobal.Singleton.toColor4F(value)); }
        }
    }
}
