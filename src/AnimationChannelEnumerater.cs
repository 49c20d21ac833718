/*
 * Walks the points of a channel's curve and turns each one into a KeyFrame track element on the
 * timeline. Each KeyFrame is placed at the channel's key time for that point's time, cast to int.
 */
using System.Collections;
using System.Collections.Generic;
using TimeBeam;

namespace Editor
{
    public class AnimationChannelEnumerater : IEnumerator<ITimelineTrack>
    {
        private Timeline _timeline;
        private dynamic _channel;
        private dynamic _curve;
        private int _index;

        private KeyFrame _value;

        internal AnimationChannelEnumerater(Timeline timeline, dynamic channel)
        {
            _timeline = timeline;
            _channel = channel;
            // The curve is fetched once here. Reset and later MoveNext calls keep walking this
            // same curve object.
            _curve = _channel.getCurve(); /* get the curve of the channel */
            _index = -1;
        }

        #region IEnumerator<KeyFrame> Members

        public void Dispose()
        {
        }

        public bool MoveNext()
        {
            // The pre-increment takes the index from -1 to 0 on the first call. For example, with
            // 3 points the calls yield indices 0, 1 and 2, and the fourth call returns false.
            if (++_index >= _curve.getPointCount())
            {
                return false;
            }

            // A new KeyFrame is built on every step. Past the end, Current still returns the last
            // one built.
            _value = new KeyFrame(_timeline, _channel, (int)_channel.getKeyTime(_curve.getPoint(_index).getTime()));

            return true;
        }

        object IEnumerator.Current
        {
            get { return ((IEnumerator<ITimelineTrack>)this).Current; }
        }

        ITimelineTrack IEnumerator<ITimelineTrack>.Current
        {
            get { return _value; }
        }

        public void Reset()
        {
            // Going back to -1 makes the next MoveNext start again at the first point.
            _index = -1;
        }

        #endregion
    }
}
