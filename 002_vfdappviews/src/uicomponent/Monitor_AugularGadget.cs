/*
 * Draws a round dial gauge whose needle points at the current value across a 300-degree sweep. The
 * dial face, with its ticks and eleven labels from minValue to maxValue, is rendered once into a
 * bitmap, and so is the upright needle. drawDisplay rebuilds both only when the range or the
 * control size changes. Each paint clears the background, copies the face into a square as wide as
 * the control and centred vertically, then draws a copy of the needle turned by _calculateAngle,
 * which clamps the value into range.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace vfd.app.views.uicomponent
{
    public class Monitor_AugularGadget : Monitor_Base
    {
        //-150 - 150
        double _dMinCur;
        /// <summary>
        /// Together with _dMinCur and _dMaxCur, records the size and range the cached images were
        /// drawn for; a mismatch with the current ones triggers a rebuild.
        /// </summary>
        private Size _sizeCur;
        private int _baseBoardThick = 4;
        /// <summary>
        /// The tick loop turns another 3 degrees before drawing each tick, so the first tick lands
        /// at -150 and the last at +150, the same sweep _calculateAngle uses.
        /// </summary>
        private int _nStartAngle = -153;
        /// <summary>
        /// Eleven labels give ten intervals of 30 degrees across the 300-degree sweep, one label on
        /// each long tick.
        /// </summary>
        private int _nSegment = 11;
        private double _dMaxCur = 60;
        public Monitor_AugularGadget()
        {
            InitializeComponent();
        }

        private Image _Hand;
        private Image _Board;
        protected override void drawDisplay(PaintEventArgs e)
        {
            // A null image covers the first paint; the other tests catch a changed range or size.
            if ((null == _Board) || (null == _Hand) ||
               _dMaxCur != maxValue || _dMinCur != minValue || _sizeCur != sizeCur)
            {
                _dMaxCur = maxValue;
                _dMinCur = minValue;
                _sizeCur = sizeCur;
                // Scale from the base design to the current width; fWidth and fHeight below come
                // back to about Width, so the face fills the square bitmap.
                float fDrawRatioWidth = (float)Width / (float)baseWidth;
                float pX = _baseBoardThick * fDrawRatioWidth;

                if (null != _Board) _Board.Dispose();
                this._Board = new Bitmap(this.Size.Width, this.Size.Width);
                Graphics g = Graphics.FromImage(_Board);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                float fWidth = (float)(baseWidth * fDrawRatioWidth);
                float fHeight = (float)(baseWidth * fDrawRatioWidth);
                {
                    g.Clear(Color.FromArgb(255, 196, 214, 229));
                    g.FillEllipse(new SolidBrush(Color.FromArgb(255, 77, 77, 77)), new RectangleF(0, 0, fWidth, fHeight));
                    g.FillEllipse(new SolidBrush(Color.FromArgb(255, 255, 255, 255)), new RectangleF(pX, pX, (fWidth - 2 * pX), (fHeight - 2 * pX)));
                }
                {   //draw center
                    float fDisc = 15 * fDrawRatioWidth;
                    g.FillEllipse(new SolidBrush(Color.Yellow), new RectangleF((fWidth - fDisc) / 2.0f, (fHeight - fDisc) / 2.0f, fDisc, fDisc));
                    float fCent = 10 * fDrawRatioWidth;
                    g.FillEllipse(new SolidBrush(Color.Red), new RectangleF((fWidth - fCent) / 2.0f, (fHeight - fCent) / 2.0f, fCent, fCent));
                }
                {   //draw lines
                    Pen p0 = new Pen(new SolidBrush(Color.FromArgb(255, 77, 77, 77)));
                    p0.Width = 2;
                    Pen p1 = new Pen(new SolidBrush(Color.FromArgb(255, 0, 122, 195)));
                    p1.Width = 1;
                    // Each rotation is done about the bitmap centre by moving the origin there and
                    // back again. The transforms accumulate, so every pass of the loop below
                    // advances the previous angle by 3 degrees.
                    g.TranslateTransform(_Board.Width / 2f, _Board.Height / 2f);
                    g.RotateTransform(_nStartAngle);
                    g.TranslateTransform(-_Board.Width / 2f, -_Board.Height / 2f);
                    // i runs 0, 3, ... 300, giving 101 ticks; the i values 0, 30, ... 300 draw the
                    // eleven long, heavier ticks that line up with the labels.
                    for (int i = 0; i < (360 - 57); i += 3)
                    {
                        g.TranslateTransform(_Board.Width / 2f, _Board.Height / 2f);
                        g.RotateTransform(3);
                        g.TranslateTransform(-_Board.Width / 2f, -_Board.Height / 2f);
                        // pX already follows the width, so the ticks scale with it once.
                        if ((i % 30) == 0)
                            g.DrawLine(p0, (float)(baseWidth * fDrawRatioWidth) / 2, pX, fWidth / 2, (float)(pX * 2.5));
                        else
                            g.DrawLine(p1, (float)(baseWidth * fDrawRatioWidth) / 2, pX, fWidth / 2, pX * 2.0f);
                    }
                }

                // Labels are placed by trigonometry, so the rotation must be cleared first.
                g.ResetTransform();
                // Label step; for example min 0 and max 60 give 6, so the labels read 0, 6, ...
                // 60.
                double fUnit = (maxValue - minValue) / (double)(_nSegment - 1);
                double fRadius = _Board.Width / 2;
                Font lb = new Font("微軟正黑體", 10);
                double fVal = minValue;

                for (int i = 0; i < _nSegment; i++)
                {
                    // Screen angles grow clockwise with y pointing down, so 120 degrees is the
                    // -150 tick position and i = 10 gives 420, the +150 one.
                    double fRad = Math.PI * (i * 30 + 120) / 180.0;
                    double fVX = (fRadius - pX * 7) * Math.Cos(fRad) + fRadius;
                    double fVY = (fRadius - pX * 7) * Math.Sin(fRad) + fRadius;
                    StringFormat format = new StringFormat();
                    format.Alignment = StringAlignment.Center;

                    // The last label shows maxValue itself, because adding fUnit repeatedly can
                    // leave fVal slightly off.
                    string sValue = string.Format("{0:0}", ((i == (_nSegment - 1)) ? maxValue : Math.Round(fVal, MidpointRounding.AwayFromZero)));
                    SizeF tM = g.MeasureString(sValue, lb);
                    g.DrawString(sValue, lb, new SolidBrush(Color.Black), new RectangleF(new PointF((float)(fVX - tM.Width / 2), (float)(fVY - tM.Height / 2)), tM), format);
                    fVal += fUnit;
                }

                {//draw hand
                    float fHandThick = 2 * fDrawRatioWidth;
                    if (null != _Hand) _Hand.Dispose();
                    _Hand = new Bitmap((int)fWidth, (int)fHeight);
                    // Tip at top centre and base at the bitmap centre, so the needle pivots on the
                    // same point as the dial's centre disc.
                    PointF[] aHand = new PointF[] { 
                    new PointF(_Hand.Width/2,0),  
                    new PointF(_Hand.Width/2-fHandThick,_Hand.Height/2),  
                    new PointF(_Hand.Width/2+fHandThick,_Hand.Height/2)};
                    Graphics gg = Graphics.FromImage(_Hand);
                    gg.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    gg.FillPolygon(
                        new SolidBrush(Color.FromArgb(255, 255, 0, 0)),
                        aHand);
                }
            }

            Graphics g2 = e.Graphics;
            g2.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g2.Clear(Color.FromArgb(255, 196, 214, 229));
            // Centres the square dial vertically when the control is taller than it is wide; at
            // 158 by 198 the offset is 20.
            int nOffsetY = (Height - Width) / 2;
            if (nOffsetY < 0) nOffsetY = 0;
            g2.DrawImage(_Board,
                new RectangleF(0, nOffsetY, Width, Width),
                new RectangleF(0, 0, Width, Width),
                GraphicsUnit.Pixel);

            // The turned copy is made anew on each paint and disposed of once it has been drawn.
            using (Image hand = rotateImage(_Hand, _calculateAngle(value)))
            g2.DrawImage(hand,
               new RectangleF(0, nOffsetY, Width, Width),
               new RectangleF(0, 0, Width, Width),
               GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Clamps the value into minValue..maxValue and maps it linearly onto -150..+150 degrees.
        /// With min 0 and max 60, a value of 30 gives 0 (straight up), and 75 is clamped to 60,
        /// giving 150.
        /// </summary>
        private double _calculateAngle(double value)
        {
            double fVal = value;
            if (fVal < minValue) fVal = minValue;
            else if (fVal > maxValue) fVal = maxValue;
            return -150 + 300 * (fVal - minValue) / (maxValue - minValue);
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
            // Monitor_AugularGadget
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Monitor_AugularGadget";
            this.Size = new System.Drawing.Size(158, 198);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
