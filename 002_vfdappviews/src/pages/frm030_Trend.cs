/*
 * Builds the trend page: a plot panel and six rows of settings, each row choosing a signal, a
 * scaling, a color and a line width. On entry, the signal lists are filled from the drive service,
 * and the service's channels are reset on a background worker behind the wait overlay. Start sends
 * the six channel settings to the service and then starts the panel live. Stop halts it, and the
 * panel reports the end of a replay through its info event. Save, Open and Delete work through the
 * service's stored recordings, with modal dialogs from the page manager. The Start, Save and Open
 * buttons are enabled only while nothing is plotting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NorsaVan.app.models;
using vfd.app.views.uicomponent;
using static NorsaVan.app.models.VFD_DataStructure;

namespace vfd.app.views.pages
{
    /// <summary>
    /// Records up to six drive signals and plots them (TrendPanel); after Stop the plot can be
    /// measured with two cursors, saved under a name, and saved recordings opened, replayed and
    /// deleted.
    /// </summary>
    public class frm030_Trend : frmBase
    {
        /// <summary>What TrendPanel draws: the time span shown and each channel's pen.</summary>
        public class TrendLayout
        {
            /// <summary>
            /// One channel's pen. List position i in Signals is drawn for channel i+1.
            /// </summary>
            public class TrendSignal
            {
                public Color SignalColor { get; set; }
                public float width { get; set; }
            }

            public bool First { get; set; }
            public TimeSpan Duration { get; set; }
            public List<TrendSignal> Signals { get; set; }
        }

        /// <summary>
        /// Sets the number of setting rows, of layout signals and of channels passed to the panel
        /// and the service.
        /// </summary>
        private const int Channels = 6;
        /// <summary>
        /// One default color per channel in row order. These must be names Color.FromName knows; an
        /// unknown name gives a color with all components zero.
        /// </summary>
        private static readonly string[] ColorNames = { "Red", "Blue", "Green", "Orange", "Purple", "Brown" };

        private Label lblTitle;
        private TrendPanel tpTrend;
        /// <summary>
        /// These four lists run in parallel: index i in each is the same channel row.
        /// </summary>
        private readonly List<ComboBox> lcmbSignal = new List<ComboBox>();
        private readonly List<ComboBox> lcmbScaling = new List<ComboBox>();
        private readonly List<ComboBox> lcmbColor = new List<ComboBox>();
        private readonly List<ComboBox> lcmbWidth = new List<ComboBox>();
        private TextBox txtName;
        private ImageButton btnStart;
        private ImageButton btnStop;
        private ImageButton btnSave;
        private ImageButton btnOpen;
        private ImageButton btnBack;
        private BackgroundWorker bwResetChannel;

        public frm030_Trend()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting SelectedItem to a value missing from the items leaves no selection. The signal
        /// combos are built that way, with null, because their items arrive in SetData.
        /// </summary>
        private ComboBox addCombo(List<ComboBox> i_list, int i_nX, int i_nY, int i_nWidth, IEnumerable<string> i_items, string i_sSelect)
        {
            ComboBox cmb = new ComboBox { Location = new Point(i_nX, i_nY), Size = new Size(i_nWidth, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            cmb.Items.AddRange(i_items.Cast<object>().ToArray());
            cmb.SelectedItem = i_sSelect;
            i_list.Add(cmb);
            Controls.Add(cmb);
            return cmb;
        }

        private ImageButton addButton(string i_sName, int i_nX, int i_nY, EventHandler i_click)
        {
            ImageButton btn = new ImageButton { Name = i_sName, Location = new Point(i_nX, i_nY), Size = new Size(75, 23) };
            btn.Click += i_click;
            Controls.Add(btn);
            return btn;
        }

        /// <summary>
        /// Row i sits at y 385 + 26·i; for example, row 3 (i = 2) at y 437. The layout is set last
        /// because layout() reads the color and width combos, which must exist by then.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lblTitle = new Label { Name = "lblTitle", AutoSize = true, Location = new Point(30, 25), ForeColor = Color.White, Font = new Font("Microsoft Sans Serif", 24F, FontStyle.Bold), Text = "lblTitle" };
            this.Controls.Add(this.lblTitle);
            this.tpTrend = new TrendPanel { Name = "tpTrend", Location = new Point(25, 75), Size = new Size(750, 300) };
            this.Controls.Add(this.tpTrend);
            for (int i = 0; i < Channels; i++)
            {
                int nY = 385 + i * 26;
                Controls.Add(new Label { Location = new Point(25, nY + 3), AutoSize = true, ForeColor = Color.White, Text = string.Format("{0}", i + 1) });
                addCombo(lcmbSignal, 50, nY, 300, new string[0], null);
                addCombo(lcmbScaling, 360, nY, 80, VFD_GlobalValue.channelSacle.Keys, "100%");
                addCombo(lcmbColor, 450, nY, 90, ColorNames, ColorNames[i]);
                addCombo(lcmbWidth, 550, nY, 50, new[] { "1", "2", "3", "4" }, "2");
            }
            this.btnStart = addButton("btnStart", 620, 385, btnStart_Click);
            this.btnStop = addButton("btnStop", 700, 385, btnStop_Click);
            this.txtName = new TextBox { Name = "txtName", Location = new Point(620, 420), Size = new Size(155, 20) };
            this.Controls.Add(this.txtName);
            this.btnSave = addButton("btnSave", 620, 445, btnSave_Click);
            this.btnOpen = addButton("btnOpen", 700, 445, btnOpen_Click);
            this.btnBack = addButton("btnBack", 700, 520, btnBack_Click);
            this.bwResetChannel = new BackgroundWorker();
            this.bwResetChannel.DoWork += bwResetChannel_DoWork;
            this.Name = "frm030_Trend";
            this.Size = new Size(800, 600);
            this.ResumeLayout(false);
            this.PerformLayout();
            this.tpTrend.onUpdateTrendInfo += tpTrend_onUpdateTrendInfo;
            this.tpTrend.SetLayout(layout());
        }

        /// <summary>Channels and scaling ranges are set up behind the wait overlay, as on the monitor.</summary>
        private void bwResetChannel_DoWork(object sender, DoWorkEventArgs e)
        {
            // DoWork runs off the UI thread, so the overlay goes through Invoke. Invoke blocks, so
            // the overlay is up before ResetChannel starts.
            Invoke((MethodInvoker)(() => pmMgr.ShowBlockingWaiting(true)));
            GetVFDService().ResetChannel();
            Invoke((MethodInvoker)(() => pmMgr.ShowBlockingWaiting(false)));
        }

        /// <summary>
        /// Each entry refills every signal combo and selects the last entry, e.g. index 4 of five
        /// signals. An empty list gives index -1, so no selection. The reset worker starts only if
        /// a previous reset has ended.
        /// </summary>
        public override void SetData(Dictionary<string, object> i_dicData)
        {
            base.SetData(i_dicData);
            List<string> lSignals = GetVFDService().GetTrendParameters();
            foreach (ComboBox cmb in lcmbSignal)
            {
                cmb.Items.Clear();
                cmb.Items.AddRange(lSignals.ToArray());
                cmb.SelectedIndex = lSignals.Count - 1;
            }
            showRunning(false);
            if (!bwResetChannel.IsBusy)
            {
                bwResetChannel.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Leaving stops only a running plot and always hides the cursor readings window.
        /// </summary>
        public override void LeaveData(Dictionary<string, object> i_dicData = null)
        {
            if (TrendPanel.EStatus.ES_RUNNING == tpTrend.PanelStatus)
            {
                tpTrend.Stop();
            }
            pmMgr.LaunchSignalPanel(false);
        }

        /// <summary>
        /// Only B is handled here; Start, Stop, Save and Open have no letter key.
        /// </summary>
        protected override bool handleFrmHotKey(Keys keyData)
        {
            bool blHandled = true;
            switch (keyData)
            {
                case Keys.B:
                    btnBack_Click(null, null);
                    break;
                default:
                    blHandled = false;
                    break;
            }
            return blHandled;
        }

        private void showRunning(bool i_bRunning)
        {
            btnStart.Enabled = btnSave.Enabled = btnOpen.Enabled = !i_bRunning;
            btnStop.Enabled = i_bRunning;
        }

        /// <summary>The plot's layout from the channel settings.</summary>
        private TrendLayout layout()
        {
            return new TrendLayout
            {
                First = true,
                Duration = TimeSpan.FromSeconds(10),
                Signals = Enumerable.Range(0, Channels).Select(i => new TrendLayout.TrendSignal
                {
                    SignalColor = Color.FromName((string)lcmbColor[i].SelectedItem),
                    width = float.Parse((string)lcmbWidth[i].SelectedItem)
                }).ToList()
            };
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // Channels are numbered 1 to 6. A signal combo with no selection sends null as its
            // signal name. The service gets the channels before the panel starts, so live data
            // uses these settings.
            List<TrendChannel> lChannels = Enumerable.Range(0, Channels).Select(i => new TrendChannel(i + 1,
                (string)lcmbSignal[i].SelectedItem, (string)lcmbColor[i].SelectedItem, (string)lcmbWidth[i].SelectedItem, (string)lcmbScaling[i].SelectedItem)).ToList();
            GetVFDService().SetTrend(lChannels);
            play(null);
        }

        /// <summary>Plots live when i_sLoadName is null, else replays that recording.</summary>
        private void play(string i_sLoadName)
        {
            // The layout is rebuilt on every start, so color and width changes take effect without
            // leaving the page. Old cursor picks and their readings are cleared first.
            pmMgr.LaunchSignalPanel(false);
            tpTrend.ClearSelection();
            tpTrend.SetLayout(layout());
            tpTrend.Start(GetVFDService(), Channels, i_sLoadName);
            showRunning(true);
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            tpTrend.Stop();
            showRunning(false);
        }

        /// <summary>A replayed recording that reached its end stops the plot.</summary>
        private void tpTrend_onUpdateTrendInfo(Dictionary<string, object> i_dic)
        {
            // Only the "STOP" status is acted on here; other updates are ignored.
            if ("STOP" == (string)i_dic["STATUS"])
            {
                btnStop_Click(null, null);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string sName = txtName.Text.Trim();
            // A name, recorded data and a live (not replayed) plot are all required. Otherwise
            // Save does nothing, and a replayed recording can't be saved again.
            if (0 < sName.Length && tpTrend.HasData && tpTrend.IsRealTime)
            {
                GetVFDService().SaveSignalData(sName);
                txtName.Text = "";
            }
        }

        /// <summary>Saved recordings: one opens for replay, one is deleted after confirmation.</summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            frm180_Open ucb = pmMgr.GetUicomponent(typeof(frm180_Open).Name) as frm180_Open;
            ucb.CHMTarget = GetType().Name;
            ucb.PrepareData(GetVFDService().GetTrendMonitorSavedName());
            ucb.Title = pmMgr.GetTranslateString("frm030_Trend_OpenTitle");
            // The dialog closes before playback. An empty or whitespace name, e.g. a cancel, plays
            // nothing.
            ucb.EventResult += (string i_sName, frm180_Open i_inst) =>
            {
                pmMgr.CloseModel(i_inst);
                if (!string.IsNullOrWhiteSpace(i_sName))
                {
                    play(i_sName);
                }
            };
            // The confirmation opens above the open dialog. On OK, the recording is deleted from
            // the service and from the dialog's list, and the dialog stays open.
            ucb.SetupDelete((string i_sName, frm180_Open i_inst) =>
            {
                ConfirmMessageBox confirm = pmMgr.GetUicomponent(typeof(ConfirmMessageBox).Name) as ConfirmMessageBox;
                confirm.EventResult += (ConfirmMessageBox.CMResult i_cmr, ConfirmMessageBox i_inst2) =>
                {
                    pmMgr.CloseModel(i_inst2);
                    // Checked again because the name passed here may be empty.
                    if (ConfirmMessageBox.CMResult.CMR_OK == i_cmr && 0 < i_sName.Length)
                    {
                        GetVFDService().DeleteSignalData(i_sName);
                        ucb.DeleteSelected();
                    }
                };
                confirm.Message = pmMgr.GetTranslateString("frm030_Trend_DeleteMessage_text");
                confirm.Title = pmMgr.GetTranslateString("frm030_Trend_DeleteTitle_text");
                pmMgr.DoModel(confirm);
            });
            pmMgr.DoModel(ucb);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            pmMgr.ShowPage(typeof(frm010_Main).Name);
        }
    }
}
