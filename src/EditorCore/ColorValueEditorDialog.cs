/*
 * Runs a color-picker dialog that paints its own hue wheel, value bar, alpha bar and new/old
 * swatches with GDI+ and keeps the R, G, B, A, H, S, V and hex text boxes in step with them. The
 * color is held twice, as RGBColor and as HSVColor (x hue, y saturation, z value, w alpha), and
 * every edit path, whether a validated text box, a drag on the wheel or a bar, or the eyedropper,
 * writes both, rewrites the text boxes, marks the dependent bitmaps dirty and invalidates the
 * form. Paint redraws only dirty bitmaps and records the client rectangles that MouseDown
 * hit-tests against, so hit testing works only after a first paint. Load must create the bitmaps
 * and brushes before any paint, and Shown saves the starting color that FormClosing restores when
 * the dialog ends with Cancel.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Media;
using System.Windows.Forms.Design;

namespace Editor.EditorCore
{
    public partial class ColorValueEditorDialog : Form
    {
        /// <summary>
        /// Backing field for RGBColor. It is assigned only inside the property setter, so a channel
        /// above 1 is rescaled before it lands here.
        /// </summary>
        private FColor mRGBColor;
        //磁盘画笔
        private Pen blackPen;
        /// <summary>
        /// Brushes and pen are created in Load and used by Paint and drawBalloon, so painting needs
        /// Load to have run first.
        /// </summary>
        private Brush blackBrush;
        private Brush whiteBrush;
        /// <summary>
        /// Receives the mouse position relative to performingRectangle's top-left corner, so each
        /// handler works in the pixel coordinates of its own bitmap.
        /// </summary>
        private delegate void PerformingChangeHandler(int x, int y);
        //性能优化的成员
        private Rectangle hueDishRectangle = new Rectangle();
        private Rectangle brightnessBarRectangle = new Rectangle();
        private Rectangle alphaBarRectangle = new Rectangle();
        /// <summary>
        /// The balloon rectangles cover only the rounded label box above each bar, not its pointer,
        /// as returned by drawBalloon.
        /// </summary>
        private Rectangle brightnessBalloonRectangle = new Rectangle();
        private Rectangle alphaBalloonRectangle = new Rectangle();
        /// <summary>
        /// Dirty flags read by updateInternalBitmap. Each starts true, so the first paint draws
        /// every bitmap; afterwards only the new-swatch and brightness flags are set again, by
        /// invalidateColorControl.
        /// </summary>
        private bool huedishInvalidate = true;
        private bool brightnessbarInvalidate = true;
        private bool alphabarInvalidate = true;
        private bool newcolorContrastInvalidate = true;
        private bool oldcolorContrastInvalidate = true;
        /// <summary>
        /// Offscreen bitmaps with fixed sizes from createBitMap; Paint derives the layout and the
        /// hit rectangles from these sizes.
        /// </summary>
        private Bitmap hueDish;
        private Bitmap newColorContrast;
        private Bitmap newColorWithAlphaContrast;
        private Bitmap oldColorContrast;
        private Bitmap oldColorWithAlphaContrast;
        private Bitmap brightnessBar;
        private Bitmap alphaBar;


        /// <summary>
        /// The drag handler chosen in MouseDown; null means no drag is in progress. MouseMove and
        /// MouseClick call it, and MouseUp, Leave and a capture change clear it.
        /// </summary>
        private PerformingChangeHandler performingHandler;     
        /// <summary>
        /// The part being dragged. It stays fixed for the whole drag, so moving past a bar's edge
        /// still feeds that bar's handler with out-of-range offsets, which each handler clamps.
        /// </summary>
        private Rectangle performingRectangle = new Rectangle();

        //吸管工具
        bool eyedropstate = false;
        /// <summary>
        /// Color to go back to when the eyedropper is cancelled with the right button or loses
        /// capture; set when the tool starts and again on a left-button pick.
        /// </summary>
        FColor eyedroptempColor;
        //用于取消编辑还原颜色
        FColor oldColor = new FColor();
        //确保H 0-360 S,V,A:0-1
        public FColor RGBColor
        {
            get { return mRGBColor; }
            // The setter scales r, g and b down together when the largest exceeds 1, keeping their
            // ratio. Alpha is copied unchanged, and colors whose channels are all at or below 1,
            // negatives included, pass through as they are. Example: (2, 1, 0.5, a) has maximum 2
            // and scale 0.5, and is stored as (1, 0.5, 0.25, a).
            set
            {
                float maxvalue = value.r;
                if(value.g > maxvalue)
                    maxvalue = value.g;
                if(value.b > maxvalue)
                    maxvalue = value.b;
                if(maxvalue > 1.0f)
                {
                    float scale = 1 / maxvalue;
                    mRGBColor.r = value.r * scale;
                    mRGBColor.g = value.g * scale;
                    mRGBColor.b = value.b * scale;
                    mRGBColor.a = value.a;
                }
                else
                    mRGBColor = value;
            }
        }
       

        /// <summary>
        /// The same color in HSV form: x is hue in degrees, y saturation, z value, w alpha. It is
        /// never derived from RGBColor on read; each edit path assigns it explicitly, so the two
        /// must always be updated together.
        /// </summary>
        private FVector4 HSVColor { get; set; }

        public ColorValueEditorDialog()
        {

            InitializeComponent();
     
            //单独设置大小
            R_textbox.AutoSize = false;
            // With AutoSize turned off on the line above, the 18-pixel height holds instead of
            // following the font; the RGBA boxes get 33 pixels of width, the HSV boxes 45 and the
            // hex box 68.
            R_textbox.Size = new Size(33, 18);
            G_textbox.AutoSize = false;
            G_textbox.Size = new Size(33, 18);
            B_textbox.AutoSize = false;
            B_textbox.Size = new Size(33, 18);
            A_textbox.AutoSize = false;
            A_textbox.Size = new Size(33, 18);

            H_textbox.AutoSize = false;
            H_textbox.Size = new Size(45, 18);
            S_textbox.AutoSize = false;
            S_textbox.Size = new Size(45, 18);
            V_textbox.AutoSize = false;
            V_textbox.Size = new Size(45, 18);
            HEX_textbox.AutoSize = false;
            HEX_textbox.Size = new Size(68, 18);
        }

        /// <summary>
        /// Runs before the first Paint, which reads the bitmap sizes and uses the brushes and pen
        /// directly.
        /// </summary>
        private void ColorValueEditorDialog_Load(object sender, EventArgs e)
        {
            //不要为textbox设置大小,字号大小和默认不同字号可能高度不同

            createBitMap();
            //画笔
            blackBrush = new SolidBrush(Color.Black);
            whiteBrush = new SolidBrush(Color.White);
            blackPen = new Pen(Color.Black, 1);
        }

        private void ColorValueEditorDialog_Shown(object sender, EventArgs e)
        {
            //假如取消还原颜色
            oldColor = RGBColor;

            // Both representations, and then every text box, are derived from the RGBColor set
            // before the dialog was shown.
            HSVColor = ColorHelper.convertRGBtoHSV(RGBColor);
            string hex_str = ColorHelper.convertRGBtoHexString(RGBColor);

            updateTextBox(RGBColor, HSVColor, hex_str);          

            // Marks the new swatch and the V bar dirty so the next paint draws them from the
            // loaded color.
            invalidateColorControl();
        }
        private void ColorValueEditorDialog_Leave(object sender, EventArgs e)
        {
            // Dropping the handler ends any drag once focus leaves the form.
            performingHandler = null;
        }
        private void ColorValueEditorDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing through the Cancel button or the Escape key (CancelButton) ends with
            // DialogResult.Cancel; the color is then put back to the one saved in Shown, so
            // reading RGBColor afterwards gives the original.
            if(DialogResult == DialogResult.Cancel)
            {
                RGBColor = oldColor;
            }
        }
        //setAtMousePosition
        public void setAtMousePosition()
        {
            // Puts the dialog's top-left corner at the cursor, pushed back inside the working area
            // of the screen under the cursor; 217 by 401 is the size used for that check.
            // StartPosition is Manual, so this location is kept. Example: cursor (1800, 900) on a
            // 1920 by 1040 working area gives right edge 2017, shifted by -97 to x 1703, and
            // bottom 1301, shifted by -261 to y 639.
            Point mousepos = Control.MousePosition;
            Screen screen = Screen.FromPoint(MousePosition);
            Rectangle formrect = new Rectangle(mousepos.X, mousepos.Y, 217, 401);
            //对齐
            align(screen.WorkingArea, ref formrect);
            SetDesktopLocation(formrect.X, formrect.Y);

        }
        /// <summary>
        /// Moves the rectangle without resizing it. Right is tested after left and bottom after
        /// top, so a rectangle larger than the area ends flush with the right and bottom edges and
        /// sticks out on the left and top.
        /// </summary>
        void align(Rectangle workarea, ref Rectangle form)
        {
            //左边框对齐
            if(form.Left < workarea.Left)
            {
                form.Offset(workarea.Left - form.Left, 0);
            }
            //右对齐
            if(form.Right > workarea.Right)
            {
                form.Offset(workarea.Right - form.Right, 0);
            }
            //上对齐
            if(form.Top < workarea.Top)
            {
                form.Offset(0, workarea.Top - form.Top);
            }
            //下对齐
            if(form.Bottom > workarea.Bottom)
            {
                form.Offset(0, workarea.Bottom - form.Bottom);
            }
        }

        void updateInternalBitmap()
        {
            // Redraws only bitmaps whose flag is set and clears each flag, so repeated paints
            // reuse the cached images. The wheel is drawn once at value 1 and never follows V; the
            // V bar depends on hue and saturation only.
            if(huedishInvalidate)
            {
                drawHueDish(hueDish, 1f);
                huedishInvalidate = false;
            }

            if(newcolorContrastInvalidate)
            {
                drawColorWithoutAlpha(newColorContrast, RGBColor);
                drawColorWithAlpha(newColorWithAlphaContrast, RGBColor);
                newcolorContrastInvalidate = false;
            }

            if(oldcolorContrastInvalidate)
            {
                drawColorWithoutAlpha(oldColorContrast, oldColor);
                drawColorWithAlpha(oldColorWithAlphaContrast, oldColor);
                oldcolorContrastInvalidate = false;
            }
            if(brightnessbarInvalidate)
            {
                drawBrightnessBar(brightnessBar, HSVColor.x, HSVColor.y);
                brightnessbarInvalidate = false;
            }
            if(alphabarInvalidate)
            {
                drawAlphaBar(alphaBar);
                alphabarInvalidate = false;
            }
        }
        //部件实际是Gdi绘制
        private void ColorValueEditorDialog_Paint(object sender, PaintEventArgs e)
        {
            //更新缓冲区的图像
            updateInternalBitmap();

            //各种大小预览
            SizeF vlabelsize = e.Graphics.MeasureString("V", Font);
            SizeF alabelsize = e.Graphics.MeasureString("A", Font);
            SizeF newsize = e.Graphics.MeasureString("new", Font);
            SizeF oldsize = e.Graphics.MeasureString("old", Font);



            // Layout is recomputed on every paint from fixed gaps, the bitmap sizes and the
            // measured label sizes; the wheel sits at (10, 10) and is 140 pixels square.
            int left_gap = 10;
            int top_gap = 10;
            hueDishRectangle.X = left_gap;
            hueDishRectangle.Y = top_gap;
            hueDishRectangle.Width = hueDish.Width;
            hueDishRectangle.Height = hueDish.Height;


            //根据区域绘制色彩渐变
            e.Graphics.DrawImage(hueDish, hueDishRectangle);
            //当前颜色点
            drawLittleCircle(e.Graphics,hueDishRectangle);




            //对比区域位置
            int colorwithcontrast_left = left_gap + hueDish.Width + left_gap;
            // The swatches start right of the wheel, at x 10 + 140 + 10 = 160, and one label
            // height down to leave room for "new" above them.
            int colorwithcontrast_top = top_gap + (int)newsize.Height;


            //绘制大盘右部的对比色彩框
            int colorcontrast_width = 20;
            int colorcontrast_height = 40;

            // New color on the top row, old color below; the left column is opaque and the right
            // column is the checkerboard that shows alpha.
            e.Graphics.DrawImage(newColorContrast, colorwithcontrast_left, colorwithcontrast_top);
            e.Graphics.DrawImage(newColorWithAlphaContrast, colorwithcontrast_left + colorcontrast_width, colorwithcontrast_top);
            e.Graphics.DrawImage(oldColorContrast, colorwithcontrast_left, colorwithcontrast_top + colorcontrast_height);
            e.Graphics.DrawImage(oldColorWithAlphaContrast, colorwithcontrast_left + colorcontrast_width, colorwithcontrast_top + colorcontrast_height);


            // Border one pixel outside the four swatches, which together form a 40 by 80 block.
            e.Graphics.DrawRectangle(blackPen, colorwithcontrast_left - 1, colorwithcontrast_top - 1, colorcontrast_width * 2 + 1, colorcontrast_height * 2 + 1);

            //对比色彩标签
            float newnameleft = colorwithcontrast_left + colorcontrast_width - newsize.Width / 2.0f;
            // Both labels are centred on the line between the two columns; "old" sits just under
            // the lower swatch.
            float newnametop = colorwithcontrast_top - newsize.Height;
            e.Graphics.DrawString("new", Font, blackBrush, newnameleft, newnametop);

            float oldnameleft = colorwithcontrast_left + colorcontrast_width - oldsize.Width / 2.0f;
            float oldnametop = colorwithcontrast_top + colorcontrast_height + colorcontrast_height;
            e.Graphics.DrawString("old", Font, blackBrush, oldnameleft, oldnametop);



            //亮度条
            int brightness_description_left = left_gap;
            // Besides the gap, 15 extra pixels above the bar leave room for the balloon drawn over
            // its top edge; with the wheel ending at 150 the bar top is 175.
            int brightness_description_top = hueDishRectangle.Bottom +
                 top_gap + 15;
            e.Graphics.DrawString("V", Font, blackBrush, brightness_description_left, brightness_description_top);
            int barleft = brightness_description_left + (int)vlabelsize.Width + 5;
            int bartop = brightness_description_top;
            brightnessBarRectangle.X = barleft;
            brightnessBarRectangle.Y = bartop;
            brightnessBarRectangle.Width = brightnessBar.Width;
            brightnessBarRectangle.Height = brightnessBar.Height;
            e.Graphics.DrawImage(brightnessBar, barleft, bartop);
            e.Graphics.DrawRectangle(blackPen, barleft - 1, bartop - 1, brightnessBar.Width + 1, brightnessBar.Height + 1);
            //绘制气泡
            int ballon_x = (int)(HSVColor.z * brightnessBar.Width + barleft);
            int ballon_y = bartop;
            brightnessBalloonRectangle = drawBalloon(e.Graphics, ballon_x, ballon_y, HSVColor.z);


            int alpha_description_left = left_gap;
            // The A row repeats the V layout 10 + 15 pixels under the V bar, so with the V bar at
            // 175 and 15 pixels high it starts at 215.
            int alpha_description_top = bartop + brightnessBar.Height + top_gap + 15;
            e.Graphics.DrawString("A", Font, blackBrush, alpha_description_left, alpha_description_top);
            int alphabarleft = alpha_description_left + (int)alabelsize.Width + 5;
            int alphabartop = alpha_description_top;
            alphaBarRectangle.X = alphabarleft;
            alphaBarRectangle.Y = alphabartop;
            alphaBarRectangle.Width = alphaBar.Width;
            alphaBarRectangle.Height = alphaBar.Height;
            e.Graphics.DrawImage(alphaBar, alphabarleft, alphabartop);
            e.Graphics.DrawRectangle(blackPen, alphabarleft - 1, alphabartop - 1, alphaBar.Width + 1, alphaBar.Height + 1);
            //绘制气泡
            int ballon2_x = (int)(HSVColor.w * alphaBar.Width + alphabarleft);
            int ballon2_y = alphabartop;
            alphaBalloonRectangle = drawBalloon(e.Graphics, ballon2_x, ballon2_y, HSVColor.w);


        }

        void createBitMap()
        {
            // A 140-pixel square wheel, 20 by 40 swatches and 160 by 15 bars. The wheel math takes
            // its radius from the width, so the wheel bitmap must stay square.
            hueDish = new Bitmap(140, 140);
            newColorContrast = new Bitmap(20, 40);
            newColorWithAlphaContrast = new Bitmap(20, 40);
            oldColorContrast = new Bitmap(20, 40);
            oldColorWithAlphaContrast = new Bitmap(20, 40);
            brightnessBar = new Bitmap(160, 15);
            alphaBar = new Bitmap(160, 15);
        }

        //离线创建大盘色轮.
        void drawHueDish(Bitmap bitmap, float value)
        {

            // Fills every pixel with SetPixel and takes 16 coverage samples per pixel, 140 × 140 ×
            // 16 = 313,600 circle tests in all, which is why it runs only while huedishInvalidate
            // is set. value is the V used for every pixel.
            for(int y = 0; y < bitmap.Height; y++)
            {
                for(int x = 0; x < bitmap.Width; x++)
                {
                    //16x MSAA
                    FColor color = sampleColorWith16xMSAA(x, y, bitmap.Width, bitmap.Height, value);
                    bitmap.SetPixel(x, y, color.toRGBA());
                }
            }            
        }

        //绘制最外圈的指示符
        void drawLittleCircle(Graphics g ,Rectangle rect)
        {
            // Centre and radius are relative to the wheel, so rect.X and rect.Y are added
            // afterwards to reach client coordinates; the marker is a 4 by 4 ellipse centred on
            // the sampled point.
            float centerX = rect.Width/2.0f;
            float centerY = rect.Height / 2.0f;
            float radius = rect.Width / 2.0f;
            int sample_x;
            int sample_y;
            getSampleCoordinate(centerX, centerY, radius, HSVColor.x, HSVColor.y, out sample_x, out sample_y);
            //然后进行采样
            int marker_size = 2;
            int marker_x = sample_x - marker_size+rect.X;
            int marker_y = sample_y - marker_size + rect.Y;
            int marker_width = marker_size * 2;
            int marker_height = marker_size * 2;
            g.DrawEllipse(blackPen, marker_x, marker_y, marker_width, marker_height);
        }

        bool isCoverage(float x, float y, float centerX, float centerY, float radius)
        {
            // Squared distances are compared, so no square root is needed; a point exactly on the
            // rim counts as inside.
            float dist_x = x - centerX;
            float dist_y = y - centerY;

            return (dist_x * dist_x + dist_y * dist_y) <= radius * radius;
        }
        float get4xMSAACoverageAt(int x, int y, float centerX, float centerY, float radius)
        {          
            //1211的抗锯齿
            float[] offset_x = { 0.625f, 0.125f, 0.872f, 0.375f };
            float[] offset_y = { 0.125f, 0.375f, 0.625f, 0.875f };
            // Counts which of the four sub-pixel points fall inside the circle, so the result is
            // 0, 0.25, 0.5, 0.75 or 1.
            int cover = 0;
            for(int i = 0; i < 4; i++)
            {
                if(isCoverage(x + offset_x[i], y + offset_y[i], centerX, centerY, radius))
                {
                    cover++;
                }
            }

            return cover / 4.0f;
        }

        float  get16xMSAACoverageAt(int x, int y, float centerX, float centerY, float radius)
        {
            // Samples a regular 4 by 4 grid at 0.125, 0.375, 0.625 and 0.875 within the pixel in
            // each direction and returns the inside count over 16.
            float[] offset = { 0.125f, 0.375f, 0.625f, 0.875f };
            int cover = 0;
            for(int i = 0; i < 4; i++)
            {
                for(int j = 0; j < 4; j++)
                {
                    float offset_x = x + offset[j];
                    float offset_y = y + offset[i];
                    if(isCoverage(offset_x, offset_y, centerX, centerY, radius))
                    {
                        cover++;
                    }
                }
            }

            return cover / 16.0f;
        }

        FColor sampleColorWith16xMSAA(int x, int y, int width, int height, float value)
        {
            // Centre is the bitmap middle and radius half the width, 70 for a 140-pixel bitmap.
            // Hue and saturation come from the pixel centre; coverage comes from the sub-sample
            // grid.
            float centerX = width / 2.0f;
            float centerY = height / 2.0f;
            float radius = width / 2.0f;

            float sample_x = x + 0.5f;
            float sample_y = y + 0.5f;


            // Coverage comes from a 4 by 4 sample grid per pixel and becomes the alpha, so edge
            // pixels of the wheel fade out, e.g. 8 of 16 samples inside gives alpha 0.5.
            float coverage = get16xMSAACoverageAt(x, y, centerX, centerY, radius);

            float hue;
            float sat;
            getHSVCoordinate(sample_x, sample_y, centerX, centerY, radius,out hue, out sat);
            // A rim pixel's centre can lie just outside the radius; clamping gives it the fully
            // saturated rim color, which its partial coverage then fades. Pixels wholly outside
            // get alpha 0.
            sat = clamp(sat, 0, 1);
            FColor ret = ColorHelper.convertHSVtoRGB(new FVector4(hue, sat, value, 1.0f));
            ret.a = coverage;
            return ret;
  
        }
        FColor sampleColor(int x, int y, int width, int height, float value)
        {
            // Same mapping as the 16-sample version but with one sample and a hard edge: a pixel
            // whose centre lies beyond the radius (sat above 1) becomes the form's TransparencyKey
            // color, any other an opaque HSV color at the given value.
            float centerX = width / 2.0f;
            float centerY = height / 2.0f;
            float radius = width / 2.0f;

            /*
            * 像素的大小是1,对于右下角来说就是x+1,对于左上角来说是 [x , x+1] ,中间采样值就是x+0.5 2018-07-23
            */
            float sample_x = x + 0.5f;
            float sample_y = y + 0.5f;

            float hue;
            float sat;
            getHSVCoordinate(sample_x, sample_y, centerX,centerY,radius,out hue,out sat);



            //判断是否需要透明
            if(sat > 1.0)
            {
                return new FColor(TransparencyKey);
            }
            else
            {
                return ColorHelper.convertHSVtoRGB(new FVector4(hue, sat, value, 1.0f));

            }
        }
        //绘制新旧颜色对比
        void drawColorWithoutAlpha(Bitmap bitmap, FColor color)
        {
            // Fills the whole bitmap with the color forced opaque, so this swatch shows the color
            // without its transparency.
            Graphics g = Graphics.FromImage(bitmap);
            FColor non_transparent_color = new FColor(color.r, color.g, color.b, 1.0f);
            //不透明背景
            Brush nontransparent_color_brush = new SolidBrush(non_transparent_color.toRGBA());
            Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            g.FillRectangle(nontransparent_color_brush, rect);
            nontransparent_color_brush.Dispose();
            g.Dispose();
        }
        void drawColorWithAlpha(Bitmap bitmap, FColor color)
        {
            //使用方格棋盘上铺色
            //方格的基本颜色是白色(1 ,1 , 1)
            //因为在OpenGL中颜色是\alpha预乘的，所以不同通道的颜色需要乘上alpha值.

            color.a = clamp(color.a, 0, 1);
            // The two cell colors are the color over black (c × a) and over white ((1 − a) + c ×
            // a). Example: red (1, 0, 0) at alpha 0.5 gives (0.5, 0, 0) and (1, 0.5, 0.5); at
            // alpha 1 both cells match and the checkerboard vanishes, at alpha 0 they are black
            // and white.
            FColor multiply_alpha_color = new FColor();
            multiply_alpha_color.r = color.r * color.a;
            multiply_alpha_color.g = color.g * color.a;
            multiply_alpha_color.b = color.b * color.a;
            multiply_alpha_color.a = 1.0f;

            FColor base_color = new FColor();
            float factor = (1 - color.a) * 1;
            base_color.r = factor + multiply_alpha_color.r;
            base_color.g = factor + multiply_alpha_color.g;
            base_color.b = factor + multiply_alpha_color.b;
            base_color.a = 1.0f;

            Graphics g = Graphics.FromImage(bitmap);
            Brush basecolor_brush = new SolidBrush(base_color.toRGBA());
            Brush multiplyalphacolor_brush = new SolidBrush(multiply_alpha_color.toRGBA());


            //2x4的方格
            int max_width_cell_size = bitmap.Width / 2;
            int max_height_cell_size = bitmap.Height / 4;

            for(int i = 0; i < 4; i++)
            {
                for(int j = 0; j < 2; j++)
                {
                    int left_x = max_width_cell_size * j;
                    int left_y = max_height_cell_size * i;
                    Rectangle grid_rect = new Rectangle(left_x, left_y, max_width_cell_size, max_height_cell_size);
                    if(((i + j) % 2 == 0))
                    {
                        g.FillRectangle(basecolor_brush, grid_rect);
                    }
                    else
                    {
                        g.FillRectangle(multiplyalphacolor_brush, grid_rect);
                    }
                }
            }
            basecolor_brush.Dispose();
            multiplyalphacolor_brush.Dispose();
            g.Dispose();

            
        }
        //绘制明亮条
        void drawBrightnessBar(Bitmap bitmap, float hue, float sat)
        {
            // Each column gets V = x / width, so the 160-pixel bar runs from 0 to 159/160 and
            // never shows exactly 1; hue and saturation are fixed, so a whole column is one color.
            for(int x = 0; x < bitmap.Width; x++)
            {
                float value = (float)x / (float)bitmap.Width;
                FColor color = ColorHelper.convertHSVtoRGB(new FVector4(hue, sat, value, 1));
                for(int y = 0; y < bitmap.Height; y++)
                {
                    bitmap.SetPixel(x, y, color.toRGBA());
                }
            }
        }
        //绘制透明条
        void drawAlphaBar(Bitmap bitmap)
        {
            // A gray ramp from black toward white that does not depend on the current color, which
            // is why it is drawn only once.
            for(int x = 0; x < bitmap.Width; x++)
            {
                float value = (float)x / (float)bitmap.Width;
                FColor col = new FColor(value , value, value, 1);
                for(int y = 0; y < bitmap.Height; y++)
                {
                    bitmap.SetPixel(x, y, col.toRGBA());
                }
            }
        }

        Rectangle drawBalloon(Graphics g, int x, int y, float value)
        {
            //input：应该绘制的地方，画笔，文本，格式
            String str = value.ToString("f2");
            SizeF size = g.MeasureString(str, Font);
            int width = (int)size.Width;
            int hwidth = width / 2;
            int height = (int)size.Height;
            int padding = 3;
            //矩形定点
            int padding2 = 2 * padding;
            GraphicsPath path = new GraphicsPath();

            path.AddLine(new Point(x, y + 3), new Point(x - 3, y));
            // Corner arcs are 6-pixel squares traced bottom-left, top-left, top-right,
            // bottom-right; GraphicsPath joins consecutive segments of a figure with straight
            // lines, which forms the box sides.
            path.AddArc(x - hwidth - padding, y - padding2, padding2, padding2, 90, 90);
            path.AddArc(x - hwidth - padding, y - height - padding2, padding2, padding2, 180, 90);
            path.AddArc(x + hwidth - padding, y - height - padding2, padding2, padding2, 270, 90);
            path.AddArc(x + hwidth - padding, y - padding2, padding2, padding2, 0, 90);
            path.AddLine(x+3,y, x,y + 3);
            path.CloseFigure();
            g.FillPath(whiteBrush, path);
            g.DrawPath(blackPen, path);
            path.Dispose();
            g.DrawString(str, Font, blackBrush, x - hwidth, y - padding - height);

            // The returned box covers the rounded part only, from y − height − 6 down to y and
            // width + 6 wide, for MouseDown hit tests.
            return new Rectangle(x - hwidth - padding, y - height - padding2, width + padding2, height + padding2);
        }


        //Calculate

        //根据绘制的坐标计算hsv的hue 和 sat值 好吧... 实际要根据大盘中心,大盘半径...一堆变量来计算...
        //physical X,physical Y => HSV
        void getHSVCoordinate(float sampleX, float sampleY, float centerX,float centerY,float radius, out float hue, out float sat)
        {
            // Screen y grows downward, so hue increases clockwise on screen: right of the centre
            // is hue 0 and straight below is 90. Saturation is distance over radius and exceeds 1
            // outside the wheel; callers clamp it. Example: centre (70, 70), radius 70 and point
            // (70, 105) give hue 90 and sat 0.5.
            float dist_x = (sampleX) - centerX;
            float dist_y = (sampleY) - centerY;
            double theta = Math.Atan2(dist_y, dist_x);
            //归一化到0 ~2PI 而不是[-Pi,Pi]
            if(theta < 0)
                theta += Math.PI * 2;
            //归一化到0~360
            hue = (float)(theta / Math.PI / 2.0f) * 360.0f;
            //归一化到0~1
            sat = (float)Math.Sqrt(dist_x * dist_x + dist_y * dist_y) / radius;
            


            //色彩理论中
             // red H:0  S:100
             // yellow : H :60  S:100
             // green : H :120 S:100
             // cyan : H : 180 S:100
             // blue(blue) : H:240 S:100
             // magenta :H:300 S:100

             // red H:0  S:100
             // yellow : H :60  S:100
             // lime(green) : H :120 S:100
             // aqua(biulan)  : H : 180 S:100
             // blue(blue) : H:240 S:100
             // fuchsia :H:300 S:100
        }

        //反向计算Sample Position.
        void getSampleCoordinate(float centerX, float centerY,float radius, float hue, float sat, out int sampleX, out int sampleY)
        {
            
            // Maps hue and saturation back to a point. After the crossed assignments below,
            // sampleX holds centerY plus the cosine term and sampleY centerX plus the sine term,
            // so with a square wheel the point is the centre plus (cos, sin) × radius × sat.
            // Example: hue 90, sat 1, radius and centre 70 give (70, 140), the bottom of the
            // wheel, which getHSVCoordinate maps back to hue 90.
            double radian = hue / 180.0f * Math.PI;
            //数学座标和屏幕座标的转换
            double sample_y = Math.Cos(radian) * radius * sat + centerY;
            double sample_x = Math.Sin(radian) * radius * sat + centerX;

            sampleX = (int)Math.Round(sample_y, 0);
            sampleY = (int)Math.Round(sample_x, 0);
        }

        /// <summary>
        /// Math.Max applies the lower bound, then Math.Min the upper one; if minvalue exceeds
        /// maxvalue the result is maxvalue.
        /// </summary>
        int clamp(int ori, int minvalue, int maxvalue)
        {
            return Math.Min(Math.Max(minvalue, ori), maxvalue);
        }
        float clamp(float ori, float minvalue, float maxvalue)
        {
            return Math.Min(Math.Max(minvalue, ori), maxvalue);
        }




        /// <summary>
        /// common
        /// </summary>
        /// <param name="rgb"></param>
        /// <param name="hsv"></param>
        /// <param name="hex"></param>
        void updateTextBox(FColor rgb, FVector4 hsv, string hex)
        {
            // RGBA boxes show 0–255 bytes from the Color conversion; H, S and V show two decimals
            // in the invariant culture, so the decimal point is always '.' as the keypress filter
            // expects. Setting Text does not raise Validating, so this does not loop back into the
            // parse methods.
            Color c = rgb.toRGBA();
            R_textbox.Text = c.R.ToString();
            G_textbox.Text = c.G.ToString();
            B_textbox.Text = c.B.ToString();
            A_textbox.Text = c.A.ToString();

            H_textbox.Text = hsv.x.ToString("f2", CultureInfo.InvariantCulture);
            S_textbox.Text = hsv.y.ToString("f2", CultureInfo.InvariantCulture);
            V_textbox.Text = hsv.z.ToString("f2", CultureInfo.InvariantCulture);

            HEX_textbox.Text = hex;
        }

        /// <summary>
        /// Only the new swatch and the V bar depend on the current color; the wheel, alpha bar and
        /// old swatch stay cached. Callers still call Invalidate to get a paint.
        /// </summary>
        void invalidateColorControl()
        {
            //辅助函数
            newcolorContrastInvalidate = true;
            brightnessbarInvalidate = true;
        }



        // textbox

        //validate R G B A H S V

        private void RGBAHSV_textbox_keypress(object sender, KeyPressEventArgs e)
        {
            //输入过滤 W3C HTML element <input type="number">
            //number and '.' and 控制符 A<a 都不处理
            if(!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                e.Handled = true;
            //只允许1个.
            if(e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
                e.Handled = true;
        }
        /// <summary>
        /// Enter commits the box at once; it does not close the dialog because textbox_enter
        /// removed AcceptButton while the box has focus.
        /// </summary>
        private void RGBA_textbox_keydown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Enter)
            {
                validatingRGBA_textbox(sender);
            }
        }
        /// <summary>
        /// The same Enter-to-commit path for the H, S and V boxes.
        /// </summary>
        private void HSV_textbox_keydown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Enter)
            {
                validatingHSV_textbox(sender);
            }
        }

        //统一数据范围：
        //R取值0-255 GBA 0-1
        //H 0-360 SV 0-1

        float parseRGBA(string text)
        {
            // Whole numbers are read as 0–255 bytes, anything else as a 0–1 fraction. Example:
            // "128" gives 128/255 ≈ 0.502, "300" is clamped to 255 and gives 1, "0.5" gives 0.5,
            // and "1" parses as a whole number and gives 1/255, so full intensity must be typed as
            // 255 or "1.0".
            int val;
            //考虑到R G B的可能范围是0-255
            if(int.TryParse(text, out val))
            {
                val = clamp(val, 0, 255);
                return val / 255.0f;
            }
            //又考虑到GBA的0 - 1 
            // Text that is no number, such as an empty box or a lone point, reads as 0.
            float val2;
            float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out val2);
            val2 = clamp(val2, 0f, 1.0f);
            return val2;
        }
        float parseSV(string text)
        {
            // A failed parse leaves val at 0, so an empty or unparsable box sets the channel to 0
            // before clamping into [0, 1].
            float val;
            float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out val);
            //[0,1]
            val = clamp(val, 0f, 1.0f);
            return val;
        }
        float parseH(string text)
        {
            // Same as parseSV with the [0, 360] range; 360 stays 360 rather than wrapping to 0.
            float val;
            float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out val);
            //[0,360]
            val = clamp(val, 0f, 360.0f);
            return val;
        }

        //确保获取焦点的时候
        private void textbox_enter(object sender, EventArgs e)
        {
            // Without an AcceptButton, Enter in a focused box reaches the box's KeyDown handler to
            // commit the value instead of pressing OK.
            AcceptButton = null;
        }
        //释放焦点的时候
        private void textbox_leave(object sender, EventArgs e)
        {
            // Restored on leaving, so Enter outside the boxes accepts the dialog again.
            AcceptButton = ok_button;
        }

        //valid HEX add additional code per input...
        private void Hex_textbox_keydown(object sender, KeyEventArgs e)
        {
            // A valid hex value commits on Enter; an invalid one shows a message and the dialog
            // stays open.
            if(e.KeyCode == Keys.Enter)
            {
                //输入不是8位十六进制 不让回车关闭对话框啦..
                if(validatingHEX_textbox(sender) == false)
                {
                    MessageBox.Show("Hex须为8位十六进制数");
                }
            }
        }
        private void Hex_textbox_keypress(object sender, KeyPressEventArgs e)
        {
            // Lets through digits, control keys and A–F or a–f; the box's upper-case
            // CharacterCasing shows letters in upper case. Pasted text is not filtered here and is
            // checked by validatingHEX_textbox.
            if(!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                if(e.KeyChar < 'A' || e.KeyChar > 'F')
                {
                    if(e.KeyChar < 'a' || e.KeyChar > 'f')
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        //校验部分纬度
        private void RGBA_textbox_validating(object sender, CancelEventArgs e)
        {
            // RGBA and HSV validation always return true, so those boxes never block a focus
            // change; only the hex check can keep focus in its box.
            e.Cancel = !validatingRGBA_textbox(sender);
        }
        private void HSV_textbox_validating(object sender, CancelEventArgs e)
        {
            e.Cancel = !validatingHSV_textbox(sender);
        }
        private void Hex_textbox_validating(object sender, CancelEventArgs e)
        {
            e.Cancel = !validatingHEX_textbox(sender);
        }

        //数据更新文本框的时候需要
        //RGBA-> HSV_HEX
        //HSV -> RGBA_HEX
        //HEX->RGBA_HSV
        bool validatingRGBA_textbox(object sender)
        {
            // Starts from the stored color and replaces only the channel of the box that raised
            // the event, so other channels keep their stored values even if their boxes hold
            // uncommitted text. Any other sender leaves the color as it is but still refreshes
            // everything.
            FColor temp = RGBColor;
            //只会识别...那三个RGBA的Textbox..其他的我们进行忽略
            if(sender == R_textbox)
            {
                temp.r = parseRGBA(R_textbox.Text);
            }
            else if(sender == G_textbox)
            {
                temp.g = parseRGBA(G_textbox.Text);
            }
            else if(sender == B_textbox)
            {
                temp.b = parseRGBA(B_textbox.Text);
            }
            else if(sender == A_textbox)
            {
                temp.a = parseRGBA(A_textbox.Text);
            }
            RGBColor = temp;
            // HSV is recomputed from the new RGB and every box is rewritten from the result, so
            // typed input comes back normalized, e.g. "300" in R is stored as 1.
            HSVColor = ColorHelper.convertRGBtoHSV(temp);
            string hex = ColorHelper.convertRGBtoHexString(temp);

            updateTextBox(temp, HSVColor, hex);
            invalidateColorControl();

            this.Invalidate();
            return true;
        }



        bool validatingHSV_textbox(object sender)
        {
            // Works on the stored HSV and keeps the typed values in HSVColor rather than
            // recomputing them from RGB, so hue and saturation survive even at V 0, where the RGB
            // color is black.
            FVector4 temp = HSVColor;
            if(sender == H_textbox)
            {
                temp.x = parseH(H_textbox.Text);
            }
            else if(sender == S_textbox)
            {
                temp.y = parseSV(S_textbox.Text);
            }
            else if(sender == V_textbox)
            {
                temp.z = parseSV(V_textbox.Text);
            }


            // The RGBColor setter rescales the converted color if any channel exceeds 1.
            FColor rgb = ColorHelper.convertHSVtoRGB(temp);
            RGBColor = rgb;
            HSVColor = temp;


            string hex = ColorHelper.convertRGBtoHexString(rgb);

            updateTextBox(RGBColor, HSVColor, hex);
            invalidateColorControl();


            this.Invalidate();
            return true;
        }


        bool validatingHEX_textbox(object sender)
        {
            // Exactly 8 hex digits are required; MaxLength on the box is 8, so shorter input or
            // pasted text that is no hex is rejected here. Returning false makes the Validating
            // handler keep focus in the box.
            uint hexInt;
            if(HEX_textbox.Text.Length != 8 || !uint.TryParse(HEX_textbox.Text, NumberStyles.HexNumber, null, out hexInt))
                return false;
            // Reached only for exactly eight hex digits, so the converter never sees short or
            // non-hex text; the boxes are then rewritten with the hex in upper case.
            FColor rgb = ColorHelper.convertHexStringtoRGB(HEX_textbox.Text);
            RGBColor = rgb;
            HSVColor = ColorHelper.convertRGBtoHSV(rgb);

            updateTextBox(RGBColor, HSVColor, HEX_textbox.Text.ToUpper());
            invalidateColorControl();

            this.Invalidate();
            return true;
        }




        private void ColorValueEditorDialog_MouseDown(object sender, MouseEventArgs e)
        {
            // Ignored while the eyedropper is active, and any mouse button starts a drag. Checks
            // run in order, so the wheel and bars win where rectangles overlap; a press on a
            // balloon drags the bar under it.
            if(eyedropstate == false)
            {
                // The wheel rectangle is the whole square, so a press in a corner outside the
                // circle still picks a hue, with saturation clamped to 1.
                if(hueDishRectangle.Contains(e.Location))
                {
                    performingRectangle = hueDishRectangle;
                    performingHandler = performHueDishChange;
                }
                else if(brightnessBarRectangle.Contains(e.Location))
                {
                    performingRectangle = brightnessBarRectangle;
                    performingHandler = performBrightnessChange;
                }
                else if(alphaBarRectangle.Contains(e.Location))
                {
                    performingRectangle = alphaBarRectangle;
                    performingHandler = performAlphaChange;
                }
                else if(brightnessBalloonRectangle.Contains(e.Location))
                {
                    //由于亮度检测完毕了...无需选择亮度条内的气泡
                    performingRectangle = brightnessBarRectangle;
                    performingHandler = performBrightnessChange;
                }
                else if(alphaBalloonRectangle.Contains(e.Location))
                {
                    performingRectangle = alphaBarRectangle;
                    performingHandler = performAlphaChange;
                }
            }
        }
        private void ColorValueEditorDialog_MouseMove(object sender, MouseEventArgs e)
        {
            // While eyedropping the form holds mouse capture, so moves arrive even over other
            // windows; each one reads the screen pixel under the cursor and applies it as a live
            // preview.
            if(eyedropstate == true)
            {
                RGBColor = new FColor(GraphicsHelper.getColor(Control.MousePosition));
                HSVColor = ColorHelper.convertRGBtoHSV(RGBColor);
                string hex = ColorHelper.convertRGBtoHexString(RGBColor);
                updateTextBox(RGBColor, HSVColor, hex);
                invalidateColorControl();
                this.Invalidate();
            }
            else
            {
                if(performingHandler != null)
                {
                    // Offsets are relative to the part chosen at mouse-down and can be negative or
                    // beyond its size once the cursor leaves it.
                    int x = e.Location.X - performingRectangle.X;
                    int y = e.Location.Y - performingRectangle.Y;
                    performingHandler(x, y);
                }
            }
        }
        private void ColorValueEditorDialog_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing any button ends a drag. While eyedropping, left keeps the sampled color,
            // right restores the color saved at start, and other buttons end the tool with the
            // current color.
            performingHandler = null;
            if(eyedropstate == true)
            {
                //判断key的状态
                if(e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    // eyedroptempColor is set to the picked color before capture is released
                    // because MouseCaptureChanged, if it runs while eyedropstate is still true,
                    // restores eyedroptempColor; updating it first makes that restore change
                    // nothing.
                    eyedroptempColor = RGBColor;
                    this.Capture = false;
                }
                else if(e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    RGBColor = eyedroptempColor;
                    HSVColor = ColorHelper.convertRGBtoHSV(RGBColor);
                    string hex = ColorHelper.convertRGBtoHexString(RGBColor);
                    updateTextBox(RGBColor, HSVColor, hex);
                    invalidateColorControl();
                    this.Invalidate();
                    this.Capture = false;
                }

                // Clearing the flag and the toggle button ends eyedrop mode whichever button was
                // released.
                eyedropstate = false;
                eyedrop_checkbox.Checked = false;
            }
        }

        private void ColorValueEditorDialog_MouseClick(object sender, MouseEventArgs e)
        {
            // Applies the handler at the click point, so a press and release with no MouseMove
            // between them still changes the color; once the handler has been cleared this does
            // nothing.
            if(performingHandler != null)
            {
                int x = e.Location.X - performingRectangle.X;
                int y = e.Location.Y - performingRectangle.Y;
                performingHandler(x, y);
            }
        }

        private void eyedrop_checkbox_Click(object sender, EventArgs e)
        {
            // Checked is forced on whatever state the click toggled it to; capture makes the form
            // receive moves and the release from anywhere on screen, and the current color is
            // saved for a right-click or lost-capture revert.
            eyedropstate = true;
            eyedrop_checkbox.Checked = true;
            this.Capture = true;
            eyedroptempColor = RGBColor;
        }

        private void ColorValueEditorDialog_MouseCaptureChanged(object sender, EventArgs e)
        {
            //中途被异常终止? 还原功能
            if(eyedropstate == true)
            {
                eyedropstate = false;
                eyedrop_checkbox.Checked = false;
                RGBColor = eyedroptempColor;
                HSVColor = ColorHelper.convertRGBtoHSV(RGBColor);
                string hex = ColorHelper.convertRGBtoHexString(RGBColor);
                updateTextBox(RGBColor, HSVColor, hex);
                invalidateColorControl();
                this.Invalidate();
            }

            // Losing capture also abandons any drag.
            if(performingHandler != null)
            {
                performingHandler = null;
            }
        }

        //贯彻“执行”与“  ”的方法-辅助函数

        void performHueDishChange(int x, int y)
        {
            //RGBColor会被getHSVCoordinate修改一个S值.
            FVector4 temp = HSVColor;
            // x and y are offsets inside the wheel used directly as sample points; for the
            // 140-pixel wheel centre and radius are both 70. Example: (140, 70) gives hue 0 and
            // sat 1. V and alpha in z and w are kept.
            float centerX = hueDishRectangle.Width / 2.0f;
            float centerY = hueDishRectangle.Height / 2.0f;
            float radius = centerX;
            getHSVCoordinate(x, y, centerX, centerY,radius,out temp.x, out temp.y);
            //已经改变为使用HSV_2_RGB进行纠正
            temp.y = clamp(temp.y, 0.0f, 1f);
            HSVColor = temp;
            RGBColor = ColorHelper.convertHSVtoRGB(temp);
            string hex = ColorHelper.convertRGBtoHexString(RGBColor);

            updateTextBox(RGBColor, HSVColor, hex);
            invalidateColorControl();
            this.Invalidate();
        }
        void performBrightnessChange(int x, int y)
        {
            //因为gdi特性 对氛围之外的值没有任何响应 处理边界情况
            x = clamp(x, 0, brightnessBarRectangle.Width);
            // With x clamped to 0..width, V runs from 0 to exactly 1 at the right edge and the
            // vertical offset is ignored. Example: x 80 on the 160-pixel bar gives V 0.5. Hue,
            // saturation and alpha are kept.
            FVector4 temp = HSVColor;
            temp.z = (float)x / (float)brightnessBarRectangle.Width;
            HSVColor = temp;
            RGBColor = ColorHelper.convertHSVtoRGB(temp);
            string hex = ColorHelper.convertRGBtoHexString(RGBColor);

            updateTextBox(RGBColor, HSVColor, hex);
            invalidateColorControl();
            this.Invalidate();
        }
        void performAlphaChange(int x, int y)
        {
            x = clamp(x, 0, alphaBarRectangle.Width);

            // Alpha is written to both RGBColor.a and HSVColor.w so the swatch and the balloon
            // agree; x 40 on the 160-pixel bar gives 0.25.
            FColor ncolor = RGBColor;
            FVector4 temp=HSVColor;
            ncolor.a = (float)x / (float)alphaBarRectangle.Width;
            temp.w = ncolor.a;

            RGBColor = ncolor;
            HSVColor = temp;
            string hex = ColorHelper.convertRGBtoHexString(ncolor);
            updateTextBox(RGBColor, HSVColor, hex);
            invalidateColorControl();
            this.Invalidate();
        }

        //吸色工具的工具
        public class GraphicsHelper
        {

            /// <summary>
            /// Copies the one screen pixel at pt, in screen coordinates, into a 1 by 1 bitmap and
            /// reads it back; both GDI+ objects are disposed before the color is returned.
            /// </summary>
            public static Color getColor(Point pt)
            {
                Bitmap bitmap = new Bitmap(1, 1);
                Graphics g = Graphics.FromImage(bitmap);

                g.CopyFromScreen(pt.X, pt.Y, 0, 0, bitmap.Size);
                Color col = bitmap.GetPixel(0, 0);
                g.Dispose();
                bitmap.Dispose();
                return col;
            }
        }
    }
}
