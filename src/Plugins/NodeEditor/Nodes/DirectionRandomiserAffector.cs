/*
 * Exposes a script-side direction randomiser affector to the editor's property grid by forwarding
 * every property get and set to the object held in mLuaObject. That object comes from
 * CreateLuaObject or from the constructor that wraps an existing one, and it must be set before
 * any property is read or written.
 */
using Editor.EditorCore;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;


namespace Editor.Plugins.NodeEditor.Nodes
{
	[TypeConverter(typeof(ExpandableObjectConverter)), DefaultProperty("DirectionRandomiserAffector")]
	class DirectionRandomiserAffector : ParticleAffector
	{





		public DirectionRandomiserAffector()
			: base()
		{
		}

		/// <summary>
		/// Wraps an object that already exists, so CreateLuaObject is not needed.
		/// </summary>
		public DirectionRandomiserAffector(Object luaObject) 
		{
			mLuaObject = luaObject;
		}
		~DirectionRandomiserAffector(){}

		public override void CreateLuaObject()
		{
			mLuaObject = EditorGlobal.Singleton.global.cc.DirectionRandomiserAffector.create();
		}

		[Description("RandomNess"), Category("DirectionRandomiserAffector")]
		public float RandomNess
		{
			get{return (float)mLuaObject.getRandomness();}
			set { mLuaObject.setRandomness(value); }
		}
		[Description("Scope"), Category("DirectionRandomiserAffector")]
		public float Scope
		{
			get{return (float)mLuaObject.getScope();}
			set { mLuaObject.setScope(value); }
		}
		[Category("DirectionRandomiserAffector"), Description("KeepVelocity")]
		public bool KeepVelocity
		{
			get{return mLuaObject.getKeepVelocity();}
			set { mLuaObject.setKeepVelocity(value); }
		}
	}
}
