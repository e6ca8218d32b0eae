using System;
using System.Drawing;
using System.Windows.Forms;
using vfd.app.models;
using vfd.app.views.uicomponent;
using VFD_API;

namespace vfd.app.views
{
    /// <summary>
    /// The main window. PageManager owns its Controls: the current page sits at index 0, dialogs
    /// and overlays above it. The keypad and the signal-info panel are windows of their own.
    /// </summary>
    public class frmMain : Form
    {
        private SignalInfo _signalInfo;

        private KeyPad _keypad;

        /// <summary>The connected model's keypad window, made and wired on first use.</summary>
        public KeyPad KeypadInst
        {
            get
            {
                if (null == _keypad || _keypad.IsDisposed)
                {
                    VFDService service = VFDAPIService.GetInst();
                    _keypad = KeyPad.GetKeyPad(service.GetVFDModel());
                    if (null != _keypad)
                    {
                        KeyPad keypad = _keypad;
                        keypad.Show();
                        keypad.EventBtnPress += service.EventBtnPressHandler;
                        // Both arrive on the polling timer's thread.
                        service.EventKeyPadDisplayCallback += (string i_sDisplay) => keypad.BeginInvoke((MethodInvoker)(() => keypad.EventKeyPadDisplayCallbackHandler(i_sDisplay)));
                        service.EventKeyPadLCDCallback += (VFDService.ELCD i_e, bool i_bOn) => keypad.BeginInvoke((MethodInvoker)(() => keypad.KeyPadLCDCallbackHandler(i_e, i_bOn)));
                    }
                }
                return _keypad;
            }
        }

        public SignalInfo SignalInfoPanel
        {
            get
            {
                if (null == _signalInfo)
                {
                    _signalInfo = new SignalInfo();
                }
                return _signalInfo;
            }
        }

        public frmMain()
        {
            Text = "VFD";
            ClientSize = new Size(800, 641);
            StartPosition = FormStartPosition.CenterScreen;
            KeyPreview = true;
            Icon = new Icon("VFD.ico");
            FormClosing += frmMain_FormClosing;
            Resize += frmMain_Resize;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            PageManager pmMgr = PageManager.GetPageManagerInst();
            if (null != pmMgr && null != pmMgr.GetTopUserControl() && pmMgr.HandleHotKey(keyData))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// A page that supports it fills the maximized window and returns to its size after.
        /// </summary>
        private void frmMain_Resize(object sender, EventArgs e)
        {
            PageManager pmMgr = PageManager.GetPageManagerInst();
            pages.frmBase page = null == pmMgr ? null : pmMgr.GetTopUserControl() as pages.frmBase;
            if (null != page && page.SupportMax)
            {
                page.SetMaxPage(FormWindowState.Maximized == WindowState);
            }
        }

        public void LaunchSignalInfo(bool i_bShow)
        {
            if (i_bShow)
            {
                SignalInfoPanel.Show();
            }
            else if (null != _signalInfo)
            {
                _signalInfo.Hide();
            }
        }

        /// <summary>
        /// Shows the keypad of the connected drive's model (nothing when that model has no keypad
        /// resources) joined to the drive: its keys go to the drive, the drive's display and lamps
        /// come back; or hides it and stops the polling.
        /// </summary>
        public void LaunchKeyPad(bool i_bShow)
        {
            VFDService service = VFDAPIService.GetInst();
            if (!i_bShow)
            {
                service.LunchKeyPadSetup(false);
                if (null != _keypad)
                {
                    _keypad.Hide();
                }
                return;
            }
            if (null == KeypadInst)
            {
                return;
            }
            service.ChangeKpBtn();
            KeypadInst.Show();
            // The keypad starts polling when activated, which a desktop without a window manager
            // never does.
            service.LunchKeyPadSetup(true);
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            VFDAPIService.GetInst().LunchKeyPadSetup(false);
            VFDAPIService.GetInst().StopMonitor();
            VFDAPIService.GetInst().StopTrend();
        }
    }
}
