/*
 * Draws a vertical ruler that scrolls so the current value sits on a blue line across the middle,
 * between two red pointer triangles. The ruler is painted once into a tall bitmap covering 90
 * units around the value, in segments of 5, with a labelled long tick at each segment. Each paint
 * copies out the window of 30 units centred on the value. The bitmap is rebuilt only when the
 * control size changes or the value comes within 15 units of either end of the cached range.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace vfd.app.views.uicomponent
{
    public class Monitor_SlidingScale : Monitor_Base
    {
        /// <summary>
        /// cacheRulerUnit matches the 18 segments of 5 units drawn into the bitmap;
        /// displayRulerUnit is how many units fill the control's height.
        /// </summary>
        const int cacheRulerUnit = 90;
        const int displayRulerUnit = 30;
        const int numUnitOfASegment = 5;
        const int paddingY = 4;
        int leftIconWidth = 10;
        /// <summary>
        /// Starting at float.MinValue makes the first range test call for a build.
        /// </summary>
        private double _rulerMaxValueCur = float.MinValue;
        private double _rulerMinValueCur = float.MinValue;
        public Monitor_SlidingScale()
        {
            InitializeComponent();
            // Red triangle pointing right, toward the ruler; the right-hand pointer is this image
            // turned by 180 degrees.
            Bitmap bm = new Bitmap(leftIconWidth, leftIconWidth);
            Graphics g = Graphics.FromImage(bm);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            PointF[] aPolygon = new PointF[]{
            new PointF(0,0),
            new PointF(bm.Width,bm.Height/2),
            new PointF(0,bm.Height)
            };
            g.FillPolygon(new SolidBrush(Color.Red), aPolygon);
            _leftIcon = bm;
            _rightIcon = rotateImage(_leftIcon, 180);
        }
        private Image _leftIcon;
        private Image _rightIcon;
        private Image _Ruler;
        private Size _displayRulerSize, _drawSize;
        protected override void drawDisplay(PaintEventArgs e)
        {
            try
            {
                // For example, a ruler built at value 42 spans -5 to 85, so it is rebuilt once the
                // value goes above 70 or below 10.
                if ((value + 15 > _rulerMaxValueCur) || (value - 15 < _rulerMinValueCur) || (null == _Ruler) || (_drawSize != sizeCur))
                {
                    _drawSize = sizeCur;
                    _displayRulerSize.Width = Width - _leftIcon.Width * 2;
                    _displayRulerSize.Height = this.Height;
                    Font font0 = new Font("微軟正黑體", 9, FontStyle.Bold, GraphicsUnit.Pixel);
                    // Pixels per unit; a height of 198 gives 6.6.
                    float fVRatio = this.Height / (float)displayRulerUnit;
                    // Nearest segment index to the value: 42 / 5 = 8.4 rounds to 8, so the ruler
                    // runs from segment -1 to segment 17.
                    int i_nRealStart = (int)Math.Round((float)value / numUnitOfASegment, MidpointRounding.AwayFromZero);
                    Pen x0 = new Pen(new SolidBrush(Color.FromArgb(255, 0, 0, 0)));
                    Pen x1 = new Pen(new SolidBrush(Color.FromArgb(255, 179, 179, 179)));
                    x0.Width = x1.Width = 2;
                    int nLineNumber = 18;
                    int nHalfOfLine = nLineNumber / 2;
                    int nStart = i_nRealStart - nHalfOfLine;
                    int nEnd = nStart + nLineNumber;
                    _rulerMaxValueCur = (nEnd * numUnitOfASegment);
                    _rulerMinValueCur = (nStart * numUnitOfASegment);
                    // 18 segments of 5 units at 6.6 pixels each make a bitmap 594 pixels tall.
                    _Ruler = new Bitmap(_displayRulerSize.Width, (int)(nLineNumber * numUnitOfASegment * fVRatio));
                    Graphics g0 = Graphics.FromImage(_Ruler);
                    g0.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    g0.FillRectangle(new SolidBrush(Color.White), new Rectangle(0, 0, _Ruler.Width, _Ruler.Height));
                    StringFormat format = new StringFormat();
                    format.Alignment = StringAlignment.Center;

                    // Row i lies i units below the top and stands for _rulerMaxValueCur - i, so
                    // values fall going down. Every fifth row gets a long black tick and a red
                    // label; the rest get a shorter grey tick.
                    for (int i = 0; i < cacheRulerUnit; i++)
                    {
                        if (0 == i % numUnitOfASegment)
                        {
                            g0.DrawLine(x0, new PointF(_Ruler.Width / 4, i * fVRatio), new PointF(_Ruler.Width * 3 / 4, i * fVRatio));
                            g0.DrawString(string.Format("{0:0}", _rulerMaxValueCur - i), font0, new SolidBrush(Color.Red), new RectangleF(_Ruler.Width * 7 / 9, i * fVRatio - 8, 30, 12), format);
                        }
                        else
                        {
                            g0.DrawLine(x1, new PointF(_Ruler.Width / 3, i * fVRatio), new PointF(_Ruler.Width * 2 / 3, i * fVRatio));
                        }
                    }
                }
                Graphics g = e.Graphics;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.Clear(Color.FromArgb(255, 102, 102, 102));
                float fRatioV = this.Height / (float)displayRulerUnit;
                // Source top that brings the value's row to mid-height: at value 42, (85 - 42) *
                // 6.6 - 99 = 184.8.
                double fVOffset = (_rulerMaxValueCur - value) * fRatioV - (_displayRulerSize.Height / 2);
                // The ruler is placed between the two pointers and trimmed by paddingY at top and
                // bottom.
                g.DrawImage(_Ruler,
                    new Rectangle(_leftIcon.Width, paddingY, _displayRulerSize.Width, _displayRulerSize.Height - 2 * paddingY),
                    new RectangleF()
                    {
                        X = 0,
                        Y = (float)fVOffset,
                        Width = _displayRulerSize.Width,
                        Height = _displayRulerSize.Height
                    },
                    GraphicsUnit.Pixel);
                // Both pointers are centred vertically, on the blue line drawn last.
                g.DrawImage(_leftIcon,
                    new Rectangle(0, (this.Height - _leftIcon.Height) / 2, _leftIcon.Width, _leftIcon.Height),
                    new RectangleF()
                    {
                        X = 0,
                        Y = 0,
                        Width = _leftIcon.Width,
                        Height = _leftIcon.Height
                    }, GraphicsUnit.Pixel);
                g.DrawImage(_rightIcon,
                    new Rectangle(Width - _rightIcon.Width, (this.Height - _rightIcon.Height) / 2, _rightIcon.Width, _rightIcon.Height),
                    new RectangleF()
                    {
                        X = 0,
                        Y = 0,
                        Width = _rightIcon.Width,
                        Height = _rightIcon.Height
                    }, GraphicsUnit.Pixel);
                using (Pen x2 = new Pen(Color.FromArgb(255, 0, 113, 188)))
                {
                    x2.Width = 3;
                    g.DrawLine(x2, new Point(_leftIcon.Width, this.Height / 2), new Point(Width - _leftIcon.Width, Height / 2));
                }
            }
            catch (Exception)
            {

            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Monitor_SlidingScale
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "Monitor_SlidingScale";
            this.Size = new System.Drawing.Size(158, 198);
            this.ResumeLayout(false);

        }


        #endregion
    }
}
