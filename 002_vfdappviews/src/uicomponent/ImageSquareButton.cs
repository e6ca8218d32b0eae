/*
 * A button type that differs from ImageButton only by owning a component container, which it
 * disposes with the control. PageManager's makeup gives it bottom-centred, 7-point bold text with
 * 3-pixel padding.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace vfd.app.views.uicomponent
{
    public class ImageSquareButton : ImageButton
    {
        private IContainer components;

        public ImageSquareButton()
        {
            InitializeComponent();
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
            this.components = new System.ComponentModel.Container();
        }
    }
}
