/*
 * Exposes a Lua-side node to the property grid. Each getter calls a method on the dynamic Lua
 * object and converts the result to a .NET type. Each setter builds the Lua value, using the cc
 * table of the Lua environment where needed, and passes it back. Nothing is cached, so the grid
 * always shows the Lua object's current state.
 */
using System.Drawing;
using System.ComponentModel;
using Microsoft.CSharp.RuntimeBinder;
using System.Windows.Forms;
using Editor.EditorCore;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;

namespace Editor.Plugins.NodeEditor.Nodes
{
    /// <summary>
    /// 一个默认的节点类，其他节点继承自它
    /// </summary>
    [DefaultProperty("Node2D")]
    public class Node2D : Node
    {
		/// <summary>
		/// This constructor assigns neither mLua nor mLuaObject, so every property depends on them
		/// being set elsewhere before use.
		/// </summary>
		public Node2D()
		{
		
		}

		/// <summary>
		/// 新建一个节点
		/// </summary>
		/// <param name="lua">Lua环境对象</param>
		/// <param name="luaObject">Node2D在lua中的对象</param>
		public Node2D( dynamic lua, dynamic luaObject )
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

		#region 属性

		[System.ComponentModel.Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(HexColorConverter))]
		[Category("Node2D")]
		[Description("层的颜色")]
		[PropertyId(102)]
		public Color 颜色
		{
			get
			{
				dynamic color = mLuaObject.getColor();
				// The alpha channel is not read, so the returned color is always opaque.
				// Transparency is exposed separately through the opacity property.
				return Color.FromArgb( ( int )color.r, ( int )color.g, ( int )color.b );
			}
			set
            {
				// Only R, G and B go into cc.c3b, so any alpha in the edited color is dropped.
				mLuaObject.setColor( mLua.cc.c3b.Call( value.R, value.G, value.B ) );
            }
		}

		[Category("Node2D")]
		[Description("透明度")]
		[PropertyId(101)]
		public float 透明度
		{
			get { return ( float )mLuaObject.getOpacity(); }
			set
			{
				mLuaObject.setOpacity( value );
			}
		}

        /// <summary>
        /// 锚点位置
        /// </summary>
        [TypeConverter( typeof( PointFConverter ) )]
        [Category( "Node2D" )]
		[Description( "锚点位置（0~1）" )]
		[PropertyId(103)]
		public PointF 锚点位置
        {
            // getAnchorPoint is called once per axis, which makes two Lua calls for each read.
            get { return new PointF( ( float )mLuaObject.getAnchorPoint().x, ( float )mLuaObject.getAnchorPoint().y ); }
            set
            {
                mLuaObject.setAnchorPoint( mLua.cc.p.Call( value.X, value.Y ) );
            }
        }

		/// <summary>
		/// 内容大小
		/// </summary>
		[Category( "Node2D" )]
		[Description( "内容大小" )]
		public Size ContentSize
		{
			// This property is read-only, and the conversion from the Lua size to a Size is left
			// to EditorGlobal.
			get { return EditorGlobal.Singleton.toSize( mLuaObject.getContentSize() ); }
		}

		/// <summary>
		/// 是否把这个节点的透明值传递到所有子节点中
		/// </summary>
		[Category("Node2D")]
		[Description( "是否把这个节点的透明值传递到所有子节点中" )]
		public bool 传递透明
		{
			get { return ( bool )mLuaObject.isCascadeOpacityEnabled(); }
			// The flag is passed straight to the Lua node, which decides how children inherit
			// opacity.
			set { mLuaObject.setCascadeOpacityEnabled( value ); }
		}

		/// <summary>
		/// 是否把这个节点的颜色值质传递到所有子节点中
		/// </summary>
		[Category( "Node2D" )]
		[Description( "是否把这个节点的颜色值质传递到所有子节点中" )]
		public bool 传递颜色
		{
			get { return ( bool )mLuaObject.isCascadeColorEnabled(); }
			set { mLuaObject.setCascadeColorEnabled( value ); }
		}
		#endregion
	}
}
