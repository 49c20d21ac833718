/*
 * Wraps a timeline and a channel as an enumerable of track elements. Each GetEnumerator call
 * creates a fresh AnimationChannelEnumerater, so every foreach walks the curve again from its
 * first point.
 */
using System.Collections;
using System.Collections.Generic;
using TimeBeam;

namespace Editor
{
    public class AnimationChannelEnumerator : IEnumerable<ITimelineTrack>
    {
        private Timeline _timeline;
        private dynamic _channel;

        internal AnimationChannelEnumerator(Timeline timeline, dynamic channel)
        {
            _timeline = timeline;
            _channel = channel;
        }

        #region IEnumerable<KeyFrame> Members

        IEnumerator<ITimelineTrack> IEnumerable<ITimelineTrack>.GetEnumerator()
        {
            return new AnimationChannelEnumerater(_timeline, _channel);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic form forwards to the generic one, so both give the same kind of
            // enumerator.
            return ((IEnumerable<ITimelineTrack>)this).GetEnumerator();
        }

        #endregion
    }
}
