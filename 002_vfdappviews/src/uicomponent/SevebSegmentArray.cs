/*
 * Shows a number on a row of SevenSegment cells, right-aligned, with a decimal point lit on the
 * cell just before the fraction. The cells are destroyed and recreated whenever the size or the
 * digit count changes. A value arrives as a double and is turned into an invariant fixed-point
 * string of its magnitude. That string is split at the '.' and cut to fit the cells, keeping the
 * rightmost characters, before each cell gets its character.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace vfd.app.views.uicomponent
{
	public class SevebSegmentArray : Monitor_Base
	{
        private System.ComponentModel.IContainer components = null;
 
        /// <summary>
        /// Cells in left-to-right order; the value code indexes them by position and needs
        /// nNumOfDigit of them.
        /// </summary>
        List<SevenSegment> lss = new List<SevenSegment>();
        int nNumOfDigit = 6;
        private Color _FontColor = Color.Red;
        public Color _FontDarkColor = Color.DarkRed;
        public SevebSegmentArray()
        {
            InitializeComponent(); 
            SizeChanged += new EventHandler(SevebSegmentArray_SizeChanged);
        }

        /// <summary>
        /// Cells are recreated on every resize and digit count, so the count and colours take
        /// effect here; a value already set is shown again.
        /// </summary>
        void SevebSegmentArray_SizeChanged(object sender, EventArgs e)
        {
            foreach (SevenSegment ss in lss)
            {
                Controls.Remove(ss);
                ss.Dispose();
            }
            lss.Clear();
            {
                // Even split of the width; positions are truncated, so a few pixels may be left
                // over at the right.
                float fWidth = (float)this.Width / nNumOfDigit;
                int nHeight = Height;
                int nTop = (Height - nHeight) / 2;
                {
                    for (int i = 0; i < nNumOfDigit; i++)
                    {
                        SevenSegment ss = new SevenSegment();
                        ss.Name = string.Format("s{0}", i);
                        ss.Size = new Size((int)fWidth, nHeight);
                        ss.Location = new Point((int)(i * fWidth), nTop);
                        ss.FontColor = this._FontColor;
                        ss.FontDarkColor = this._FontDarkColor;
                        Controls.Add(ss);
                        ss.InputChar(' ');
                        lss.Add(ss);
                    }
                }
            }
            // Skipped while value is still double.MinValue.
            if (double.MinValue != value)
                handleSetValue(value);
        }
        /// <summary>
        /// Existing cells pick up the colour the next time they draw a character; new cells get it
        /// when they are created.
        /// </summary>
        public void SetFontColor(Color i_cColor)
        {
            this._FontColor = i_cColor;
            foreach (SevenSegment ss in lss)
            {
                ss.FontColor = i_cColor;
            }
        }
        public void SetFontDarkColor(Color i_cColor)
        {
            this._FontDarkColor = i_cColor;
            foreach (SevenSegment ss in lss)
            {
                ss.FontDarkColor = i_cColor;
            }
        }

        public void SetNumOfDigit(int i_n)
        {
            this.nNumOfDigit = i_n;
            // Rebuilds the cells at once at the current size.
            SevebSegmentArray_SizeChanged(null, null);
            this.Invalidate();
        }

        protected override void handleSetValueStr(string i_sValue)
        {
            string szVal = i_sValue;
            int dotPos = szVal.IndexOf('.');
            // No fraction: the string is shown right-aligned with no point lit.
            if (-1 == dotPos)
            {
                cutpureValue(szVal);
                return;
            }
            string szInteger = szVal.Substring(0, dotPos);
            string szFraction = szVal.Substring(dotPos + 1);
            // The integer part alone fills the row, so the fraction is dropped and the point is
            // lit on the last cell.
            if (dotPos >= nNumOfDigit)
            {
                cutpureValue(szInteger, lss.Count - 1);
            }
            else
            {
                // With 6 digits, "12.5" keeps the fraction "5", shows "125" in cells 3 to 5 and
                // lights the point on cell 4, after the 2.
                int left = szInteger.Length;
                int nDotRight = nNumOfDigit - left;
                string szKept = szFraction.Length > nDotRight ? szFraction.Substring(0, nDotRight) : szFraction;

                cutpureValue(szInteger + szKept, lss.Count - 1 - szKept.Length);
            }
        }
        protected override void handleSetValue(double i_dValue)
        {
            // The sign is dropped here, so -12.5 is shown as 12.5.
            double bVal = Math.Abs(i_dValue);
            // Fixed-point with a '.' on every machine, as handleSetValueStr reads it.
            string szVal = bVal.ToString("0.###############", System.Globalization.CultureInfo.InvariantCulture);
            handleSetValueStr(szVal);
        }

        protected void cutpureValue(string sValue, int i_nDotPos = -1)
        {

            // A string that is too long loses its leftmost characters: "1234567" on 6 cells
            // becomes "234567".
            string sV = sValue.Length > nNumOfDigit ? sValue.Substring(sValue.Length - nNumOfDigit) : sValue;
            pureValue(sV, i_nDotPos);
        }
        protected void pureValue(string s, int i_nDotPos)
        {
            int sIndex = 0;
            // Leading cells are blanked, and sIndex carries on into the next loop, so the
            // characters fill the rightmost cells. A point index of -1 never matches, so no point
            // is lit.
            for (; sIndex < (nNumOfDigit - s.Length); sIndex++)
                lss[sIndex].InputChar(' ', (sIndex == i_nDotPos));
            for (int i = 0; i < s.Length; i++)
                lss[sIndex].InputChar(s[i], sIndex++ == i_nDotPos);

        }

        #region Component Designer generated code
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
            this.SuspendLayout();
            // 
            // SevebSegmentArray
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "SevebSegmentArray";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
