/*
 * Exposes a wrapped scene object to a property grid. Every property reads or writes through the
 * dynamic mLuaObject, so this class holds no values of its own. Vector properties gather three
 * float components into an EditorCore.Vector3 and send all three back in one setter call. Use the
 * two-argument constructor before touching any property, since the parameterless one leaves
 * mLuaObject null.
 */
using Editor.EditorCore;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Editor.Plugins.NodeEditor.Nodes
{
	[DefaultProperty("Node")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Node
	{
		/// <summary>
		/// Member names on this dynamic object are resolved only at run time, so a misspelled or
		/// missing method fails on first access, not at compile time.
		/// </summary>
		public dynamic mLuaObject;
		public dynamic mLua;

		public Node() { }
        public Node(dynamic lua,dynamic luaObject)
		{
			mLua = lua;
			mLuaObject = luaObject;



          }

		public override bool Equals(object obj)
		{
			// Anything that is not a Node, including null, returns false before mLuaObject is
			// touched.
			Node node = obj as Node;

			if (node == null)
				return false;

			return mLuaObject.EqualsObject(node.mLuaObject);
		}


		[Description("节点的名字"),Category("Object")]
		public string 名字
		{
			set
			{
				mLuaObject.setName(value);
			}

			get
			{
				return mLuaObject.getName();
			}
		}

		[Description("节点的名字"), Category("Object")]
		public string 类名
		{
			get
			{
				return mLuaObject.ClassName;
			}
		}



		[Category("Node"), Description("渲染次序，数字大的在前")]
		public float LocalZOrder
		{
			get
			{
				// The cast converts whatever numeric type the call returns, for example a double
				// 2.5 becomes 2.5f.
				return (float)mLuaObject.getLocalZOrder();
			
			}

			set
			{

				mLuaObject.setLocalZOrder(value);
			}
		}


		[Category("Node"), Description("旋转角度"),PropertyId(8)]
		public Editor.EditorCore.Vector3 旋转
		{
			get
			{
				// Rotation comes back as one object with x, y and z members. Scale and position
				// use one call per axis instead.
				var rotation = mLuaObject.getEulerRotation();

				float x = (float)rotation.x;
				float y = (float)rotation.y;
				float z = (float)rotation.z;

				return new EditorCore.Vector3(x, y, z);
			}

			set
			{
				// A grid edit to one component still arrives as a whole Vector3, so all three axes
				// are written together.
				mLuaObject.setEulerRotation(value.X, value.Y, value.Z);
			}
		}


		[Category("Node"), Description("缩放倍数"),PropertyId(1)]
		public Editor.EditorCore.Vector3 缩放
		{
			get
			{
				float x = (float)mLuaObject.getScaleX();
				float y = (float)mLuaObject.getScaleY();
				float z = (float)mLuaObject.getScaleZ();


				return new EditorCore.Vector3(x, y, z);
			}

			set
			{
				mLuaObject.setScale(value.X, value.Y, value.Z);

			}
		}




		[Category("Node"), Description("相对父节点的位置"),PropertyId(9)]
		public Editor.EditorCore.Vector3 位置
		{
			get
			{
				float x = (float)mLuaObject.getTranslationX();
				float y = (float)mLuaObject.getTranslationY();
				float z = (float)mLuaObject.getTranslationZ();


				return new EditorCore.Vector3(x, y, z);
			}

			set
			{
				mLuaObject.setTranslation(value.X, value.Y, value.Z);

			}
		}


		[Category("Node"), Description("是否可见"),PropertyId(20)]
		public bool 可见性
		{
			get
			{

				// A non-boolean return value throws at run time here rather than being coerced.
				return (bool)mLuaObject.isVisible();
			}


			set
			{
				mLuaObject.setVisible(value);


			}
		}


		[Category("Node"), Description("渲染偏移,正数代表靠后面渲染，负数则相反")]
		public float 渲染偏移
		{
			get
			{

				return (float)mLuaObject.getRenderOffset();
			}

			set
			{

				mLuaObject.setRenderOffset(value);
			}
		}
	}
}
