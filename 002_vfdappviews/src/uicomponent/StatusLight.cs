/*
 * Draws two filled ellipses, one in each given color, into bitmaps the size of the control, and
 * switches the PictureBox Image between them. The control owns both bitmaps and disposes them when
 * recolored or disposed.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace vfd.app.views.uicomponent
{
    public class StatusLight : PictureBox
    {
        // 이미지 객체
        private Bitmap _bOn,_bOff;

        // 디자이너에 설정될 컨테이너 객체
        private System.ComponentModel.IContainer components;

        #region 생성자 & 소멸자


        public static StatusLight GetStatusLight(Size i_size,Color i_On,Color i_Off)
        {
            StatusLight B = new StatusLight();
           
            // Size has to be set before SetColor, because _makeImg takes each bitmap's dimensions
            // from the control's current Size.
            B.Size = i_size;
            B.SetColor(i_On, i_Off);

            return B;
        }
        private  StatusLight()
        {
           
            
            InitializeComponent();

           
        }
        #endregion

        #region 이미지 관련 메소드


        public void SetColor(Color i_cOn,Color i_cOff)
        {
            Bitmap oldOn = _bOn, oldOff = _bOff;
            _bOn= _makeImg(i_cOn);
            _bOff= _makeImg(i_cOff);
            // A lamp already showing takes the new image before the old ones are let go.
            if (null != Image) ShowLight(Image == oldOn);
            if (null != oldOn) oldOn.Dispose();
            if (null != oldOff) oldOff.Dispose();
        }
        private Bitmap _makeImg(Color i_cOn)
        {
            Bitmap B;
            Graphics G;

            // A 20x20 control gives 20x20 bitmaps, with the ellipse filling DisplayRectangle and
            // the pixels outside it left transparent.
            B = new Bitmap(Size.Width, Size.Height);
            using (G = Graphics.FromImage(B))
            using (SolidBrush brush = new SolidBrush(i_cOn))
                G.FillEllipse(brush,DisplayRectangle);      
            return B;
            
        }
        #endregion

        #region 제어 메소드



        public void ShowLight(bool i_bShow)
        {
            this.Image	=	(i_bShow? _bOn: _bOff );
        }

        public bool LightStatus(Image i_imag)
        {
            // The test compares references, so only the current on bitmap counts as lit; an image
            // that was read before a later SetColor returns false.
            if (i_imag != _bOn) 
            {
                return false;
            }
            return true;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
                // Both bitmaps belong to this control, so they are released here along with the
                // designer container.
                if (null != _bOn) _bOn.Dispose();
                if (null != _bOff) _bOff.Dispose();
            }
            base.Dispose( disposing );
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
