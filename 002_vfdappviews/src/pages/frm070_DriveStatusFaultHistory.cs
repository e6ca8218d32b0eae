/*
 * Shows a page with three tabs: drive status, fault history and fault trace. Each tab button
 * colours the buttons and shows one of three stacked panels, filling it from a layout list that
 * the VFD service returns. The drive status tab subscribes to the service's drive status event and
 * turns on its auto-refresh, so later events switch the lights in place. On the fault trace tab,
 * the checkbox does the same for the trace event, and each event rebuilds the value rows. The back
 * button opens the main page and stops both auto-refreshes.
 */
using NorsaVan.app.models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static VFD_API.VFDService;
using vfd.app.models;
using vfd.app.views.uicomponent;

namespace vfd.app.views.pages
{
    public partial class frm070_DriveStatusFaultHistory : frmBase
    {
        protected enum ePage
        {
            /// <summary>
            /// Used only as the starting value of _curPage, so it never matches a real tab.
            /// </summary>
            EP_Unknow = -1,
            EP_DrivateStatus,
            EP_FaultHistory,
            EP_FaultTrace,
        }

        /// <summary>
        /// Chooses which tracking list _appendDataDriveStatus fills.
        /// </summary>
        protected enum eDriveCom
        {
            CM_Basic,
            CM_IO
        }

        /// <summary>
        /// Height of one text row. Row pitch is this plus the gap _nPaddingY: 21 + 5 = 26 px for
        /// drive status lights and for history and trace rows.
        /// </summary>
        private const int _nTextHeight = 21;
        private const int _nPaddingY = 5;

        /// <summary>
        /// Starts as EP_Unknow so the first showPage call always passes the same-page check and
        /// builds the content.
        /// </summary>
        private ePage _curPage = ePage.EP_Unknow;
        /// <summary>
        /// Both handlers are built once in the constructor, and that same instance is used for
        /// every subscribe and unsubscribe.
        /// </summary>
        private DE_FaultTraceInfo FaultTraceInfoEH;
        private DE_DriveStatusInfo DriveStatusInfoEH;
        /// <summary>
        /// Generated controls are kept here so a later fill can remove only them and leave the
        /// header labels in place.
        /// </summary>
        private List<Control> _lFaultTraceComponents = new List<Control>();
        private List<Control> _lBasicDriveComponents = new List<Control>();
        private List<Control> _lIODriveComponents = new List<Control>();
        /// <summary>
        /// Y of the first value row below the trace headers. _prepareTrace sets it to 10 + 21 + 5 *
        /// 2 = 41, and _putOnFaultTrace starts from it on every refill.
        /// </summary>
        private int _faultTraceFirstY;

        public frm070_DriveStatusFaultHistory()
        {
            InitializeComponent();

            // Button and checkbox texts come from the translation lookup, which replaces the
            // designer placeholders.
            btnDriveStatus.Text = pmMgr.GetTranslateString("frm070_DriveStatusFaultHistory_btnDriveStatus_text");
            btnFaultHistory.Text = pmMgr.GetTranslateString("frm070_DriveStatusFaultHistory_btnFaultHistory_text");
            btnFaultTrace.Text = pmMgr.GetTranslateString("frm070_DriveStatusFaultHistory_btnFaultTrace_text");
            chkAutoRefreshFaultTrace.Text = pmMgr.GetTranslateString("frm070_DriveStatusFaultHistory_chkAutoRefreshFaultTrace_text");

            FaultTraceInfoEH = new DE_FaultTraceInfo(this.frm070_DriveStatusFaultHistory_EventFaultTraceInfo);
            DriveStatusInfoEH = new DE_DriveStatusInfo(this.frm070_DriveStatusFaultHistory_EventDriveStatusInfo);
        }

        private void frm070_DriveStatusFaultHistory_Enter(object sender, EventArgs e)
        {
            // Runs each time focus enters the control: it lays the panels out again and reopens
            // the drive status tab.
            reset();
        }

        private void btnDriveStatus_Click(object sender, EventArgs e)
        {
            // showPage runs first, so the lights that the drive status handler looks up by name
            // exist before any event arrives.
            showPage(ePage.EP_DrivateStatus);

            GetVFDService().AutoRefresh( EFunction.EF_DrivateStatus, false );
            // The handler is removed before it is added so repeated clicks, including the one made
            // by reset, do not register it twice. Refresh is turned off around the swap and back
            // on only after the handler is attached.
            GetVFDService().EventDriveStatusInfo -= DriveStatusInfoEH;
            GetVFDService().EventDriveStatusInfo += DriveStatusInfoEH;
            GetVFDService().AutoRefresh( EFunction.EF_DrivateStatus, true );
        }

        private void btnFaultHistory_Click(object sender, EventArgs e)
        {
            // Leaving the drive status tab stops its refresh and detaches the handler, so no
            // updates go to hidden lights.
            GetVFDService().AutoRefresh( EFunction.EF_DrivateStatus, false );
            GetVFDService().EventDriveStatusInfo -= DriveStatusInfoEH;

            showPage(ePage.EP_FaultHistory);
        }

        private void btnFaultTrace_Click(object sender, EventArgs e)
        {
            GetVFDService().AutoRefresh( EFunction.EF_DrivateStatus, false );
            GetVFDService().EventDriveStatusInfo -= DriveStatusInfoEH;

            showPage(ePage.EP_FaultTrace);
        }

        protected void showPage(ePage i_e)
        {
            Color enableColor = Color.FromArgb(151, 218, 248);
            Color disableColor = Color.FromArgb(189, 204, 212);

            btnDriveStatus.BackColor = (i_e == ePage.EP_DrivateStatus) ? enableColor : disableColor;
            btnFaultHistory.BackColor = (i_e == ePage.EP_FaultHistory) ? enableColor : disableColor;
            btnFaultTrace.BackColor = (i_e == ePage.EP_FaultTrace) ? enableColor : disableColor;

            // Button colours are set on every call. Content is rebuilt only on a real tab change,
            // so a second click on the current tab keeps its controls and the checkbox state.
            if (_curPage == i_e) { return; }

            // If the box was checked, this fires CheckedChanged, which stops the trace refresh and
            // removes its handler on any tab change.
            chkAutoRefreshFaultTrace.Checked = false;
            pnlDriveStatus.Visible = (i_e == ePage.EP_DrivateStatus);
            pnlFaultHistory.Visible = (i_e == ePage.EP_FaultHistory);
            pnlFaultTrace.Visible = (i_e == ePage.EP_FaultTrace);

            _curPage = i_e;

            switch (_curPage)
            {
                case ePage.EP_DrivateStatus: _prepareDataDriveStatus(); break;
                case ePage.EP_FaultHistory: _prepareDataFaultHistory(); break;
                case ePage.EP_FaultTrace: _prepareTrace(); break;
            }
        }

        private void _prepareDataDriveStatus()
        {
            // Header size; the IO header starts at 10 + 150 + 5 = 165, and both groups start their
            // rows at 10 + 21 + 10 = 41.
            Size size = new Size(150, _nTextHeight);
            List<VFD_DataStructure.DriveStatus> l = GetVFDService().GetDriveStatusLayout();
            List<VFD_DataStructure.DriveStatus> basic = new List<VFD_DataStructure.DriveStatus>();
            List<VFD_DataStructure.DriveStatus> io = new List<VFD_DataStructure.DriveStatus>();

            foreach (var s in l)
            {
                // Entries whose species is neither "Basic" nor "IO" are dropped and never drawn.
                if ("Basic" == s.species)
                {
                    basic.Add(s);
                }
                else if ("IO" == s.species)
                {
                    io.Add(s);
                }
            }

            // Clearing the panel removes any earlier headers and lights before the two groups are
            // built again.
            pnlDriveStatus.Controls.Clear();
         
            Label lblBasic = new Label()
            {
                Name = "Basic Status"
            };
            lblBasic.Location = new Point(10, 10);
            lblBasic.ForeColor = Color.FromArgb(255, 32, 139, 203);
            lblBasic.Font = new Font(Font.FontFamily, 14.0f, FontStyle.Bold);
            lblBasic.Text = "Basic Status";
            lblBasic.Size = size;
            pnlDriveStatus.Controls.Add(lblBasic);
            _appendDataDriveStatus(eDriveCom.CM_Basic, new Point(lblBasic.Location.X, lblBasic.Location.Y + lblBasic.Height + 10), basic);

            {
                Label lblIO = new Label()
                {
                    Name = "IO Status"
                };
                lblIO.Location = new Point(lblBasic.Location.X + lblBasic.Width + 5, 10);
                lblIO.ForeColor = Color.FromArgb(255, 32, 139, 203);
                lblIO.Font = new Font(Font.FontFamily, 14.0f, FontStyle.Bold);
                lblIO.Text = "IO Status";
                lblIO.Size = size;
                pnlDriveStatus.Controls.Add(lblIO);
                _appendDataDriveStatus(eDriveCom.CM_IO, new Point(lblIO.Location.X, lblIO.Location.Y + lblIO.Height + 10), io);
            }
        }

        private void _appendDataDriveStatus(eDriveCom i_com ,Point i_start, List<VFD_DataStructure.DriveStatus> i_lData)
        {
            // Each row is a 12 x 12 light with its label 17 px to the right. Rows step down by 21
            // + 5 = 26 px.
            Size SIZE_TEXT = new Size(100, _nTextHeight);
            Size SIZE_LIGHT = new Size(12, 12);
            int nowY = i_start.Y;
            int nowX = i_start.X;
            int eachRow = _nTextHeight + _nPaddingY;

            // Removes this group's controls from an earlier build. Any other group value returns
            // before anything is drawn.
            switch (i_com)
            {
                case eDriveCom.CM_Basic:
                    foreach (Control c in _lBasicDriveComponents) { pnlDriveStatus.Controls.Remove(c); }
                    _lBasicDriveComponents.Clear();
                    break;
                case eDriveCom.CM_IO:
                    foreach (Control c in _lIODriveComponents) { pnlDriveStatus.Controls.Remove(c); }
                    _lIODriveComponents.Clear();
                    break;
                default:
                    return;
            }

            foreach (VFD_DataStructure.DriveStatus ds in i_lData)
            {
                StatusLight sl = StatusLight.GetStatusLight(SIZE_LIGHT, Util.ParseColor(ds.color), Util.ParseColor(Util.ToDarkColor(ds.color)));
                // The name species + "_sl_" + item is the key _updateDataDriveStatus uses to find
                // this light, so it must stay in step with that method.
                sl.Name = ds.species +  "_sl_" + ds.item;
                sl.Location = new Point(nowX, nowY);
                sl.ShowLight(ds.status);
                sl.Invalidate(false);
                pnlDriveStatus.Controls.Add(sl);

                Label lbl = new Label()
                {
                    Name = ds.item
                };
                lbl.Location = new Point(nowX + SIZE_LIGHT.Width + 5, nowY);
                lbl.Size = SIZE_TEXT;
                lbl.Text = ds.item;
                lbl.Font = new Font(Font.FontFamily, 9.0f);
                lbl.ForeColor = Color.Black;
                pnlDriveStatus.Controls.Add(lbl);

                switch (i_com)
                {
                    case eDriveCom.CM_Basic:
                        _lBasicDriveComponents.Add(sl);
                        _lBasicDriveComponents.Add(lbl);
                        break;
                    case eDriveCom.CM_IO:
                        _lIODriveComponents.Add(sl);
                        _lIODriveComponents.Add(lbl);
                        break;
                }

                nowY += eachRow;

                // Moves to a new column 120 px to the right when the next row would pass the panel
                // bottom. With the height of 235 set by reset and a start of 41, rows sit at 41 to
                // 197, and the eighth row would need 223 + 21 = 244, so each column holds seven.
                if (nowY + SIZE_TEXT.Height > pnlDriveStatus.Height)
                {
                    nowY = i_start.Y;
                    nowX += SIZE_TEXT.Width + 20;
                }
            }
        }

        /// <summary>
        /// Every entry must match a light from the last layout build, because the lookup takes the
        /// first result directly. A light is redrawn only when the new status differs from the one
        /// its current image shows.
        /// </summary>
        private void _updateDataDriveStatus(List<VFD_DataStructure.DriveStatus> i_lData)
        {
            bool bNowStatus = false;
            bool bTmpStatus = false;
            for (int i = 0; i < i_lData.Count; i++)
            {
                bNowStatus = i_lData[i].status;
                string name = i_lData[i].species + "_sl_" + i_lData[i].item;
                StatusLight sl = pnlDriveStatus.Controls.Find(name, false)[0] as StatusLight;
                bTmpStatus = sl.LightStatus(sl.Image);

                if (bNowStatus != bTmpStatus)
                {
                    sl.ShowLight(bNowStatus);
                }
            }
        }

        private void _prepareDataFaultHistory()
        {
            // The value column X is the configured fraction of the panel width, read before the
            // panel is resized. After reset that width is already the content width, so 0.5 gives
            // 317, and each header is then 307 px wide.
            int nValueY = (int)(pnlFaultHistory.Width * SettingService.DirectGetFloat("frm070_DriveStatusFaultHistory_FaultHistory_ValuePositionPercent"));

            List<VFD_DataStructure.FaultHistory> l = GetVFDService().GetFaultHistoryLayout();
            pnlFaultHistory.Controls.Clear();
            // Fault history has no refresh event; its rows are built only when the tab is opened
            // from another tab.
            pnlFaultHistory.Size = pnlContent.Size;

            Label lblMonitors = new Label()
            {
                Name = "Monitors",
            };
            lblMonitors.Location = new Point(10, 10);
            lblMonitors.ForeColor = Color.FromArgb(255, 32, 139, 203);
            lblMonitors.Font = new Font(Font.FontFamily, 14.0f, FontStyle.Bold);
            lblMonitors.Text = "Monitors";
            lblMonitors.Size = new Size(nValueY - 10, _nTextHeight);
            pnlFaultHistory.Controls.Add(lblMonitors);

            Label lblValue = new Label()
            {
                Name = "Value",
            };
            lblValue.Location = new Point(nValueY, 10);
            lblValue.ForeColor = Color.FromArgb(255, 32, 139, 203);
            lblValue.Font = new Font(Font.FontFamily, 14.0f, FontStyle.Bold);
            lblValue.Text = "Value";
            lblValue.Size = new Size(this.pnlFaultHistory.Width - nValueY - 10, _nTextHeight);
            pnlFaultHistory.Controls.Add(lblValue);

            // Rows start at 10 + 21 + 10 = 41 and step by 26 px. A null value is shown as "-".
            int top = lblMonitors.Location.Y + lblMonitors.Height + _nPaddingY * 2;

            foreach (VFD_DataStructure.FaultHistory s in l)
            {
                Label lblItem = new Label()
                {
                    Name = s.item,
                };
                lblItem.Location = new Point(lblMonitors.Location.X, top);
                lblItem.ForeColor = Color.Black;
                lblItem.Font = new Font(Font.FontFamily, 9.0f);
                lblItem.Text = s.item;
                lblItem.Size = lblMonitors.Size;
                pnlFaultHistory.Controls.Add(lblItem);

                Label lblValues = new Label()
                {
                    Name = s.value,
                };
                lblValues.Location = new Point(lblValue.Location.X, top);
                lblValues.ForeColor = Color.Black;
                lblValues.Font = new Font(Font.FontFamily, 9.0f);
                lblValues.Text = (s.value == null) ? "-" : s.value;
                lblValues.Size = lblValue.Size;
                pnlFaultHistory.Controls.Add(lblValues);

                top += _nTextHeight + _nPaddingY;
            }
        }

        private void _prepareTrace()
        {
            List<VFD_DataStructure.FaultTrace> l = GetVFDService().GetFaultTraceLayout();
            pnlFaultTraceInner.Controls.Clear();
            // The inner panel leaves room for the checkbox strip below it: 235 - 38 = 197 px with
            // the reset sizes. It is resized before the value column X is taken from its width.
            pnlFaultTraceInner.Size = new Size(pnlContent.Size.Width, pnlContent.Size.Height - panel1.Height);
            int nValueY = (int)(pnlFaultTraceInner.Width * SettingService.DirectGetFloat("frm070_DriveStatusFaultHistory_FaultTrace_ValuePositionPercent"));

            // The headers are named "Monitors" and "Value" because _putOnFaultTrace finds them by
            // those names for the row X positions and sizes.
            Label lblMonitors = new Label()
            {
                Name = "Monitors",
            };
            lblMonitors.Location = new Point(10, 10);
            lblMonitors.ForeColor = Color.FromArgb(255, 32, 139, 203);
            lblMonitors.Font = new Font(Font.FontFamily, 14.0f, FontStyle.Bold);
            lblMonitors.Text = "Monitors";
            lblMonitors.Size = new Size(nValueY - 10, _nTextHeight);
            pnlFaultTraceInner.Controls.Add(lblMonitors);

            Label lblValue = new Label()
            {
                Name = "Value",
            };
            lblValue.Location = new Point(nValueY, 10);
            lblValue.ForeColor = Color.FromArgb(255, 32, 139, 203);
            lblValue.Font = new Font(Font.FontFamily, 14.0f, FontStyle.Bold);
            lblValue.Text = "Value";
            lblValue.Size = new Size(this.pnlFaultTraceInner.Width - nValueY - 10, _nTextHeight);
            pnlFaultTraceInner.Controls.Add(lblValue);

            int top = lblMonitors.Location.Y + lblMonitors.Height + _nPaddingY * 2;
            _faultTraceFirstY = top;
            _putOnFaultTrace(l);
        }

        private void reset()
        {
            // All three panels fill the content area at its origin, stacked on each other;
            // showPage makes only one of them visible.
            pnlDriveStatus.Size = pnlContent.Size;
            pnlFaultHistory.Size = pnlContent.Size;
            pnlFaultTrace.Size = pnlContent.Size;
            pnlDriveStatus.Location = new Point(0, 0);
            pnlFaultHistory.Location = new Point(0, 0);
            pnlFaultTrace.Location = new Point(0, 0);

            btnDriveStatus_Click(null, null);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Opens the main page and then stops both auto-refreshes; the event handlers stay
            // attached.
            pmMgr.ShowPage(typeof(frm010_Main).Name, null);
            GetVFDService().AutoRefresh( EFunction.EF_FaultTrace, false );
            GetVFDService().AutoRefresh( EFunction.EF_DrivateStatus, false );
        }

        private void chkAutoRefreshFaultTrace_CheckedChanged(object sender, EventArgs e)
        {
            // Checking subscribes and then starts the refresh; unchecking stops the refresh and
            // then unsubscribes. Checked values alternate, so the handler is never added twice in
            // a row.
            if (chkAutoRefreshFaultTrace.Checked)
            {
                GetVFDService().EventFaultTraceInfo += FaultTraceInfoEH;
                GetVFDService().AutoRefresh( EFunction.EF_FaultTrace, true );
            }
            else
            {
                GetVFDService().AutoRefresh( EFunction.EF_FaultTrace, false );
                GetVFDService().EventFaultTraceInfo -= FaultTraceInfoEH;
            }
        }

        /// <summary>
        /// Called by _prepareTrace and by every trace event. It needs the header labels that
        /// _prepareTrace creates, since it reads their positions and sizes by name.
        /// </summary>
        public void _putOnFaultTrace(List<VFD_DataStructure.FaultTrace> lData)
        {
            int top = _faultTraceFirstY;

            // Only the value rows from the last fill are removed, with the fonts made for them;
            // the two header labels stay in place.
            foreach(Control c in _lFaultTraceComponents)
            {
                pnlFaultTraceInner.Controls.Remove(c);
                c.Font.Dispose();
                c.Dispose();
            }
            _lFaultTraceComponents.Clear();

            // Each entry adds an item label under "Monitors" and a value label under "Value", with
            // a row pitch of 26 px from Y 41. Rows past the panel height are reached through the
            // inner panel's scrolling.
            foreach (VFD_DataStructure.FaultTrace s in lData)
            {
                Label lblItem = new Label();
                lblItem.Location = new Point(pnlFaultTraceInner.Controls["Monitors"].Location.X, top);
                lblItem.ForeColor = Color.Black;
                lblItem.Font = new Font(Font.FontFamily, 9.0f);
                lblItem.Text = s.item;
                lblItem.Size = pnlFaultTraceInner.Controls["Monitors"].Size;
                pnlFaultTraceInner.Controls.Add(lblItem);

                Label lblValues = new Label()
                {
                    Name = s.value,
                };
                lblValues.Location = new Point(pnlFaultTraceInner.Controls["Value"].Location.X, top);
                lblValues.ForeColor = Color.Black;
                lblValues.Font = new Font(Font.FontFamily, 9.0f);
                lblValues.Text = (s.value == null) ? "-" : s.value;
                lblValues.Size = pnlFaultTraceInner.Controls["Value"].Size;
                pnlFaultTraceInner.Controls.Add(lblValues);

                top += _nTextHeight + _nPaddingY;

                _lFaultTraceComponents.Add(lblItem);
                _lFaultTraceComponents.Add(lblValues);
            }
        }

        private void frm070_DriveStatusFaultHistory_EventFaultTraceInfo(List<VFD_DataStructure.FaultTrace> info)
        {
            // Every trace event replaces all value rows with the new list.
            _putOnFaultTrace(info);
        }

        private void frm070_DriveStatusFaultHistory_EventDriveStatusInfo(List<VFD_DataStructure.DriveStatus> info)
        {
            // Splits the event data by species, as the layout build does, so each group is checked
            // against its own lights. Other species are ignored.
            List<VFD_DataStructure.DriveStatus> basic = new List<VFD_DataStructure.DriveStatus>();
            List<VFD_DataStructure.DriveStatus> io = new List<VFD_DataStructure.DriveStatus>();

            foreach (var s in info)
            {
                if ("Basic" == s.species)
                {
                    basic.Add(s);
                }
                else if ("IO" == s.species)
                {
                    io.Add(s);
                }
            }

            _updateDataDriveStatus(basic);
            _updateDataDriveStatus(io);
        }
    }
}
