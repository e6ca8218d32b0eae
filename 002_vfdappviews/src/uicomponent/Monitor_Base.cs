/*
 * Base control for meter displays. It holds the current value, the min/max range, a unit text and
 * a string value, and repaints whenever one of them really changes. Subclasses react through
 * handleSetValue and handleSetValueStr, and draw in drawDisplay, which OnPaint calls after the
 * base painting. Setters compare with the stored value first, so repeated identical updates cause
 * no repaint and no handler call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace vfd.app.views.uicomponent
{
    public class Monitor_Base : UserControlBase
    {
        protected double maxValue { get; private set; }
        protected double minValue { get; private set; }
        protected double value { get; private set; }

        public string DisplayUnit { get; set; }

        /// <summary>
        /// 158x198 is the same size MonitorPanel is designed at; this class itself never reads
        /// these fields.
        /// </summary>
        protected int baseWidth = 158;
        protected int baseHeight = 198;

        public string _sValue;

        protected Size sizeCur;

        private System.ComponentModel.IContainer components;

        public Monitor_Base()
        {
            InitializeComponent();

            maxValue = 60;
            minValue = 0;
            // double.MinValue acts as a "no value yet" marker, so the first SetValue call with any
            // real number passes the inequality check and triggers a repaint.
            value = double.MinValue;
            DisplayUnit = "Hz";
            this.SizeChanged += new EventHandler(Monitor_Base_SizeChanged);

        }

        public void SetValueStr(string i_sValue)
        {
            if (_sValue != i_sValue)
            {
                _sValue = i_sValue;
                // Invalidate only queues a repaint, so the subclass handler still runs before
                // drawDisplay sees the new string.
                this.Invalidate();
                handleSetValueStr(_sValue);
            }
        }


        public void SetValue(double i_dValue)
        {
            if (value != i_dValue)
            {
                value = i_dValue;

                this.Invalidate();

                handleSetValue(value);
            }
        }

        public void SetMinMax(double i_dMin, double i_dMax)
        {
            // A range is accepted only when it differs from the current one and max is strictly
            // above min. For example, (100, 50) or (10, 10) is ignored silently and the old range
            // stays.
            if (maxValue != i_dMax || minValue != i_dMin)
            {
                if (i_dMax > i_dMin)
                {
                    maxValue = i_dMax;
                    minValue = i_dMin;
                    this.Invalidate();
                    // The unchanged value is handed to the subclass again so it can recompute its
                    // display against the new range.
                    handleSetValue(value);
                }
            }
        }

        protected virtual void handleSetValueStr(string v)
        {
            
        }

        protected virtual void handleSetValue(double v)
        {
            
        }

        void Monitor_Base_SizeChanged(object sender, EventArgs e)
        {
            // sizeCur starts as an empty size, so the first real resize always repaints; later
            // events with the same size are ignored.
            if (sizeCur != this.Size)
            {
                sizeCur = this.Size;
                this.Invalidate();
            }
        }

        protected virtual void drawDisplay(PaintEventArgs e)
        {

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            drawDisplay(e);
        }

        /// <summary>
        /// Rotates the image about its centre by angle degrees into a new bitmap of the same size.
        /// Corners that turn outside the original bounds are clipped; for example, at 90 degrees a
        /// 100x50 image loses the parts that fall outside 100x50. The caller owns the returned
        /// bitmap.
        /// </summary>
        protected Bitmap rotateImage(Image b, double angle)
        {
            Bitmap returnBitmap = new Bitmap(b.Width, b.Height);
            Graphics g = Graphics.FromImage(returnBitmap);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // Moving the origin to the centre, rotating and moving back makes the rotation pivot
            // on the image centre instead of the top-left corner.
            g.TranslateTransform((float)b.Width / 2, (float)b.Height / 2);
            g.RotateTransform((float)angle);
            g.TranslateTransform(-(float)b.Width / 2, -(float)b.Height / 2);
            g.DrawImage(b, new Point(0, 0));
            g.Dispose();

            return returnBitmap;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Monitor_Base";
            this.Size = new System.Drawing.Size(158, 158);
            this.ResumeLayout(false);
        }

    }
}
