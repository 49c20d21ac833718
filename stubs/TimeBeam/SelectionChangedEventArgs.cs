// Stand-in for the TimeBeam timeline library: arguments of Timeline.SelectionChanged.
using System;
using System.Collections.Generic;

namespace TimeBeam.Events
{
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(IEnumerable<ITimelineTrack> selected)
        {
            Selected = selected;
        }

        // The items that this change newly selected.
        public IEnumerable<ITimelineTrack> Selected { get; private set; }
    }
}
