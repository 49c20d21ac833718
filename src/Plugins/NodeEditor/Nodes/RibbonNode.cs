/*
 * Exposes a ribbon effect node to a property grid. The constructor keeps the script handles, and
 * each getter builds a fresh wrapper from the script object's ribbon whenever it is read.
 */
using Editor.Plugins.UIEditor.Nodes;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Editor.Plugins.MaterialEditor;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultPropertyAttribute("RibbonNode")]
    public class RibbonNode : EffectNode
    {
        public RibbonNode(object lua, object luaObject)
            : base()
        {
            // Both handles are stored unchecked; the getters below depend on them to reach the
            // ribbon.
            mLua = lua;
            mLuaObject = luaObject;
        }


        [
        Description("刀光参数设定"),
        Category("RibbonNode"),
        ]
        public RibbonDefine RibbonDefine
        {
            get
            {
                return new RibbonDefine(mLua, mLuaObject.getRibbon().getRibbonDefine(), mLuaObject);
            }
            // The assigned value is discarded, so the property is only read.
            set
            {
            }
        }

        [
        Description("刀光材质信息"),
        Category("RibbonNode"),
        ]
        public SpriteMaterial Material
        {
            get
            {
                // A new wrapper is created on every read, so no instance is cached or shared
                // between reads.
                return new SpriteMaterial(mLuaObject.getRibbon().getMaterial());
            }
            set
            {
            }
        }
    }
}
