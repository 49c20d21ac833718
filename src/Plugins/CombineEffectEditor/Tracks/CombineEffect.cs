/*
 * Wraps a script object so a property grid can show and edit a combined effect's name and
 * description, passing each read and write straight to that object.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    class CombineEffect
    {
        /// <summary>
        /// Dynamic, so method calls bind at run time and a missing method fails only when its
        /// property is used.
        /// </summary>
        protected dynamic mLuaObject;
        public CombineEffect(Object luaObject)
        {
            mLuaObject = luaObject;
        }

        [Category("CombineEffect")]
        [Description("名字")]
        public System.String Name
        {
            get
            {
                return mLuaObject.getName();
            }
            set
            {
                mLuaObject.setName(value);
            }
        }

        [Category("CombineEffect")]
        [Description("描述")]
        public System.String Desc
        {
            get
            { 
                return mLuaObject.getDesc(); 
            }
            set
            {
                mLuaObject.setDesc(value);
            }
        }
    }
}
