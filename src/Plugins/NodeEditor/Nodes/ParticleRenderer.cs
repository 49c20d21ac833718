/*
 * Holds one object reference given at construction and returns it unchanged through getLuaObject.
 */
using System.ComponentModel;

namespace Editor.Plugins.NodeEditor.Nodes
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	class ParticleRenderer
	{
		protected object _luaObject;	//物体对象

		/// <summary>
		/// Leaves the reference null, so getLuaObject returns null.
		/// </summary>
		public ParticleRenderer() { }

		public ParticleRenderer(object luaObject)
		{
			_luaObject = luaObject;
		}

		public object getLuaObject()
		{
			return _luaObject;
		}
	}
}
