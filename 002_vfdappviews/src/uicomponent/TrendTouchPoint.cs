using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace vfd.app.views.uicomponent
{
    /// <summary>
    /// A round indicator lamp: its background image (the picture behind it), then a filled circle
    /// in ForeColor, the lamp's current colour.
    /// </summary>
    public class TrendTouchPoint : Control
    {
        public TrendTouchPoint()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (null != BackgroundImage)
            {
                e.Graphics.DrawImage(BackgroundImage, ClientRectangle);
            }
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                e.Graphics.FillEllipse(brush, 0, 0, Width - 1, Height - 1);
            }
        }

        protected override void OnForeColorChanged(System.EventArgs e)
        {
            base.OnForeColorChanged(e);
            Invalidate();
        }
    }
}
