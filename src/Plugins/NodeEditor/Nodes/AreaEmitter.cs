/*
 * Shows the emission area of a scripted emitter as one editable Vector3 in a property grid. It
 * reads width, height and depth with separate getters and writes all three through a single
 * setSize call.
 */
using Editor.EditorCore;
using System.ComponentModel;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultProperty("AreaEmitter"),
      TypeConverter(typeof(ExpandableObjectConverter))]
    class AreaEmitter : ParticleEmitter
    {
        public AreaEmitter()
        {
        }

        [Category("AreaEmitter")]
        [Description("发射区域大小")]
        public Vector3 AreaSize
        {
            get
            {
                // mLuaObject must already be set, either passed in or created, because every
                // access is a dynamic call on it.
                return new Vector3(
                    (float)mLuaObject.getWidth(),
                    (float)mLuaObject.getHeight(),
                    (float)mLuaObject.getDepth());
            }
            set
            {
                // EditorGlobal converts the vector into the scripted vector type before the whole
                // size is set at once.
                mLuaObject.setSize(EditorGlobal.Singleton.toCCVector3(value));
            }
        }
    }
}
