/*
 * Shows one keyframe of an animation channel as a fixed-width item on a timeline, converting
 * between pixels and clock time through the timeline. The channel is dynamic, so every call on it
 * is bound at runtime. Dragging the item snaps the time to a frame, moves the point in the
 * channel, and asks the animation to recompute its duration when needed.
 */
namespace Editor
{
    class KeyFrame : TimeBeam.ITimelineTrack
    {
        TimeBeam.Timeline _timeline;
        /// <summary>
        /// Set once in the constructor and not updated when the key moves; Point, StartClock and
        /// Name all look up by it.
        /// </summary>
        int _keyTime;
        dynamic _channel;
        public PropertyTarget PropertyTarget
        {
            get { return new PropertyTarget((int)_channel.getPropertyId(), Target); }
        }
        public dynamic Target { get { return _channel.getTarget(); } }
        public KeyFrame(TimeBeam.Timeline timeline, object channel, int keyTime)
        {
            _timeline = timeline;
            _channel = channel;
            _keyTime = keyTime;
        }
        public bool Resizable { get { return false; } set {; } }
        public dynamic Point
        {
            get
            {
                return _channel.getPoint(_keyTime);
            }
        }
        public float Start
        {
            get
            {
                return _timeline.clockToPixel(StartClock);
            }
            set
            {
                StartClock = _timeline.pixelToClock(value);
            }
        }
        public float StartClock
        {
            get
            {
                dynamic point = _channel.getPoint(_keyTime);
                double keyTime = _channel.getKeyTime(point.getTime());
                return (float)keyTime;
            }
            set
            {
                double time = AnimationEditor.AlignFrame(value);
                double oldIndex = _channel.getPointIndex(_keyTime);
                double oldduration = _channel.getDuration();
                double newIndex = _channel.moveKeyFrame(oldIndex, time);
                double duration = _channel.getDuration();
                // Comparing both index and duration skips the animation-wide recalculation when
                // the move changed neither the point order nor the channel length.
                if (oldIndex != newIndex || oldduration != duration)
                {
                    AnimationClock clock = _timeline.Clock as AnimationClock;
                    clock.getAnimation().recalcDuration();
                }
            }
        }
        public float End
        {
            // Every key gets the same width, e.g. Start 40 and TrackWidth 10 give End 50; the
            // setter ignores input, matching Resizable being false.
            get { return Start + _timeline.TrackWidth; }
            set {; }
        }
        public string Name { get { return string.Format("KeyTime{0}", _keyTime); } set {; } }
        public override string ToString()
        {
            return Name;
        }
        public override bool Equals(object obj)
        {
            KeyFrame key = obj as KeyFrame;
            if (key != null)
            {
                return _channel == key._channel && _keyTime == key._keyTime;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Assigning to object binds GetHashCode statically; combined with _keyTime it agrees
            // with Equals.
            object channel = _channel;
            return channel.GetHashCode() ^ _keyTime;
        }
    }
}
