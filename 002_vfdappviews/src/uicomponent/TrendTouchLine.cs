/*
 * A narrow owner-drawn cursor. It stretches the optional background picture to fill, draws a white
 * square box at the top as wide as the control (ticked when checked), and a vertical centre line
 * from under the box to the bottom. Setting BKImage or Checked repaints. A mouse press inside the
 * box clears the tick and hides the control.
 */
using System.Drawing;
using System.Windows.Forms;

namespace vfd.app.views.uicomponent
{
    /// <summary>
    /// A measure cursor on the trend: the picture behind it, a vertical line in LineColor and a
    /// check box on top (CheckBoxSize high, above the plot); unchecking the box hides the cursor.
    /// </summary>
    public class TrendTouchLine : Control
    {
        private Image _bkImage;
        private bool _checked = true;

        public Image BKImage
        {
            set
            {
                _bkImage = value;
                Invalidate();
            }
        }

        public bool Checked
        {
            set
            {
                _checked = value;
                Invalidate();
            }
        }

        public Color LineColor { get; set; }

        /// <summary>
        /// The box is square with side Width; a 12-wide control has a 12×12 box, and its line runs
        /// at x 6 from y 12 down.
        /// </summary>
        public Size CheckBoxSize
        {
            get { return new Size(Width, Width); }
        }

        public TrendTouchLine()
        {
            // Double buffering with all painting in OnPaint, so background, box and line are drawn
            // in one pass without flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (null != _bkImage)
            {
                e.Graphics.DrawImage(_bkImage, 0, 0, Width, Height);
            }
            using (Pen pen = new Pen(LineColor))
            {
                // One pixel less than the size, so the right and bottom edges of the outline fall
                // inside the client area.
                Rectangle box = new Rectangle(0, 0, CheckBoxSize.Width - 1, CheckBoxSize.Height - 1);
                e.Graphics.FillRectangle(Brushes.White, box);
                e.Graphics.DrawRectangle(pen, box);
                if (_checked)
                {
                    // The tick is three points: the left middle, the bottom centre and the top
                    // right, each 2 px in from the edge.
                    e.Graphics.DrawLines(pen, new[] { new Point(2, box.Height / 2), new Point(box.Width / 2, box.Height - 2), new Point(box.Width - 2, 2) });
                }
                e.Graphics.DrawLine(pen, Width / 2, CheckBoxSize.Height, Width / 2, Height);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only presses inside the box area act. Once hidden, the control stays unchecked until
            // Checked is set again.
            if (e.Y < CheckBoxSize.Height)
            {
                Checked = false;
                Visible = false;
            }
        }
    }
}
