/*
 * Operations a curve editor calls on one keyframed curve: move, add and remove keys, set values
 * and interpolation, read tangent factors, and convert among frames, curve time and milliseconds.
 * The Lua curve itself is handed out as dynamic, and moving a key reports success as a bool.
 */
namespace Editor
{
    public interface ICurveOperater
    {
        bool moveKeyFrame(int keyIndex, float targetKeyTime);
        void removeKeyFrame(float keyMillisecondTime);
        void addKeyFrame(float frame, object values, double InterpolationType);
        dynamic getLuaCurve();
        float curveTimeToFrame(float keyTime);
        float frameToCurveTime(float frame);
        float curveTimeToMillisecond(float curveTime);
        float millisecondToCurveTime(float millisecond);
        float keyFrameToMillisecond(float frame);
        float millisecondToKeyFrame(float millisecond);
        void setKeyFrameInterpolationType(double type);
        void setKeyFrameValue(float frame, float value);
        float getInTagentFactor(int keyIndex);
        float getOutTagentFactor(int keyIndex);
        double getKeyFrameInterpolationType();
        TagentMode getTagentOperaterMode();
    }
}
