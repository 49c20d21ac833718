/*
 * Exposes a Lua-side object's translation, scale and Euler rotation as editable float and Vector3
 * properties. Each getter and setter forwards straight to a method on the wrapped object, so no
 * values are cached here. The attributes on the class and properties group these members under one
 * category in a property grid.
 */
using Editor.EditorCore;
using System.ComponentModel;
using System.Windows.Forms;

namespace Editor.Plugins.NodeEditor.Nodes
{
	[DefaultProperty ("Transform")]
	[TypeConverter (typeof (ExpandableObjectConverter))]
	public class Transform
	{
		/// <summary>
		/// Typed as dynamic, so method names such as getScaleX are resolved at run time and a
		/// missing method fails only when called.
		/// </summary>
		public dynamic mLuaObject;

		/// <summary>
		/// Leaves mLuaObject null, so it must be assigned before any property is read or written,
		/// or the dynamic call throws.
		/// </summary>
		public Transform ()
		{

		}

		public Transform (object luaObject)
		{
			mLuaObject = luaObject;
		}

        /// <summary>
        /// Get &amp; Set 
        /// </summary>
        [Category("Transform")]
        [Description("位置的X轴分量")]
        [PropertyId(10)]
        public float 位置_X
        {
			// The explicit cast converts the number returned by the Lua call to float at run time.
			get{ return (float)mLuaObject.getTranslationX (); }
			set{ mLuaObject.setTranslationX (value); }
        }

        /// <summary>
        /// Get &amp; Set 
        /// </summary>
        [Category("Transform")]
        [Description("位置的Y轴分量")]
        [PropertyId(11)]
        public float 位置_Y
        {
			get{ return (float)mLuaObject.getTranslationY (); }
			set{ mLuaObject.setTranslationY (value); }
        }

        /// <summary>
        /// Get &amp; Set 
        /// </summary>
        [Category("Transform")]
        [Description("位置的Z轴分量")]
        [PropertyId(12)]
        public float 位置_Z
        {
			get{ return (float)mLuaObject.getTranslationZ (); }
			set{ mLuaObject.setTranslationZ (value); }
        }

        /// <summary>
        /// Get &amp; Set 
        /// </summary>
        [Category("Transform")]
        [Description("沿X轴的缩放")]
        [PropertyId(2)]
        public float 缩放_X
        {
			get{ return (float)mLuaObject.getScaleX (); }
			set{ mLuaObject.setScaleX (value); }
        }

        /// <summary>
        /// Get &amp; Set 
        /// </summary>
        [Category("Transform")]
        [Description("沿Y轴的缩放")]
        [PropertyId(3)]
        public float 缩放_Y
        {
			get{ return (float)mLuaObject.getScaleY (); }
			set{ mLuaObject.setScaleY (value); }
        }

        /// <summary>
        /// Get &amp; Set 
        /// </summary>
        [Category("Transform")]
        [Description("沿Z轴的缩放")]
        [PropertyId(4)]
        public float 缩放_Z
        {
			get{ return (float)mLuaObject.getScaleZ (); }
			set{ mLuaObject.setScaleZ (value); }
        }

        /// <summary>
        /// Get &amp; Set 
        /// </summary>
        [Category("Transform")]
        [Description("旋转角度")]
        [PropertyId(8)]
        public Vector3 旋转
        {
            get 
            {
				// The result only needs x, y and z members, each cast to float.
				var rotation = mLuaObject.getEulerRotation ();
				return new Vector3 ((float)rotation.x, (float)rotation.y, (float)rotation.z);
            }
            set 
            {
				// Passes the three components as separate arguments rather than one vector.
				mLuaObject.setEulerRotation (value.X, value.Y, value.Z);
            }
        }

	}
}
