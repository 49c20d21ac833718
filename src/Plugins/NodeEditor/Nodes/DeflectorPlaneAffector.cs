/*
 * Exposes a particle deflector plane's settings as editable properties, probably for a property
 * grid, and keeps no values of its own. Each getter and setter forwards to mLuaObject and converts
 * between drawing points and engine points through EditorGlobal.Singleton. mLuaObject must be set
 * before any property is used, either by the constructor that takes it or by CreateLuaObject.
 */
#region Using directives

using System.ComponentModel;
using System.Drawing;

#endregion

namespace Editor.Plugins.NodeEditor.Nodes
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[DefaultProperty("DeflectorPlaneAffector")]
	class DeflectorPlaneAffector : ParticleAffector
	{
		public DeflectorPlaneAffector() : base()
		{

		}

		/// <summary>
		/// Wraps an existing engine object without creating a new one.
		/// </summary>
		public DeflectorPlaneAffector(object luaObject) : base()
		{
			mLuaObject = luaObject;
		}

		~DeflectorPlaneAffector()
		{
		}

		#region Methods
		/// <summary>
		/// Replaces any object held before.
		/// </summary>
		public override void CreateLuaObject()
		{
			mLuaObject = EditorGlobal.Singleton.@global.cc.DeflectorPlaneAffector.create();
		}

		#endregion

		#region properties
		[Category("DeflectorPlaneAffector")]
		[Description("LinePoint")]
		public Point LinePoint
		{
			get
			{
				// The editor's LinePoint maps to the engine's plane point, and it uses integer
				// Point coordinates.
				return EditorGlobal.Singleton.toPoint(mLuaObject.getPlanePoint());
			}
			set
			{
				mLuaObject.setPlanePoint(EditorGlobal.Singleton.toCCPoint(value));
			}
		}

		[Category("DeflectorPlaneAffector")]
		[Description("LineNormal")]
		[TypeConverter(typeof(PointFConverter))]
		public PointF LineNormal
		{
			get
			{
				// PointF keeps the normal's fractional components, such as (0.7, 0.7), which Point
				// would lose.
				return EditorGlobal.Singleton.toPointF(mLuaObject.getPlaneNormal());
			}
			set
			{
				mLuaObject.setPlaneNormal(EditorGlobal.Singleton.toCCPointF(value));
			}
		}

		[Category("DeflectorPlaneAffector")]
		[Description("Bounce")]
		public float Bounce
		{
			get
			{
				return (float)mLuaObject.getBounce();
			}
			set
			{
				mLuaObject.setBounce(value);
			}
		}
		#endregion
	}
}
