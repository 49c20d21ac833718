using System.Drawing;

namespace Editor
{
    /// <summary>
    /// A drawn line from beginPos to endPos, labelled with an integer value.
    /// </summary>
    struct VerticalLine
    {
        public Point beginPos;
        public Point endPos;
        public int value;
    }
}
