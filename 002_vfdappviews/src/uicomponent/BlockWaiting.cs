using System.Drawing;
using System.Windows.Forms;

namespace vfd.app.views.uicomponent
{
    /// <summary>
    /// The full-form "please wait" overlay: a snapshot of the form under a grey layer, with the
    /// waiting animation in the middle. Built before the page manager exists, so it does not use it.
    /// </summary>
    public class BlockWaiting : UserControlBase
    {
        private readonly WaitingAnimation _animation = new WaitingAnimation();

        /// <summary>The control that was on top when the overlay was shown (may be null).</summary>
        public Control ParentPage { get; set; }

        public BlockWaiting()
        {
            this.Block = true;
            BackgroundImageLayout = ImageLayout.None;
            _animation.Size = new Size(100, 100);
            _animation.Anchor = AnchorStyles.None;
            Controls.Add(_animation);
            SizeChanged += (sender, e) => _animation.Location = new Point((Width - _animation.Width) / 2, (Height - _animation.Height) / 2);
        }

        public void SetBackground(Bitmap i_bmp)
        {
            BackgroundImage = i_bmp;
        }

        /// <summary>The overlay's own image folder, the animation's frames.</summary>
        public void SetImageFolder(string i_sPath)
        {
            _animation.SetImageFolder(i_sPath);
        }
    }
}
