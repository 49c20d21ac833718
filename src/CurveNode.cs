/*
 * Plain data holder with public fields: a channel object, name, two integers and a color.
 */
using System.Drawing;


namespace Editor
{
    public class CurveNode
    {
        public object animationChannel;
        public string treeNodeName;
        public int propertyId;
        public int floatIndex;
        public Color color;
    }
}
