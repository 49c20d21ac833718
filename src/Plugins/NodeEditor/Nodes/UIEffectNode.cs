/*
 * A variant of the effect-file node that inherits the EffectFile property unchanged and only
 * stores the two script objects passed to its constructor.
 */
using System.ComponentModel;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultProperty("UIEffectNode")]
    public class UIEffectNode : EffectFileNode
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public UIEffectNode(object lua, object luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }
    }
}
