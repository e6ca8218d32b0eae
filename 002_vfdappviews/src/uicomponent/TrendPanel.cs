/*
 * Draws scrolling trend lines for up to _nMaxTrendNum channels, read either live from a VFDService
 * or from a recording loaded by name, and lets the user place two cursor lines on a stopped chart
 * to compare values. Start resets the panel, starts the service trend (live) or computes a
 * playback time shift (recording), and starts a timer whose ticks only invalidate the control.
 * Each paint runs drawDisplay, which layers three cached bitmaps: a grid rebuilt on resize, a text
 * layer of time and value labels, and a trend cache that is either rebuilt for the whole window or
 * shifted and extended with newly fetched samples. drawDisplay reads tlLayout, supplied through
 * SetLayout, while holding tlLayoutLock. After Stop the panel is in measure mode: mouse moves drag
 * a cursor line, clicks place ttl0 and ttl1, a per-channel value table is built, and onChooseRange
 * is raised once both lines are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using VFD_API;
using static vfd.app.views.pages.frm030_Trend;
using TrendChannel = NorsaVan.app.models.VFD_DataStructure.TrendChannel;

namespace vfd.app.views.uicomponent
{
    /// <summary>
    /// User control holding all drawing state in shared fields. Start, Stop and Clear set the
    /// status and mode that drawDisplay reads on every paint, and the mouse handlers read the
    /// geometry and display window that drawDisplay leaves behind.
    /// </summary>
    public class TrendPanel : UserControlBase
    {
        #region Envet and Delegate
        /// <summary>
        /// Raised from drawDisplay after each incremental fetch that returned samples. The list has
        /// one entry per channel (index = channel_id - 1), holding the Value of the last sample
        /// seen for that channel in the fetched window, or 0 when the channel had none.
        /// </summary>
        public delegate void UpdateTrendValue(List<double> i_lData);
        /// <summary>
        /// Raised through _FireInfo; drawDisplay uses it to send "STATUS" = "STOP" when playback
        /// reaches the end of the loaded recording.
        /// </summary>
        public delegate void UpdateTrendInfo(Dictionary<string, Object> i_dic);
        /// <summary>
        /// Raised by nextZoom with the two cursor times, always in ascending order.
        /// </summary>
        public delegate void ChooseRange(DateTime i_dtStart, DateTime i_dtEnd);

        public event UpdateTrendValue onUpdateTrendValue;
        public event UpdateTrendInfo onUpdateTrendInfo;
        public event ChooseRange onChooseRange;
        #endregion
        #region Const Variables
        /// <summary>
        /// Starting bounds of the vertical scale, in percent. Clear restores _curMax and _curMin to
        /// these, and drawDisplay only ever widens the scale as fetched values fall outside it.
        /// </summary>
        const float _maxInitPercentage = 120;
        const float _minInitPercentage = 0;
        /// <summary>
        /// Lag in milliseconds between the wall clock and the drawn "now". drawDisplay takes Now
        /// minus 2000 ms as its reference time and Start backdates the live start by the same
        /// amount, so samples stamped in the last 2 s are not plotted yet.
        /// </summary>
        const int developeRange = 2000;
        const int _nHighSpeedSignalCountThreshold = 0;
        private const int baseWidth = 748;
        private const int baseHeight = 226;
        #endregion
        #region Self definition
        /// <summary>
        /// INIT after construction or Clear, RUNNING after Start, STOP after Stop. drawDisplay
        /// fetches data only in RUNNING; in INIT it clears the trend and text layers.
        /// </summary>
        public enum EStatus { ES_UNKWNOW = -1, ES_INIT, ES_RUNNING, ES_STOP };
        /// <summary>
        /// RUNNING is set by Start. MEASURE is set by Stop; it enables the mouse cursor and makes
        /// drawDisplay compose the _Measure snapshot.
        /// </summary>
        public enum EPanelMode { EPM_UNKNOW = -1, EPM_RUNNING, EPM_MEASURE};
        /// <summary>
        /// APPEND applies while less than one layout Duration has passed since the start, so the
        /// window is pinned at the start and grows rightward. MOVEANDAPPEND applies once the window
        /// is full: it slides, and the cached image is shifted left.
        /// </summary>
        private enum EDrawMode { EDM_UNKNOWN = -1, EDM_APPEND, EDM_MOVEANDAPPEND };
        #endregion

        /// <summary>
        /// A null load name (Start called without one) means live data from the service; otherwise
        /// data is read from the named recording.
        /// </summary>
        public bool IsRealTime { get { return null == _sLoadName; } }
        public EStatus PanelStatus { get; set; }
        public EPanelMode Mode { get; set; }
        /// <summary>
        /// Set once an incremental fetch returns at least one sample; reset by Clear.
        /// </summary>
        public bool HasData { get; private set; }

        #region Variables
        /// <summary>
        /// Fully transparent colour, used to clear overlay layers so the layers below stay visible
        /// when composed.
        /// </summary>
        private Color _ColorNothing = Color.FromArgb(0, 0, 0, 0);

        /// <summary>
        /// Size the layer bitmaps and grid were last built for. drawDisplay rebuilds them whenever
        /// Size differs from it.
        /// </summary>
        protected Size sizeCur;

        /// <summary>
        /// _staticBackground holds the grid, _txtLayer the labels and _TrendCache the lines.
        /// _TrendCacheTmp is a copy of the previous trend image, used as the source when it is
        /// shifted or rescaled. _Measure is the composed snapshot that setupTrendTouchLine samples
        /// in measure mode.
        /// </summary>
        private Bitmap _staticBackground, _txtLayer, _TrendCache, _TrendCacheTmp, _Touch, _Measure;
        /// <summary>
        /// SetLayout swaps tlLayout under this lock, and drawDisplay holds it for the whole render,
        /// so a layout cannot change partway through a frame.
        /// </summary>
        private System.Object tlLayoutLock = new System.Object();
        private TrendLayout tlLayout;
        /// <summary>
        /// One rectangle per major vertical grid line. With 26 positions and a major line at every
        /// 5th (0, 5, …, 25), there are 6 labels.
        /// </summary>
        List<RectangleF> lTimeLabel = new List<RectangleF>();

        private SizeF timeLabelSize;
        private SizeF signalStringPoint;
        /// <summary>
        /// Filled at each grid rebuild with one point per major horizontal line: 31 positions,
        /// every 5th, giving 7 entries.
        /// </summary>
        private List<PointF> lSignalLable = new List<PointF>();
        private Font textFont;
        /// <summary>
        /// Name of the loaded recording; null selects live mode (see IsRealTime).
        /// </summary>
        private String _sLoadName;
        private VFDService _vfdsInst;
        /// <summary>
        /// Channel count set by Start. Channel ids 1..N map to list indexes 0..N-1 in lpfLastPoint,
        /// the per-paint point lists and the value list.
        /// </summary>
        private int _nMaxTrendNum = -1;
        /// <summary>
        /// For each channel, at most one point: the last one plotted. The next increment can start
        /// its polyline from it, so segments drawn in different paints join up.
        /// </summary>
        private List<List<PointF>> lpfLastPoint = new List<List<PointF>>();

        /// <summary>
        /// Current vertical scale bounds. Percent values map to pixels through (pct - _curMin) /
        /// (_curMax - _curMin).
        /// </summary>
        private float _curMax = _maxInitPercentage;
        private float _curMin = _minInitPercentage;

        /// <summary>
        /// Plot area inside the margins, recomputed on resize. Every x/y mapping and every
        /// cursor-to-time conversion uses it.
        /// </summary>
        private RectangleF rfTable;
        /// <summary>
        /// First plotted instant: Start time minus 2 s when live, or the recording's Start ticks in
        /// playback.
        /// </summary>
        private DateTime _dtRealStartTime = DateTime.MinValue;
        /// <summary>
        /// Window [start, end] of the last incremental draw. _getLineDateTime converts a cursor x
        /// position to a time relative to _dtDisplayStart.
        /// </summary>
        private DateTime _dtDisplayStart = DateTime.MinValue;
        private DateTime _dtDisplayEnd = DateTime.MinValue;
        /// <summary>
        /// Set by Stop. While stopped, drawDisplay uses it as the reference time.
        /// </summary>
        private DateTime _dtRealStopTime = DateTime.MinValue;
        /// <summary>
        /// End of the last incremental fetch. MinValue (after Clear) blocks incremental drawing;
        /// Start sets it to the start time so the first fetch begins there.
        /// </summary>
        public DateTime _dtLastDraw = DateTime.MinValue;
        /// <summary>
        /// Set by Clear so the next running paint takes the full-rebuild branch instead of
        /// appending.
        /// </summary>
        private bool _bForceClear = false;
        /// <summary>
        /// Playback only: the wall-clock time at Start minus the recording's start, subtracted from
        /// the reference time so playback runs at real speed. Example: recording starts at 10:00:00
        /// and Start runs at 15:30:00, giving a shift of 5 h 30 min; at 15:30:10 the reference is
        /// 15:30:08, which maps to 10:00:08.
        /// </summary>
        private TimeSpan _tsPlaybackShift = TimeSpan.MinValue;
        private RectangleF rfTablePrevious;
        /// <summary>
        /// Start and End ticks of the loaded recording. End is compared with the window end to
        /// finish playback.
        /// </summary>
        private NorsaVan.app.models.VFD_DataStructure.SignalInfo _LoadSignalInfo;
        #endregion
        /// <summary>
        /// Measures label sizes with an 8 pt font from the control's font family, using the same
        /// time format that is drawn later, plus 1 px of width. Allocates the layers at the
        /// designer size. sizeCur starts at 0×0, so the first paint of a non-empty control rebuilds
        /// them at the real size.
        /// </summary>
        public TrendPanel() : base()
        {
            InitializeComponent();
            Mode = EPanelMode.EPM_UNKNOW;
            textFont = new Font(Font.FontFamily, 8);
            SizeF timeLabelSizeTmp = CalculateStringSize(DateTime.Now.ToString("hh:mm:ss.fff tt"), textFont);
            timeLabelSize = new SizeF(timeLabelSizeTmp.Width + 1, timeLabelSizeTmp.Height);
            timeLabelSizeTmp = CalculateStringSize("000.00", textFont);
            signalStringPoint = new SizeF(timeLabelSizeTmp.Width , timeLabelSizeTmp.Height+1);
            _staticBackground = new Bitmap(Width, Height);
            _txtLayer = new Bitmap(Width, Height);
            _TrendCache = new Bitmap(Width, Height);
            _TrendCacheTmp = new Bitmap(Width, Height);
            _Touch = new Bitmap(Width, Height);

            lblCursorMsg.Text = "";
            this.HasData = false;
            PanelStatus = EStatus.ES_INIT;
        }
        

        /// <summary>
        /// Call sequence: Clear, then set the source and start time, then prepare per-channel
        /// state, then start the timer. Start must run before a running paint, because drawDisplay
        /// indexes lpfLastPoint by channel.
        /// </summary>
        public void Start(VFDService i_vfds, int i_nMaxTrendNum, String i_sLoadName = null)
        {
            // Must come first: Clear sets Mode to UNKNOWN and PanelStatus to INIT, which the lines
            // below then overwrite. It also stops any earlier service trend.
            Clear();
            Mode = EPanelMode.EPM_RUNNING;
            _vfdsInst = i_vfds;
            _nMaxTrendNum = i_nMaxTrendNum;
            _sLoadName = i_sLoadName;
            // Live default; the playback branch replaces it with the recording's start.
            _dtRealStartTime = DateTime.Now.AddMilliseconds(-developeRange);

            PanelStatus = EStatus.ES_RUNNING;
            if (IsRealTime)
            {
                this._vfdsInst.StartTrend();
            }
            else
            {
                _LoadSignalInfo = _vfdsInst.GetSignalInfo(_sLoadName);
                _dtRealStartTime = new DateTime(_LoadSignalInfo.Start);
                // Maps wall-clock time onto recording time; see _tsPlaybackShift for a worked
                // example.
                _tsPlaybackShift = DateTime.Now - _dtRealStartTime;
            }
            // One empty last-point list per channel, so the first increment has nothing to join
            // to.
            lpfLastPoint.Clear();
            for (int i = 0; i < _nMaxTrendNum; ++i)
            {
                lpfLastPoint.Add(new List<PointF>());
            }
            // A non-MinValue value here lets the incremental branch run on the next paint; Clear
            // left it at MinValue.
            _dtLastDraw = _dtRealStartTime;
            makeCursorMsg(true);
            tCountingTimer.Start();
        }

        /// <summary>
        /// Resets scale, data flag and times, and asks the service (if one was set) to drop its
        /// signals and stop its trend. The repaint that follows sees INIT, so it clears the trend
        /// and text layers and shows the grid alone.
        /// </summary>
        public void Clear()
        {
            this._curMax = _maxInitPercentage;
            this._curMin = _minInitPercentage;
            this.HasData = false;
            this._bForceClear = true;
            this._dtLastDraw = DateTime.MinValue;
            if (null != this._vfdsInst)
            {
                this._vfdsInst.ClearSignal();
                this._vfdsInst.StopTrend();
            }
            ttlcCursor.Visible = false;
            Mode = EPanelMode.EPM_UNKNOW;
            PanelStatus = EStatus.ES_INIT;
            _tsPlaybackShift = TimeSpan.MinValue;
            _dtLastDraw = DateTime.MinValue;
            _dtRealStopTime = DateTime.MinValue;
            Invalidate();
        }

        /// <summary>
        /// Freezes the chart at the current time and enters measure mode. The repaint finds STOP,
        /// so it neither fetches nor relabels; it composes the cached layers and builds _Measure.
        /// The prompt then asks for the first point, unless touch lines are already visible.
        /// </summary>
        public void Stop()
        {
            Mode = EPanelMode.EPM_MEASURE;
            PanelStatus = EStatus.ES_STOP;
            this._dtRealStopTime = DateTime.Now;
            this.tCountingTimer.Stop();
            if (IsRealTime)
            {
                this._vfdsInst.StopTrend();
            }
            Invalidate();
            makeCursorMsg(false);
        }

        /// <summary>
        /// Measures text through the Graphics of a throwaway 10×10 bitmap, so it works in the
        /// constructor before the control has a handle. Returns (-1, -1) only if measuring throws
        /// before assignment.
        /// </summary>
        public SizeF CalculateStringSize(String i_s, Font i_f)
        {
            SizeF res = new SizeF(-1, -1);
            using (Bitmap bmp = new Bitmap(10, 10))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    res = g.MeasureString(i_s, i_f);
                }
            }
            return res;
        }

        /// <summary>
        /// while changing the settings of layout
        /// </summary>
        /// <param name="i_data"></param>
        public void SetLayout(TrendLayout i_data)
        {
            // The Invalidate runs outside the lock; the new layout takes effect on the next paint.
            lock (tlLayoutLock) { this.tlLayout = i_data; }
            this.Invalidate();
        }

        /// <summary>
        /// Only invalidates; the bitmaps and geometry are rebuilt in drawDisplay when it sees Size
        /// differ from sizeCur.
        /// </summary>
        private void TrendPanel_SizeChanged(object sender, EventArgs e)
        {
            if (this.sizeCur != this.Size)
            {
                this.Invalidate();
            }
        }
        /// <summary>
        /// The whole frame is drawn by drawDisplay.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            drawDisplay(e.Graphics);
        }

        /// <summary>
        /// base.OnPaintBackground is not called; drawDisplay fills the control white itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            drawDisplay(e.Graphics);
        }

        /// <summary>
        /// Raises onUpdateTrendInfo only when a handler is attached.
        /// </summary>
        protected void _FireInfo(Dictionary<string, Object> i_dic)
        {
            if (null != onUpdateTrendInfo)
            {
                onUpdateTrendInfo(i_dic);
            }
        }

        /// <summary>
        /// Renders one frame under tlLayoutLock: rebuild the grid if the size changed; if running,
        /// either rebuild the whole window or append the slice since the last draw; redraw labels
        /// unless throttled; then compose the layers onto gReal. Any exception is written to the
        /// console and ends the frame, and the lock is still released. The playback-finished notice
        /// is sent after the lock is released.
        /// </summary>
        protected void drawDisplay(Graphics gReal)
        {
            // Reference time for the frame: the stop time when stopped, otherwise Now minus 2000
            // ms. The window bounds below all start from it.
            DateTime dt4Start = PanelStatus == EStatus.ES_STOP ? _dtRealStopTime : DateTime.Now.AddMilliseconds(-developeRange);
            bool bFinish = false;
            lock (tlLayoutLock)
            {
                try
                {
                    DateTime dtStart = dt4Start;
                    DateTime dtEnd = dt4Start;
                    DateTime dtLast = dt4Start;
                    DateTime dtNow = dt4Start;
                    EDrawMode nDrawMode = EDrawMode.EDM_UNKNOWN;
                    bool bMovingRangeChanged = false;
                    bool bSkipLabel = false;
                    // The control is filled white on every paint before the layers are drawn.
                    gReal.FillRectangle(new SolidBrush(Color.White), 0, 0, this.Size.Width, this.Size.Height);
                    // Size change: reallocate every layer and redraw the grid. Example at the
                    // designer size of 750×226: the plot runs from (65, 15) to (705, 181), so
                    // rfTable is 640×166, xSpace = 640 / 25 = 25.6 px and ySpace = 166 / 30 ≈ 5.53
                    // px.
                    if (this.Size != this.sizeCur)
                    {
                        gReal.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        _staticBackground = new Bitmap(this.Size.Width, this.Size.Height);
                        _txtLayer = new Bitmap(this.Size.Width, this.Size.Height);
                        _TrendCache = new Bitmap(this.Size.Width, this.Size.Height);
                        _TrendCacheTmp = new Bitmap(this.Size.Width, this.Size.Height);
                        _Touch = new Bitmap(this.Size.Width, this.Size.Height);
                        using (Graphics gBack = Graphics.FromImage(_staticBackground))
                        {
                            gBack.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                            // 26 vertical positions make 25 intervals. With a major line at every
                            // 5th, the width splits into 5 parts, matching the Duration/5 step of
                            // the time labels.
                            int xSection = 26;
                            int ySection = 31;
                            PointF pfLeftStart = new PointF(65, 15);
                            PointF pdRightEnd = new PointF(this.Width - 45, this.Height - 45);
                            rfTable = new RectangleF(pfLeftStart.X, pfLeftStart.Y, pdRightEnd.X - pfLeftStart.X, pdRightEnd.Y - pfLeftStart.Y);
                            float xSpace = (pdRightEnd.X - pfLeftStart.X) / (xSection - 1);

                            // Touch lines span the plot height plus their checkbox height and are
                            // placed so the checkbox sits just above the plot top.
                            ttl0.Size = new Size(ttl0.Size.Width, ttl0.CheckBoxSize.Height + (int)rfTable.Height);
                            ttl1.Size = new Size(ttl1.Size.Width, ttl1.CheckBoxSize.Height + (int)rfTable.Height);
                            ttl0.Location = new Point((int)rfTable.X, (int)rfTable.Y - ttl0.CheckBoxSize.Height);
                            ttl1.Location = new Point((int)rfTable.X, (int)rfTable.Y - ttl1.CheckBoxSize.Height);
                            // The cursor covers the plot height; mouse moves change only its X.
                            ttlcCursor.Size = new Size(ttlcCursor.Size.Width, (int)rfTable.Height);
                            ttlcCursor.Location = new Point((int)rfTable.X, (int)rfTable.Y);
                            lTimeLabel.Clear();
                            for (int i = 0; i < xSection; ++i)
                            {
                                float px = pfLeftStart.X + xSpace * i;
                                // Major lines extend 10 px below the plot to meet their label. The
                                // label rectangle sits 10 px under the plot, centred on the line
                                // and shifted 5 px left.
                                if (0 == i % 5)
                                {
                                    gBack.DrawLine(new Pen(new SolidBrush(Color.Black), 1), px, pfLeftStart.Y, px, pdRightEnd.Y + 10);
                                    lTimeLabel.Add(new RectangleF(px - (timeLabelSize.Width / 2) - 5, pdRightEnd.Y + 10, timeLabelSize.Width, timeLabelSize.Height));
                                }
                                else
                                {
                                    // Minor ticks are 5 px marks below the plot.
                                    gBack.DrawLine(new Pen(new SolidBrush(Color.Black), 1), px, pdRightEnd.Y, px, pdRightEnd.Y + 5);
                                }
                            }
                            int ySectionTotal = ySection;
                            float ySpace = (pdRightEnd.Y - pfLeftStart.Y) / (ySectionTotal - 1);
                            lSignalLable.Clear();
                            // 31 horizontal positions with a major line at every 5th give 7 value
                            // labels, hence the 6 steps of (max - min)/6 used for the labels.
                            for (int i = 0; i < ySectionTotal; ++i)
                            {
                                float py = pfLeftStart.Y + ySpace * i;
                                if (0 == i % 5)
                                {
                                    gBack.DrawLine(new Pen(new SolidBrush(Color.Black), 1), pfLeftStart.X - 10, py, pdRightEnd.X, py);
                                    lSignalLable.Add(new PointF(pfLeftStart.X - 15, py - (signalStringPoint.Height / 2)));
                                }
                                else
                                {
                                    // Minor ticks are 5 px red marks left of the plot.
                                    gBack.DrawLine(new Pen(new SolidBrush(Color.Red), 1), pfLeftStart.X - 5, py, pfLeftStart.X, py);
                                }
                            }

                        }
                        // Recording the size means later paints skip this rebuild until the
                        // control is resized again.
                        this.sizeCur = this.Size;
                    }
                    // A layout with First set forces one full-window rebuild, and the flag is
                    // cleared so it happens once.
                    if (tlLayout.First)
                    {
                        bMovingRangeChanged = true;
                        tlLayout.First = false;
                    }
                    // A changed plot rectangle forces a full rebuild, since the cached pixels no
                    // longer fit the geometry. On the first paint rfTablePrevious is empty, so
                    // this always fires then.
                    if (rfTable != rfTablePrevious)
                    {
                        rfTablePrevious = rfTable;
                        bMovingRangeChanged = true;
                    }

                    if (PanelStatus != EStatus.ES_STOP)
                    {
                        {
                            // Data is fetched only while RUNNING; the INIT case falls to the else
                            // branch, which clears the trend cache.
                            if (PanelStatus == EStatus.ES_RUNNING)
                            {
                                // In playback the reference time is moved back into recording time
                                // by _tsPlaybackShift.
                                DateTime dtLocalNow = IsRealTime ? dtNow : dtNow.Subtract(_tsPlaybackShift);
                                // Example with Duration = 10 s: 6 s after the start the window is
                                // still growing (APPEND, [start, start+6 s]); 15 s after, it
                                // slides (MOVEANDAPPEND, [start+5 s, start+15 s]).
                                if ((dtLocalNow - tlLayout.Duration) < _dtRealStartTime)
                                {
                                    nDrawMode = EDrawMode.EDM_APPEND;
                                    dtStart = _dtRealStartTime;
                                    dtEnd = dtLocalNow;
                                }
                                else
                                {
                                    nDrawMode = EDrawMode.EDM_MOVEANDAPPEND;
                                    dtEnd = dtLocalNow;
                                    dtStart = dtEnd.Subtract(tlLayout.Duration);
                                }

                                // Full-rebuild branch, taken after Clear or when the layout or
                                // geometry changed. With only _bForceClear set, the cache is just
                                // cleared and the flag reset; data is fetched and redrawn only
                                // when bMovingRangeChanged is true.
                                if (EStatus.ES_INIT == PanelStatus || _bForceClear || bMovingRangeChanged)
                                {
                                    List<List<PointF>> lpl = new List<List<PointF>>();
                                    if (bMovingRangeChanged)
                                    {
                                        // Fetches the whole visible window [dtStart, dtEnd] in one
                                        // call.
                                        dtLast = dtStart;
                                        dtNow = dtEnd;
                                        for (int i = 0; i < _nMaxTrendNum; ++i)
                                        {
                                            lpl.Add(new List<PointF>());
                                        }
                                        List<TrendChannel> ltc;
                                        if (IsRealTime)
                                        {
                                            ltc = this._vfdsInst.GetIntervalSignal(dtLast, dtNow);
                                        }
                                        else
                                        {
                                           ltc = this._vfdsInst.LoadIntervalSignal(dtLast, dtNow);
                                        }
                                        foreach (TrendChannel tc in ltc)
                                        {
                                            // Keeps samples whose channel is 1..N and that are not
                                            // before the window start. x = X + (t - start)·W /
                                            // Duration and y = bottom - (pct - min)/(max - min)·H.
                                            // Example: W = 640, Duration = 10 s, a sample 2.5 s in
                                            // gives x = 65 + 160 = 225; pct 60 on 0..120 with H =
                                            // 166 gives y = 181 - 83 = 98.
                                            if (tc.channel_id >= 1 && tc.channel_id <= lpl.Count && tc.lTime >= dtStart.Ticks)
                                            {
                                                Point p = new Point((int)(((tc.lTime - dtStart.Ticks) * rfTable.Width / tlLayout.Duration.Ticks) + rfTable.X),
                                                                        (int)(rfTable.Y + rfTable.Height - ((((float)tc.Percent) - _curMin) / (_curMax - _curMin) * rfTable.Height)));
                                                // Points are truncated to whole pixels. A sample
                                                // landing on the same pixel as the channel's
                                                // previous point is skipped, which keeps the
                                                // polylines short.
                                                int nLastPosition = lpl[tc.channel_id - 1].Count - 1;
                                                if (0 <= nLastPosition)
                                                {
                                                    if (lpl[tc.channel_id - 1][nLastPosition].X == p.X)
                                                    {
                                                        if (lpl[tc.channel_id - 1][nLastPosition].Y == p.Y)
                                                        {
                                                            continue;
                                                        }
                                                    }
                                                    lpl[tc.channel_id - 1].Add(p);
                                                }
                                                else
                                                {
                                                    lpl[tc.channel_id - 1].Add(p);
                                                }
                                            }
                                        }

                                        // Stores each channel's last point so the next incremental
                                        // segment starts where this one ended.
                                        for (int i = 0; i < _nMaxTrendNum; ++i)
                                        {
                                            if (lpl[i].Count > 0)
                                            {
                                                lpfLastPoint[i].Clear();
                                                lpfLastPoint[i].Add(lpl[i][lpl[i].Count - 1]);
                                            }
                                        }
                                    }

                                    //draw line to line cache                                   
                                    using (Graphics gTrend = Graphics.FromImage(_TrendCache))
                                    {
                                        // Cleared to transparent; without a range change the cache
                                        // stays empty.
                                        gTrend.Clear(_ColorNothing);
                                        if (bMovingRangeChanged)
                                        {
                                            if (IsRealTime)
                                            {
                                                for (int i = 0; i < lpl.Count; ++i)
                                                {
                                                    // DrawLines needs at least two points, so a channel
                                                    // with a single point is not drawn. Pen colour and
                                                    // width come from tlLayout.Signals[i], which needs
                                                    // one entry per channel index.
                                                    if (1 < lpl[i].Count)
                                                    {
                                                        gTrend.DrawLines(new Pen(new SolidBrush(tlLayout.Signals[i].SignalColor), tlLayout.Signals[i].width), lpl[i].ToArray());
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                for (int i = 0; i < lpl.Count; ++i)
                                                {
                                                    if (1 < lpl[i].Count)
                                                    {
                                                        gTrend.DrawLines(new Pen(new SolidBrush(tlLayout.Signals[i].SignalColor), tlLayout.Signals[i].width), lpl[i].ToArray());
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Cleared so the next paint appends instead of rebuilding.
                                    _bForceClear = false;
                                }
                                else
                                {
                                    // The incremental branch needs a last-draw time, which Start
                                    // provides and Clear removes.
                                    if (EStatus.ES_RUNNING == PanelStatus && DateTime.MinValue != _dtLastDraw)
                                    {
                                        // Throttle: the chart is redrawn only after more than 1%
                                        // of Duration has passed since the last draw (100 ms for a
                                        // 10 s window). Otherwise labels are skipped too and the
                                        // cached layers are reused as they are.
                                        if ((dtLocalNow - _dtLastDraw).Ticks > (tlLayout.Duration.Ticks / 100))
                                        {
                                            // Copies the current plot area into the temporary
                                            // bitmap so it can be redrawn, shifted or rescaled,
                                            // into the cleared cache.
                                            using (Graphics gTrendTmp = Graphics.FromImage(_TrendCacheTmp))
                                            {
                                                gTrendTmp.Clear(_ColorNothing);
                                                gTrendTmp.DrawImage(_TrendCache, rfTable, rfTable, GraphicsUnit.Pixel);
                                            }
                                            // The window recorded here is the one the
                                            // cursor-to-time conversion uses after Stop.
                                            this._dtDisplayStart = dtStart;
                                            this._dtDisplayEnd = dtEnd;
                                            // In playback, once the window end reaches the
                                            // recording's End, the timer stops and bFinish sends
                                            // the STOP notice after the frame.
                                            if (!IsRealTime && dtEnd >= new DateTime(_LoadSignalInfo.End))
                                            {
                                                tCountingTimer.Stop();
                                                bFinish = true;
                                            }
                                            // Here _dtLastDraw is never MinValue, so the slice
                                            // starts at the last draw time.
                                            dtLast = (DateTime.MinValue == _dtLastDraw) ? _dtRealStartTime : _dtLastDraw;
                                            
                                            dtNow = dtEnd;
                                            // Fetches twice the elapsed span, so each slice
                                            // overlaps the previous one. Example: last draw at
                                            // 12.0 s and now 12.1 s gives tsRange = 100 ms and a
                                            // fetch of 11.9–12.1 s.
                                            TimeSpan tsRange = dtNow - dtLast;
                                            List<TrendChannel> ltc;
                                            if (IsRealTime)
                                            {
                                                ltc = this._vfdsInst.GetIntervalSignal(dtLast.Subtract(tsRange), dtNow);
                                            }
                                            else
                                            {
                                                ltc = this._vfdsInst.LoadIntervalSignal(dtLast.Subtract(tsRange), dtNow);
                                            }
                                            if (0 < ltc.Count)
                                            {
                                                this.HasData = true;

                                                // Extremes of Percent across all channels in the
                                                // slice, used to widen the vertical scale.
                                                double dMax = ltc.Max(e => e.Percent);
                                                double dMin = ltc.Min(e => e.Percent);
                                                List<List<PointF>> lpl = new List<List<PointF>>();
                                                List<double> ldSignalValue = new List<double>();
                                                for (int i = 0; i < _nMaxTrendNum; ++i)
                                                {
                                                    lpl.Add(new List<PointF>());
                                                    ldSignalValue.Add(0);
                                                }
                                                // Pixels the window advances during tsRange.
                                                // Example: W = 640, Duration = 10 s, 100 ms gives
                                                // 6.4 px.
                                                float fLeftSpace = (float)(rfTable.Width * tsRange.Ticks / tlLayout.Duration.Ticks);
                                                RectangleF rfDest;
                                                // APPEND redraws the old image into the full plot.
                                                // In MOVEANDAPPEND, rfDest is narrowed by the
                                                // advance minus a 3 px overlap, but the shifted
                                                // redraw below uses rectCur, so rfDest's adjustments
                                                // reach the image only in APPEND mode.
                                                if (EDrawMode.EDM_APPEND == nDrawMode)
                                                {
                                                    rfDest = rfTable;
                                                }
                                                else
                                                {
                                                    rfDest = new RectangleF(rfTable.X, rfTable.Y, rfTable.Width - fLeftSpace + 3, rfTable.Height);
                                                }
                                                // When the maximum rises, the old image is squeezed
                                                // down to match the new scale. Example with min 0, H
                                                // = 166 and max 120→150: f = 166·30/150 = 33.2 px,
                                                // so old top pixels (value 120) now start at y =
                                                // 48.2, which is where 120 lies on the 0..150 scale.
                                                if (dMax > _curMax)
                                                {
                                                    float f = (float)(rfDest.Height * (dMax - _curMax) / dMax);

                                                    rfDest.Height -= f;
                                                    rfDest.Y += f;
                                                    _curMax = (float)dMax;
                                                }
                                                // When a value falls below _curMin, rfDest is shrunk
                                                // by f = H·(_curMin - dMin)/dMax and _curMin takes
                                                // the new minimum.
                                                if (dMin < _curMin)
                                                {
                                                    float f = (float)(rfDest.Height * (_curMin - dMin) / dMax);

                                                    rfDest.Height -= f;
                                                    rfDest.Y += f;
                                                    _curMin = (float)dMin;
                                                }

                                                // Uses the same pixel mapping and duplicate skipping
                                                // as the full rebuild, now with the possibly widened
                                                // scale. It also records, per channel, the Value of
                                                // the last matching sample for onUpdateTrendValue.
                                                foreach (TrendChannel tc in ltc)
                                                {
                                                    if (tc.channel_id >= 1 && tc.channel_id <= lpl.Count && tc.lTime >= dtStart.Ticks)
                                                    {
                                                        Point p = new Point((int)(((tc.lTime - dtStart.Ticks) * rfTable.Width / tlLayout.Duration.Ticks) + rfTable.X),
                                                                                (int)(rfTable.Y + rfTable.Height - ((((float)tc.Percent) - _curMin) / (_curMax - _curMin) * rfTable.Height)));
                                                        int nLastPosition = lpl[tc.channel_id - 1].Count - 1;
                                                        if (0 <= nLastPosition)
                                                        {
                                                            if (lpl[tc.channel_id - 1][nLastPosition].X != p.X || lpl[tc.channel_id - 1][nLastPosition].Y != p.Y)
                                                            {
                                                                lpl[tc.channel_id - 1].Add(p);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            lpl[tc.channel_id - 1].Add(p);
                                                        }
                                                        ldSignalValue[tc.channel_id - 1] = tc.Value;
                                                    }
                                                }
                                                // Prepends the stored last point only when the new
                                                // segment's first point is no more than this many
                                                // pixels left of it. Example: threshold 6.4, last X
                                                // = 700 and first new X = 695 gives 693.6 < 695, so
                                                // the point is prepended.
                                                float fContinuousCheckThreashold = (float)(rfTable.Width * tsRange.Ticks / tlLayout.Duration.Ticks);
                                                for (int i = 0; i < _nMaxTrendNum; ++i)
                                                {
                                                    bool bNewData = 0 < lpl[i].Count;
                                                    bool bOldData = 0 < lpfLastPoint[i].Count;
                                                    if (bOldData)
                                                    {
                                                        if (bNewData)
                                                        {
                                                            if (0 < lpl[i].Count)
                                                            {
                                                                if (lpfLastPoint[i][0].X - fContinuousCheckThreashold < lpl[i][0].X)
                                                                {
                                                                    lpl[i].Insert(0, lpfLastPoint[i][0]);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // Each channel with new points updates its stored
                                                    // last point; channels without new points keep the
                                                    // old one.
                                                    if (bNewData)
                                                    {
                                                        lpfLastPoint[i].Clear();
                                                        lpfLastPoint[i].Add(lpl[i][lpl[i].Count - 1]);
                                                    }
                                                }
                                                // Fires on every incremental draw that fetched
                                                // samples, even when the new segments are too short
                                                // to draw.
                                                if (null != onUpdateTrendValue)
                                                {
                                                    onUpdateTrendValue(ldSignalValue);
                                                }

                                                using (Graphics gTrend = Graphics.FromImage(_TrendCache))
                                                {
                                                    gTrend.Clear(_ColorNothing);
                                                    gTrend.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                                                    gTrend.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                                                    // APPEND: the old plot image goes into rfDest, so it
                                                    // shrinks when the scale widened.
                                                    if (EDrawMode.EDM_APPEND == nDrawMode)
                                                    {
                                                        gTrend.DrawImage(_TrendCacheTmp, rfDest, rfTable, GraphicsUnit.Pixel);
                                                    }
                                                    else
                                                    {
                                                        // MOVEANDAPPEND: the old plot image is redrawn
                                                        // fLeftSpace pixels further left, which scrolls the
                                                        // chart. The new segments are then drawn at the
                                                        // right.
                                                        Rectangle rectSrc = new Rectangle((int)rfTable.X, (int)rfTable.Y, (int)rfTable.Width, (int)rfTable.Height);
                                                        Rectangle rectCur = new Rectangle((int)(rfTable.X - fLeftSpace), (int)rfTable.Y, (int)rfTable.Width, (int)rfTable.Height);
                                                       
                                                        gTrend.DrawImage(_TrendCacheTmp, rectCur, rectSrc, GraphicsUnit.Pixel);
                                                      
                                                    }
                                                    // New segments are drawn only when the window
                                                    // advanced more than 2 px.
                                                    if (2 < fLeftSpace)
                                                    {
                                                        if (IsRealTime)
                                                        {
                                                            for (int i = 0; i < lpl.Count; ++i)
                                                            {

                                                                if (1 < lpl[i].Count)
                                                                {
                                                                    gTrend.DrawLines(new Pen(new SolidBrush(tlLayout.Signals[i].SignalColor), tlLayout.Signals[i].width), lpl[i].ToArray());
                                                                }

                                                            }
                                                        }
                                                        else
                                                        {
                                                            for (int i = 0; i < lpl.Count; ++i)
                                                            {

                                                                if (1 < lpl[i].Count)
                                                                {
                                                                    gTrend.DrawLines(new Pen(new SolidBrush(tlLayout.Signals[i].SignalColor), tlLayout.Signals[i].width), lpl[i].ToArray());
                                                                }

                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // Advances the last-draw time even when the fetch was
                                            // empty, so the next slice starts here.
                                            _dtLastDraw = dtNow;
                                        }
                                        else
                                        {
                                            // Throttled frame: the text layer keeps its previous
                                            // labels.
                                            bSkipLabel = true;
                                        }
                                    }
                                    else
                                    {
                                        // Incremental drawing is blocked until Start sets
                                        // _dtLastDraw, so labels are left as they are.
                                        bSkipLabel = true;
                                    }
                                }
                            }
                            else
                            {
                                using (Graphics gTrend = Graphics.FromImage(_TrendCache))
                                {
                                    gTrend.Clear(_ColorNothing);
                                }
                            }
                        }
                    }

                    // Labels are redrawn only while RUNNING and not throttled; in INIT the text
                    // layer is cleared, and in STOP it is kept unchanged.
                    if (false == bSkipLabel)
                    {
                        if (EStatus.ES_STOP != PanelStatus)
                        {
                            if (EStatus.ES_RUNNING == PanelStatus)
                            {
                                using (Graphics gTxt = Graphics.FromImage(_txtLayer))
                                {
                                    gTxt.Clear(_ColorNothing);
                                    gTxt.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                                    if (nDrawMode == EDrawMode.EDM_UNKNOWN)
                                    {
                                        // Writes to the console when no draw mode was chosen.
                                        Console.WriteLine("nDrawMode = {0}", nDrawMode);
                                    }
                                    // Time labels start at the window start while sliding,
                                    // otherwise at the real start; label i shows start +
                                    // i·Duration/5. Example: Duration = 10 s gives 6 labels 2 s
                                    // apart.
                                    DateTime dtTimeLabelStart = nDrawMode == EDrawMode.EDM_MOVEANDAPPEND ? dtStart : _dtRealStartTime;
                                    int nTimeLabelindex = 0;
                                    foreach (RectangleF rf in lTimeLabel)
                                    {
                                        DateTime dtTime = dtTimeLabelStart.AddMilliseconds((tlLayout.Duration.TotalMilliseconds * nTimeLabelindex) / 5);
                                        gTxt.DrawString(dtTime.ToString("hh:mm:ss.fff tt"), textFont, new SolidBrush(Color.Black), rf);
                                        ++nTimeLabelindex;
                                    }
                                    // Uses the same margins and 31-position layout as the grid
                                    // rebuild, so labels line up with the major lines.
                                    PointF pfLeftStart = new PointF(65, 15);
                                    PointF pdRightEnd = new PointF(this.Width - 45, this.Height - 45);
                                    int ySectionTotal = 31;
                                    float ySpace = (pdRightEnd.Y - pfLeftStart.Y) / (ySectionTotal - 1) ;
                                    // Value labels run from _curMax down in steps of (_curMax -
                                    // _curMin)/6. Example: 0..120 gives 120, 100, …, 0 on the 7
                                    // major lines.
                                    float ySigCur = _curMax / 6;
                                    float ySig = _curMax;
                                    if (_curMax == Single.MinValue)
                                    {
                                        ySigCur = 20;
                                        ySig = _maxInitPercentage;
                                    }
                                    else
                                    {
                                        ySigCur = (_curMax - _curMin) / 6;
                                    }
                                    for (int i = 0; i < ySectionTotal; i += 5)
                                    {
                                        float py = pfLeftStart.Y + ySpace * i;

                                        String sSignalValue = ySig.ToString("f2");
                                        SizeF sSize = gTxt.MeasureString(sSignalValue, this.Font);
                                        // Right-aligned 10 px left of the plot and vertically
                                        // centred on the line, in the control's own font rather
                                        // than textFont.
                                        gTxt.DrawString(sSignalValue, this.Font, new SolidBrush(Color.Black), new PointF(pfLeftStart.X - 10 - sSize.Width, py - (sSize.Height / 2)));
                                        ySig -= ySigCur;
                                    }
                                }
                            }
                            else
                            {
                                using (Graphics gTxt = Graphics.FromImage(_txtLayer))
                                {
                                    gTxt.Clear(_ColorNothing);
                                }
                            }
                        }
                    }
                    // Drawn bottom to top: grid, labels, lines.
                    gReal.DrawImage(_staticBackground, 0, 0);
                    gReal.DrawImage(_txtLayer, 0, 0);
                    gReal.DrawImage(_TrendCache, 0, 0);
                    // In measure mode a fresh _Measure snapshot with the same layers is built on
                    // each paint; setupTrendTouchLine copies its background from it.
                    if (Mode == EPanelMode.EPM_MEASURE)
                    {
                        _Measure = new Bitmap(Width, Height);
                        Graphics m = Graphics.FromImage(_Measure);
                        m.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        m.DrawImage(_staticBackground, 0, 0);
                        m.DrawImage(_txtLayer, 0, 0);
                        m.DrawImage(_TrendCache, 0, 0);
                    }
                }
                catch (Exception e)
                {
                    // The frame ends with whatever was drawn so far.
                    Console.WriteLine(e.Message);
                }
            }
            // Sent outside the lock, once per paint that finds playback finished.
            if (bFinish)
            {
                Dictionary<string, Object> dicRes = new Dictionary<string, Object>();
                dicRes.Add("STATUS", "STOP");
                _FireInfo(dicRes);
            }
        }

        /// <summary>
        /// Each tick only schedules a repaint; all fetching and drawing happens in drawDisplay.
        /// </summary>
        private void tCountingTimer_Tick(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// In measure mode, with the pointer inside the plot, the cursor follows the mouse X. Once
        /// both touch lines are visible the cursor is hidden.
        /// </summary>
        private void TrendPanel_MouseMove(object sender, MouseEventArgs e)
        {
            bool bDuringTable = false;
            if (Mode == EPanelMode.EPM_MEASURE)
            {
                if (rfTable.Contains(e.Location))
                    bDuringTable = true;
            }
            // Both points are chosen, so the cursor is hidden and the mouse is otherwise ignored.
            if (ttl0.Visible && ttl1.Visible)
            {
                ttlcCursor.Visible = false;
                return;
            }
            if (bDuringTable && EPanelMode.EPM_MEASURE == Mode)
            {
                ttlcCursor.Location = new Point(e.Location.X, ttlcCursor.Location.Y);
                ttlcCursor.Visible = true;
            }
        }

        /// <summary>
        /// Gives a touch line the slice of _Measure under it as its background and centres it on
        /// i_nX. Example: width 13 at x = 300 gives a left edge of 294. _Measure must already
        /// exist, which requires a paint in measure mode.
        /// </summary>
        protected void setupTrendTouchLine(TrendTouchLine i_ttl, int i_nX)
        {
            Bitmap bitmapTmp = new Bitmap(i_ttl.Width, i_ttl.Height);
            int nAdjustSampleX = i_nX - (i_ttl.Width / 2);
            using (Graphics g = Graphics.FromImage(bitmapTmp))
            {
                g.DrawImage(_Measure, new Rectangle(0, 0, i_ttl.Width, i_ttl.Height), new Rectangle(nAdjustSampleX, i_ttl.Location.Y, i_ttl.Width, i_ttl.Height), GraphicsUnit.Pixel);
            }
            i_ttl.BKImage = bitmapTmp;
            i_ttl.Location = new Point(nAdjustSampleX, i_ttl.Location.Y);
            i_ttl.Visible = true;
            i_ttl.Checked = true;
        }

        /// <summary>
        /// Returns an empty string for any point.
        /// </summary>
        protected String makePointMsg(Point p)
        {
            String s = "";
            return s;
        }

        /// <summary>
        /// Prompt for the next step: first point when no touch line is shown, second point when one
        /// is. With both shown, the text is left unchanged. bClear blanks it.
        /// </summary>
        protected void makeCursorMsg(bool bClear=false)
        {
            if(bClear)
            {
                lblCursorMsg.Text = "";
                return;
            }
            int iCnt = 0;
            if (ttl0.Visible)
            {
                ++iCnt;
            }
            if (ttl1.Visible)
            {
                ++iCnt;
            }
            if(0==iCnt)
            {
                lblCursorMsg.Text = "Choose first point.";
            }
            else if (1==iCnt)
            {
                lblCursorMsg.Text = "Choose second point.";
            }
        }

        /// <summary>
        /// Hiding the lines fires their VisibleChanged handlers, which refresh the prompt.
        /// </summary>
        public void ClearSelection()
        {
            ttl0.Visible = ttl1.Visible = false;
        }

        /// <summary>
        /// When both lines are placed, writes their times in ascending order and returns true;
        /// otherwise the ref arguments are left as passed and it returns false.
        /// </summary>
        public bool HasRange(ref DateTime ir_dt0, ref DateTime ir_dt1)
        {
            bool bRes = false;
            if (ttl0.Visible && ttl1.Visible)
            {
                DateTime dt0 = _getLineDateTime(ttl0);
                DateTime dt1 = _getLineDateTime(ttl1);
                if(dt0 < dt1)
                {
                    ir_dt0 = dt0;
                    ir_dt1 = dt1;
                }
                else
                {
                    ir_dt0 = dt1;
                    ir_dt1 = dt0;
                }
                bRes = true;
            }
            return bRes;
        }

        /// <summary>
        /// Raises onChooseRange with the two line times in ascending order; does nothing when no
        /// handler is attached.
        /// </summary>
        private void nextZoom()
        {
            if(null!=onChooseRange)
            {
                DateTime dt0 = _getLineDateTime(ttl0);
                DateTime dt1 = _getLineDateTime(ttl1);
                if (dt0 < dt1)
                {
                    onChooseRange(dt0, dt1);
                }
                else
                {
                    onChooseRange(dt1, dt0);
                }
            }
        }

        /// <summary>
        /// Places a touch line at the cursor. If exactly one is placed, it sets the other, shows
        /// the value table and raises the range. Otherwise it (re)places ttl0 and shows the table
        /// without raising a range.
        /// </summary>
        private void ttlcCursor_MouseDown(object sender, MouseEventArgs e)
        {
            if(Mode != EPanelMode.EPM_MEASURE)
            {
                return;
            }
            if (ttl0.Visible && !ttl1.Visible)
            {
                setupTrendTouchLine(ttl1, ttlcCursor.Location.X);
                // The signal panel of pmMgr is launched and filled with values at the placed
                // lines.
                pmMgr.LaunchSignalPanel(true);
                pmMgr.SignalInfoPanel.SetData(GenerateSignalInfoData());
                nextZoom();
            }
            else if(!ttl0.Visible && ttl1.Visible)
            {
                setupTrendTouchLine(ttl0, ttlcCursor.Location.X);
                pmMgr.LaunchSignalPanel(true);
                pmMgr.SignalInfoPanel.SetData(GenerateSignalInfoData());
                nextZoom();
            }
            else
            {
                setupTrendTouchLine(ttl0, ttlcCursor.Location.X);
                pmMgr.LaunchSignalPanel(true);
                pmMgr.SignalInfoPanel.SetData(GenerateSignalInfoData());
            }

            // The prompt refreshes here as well as from VisibleChanged.
            makeCursorMsg();
        }

        /// <summary>
        /// Keeps the prompt in step with ttl1 being shown or hidden.
        /// </summary>
        private void ttl1_VisibleChanged(object sender, EventArgs e)
        {
            makeCursorMsg();
        }

        /// <summary>
        /// Same prompt refresh for ttl0.
        /// </summary>
        private void ttl0_VisibleChanged(object sender, EventArgs e)
        {
            makeCursorMsg();
        }

        /// <summary>
        /// Uses the same source choice as drawDisplay: live service data, or the loaded recording.
        /// </summary>
        private List<TrendChannel>_getSignalData(DateTime i_dtStart, DateTime i_dtEnd)
        {
            List<TrendChannel> ltc = null;
            if (IsRealTime)
            {
                ltc = this._vfdsInst.GetIntervalSignal(i_dtStart, i_dtEnd);
            }
            else
            {
                ltc = this._vfdsInst.LoadIntervalSignal(i_dtStart, i_dtEnd);
            }
            return ltc;
        }

        /// <summary>
        /// Takes this channel's samples in list order and returns the Value of the first one
        /// strictly after the target, or the last one if none is later. Example: samples at 1.0,
        /// 1.5 and 2.0 s give 2.0 for a target of 1.7 s and also for 2.5 s. Returns false, leaving
        /// ir_dRes untouched, for a MinValue target, a null or empty list, or no samples for the
        /// channel.
        /// </summary>
        private bool GetData(List<TrendChannel> i_lAllData, int i_nSignalID, DateTime i_dtTarget, ref double ir_dRes)
        {
            bool bRes = false;
            if (DateTime.MinValue != i_dtTarget)
            {
                if (null != i_lAllData && 0 < i_lAllData.Count)
                {
                    List<TrendChannel> ltcTmp = i_lAllData.Where(e => e.channel_id == i_nSignalID).ToList();
                    if (0 < ltcTmp.Count)
                    {
                        int i = 0;
                        int nMin = ltcTmp.Count;
                        for (; i < nMin; ++i)
                        {
                            if (new DateTime(ltcTmp[i].lTime) > i_dtTarget)
                            {
                                break;
                            }
                        }
                        if (i == nMin)
                        {
                            ir_dRes = ltcTmp[nMin - 1].Value;
                        }
                        else
                        {
                            ir_dRes = ltcTmp[i].Value;
                        }
                        bRes = true;
                    }
                }
            }
            return bRes;
        }

        /// <summary>
        /// Converts a line's left edge to time: Duration·(x - X)/W added to _dtDisplayStart.
        /// Example: W = 640, Duration = 10 s, x = 225 gives 2.5 s after the display start.
        /// </summary>
        private DateTime _getLineDateTime(TrendTouchLine i_ttl)
        {
            TimeSpan ts = new TimeSpan((long)(tlLayout.Duration.Ticks * (i_ttl.Location.X - rfTable.X) / rfTable.Width));
            return this._dtDisplayStart.Add(ts);
        }

        /// <summary>
        /// Builds one row per channel with the value at each placed line, read from the ±1 s around
        /// the line's time, plus the time and value differences.
        /// </summary>
        protected DataTable GenerateSignalInfoData ()
        {
            DataTable dtRes = new DataTable();
            DataColumn dcChannel = new DataColumn("Channel", typeof(String));
            dtRes.Columns.Add(dcChannel);
            DataColumn dcSignal1 = new DataColumn("Signal 1", typeof(String));
            dtRes.Columns.Add(dcSignal1);
            DataColumn dcSignal2 = new DataColumn("Signal 2", typeof(String));
            dtRes.Columns.Add(dcSignal2);
            DataColumn dcTimeDif = new DataColumn("Time Dif", typeof(String));
            dtRes.Columns.Add(dcTimeDif);
            DataColumn dcValueDif = new DataColumn("Value Dif", typeof(String));
            dtRes.Columns.Add(dcValueDif);

            // float.MinValue marks "no time difference" until both lines are placed.
            float fTimeDifTicks = float.MinValue;
            if (ttl0.Visible && ttl1.Visible)
            {
                TimeSpan tsTimeDif = tlLayout.Duration;
                fTimeDifTicks = (tsTimeDif.Ticks * Math.Abs(ttl1.Location.X - ttl0.Location.X)) / rfTable.Width;
            }
            List<TrendChannel> ltcLeft = null;
            List<TrendChannel> ltcRight = null;
            DateTime dtLeft = DateTime.MinValue;
            DateTime dtRight = DateTime.MinValue;
            if (ttl0.Visible)
            {
                dtLeft = _getLineDateTime(ttl0);
                ltcLeft = _getSignalData(dtLeft.AddSeconds(-1), dtLeft.AddSeconds(1));
            }
            if (ttl1.Visible)
            {
                dtRight = _getLineDateTime(ttl1);
                ltcRight = _getSignalData(dtRight.AddSeconds(-1), dtRight.AddSeconds(1));
            }
            for (int i = 0; i < _nMaxTrendNum; ++i)
            {
                double dRes1 = double.MinValue;
                double dRes2 = double.MinValue;
                int nCnt = 0;
                if (GetData(ltcLeft, i + 1, dtLeft, ref dRes1))
                {
                    nCnt += 1;
                }
                if (GetData(ltcRight, i + 1, dtRight, ref dRes2))
                {
                    nCnt += 1;
                }
                DataRow dr = dtRes.NewRow();
                // The Channel column shows the channel id used in the lookup above.
                dr["Channel"] = String.Format("{0}", i + 1);
                // Shows "-" when that line is not placed or no value was found for the channel.
                dr["Signal 1"] = (DateTime.MinValue == dtLeft || dRes1.Equals(double.MinValue)) ? "-" : dRes1.ToString("f2");
                dr["Signal 2"] = (DateTime.MinValue == dtRight || dRes2.Equals(double.MinValue)) ? "-" : dRes2.ToString("f2");
                // The differences are filled only when both lines are placed and both lookups
                // succeeded; otherwise "-".
                dr["Time Dif"] = (fTimeDifTicks == float.MinValue || 2 != nCnt) ? "-" : (new TimeSpan((long)fTimeDifTicks)).ToString();
                dr["Value Dif"] = (fTimeDifTicks == float.MinValue || 2 != nCnt) ? "-" : Math.Abs(dRes2 - dRes1).ToString("f2");
                dtRes.Rows.Add(dr);
            }
            return dtRes;
        }
        #region Overrite for UserControl Basic
        /// <summary>
        /// Disposes the designer container, which owns the timer, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Container the timer is created in, so it is disposed with the control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer tCountingTimer;
        private System.Windows.Forms.Label lblCursorMsg;
        private TrendTouchLine ttl0;
        private TrendTouchLine ttl1;
        private TrendTouchLineCursor ttlcCursor;

        /// <summary>
        /// Creates the timer, prompt label, cursor and the two touch lines. The touch lines and
        /// cursor start hidden, and their mouse and visibility handlers are wired to the methods
        /// above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tCountingTimer = new System.Windows.Forms.Timer(this.components);
            this.lblCursorMsg = new System.Windows.Forms.Label();
            this.ttlcCursor = new TrendTouchLineCursor();
            this.ttl0 = new TrendTouchLine();
            this.ttl1 = new TrendTouchLine();
            this.SuspendLayout();
            // 
            // tCountingTimer
            // 
            this.tCountingTimer.Tick += new System.EventHandler(this.tCountingTimer_Tick);
            // 
            // lblCursorMsg
            // 
            this.lblCursorMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCursorMsg.AutoSize = true;
            this.lblCursorMsg.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblCursorMsg.ForeColor = System.Drawing.Color.OrangeRed;
            this.lblCursorMsg.Location = new System.Drawing.Point(32, 206);
            this.lblCursorMsg.Name = "lblCursorMsg";
            this.lblCursorMsg.Size = new System.Drawing.Size(113, 21);
            this.lblCursorMsg.TabIndex = 3;
            this.lblCursorMsg.Text = "lblCursorMsg";
            // 
            // ttlcCursor
            // 
            this.ttlcCursor.BackColor = System.Drawing.Color.OrangeRed;
            this.ttlcCursor.Location = new System.Drawing.Point(480, 36);
            this.ttlcCursor.Name = "ttlcCursor";
            this.ttlcCursor.Size = new System.Drawing.Size(2, 100);
            this.ttlcCursor.TabIndex = 6;
            this.ttlcCursor.Visible = false;
            this.ttlcCursor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ttlcCursor_MouseDown);
            // 
            // ttl0
            // 
            this.ttl0.BKImage = null;
            this.ttl0.Checked = true;
            this.ttl0.LineColor = System.Drawing.Color.OrangeRed;
            this.ttl0.Location = new System.Drawing.Point(635, 13);
            this.ttl0.Name = "ttl0";
            this.ttl0.Size = new System.Drawing.Size(13, 150);
            this.ttl0.TabIndex = 5;
            this.ttl0.Visible = false;
            this.ttl0.VisibleChanged += new System.EventHandler(this.ttl0_VisibleChanged);
            // 
            // ttl1
            // 
            this.ttl1.BKImage = null;
            this.ttl1.Checked = true;
            this.ttl1.LineColor = System.Drawing.Color.OrangeRed;
            this.ttl1.Location = new System.Drawing.Point(543, 13);
            this.ttl1.Name = "ttl1";
            this.ttl1.Size = new System.Drawing.Size(13, 150);
            this.ttl1.TabIndex = 4;
            this.ttl1.Visible = false;
            this.ttl1.VisibleChanged += new System.EventHandler(this.ttl1_VisibleChanged);
            // 
            // TrendPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.ttlcCursor);
            this.Controls.Add(this.ttl0);
            this.Controls.Add(this.ttl1);
            this.Controls.Add(this.lblCursorMsg);
            this.Name = "TrendPanel";
            this.Size = new System.Drawing.Size(750, 226);
            this.SizeChanged += new System.EventHandler(this.TrendPanel_SizeChanged);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TrendPanel_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
