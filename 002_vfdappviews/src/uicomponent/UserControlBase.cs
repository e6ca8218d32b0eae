/*
 * Serves as the base user control for the views' custom components. It holds the shared
 * PageManager and offers overridable hot-key and post-setup hooks that do nothing by default. When
 * Block is set, it paints a translucent gray overlay over the area being repainted after both the
 * background and foreground passes.
 */
using System.Windows.Forms;
using vfd.app.views.uicomponent;
using System.ComponentModel;
using System.Drawing;

namespace vfd.app.views.uicomponent
{
    /// <summary>
    /// 共通之Component基底.
    /// 主要是為了畫Block時用的.
    /// </summary>
    public class UserControlBase : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// page manager.
        /// </summary>
        protected PageManager pmMgr = PageManager.GetPageManagerInst(null, -1);

        /// <summary>
        /// supper for click outer area.
        /// </summary>
        public bool SupportClickLeave { get; set; }

        /// <summary>
        /// 畫outer area.
        /// </summary>
        public bool Block { get; set; }
        
        /// <summary>
        /// InitializeComponent sets Font scaling first, and assigning Dpi afterwards overrides it,
        /// so this order decides the final mode.
        /// </summary>
        public UserControlBase()
        {
            InitializeComponent();
            Block = false;
            SupportClickLeave = false;

            //避免有特殊的scale
            AutoScaleMode = AutoScaleMode.Dpi;
        }

        /// <summary>
        /// 共通之熱鍵處理.
        /// 當 form's property 的 KeyPreview 為 True 時，form的keydown事件會先傳送至 此.
        /// derived class 可在此 override 以進行細部處理.
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns>True：任要處理，不需要往下傳。False：需使用預設機制向下傳遞。</returns>
        public virtual bool HandleHotKey(Keys keyData)
        {
            // The base never handles a key, so keys fall through unless a derived control
            // overrides this.
            return false;
        }

        /// <summary>
        /// 繪製後加上Block遮罩
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            drawBlock(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            drawBlock(e);
        }

        /// <summary>
        /// Alpha 125 of 255 gives about 49% gray over e.ClipRectangle, the region being repainted,
        /// drawn after the base paint so it sits on top of the content.
        /// </summary>
        protected void drawBlock(PaintEventArgs e)
        {
            if (Block)
            {
                var transparentGray = Color.FromArgb(125,128,128,128);
                using (SolidBrush brush = new SolidBrush(transparentGray))
                    e.Graphics.FillRectangle(brush, e.ClipRectangle);
            }
        }

        public virtual void AfterMakeup()
        {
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
            this.DoubleBuffered = true;
            this.Name = "UserControlBase";
            this.ResumeLayout(false);
        }
    }
}
