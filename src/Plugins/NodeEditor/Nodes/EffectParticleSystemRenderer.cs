/*
 * Shows a scripted effect renderer node in a property grid. Each property passes reads and writes
 * straight to the wrapped dynamic object, so the grid edits its live state.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    class EffectParticleSystemRenderer: ParticleRenderer
    {
        /// <summary>
        /// Held as dynamic so getter and setter calls bind at run time; a missing member throws
        /// only when that property is used.
        /// </summary>
        dynamic luaObject;
        public EffectParticleSystemRenderer(object luaObject) : base(luaObject)
        {
            this.luaObject = luaObject;
        }

        public object getLuaObject()
        {
            return luaObject;
        }

        /// <summary>
        /// The file picker offers .effect and .ui files, with an all-files fallback.
        /// </summary>
        [UIFilenameEditor.FileDialogFilterAttribute("资源文件(*.effect;*.ui)|*.effect;*.ui|*.*|*.*")]
        [System.ComponentModel.Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        [Category("EffectPath"), Description("指定资源文件")]
        public String EffectPath
        {
            // A null result passes through, while a non-string result fails the cast.
            get { return (String)luaObject.getEffectPath(); }
            set { luaObject.setEffectPath(value); }
        }

        [Description("设置面朝方向是否跟随移动方向")]
        [Category("IsRotatedByDirection")]
        public bool IsRotatedByDirection
        {
            get { return luaObject.isRotatedByDirection(); }
            set { luaObject.setRotatedByDirection(value); }
        }
    }
}
