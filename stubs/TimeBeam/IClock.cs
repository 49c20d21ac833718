// Stand-in for the TimeBeam timeline library: the clock a Timeline shows (the project's AnimationClock).
// Value is in milliseconds; IsRunning plays the clock and Loop repeats it (the timeline's play and
// loop buttons).
namespace TimeBeam.Timing
{
    public interface IClock
    {
        double Value { get; set; }
        bool IsRunning { get; set; }
        bool Loop { get; set; }
        int MillisecondsToFrame(int milliseconds);
        int FrameToMilliseconds(int frame);
    }
}
