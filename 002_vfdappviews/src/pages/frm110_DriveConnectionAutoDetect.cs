/*
 * Builds the auto-detect page. Detect runs a background worker that asks the drive service about
 * each serial port in turn and stops at the first one that answers. The found port is kept in a
 * field, and the drive's details are shown. Save is enabled only while a port is known and a name
 * is typed. Saving passes the default-connection choice and the name to the service, then reads
 * the saved setting back to report it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using vfd.app.views.uicomponent;
using static NorsaVan.app.models.VFD_DataStructure;

namespace vfd.app.views.pages
{
    /// <summary>
    /// Finds the drive on the machine's serial ports, shows it and saves the connection under a
    /// name.
    /// </summary>
    public class frm110_DriveConnectionAutoDetect : frmBase
    {
        private Label lblTitle;
        private Label lblResult;
        private Label lblName;
        private TextBox txtName;
        private CheckBox chkDefault;
        private ImageButton btnDetect;
        private ImageButton btnSave;
        private ImageButton btnBack;
        private BackgroundWorker bwDetect;

        /// <summary>
        /// The Save button starts disabled. It is enabled only by enableSave once a port is found
        /// and a name is typed.
        /// </summary>
        public frm110_DriveConnectionAutoDetect()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lblTitle = new Label { Name = "lblTitle", AutoSize = true, Location = new Point(38, 25), BackColor = Color.Transparent, ForeColor = Color.White, Font = new Font("Microsoft Sans Serif", 24F, FontStyle.Bold), Text = "lblTitle" };
            this.lblResult = new Label { Name = "lblResult", Location = new Point(55, 180), Size = new Size(500, 160), ForeColor = Color.White, Font = new Font("Microsoft Sans Serif", 12F) };
            this.lblName = new Label { Name = "lblName", AutoSize = true, Location = new Point(55, 370), ForeColor = Color.White, Text = "lblName" };
            this.txtName = new TextBox { Name = "txtName", Location = new Point(200, 367), Size = new Size(250, 20), TabIndex = 1 };
            this.chkDefault = new CheckBox { Name = "chkDefault", Location = new Point(200, 400), Size = new Size(250, 24), ForeColor = Color.White, Checked = true, TabIndex = 2 };
            this.btnDetect = new ImageButton { Name = "btnDetect", Location = new Point(55, 103), Size = new Size(150, 40), TabIndex = 0 };
            this.btnSave = new ImageButton { Name = "btnSave", Location = new Point(470, 360), Size = new Size(150, 40), TabIndex = 3, Enabled = false };
            this.btnBack = new ImageButton { Name = "btnBack", Location = new Point(600, 520), Size = new Size(150, 40), TabIndex = 4 };
            this.btnDetect.Click += btnDetect_Click;
            this.btnSave.Click += btnSave_Click;
            this.btnBack.Click += btnBack_Click;
            this.txtName.TextChanged += (sender, e) => enableSave();
            this.bwDetect = new BackgroundWorker();
            this.bwDetect.DoWork += bwDetect_DoWork;
            this.bwDetect.RunWorkerCompleted += bwDetect_RunWorkerCompleted;
            this.Controls.AddRange(new Control[] { lblTitle, lblResult, lblName, txtName, chkDefault, btnDetect, btnSave, btnBack });
            this.Name = "frm110_DriveConnectionAutoDetect";
            this.Size = new Size(800, 600);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>One line per item of the drive's identity, e.g. "Model: EVO8000".</summary>
        public static string FormatDriveInfo(List<DriveInfo> i_info)
        {
            // Joins the item: result lines with newlines. An empty list gives an empty string.
            return string.Join(Environment.NewLine, i_info.Select(info => info.item + ": " + info.DetectResult));
        }

        /// <summary>
        /// Each visit clears the last result and disables Save. The found port is kept until the
        /// next detection.
        /// </summary>
        public override void SetData(Dictionary<string, object> i_dicData)
        {
            base.SetData(i_dicData);
            chkDefault.Text = pmMgr.GetTranslateString("common_DefaultConnection");
            lblResult.Text = "";
            btnSave.Enabled = false;
        }

        protected override bool handleFrmHotKey(Keys keyData)
        {
            bool blHandled = true;
            switch (keyData)
            {
                case Keys.D:
                    btnDetect_Click(null, null);
                    break;
                case Keys.S:
                    // S is consumed even when Save is disabled, so the key does nothing then.
                    if (btnSave.Enabled)
                        btnSave_Click(null, null);
                    break;
                case Keys.B:
                    btnBack_Click(null, null);
                    break;
                default:
                    blHandled = false;
                    break;
            }
            return blHandled;
        }

        private void enableSave()
        {
            // Both conditions are needed: a name of only spaces trims to empty and leaves Save
            // off.
            btnSave.Enabled = null != _found && txtName.Text.Trim().Length > 0;
        }

        /// <summary>
        /// Port name of the last successful detection; null before one and while a detection runs.
        /// </summary>
        private string _found;

        private void btnDetect_Click(object sender, EventArgs e)
        {
            // A second click during a detection is ignored, so the worker is never started twice.
            if (bwDetect.IsBusy)
                return;
            // The previous result is cleared before the search, so Save can't use a stale port.
            _found = null;
            enableSave();
            pmMgr.ShowBlockingWaiting(true);
            bwDetect.RunWorkerAsync();
        }

        /// <summary>Probes one port after the other until a drive answers.</summary>
        private void bwDetect_DoWork(object sender, DoWorkEventArgs e)
        {
            // Ports are tried in the list's order, and the first one that returns information
            // wins. If none does, Result stays null, which the completion handler reports as not
            // found.
            foreach (string port in GetVFDService().GetAvailbleConnection().myComPort.PortNumber_List)
            {
                List<DriveInfo> info = GetVFDService().GetDriveOption(ConnectMethod.Auto, port);
                if (null != info)
                {
                    e.Result = new KeyValuePair<string, List<DriveInfo>>(port, info);
                    return;
                }
            }
        }

        private void bwDetect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            pmMgr.ShowBlockingWaiting(false);
            // An exception in the search and a search with no answer both end as not found.
            if (null == e.Error && null != e.Result)
            {
                var found = (KeyValuePair<string, List<DriveInfo>>)e.Result;
                _found = found.Key;
                // The port name is formatted into the translated text, followed by one line per
                // drive detail.
                lblResult.Text = string.Format(pmMgr.GetTranslateString("common_DriveFound"), found.Key) + Environment.NewLine + FormatDriveInfo(found.Value);
            }
            else
            {
                lblResult.Text = pmMgr.GetTranslateString("frm110_DriveConnectionAutoDetect_NotFound");
            }
            enableSave();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string sName = txtName.Text.Trim();
            GetVFDService().SetDefaultConnection(chkDefault.Checked);
            GetVFDService().SaveConnection(sName);
            // The setting is read back by name, so the message shows what was stored: port, baud
            // rate and extra setting.
            ComPort saved = GetVFDService().LoadConnectionSetting(sName).myComPort;
            lblResult.Text += Environment.NewLine + string.Format(pmMgr.GetTranslateString("common_ConnectionSaved"), sName, saved.PortNumber, saved.BaudRate, saved.ExtraSetting);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            pmMgr.ShowPage(typeof(frm010_Main).Name);
        }
    }
}
