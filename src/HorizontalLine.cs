/*
 * Value type for a horizontal line: two drawing points and a float value.
 */
using System.Drawing;

namespace Editor
{
    struct HorizontalLine
    {
        public Point beginPos;
        public Point endPos;
        public float value;
    }
}
