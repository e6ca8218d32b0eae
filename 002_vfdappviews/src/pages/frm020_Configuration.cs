/*
 * Configuration page that only navigates: each button, or its letter key, asks the page manager to
 * show another page, open a modal, or start a process. The Open button fills the picker with saved
 * connection names, opens the manual setting page with the chosen name as PRELOAD, and can delete
 * a saved connection after confirmation. On Enter, the wizard button's visibility comes from a
 * setting. Update starts a process with a URL read from settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using vfd.app.models;
using vfd.app.views.uicomponent;

namespace vfd.app.views.pages
{
    public partial class frm020_Configuration : frmBase
    {
        public frm020_Configuration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Letter keys call the same click handlers as the buttons, passing null for sender and e,
        /// which those handlers never read. N is matched but left unhandled, so it returns false
        /// like any unlisted key.
        /// </summary>
        protected override bool handleFrmHotKey(Keys keyData)
        {
            bool blHandled = false;
            switch (keyData)
            {
                case (Keys.B):
                    btnBack_Click(null, null);
                    blHandled = true;
                    break;
                case (Keys.E):
                    btnDriveConnAutoDetect_Click(null, null);
                    blHandled = true;
                    break;
                case (Keys.O):
                    btnOpen_Click(null, null);
                    blHandled = true;
                    break;
                case (Keys.P):
                    btnUpdate_Click(null, null);
                    blHandled = true;
                    break;
                case (Keys.M):
                    btnDriveConnManualSetting_Click(null, null);
                    blHandled = true;
                    break;
                case (Keys.N):
                    break;
            }
            return blHandled;
        }
        private void btnBack_Click(object sender, EventArgs e)
        {
            this.pmMgr.ShowPage(typeof(frm010_Main).Name, null);
        }

        private void btnDriveConnAutoDetect_Click(object sender, EventArgs e)
        {
            // goto the drive auto-detect page
            this.pmMgr.ShowPage(typeof(frm110_DriveConnectionAutoDetect).Name, null);
        }

        private void btnDriveConnManualSetting_Click(object sender, EventArgs e)
        {
            // goto the manual-detect page
            this.pmMgr.ShowPage(typeof(frm130_DriveConnectionManualSetting).Name, null);
        }

        /// <summary>
        /// Hides the wizard button only when the setting is 0, so 1 or any other number shows it.
        /// When the key is absent, visibility is left as it already was.
        /// </summary>
        private void frm020_Configuration_Enter(object sender, EventArgs e)
        {
            //setting is "frm020_Configuration_EnableWizard:1"
            if (SettingService.HasKey("frm020_Configuration_EnableWizard") == true)
            {
                this.btnAppWizard.Visible = (SettingService.DirectGetInt("frm020_Configuration_EnableWizard") == 0) ? false : true;
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Without an update URL setting, the button does nothing.
            if (SettingService.HasKey("frm020_Configuration_UpdateURL") == false)
            {
                return;
            }

            string url = SettingService.DirectGetString("frm020_Configuration_UpdateURL");
            Process proc = new Process();
            // Disposing right after Start only frees this Process object; it does not stop the
            // program that was started.
            proc.EnableRaisingEvents = false;
            proc.StartInfo.FileName = url;
            proc.Start();
            proc.Dispose();
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            //add uicomponent
            var ucb = this.pmMgr.GetUicomponent(typeof(frm180_Open).Name) as frm180_Open;
            // Both the target name and the list must be set before the picker is shown by DoModel
            // below.
            ucb.CHMTarget = typeof(frm130_DriveConnectionManualSetting).Name;
            List<string> groups = GetVFDService().GetConnectionSavedName();
            ucb.PrepareData(groups);
            ucb.Title = this.pmMgr.GetTranslateString("common_selectConfig");
            // The picker is closed on every result. Only a non-blank keyword then opens the manual
            // setting page, passing the keyword under PRELOAD; a blank or whitespace-only one just
            // closes it.
            ucb.EventResult += delegate(string i_sKeyword, frm180_Open i_inst)
            {
                if ((string.IsNullOrWhiteSpace(i_sKeyword) == false))
                {
                    this.pmMgr.CloseModel(i_inst);
                    var dicOption = new Dictionary<string, object>();
                    dicOption["PRELOAD"] = i_sKeyword;
                    this.pmMgr.ShowPage(typeof(frm130_DriveConnectionManualSetting).Name, dicOption);
                }
                else
                {
                    this.pmMgr.CloseModel(i_inst);
                }
            };
            // Delete opens a second modal to confirm. The confirm box is closed whatever the
            // choice, and only OK removes the row from the picker.
            ucb.SetupDelete(
                delegate(string i_sKeyword, frm180_Open i_inst)
                {
                    ConfirmMessageBox confirmbox = this.pmMgr.GetUicomponent(typeof(ConfirmMessageBox).Name) as ConfirmMessageBox;
                    confirmbox.EventResult += delegate(ConfirmMessageBox.CMResult i_cmr, ConfirmMessageBox i_inst2)
                    {
                        this.pmMgr.CloseModel(i_inst2);
                        if (i_cmr == ConfirmMessageBox.CMResult.CMR_OK)
                        {
                            ucb.DeleteSelected();
                            // A blank keyword still removes the row from the picker, but no saved
                            // setting is deleted from the service.
                            if (i_sKeyword.Trim().Length > 0)
                            {
                                this.GetVFDService().DeleteConnectionSetting(i_sKeyword);
                            }
                        }
                    };
                    confirmbox.Message = this.pmMgr.GetTranslateString("frm030_Trend_DeleteMessage_text");
                    confirmbox.Title = this.pmMgr.GetTranslateString("frm030_Trend_DeleteTitle_text");
                    this.pmMgr.DoModel(confirmbox);
                }
            );
            this.pmMgr.DoModel(ucb);
        }

        public override void SetData(Dictionary<string, object> i_dicData)
        {
            // Base handling runs before shiftFixPosition.
            base.SetData(i_dicData);
            shiftFixPosition();
        }
    }
}
