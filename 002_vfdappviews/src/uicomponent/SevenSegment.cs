/*
 * Draws one seven-segment character into a bitmap shown as the background of a picture box that
 * fills the control. Segment outlines and the decimal point are given on a 138 by 200 design grid
 * and scaled to the box's current size. A table maps each supported character to a bit mask of lit
 * segments. Lit segments use FontColor and the rest use FontDarkColor, so unlit segments stay
 * faintly visible. The last character and point state are kept so a resize can draw them again at
 * the new size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace vfd.app.views.uicomponent
{
	public class SevenSegment :UserControl
	{
		private const int baseX = 138;
		private const int baseY = 200;
		/// <summary>
		/// Polygon i is segment i, lit when bit i of a character's mask is set.
		/// </summary>
		List<List<Point>> llp = new List<List<Point>>(){
				new List<Point>(){new Point(35,16),new Point(40,13),new Point(122,13),new Point(125,17),new Point(109,31),new Point(48,31)},
				new List<Point>(){new Point(127,20),new Point(130,22),new Point(120,90),new Point(109,98),new Point(102,90),new Point(111,34)},
				new List<Point>(){new Point(108,103),new Point(116,112),new Point(106,177),new Point(101,182),new Point(90,168),new Point(98,112)},
				new List<Point>(){new Point(29,170),new Point(88,170),new Point(99,183),new Point(96,186),new Point(14,186),new Point(12,182)},
				new List<Point>(){new Point(27,103),new Point(34,111),new Point(26,166),new Point(9,179),new Point(7,176),new Point(16,112)},		
				new List<Point>(){new Point(34,18),new Point(46,33),new Point(39,89),new Point(27,97),new Point(20,90),new Point(29,23)},
				new List<Point>(){new Point(41,92),new Point(99,92),new Point(106,100),new Point(96,109),new Point(36,109),new Point(28,100)}
			};
		/// <summary>
		/// Decimal point centre on the design grid.
		/// </summary>
		Point pDP = new Point(124, 178);
		System.Drawing.Image _display;
		/// <summary>
		/// For example, '1' sets bits 1 and 2, '8' sets all seven and ' ' sets none; characters not
		/// listed are not drawn.
		/// </summary>
		Dictionary<char, int> lbLight = new Dictionary<char, int>()
			{
				{' ',(0)},
				{'0',(1<<0|1<<1|1<<2|1<<3|1<<4|1<<5)},
				{'1',(1<<1|1<<2)},
				{'2',(1<<0|1<<1|1<<3|1<<4|1<<6)},
				{'3',(1<<0|1<<1|1<<2|1<<3|1<<6)},
				{'4',(1<<1|1<<2|1<<6|1<<5)},
				{'5',(1<<0|1<<2|1<<3|1<<5|1<<6)},
				{'6',(1<<0|1<<2|1<<3|1<<4|1<<5|1<<6)},
				{'7',(1<<0|1<<1|1<<2)},
				{'8',(1<<0|1<<1|1<<2|1<<3|1<<4|1<<5|1<<6)},
				{'9',(1<<0|1<<1|1<<2|1<<3|1<<5|1<<6)},
				{'A',(1<<0|1<<1|1<<2|1<<4|1<<5|1<<6)},
				{'b',(1<<2|1<<3|1<<4|1<<5|1<<6)},
				{'C',(1<<0|1<<3|1<<4|1<<5)},
				{'d',(1<<1|1<<2|1<<3|1<<4|1<<6)},
				{'E',(1<<0|1<<3|1<<4|1<<5|1<<6)},
				{'F',(1<<0|1<<4|1<<5|1<<6)},
				{'G',(1<<0|1<<2|1<<3|1<<4|1<<5)},
				{'H',(1<<1|1<<2|1<<4|1<<5|1<<6)},
				{'i',(1<<4)},
				{'J',(1<<0|1<<1|1<<2|1<<3)},
				{'L',(1<<3|1<<4|1<<5)},
				{'n',(1<<2|1<<4|1<<6)},
				{'o',(1<<2|1<<3|1<<4|1<<6)},
				{'P',(1<<0|1<<1|1<<4|1<<5|1<<6)},
				{'r',(1<<4|1<<6)},
				{'S',(1<<0|1<<2|1<<3|1<<5|1<<6)},
				{'t',(1<<3|1<<4|1<<5|1<<6)},
				{'U',(1<<1|1<<2|1<<3|1<<4|1<<5)},
				{'v',(1<<2|1<<3|1<<4)},
				{'y',(1<<1|1<<2|1<<3|1<<5|1<<6)},							
				{'_',(1<<3)},
				{'-',(1<<6)},
				};
		public Color BKColor { get; set; }
		public Color FontColor { get; set; }
		public Color FontDarkColor { get; set; }
		private System.ComponentModel.IContainer components = null;
	 
		/// <summary>
		/// Decimal point diameter in design units, scaled separately on each axis.
		/// </summary>
		int radius = 15;

		/// <summary>
		/// Remembered so that resizing can redraw the same character and point.
		/// </summary>
		char _charCur = ' ';
		bool _hasDP;
		public SevenSegment()
		{
			InitializeComponent();
			pictureBox1.BackgroundImageLayout = ImageLayout.Center;
			// Sized to the control as InitializeComponent left it; SevenSegment_SizeChanged
			// replaces it later.
			_display = new Bitmap(Size.Width, Size.Height);
			pictureBox1.Location = new Point(0, 0);
			pictureBox1.Size = Size;
			BKColor = Color.Transparent;
			FontColor = Color.Red;
			FontDarkColor = Color.FromArgb(255, 66, 0, 0);
			InputChar(' ');
		}


		public void InputChar(char i_cInput, bool bEnableDP = false)
		{
			// _display takes the cell's size on each resize, so the digit is drawn to fit it.
			if (null == _display)
				return;
			Graphics g = Graphics.FromImage(_display);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.Clear(BKColor);
			// An unlisted character leaves the cell cleared to BKColor and keeps the previous
			// character for later redraws.
			if (lbLight.ContainsKey(i_cInput))
			{
				_charCur = i_cInput;
				_hasDP = bEnableDP;

				int bEachBit = lbLight[i_cInput];
				for (int i = 0; i < llp.Count; i++)
					g.FillPolygon(new SolidBrush((1 << i) == (bEachBit & (1 << i)) ? FontColor : FontDarkColor), GetPosition(i));
				// The point is scaled with float ratios, unlike the segments.
				float fRatioX = pictureBox1.Width / (float)baseX;
				float fRatioY = pictureBox1.Height / (float)baseY;
				g.FillEllipse(new SolidBrush(bEnableDP ? FontColor : FontDarkColor),
					new RectangleF(
						(pDP.X - radius / 2) * fRatioX,
						(pDP.Y - radius / 2) * fRatioY,
						fRatioX * radius,
						fRatioY * radius));
			}
			pictureBox1.BackgroundImage = _display;
			pictureBox1.Invalidate();
		}

		protected PointF[] GetPosition(int i)
		{
			List<PointF> result = new List<PointF>();
			List<Point> cur = llp[i];
			for (int j = 0; j < cur.Count; j++)
			{
				// Integer arithmetic truncates to whole pixels: at width 21, an x of 35 becomes
				// 735 / 138 = 5.
				result.Add(new PointF(cur[j].X * pictureBox1.Width / SevenSegment.baseX,
										cur[j].Y * pictureBox1.Height / SevenSegment.baseY));
			}
			return result.ToArray();


		}

		/// <summary>
		/// Refits the picture box and redraws on the current bitmap without resizing it.
		/// </summary>
		private void SevenSegment_AutoSizeChanged(object sender, EventArgs e)
		{
			pictureBox1.Location = new Point(0, 0);
			pictureBox1.Size = Size;
			InputChar(_charCur, _hasDP);

		}

		private void SevenSegment_SizeChanged(object sender, EventArgs e)
		{
			pictureBox1.Location = new Point(0, 0);
			pictureBox1.Size = Size;
			// The digit is drawn to the cell's size, so the bitmap takes that size too.
			_display = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
			InputChar(_charCur, _hasDP);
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
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(138, 200);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// SevenSegment
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pictureBox1);
			this.Name = "SevenSegment";
			this.Size = new System.Drawing.Size(138, 200);
			this.AutoSizeChanged += new System.EventHandler(this.SevenSegment_AutoSizeChanged);
			this.SizeChanged += new System.EventHandler(this.SevenSegment_SizeChanged);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.PictureBox pictureBox1;
	}
}
