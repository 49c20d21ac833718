/*
 * Wraps a scripted hollow ellipsoid emitter and adds an inner size, which controls how hollow the
 * shape is, alongside the inherited area size.
 */
using System.ComponentModel;
using Editor.EditorCore;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultProperty("HollowEllipsoidEmitter"),
      TypeConverter(typeof(ExpandableObjectConverter))]
    class HollowEllipsoidEmitter : EllipsoidEmitter
    {
        public HollowEllipsoidEmitter(dynamic luaObject)
        {
            mLuaObject = luaObject;
        }

        public HollowEllipsoidEmitter()
        {
        }

        public override void CreateLuaObject()
        {
            mLuaObject = EditorGlobal.Singleton.global.cc.HollowEllipsoidEmitter.create();
        }

        [Category("HollowEllipsoidEmitter")]
        [Description("取值范围为[0, 1],取0时表示椭球体，取1表示椭球面，取之间值表示空心椭球")]
        public Vector3 InnerSize
        {
            get
            {
                // Each axis has its own getter, and each value is cast to float.
                return new Vector3(
                    (float)mLuaObject.getInnerSizeX(),
                    (float)mLuaObject.getInnerSizeY(),
                    (float)mLuaObject.getInnerSizeZ());
            }
            set
            {
                // The components are passed as three numbers, not converted as in AreaSize; per
                // the description, 0 gives a solid ellipsoid, 1 only its surface, and values
                // between give a hollow shell.
                mLuaObject.setInnerSize(value.X, value.Y, value.Z);
            }
        }
    }
}
