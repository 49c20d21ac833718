// Stand-in for the TimeBeam timeline library: the Timeline control, written from the project's callers.
// A time ruler on top (click or drag on it to move the clock; left of it, the play/stop and loop
// buttons), then one row per track, labelled with its Name, with each item painted from Start to End.
// Click an item to select it (Ctrl+click adds or removes it), click elsewhere to clear the selection,
// drag selected items along the time axis.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TimeBeam.Events;
using TimeBeam.Timing;

namespace TimeBeam
{
    public class Timeline : Control
    {
        const float LabelWidth = 150;
        const float RulerHeight = 20;
        const float RowHeight = 18;
        // 0.25 pixel per millisecond: a frame of 1000/30 ms is about 8 pixels wide.
        const float PixelsPerMs = 0.25f;
        const float DefaultFrameTime = 1000f / 30;

        IClock mClock;
        double mShownClock = double.NaN;
        List<IMultiPartTimelineTrack> mTracks = new List<IMultiPartTimelineTrack>();
        List<ITimelineTrack> mSelected = new List<ITimelineTrack>();
        // Selected items taken at mouse down for a drag: their track and their Start then.
        List<Tuple<IMultiPartTimelineTrack, ITimelineTrack, float>> mDrag;
        // A selected item clicked without Ctrl: it becomes the only selected one unless it is dragged.
        ITimelineTrack mClicked;
        float mDownX, mMouseX;
        bool mDragging, mScrubbing;

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public Timeline()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
            BackColor = Color.FromArgb(64, 64, 64);
            ForeColor = Color.Gainsboro;
        }

        public IClock Clock
        {
            get { return mClock; }
            set
            {
                mClock = value;
                mShownClock = double.NaN;
                Invalidate();
            }
        }

        public IEnumerable<ITimelineTrack> SelectedTracks
        {
            get { return mSelected.ToArray(); }
        }

        // Pixel width of one item.
        public float TrackWidth
        {
            get { return 8; }
        }

        public float clockToPixel(float clock)
        {
            return LabelWidth + clock * PixelsPerMs;
        }

        public float pixelToClock(float px)
        {
            return (px - LabelWidth) / PixelsPerMs;
        }

        // The frame number at the x of the point.
        public float GetFrameValue(PointF p)
        {
            float ms = Math.Max(0, pixelToClock(p.X));
            return mClock != null ? mClock.MillisecondsToFrame((int)ms) : (int)(ms / DefaultFrameTime);
        }

        public void AddTrack(IMultiPartTimelineTrack track)
        {
            mTracks.Add(track);
            Invalidate();
        }

        public void RemoveTrack(IMultiPartTimelineTrack track)
        {
            mTracks.Remove(track);
            mSelected.Clear();
            mDrag = null;
            Invalidate();
        }

        public void RemoveAllTracks()
        {
            mTracks.Clear();
            mSelected.Clear();
            mDrag = null;
            Invalidate();
        }

        public IMultiPartTimelineTrack FindTrack(Func<IMultiPartTimelineTrack, bool> match)
        {
            return mTracks.FirstOrDefault(match);
        }

        public IMultiPartTimelineTrack FindTrack(string name)
        {
            return mTracks.FirstOrDefault(t => t.Name == name);
        }

        // Called by the editor's timer: repaints when the clock has moved.
        public void Tick()
        {
            if (mClock != null && mClock.Value != mShownClock)
            {
                Invalidate();
            }
        }

        public IMultiPartTimelineTrack MultiTrackHitTest(PointF p)
        {
            int row = (int)Math.Floor((p.Y - RulerHeight) / RowHeight);
            return row >= 0 && row < mTracks.Count ? mTracks[row] : null;
        }

        public ITimelineTrack TrackHitTest(PointF p)
        {
            IMultiPartTimelineTrack track = MultiTrackHitTest(p);
            if (track == null)
            {
                return null;
            }
            return track.TrackElements.FirstOrDefault(t => p.X >= t.Start && p.X < t.End);
        }

        float frameToClock(int frame)
        {
            return mClock != null ? mClock.FrameToMilliseconds(frame) : frame * DefaultFrameTime;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (Brush text = new SolidBrush(ForeColor))
            using (Brush ruler = new SolidBrush(Color.FromArgb(40, 40, 40)))
            using (Brush row = new SolidBrush(Color.FromArgb(72, 72, 72)))
            using (Pen line = new Pen(Color.FromArgb(100, 100, 100)))
            {
                // Ruler: a short mark per frame, a long one and the frame number every 10 frames.
                g.FillRectangle(ruler, 0, 0, Width, RulerHeight);
                for (int frame = 0; clockToPixel(frameToClock(frame)) < Width; frame++)
                {
                    float x = clockToPixel(frameToClock(frame));
                    if (frame % 10 == 0)
                    {
                        g.DrawLine(line, x, 2, x, RulerHeight);
                        g.DrawString(frame.ToString(), Font, text, x + 1, 1);
                    }
                    else
                    {
                        g.DrawLine(line, x, RulerHeight - 5, x, RulerHeight);
                    }
                }

                float dx = mDragging ? mMouseX - mDownX : 0;
                for (int i = 0; i < mTracks.Count; i++)
                {
                    float y = RulerHeight + i * RowHeight;
                    if (i % 2 == 0)
                    {
                        g.FillRectangle(row, 0, y, Width, RowHeight);
                    }
                    g.DrawString(mTracks[i].Name, Font, text, new RectangleF(2, y + 2, LabelWidth - 4, RowHeight - 2));
                    foreach (ITimelineTrack item in mTracks[i].TrackElements)
                    {
                        bool selected = mSelected.Contains(item);
                        float start = item.Start + (selected ? dx : 0);
                        RectangleF r = new RectangleF(start, y + 2, item.End - item.Start, RowHeight - 4);
                        g.FillRectangle(selected ? Brushes.Orange : Brushes.SteelBlue, r.X, r.Y, r.Width, r.Height);
                        g.DrawRectangle(Pens.Black, r.X, r.Y, r.Width, r.Height);
                    }
                }
                g.DrawLine(line, LabelWidth, 0, LabelWidth, Height);
                if (mClock != null)
                {
                    g.DrawString(mClock.IsRunning ? "Stop" : "Play", Font, text, 2, 3);
                    g.DrawString(mClock.Loop ? "Loop: on" : "Loop: off", Font, text, LabelWidth / 2, 3);
                }
            }

            // Playhead at the clock's time.
            if (mClock != null)
            {
                mShownClock = mClock.Value;
                float x = clockToPixel((float)mShownClock);
                g.DrawLine(Pens.Red, x, 0, x, Height);
            }
        }

        void raiseSelectionChanged(IEnumerable<ITimelineTrack> selected)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, new SelectionChangedEventArgs(selected));
            }
        }

        void scrub(float x)
        {
            if (mClock != null)
            {
                mClock.Value = Math.Max(0, pixelToClock(x));
            }
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (e.Y < RulerHeight && e.X < LabelWidth)
            {
                // The buttons left of the ruler: play/stop, then loop.
                if (mClock != null && e.X < LabelWidth / 2)
                {
                    mClock.IsRunning = !mClock.IsRunning;
                }
                else if (mClock != null)
                {
                    mClock.Loop = !mClock.Loop;
                }
                Invalidate();
                return;
            }
            if (e.Y < RulerHeight)
            {
                mScrubbing = true;
                scrub(e.X);
                return;
            }

            ITimelineTrack hit = TrackHitTest(e.Location);
            if (hit == null)
            {
                if (mSelected.Count > 0)
                {
                    mSelected.Clear();
                    raiseSelectionChanged(new ITimelineTrack[0]);
                }
                Invalidate();
                return;
            }
            if ((ModifierKeys & Keys.Control) != 0 && mSelected.Contains(hit))
            {
                mSelected.Remove(hit);
                Invalidate();
                return;
            }
            mClicked = (ModifierKeys & Keys.Control) == 0 && mSelected.Contains(hit) ? hit : null;
            if ((ModifierKeys & Keys.Control) == 0 && !mSelected.Contains(hit))
            {
                mSelected.Clear();
            }
            if (!mSelected.Contains(hit))
            {
                mSelected.Add(hit);
                raiseSelectionChanged(new ITimelineTrack[] { hit });
            }

            // A drag moves every selected item.
            mDownX = mMouseX = e.X;
            mDrag = new List<Tuple<IMultiPartTimelineTrack, ITimelineTrack, float>>();
            foreach (IMultiPartTimelineTrack track in mTracks)
            {
                foreach (ITimelineTrack item in track.TrackElements)
                {
                    if (mSelected.Contains(item))
                    {
                        mDrag.Add(Tuple.Create(track, item, item.Start));
                    }
                }
            }
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            mMouseX = e.X;
            if (mScrubbing)
            {
                scrub(e.X);
            }
            else if (mDrag != null && (mDragging || Math.Abs(mMouseX - mDownX) > 2))
            {
                mDragging = true;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            mScrubbing = false;
            if (mDrag != null && mDragging && e.X != mDownX)
            {
                drop(e.X - mDownX);
            }
            else if (mDrag != null && mClicked != null && mSelected.Count > 1)
            {
                mSelected.Clear();
                mSelected.Add(mClicked);
                raiseSelectionChanged(new ITimelineTrack[] { mClicked });
            }
            mDrag = null;
            mDragging = false;
            Invalidate();
        }

        // Writes the new Start of each dragged item (the item snaps it to a frame), then takes the
        // moved items from their tracks again, as the old ones may describe the key before the move.
        void drop(float dx)
        {
            // The item moving ahead goes first, so it never lands on one that has not moved yet.
            mDrag.Sort((a, b) => dx > 0 ? b.Item3.CompareTo(a.Item3) : a.Item3.CompareTo(b.Item3));
            foreach (var d in mDrag)
            {
                d.Item2.Start = Math.Max(LabelWidth, d.Item3 + dx);
            }
            mSelected.Clear();
            foreach (var d in mDrag)
            {
                float target = Math.Max(LabelWidth, d.Item3 + dx);
                ITimelineTrack moved = d.Item1.TrackElements.OrderBy(t => Math.Abs(t.Start - target)).FirstOrDefault();
                if (moved != null && !mSelected.Contains(moved))
                {
                    mSelected.Add(moved);
                }
            }
        }
    }
}
