/*
 * Exposes a script-side linear force affector to the property grid. Each property converts its
 * value and forwards it to mLuaObject, which either constructor or CreateLuaObject must supply
 * first.
 */
using Editor.EditorCore;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;


namespace Editor.Plugins.NodeEditor.Nodes
{
	[TypeConverter(typeof(ExpandableObjectConverter)), DefaultProperty("LinearForceAffector")]
	class LinearForceAffector : ParticleAffector
	{



		public LinearForceAffector()
			: base()
		{
		}

		public LinearForceAffector(Object luaObject) 
		{
			mLuaObject = luaObject;
		}
		~LinearForceAffector(){}

		public override void CreateLuaObject()
		{
			mLuaObject = EditorGlobal.Singleton.global.cc.LinearForceAffector.create();
		}

		[Description("ForceVector"), Category("LinearForceAffector")]
		public Vector3 Direction
		{
			// The vector is converted in both directions through EditorGlobal's toVector3 and
			// toCCVector3 helpers.
			get{return EditorGlobal.Singleton.toVector3(mLuaObject.getForceVector());}
			set { mLuaObject.setForceVector(EditorGlobal.Singleton.toCCVector3(value)); }
		}
		[Category("LinearForceAffector"), Description("线性力作用的类型")]
		public ForceApplication ForceApplicationType
		{
			// The script object stores the application type as an integer, which is cast to and
			// from the ForceApplication enum.
			get{return (ForceApplication)mLuaObject.getForceApplication();}
			set { mLuaObject.setForceApplication((int)value); }
		}
	}
}
