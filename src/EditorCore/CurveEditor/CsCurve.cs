/*
 * Tracks the editing state of one float channel (floatIndex) of a curve reached through an
 * ICurveOperater. That state is which keyframes are selected, whether their in or out tangents are
 * selected, and the CurvePoint objects for those keyframes. Mouse offsets and typed values pass
 * through the selection into the operater's curve, and the operater converts times between frames,
 * curve time and milliseconds. After a key is selected or moved, its time and value are read back
 * from the curve and passed to operater.setKeyFrameValue. Selections are matched by keyFrameIndex,
 * a curve point index, not by CurvePoint object.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Editor.EditorCore.CurveEditor
{
    public class CsCurve
    {
        /// <summary>
        /// Holds at most one entry per keyFrameIndex, because addSelectKeyIndex ignores an index
        /// that is already present.
        /// </summary>
        private List<KeyFrameSelect> selectedKeyIndexs = new List<KeyFrameSelect>();
        /// <summary>
        /// Filled through addKeyPoint; rotateTagent and moveKeyFrame act only on the entries whose
        /// KeyIndex is selected.
        /// </summary>
        private List<CurvePoint> keyPoints = new List<CurvePoint>();

        public ICurveOperater operater;
        /// <summary>
        /// Which component of each curve point this curve reads and writes through getValue,
        /// setValue, getInValue and the other per-index accessors.
        /// </summary>
        public int floatIndex;

        public Color color;

        public void addSelectKeyIndex(KeyFrameSelect keyFrameSelect)
        {
            // On a duplicate index the method returns early, so the earlier entry and its tangent
            // flags are kept and the operater is not refreshed.
            foreach (KeyFrameSelect kp in selectedKeyIndexs)
            {
                if (kp.keyFrameIndex == keyFrameSelect.keyFrameIndex)
                {
                    return;
                }
            }

            selectedKeyIndexs.Add(keyFrameSelect);

            // Pushes the interpolation type, time and value of the newly selected key to the
            // operater; when several keys are selected, the last one added is what it shows.
            operater.setKeyFrameInterpolationType(operater.getLuaCurve().getPoint(keyFrameSelect.keyFrameIndex).getType());

            float time = (float)operater.getLuaCurve().getPoint(keyFrameSelect.keyFrameIndex).getTime();
            float value = (float)operater.getLuaCurve().getPoint(keyFrameSelect.keyFrameIndex).getValue(floatIndex);
            operater.setKeyFrameValue(operater.curveTimeToFrame(time), value);
        }

        public void removeSelectIndex(int keyIndex)
        {
            foreach (KeyFrameSelect kp in selectedKeyIndexs)
            {
                if (kp.keyFrameIndex == keyIndex)
                {
                    // Returning right after Remove matters, since continuing a foreach over a
                    // modified List throws InvalidOperationException.
                    selectedKeyIndexs.Remove(kp);
                    return;
                }
            }
        }

        public void clearAllSelectKeyIndexs()
        {
            selectedKeyIndexs.Clear();
        }

        public bool isKeyFrameSelected(int keyIndex)
        {
            foreach (KeyFrameSelect kp in selectedKeyIndexs)
            {
                if (kp.keyFrameIndex == keyIndex)
                {
                    return true;
                }
            }

            return false;
        }

        public KeyFrameSelect getKeyFrameSelect(int keyIndex)
        {
            foreach (KeyFrameSelect kp in selectedKeyIndexs)
            {
                if (kp.keyFrameIndex == keyIndex)
                {
                    return kp;
                }
            }

            // An unselected index gets a new KeyFrameSelect that is not stored, so changes made to
            // it are lost.
            return new KeyFrameSelect();
        }

        public void setInTagentSelected(int keyIndex)
        {
            foreach (KeyFrameSelect kp in selectedKeyIndexs)
            {
                if (kp.keyFrameIndex == keyIndex)
                {
                    kp.inTagentSelected = true;
                    return;
                }
            }
        }

        public void setOutTagentSelected(int keyIndex)
        {
            foreach (KeyFrameSelect kp in selectedKeyIndexs)
            {
                if (kp.keyFrameIndex == keyIndex)
                {
                    kp.outTagentSelected = true;
                    return;
                }
            }
        }

        public void clearAllInOutTagentSelectState()
        {
            foreach (KeyFrameSelect kp in selectedKeyIndexs)
            {
                kp.inTagentSelected = false;
                kp.outTagentSelected = false;
            }
        }

        public void rotateTagent(Point lastPos, Point curPos)
        {
            foreach (CurvePoint point in keyPoints)
            {
                if (isKeyFrameSelected(point.KeyIndex))
                {
                    KeyFrameSelect kfs = getKeyFrameSelect(point.KeyIndex);
                    // The in tangent is checked first, so if both flags are set only the in
                    // tangent turns. TM_Share passes true and TM_Separate passes false; any other
                    // mode leaves the point unchanged.
                    if (kfs.inTagentSelected)
                    {
                        switch (operater.getTagentOperaterMode())
                        {
                            case TagentMode.TM_Separate:
                                point.updateInTagent(lastPos, curPos, false);
                                break;
                            case TagentMode.TM_Share:
                                point.updateInTagent(lastPos, curPos, true);
                                break;
                            default:
                                break;
                        }
                    }
                    else if (kfs.outTagentSelected)
                    {
                        switch (operater.getTagentOperaterMode())
                        {
                            case TagentMode.TM_Separate:
                                point.updateOutTagent(lastPos, curPos, false);
                                break;
                            case TagentMode.TM_Share:
                                point.updateOutTagent(lastPos, curPos, true);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        public void moveKeyFrame(PointF offset)
        {
            foreach (CurvePoint point in keyPoints)
            {
                if (isKeyFrameSelected(point.KeyIndex))
                {
                    // The key's time and offset.X, which is in frames, are both converted to
                    // milliseconds so they can be added.
                    float curPointTime = operater.curveTimeToMillisecond(point.getKeyFrameTime());

                    float offsetTime = operater.keyFrameToMillisecond(offset.X);

                    // The value offset is applied even when the time move below is skipped. For
                    // example, a key at 100 ms dragged by -150 ms gives -50, so its time stays but
                    // its value still shifts by offset.Y.
                    point.setFloatValue(point.getKeyFrameValue() + offset.Y);

                    if (curPointTime >= 0 && curPointTime + offsetTime >= 0)
                    {
                        moveKeyFrameByKeyIndex(point.KeyIndex, curPointTime + offsetTime);
                    }

                    // Read back after the possible move so the operater shows the key's current
                    // time and value.
                    float time = (float)operater.getLuaCurve().getPoint(point.KeyIndex).getTime();
                    float value = (float)operater.getLuaCurve().getPoint(point.KeyIndex).getValue(floatIndex);

                    operater.setKeyFrameValue(operater.curveTimeToFrame(time), value);
                }
            }
        }

        public void moveKeyFrameByKeyIndex(int keyIndex, float targetKeyTime)
        {
            int fpc = EditorUI.Singleton.getCurveEditor().getFramePerCell();

            float yTagentInValue = (float)operater.getLuaCurve().getPoint(keyIndex).getInValue(floatIndex);
            float yTagentOutValue = (float)operater.getLuaCurve().getPoint(keyIndex).getOutValue(floatIndex);

            // The tangent values are divided by factor*6/fpc before the move and multiplied by the
            // new factor afterwards, which keeps that quotient fixed while the factor may change
            // with the key's time. Example: in value 3, factor 2, fpc 4 gives 2*6/4 = 3, so the
            // kept quotient is 1. If the factor becomes 4 after the move, 4*6/4 = 6 and the new in
            // value is 6.
            float reserveTagentInValue = yTagentInValue / (operater.getInTagentFactor(keyIndex) * 6 / fpc);
            float reserveTagentOutValue = yTagentOutValue / (operater.getOutTagentFactor(keyIndex) * 6 / fpc);

            // The tangents are rewritten only when the operater reports that the move succeeded.
            if (operater.moveKeyFrame(keyIndex, targetKeyTime))
            {
                yTagentInValue = reserveTagentInValue * operater.getInTagentFactor(keyIndex) * 6 / fpc;
                yTagentOutValue = reserveTagentOutValue * operater.getOutTagentFactor(keyIndex) * 6 / fpc;

                operater.getLuaCurve().getPoint(keyIndex).setInValue(floatIndex, yTagentInValue);
                operater.getLuaCurve().getPoint(keyIndex).setOutValue(floatIndex, yTagentOutValue);
            }
        }

        public void setSelectKeyFrameInterpolationType(double type)
        {
            foreach (KeyFrameSelect kp in selectedKeyIndexs)
            {
                // Sets the same type on every selected key, in selection order.
                operater.getLuaCurve().getPoint(kp.keyFrameIndex).setType(type);
            }
        }

        public void setSelectKeyFrameValue(float value)
        {
            foreach (KeyFrameSelect kp in selectedKeyIndexs)
            {
                operater.getLuaCurve().getPoint(kp.keyFrameIndex).setValue(floatIndex, value);
            }
        }

        public void setSelectKeyFrameTime(float frame)
        {
            // The frame is converted once, so every selected key is sent to the same target time.
            float time = operater.keyFrameToMillisecond(frame);

            foreach (KeyFrameSelect kp in selectedKeyIndexs)
            {
                moveKeyFrameByKeyIndex(kp.keyFrameIndex, time);
            }
        }

        public void addKeyPoint(CurvePoint curvePoint)
        {
            keyPoints.Add(curvePoint);
        }

        public void clearAllKeyPoints()
        {
            keyPoints.Clear();
        }

        public List<CurvePoint> getAllKeyPoints()
        {
            // Returns the internal list itself, so changes made by a caller affect this curve.
            return keyPoints;
        }

        public void removeKeyFrame(int keyIndex)
        {
            foreach (KeyFrameSelect kp in selectedKeyIndexs)
            {
                if (kp.keyFrameIndex == keyIndex)
                {
                    // Break after Remove for the same reason as in removeSelectIndex. The other
                    // selected indices are left as they are.
                    selectedKeyIndexs.Remove(kp);
                    break;
                }
            }

            // The time must be read before removal, because the operater removes the key by its
            // time in milliseconds rather than by index.
            float time = (float)operater.getLuaCurve().getPoint(keyIndex).getTime();
            float curTime = operater.curveTimeToMillisecond(time);

            operater.removeKeyFrame(curTime);
        }
    }
}
