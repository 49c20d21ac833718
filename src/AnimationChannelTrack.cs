/*
 * Presents one animation channel as a multi-part timeline track whose parts are the key frames
 * read from the channel's curve. The channel is kept as a dynamic object, and Target and
 * PropertyTarget are read from it when asked for.
 */
using System.Collections.Generic;
using TimeBeam;

namespace Editor
{
    internal class AnimationChannelTrack : IMultiPartTimelineTrack
    {
        private Timeline _timeline;
        private AnimationChannelEnumerator _list;
        private dynamic _channel;
        private PropertyTarget _PropertyTarget;

        public IEnumerable<ITimelineTrack> TrackElements
        {
            get { return _list; }
        }

        public string Name { get; set; }

        public PropertyTarget PropertyTarget
        {
            get
            {
                // Built on first access and then cached. Later changes to the channel's property
                // id or target are not picked up here.
                if (_PropertyTarget == null)
                {
                    _PropertyTarget = new PropertyTarget((int)_channel.getPropertyId(), Target);
                }
                return _PropertyTarget;
            }
        }

        public object Target
        {
            get
            {
                // Not cached, so each read calls the channel again.
                return _channel.getTarget();
            }
        }

        public object Channel
        {
            get
            {
                return _channel;
            }
        }

        public AnimationChannelTrack(Timeline timeline, string name, dynamic channel)
        {
            _timeline = timeline;
            Name = name;
            _channel = channel;
            // Created once, but the curve is walked again each time TrackElements is enumerated.
            _list = new AnimationChannelEnumerator(timeline, _channel);
        }

        public override string ToString()
        {
            return string.Format("Name: {0}", Name);
        }
    }
}
