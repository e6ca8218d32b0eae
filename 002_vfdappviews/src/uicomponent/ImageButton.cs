/*
 * A Button that paints itself from four images, for normal, hover, pressed and disabled, and draws
 * its own text with a mnemonic underline. Images come from SetImages or from ReloadRes, which
 * loads "<base>_n.png", "_p", "_h" and "_d". Any state file that is missing falls back to "_n".
 * The mouse and enabled-state handlers swap BackgroundImage among the four, and ReloadRes attaches
 * them once. The base button drawing is replaced because both paint overrides go straight to
 * drawUnderline.
 */
#region using area
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Drawing2D;

#endregion //using area

namespace vfd.app.views.uicomponent {
    public class ImageButton : Button {
		#region
		/// <summary>
		/// Keys into _dicImgs. es_H shows on hover, es_P on mouse down, es_D while disabled, and
		/// es_N otherwise.
		/// </summary>
		private enum EStatus{
			es_N,
			es_H,
			es_P,
			es_D
		}
		#endregion //Enum
		#region 屬性
		/// <summary>
		/// 路徑可以只有base name，實際使用看ImageMode是Path還是Image
		/// </summary>
		public eResizeMode ResizeMode { get; set; }
		public eImageMode ImageMode { get; set; }
		/// <summary>
		/// drawUnderline overwrites this with ForeColor on every paint, so the enabled text colour
		/// follows ForeColor. Disabled text is black.
		/// </summary>
		public Color EnableColor { get; set; }
		#endregion //屬性
		
		#region 欄位
		private String _sImgPath;
		private Dictionary<EStatus, Image> _dicImgs = new Dictionary<EStatus, Image>();
		/// <summary>
		/// Makes sure the four handlers are attached only once. Repeated ReloadRes calls would
		/// otherwise run each handler several times.
		/// </summary>
		private bool _bAddEvent;
		#endregion //欄位

		#region 建構
        public ImageButton() {
            InitializeComponent();
            this.ImageMode = eImageMode.em_Path;
            this.ResizeMode = eResizeMode.erm_Image;
            this.Text = "NO Assign";
            this.FlatAppearance.BorderSize = 0;
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        }
		#endregion //建構


        #region 方法
        /// <summary>
        /// Any state left null reuses the normal image, and the button takes the normal image's
        /// size. SetImages does not attach the state handlers, so ReloadRes must run to get hover
        /// and press switching.
        /// </summary>
        public void SetImages(Image i_iN, Image i_iP = null, Image i_iH = null, Image i_iD = null) {
			this._dicImgs.Clear();
			this._dicImgs.Add(EStatus.es_N, i_iN);
			this._dicImgs.Add(EStatus.es_P, (null != i_iP) ? i_iP : i_iN);
			this._dicImgs.Add(EStatus.es_H, (null != i_iH) ? i_iH : i_iN);
			this._dicImgs.Add(EStatus.es_D, (null != i_iD) ? i_iD : i_iN);
            this.Size = i_iN.Size;
        }

        public void ReloadRes(String i_sPath) {
            _sImgPath = i_sPath;

            // A set, so an image that fills several states is disposed only once.
            HashSet<Image> hsOld = new HashSet<Image>();
            if (eImageMode.em_Path == ImageMode) {
                hsOld.UnionWith(_dicImgs.Values);
                _dicImgs.Clear();
                // Each state passes "_n" as its fallback, so only the normal file is required; a
                // missing "_n" throws.
                _dicImgs.Add(EStatus.es_N, _resizeImage(i_sPath + "_n.png", i_sPath + "_n.png", this));
                _dicImgs.Add(EStatus.es_P, _resizeImage(i_sPath + "_p.png", i_sPath + "_n.png", this));
                _dicImgs.Add(EStatus.es_H, _resizeImage(i_sPath + "_h.png", i_sPath + "_n.png", this));
                // In erm_Image mode each load resizes the button, so the disabled image, loaded
                // last, sets the final size.
                _dicImgs.Add(EStatus.es_D, _resizeImage(i_sPath + "_d.png", i_sPath + "_n.png", this));
            }

            if (!_bAddEvent) {
                this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ImageButton_MouseDown);
                this.MouseHover += new System.EventHandler(this.ImageButton_MouseHover);
                this.MouseLeave += new System.EventHandler(this.ImageButton_MouseLeave);
                this.EnabledChanged += new System.EventHandler(this.ImageButton_EnabledChanged);
                this._bAddEvent = true;
            }
			// Needs es_N and es_D entries. In em_Image mode, SetImages must have run first or this
			// lookup throws KeyNotFoundException. Switching BackgroundImage before the old images
			// are disposed keeps the button from holding a disposed image.
			this.BackgroundImage = (this.Enabled) ? this._dicImgs[EStatus.es_N] : this._dicImgs[EStatus.es_D];
            // The images an earlier call loaded from files are let go once replaced.
            foreach (Image iOld in hsOld) {
                iOld.Dispose();
            }
        }
		#endregion //使用方法
		
		#region 事件
        private void ImageButton_EnabledChanged(object sender, EventArgs e) {
			this.BackgroundImage = (this.Enabled) ? this._dicImgs[EStatus.es_N] : this._dicImgs[EStatus.es_D];
        }

        /// <summary>
        /// While disabled, leave and hover do nothing, so the disabled image stays.
        /// </summary>
        private void ImageButton_MouseLeave(object sender, EventArgs e) {
            if (this.Enabled) {
				this.BackgroundImage = this._dicImgs[EStatus.es_N];
                this.Cursor = Cursors.Default;
            }
        }

        private void ImageButton_MouseHover(object sender, EventArgs e) {
            if (this.Enabled) {
                this.BackgroundImage = this._dicImgs[EStatus.es_H];
                this.Cursor = Cursors.Hand;
            }
        }

        private void ImageButton_MouseDown(object sender, MouseEventArgs e) {
            if (this.Enabled) {
                this.BackgroundImage = this._dicImgs[EStatus.es_P];
            }
        }
        #endregion // 事件

		#region 方法
		/// <summary>
		/// Uses i_sPath when that file exists, then i_sDefaultPath, and otherwise throws with "No "
		/// plus the requested path. In erm_Image mode the file is returned as loaded and the button
		/// takes its size. In erm_Button mode it is scaled into a bitmap the size of the button: a
		/// 200×80 file on a 100×40 button draws at half scale.
		/// </summary>
		private Image _resizeImage(String i_sPath, String i_sDefaultPath, System.Windows.Forms.Button i_btnTest) {
			String sPath = null;
			Image iResult = null;

            if (File.Exists(i_sPath)) {
                sPath = i_sPath;
            } else if (File.Exists(i_sDefaultPath)) {
                sPath = i_sDefaultPath;
            } else {
                throw new Exception(String.Format("No {0}", i_sPath));
            }

			if (eResizeMode.erm_Image == ResizeMode) {
				if (null != sPath) {
					// Image.FromFile keeps the file open until the image is disposed, which
					// happens when ReloadRes replaces it.
					iResult = Image.FromFile(sPath);
					i_btnTest.Size = iResult.Size;
				}
			} else {
				iResult = new Bitmap(this.Size.Width, this.Size.Height);
                using (Image iTest = Image.FromFile(sPath))
                using (Graphics gr = Graphics.FromImage(iResult)) {
                    gr.SmoothingMode = SmoothingMode.AntiAlias;
                    gr.DrawImage(iTest, new RectangleF(0, 0, this.Size.Width, this.Size.Height), new RectangleF(0, 0, iTest.Width, iTest.Height), GraphicsUnit.Pixel);
                }
			}

			return iResult;
		}

        #region Draw
        protected override void OnPaint(PaintEventArgs e) {
            this.drawUnderline(e.Graphics);
        }

        protected override void OnPaintBackground(PaintEventArgs e) {
            this.drawUnderline(e.Graphics);
        }

        /// <summary>
        /// Stretches BackgroundImage over the whole button, or fills light gray when there is none.
        /// It then draws the text with its first '&amp;' removed and underlines the character that
        /// followed it. "Sa&amp;ve" is drawn as "Save" with a line under "v", spanning width("Sa")
        /// to width("Sav"). Only the first '&amp;' is removed.
        /// </summary>
        protected void drawUnderline(Graphics g) {
            this.EnableColor = this.ForeColor;

            if (null != this.BackgroundImage) {
                g.DrawImage(this.BackgroundImage, new RectangleF(0, 0, this.Width, this.Height), new RectangleF(0, 0, this.BackgroundImage.Width, this.BackgroundImage.Height), GraphicsUnit.Pixel);
            } else {
                using (SolidBrush brBack = new SolidBrush(Color.LightGray))
                    g.FillRectangle(brBack, this.ClientRectangle);
            }

            PointF pStart = new PointF();
            pStart.X = 0; pStart.Y = 0;
            Color cResult = (this.Enabled) ? EnableColor : Color.Black;
            int iUnderLinePos = this.Text.IndexOf('&');
            String sDraw = this.Text;

            if (-1 != iUnderLinePos) {
                sDraw = this.Text.Substring(0, iUnderLinePos) + this.Text.Substring(iUnderLinePos + 1);
            }

            SizeF szF = g.MeasureString(sDraw, this.Font);
            // BottomLeft, MiddleRight, BottomCenter and MiddleCenter are placed explicitly. Any
            // other alignment is centred like MiddleCenter and logged to the console. For
            // MiddleCenter with a height of 40, a text height of 14 and no padding, Y = (40 − 14)
            // / 2 = 13.
            switch (this.TextAlign) {
                case ContentAlignment.BottomLeft:
                    pStart.X = this.Padding.Left;
                    pStart.Y = this.Height - this.Padding.Bottom - szF.Height;
                    break;
                case ContentAlignment.MiddleRight: {
                        SizeF szF1 = g.MeasureString(sDraw, this.Font);
                        pStart.X = this.Width - this.Padding.Right - szF1.Width;
                        pStart.Y = ((float)this.Height - szF.Height) / 2;
                        break;
                    }

                case ContentAlignment.BottomCenter: {
                        SizeF szF2 = g.MeasureString(sDraw, this.Font);
                        pStart.X = (this.Width - szF2.Width) / 2;
                        pStart.Y = this.Height - szF.Height - this.Padding.Bottom;
                        break;
                    }

                case ContentAlignment.MiddleCenter: {
                        SizeF szF2 = g.MeasureString(sDraw, this.Font);
                        pStart.X = (this.Width - szF2.Width) / 2;
                        pStart.Y = ((float)this.Height - szF.Height) / 2 - this.Padding.Bottom;
                        break;
                    }

                default: {// 置中
                        Console.WriteLine(this.TextAlign);
                        SizeF szF2 = g.MeasureString(sDraw, this.Font);
                        pStart.X = (this.Width - szF2.Width) / 2;
                        pStart.Y = ((float)this.Height - szF.Height) / 2 - this.Padding.Bottom;
                        break;
                    }
            }

            using (SolidBrush brText = new SolidBrush(cResult))
            using (Pen penText = new Pen(cResult)) {
                if (-1 == iUnderLinePos) {
                    g.DrawString(sDraw, this.Font, brText, pStart);
                } else {
                    g.DrawString(sDraw, this.Font, brText, pStart);

                    // Moves the underline about 2 pixels so it sits just inside the measured text
                    // box.
                    float fDelta = 1.9995f;

                    // At index 0 there is no prefix to measure, so the underline width is
                    // width(whole) − width(rest without the first character).
                    if (0 == iUnderLinePos) {// 底線在最左邊
                        SizeF szChar = g.MeasureString(sDraw, this.Font);
                        SizeF szRestStr = g.MeasureString(sDraw.Substring(1), this.Font);
                        g.DrawLine(penText, new PointF(pStart.X + fDelta, pStart.Y + szChar.Height - fDelta), new PointF(pStart.X + fDelta + (szChar.Width - szRestStr.Width), pStart.Y + szChar.Height - fDelta));
                    } else {
                        SizeF szOriStr = g.MeasureString(sDraw.Substring(0, iUnderLinePos), this.Font);
                        SizeF szStr = g.MeasureString(sDraw.Substring(0, iUnderLinePos + 1), this.Font);
                        g.DrawLine(penText, new PointF(pStart.X + szOriStr.Width - fDelta, pStart.Y + szOriStr.Height - fDelta), new PointF(pStart.X + szStr.Width - fDelta, pStart.Y + szOriStr.Height - fDelta));
                    }
                }
            }
		}
        #endregion // Draw
		#endregion //方法
	    
		#region Window埴式Code
		#region property
		/// <summary>
		/// Stops focus rectangles from being requested for this button.
		/// </summary>
		protected override bool ShowFocusCues { get { return false; } }

		#endregion //property

        #region 元件設計工具產生的程式碼
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The constructor later sets FlatStyle to Flat, which overrides the System value set here.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // ImageButton
            // 
            this.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ResumeLayout(false);

        }
        #region Enum
        /// <summary>
        /// em_Path makes ReloadRes load state images from files. em_Image leaves the dictionary to
        /// SetImages.
        /// </summary>
        public enum eImageMode:int {
            em_Path,
            em_Image
        }

        /// <summary>
        /// erm_Image sizes the button to each loaded image. erm_Button scales the images to the
        /// button's current size.
        /// </summary>
        public enum eResizeMode:int {
            erm_Image,
            erm_Button
        }
        #endregion // Enum
        #endregion //元件設計工具產生的程式碼
        
		#endregion //Window埴式Code
	}
}
