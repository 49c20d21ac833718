// Stand-in for the TimeBeam timeline library: one item on a timeline row (the project's KeyFrame).
// Start and End are pixels on the timeline.
namespace TimeBeam
{
    public interface ITimelineTrack
    {
        float Start { get; set; }
        float End { get; set; }
        string Name { get; set; }
        bool Resizable { get; set; }
    }
}
