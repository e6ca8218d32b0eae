/*
 * Lets the user choose a serial port, baud rate and frame by hand, test them by reading the drive
 * on a background worker, and save them under a name. SetData refills the three combo boxes from
 * the service's available connection each time the page is shown. When a PRELOAD name is given, it
 * selects that saved connection's values. Connect and Save build the same RS-485 ComPort from the
 * current selections through settings(). Connect hands it to bwConnect, whose completion handler
 * hides the wait overlay and writes the outcome. Alt+C, Alt+S and Alt+B reach the same handlers
 * through the base hot-key routing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using vfd.app.views.uicomponent;
using static NorsaVan.app.models.VFD_DataStructure;

namespace vfd.app.views.pages
{
    /// <summary>
    /// Port, baud rate and frame chosen by hand: connect to read the drive, save under a name.
    /// With {"PRELOAD": name} it opens that saved connection.
    /// </summary>
    public class frm130_DriveConnectionManualSetting : frmBase
    {
        private const string PRELOAD = "PRELOAD";

        private Label lblTitle;
        private Label lblPort;
        private Label lblBaudRate;
        private Label lblFrame;
        private Label lblName;
        private Label lblResult;
        private ComboBox cmbPort;
        private ComboBox cmbBaudRate;
        private ComboBox cmbFrame;
        private TextBox txtName;
        private CheckBox chkDefault;
        private ImageButton btnConnect;
        private ImageButton btnSave;
        private ImageButton btnBack;
        private BackgroundWorker bwConnect;

        public frm130_DriveConnectionManualSetting()
        {
            InitializeComponent();
        }

        private Label addLabel(string i_sName, int i_nY)
        {
            // The label sits 3 px below the y of its combo on the same row, so the texts line up;
            // its text starts as the control name.
            Label lbl = new Label { Name = i_sName, AutoSize = true, Location = new Point(55, i_nY + 3), ForeColor = Color.White, Text = i_sName };
            Controls.Add(lbl);
            return lbl;
        }

        private ComboBox addCombo(string i_sName, int i_nY)
        {
            // TabIndex is taken from Controls.Count at creation, so the tab order follows the
            // order of the addLabel and addCombo calls in InitializeComponent.
            ComboBox cmb = new ComboBox { Name = i_sName, Location = new Point(200, i_nY), Size = new Size(250, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = Controls.Count };
            Controls.Add(cmb);
            return cmb;
        }

        /// <summary>
        /// bwConnect's DoWork runs GetDriveOption off the UI thread with the ComPort given to
        /// RunWorkerAsync. Its result, or the exception it throws, reaches
        /// bwConnect_RunWorkerCompleted back on the UI thread. txtName and chkDefault take their
        /// TabIndex before they are added, so they follow the combos.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lblTitle = new Label { Name = "lblTitle", AutoSize = true, Location = new Point(38, 25), BackColor = Color.Transparent, ForeColor = Color.White, Font = new Font("Microsoft Sans Serif", 24F, FontStyle.Bold), Text = "lblTitle" };
            this.Controls.Add(this.lblTitle);
            this.lblPort = addLabel("lblPort", 110);
            this.cmbPort = addCombo("cmbPort", 110);
            this.lblBaudRate = addLabel("lblBaudRate", 145);
            this.cmbBaudRate = addCombo("cmbBaudRate", 145);
            this.lblFrame = addLabel("lblFrame", 180);
            this.cmbFrame = addCombo("cmbFrame", 180);
            this.lblName = addLabel("lblName", 370);
            this.txtName = new TextBox { Name = "txtName", Location = new Point(200, 367), Size = new Size(250, 20), TabIndex = Controls.Count };
            this.chkDefault = new CheckBox { Name = "chkDefault", Location = new Point(200, 400), Size = new Size(250, 24), ForeColor = Color.White, Checked = true, TabIndex = Controls.Count + 1 };
            this.lblResult = new Label { Name = "lblResult", Location = new Point(55, 220), Size = new Size(600, 140), ForeColor = Color.White, Font = new Font("Microsoft Sans Serif", 12F) };
            this.btnConnect = new ImageButton { Name = "btnConnect", Location = new Point(470, 103), Size = new Size(150, 40) };
            this.btnSave = new ImageButton { Name = "btnSave", Location = new Point(470, 360), Size = new Size(150, 40) };
            this.btnBack = new ImageButton { Name = "btnBack", Location = new Point(600, 520), Size = new Size(150, 40) };
            this.btnConnect.Click += btnConnect_Click;
            this.btnSave.Click += btnSave_Click;
            this.btnBack.Click += btnBack_Click;
            this.bwConnect = new BackgroundWorker();
            this.bwConnect.DoWork += (sender, e) => e.Result = GetVFDService().GetDriveOption(ConnectMethod.ComPort, e.Argument);
            this.bwConnect.RunWorkerCompleted += bwConnect_RunWorkerCompleted;
            this.Controls.AddRange(new Control[] { txtName, chkDefault, lblResult, btnConnect, btnSave, btnBack });
            this.Name = "frm130_DriveConnectionManualSetting";
            this.Size = new Size(800, 600);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Replaces the items. A wanted value that is missing from the list is appended so it can
        /// still be selected. Null selects nothing and falls back to the first item. Example: list
        /// COM1, COM3 with "COM5" gives COM1, COM3, COM5 with COM5 selected; with null, COM1 is
        /// selected. An empty list with null leaves SelectedItem null.
        /// </summary>
        private static void fill(ComboBox i_cmb, List<string> i_lItems, string i_sSelect)
        {
            i_cmb.Items.Clear();
            i_cmb.Items.AddRange(i_lItems.ToArray());
            if (null != i_sSelect && !i_cmb.Items.Contains(i_sSelect))
            {
                i_cmb.Items.Add(i_sSelect);
            }
            i_cmb.SelectedItem = i_sSelect;
            if (null == i_cmb.SelectedItem && 0 < i_cmb.Items.Count)
            {
                i_cmb.SelectedIndex = 0;
            }
        }

        public override void SetData(Dictionary<string, object> i_dicData)
        {
            base.SetData(i_dicData);
            chkDefault.Text = pmMgr.GetTranslateString("common_DefaultConnection");
            // Each time the page is shown, the default box is checked again and the previous
            // result text is cleared.
            chkDefault.Checked = true;
            lblResult.Text = "";
            ComPort available = GetVFDService().GetAvailbleConnection().myComPort;
            ComPort saved = null;
            txtName.Text = "";
            // If no saved connection has that name (option is null), the name stays in txtName but
            // the combos fall back to their first items.
            if (null != i_dicData && i_dicData.ContainsKey(PRELOAD))
            {
                txtName.Text = i_dicData[PRELOAD].ToString();
                ConnectionOption option = GetVFDService().LoadConnectionSetting(txtName.Text);
                saved = null == option ? null : option.myComPort;
            }
            fill(cmbPort, available.PortNumber_List, null == saved ? null : saved.PortNumber);
            fill(cmbBaudRate, available.BaudRate_List, null == saved ? null : saved.BaudRate);
            fill(cmbFrame, available.ExtraSetting_List, null == saved ? null : saved.ExtraSetting);
        }

        protected override bool handleFrmHotKey(Keys keyData)
        {
            // keyData arrives with Alt already stripped by frmBase.HandleHotKey. Any other letter
            // returns false, so it is not consumed.
            bool blHandled = true;
            switch (keyData)
            {
                case Keys.C:
                    btnConnect_Click(null, null);
                    break;
                case Keys.S:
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

        private ComPort settings()
        {
            // The interface type is fixed to "RS-485". If a list was empty, the baud rate or frame
            // can be null here, because only the port is checked by the callers.
            return new ComPort("RS-485", (string)cmbPort.SelectedItem, (string)cmbBaudRate.SelectedItem, (string)cmbFrame.SelectedItem);
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            // IsBusy stops a second RunWorkerAsync while a read is still running. A null port
            // means the port list was empty.
            if (bwConnect.IsBusy || null == cmbPort.SelectedItem)
                return;
            // The overlay stays up until the completion handler hides it, whatever the outcome.
            pmMgr.ShowBlockingWaiting(true);
            bwConnect.RunWorkerAsync(settings());
        }

        private void bwConnect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            pmMgr.ShowBlockingWaiting(false);
            // An exception in DoWork, or a result that is not a List<DriveInfo>, shows the
            // no-connection text instead.
            List<DriveInfo> info = null == e.Error ? e.Result as List<DriveInfo> : null;
            lblResult.Text = null != info
                ? string.Format(pmMgr.GetTranslateString("common_DriveFound"), cmbPort.SelectedItem) + Environment.NewLine + frm110_DriveConnectionAutoDetect.FormatDriveInfo(info)
                : pmMgr.GetTranslateString("common_NoConnection");
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only name saves nothing.
            string sName = txtName.Text.Trim();
            if (0 == sName.Length || null == cmbPort.SelectedItem)
                return;
            ComPort cp = settings();
            // SaveConnection receives only the name, so the port settings and the default flag
            // reach the service through the two calls before it.
            GetVFDService().SaveConnectObj(ConnectMethod.ComPort, cp);
            GetVFDService().SetDefaultConnection(chkDefault.Checked);
            GetVFDService().SaveConnection(sName);
            lblResult.Text = string.Format(pmMgr.GetTranslateString("common_ConnectionSaved"), sName, cp.PortNumber, cp.BaudRate, cp.ExtraSetting);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Back always goes to the main page, not to PreviousPage.
            pmMgr.ShowPage(typeof(frm010_Main).Name);
        }
    }
}
