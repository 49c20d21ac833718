/*
 * Holds four floats, a width, a height and a scale start and end, shown together under one
 * property-grid category and converted through RangePointFConverter. It can be built from any
 * dynamic object with x, y, z and w members.
 */
namespace Editor.Plugins.NodeEditor.Nodes
{
    using System.ComponentModel;

    [TypeConverter(typeof(RangePointFConverter))]
    internal struct RangePointF
    {
        float mWidth, mHeight;

        float mScaleStart, mScaleEnd;

        [Category("RangePointF")]
        public float Width
        {
            get { return mWidth; }
            set { mWidth = value; }
        }

        [Category("RangePointF")]
        public float Height
        {
            get { return mHeight; }
            set { mHeight = value; }
        }

        [Category("RangePointF")]
        public float ScaleStart
        {
            get { return mScaleStart; }
            set { mScaleStart = value; }
        }
        [Category("RangePointF")]
        public float ScaleEnd
        {
            get { return mScaleEnd; }
            set { mScaleEnd = value; }
        }

        /// <summary>
        /// Maps x, y, z and w in that order onto the four fields. Each member is bound at runtime,
        /// so a missing member or a value that can't be cast to float throws here.
        /// </summary>
        public RangePointF(dynamic obj)
        {
            mWidth = (float)obj.x;
            mHeight = (float)obj.y;
            mScaleStart = (float)obj.z;
            mScaleEnd = (float)obj.w;
        }
    }
}
