/*
 * Exposes a node's linked effect file as an editable property-grid field, read and written through
 * the wrapped script object, and replays the effect when it is already playing.
 */
using System.Drawing.Design;
using System.ComponentModel;
using static Editor.UIFilenameEditor;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultProperty("EffectFileNode")]
    public class EffectFileNode : EffectNode
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public EffectFileNode(object lua, object luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

        /// <summary>
        /// The parameterless constructor assigns neither script field here, and EffectFile uses
        /// them directly.
        /// </summary>
        public EffectFileNode()
        { }

        #region 显示属性

        /// <summary>
        /// 连接的光效文件
        /// </summary>
        [Category("EffectFile"), Description("链接的光效文件")]
        [FileDialogFilter("光效文件(*.effect)|*.effect|*.*|*.*")]
        [Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        public string EffectFile
        {
            get
            {
                return mLuaObject.getEffectFile();
            }

            set
            {
                mLuaObject.setEffectFile(value);
                // 预览光效
                if (mLuaObject.isPlaying())
                {
                    mLuaObject.play(mLuaObject.getEffectInstance());
                }
            }
        }
        #endregion
    }
}
