/*
 * Shows a value as a row of seven-segment digits, with lit '+' and '-' labels giving its sign. The
 * control lays out the digit array and the two labels in proportion to its own size. It redoes
 * that layout on each resize and each time it is shown. For each new value it chooses which sign
 * label to light and then passes the value on to the array.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace vfd.app.views.uicomponent
{
    public class Monitor_LCD : Monitor_Base
    {
        private int paddingX = 5;
        /// <summary>
        /// Number of digit cells; the layout splits the width into this many columns plus one more
        /// for the sign labels.
        /// </summary>
        private int nNumOfDigit = 6;
        private Color _FontColor = Color.Red;
        public Color _FontDarkColor = Color.DarkRed;
        public Monitor_LCD()
        {
            InitializeComponent();
            // These colours replace the field defaults before being handed to the digit array.
            _FontColor = Color.FromArgb(255, 30, 220, 0);
            _FontDarkColor = Color.FromArgb(255, 78, 104, 63);
            sevebSegmentArray1.SetFontColor(_FontColor);
            sevebSegmentArray1.SetFontDarkColor(_FontDarkColor);
            this.Visible = false;
            this.SizeChanged += new EventHandler(Monitor_LCD_SizeChanged);
            this.VisibleChanged += new EventHandler(Monitor_LCD_VisibleChanged);
            SetValue(minValue);
        }

        /// <summary>
        /// Showing the control reruns the full layout, so the digits are sized for whatever size
        /// the control has by then.
        /// </summary>
        void Monitor_LCD_VisibleChanged(object sender, EventArgs e)
        {
            Monitor_LCD_SizeChanged(null, null);
        }

        void Monitor_LCD_SizeChanged(object sender, EventArgs e)
        {
            {
                // The width is divided with integers before it becomes a float. At 158 by 198,
                // (158 - 10) / 7 = 21, the digits are 79 high and sit 59 from the top, and the
                // array starts at x 26 and is 126 wide.
                float fWidth = (this.Width - paddingX * 2) / (nNumOfDigit + 1);
                int nHeight = this.Height * 2 / 5;
                int nTop = (this.Height - nHeight) / 2;
                {
                    sevebSegmentArray1.Location = new Point((int)(paddingX + (1 * fWidth)), nTop);
                    sevebSegmentArray1.Size = new Size((int)(fWidth * nNumOfDigit), nHeight);
                    sevebSegmentArray1.SetFontColor(_FontColor);
                    sevebSegmentArray1.SetFontDarkColor(_FontDarkColor);
                    label1.Location = new Point(paddingX, nTop);
                    // The minus label sits half the array's height below the plus label.
                    label2.Location = new Point(paddingX, label1.Location.Y + sevebSegmentArray1.Height / 2);
                    // The rebuilt digits and the sign labels show the current value again.
                    handleSetValue(value);
                }
            }
        }

        protected override void handleSetValue(double i_dValue)
        {
            // Plus is lit only above zero and minus only below it; zero leaves both dark.
            label1.ForeColor = (0 < i_dValue) ? _FontColor : _FontDarkColor;
            label2.ForeColor = (0 > i_dValue) ? _FontColor : _FontDarkColor;
            // The array shows only the magnitude, so the sign is carried by the labels alone.
            sevebSegmentArray1.SetValue(i_dValue);
        }

        /// <summary>
        /// The digit array rebuilds its cells at once; this layout's columns follow on the next
        /// resize.
        /// </summary>
        public void SetNumOfDigit(int i_n)
        {
            sevebSegmentArray1.SetNumOfDigit(i_n);
            this.nNumOfDigit = i_n;
        }

        /// <summary>
        /// Stored as well as passed on, because each layout pass hands the stored colours to the
        /// array again.
        /// </summary>
        public void SetFontColor(Color i)
        {
            this._FontColor = i;
            this.sevebSegmentArray1.SetFontColor(i);
        }
        public void SetFontDarkColor(Color i)
        {
            this._FontDarkColor = i;
            this.sevebSegmentArray1.SetFontDarkColor(i);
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
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.sevebSegmentArray1 = new vfd.app.views.uicomponent.SevebSegmentArray();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("PMingLiU", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label2.Location = new System.Drawing.Point(18, 107);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 21);
            this.label2.TabIndex = 1;
            this.label2.Text = "-";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("PMingLiU", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label1.Location = new System.Drawing.Point(18, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(22, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "+";
            // 
            // sevebSegmentArray1
            // 
            this.sevebSegmentArray1.BackColor = System.Drawing.Color.Transparent;
            this.sevebSegmentArray1.Block = false;
            this.sevebSegmentArray1.DisplayUnit = "Hz";
            this.sevebSegmentArray1.Location = new System.Drawing.Point(46, 14);
            this.sevebSegmentArray1.Name = "sevebSegmentArray1";
            this.sevebSegmentArray1.Size = new System.Drawing.Size(112, 152);
            this.sevebSegmentArray1.SupportClickLeave = false;
            this.sevebSegmentArray1.TabIndex = 2;
            // 
            // Monitor_LCD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.sevebSegmentArray1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "Monitor_LCD";
            this.Size = new System.Drawing.Size(158, 198);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private SevebSegmentArray sevebSegmentArray1;
    }
}
