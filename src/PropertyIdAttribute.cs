/*
 * Attribute carrying an integer property id. getTarget climbs grid items to the nearest Node or
 * Transform value and returns its mLuaObject, or null at the top.
 */
using Editor.Plugins.NodeEditor.Nodes;
using System;

namespace Editor
{
    public class PropertyIdAttribute : System.Attribute
    {
        protected int _id;
        public PropertyIdAttribute(int id)
        {
            _id = id;
        }
        public int PropertyId
        {
            get { return _id; }
        }
        public virtual Object getTarget(System.Windows.Forms.GridItem item)
        {
            Node node = item.Value as Node;
            Transform transform = item.Value as Transform;
            // Node is tested first, so a value that is both takes the Node branch.
            if (node != null)
            {
                return node.mLuaObject;
            }
            else if (transform != null)
            {
                return transform.mLuaObject;
            }
            else if (item.Parent != null)
            {
                return getTarget(item.Parent);
            }
            return null;
        }
    }
}
