/*
 * Builds the hub page: a title and eight buttons in two columns, each also reachable by a single
 * letter key. Configuration and Exit work at any time. Parameters, Monitor, Trend, Drive Status
 * and Keypad first ask the page manager whether a drive connection exists, and Auto Tune asks
 * whether a virtual COM port exists. When the check fails, the click does nothing, with no
 * message. Exit asks for confirmation through a modal message box before closing the application.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using vfd.app.views.uicomponent;

namespace vfd.app.views.pages
{
    /// <summary>
    /// The hub: opens every screen (the drive screens after a working connection) and exits.
    /// Every Back button returns here.
    /// </summary>
    public class frm010_Main : frmBase
    {
        private Label lblTitle;
        private ImageButton btnConfiguration;
        private ImageButton btnParameters;
        private ImageButton btnMonitor;
        private ImageButton btnTrend;
        private ImageButton btnDriveStatus;
        private ImageButton btnAutoTune;
        private ImageButton btnKeypad;
        private ImageButton btnExit;

        public frm010_Main()
        {
            InitializeComponent();
        }

        /// <summary>
        /// TabIndex takes the current control count, so tab order follows the order of addition.
        /// The title label takes index 0, so the first button gets 1.
        /// </summary>
        private ImageButton addButton(string i_sName, int i_nX, int i_nY, EventHandler i_click)
        {
            ImageButton btn = new ImageButton { Name = i_sName, Location = new Point(i_nX, i_nY), Size = new Size(200, 60), TabIndex = Controls.Count };
            btn.Click += i_click;
            Controls.Add(btn);
            return btn;
        }

        /// <summary>
        /// Left column at x 180, right at x 420, rows 80 pixels apart from y 120. The last row
        /// skips to y 440.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lblTitle = new Label { Name = "lblTitle", AutoSize = true, Location = new Point(38, 25), BackColor = Color.Transparent, ForeColor = Color.White, Font = new Font("Microsoft Sans Serif", 24F, FontStyle.Bold), Text = "lblTitle" };
            this.Controls.Add(this.lblTitle);
            this.btnConfiguration = addButton("btnConfiguration", 180, 120, btnConfiguration_Click);
            this.btnParameters = addButton("btnParameters", 420, 120, btnParameters_Click);
            this.btnMonitor = addButton("btnMonitor", 180, 200, btnMonitor_Click);
            this.btnTrend = addButton("btnTrend", 420, 200, btnTrend_Click);
            this.btnDriveStatus = addButton("btnDriveStatus", 180, 280, btnDriveStatus_Click);
            this.btnAutoTune = addButton("btnAutoTune", 420, 280, btnAutoTune_Click);
            this.btnKeypad = addButton("btnKeypad", 180, 440, btnKeypad_Click);
            this.btnExit = addButton("btnExit", 420, 440, btnExit_Click);
            this.Name = "frm010_Main";
            this.Size = new Size(800, 600);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// keyData carries modifier bits, so only a bare letter matches; Ctrl+C, for example, falls
        /// to default. Returning false lets frmMain pass the key on to normal processing.
        /// </summary>
        protected override bool handleFrmHotKey(Keys keyData)
        {
            bool blHandled = true;
            switch (keyData)
            {
                case Keys.C:
                    btnConfiguration_Click(null, null);
                    break;
                case Keys.P:
                    btnParameters_Click(null, null);
                    break;
                case Keys.M:
                    btnMonitor_Click(null, null);
                    break;
                case Keys.T:
                    btnTrend_Click(null, null);
                    break;
                case Keys.D:
                    btnDriveStatus_Click(null, null);
                    break;
                case Keys.A:
                    btnAutoTune_Click(null, null);
                    break;
                case Keys.K:
                    btnKeypad_Click(null, null);
                    break;
                case Keys.X:
                    btnExit_Click(null, null);
                    break;
                default:
                    blHandled = false;
                    break;
            }
            return blHandled;
        }

        private void btnConfiguration_Click(object sender, EventArgs e)
        {
            pmMgr.ShowPage(typeof(frm020_Configuration).Name);
        }

        private void btnParameters_Click(object sender, EventArgs e)
        {
            // With no connection the click is silently ignored. The same check guards every drive
            // screen below.
            if (pmMgr.HasConnection())
            {
                pmMgr.ShowPage(typeof(frm060_Parameters).Name);
            }
        }

        private void btnMonitor_Click(object sender, EventArgs e)
        {
            if (pmMgr.HasConnection())
            {
                pmMgr.ShowPage(typeof(frm040_Monitor).Name);
            }
        }

        private void btnTrend_Click(object sender, EventArgs e)
        {
            if (pmMgr.HasConnection())
            {
                pmMgr.ShowPage(typeof(frm030_Trend).Name);
            }
        }

        private void btnDriveStatus_Click(object sender, EventArgs e)
        {
            if (pmMgr.HasConnection())
            {
                pmMgr.ShowPage(typeof(frm070_DriveStatusFaultHistory).Name);
            }
        }

        private void btnAutoTune_Click(object sender, EventArgs e)
        {
            // Auto Tune checks for a virtual COM port rather than a drive connection.
            if (pmMgr.HasVirtualComport())
            {
                pmMgr.ShowPage(typeof(frm050_AutoTune).Name);
            }
        }

        private void btnKeypad_Click(object sender, EventArgs e)
        {
            if (pmMgr.HasConnection())
            {
                // The keypad is a separate window, so the hub stays the current page.
                pmMgr.LaunchKeyPad(true);
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            ConfirmMessageBox cm = pmMgr.GetUicomponent(typeof(ConfirmMessageBox).Name) as ConfirmMessageBox;
            // The handler closes the modal box first, whatever the answer, and only then acts on
            // OK.
            cm.EventResult += (ConfirmMessageBox.CMResult i_cmr, ConfirmMessageBox i_inst) =>
            {
                pmMgr.CloseModel(i_inst);
                if (ConfirmMessageBox.CMResult.CMR_OK == i_cmr)
                {
                    // Closing goes through the page manager, which ends the main window.
                    pmMgr.Close();
                }
            };
            cm.Message = pmMgr.GetTranslateString("frm010_Main_ExitMessage");
            cm.Title = pmMgr.GetTranslateString("frm010_Main_ExitTitle_text");
            // The box must be fully set up before DoModel shows it.
            pmMgr.DoModel(cm);
        }
    }
}
