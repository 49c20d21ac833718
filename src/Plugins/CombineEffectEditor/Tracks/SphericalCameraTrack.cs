/*
 * Exposes a track's spherical camera node as an expandable property, wrapping and unwrapping the
 * script-side node object.
 */
using Editor.Plugins.NodeEditor.Nodes;
using System.ComponentModel;

namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    [DefaultProperty("SphericalCameraTrack"), TypeConverter(typeof(ExpandableObjectConverter))]
    class SphericalCameraTrack : BaseTrack
    {
        public SphericalCameraTrack(object luaObject)
        {
            mLuaObject = luaObject;
        }

        [Category("SphericalCameraTrack"), Description("技能相机效果节点")]
        public SphericalCameraNode SpherialNode
        {
            // Each read builds a new wrapper around the node the script object returns, so two
            // reads give distinct instances.
            get { return new SphericalCameraNode(EditorGlobal.Singleton.global, mLuaObject.getSpherialCameraNode()); }
            set { mLuaObject.setSpherialCameraNode(value.mLuaObject); }

        }
    }
}
