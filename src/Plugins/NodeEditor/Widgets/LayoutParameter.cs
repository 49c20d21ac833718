/*
 * Exposes a layout object's margin as four editable float properties, grouped under "Margin" and
 * expandable in a property grid; each property reads one side from getMargin() and writes back a
 * whole margin built by mLua.cc.margin.
 */
using System.ComponentModel;
namespace Editor.Plugins.NodeEditor.Widgets
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[DefaultProperty("LayoutParameter")]
	public class LayoutParameter
	{
		/// <summary>
		/// Target object; both fields are null after the parameterless constructor, so property
		/// access fails until they are set.
		/// </summary>
		public dynamic mLuaObject;
		public dynamic mLua;

		public LayoutParameter()
		{
		}

		public LayoutParameter(object lua, object luaObject)
		{
			mLua = lua;
			mLuaObject = luaObject;
		}

		[Category("Margin")]
		[Description("")]
		public float 左边距
		{
			get
			{
				return (float)this.mLuaObject.getMargin().left;
			}
			set
			{
				// Reads the current margin so the other three sides are kept; with margin
				// (1,2,3,4), setting 5 passes (5,2,3,4), ordered left, top, right, bottom.
				dynamic margin = this.mLuaObject.getMargin();
				this.mLuaObject.setMargin(this.mLua.cc.margin.Call(value, margin.top, margin.right, margin.bottom));
			}
		}

		[Description("")]
		[Category("Margin")]
		public float 上边距
		{
			get
			{
				return (float)this.mLuaObject.getMargin().top;
			}
			set
			{
				dynamic margin = this.mLuaObject.getMargin();
				this.mLuaObject.setMargin(this.mLua.cc.margin.Call(margin.left, value, margin.right, margin.bottom));
			}
		}

		[Category("Margin")]
		[Description("")]
		public float 右边距
		{
			get
			{
				return (float)this.mLuaObject.getMargin().right;
			}
			set
			{
				dynamic margin = this.mLuaObject.getMargin();
				this.mLuaObject.setMargin(this.mLua.cc.margin.Call(margin.left, margin.top, value, margin.bottom));
			}
		}

		[Category("Margin")]
		[Description("")]
		public float 下边距
		{
			get
			{
				return (float)this.mLuaObject.getMargin().bottom;
			}
			set
			{
				dynamic margin = this.mLuaObject.getMargin();
				this.mLuaObject.setMargin(this.mLua.cc.margin.Call(margin.left, margin.top, margin.right, value));
			}
		}
	}
}
