// Stand-in for the TimeBeam timeline library: the clock a Timeline shows (the project's AnimationClock).
// Value is in milliseconds.
namespace TimeBeam.Timing
{
    public interface IClock
    {
        double Value { get; set; }
        int MillisecondsToFrame(int milliseconds);
        int FrameToMilliseconds(int frame);
    }
}
