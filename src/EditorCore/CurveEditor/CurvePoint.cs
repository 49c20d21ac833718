/*
 * Presents one float component of a keyframe as a screen point with two tangent handles. The
 * constructors read the keyframe's stored in and out tangents through
 * mCsCurve.operater.getLuaCurve() and turn them into handle positions with setTangent, which
 * divides by a scale factor. updateInTagent and updateOutTagent go the other way: they turn a
 * cursor position into a slope, multiply it by the same factor and write it back to the keyframe.
 * Handle positions are cached and change only through setTangent or the property setters. Screen Y
 * grows downward, so slopes change sign between stored and pixel form.
 */
using System;
using System.Linq;

using System.Drawing;
namespace Editor.EditorCore.CurveEditor
{
    public class CurvePoint
    {
        /// <summary>
        /// Fixed handle length in pixels along the tangent direction; it does not change with zoom.
        /// </summary>
        private static int distance = 50;
        private CsCurve mCsCurve;
        private int mKeyFrameIndex;
        private int mFloatIndex;
        private PointF mPoint;

        private PointF mInTangentControlPoint;
        private PointF mOutTangentControlPoint;

        /// <summary>
        /// Read once when the object is built, while TangentFactor is read again on every call.
        /// </summary>
        int framePerCell = EditorUI.Singleton.getCurveEditor().getFramePerCell();
        /// <summary>
        /// 保留给viewnode时使用的构建，这个构建不建议使用
        /// </summary>
        public CurvePoint(CsCurve curve, int keyFrameIndex, int floatIndex, PointF p)
        {
            mCsCurve = curve;
            mKeyFrameIndex = keyFrameIndex;
            mFloatIndex = floatIndex;
            mPoint = p;
            // mPoint, mCsCurve and mKeyFrameIndex must be set before this, because setTangent
            // reads the factors and places the handles relative to mPoint.
            float inTangent = (float)mCsCurve.operater.getLuaCurve().getPoint(mKeyFrameIndex).getInValue(floatIndex);
            float outTangent = (float)mCsCurve.operater.getLuaCurve().getPoint(mKeyFrameIndex).getOutValue(floatIndex);
            setTangent(inTangent, outTangent);
        }

        /// <summary>
        /// point的位置和关键帧中的点关联性不大
        /// </summary>
        public CurvePoint(CsCurve curve, int keyFrameIndex, int floatIndex, float x, float y)
        {
            mCsCurve = curve;
            mKeyFrameIndex = keyFrameIndex;
            mFloatIndex = floatIndex;
            mPoint = new PointF(x, y);
            float inTangent = (float)mCsCurve.operater.getLuaCurve().getPoint(mKeyFrameIndex).getInValue(floatIndex);
            float outTangent = (float)mCsCurve.operater.getLuaCurve().getPoint(mKeyFrameIndex).getOutValue(floatIndex);
            setTangent(inTangent, outTangent);
        }

        /// <summary>
        /// 把方向和长度给算出来
        /// </summary>
        public void setTangent(float _inTangent, float _outTangent) //UI 中 inoutTangent
        {
            float fInTangent;
            {
                float tangentValue = _inTangent;
                // The stored tangent is divided by this factor to get a pixel slope;
                // updateInTagent multiplies by the same product, so the two are inverses.
                float tangentFactor = mCsCurve.operater.getInTagentFactor(mKeyFrameIndex) * EditorUI.Singleton.getCurveEditor().TangentFactor / framePerCell;
                fInTangent = tangentValue / tangentFactor;
            }

            mInTangentControlPoint = new PointF();
            // Places the handle 50 units from the key along the slope, on the left. Slope 0 gives
            // (x-50, y); slope 1 gives an X offset of 50/sqrt(2), about 35.36.
            mInTangentControlPoint.X = mPoint.X - distance / (float)Math.Sqrt(fInTangent * fInTangent + 1);
            // Y is negated because screen Y grows downward. With slope -1 and the key at
            // (100,100), the handle lands near (64.6, 64.6), up and to the left.
            mInTangentControlPoint.Y = (float)(-fInTangent * (mInTangentControlPoint.X - mPoint.X) + mPoint.Y);

            float fOutTangent;
            {
                float tangentValue = _outTangent;
                float tangentFactor = mCsCurve.operater.getOutTagentFactor(mKeyFrameIndex) * EditorUI.Singleton.getCurveEditor().TangentFactor / framePerCell;
                fOutTangent = tangentValue / tangentFactor;
            }

            mOutTangentControlPoint = new PointF();
            // Mirrors the in handle: the out handle always sits to the right of the key.
            mOutTangentControlPoint.X = mPoint.X + distance / (float)Math.Sqrt(fOutTangent * fOutTangent + 1);
            mOutTangentControlPoint.Y = (float)(-fOutTangent * (mOutTangentControlPoint.X - mPoint.X) + mPoint.Y);
        }

        public float getKeyFrameTime()
        {
            return (float)mCsCurve.operater.getLuaCurve().getPoint(mKeyFrameIndex).getTime();
        }

        public float getKeyFrameValue()
        {
            return (float)mCsCurve.operater.getLuaCurve().getPoint(mKeyFrameIndex).getValue(mFloatIndex);
        }

        /// <summary>
        /// Writes only the keyframe value; mPoint and the handles keep their old positions.
        /// </summary>
        public void setFloatValue(float value)
        {

            mCsCurve.operater.getLuaCurve().getPoint(mKeyFrameIndex).setValue(mFloatIndex, value);
        }

        #region TangentCalc

        public PointF calcTangentDir(float Tangent)
        {
            double angle = Math.Atan(Tangent);

            // Gives a unit vector with Y negated for screen space; tangent 1 gives about (0.707,
            // -0.707).
            return new PointF((float)Math.Cos(angle), (float)-Math.Sin(angle));
        }

        public float calcTangent(PointF HandleDelta)
        {
            // Any X at or below 0.0001 becomes 0.0001, so (-5, 2) yields 2/0.0001 = 20000.
            HandleDelta.X = Math.Max(HandleDelta.X, 0.0001f);
            float TangentValue = HandleDelta.Y / HandleDelta.X;

            return TangentValue;
        }

        public float angle(PointF v1, PointF v2)
        {
            float cross = v1.X * v2.Y - v1.Y * v2.X;
            // The cross product is made absolute, so the result is an unsigned angle between 0 and
            // pi.
            return (float)Math.Atan2(Math.Abs(cross) + float.Epsilon, v1.X * v2.X + v1.Y * v2.Y);
        }

        public PointF rotate(PointF vector, PointF point, float angle)
        {
            PointF transformedVector = new PointF();
            float sinAngle = (float)Math.Sin(angle);
            float cosAngle = (float)Math.Cos(angle);

            // rotate around 0,0
            if (point.IsEmpty)
            {
                transformedVector.Y = vector.Y * cosAngle + vector.X * sinAngle;
                transformedVector.X = vector.X * cosAngle - vector.Y * sinAngle;
            }
            else
            {
                float xRelative = vector.X - point.X;
                float yRelative = vector.Y - point.Y;

                transformedVector.X = xRelative * cosAngle - yRelative * sinAngle + point.X;
                transformedVector.Y = yRelative * cosAngle + xRelative * sinAngle + point.Y;
            }
            return transformedVector;
        }
        #endregion TangentCalc

        public void updateInTagent(System.Drawing.Point lastPos, System.Drawing.Point curPos, bool rotateOutTagent)
        {
            //内切线方向只可能向左
            System.Drawing.PointF ctLeft = curPos;
            float offsetX = curPos.X - mPoint.X;
            if (offsetX >= 0)
            {
                // Moves a cursor at or right of the key just to its left, so fDX stays negative
                // and nonzero.
                ctLeft.X = mPoint.X - 0.0001f;
            }

            //内切线坐标转换到相对关键点的坐标系动
            //内切线的delta = cp - 关键帧(会算出负值)
            float fDX = ctLeft.X - mPoint.X;
            float fDY = mPoint.Y - ctLeft.Y;
            // With the key at (100,100) and the cursor at (50,50), fDX is -50, fDY is 50 and the
            // slope is -1, matching the handle setTangent would draw for it.
            float fValue = fDY / fDX; 

            fValue *= mCsCurve.operater.getInTagentFactor(mKeyFrameIndex) * EditorUI.Singleton.getCurveEditor().TangentFactor / framePerCell;

            // Clamps very steep slopes, for example from the 0.0001 offset above, to ±999999.
            fValue = Math.Min(fValue, 999999f);
            fValue = Math.Max(fValue, -999999f);
            mCsCurve.operater.getLuaCurve().getPoint(mKeyFrameIndex).setInValue(mFloatIndex, fValue);

            //旋转出切线
            if (rotateOutTagent == true)
                mCsCurve.operater.getLuaCurve().getPoint(mKeyFrameIndex).setOutValue(mFloatIndex, fValue);
        }

        public void updateOutTagent(System.Drawing.Point lastPos, System.Drawing.Point curPos, bool rotateInTagent)
        {
            //外切线方向只可能向右
            System.Drawing.PointF ctRight = curPos;
            float offsetX = curPos.X - mPoint.X;
            if (offsetX <= 0f)
            {
                // Keeps fDX positive, so the slope is taken only from the right side.
                ctRight.X = mPoint.X + 0.0001f;
            }

            //外切线坐标转换到相对关键点的坐标系
            float fDX = ctRight.X - mPoint.X;
            float fDY = mPoint.Y - ctRight.Y;
            float fValue = fDY / fDX;

            fValue *= mCsCurve.operater.getOutTagentFactor(mKeyFrameIndex) * EditorUI.Singleton.getCurveEditor().TangentFactor / framePerCell;
            fValue = Math.Min(fValue, 999999f);
            fValue = Math.Max(fValue, -999999f);
            // Only the keyframe data changes; the cached handle points move only when setTangent
            // is called again.
            mCsCurve.operater.getLuaCurve().getPoint(mKeyFrameIndex).setOutValue(mFloatIndex, fValue);

            //旋转入切线
            if (rotateInTagent == true)
                mCsCurve.operater.getLuaCurve().getPoint(mKeyFrameIndex).setInValue(mFloatIndex, fValue);
        }

        #region Property

        /// <summary>
        /// 像素坐标, pixel 坐标就是屏幕显示的坐标, 会随缩放变化而变化
        /// </summary>
        public PointF PixelPoint
        {
            get { return mPoint; }
            // Setting this does not recompute the handles.
            set { mPoint = value; }
        }

        public int KeyIndex
        {
            get { return mKeyFrameIndex; }
            // Changes which keyframe every later read and write uses; mFloatIndex and the handles
            // are left unchanged.
            set { mKeyFrameIndex = value; }
        }

        public PointF OutTangentPoint
        {
            get { return mOutTangentControlPoint; }
            set
            {
                mOutTangentControlPoint = value;
            }
        }

        public System.Drawing.PointF InTangentPoint
        {
            get { return mInTangentControlPoint; }
            set
            {
                mInTangentControlPoint = value;
            }
        }

        #endregion
    }
}
