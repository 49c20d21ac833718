// Stand-in for the TimeBeam timeline library: one timeline row made of several items (the project's
// AnimationChannelTrack). TrackElements is read again on every use.
using System.Collections.Generic;

namespace TimeBeam
{
    public interface IMultiPartTimelineTrack
    {
        IEnumerable<ITimelineTrack> TrackElements { get; }
        string Name { get; set; }
    }
}
