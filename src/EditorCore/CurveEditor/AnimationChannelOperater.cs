 
 
/*
 * Adapts a dynamically typed animation channel object to ICurveOperater for the curve editor,
 * where curve time is normalized to 0–1 against the channel's duration in milliseconds.
 * Conversions between curve time, milliseconds and frames use that duration and the
 * AnimationFrameTime and AnimationFPS settings. Key edits go straight to the channel.
 * Interpolation type and tangent mode are read from and written to the curve editor held by
 * EditorUI.Singleton.
 */
namespace Editor.EditorCore.CurveEditor
{
    public class AnimationChannelOperater : ICurveOperater
    {
        /// <summary>
        /// Resolved at run time; every method except the pure frame/millisecond conversions calls
        /// into it, so it must be non-null.
        /// </summary>
        private dynamic mLuaAnimationChannel;

        public AnimationChannelOperater(dynamic animationChannel) {
            mLuaAnimationChannel = animationChannel;
        }
        /// <summary>
        /// 返回原始曲线数据.不对数据进行任何改变。
        /// </summary>
        /// <returns></returns>
        public dynamic getLuaCurve()
        {
            return mLuaAnimationChannel.getCurve();
        }

        public bool moveKeyFrame(int keyIndex, float targetKeyTime)
        {
            // Returns the channel's own bool result unchanged.
            return mLuaAnimationChannel.moveKeyFrameByKeyIndex(keyIndex, targetKeyTime);
        }

        public void removeKeyFrame(float keyMillisecondTime)
        {
            mLuaAnimationChannel.removeKeyFrame(keyMillisecondTime);
        }

        public void addKeyFrame(float frame,object values,double InterpolationType)
        {
            // Adding a key calls setKeyFrame on the channel with the frame, values and
            // interpolation type as given.
            mLuaAnimationChannel.setKeyFrame(frame,values,InterpolationType);
        }

        /// <summary>
        /// 将曲线上的时间属性转换为动画当前的关键帧数值
        /// </summary>
        /// <param name="keyTime"></param>
        /// <returns></returns>
        public float curveTimeToFrame(float keyTime) {
            // Inverse of frameToCurveTime: with keyTime 0.5 and duration 2000 this returns 1000
            // divided by AnimationFrameTime.
            float duration = (float)mLuaAnimationChannel.getDuration();
            return keyTime * duration / Editor.Properties.Settings.Default.AnimationFrameTime;
        }

        /// <summary>
        /// 将动画的关键之转换为曲线视图上的关键帧属性
        /// </summary>
        /// <param name="frame"></param>
        /// <returns></returns>
        public float frameToCurveTime(float frame)
        {
            frame = frame * Editor.Properties.Settings.Default.AnimationFrameTime;
            // Multiplies the frame by AnimationFrameTime, then divides by the channel duration to
            // get back to the 0–1 range.
            return (float)(frame / mLuaAnimationChannel.getDuration());

        }

        /// <summary>
        /// 将曲线绝对时间（0-1）转换为毫秒
        /// </summary>
        /// <param name="curveTime"></param>
        /// <returns></returns>
        public float curveTimeToMillisecond(float curveTime) {
            float duration = (float)mLuaAnimationChannel.getDuration();
            return curveTime *duration;
        }

        /// <summary>
        /// 将毫秒转换为曲线可以识别的单位（0-1）
        /// </summary>
        /// <param name="millisecond"></param>
        /// <returns></returns>
        public float millisecondToCurveTime(float millisecond)
        {
            float duration = (float)mLuaAnimationChannel.getDuration();
            return millisecond / duration;
        }


        /// <summary>
        /// 关键帧转换为时间单位毫秒
        /// </summary>
        /// <param name="frame"></param>
        /// <returns></returns>
        public float keyFrameToMillisecond(float frame)
        {

            // Uses only the AnimationFPS setting, not the channel: with AnimationFPS 30, frame 45
            // gives 1500 ms.
            return (frame / Editor.Properties.Settings.Default.AnimationFPS)*1000f;
        }


        /// <summary>
        /// 将毫秒转换为帧数
        /// </summary>
        /// <param name="millisecond"></param>
        /// <returns></returns>
        public float millisecondToKeyFrame(float millisecond)
        {
            return (millisecond/1000f) * Editor.Properties.Settings.Default.AnimationFPS;
        }

        public void setKeyFrameInterpolationType(double type)
        {
            // Interpolation changes go to the shared curve editor, not to the channel.
            EditorUI.Singleton.getCurveEditor().setKeyFrameInterpolationType(type);

        }

        public void setKeyFrameValue(float frame, float value)
        {
            EditorUI.Singleton.getCurveEditor().setKeyFrameValue(frame, value);
        }

        /// <summary>
        /// 获取入切线倍率
        /// </summary>
        /// <param name="keyIndex"></param>
        /// <returns></returns>
        public float getInTagentFactor(int keyIndex)
        {
            // Index 0 has no previous key, so the factor falls back to 1; negative indices do as
            // well.
            if (keyIndex <= 0)
            {
                return 1;
            }

            float value0 = (float)mLuaAnimationChannel.getCurve().getPoint(keyIndex).getTime();
            float value1 = (float)mLuaAnimationChannel.getCurve().getPoint(keyIndex - 1).getTime();

            float range = value0 - value1;

      
            // Normalized gap to the previous key scaled by duration: times 0.25 and 0.5 with
            // duration 2000 give 500.
            return (float)(range * mLuaAnimationChannel.getDuration());

        }

        /// <summary>
        /// 获取出切线倍率
        /// </summary>
        /// <param name="keyIndex"></param>
        /// <returns></returns>
        public float getOutTagentFactor(int keyIndex)
        {
            //最后一个关键帧返回1
            if(!(keyIndex >= 0 && keyIndex < mLuaAnimationChannel.getCurve().getPointCount() - 1)){
                // The 1 fallback also covers negative indices and any index past the end.
                return 1;
            }
           
            float value0 = (float)mLuaAnimationChannel.getCurve().getPoint(keyIndex).getTime();
            float value1 = (float)mLuaAnimationChannel.getCurve().getPoint(keyIndex + 1).getTime();

            float range = value1 - value0;
            // Gap to the next key in milliseconds, mirroring getInTagentFactor: times 0.5 and 0.75
            // with duration 2000 give 500.
            return (float)(range * mLuaAnimationChannel.getDuration());

        }

        public double getKeyFrameInterpolationType()
        {
            return EditorUI.Singleton.getCurveEditor().getKeyFrameInterpolationType();
        }

        public TagentMode getTagentOperaterMode()
        {
            return EditorUI.Singleton.getCurveEditor().TagentOperaterMode;
        }


    }
}
