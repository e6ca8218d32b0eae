/*
 * Loads every PNG of a folder, sorted by full path in ordinal order. A 100 ms timer advances a
 * frame counter and repaints, and OnPaint draws frame counter modulo count, centred. The timer
 * runs only while the control is visible and has frames; this is rechecked on each visibility
 * change and after each folder load.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace vfd.app.views.uicomponent
{
    /// <summary>
    /// Cycles the frames (*.png, in name order) of an image folder while visible; a missing
    /// folder shows nothing.
    /// </summary>
    public class WaitingAnimation : UserControlBase
    {
        private readonly List<Image> _frames = new List<Image>();
        private readonly Timer _timer = new Timer();
        private int _frame;

        public WaitingAnimation()
        {
            BackColor = Color.Transparent;
            _timer.Interval = 100;
            _timer.Tick += (sender, e) =>
            {
                // The counter only grows; the modulo in OnPaint wraps it, so with 12 frames, tick
                // 25 shows frame 1.
                _frame++;
                Invalidate();
            };
            VisibleChanged += (sender, e) => _timer.Enabled = Visible && 0 < _frames.Count;
            Disposed += (sender, e) => _timer.Dispose();
        }

        public void SetImageFolder(string i_sPath)
        {
            // Old frames are dropped before loading, so a missing folder leaves the animation
            // empty.
            _frames.Clear();
            if (Directory.Exists(i_sPath))
            {
                foreach (string file in Directory.GetFiles(i_sPath, "*.png").OrderBy(f => f))
                {
                    _frames.Add(Image.FromFile(file));
                }
            }
            _timer.Enabled = Visible && 0 < _frames.Count;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (0 < _frames.Count)
            {
                Image frame = _frames[_frame % _frames.Count];
                // Drawn at natural size; a frame larger than the control gets negative offsets and
                // is clipped evenly on both sides.
                e.Graphics.DrawImage(frame, (Width - frame.Width) / 2, (Height - frame.Height) / 2, frame.Width, frame.Height);
            }
        }
    }
}
