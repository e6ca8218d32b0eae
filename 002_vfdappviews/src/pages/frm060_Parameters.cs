/*
 * Runs the parameter menu page for a connected drive and routes each action to another page or
 * dialog. Each action first checks the connection, except Back. Overview, Read All and Modify
 * fetch parameters of one type on a background worker and show them on the overview page, and Find
 * feeds a search keyword into the same fetch. Change History fetches through a second worker and
 * shows the history page. The factory-defaults restore goes through a choice dialog and then a
 * confirmation box, which a service progress event updates and which sets a flag so the next OK
 * closes it and reloads the overview.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NorsaVan.app.models;
using vfd.app.models;
using vfd.app.views.uicomponent;
using System.Runtime.CompilerServices;
using vfd.app.models.DataType;

namespace vfd.app.views.pages
{
    public partial class frm060_Parameters : frmBase
    {
        #region Variables

        /// <summary>
        /// Cached so that the exact delegate added to the service event can later be removed with
        /// -=. It is created lazily on the first confirmed restore.
        /// </summary>
        protected VFD_API.VFDService.DE_LoadFactoryDefaultsInfo _HandlerLoadFactoryDefaultsInfo = null;

        /// <summary>
        /// Set true by the progress handler once a restore finishes or fails. The confirmation
        /// box's result handler reads it to tell a request to start the restore from an OK that
        /// should close the box and reload the overview. It is reset before each dialog and after
        /// it has been used.
        /// </summary>
        bool    _completeRestore        = false;
        /// <summary>
        /// Request for bwPrepareData, filled on the UI thread just before the worker starts. It
        /// holds the keys TYPE and KEYWORD, and the worker adds INITDATA; the whole dictionary is
        /// then passed to the overview page.
        /// </summary>
        Dictionary<string, object> dicFetchingData = new Dictionary<string, object>();
        /// <summary>
        /// Request for bwPrepareHistory. It holds TYPE (always History), and the worker adds
        /// INITDATA before the dictionary is passed to the history page.
        /// </summary>
        Dictionary<string, object> dicFetchingHistory = new Dictionary<string, object>();

        #endregion

        #region Public Definition

        /// <summary>
        /// Builds the six translated column headers in the order given here and hands them to the
        /// service's InitTableColumn, so the columns are set up before any fetch can run.
        /// </summary>
        public frm060_Parameters()
        {
            InitializeComponent();

            List<string> lstWorkItem = new List<string>();

            lstWorkItem.Add(pmMgr.GetTranslateString("frm060_Table_Column_Group"));
            lstWorkItem.Add(pmMgr.GetTranslateString("frm060_Table_Column_Parameter"));
            lstWorkItem.Add(pmMgr.GetTranslateString("frm060_Table_Column_Description"));
            lstWorkItem.Add(pmMgr.GetTranslateString("frm060_Table_Column_WorkingValue"));
            lstWorkItem.Add(pmMgr.GetTranslateString("frm060_Table_Column_Information"));
            lstWorkItem.Add(pmMgr.GetTranslateString("frm060_Table_Column_Default"));

            GetVFDService().InitTableColumn(lstWorkItem);
        }

        #endregion

        #region Protected Definition

        #region Handle Keyboard event

        /// <summary>
        /// Maps single-key shortcuts to the same handlers as the buttons, with S mapped to Modify
        /// and no key for Change History. The handlers ignore sender and e, so null is passed for
        /// both. The method returns true only for a key it handled, so any other key stays
        /// unhandled here.
        /// </summary>
        protected override bool handleFrmHotKey(Keys keyData)
        {
            bool bRet=false;
            switch (keyData)
            {
                case Keys.B: btnBack_Click(null, null); bRet = true; break;
                case Keys.O: btnOverview_Click(null, null); bRet = true; break;
                case Keys.F: btnFind_Click(null, null); bRet = true; break;
                case Keys.R: btnReadAll_Click(null, null); bRet = true; break;
                case Keys.L: btnLoadFactoryDefaults_Click(null, null); bRet = true; break;
                case Keys.S: btnModify_Click(null, null); bRet = true; break;
            }
            return bRet;
        }

        #endregion

        #region Button

        /// <summary>
        /// Returns to the main page without checking the connection, unlike the other buttons.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            
            pmMgr.ShowPage(typeof(frm010_Main).Name, null);
        }

        private void btnChangeHistory_Click(object sender, EventArgs e)
        {
            if (pmMgr.HasConnection())
            {
                fetchingHistory();
            }
        }

        /// <summary>
        /// Passes a null keyword, so GetParameter receives no search term for the overview.
        /// </summary>
        private void btnOverview_Click(object sender, EventArgs e)
        {
            if (pmMgr.HasConnection())
            {
                fetchingData(VFD_DataStructure.ParameterType.OverView, null);
            }
        }

        /// <summary>
        /// Opens the search dialog with a history of earlier keywords and, when a keyword comes
        /// back, fetches the overview filtered by it.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            if (pmMgr.HasConnection())
            {
                frm090_Search instFind = pmMgr.GetUicomponent("frm090_Search") as frm090_Search;

                instFind.CHMTarget = typeof(frm140_ParameterOverview).Name;
                instFind.Title = pmMgr.GetTranslateString("frm060_Parameters_Find_lblTitle");

                // Earlier keywords are stored under "frm060_Parameters.FIND". They are copied into
                // a new list, so the stored value changes only when Set is called below.
                object oRecords = SearchResultTempService.Get(typeof(frm060_Parameters).Name + ".FIND");
                List<string> lRecords = new List<string>();
                if (oRecords != null)
                {
                    lRecords.AddRange((oRecords as List<string>).ToArray());
                }
                instFind.Records = lRecords;

                // A non-null keyword means a search and null means the dialog was dismissed; the
                // dialog is closed in both cases.
                instFind.EventResult += (i_sKeyword, i_inst) =>
                {
                    if (i_sKeyword != null)
                    {
                        lRecords.Add(i_sKeyword);
                        // Only one entry is dropped per search, the oldest one at index 0. For
                        // example, with a maximum of 5 and five stored keywords, adding a sixth
                        // gives a count of 6; since 5 < 6, the first keyword is removed and five
                        // remain.
                        if (SettingService.DirectGetInt("frm060_Parameters_MaxSearchRecord") < lRecords.Count)
                        {
                            lRecords.RemoveAt(0);
                        }
                        SearchResultTempService.Set(typeof(frm060_Parameters).Name + ".FIND", lRecords);

                        pmMgr.CloseModel(null);

                        fetchingData(VFD_DataStructure.ParameterType.OverView, i_sKeyword);
                    }
                    else
                    {
                        pmMgr.CloseModel(null);
                    }
                };

                pmMgr.DoModel(instFind);
            }
        }

        private void btnReadAll_Click(object sender, EventArgs e)
        {
            if (pmMgr.HasConnection())
            {
                fetchingData(VFD_DataStructure.ParameterType.ReadAll, null);
            }
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            if (pmMgr.HasConnection())
            {
                fetchingData(VFD_DataStructure.ParameterType.Modify, null);
            }
        }

        private void btnLoadFactoryDefaults_Click(object sender, EventArgs e)
        {
            if (pmMgr.HasConnection())
            {
                chooseRestore();
            }
        }

        #endregion

        /// <summary>
        /// Builds the list of restore options for the current model and register value, shows it in
        /// the open dialog, and chains a confirmation box that starts the restore and tracks its
        /// progress.
        /// </summary>
        protected void chooseRestore()
        {
            frm180_Open instOpen = pmMgr.GetUicomponent("frm180_Open") as frm180_Open;
            instOpen.CHMTarget = typeof(frm140_ParameterOverview).Name;
            List<string> lComboItem = new List<string>();
            // The mapped address string is cut to characters 2 to 5 and parsed as hexadecimal to
            // get the register number. For example, a string "0x1A2B" yields "1A2B", which is
            // 6699. A string shorter than six characters, or a non-hex part, makes this throw.
            string oAddr02_03 = VFDAPIService.GetInst().getAddrMapped("o2-03");
            int nAddr02_03 = System.Convert.ToInt32(oAddr02_03.Substring(2,4),16);
            double do2_03 = VFDAPIService.GetInst().getWorkingValue(nAddr02_03);
            // This first option is added for every model.
            lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_0000"));
            // Only the first seven characters of the model string are compared. For these three
            // models the register value picks the option set: below 32 gives 12 options (plus 6
            // for EVO6801), and otherwise 16 (plus 8 for EVO6801). For example, EVO6801 with a
            // value of 10 gives 1 + 12 + 6 = 19 items.
            if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6000") || VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6801") || VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6803"))
            {
                if (do2_03 < 32)
                {
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2520"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2522"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2523"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2620"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2622"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2623"));

                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3520"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3522"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3523"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3620"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3622"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3623"));
                    if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6801"))
                    {
                        lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2920"));
                        lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2922"));
                        lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2923"));
                        lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3920"));
                        lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3922"));
                        lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3923"));
                    }
                }
                else
                {
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2538"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2541"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2544"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2546"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2638"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2641"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2644"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2646"));

                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3538"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3541"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3544"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3546"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3638"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3641"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3644"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3646"));

                    if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6801"))
                    {
                        lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2938"));
                        lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2941"));
                        lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2944"));
                        lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2946"));
                        lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3938"));
                        lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3941"));
                        lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3944"));
                        lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3946"));
                    }
                }
            }
            else
            {
                lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2538"));
                lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2541"));
                lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2544"));
                lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2546"));
                lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2638"));
                lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2641"));
                lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2644"));
                lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2646"));

                lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3538"));
                lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3541"));
                lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3544"));
                lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3546"));
                lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3638"));
                lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3641"));
                lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3644"));
                lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3646"));
                if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6801"))
                {
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2938"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2941"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2944"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_2946"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3938"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3941"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3944"));
                    lComboItem.Add(pmMgr.GetTranslateString("frm060_ComboBox_3946"));
                }
            }
            // Cleared before the dialogs open, so a flag left from an earlier restore cannot make
            // the first OK act as a close.
            _completeRestore = false;

            instOpen.PrepareData(lComboItem);
            instOpen.Title = pmMgr.GetTranslateString("common_restoredefault");
            // The open dialog is closed first. A null, empty or whitespace result means nothing
            // was chosen, and then no confirmation is shown.
            instOpen.EventResult += (i_sKeyword, i_instOpen) =>
            {
                pmMgr.CloseModel(i_instOpen);
                if (!string.IsNullOrWhiteSpace(i_sKeyword))
                {
                    ConfirmMessageBox ucbConfirm = pmMgr.GetUicomponent("ConfirmMessageBox") as ConfirmMessageBox;

                    _completeRestore = false;

                    // One handler serves the whole restore. The first OK starts it, Cancel before
                    // the start just closes the box, and the OK re-enabled by the progress handler
                    // (with the flag set) closes the box and reloads the overview.
                    ucbConfirm.EventResult += (i_cmr, i_instConfirm) =>
                    {

                        if (_completeRestore == false && ConfirmMessageBox.CMResult.CMR_OK == i_cmr)
                        {
                            // Both buttons are disabled while the restore runs. They stay so until
                            // the progress handler hides Cancel and re-enables OK.
                            ucbConfirm.EnableButton(ConfirmMessageBox.ButtonType.BT_Cancel, false);
                            ucbConfirm.EnableButton(ConfirmMessageBox.ButtonType.BT_OK, false);
                            if (_HandlerLoadFactoryDefaultsInfo == null)
                            {
                                _HandlerLoadFactoryDefaultsInfo = new VFD_API.VFDService.DE_LoadFactoryDefaultsInfo(frm060_Parameters_EventLoadFactoryDefaultsInfo);
                            }
                            // The handler is subscribed before SetRestoreMode starts the restore,
                            // so progress events raised from that point reach this page. The
                            // chosen option's display text is what gets passed to SetRestoreMode.
                            GetVFDService().EventLoadFactoryDefaultsInfo += _HandlerLoadFactoryDefaultsInfo;
                            GetVFDService().SetRestoreMode(i_sKeyword);
                        }
                        else if (_completeRestore == false && ConfirmMessageBox.CMResult.CMR_Cancel == i_cmr)
                        {
                            pmMgr.CloseModel(i_instConfirm);
                        }
                        else if (_completeRestore)
                        {
                            _completeRestore = false;

                            pmMgr.CloseModel(i_instConfirm);

                            fetchingData(VFD_DataStructure.ParameterType.OverView, null);
                        }
                    };

                    ucbConfirm.Message = pmMgr.GetTranslateString("frm060_Parameters_LoadFactoryDefaultConfirmMessage");
                    ucbConfirm.Title = pmMgr.GetTranslateString("frm060_Parameters_LoadFactoryDefaultConfirmTitle");

                    pmMgr.DoModel(ucbConfirm);
                }
            };

            pmMgr.DoModel(instOpen);
        }

        /// <summary>
        /// Handles restore progress reported by the service. It assumes the confirmation box is
        /// still the top user control, because it casts GetTopUserControl to ConfirmMessageBox and
        /// writes to it directly.
        /// </summary>
        private void frm060_Parameters_EventLoadFactoryDefaultsInfo(VFD_DataStructure.Info info)
        {
            bool bFailed = VFD_API.VFDService.HasInfoError(info);
            // Either completion or an error ends the restore. In both cases the handler
            // unsubscribes, shows a success or failure message, leaves only OK usable, and sets
            // the flag that the next OK reads.
            if (VFD_API.VFDService.IsInfoComplete(info) || bFailed)
            {
                GetVFDService().EventLoadFactoryDefaultsInfo -= _HandlerLoadFactoryDefaultsInfo;

                ConfirmMessageBox ucbConfirm = this.pmMgr.GetTopUserControl() as ConfirmMessageBox;
                ucbConfirm.Message = this.pmMgr.GetTranslateString(bFailed ? "common_WritingParametersFailed" : "frm060_Parameters_LoadFactoryDefaultCompleteMessage");
                ucbConfirm.ShowButton(ConfirmMessageBox.ButtonType.BT_Cancel, false);
                ucbConfirm.EnableButton(ConfirmMessageBox.ButtonType.BT_OK, true);
                _completeRestore = true;
            }
            else
            {
                ConfirmMessageBox ucbConfirm = this.pmMgr.GetTopUserControl() as ConfirmMessageBox;
                // Intermediate reports only update the message, formatting info.Progress into the
                // translated progress text.
                ucbConfirm.Message = string.Format(this.pmMgr.GetTranslateString("common_MessageProcess"), info.Progress);
            }
        }

        /// <summary>
        /// Records the fetch type and keyword, then starts the shared worker. The dictionary is
        /// cleared first so an earlier INITDATA is not carried into the new request.
        /// BackgroundWorker.RunWorkerAsync throws InvalidOperationException if this worker is still
        /// busy.
        /// </summary>
        protected void fetchingData(VFD_DataStructure.ParameterType i_eType, string i_sKeyword)
        {
            dicFetchingData.Clear();
            dicFetchingData["TYPE"] = i_eType;
            dicFetchingData["KEYWORD"] = i_sKeyword;
            bwPrepareData.RunWorkerAsync();
        }

        /// <summary>
        /// Same pattern as fetchingData, but for the history worker. The type is fixed to History
        /// and no keyword is stored.
        /// </summary>
        protected void fetchingHistory()
        {
            dicFetchingHistory.Clear();
            dicFetchingHistory["TYPE"] = VFD_DataStructure.ParameterType.History;
            bwPrepareHistory.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on a worker thread. UI work is marshalled with Invoke, which blocks until the UI
        /// thread has run the delegate. That makes the waiting indicator appear before the slow
        /// GetParameter call, and ShowPage run only after INITDATA has been stored.
        /// </summary>
        private void bwPrepareData_DoWork(object sender, DoWorkEventArgs e)
        {
            // A missing keyword stays null rather than becoming the string "null" through
            // ToString.
            string sKeyword = dicFetchingData["KEYWORD"] == null ? null : dicFetchingData["KEYWORD"].ToString();

            this.Invoke(new MethodInvoker(() =>
            {
                this.pmMgr.ShowBlockingWaiting(true);
            }));

            dicFetchingData["INITDATA"] = VFDAPIService.GetInst().GetParameter((VFD_DataStructure.ParameterType)dicFetchingData["TYPE"], sKeyword);

            this.Invoke(new MethodInvoker(() =>
            {
                this.pmMgr.ShowBlockingWaiting(false);

                pmMgr.ShowPage(typeof(frm140_ParameterOverview).Name, dicFetchingData);
            }));
        }

        /// <summary>
        /// Same sequence as bwPrepareData_DoWork, except the keyword is always null and the result
        /// goes to the change-history page.
        /// </summary>
        private void bwPrepareHistory_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                this.pmMgr.ShowBlockingWaiting(true);
            }));

            dicFetchingHistory["INITDATA"] = VFDAPIService.GetInst().GetParameter((VFD_DataStructure.ParameterType)dicFetchingHistory["TYPE"], null);

            this.Invoke(new MethodInvoker(() =>
            {
                this.pmMgr.ShowBlockingWaiting(false);

                pmMgr.ShowPage(typeof(frm150_ParameterChangeHistory).Name, dicFetchingHistory);
            }));
        }

        #region Page To Page Data Exchange

        /// <summary>
        /// The base class stores the incoming data first, and shiftFixPosition runs after it.
        /// </summary>
        public override void SetData(Dictionary<string, object> i_dicData)
        {
            base.SetData(i_dicData);

            shiftFixPosition();
        }
        #endregion

        #endregion

        #region Event

        /// <summary>
        /// Toggles the menu built by button2_Click, and does nothing if no menu has been built yet.
        /// </summary>
        private void ClickButton_Click(object sender, EventArgs e)
        {
            if (_cmMenu != null)
            {
                _cmMenu.Visible = !_cmMenu.Visible;
            }
        }

        /// <summary>
        /// Toggles the same menu and requires button2_Click to have built it first, since _cmMenu
        /// is not checked for null here.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            _cmMenu.Visible = !_cmMenu.Visible;
        }

        /// <summary>
        /// _cmMenu holds the current menu. nCount increases after each build so that item names and
        /// ClickData differ between rebuilds.
        /// </summary>
        CustomMenu _cmMenu = null;
        int nCount = 0;
        /// <summary>
        /// Replaces any existing menu with a new one of three top items, each with three sub-items,
        /// then adds it to the page hidden at (100, 0).
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // The old menu is taken off the page and cleared before the reference is replaced, so
            // only one menu is on the page at a time.
            if (_cmMenu != null)
            {
                this.Controls.Remove(_cmMenu);
                _cmMenu.Clear();
                _cmMenu = null;
            }
            _cmMenu = new CustomMenu(null);

            for (int i = 0; i < 3; i++)
            {
                CustomMenu.CustomMenuItem pmi = new CustomMenu.CustomMenuItem(_cmMenu);
                pmi.ImageMode = ImageButton.eImageMode.em_Image;
                pmi.EnableColor = Color.Black;
                pmi.ForeColor = Color.Black;
                pmi.Text = string.Format("b{0}-{1}",nCount,i);
                pmi.SetImages(
                    Util.MakeImage(75, 27, Color.White),
                    Util.MakeImage(75, 27, Color.White),
                    Util.MakeImage(75, 27, Color.Blue),
                    null);
                pmi.Text = string.Format("b{0}-{1}",nCount,i);
                pmi.Name = string.Format("b{0}-{1}", nCount, i);
                // A top item's ClickData holds just its own name; for nCount 0 and i 1 that is
                // "b0-1".
                pmi.ClickData.Add(string.Format("b{0}-{1}", nCount, i));
                pmi.Click += new EventHandler(cmi_Click);
                for (int j = 0; j < 3; j++)
                {
                    CustomMenu.CustomMenuItem smi = new CustomMenu.CustomMenuItem(_cmMenu);
                    smi.ImageMode = ImageButton.eImageMode.em_Image;
                    smi.EnableColor = Color.Black;
                    smi.ForeColor = Color.Black;
                    smi.SetImages(
                        Util.MakeImage(75, 27, Color.White),
                        Util.MakeImage(75, 27, Color.White),
                        Util.MakeImage(75, 27, Color.Blue),
                        null);
                    smi.Text = string.Format("b{0}-{1}-{2}",nCount,i,j);
                    smi.Name = string.Format("b{0}-{1}-{2}", nCount, i, j);
                    // A sub-item's ClickData holds its parent's name and then its own. For nCount
                    // 0, i 1 and j 2 that is "b0-1" and then "b0-1-2", so the count is 2.
                    smi.ClickData.Add(string.Format("b{0}-{1}", nCount, i));
                    smi.ClickData.Add(string.Format("b{0}-{1}-{2}", nCount, i,j));
                    smi.Click += new EventHandler(cmi_Click);
                    this.pmMgr.MakeupUserControl(smi, this);
                    pmi.AddSubMenuItem(smi);
                }

                this.pmMgr.MakeupUserControl(pmi, this);
                _cmMenu.AddMenuItem(pmi);
            }
            
            _cmMenu.Location = new Point(100, 0);
            this.Controls.Add(_cmMenu);
            _cmMenu.Visible = false;
            nCount++;
        }

        /// <summary>
        /// Any menu item's click hides the whole menu. It then writes the item's ClickData count,
        /// which is 1 for a top item and 2 for a sub-item.
        /// </summary>
        private void cmi_Click(object sender, EventArgs e)
        {
            _cmMenu.ForceHide();

            CustomMenu.CustomMenuItem smi = sender as CustomMenu.CustomMenuItem;
            Console.WriteLine(smi.ClickData.Count);
            
        }

        #endregion
    }
}
