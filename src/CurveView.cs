/*
 * A WinForms control that draws a pannable, zoomable grid of frames against values, draws every
 * curve in mCsCurves on it, and lets the mouse select, drag, add and remove keys and rotate
 * tangents. Each paint clears to gray, lays out the grid from generateFirstCoordinateLine, then
 * DrawOneCurve samples each curve and rebuilds its cached CurvePoint pixel positions. The mouse
 * handlers hit-test against those cached positions, so they always reflect the last paint.
 * MouseDown records start points and sets the drag flags, MouseMove acts on them, and MouseUp
 * applies the selection and clears them, so the three must arrive in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Editor
{
    public partial class CurveView : UserControl
    {
        /// <summary>
        /// Side in pixels of the blue square drawn at each key.
        /// </summary>
        static int keyFramePointSize = 4;
        /// <summary>
        /// Number of straight segments used to draw the span between two neighbouring keys.
        /// </summary>
        static int keyTimeStep = 40;
        /// <summary>
        /// Side of the square hit box centred on a key or tangent handle, used by every hit test;
        /// 10 means a click counts within 5 px either way.
        /// </summary>
        static int keyPointSelectSize = 10;

        public CurveView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read from application settings, so the value outlives the control and the session.
        /// </summary>
        public float getTangentFactor()
        {
            return Editor.Properties.Settings.Default.TangentFactor;
        }

        public void setTangentFactor(float value)
        {
            // Saved at once, so the new factor persists even if the application exits without
            // saving settings.
            Editor.Properties.Settings.Default.TangentFactor = value;
            Editor.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Cell sizes in pixels; the zoom methods keep them between the min and max below, wrapping
        /// to the other bound and doubling or halving the units per cell.
        /// </summary>
        int mCoordinateCellWidth = 30;
        int mCoordinateCellHeight = 30;
        int mCoordinateCellMinWidth = 30;
        int mCoordinateCellMaxWidth = 60;
        int mCoordinateCellMinHeight = 30;
        int mCoordinateCellMaxHeight = 60;
        /// <summary>
        /// Frames per grid column, an integer that ScaleVerticalAxis only doubles or halves and
        /// never lets fall below 1.
        /// </summary>
        int mFramePerCell = 1;
        /// <summary>
        /// Value units per grid row; doubled or halved by ScaleHorizontalAxis with no bound.
        /// </summary>
        float mValuePerCell = 20;

        /// <summary>
        /// Lowest horizontal and leftmost vertical grid line of the visible area, rebuilt on every
        /// paint by generateFirstCoordinateLine and then stepped across the area by DrawCoordinate.
        /// </summary>
        HorizontalLine mFirstHorizontalLine = new HorizontalLine();
        VerticalLine mFirstVerticalLine = new VerticalLine();

        /// <summary>
        /// Pixel position of frame 0 and value 0; centred on Load and moved by middle-button
        /// panning.
        /// </summary>
        Point mCoordinateOriginPixelPos = new Point();
        /// <summary>
        /// Where the middle button went down; mLastMiddleMoveOffset holds the part of that drag
        /// already added to the origin.
        /// </summary>
        Point mMouseMiddleDownPos;
        /// <summary>
        /// Last mouse positions for Alt zoom drags; the left one also serves key and tangent drags,
        /// so each move applies only its own delta.
        /// </summary>
        Point mLeftMouseLastPos;
        Point mRightMouseLastPos;
        Point mLastMiddleMoveOffset;
        /// <summary>
        /// Corners of the rubber-band selection; equal corners mean no band is drawn.
        /// </summary>
        Point mSelectBeginPos;
        Point mSelectEndPos;

        /// <summary>
        /// Set on a left press by checkClickKeyFramePointOrTagentPoint and cleared on left release;
        /// they decide whether a left drag rotates a tangent, moves keys or draws a band.
        /// </summary>
        bool mMoveTagentState= false;
        bool mMoveKeyFrameState = false;
        /// <summary>
        /// Set by setKeyFrameMoveMode; MouseMove treats any value it does not list as movement in
        /// both directions.
        /// </summary>
        KeyFrameMoveMode mKeyFrameMoveMode;

        /// <summary>
        /// setCsCurves stores the caller's list itself, so later changes the caller makes to that
        /// list show on the next paint.
        /// </summary>
        List<Editor.EditorCore.CurveEditor.CsCurve> mCsCurves = new List<Editor.EditorCore.CurveEditor.CsCurve>();

        /// <summary>
        /// Applied to every curve, each of which acts on its own selected keys, then redrawn so the
        /// change shows at once.
        /// </summary>
        public void setKeyFrameInterpolationType(double type)
        {
            foreach (EditorCore.CurveEditor.CsCurve curve in mCsCurves)
            {
                curve.setSelectKeyFrameInterpolationType(type);
            }
            refreshCurveView();
        }

        public void setKeyFrameMoveMode(KeyFrameMoveMode moveMode)
        {
            mKeyFrameMoveMode = moveMode;
        }

        /// <summary>
        /// Same pattern as setKeyFrameInterpolationType: every curve receives the value, and the
        /// view repaints.
        /// </summary>
        public void setKeyFrameValue(float value)
        {
            foreach (EditorCore.CurveEditor.CsCurve curve in mCsCurves)
            {
                curve.setSelectKeyFrameValue(value);
            }
            refreshCurveView();
        }

        /// <summary>
        /// Same pattern again, for the time of the selected keys.
        /// </summary>
        public void setKeyFrameTime(float frame)
        {
            foreach (EditorCore.CurveEditor.CsCurve curve in mCsCurves)
            {
                curve.setSelectKeyFrameTime(frame);
            }
            refreshCurveView();
        }

        private void CurveView_Load(object sender, EventArgs e)
        {
            // Centres the origin, so a 300 x 300 control puts frame 0 and value 0 at pixel (150,
            // 150).
            Rectangle rect = ClientRectangle;
            mCoordinateOriginPixelPos.X = rect.Width / 2;
            mCoordinateOriginPixelPos.Y = rect.Height / 2;
        }

        /// <summary>
        /// Clears the cached key positions and repaints synchronously; the paint handler rebuilds
        /// the positions, so hit tests after this call see the new layout.
        /// </summary>
        public void refreshCurveView()
        {
            invalidAllCurvePoints();
            Refresh();
        }

        /// <summary>
        /// The curve is appended after those already held, so it is drawn on top of them.
        /// </summary>
        public void addCsCurve(EditorCore.CurveEditor.CsCurve curve)
        {
            mCsCurves.Add(curve);
            refreshCurveView();
        }

        public void setCsCurves(List<EditorCore.CurveEditor.CsCurve> curves)
        {
            mCsCurves = curves;
            refreshCurveView();
        }

        /// <summary>
        /// After this call a curve has no cached key positions until DrawOneCurve runs again, and
        /// hit tests find nothing on it.
        /// </summary>
        public void invalidAllCurvePoints()
        {
            foreach (EditorCore.CurveEditor.CsCurve curve in mCsCurves)
            {
                curve.clearAllKeyPoints();
            }
        }

        /// <summary>
        /// Frames become columns and values become rows; Y is subtracted because screen Y grows
        /// downward. With origin (150, 150), 30 px cells, 1 frame and 20 units per cell, frame 2
        /// and value 40 map to (2*30+150, 150-2*30) = (210, 90).
        /// </summary>
        public PointF convertKeyValueToPixelPoint(float frame, float keyValue)
        {
            PointF pixelPoint = new PointF();
            float x = frame / mFramePerCell;
            pixelPoint.X = x * (float)mCoordinateCellWidth + mCoordinateOriginPixelPos.X;
            float y = keyValue / mValuePerCell;
            pixelPoint.Y = (float)mCoordinateOriginPixelPos.Y - y * (float)mCoordinateCellHeight;
            return pixelPoint;
        }

        /// <summary>
        /// Inverse of convertKeyValueToPixelPoint: X comes back in frames and Y in value units.
        /// With the same settings, pixel (210, 90) gives (2, 40).
        /// </summary>
        public PointF convertPixelPointToKeyFrame(Point pixelPoint)
        {
            PointF keyValuePoint = new PointF();
            float x = (float)(pixelPoint.X - mCoordinateOriginPixelPos.X) / (float)mCoordinateCellWidth;
            keyValuePoint.X = x * (float)mFramePerCell;
            float y = (float)(mCoordinateOriginPixelPos.Y - pixelPoint.Y) / (float)mCoordinateCellHeight;
            keyValuePoint.Y = y * (float)mValuePerCell;
            return keyValuePoint;
        }

        /// <summary>
        /// Finds the first vertical line at or right of the area's left edge and the first
        /// horizontal line at or above its bottom edge, together with their labels. C# % keeps the
        /// sign of the dividend, which is why each axis has a case for the origin on either side of
        /// the edge.
        /// </summary>
        void generateFirstCoordinateLine(RectangleF rect)
        {
            // The bottom-left corner of the area; both offsets are measured from it.
            Point lastPixelPos = new Point((int)rect.X, (int)rect.Y + (int)rect.Size.Height);
            int offsetX = mCoordinateOriginPixelPos.X - lastPixelPos.X;
            int offsetY = mCoordinateOriginPixelPos.Y - lastPixelPos.Y;
            int cellNumX;
            int remainder1;
            int remainder2;
            // Origin at or left of the edge: remainder1 lies in (-width, 0], so a nonzero
            // remainder moves the line one cell right. Origin x -50, edge 0, width 30: cellNumX
            // -1, remainder1 -20, line at x 10, which is two cells right of the origin, value 2.
            if (offsetX <= 0)
            {
                cellNumX = offsetX / mCoordinateCellWidth;
                remainder1 = offsetX % mCoordinateCellWidth;
                remainder2 = remainder1 == 0 ? remainder1 : mCoordinateCellWidth + remainder1;

                mFirstVerticalLine.beginPos = new Point((int)rect.X + remainder2, (int)rect.Y);
                mFirstVerticalLine.endPos = new Point((int)rect.X + remainder2, (int)rect.Y + (int)rect.Size.Height);
                mFirstVerticalLine.value = -cellNumX * mFramePerCell + (remainder1 == 0 ? 0 : mFramePerCell);
            }
            else
            {
                // Origin right of the edge: the line lies remainder pixels inside it. Origin x
                // 100, edge 0, width 30: line at x 10, three cells left of the origin, value -3.
                int cellNum2 = offsetX / mCoordinateCellWidth;
                int remainder = offsetX % mCoordinateCellWidth;

                mFirstVerticalLine.beginPos = new Point((int)rect.X + remainder, (int)rect.Y);
                mFirstVerticalLine.endPos = new Point((int)rect.X + remainder, (int)rect.Y + (int)rect.Size.Height);
                mFirstVerticalLine.value = -cellNum2 * mFramePerCell;
            }

            int cellNumY;
            int cellNumY2;
            int remainder3;
            int remainder4;
            // Origin at or above the bottom edge: remainder3 lies in (-height, 0], so the line is
            // at or above the edge. Origin y 140, bottom 300, height 30, 20 per cell: line at y
            // 290, five cells below, value -100.
            if (offsetY <= 0)
            {
                cellNumY = offsetY / mCoordinateCellHeight;
                remainder3 = offsetY % mCoordinateCellHeight;
                mFirstHorizontalLine.beginPos = new Point((int)rect.X, (int)rect.Y + (int)rect.Size.Height + remainder3);
                mFirstHorizontalLine.endPos = new Point((int)rect.X + (int)rect.Size.Width, (int)rect.Y + (int)rect.Size.Height + remainder3);
                mFirstHorizontalLine.value = cellNumY * mValuePerCell;
            }
            else
            {
                // Origin below the bottom edge: the line is raised to the next cell above the
                // edge. Origin y 350, bottom 300: remainder4 20, line at y 290, two cells above
                // the origin, value 40.
                cellNumY2 = offsetY / mCoordinateCellHeight;
                remainder4 = offsetY % mCoordinateCellHeight;
                int remainderY = remainder4 == 0 ? remainder4 : mCoordinateCellHeight - remainder4;
                mFirstHorizontalLine.beginPos = new Point((int)rect.X, (int)rect.Y + (int)rect.Size.Height - remainderY);
                mFirstHorizontalLine.endPos = new Point((int)rect.X + (int)rect.Size.Width, (int)rect.Y + (int)rect.Size.Height - remainderY);
                mFirstHorizontalLine.value = cellNumY2 * mValuePerCell + (remainder4 == 0 ? 0 : mValuePerCell);
            }
        }

        void DrawAllCurves(Graphics go)
        {
            // Curves are drawn in list order, so later curves cover earlier ones.
            foreach (EditorCore.CurveEditor.CsCurve curve in mCsCurves)
            {
                DrawOneCurve(go, curve);
            }
        }

        /// <summary>
        /// Draws the segments between consecutive keys and records each key's pixel position as a
        /// CurvePoint, replacing those of the last paint. Selection, dragging and deleting later
        /// hit-test against these points.
        /// </summary>
        void DrawOneCurve(Graphics graphs, EditorCore.CurveEditor.CsCurve curve)
        {
            // Cleared first so the cache holds only the positions from this paint.
            curve.clearAllKeyPoints();
            int cnt = (int)curve.operater.getLuaCurve().getPointCount();
            for (int i = 0; i < cnt; i++)
            {
                dynamic pointInLua = curve.operater.getLuaCurve().getPoint(i);
                // floatIndex picks which component of the key's value this CsCurve shows.
                float value = (float)pointInLua.getValue(curve.floatIndex);

                // A span is drawn from each key to the next, so the last key starts none and a
                // one-key curve shows only its square.
                if (i < cnt - 1)
                {
                    dynamic time1 = pointInLua.getTime();
                    dynamic time2 = curve.operater.getLuaCurve().getPoint(i + 1).getTime();
                    DrawLinesInKeyFrame(graphs, curve, (float)time1, (float)time2);
                }

                // The key's curve time is turned into a frame by the operater, then into pixels.
                PointF pixelPos = convertKeyValueToPixelPoint(curve.operater.curveTimeToFrame((float)pointInLua.getTime()), value);
                EditorCore.CurveEditor.CurvePoint keyFramePoint = new EditorCore.CurveEditor.CurvePoint(curve
                    , i
                    , curve.floatIndex
                    , pixelPos);
                curve.addKeyPoint(keyFramePoint);
            }

            Pen selectedPen = new Pen(Color.FromArgb(128, 255, 0, 0), 3);
            foreach (EditorCore.CurveEditor.CurvePoint pt in curve.getAllKeyPoints())
            {
                // Only selected keys show their tangent lines and handles.
                if (curve.isKeyFrameSelected(pt.KeyIndex))
                {
                    Editor.EditorCore.CurveEditor.KeyFrameSelect ksel = curve.getKeyFrameSelect(pt.KeyIndex);
                    graphs.DrawLine(selectedPen, pt.PixelPoint, pt.OutTangentPoint);
                    graphs.DrawLine(selectedPen, pt.PixelPoint, pt.InTangentPoint);
                    int tangentPointSize = 4;
                    graphs.DrawEllipse(selectedPen, new Rectangle(new Point((int)pt.OutTangentPoint.X - tangentPointSize / 2, (int)pt.OutTangentPoint.Y - tangentPointSize / 2), new Size(tangentPointSize, tangentPointSize)));
                    graphs.DrawEllipse(selectedPen, new Rectangle(new Point((int)pt.InTangentPoint.X - tangentPointSize / 2, (int)pt.InTangentPoint.Y - tangentPointSize / 2), new Size(tangentPointSize, tangentPointSize)));

                    // A selected handle gets a green ring twice the handle size around it.
                    if (ksel.inTagentSelected)
                    {
                        graphs.DrawEllipse(new Pen(Color.FromArgb(128, 0, 255, 0), 2), new Rectangle(new Point((int)pt.InTangentPoint.X - tangentPointSize, (int)pt.InTangentPoint.Y - tangentPointSize), new Size(tangentPointSize * 2, tangentPointSize * 2)));
                    }
                    if (ksel.outTagentSelected)
                    {
                        graphs.DrawEllipse(new Pen(Color.FromArgb(128, 0, 255, 0), 2), new Rectangle(new Point((int)pt.OutTangentPoint.X - tangentPointSize, (int)pt.OutTangentPoint.Y - tangentPointSize), new Size(tangentPointSize * 2, tangentPointSize * 2)));
                    }
                }
                // The key square is drawn after the handles so it stays on top.
                graphs.DrawRectangle(new Pen(Color.Blue, 3), new Rectangle(new Point((int)pt.PixelPoint.X - keyFramePointSize / 2, (int)pt.PixelPoint.Y - keyFramePointSize / 2), new Size(keyFramePointSize, keyFramePointSize)));
            }
            selectedPen.Dispose();
            
        }

        /// <summary>
        /// Evaluates the curve at keyTimeStep + 1 evenly spaced times from beginTime to endTime
        /// inclusive and joins them with lines. From 0.2 to 0.4 with 40 steps the samples are 0.2,
        /// 0.205, ..., 0.4.
        /// </summary>
        void DrawLinesInKeyFrame(Graphics graphs, EditorCore.CurveEditor.CsCurve curve, float beginTime, float endTime)
        {
            Pen pen = new Pen(curve.color, 1);
            dynamic value = curve.operater.getLuaCurve().evaluate(beginTime);
            float beginValue = 0;
            int itemIndex = 0;
            // evaluate returns every component; the loop keeps the one at floatIndex. If there are
            // fewer components, beginValue keeps its previous value.
            foreach (dynamic item in value)
            {
                if(itemIndex == curve.floatIndex)
                {
                    beginValue = (float)item;
                    break;
                }
                ++itemIndex;
            }
            PointF lastPixelPoint = convertKeyValueToPixelPoint(curve.operater.curveTimeToFrame(beginTime), beginValue);

            // Fraction of the span per step, 1/40 = 0.025, multiplied by i so the last sample
            // lands on endTime.
            float timeStep = 1.0f / keyTimeStep;
            float timeDiff = endTime - beginTime;
            float evaTime = beginTime;
            for (int i = 1; i <= keyTimeStep; ++i)
            {
                evaTime = beginTime + timeDiff * timeStep * i;
                value = curve.operater.getLuaCurve().evaluate(evaTime);
                itemIndex = 0;
                foreach (dynamic item in value)
                {
                    if (itemIndex == curve.floatIndex)
                    {
                        beginValue = (float)item;
                        break;
                    }
                    ++itemIndex;
                }
                PointF currPixelPoint = convertKeyValueToPixelPoint(curve.operater.curveTimeToFrame(evaTime), beginValue);
                graphs.DrawLine(pen, lastPixelPoint, currPixelPoint);
                lastPixelPoint = currPixelPoint;
            }
            pen.Dispose();
        }

        void DrawCoordinate(Graphics go)
        {
            // Only the area being painted is laid out.
            RectangleF rect = go.VisibleClipBounds;
            generateFirstCoordinateLine(rect);
            Pen pen = new Pen(Color.DarkGray, 1);
            Pen originPen = new Pen(Color.White, 1);
            HorizontalLine tmpHorizontalLine = mFirstHorizontalLine;
            // Horizontal lines are walked upward until they pass the top edge, each label one
            // row's worth of value higher than the one below.
            while (tmpHorizontalLine.beginPos.Y >= (int)rect.Y)
            {
                // The line for value 0 is the value axis and is drawn white.
                if (tmpHorizontalLine.value == 0)
                {
                    go.DrawLine(originPen, tmpHorizontalLine.beginPos, tmpHorizontalLine.endPos);
                }
                else
                {
                    go.DrawLine(pen, tmpHorizontalLine.beginPos, tmpHorizontalLine.endPos);
                }
                // The label box starts at the line's left end.
                drawHorizontalText(go, tmpHorizontalLine.value.ToString(), tmpHorizontalLine.beginPos);
                 tmpHorizontalLine.beginPos.Y -= mCoordinateCellHeight;
                tmpHorizontalLine.endPos.Y -= mCoordinateCellHeight;
                tmpHorizontalLine.value += mValuePerCell;
            }

            VerticalLine tmpVerticalLine = mFirstVerticalLine;
            int maxWidth = (int)rect.X + (int)rect.Size.Width;
            // Vertical lines are walked rightward until past the right edge, each label one cell's
            // frames higher.
            while (tmpVerticalLine.beginPos.X <= maxWidth)
            {
                if (tmpVerticalLine.value == 0)
                {
                    go.DrawLine(originPen, tmpVerticalLine.beginPos, tmpVerticalLine.endPos);
                }
                else
                {
                    go.DrawLine(pen, tmpVerticalLine.beginPos, tmpVerticalLine.endPos);
                }
                // The label is centred on the line in a 40 x 20 box sitting just above the bottom
                // end.
                drawVerticalText(go, tmpVerticalLine.value.ToString(), tmpVerticalLine.endPos);
                tmpVerticalLine.beginPos.X += mCoordinateCellWidth;
                tmpVerticalLine.endPos.X += mCoordinateCellWidth;
                tmpVerticalLine.value += mFramePerCell;
            }
            pen.Dispose();
            originPen.Dispose();
        }

        void drawHorizontalText(Graphics graphics, string text, Point pos)
        {
            Font font = SystemFonts.DefaultFont;
            Brush brush = SystemBrushes.ControlText;
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Center;
            graphics.DrawString(text, font, brush, new RectangleF(pos, new Size(40, 20)), format);
            format.Dispose();
        }

        void drawVerticalText(Graphics graphics, string text, Point pos)
        {
            Font font = SystemFonts.DefaultFont;
            Brush brush = SystemBrushes.ControlText;
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            graphics.DrawString(text, font, brush, new RectangleF(new PointF(pos.X - 20, pos.Y - 20), new Size(40, 20)), format);
            format.Dispose();
        }

        /// <summary>
        /// Normalises the band so it can be dragged in any direction. Begin (50, 80), end (20, 100)
        /// gives location (20, 80) and size (30, 20).
        /// </summary>
        Rectangle generateSelectRect()
        {
            Rectangle rect = new Rectangle();
            Point loc = Point.Empty;
            if (mSelectEndPos.X < mSelectBeginPos.X)
            {
                loc.X = mSelectEndPos.X;
            }
            else
            {
                loc.X = mSelectBeginPos.X;
            }

            if (mSelectEndPos.Y < mSelectBeginPos.Y)
            {
                loc.Y = mSelectEndPos.Y;
            }
            else
            {
                loc.Y = mSelectBeginPos.Y;
            }

            rect.Location = loc;
            rect.Size = new Size(Math.Abs(mSelectEndPos.X - mSelectBeginPos.X), Math.Abs(mSelectEndPos.Y - mSelectBeginPos.Y));
            return rect;
        }

        void DrawSelectedRect(Graphics graphics)
        {
            // No band while nothing is dragged or while keys or tangents are being moved.
            if (mSelectBeginPos == mSelectEndPos || mMoveKeyFrameState || mMoveTagentState)
            {
                return;
            }
            Pen pen = new Pen(Color.White, 1);
            graphics.DrawRectangle(pen, generateSelectRect());
            pen.Dispose();
        }

        private void CurveView_Paint(object sender, PaintEventArgs e)
        {
            // Grid first, then curves, then the band on top.
            e.Graphics.Clear(Color.Gray);
            DrawCoordinate(e.Graphics);
            DrawAllCurves(e.Graphics);
            DrawSelectedRect(e.Graphics);
        }

        /// <summary>
        /// Alt + left vertical drag: moving down shrinks rows. Below 30 px the row jumps to 60 px
        /// and holds twice the value, keeping pixels per unit about the same; above 60 px the
        /// reverse. Height 31, offset 3: 28 becomes 60 and 20 units per cell becomes 40.
        /// </summary>
        void ScaleHorizontalAxis(int offset)
        {
            mCoordinateCellHeight -= offset;
            if (mCoordinateCellHeight < mCoordinateCellMinHeight)
            {
                mCoordinateCellHeight = mCoordinateCellMaxHeight;
                mValuePerCell *= 2;
                return;
            }

            if (mCoordinateCellHeight > mCoordinateCellMaxHeight)
            {
                mCoordinateCellHeight = mCoordinateCellMinHeight;
                mValuePerCell /= 2;
                return;
            }
        }

        /// <summary>
        /// Alt + right horizontal drag: moving right widens columns. Widening is refused at 1 frame
        /// per cell, so the integer halving below never reaches 0. Width 58, offset 5, 2 frames per
        /// cell: 63 becomes 30 at 1 frame per cell.
        /// </summary>
        void ScaleVerticalAxis(int offset)
        {
            if (mFramePerCell <= 1 && offset > 0)
            {
                return;
            }

            mCoordinateCellWidth += offset;
            if (mCoordinateCellWidth < mCoordinateCellMinWidth)
            {
                mCoordinateCellWidth = mCoordinateCellMaxWidth;
                mFramePerCell *= 2;
                return;
            }

            if (mCoordinateCellWidth > mCoordinateCellMaxWidth)
            {
                mCoordinateCellWidth = mCoordinateCellMinWidth;
                mFramePerCell /= 2;
                return;
            }
        }

        public int getFramePerCell()
        {
            return mFramePerCell;
        }

        private void CurveView_MouseDown(object sender, MouseEventArgs e)
        {
            // Only Alt alone is matched exactly; Alt combined with Shift falls through to the
            // second branch.
            if (ModifierKeys == Keys.Alt)
            {
                if (e.Button == MouseButtons.Left)
                {
                    mLeftMouseLastPos = e.Location;
                }
                else if (e.Button == MouseButtons.Right)
                {
                    mRightMouseLastPos = e.Location;
                }
            }
            else if(ModifierKeys != Keys.Control)
            {
                if (e.Button == MouseButtons.Middle)
                {
                    mMouseMiddleDownPos = e.Location;
                    // The new pan starts with no offset applied yet.
                    mLastMiddleMoveOffset.X = 0;
                    mLastMiddleMoveOffset.Y = 0;
                }
                else if (e.Button == MouseButtons.Left)
                {
                    mSelectBeginPos = e.Location;
                    mLeftMouseLastPos = e.Location;
                    // Decides whether this press starts a key move, a tangent rotation or a band
                    // selection.
                    checkClickKeyFramePointOrTagentPoint();
                }
            }
        }

        private void CurveView_MouseMove(object sender, MouseEventArgs e)
        {
            if (ModifierKeys == Keys.Alt)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Only this event's delta is applied, since the last position is updated
                    // afterward.
                    int yOffset = e.Location.Y - mLeftMouseLastPos.Y;
                    ScaleHorizontalAxis(yOffset);
                    mLeftMouseLastPos = e.Location;
                    refreshCurveView();
                }
                else if (e.Button == MouseButtons.Right)
                {
                    int xOffset = e.Location.X - mRightMouseLastPos.X;
                    ScaleVerticalAxis(xOffset);
                    mRightMouseLastPos = e.Location;
                    refreshCurveView();
                }
            }
            else if(ModifierKeys != Keys.Control)
            {
                if (e.Button == MouseButtons.Middle)
                {
                    // Removes the offset added by the previous move and adds the full offset from
                    // the press point. Press at (100, 100), moves to (110, 100) then (115, 105):
                    // the first adds (10, 0), the second removes it and adds (15, 5).
                    mCoordinateOriginPixelPos.X -= mLastMiddleMoveOffset.X;
                    mCoordinateOriginPixelPos.Y -= mLastMiddleMoveOffset.Y;
                    Point offsetPixelPos = new Point(e.Location.X - mMouseMiddleDownPos.X, e.Location.Y - mMouseMiddleDownPos.Y);
                    mLastMiddleMoveOffset = offsetPixelPos;
                    mCoordinateOriginPixelPos.X += offsetPixelPos.X;
                    mCoordinateOriginPixelPos.Y += offsetPixelPos.Y;
                    refreshCurveView();
                }
                else if (e.Button == MouseButtons.Left)
                {
                    if(mMoveTagentState == true)
                    {
                        // Raw pixel positions are passed, unlike key moves.
                        rotateTagent(mLeftMouseLastPos, e.Location);
                        mLeftMouseLastPos = e.Location;
                    }
                    else if(mMoveKeyFrameState == true)
                    {
                        // Despite the names these are frame and value coordinates, so the offset
                        // is in those units: with 30 px cells and 1 frame per cell, 15 px to the
                        // right moves keys by 0.5 frame.
                        PointF lastPixelPos = convertPixelPointToKeyFrame(mLeftMouseLastPos);
                        PointF curPixelPos = convertPixelPointToKeyFrame(e.Location);
                        PointF offsetPixelPos;
                        // The mode zeroes the axis that must not change.
                        switch(mKeyFrameMoveMode)
                        {
                            case KeyFrameMoveMode.Double_dir:
                                offsetPixelPos = new PointF(curPixelPos.X - lastPixelPos.X, curPixelPos.Y - lastPixelPos.Y);
                                break;
                            case KeyFrameMoveMode.Horizontal_dir:
                                offsetPixelPos = new PointF(curPixelPos.X - lastPixelPos.X, 0);
                                break;
                            case KeyFrameMoveMode.Vertical_dir:
                                offsetPixelPos = new PointF(0, curPixelPos.Y - lastPixelPos.Y);
                                break;
                            default:
                                offsetPixelPos = new PointF(curPixelPos.X - lastPixelPos.X, curPixelPos.Y - lastPixelPos.Y);
                                break;
                        }
                        
                        moveKeyFrame(offsetPixelPos);
                        mLeftMouseLastPos = e.Location;
                    }
                    else
                    {
                        // No key or handle was hit on press, so the drag only stretches the band.
                        mSelectEndPos = e.Location;
                    }
                    refreshCurveView();
                }
            }
        }

        private void CurveView_MouseUp(object sender, MouseEventArgs e)
        {
            if(ModifierKeys == Keys.Alt)
            {
                if (e.Button == MouseButtons.Left)
                {
                    mLeftMouseLastPos = Point.Empty;
                }
                else if (e.Button == MouseButtons.Right)
                {
                    mRightMouseLastPos = Point.Empty;
                }
                else if (e.Button == MouseButtons.Middle)
                {
                    // Alt + middle click deletes keys under the cursor.
                    removeKeyFrame(e.Location);
                    refreshCurveView();
                }
            }
            else if(ModifierKeys == Keys.Control)
            {
                if (e.Button == MouseButtons.Middle)
                {
                    // Ctrl + middle click adds a key; the view is redrawn only if one was added.
                    if (addKeyFrameInCurve(e.Location))
                    {
                        refreshCurveView();
                    }

                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                mSelectEndPos = e.Location;
                // Ends the tangent drag by dropping the green highlight; the key selection stays.
                if(mMoveTagentState == true)
                {
                    clearAllKeyFrameTagentSelectState();
                }
                // Selection changes only when the press started no drag, so keys stay selected
                // after being moved.
                if (mMoveTagentState == false && mMoveKeyFrameState == false)
                {
                    checkKeyPoint();
                }
                mMoveTagentState = false;
                mMoveKeyFrameState = false;
                // Cleared so the band disappears and the next press starts fresh.
                mSelectBeginPos = mSelectEndPos = Point.Empty;
                refreshCurveView();
            }
        }

        /// <summary>
        /// Refuses clicks within any existing key's hit box on any curve. Otherwise, for each curve
        /// whose time at the clicked frame is strictly between 0 and 1, it evaluates the curve
        /// there and adds a key only if the click is within 5 px of the drawn value. Only the first
        /// such curve gets the key, and the result is true only when one was added.
        /// </summary>
        bool addKeyFrameInCurve(Point targetPos)
        {
            foreach (EditorCore.CurveEditor.CsCurve curve in mCsCurves)
            {
                foreach (EditorCore.CurveEditor.CurvePoint point in curve.getAllKeyPoints())
                {
                    Rectangle rect = Rectangle.Empty;
                    rect.Location = new Point((int)point.PixelPoint.X - keyPointSelectSize / 2, (int)point.PixelPoint.Y - keyPointSelectSize / 2);
                    rect.Size = new Size(keyPointSelectSize, keyPointSelectSize);
                    if (rect.Contains(targetPos))
                    {
                        return false;
                    }
                }
            }
            PointF targetKeyFrame = convertPixelPointToKeyFrame(targetPos);

            foreach (EditorCore.CurveEditor.CsCurve curve in mCsCurves)
            {
                float time = curve.operater.frameToCurveTime(targetKeyFrame.X);
                if(time < 1.0f && time > 0.0f)
                {
                    dynamic value = curve.operater.getLuaCurve().evaluate(time);
                    float beginValue = 0;
                    int itemIndex = 0;
                    foreach (dynamic item in value)
                    {
                        if (itemIndex == curve.floatIndex)
                        {
                            beginValue = (float)item;
                            break;
                        }
                        ++itemIndex;
                    }
                    // X uses the click's own frame, so this test in effect checks the vertical
                    // distance to the curve.
                    PointF realKeyPos = convertKeyValueToPixelPoint(targetKeyFrame.X, beginValue);
                    Rectangle checkRect = Rectangle.Empty;
                    checkRect.Location = new Point((int)realKeyPos.X - keyPointSelectSize / 2, (int)realKeyPos.Y - keyPointSelectSize / 2);
                    checkRect.Size = new Size(keyPointSelectSize, keyPointSelectSize);
                    if(checkRect.Contains(targetPos))
                    {
                        // The whole evaluated value is stored, so the other components keep their
                        // current shape at the new key.
                        curve.operater.addKeyFrame(curve.operater.keyFrameToMillisecond(targetKeyFrame.X), value, curve.operater.getKeyFrameInterpolationType());
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Hit-tests against positions cached at the last paint. The caller redraws so the cache is
        /// rebuilt. Keys are visited from the last one, so each removal leaves the indexes still
        /// to visit unchanged.
        /// </summary>
        void removeKeyFrame(Point targetPos)
        {
            foreach (EditorCore.CurveEditor.CsCurve curve in mCsCurves)
            {
                // Every key whose box holds the cursor is removed, on each curve.
                foreach(EditorCore.CurveEditor.CurvePoint point in System.Linq.Enumerable.Reverse(curve.getAllKeyPoints()))
                {
                    Rectangle rect = Rectangle.Empty;
                    rect.Location = new Point((int)point.PixelPoint.X - keyPointSelectSize / 2, (int)point.PixelPoint.Y - keyPointSelectSize / 2);
                    rect.Size = new Size(keyPointSelectSize, keyPointSelectSize);
                    if (rect.Contains(targetPos))
                    {
                        curve.removeKeyFrame(point.KeyIndex);
                    }
                }
            }
        }

        void rotateTagent(Point lastPos, Point curPos)
        {
            // Each curve receives the same pixel positions.
            foreach (EditorCore.CurveEditor.CsCurve curve in mCsCurves)
            {
                curve.rotateTagent(lastPos, curPos);
            }
        }

        void moveKeyFrame(PointF offset)
        {
            // Each curve receives the same offset in frame and value units.
            foreach (EditorCore.CurveEditor.CsCurve curve in mCsCurves)
            {
                curve.moveKeyFrame(offset);
            }
        }

        void checkClickKeyFramePointOrTagentPoint()
        {
            // A 1 x 1 box at the press point, so IntersectsWith has a nonzero area to test.
            Rectangle selectRect = Rectangle.Empty;
            selectRect.Location = mSelectBeginPos;
            selectRect.Size = new Size(1, 1);
            foreach (EditorCore.CurveEditor.CsCurve curve in mCsCurves)
            {
                foreach (EditorCore.CurveEditor.CurvePoint point in curve.getAllKeyPoints())
                {
                    // Only keys already selected are tested, so a first click on a key selects it
                    // on release and a later press drags it.
                    if(curve.isKeyFrameSelected(point.KeyIndex))
                    {
                        Rectangle rect = Rectangle.Empty;
                        rect.Location = new Point((int)point.PixelPoint.X - keyPointSelectSize / 2, (int)point.PixelPoint.Y - keyPointSelectSize / 2);
                        rect.Size = new Size(keyPointSelectSize, keyPointSelectSize);
                        // The key body is tested before its handles, so where they overlap the
                        // press moves the key; the first hit on any curve wins.
                        if (selectRect.IntersectsWith(rect))
                        {
                            mMoveKeyFrameState = true;
                            return;
                        }
                        rect.Location = new Point((int)point.InTangentPoint.X - keyPointSelectSize / 2, (int)point.InTangentPoint.Y - keyPointSelectSize / 2);
                        rect.Size = new Size(keyPointSelectSize, keyPointSelectSize);
                        if (selectRect.IntersectsWith(rect))
                        {
                            curve.setInTagentSelected(point.KeyIndex);
                            mMoveTagentState = true;
                            // Repaints so the green ring appears at once.
                            refreshCurveView();
                            return;
                        }
                        rect.Location = new Point((int)point.OutTangentPoint.X - keyPointSelectSize / 2, (int)point.OutTangentPoint.Y - keyPointSelectSize / 2);
                        rect.Size = new Size(keyPointSelectSize, keyPointSelectSize);
                        if (selectRect.IntersectsWith(rect))
                        {
                            curve.setOutTagentSelected(point.KeyIndex);
                            mMoveTagentState = true;
                            refreshCurveView();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called after a tangent drag so no handle remains highlighted.
        /// </summary>
        void clearAllKeyFrameTagentSelectState()
        {
            foreach (EditorCore.CurveEditor.CsCurve curve in mCsCurves)
            {
                curve.clearAllInOutTagentSelectState();
            }
        }

        void checkKeyPoint()
        {
            Rectangle selectRect = generateSelectRect();
            // A click without drag gives a zero-size rectangle, which IntersectsWith never
            // matches, so it is grown to 1 x 1.
            if (selectRect.Size.Width == 0)
            {
                if (selectRect.Size.Height == 0)
                {
                    selectRect.Size = new Size(1, 1);
                }
            }
            foreach (EditorCore.CurveEditor.CsCurve curve in mCsCurves)
            {
               
                // Each curve's selection is replaced, not extended, so a click on empty space
                // deselects everything.
                curve.clearAllSelectKeyIndexs();
                foreach (EditorCore.CurveEditor.CurvePoint point in curve.getAllKeyPoints())
                {
                    Rectangle rect = Rectangle.Empty;
                    rect.Location = new Point((int)point.PixelPoint.X - keyPointSelectSize / 2, (int)point.PixelPoint.Y - keyPointSelectSize / 2);
                    rect.Size = new Size(keyPointSelectSize, keyPointSelectSize);
                    if (selectRect.IntersectsWith(rect))
                    {
                        // A new selection records only the key index, with both tangent flags at
                        // their defaults.
                        Editor.EditorCore.CurveEditor.KeyFrameSelect sel = new Editor.EditorCore.CurveEditor.KeyFrameSelect();
                        sel.keyFrameIndex = point.KeyIndex;
                        curve.addSelectKeyIndex(sel);
                    }
                }
            }

        }

        private void CurveView_SizeChanged(object sender, EventArgs e)
        {
        }
    }
}
