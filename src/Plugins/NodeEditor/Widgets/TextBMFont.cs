/*
 * Exposes a bitmap-font text widget to a property grid; each property reads and writes straight
 * through to the wrapped Lua object, so nothing is cached here.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
namespace Editor.Plugins.NodeEditor.Widgets
{
	[DefaultProperty("TextBMFont")]
	public class TextBMFont:Widget
	{
		public TextBMFont()
		{
		}
		public TextBMFont(object lua, object luaObject)
		{
			// Both properties below call through mLuaObject.
			mLua = lua;
			mLuaObject = luaObject;
		}

		#region 属性
		[Category("TextBMFont"), Description("")]
		public String 文本 {
			get { return mLuaObject.getText (); }
			set { mLuaObject.setText (value); }
		}
		[Category("TextBMFont")]
		[Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
		[UIFilenameEditor.FileDialogFilterAttribute("字体描述文件(*.fnt)|*.fnt|*.*|*.*")]
		[Description("")]
		public String FNT字体文件 {
			get { return mLuaObject.getFntFileName (); }
			set { mLuaObject.setFntFile (value); }
		}
		#endregion
	}
}
