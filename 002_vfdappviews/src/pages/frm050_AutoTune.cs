/*
 * Runs a motor auto-tune page. On entry it builds rows from three layouts the VFD service returns:
 * one input row per motor-data item, one read-only row per output item and one lamp per status
 * item. Run is enabled once every input passes the service's working-value check. Run subscribes
 * three service callbacks, sends the entered values and starts the tune; the status and output
 * callbacks find their row by item text and update it through BeginInvoke. A completion or error
 * report, or Stop, removes the callbacks again and sets the buttons. Next loads the auto-tune
 * parameters on a background worker and opens the parameter overview page with them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using DE_AutoTuneInfo = VFD_API.VFDService.DE_AutoTuneInfo;
using DE_AutoTuneOutput = VFD_API.VFDService.DE_AutoTuneOutput;
using DE_AutoTuneStatus = VFD_API.VFDService.DE_AutoTuneStatus;

namespace vfd.app.views.pages
{
    using uicomponent;
    using models;
    using NorsaVan.app.models;
    using System.ComponentModel;
    public class frm050_AutoTune : vfd.app.views.pages.frmBase
    {
        /// <summary>
        /// Motor boxes are named this prefix plus their row index, and checkInputvalue strips the
        /// prefix to get the row back, so both must change together.
        /// </summary>
        private const string _TBVALUE_PREFIX = "txtValue";
        /// <summary>
        /// Filled in reset; ltxtValues, ltxtOutput and lslStatus are built in the same order as
        /// these layouts, so one index reaches a layout entry and its control.
        /// </summary>
        private List<VFD_DataStructure.MotorData> _MotorLayout;
        private List<VFD_DataStructure.OutputData> _OutputLayout;
        private List<VFD_DataStructure.StatusData> _StatusLayout;

        /// <summary>
        /// Holds the Leave handler added to each motor box, at the same index as that box in
        /// ltxtValues, so frm050_AutoTune_Leave can remove exactly that handler instance.
        /// </summary>
        private List<EventHandler> ltxtValuesEH = new List<EventHandler>();
        private List<TextBox> ltxtValues = new List<TextBox>();
        private List<TextBox> ltxtOutput = new List<TextBox>();
        private List<StatusLight> lslStatus = new List<StatusLight>();

        //Callback to receive data
        VFD_API.VFDService.DE_AutoTuneInfo eventAutoTuneInfo;
        VFD_API.VFDService.DE_AutoTuneOutput eventAutoTuneOutput;
        VFD_API.VFDService.DE_AutoTuneStatus eventAutoTuneStatus;

        public frm050_AutoTune()
        {
            InitializeComponent();
            // The three delegates are created once here, so enableCallback removes the same
            // instances it added.
            this.eventAutoTuneInfo = new DE_AutoTuneInfo(this.frm050_AutoTune_EventAutoTuneInfo);
            this.eventAutoTuneOutput = new DE_AutoTuneOutput(this.frm050_AutoTune_EventAutoTuneOutput);
            this.eventAutoTuneStatus = new DE_AutoTuneStatus(this.frm050_AutoTune_EventAutoTuneStatus);
        }

        public void reset()
        {
            lblMessage.Text = "";
            _updateBtn(_Status.NOTREADY);
            // The motor rows of an earlier visit go first: ShowPage clears the page without its
            // Leave firing. The panel empties first, because removing a focused box enters the
            // page again, and the rows built by that nested reset go with it. Each row is disposed
            // as it goes.
            while (pnlMotorDataInner.Controls.Count > 0) pnlMotorDataInner.Controls[0].Dispose();
            // The Leave handler removes the Leave handler of every earlier motor box and empties
            // both motor lists, so the rows built below start at index 0 and match _MotorLayout
            // row by row.
            frm050_AutoTune_Leave(null, null);
            _MotorLayout = GetVFDService().GetMotorDataLayout();
            int marginYStart = 10, marginYInner = 5;
            // Rows are 21 high with 5 between them, so they start at y = 10, 36, 62 and so on. The
            // label spans x 0 to 180, the box starts at 185 and is 30 wide, and the unit label
            // starts at 185 + 30 + 5 = 220.
            Size lsz_width = new Size(180, 21), tbsz_width = new Size((30), 21);
            for (int _row = 0; _row < _MotorLayout.Count; _row++)
            {
                VFD_DataStructure.MotorData data = _MotorLayout[_row];

                Label inputLabel = new Label() { Name = string.Format("lblItem{0}", _row) };
                inputLabel.Location = new Point(0, marginYStart + 3);
                inputLabel.ForeColor = System.Drawing.Color.Black;
                inputLabel.Text = data.item;
                inputLabel.Size = lsz_width;
                pnlMotorDataInner.Controls.Add(inputLabel);

                // Row 2 gets the name txtValue2; checkInputvalue reads the row back from this
                // suffix.
                TextBox inputTextBox = new TextBox() { Name = string.Format("{0}{1}", _TBVALUE_PREFIX, _row) };
                inputTextBox.Location = new Point(lsz_width.Width + marginYInner, marginYStart);
                inputTextBox.BorderStyle = BorderStyle.FixedSingle;
                inputTextBox.Size = tbsz_width;
                // A separate handler instance per box is kept in ltxtValuesEH so it can be
                // detached later.
                EventHandler ehandler = new EventHandler(this.checkInputvalue); 
                this.ltxtValuesEH.Add(ehandler);
                inputTextBox.Leave +=ehandler;

                this.pnlMotorDataInner.Controls.Add(inputTextBox);
                this.ltxtValues.Add(inputTextBox);

                Label unitLabel = new Label() { Name = string.Format("lblUnit{0}", _row) };
                unitLabel.Location = new Point(inputTextBox.Location.X + inputTextBox.Width + marginYInner, marginYStart + 3);
                unitLabel.ForeColor = System.Drawing.Color.Black;
                // Shows the unit and the allowed range, separated by a space.
                unitLabel.Text = data.Unit + " " + data.Range;
                unitLabel.Size = lsz_width;
                this.pnlMotorDataInner.Controls.Add(unitLabel);
                marginYStart = marginYStart + marginYInner + lsz_width.Height;
            }

            // The output/status panel is cleared here. The motor panel is cleared at the top, by
            // frm050_AutoTune_Leave. Its old boxes and lamps are disposed as they go.
            while (pnlStatusOutputInner.Controls.Count > 0) pnlStatusOutputInner.Controls[0].Dispose();
            // Emptied so the new output boxes and lamps start at index 0, in step with the layouts
            // read below.
            ltxtOutput.Clear();
            lslStatus.Clear();
            int marginStatusOutputYStart = 10, marginStatusOutputYInner = 5;
            _OutputLayout = GetVFDService().GetOutputDataLayout();
            // Output rows: label at x 5, 100 wide; box at 105, 30 wide; unit label at 105 + 30 + 5
            // = 140; a new row every 26 pixels.
            Size outputLabelSize = new Size(100, 21), outputTbSize = new Size(30, 21);
            for (int outputRow = 0; outputRow < _OutputLayout.Count; outputRow++)
            {
                VFD_DataStructure.OutputData data = _OutputLayout[outputRow];
            
                Label outputLabel = new Label() { Name = string.Format("lblItem{0}", outputRow) };
                outputLabel.Location = new Point(5, marginStatusOutputYStart + 3);
                outputLabel.ForeColor = System.Drawing.Color.Black;
                outputLabel.Text = data.item;
                outputLabel.Size = outputLabelSize;
                this.pnlStatusOutputInner.Controls.Add(outputLabel);

                // These reuse the txtValue names, but they are not in ltxtValues and have no Leave
                // handler, so checkInputvalue never parses them.
                TextBox outputTextBox = new TextBox() { Name = string.Format("{0}{1}", "txtValue", outputRow) };
                outputTextBox.Location = new Point(outputLabelSize.Width + marginStatusOutputYInner, marginStatusOutputYStart);
                outputTextBox.BorderStyle = BorderStyle.FixedSingle;
                outputTextBox.Size = outputTbSize;
                // Read-only for the user; only the output callback writes to it.
                outputTextBox.Enabled = false;
                this.pnlStatusOutputInner.Controls.Add(outputTextBox);
                this.ltxtOutput.Add(outputTextBox);

                Label outputUnitLabel = new Label() { Name = string.Format("lblUnit{0}", outputRow) };
                outputUnitLabel.Location = new Point(outputTextBox.Location.X + outputTextBox.Width + marginStatusOutputYInner, marginStatusOutputYStart + 3);
                outputUnitLabel.ForeColor = System.Drawing.Color.Black;
                outputUnitLabel.Text = data.Unit + " ";
                outputUnitLabel.Size = outputLabelSize;
                this.pnlStatusOutputInner.Controls.Add(outputUnitLabel);

                marginStatusOutputYStart = marginStatusOutputYStart + marginStatusOutputYInner + outputLabelSize.Height;
            }
            // Adds a 10-pixel gap between the last output row and the first status lamp.
            marginStatusOutputYStart += marginStatusOutputYInner*2;

            _StatusLayout = GetVFDService().GetStatusDataLayout();
            Size slSize = new Size(12,12);
            Size statusLabelSize = new Size(100, 21);
            // pnlStatus
            for (int statusRow = 0; statusRow < _StatusLayout.Count; statusRow++)
            {
                VFD_DataStructure.StatusData data = _StatusLayout[statusRow];

                // The lamp gets the layout's colour and a darker variant from Util.ToDarkColor of
                // the same colour string, then starts in the layout's light state.
                StatusLight slStatus = StatusLight.GetStatusLight(
                    slSize, Util.ParseColor(data.color), Util.ParseColor(Util.ToDarkColor(data.color)));
                slStatus.Location = new Point(5, marginStatusOutputYStart);
                slStatus.ShowLight(data.light);               
                this.pnlStatusOutputInner.Controls.Add(slStatus);
                this.lslStatus.Add(slStatus);

                Label statusLabel = new Label() { Name = string.Format("lblStatus{0}", statusRow) };
                // The label sits after the lamp's width plus 5, on the lamp's top line.
                statusLabel.Location = new Point(slStatus.Location.X + slStatus.Width+marginStatusOutputYInner, marginStatusOutputYStart);
                statusLabel.ForeColor = System.Drawing.Color.Black;
                statusLabel.Text = data.item;
                statusLabel.Size = statusLabelSize;
                this.pnlStatusOutputInner.Controls.Add(statusLabel);


                marginStatusOutputYStart = marginStatusOutputYStart + marginStatusOutputYInner + statusLabelSize.Height;
            }
        }

        /// <summary>
        /// KeyPress filter: digits, '.', Enter and backspace (0x08) pass; any other key is marked
        /// handled, so the box does not receive it.
        /// </summary>
        private void checkInputKeyvalue(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '0' ||
                e.KeyChar == '1' ||
                e.KeyChar == '2' ||
                e.KeyChar == '3' ||
                e.KeyChar == '4' ||
                e.KeyChar == '5' ||
                e.KeyChar == '6' ||
                e.KeyChar == '7' ||
                e.KeyChar == '8' ||
                e.KeyChar == '9' ||
                e.KeyChar == '\r' ||
                (int)e.KeyChar == 0x08 ||
                e.KeyChar == '.')
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }        
        }

        /// <summary>
        /// Runs when any motor box loses focus and rechecks every box, not only the one left. Run
        /// is enabled only when all boxes are filled and all pass the service check.
        /// </summary>
        private void checkInputvalue(object sender, EventArgs e)
        {
            bool allow = true;
            int prefix_len = _TBVALUE_PREFIX.Length;
            // Row of the box just left: txtValue3 minus the 8-character prefix gives 3.
            int eventIndex = int.Parse(((TextBox)sender).Name.Substring(prefix_len));

            foreach (TextBox tb in ltxtValues)
            {
                // An empty box blocks Run but sets no message, and the scan goes on to the next
                // box.
                if (tb.Text.Trim().Length == 0)
                {
                    allow = false;
                }
                else
                {
                    int _row = int.Parse(tb.Name.Substring(prefix_len));

                    // Only the first space-separated word of the item text is sent as the check
                    // key; an item "A B" is checked as "A".
                    string[] splitTitle = _MotorLayout[_row].item.Split(' ');
                    if (!GetVFDService().IsWorkingValueCheckOK(GetVFDService().CheckWorkingValue(splitTitle[0], tb.Text)))
                    {
                        allow = false;
                        // A failing box shows its message only when it is the box just left;
                        // either way the scan stops at the first failure.
                        if (eventIndex == _row)
                        {
                            lblMessage.Text = string.Format(pmMgr.GetTranslateString("common_WorkingValueNotAllow"),splitTitle[0]);
                        }
                        break;
                    }
                    
                }
            }
            // When a different box failed or a box is empty, the message already showing is left
            // as it is.
            if (allow)
            {
                lblMessage.Text = "";
            }
            _updateBtn(allow ? _Status.READYTOGO:_Status.NOTREADY);
           
        }

        /// <summary>
        /// Entering the page rebuilds every row; Run stays disabled until a Leave check passes.
        /// </summary>
        private void frm050_AutoTune_Enter(object sender, EventArgs e)
        {
            reset();
            _updateBtn(_Status.NOTREADY);
            btnRun.Enabled = false;
        }

        private void frm050_AutoTune_Leave(object sender, EventArgs e)
        {
            for (int i = 0; i < ltxtValues.Count; ++i)
            {
       
                // Relies on ltxtValuesEH[i] being the handler that reset added to ltxtValues[i].
                ltxtValues[i].Leave -= ltxtValuesEH[i];             
            }
            ltxtValuesEH.Clear();

            ltxtValues.Clear();
            while (pnlMotorDataInner.Controls.Count > 0) pnlMotorDataInner.Controls[0].Dispose();
        }

        /// <summary>
        /// Page states that decide which buttons are enabled.
        /// </summary>
        enum _Status
        {
            NOTREADY,
            READYTOGO,
            RUNNING,
            RUNCOMPLETE
        }

        /// <summary>
        /// NOTREADY falls to the default branch, which disables all three buttons. RUNCOMPLETE
        /// enables both Next and Run, so the tune can be run again.
        /// </summary>
        private void _updateBtn(_Status i_e)
        {
            switch (i_e)
            {
                case _Status.READYTOGO:
                    btnNext.Enabled = false;
                    btnRun.Enabled = true ;
                    btnStop.Enabled = false;                  
                    break;
                case _Status.RUNNING:
                    btnNext.Enabled = false;
                    btnRun.Enabled = false;
                    btnStop.Enabled = true;
                    break;
                case _Status.RUNCOMPLETE:
                    btnNext.Enabled = true;
                    btnRun.Enabled = true;
                    btnStop.Enabled = false;
                    break;
                default:
                    btnNext.Enabled = false;
                    btnRun.Enabled = false;
                    btnStop.Enabled = false;
                    break;
            }
            // The animation shows exactly when Stop is enabled, which happens only in RUNNING.
            waitingAnimation1.Visible = btnStop.Enabled;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            pmMgr.ShowPage(typeof(frm010_Main).Name, null);
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Callbacks are detached after the stop request, so no later updates reach the page.
            // The message is posted, so it follows the updates the tune posted before it ended.
            GetVFDService().StopAutoTune();
            enableCallback(false);
            // READYTOGO lets Run be pressed again without rechecking the inputs.
            _updateBtn(_Status.READYTOGO);
            this.BeginInvoke((MethodInvoker)delegate
            {
                lblMessage.Text = pmMgr.GetTranslateString("frm050_AutoTune_lblMessage_Terminate");
            });
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            // Callbacks are attached before the tune starts, so reports raised as soon as it
            // starts are received.
            enableCallback(true);
            _updateBtn(_Status.RUNNING);
            List<VFD_DataStructure.MotorData> lmdMotorData = new List<VFD_DataStructure.MotorData>();
            for (int _row = 0; _row < _MotorLayout.Count; _row++)
            {
                // Pairs each layout row with ltxtValues at the same index, passing two literal
                // "null" strings and the typed text.
                lmdMotorData.Add(new VFD_DataStructure.MotorData(_MotorLayout[_row].item.ToString(), "null", "null", ltxtValues[_row].Text));
            }
            // The motor data is sent before the start request.
            GetVFDService().SetAutoTune(lmdMotorData);
            GetVFDService().StartAutoTune();
        }

        /// <summary>
        /// May run off the UI thread, so the light is updated through BeginInvoke: the tune thread
        /// does not wait for the UI thread, which may be waiting for it to stop. Status items not
        /// found in _StatusLayout are ignored.
        /// </summary>
        private void frm050_AutoTune_EventAutoTuneStatus(VFD_DataStructure.StatusData i_info)
        {
            // The delegate reads nIdx after the loop; the break right after BeginInvoke keeps nIdx
            // at the matching index.
            for (int nIdx = 0; nIdx < _StatusLayout.Count; nIdx++)
            {
                if (_StatusLayout[nIdx].item == i_info.item)
                {
                    this.BeginInvoke((MethodInvoker)delegate
                    {
                        lslStatus[nIdx].ShowLight(i_info.light);
                    });
                    break;
                }
            }
        }

        private void frm050_AutoTune_EventAutoTuneOutput(VFD_DataStructure.OutputData i_info)
        {
            // Runs like the status handler: the first output item with the same text gets the
            // value, and the break holds nIdx for the posted delegate.
            for (int nIdx = 0; nIdx < _OutputLayout.Count; nIdx++)
            {
                if (_OutputLayout[nIdx].item == i_info.item)
                {
                    this.BeginInvoke((MethodInvoker)delegate
                    {
                        ltxtOutput[nIdx].Text = i_info.value;
                    });
                    break;
                }
            }
        }

        /// <summary>
        /// Completion and error reports end the run and update the UI through Invoke, so the
        /// calling thread waits until the buttons and message are set.
        /// </summary>
        private void frm050_AutoTune_EventAutoTuneInfo(VFD_DataStructure.Info i_info)
        {
            MethodInvoker method=null;
            // Every report is logged before it is classified.
            vfd.app.models.MessengerService.Message("Information = {0}, Progress = {1}",i_info.Information,i_info.Progress);
            // Completion is tested before error, so a report matching both is handled as a
            // success.
            if (VFD_API.VFDService.IsInfoComplete(i_info))
            {
                enableCallback(false);
                if (method == null)
                    method = delegate
                    {
                        _updateBtn(_Status.RUNCOMPLETE);
                         lblMessage.Text = pmMgr.GetTranslateString("frm050_AutoTune_lblMessage_CompleteSuccess");
                    };
                this.Invoke(method);            
            }
            else if (VFD_API.VFDService.HasInfoError(i_info))
            {
                enableCallback(false);
                this.Invoke((MethodInvoker)delegate
                {
                    _updateBtn(_Status.READYTOGO);
                    lblMessage.Text = pmMgr.GetTranslateString("frm050_AutoTune_lblMessage_CompleteFail");
                });
            }
            else if (i_info != null && i_info.Information == null)
            {
                this.BeginInvoke((MethodInvoker)delegate
                {
                    lblMessage.Text = string.Format(pmMgr.GetTranslateString("frm050_AutoTune_lblMessage_Progress"), i_info.Progress);
                });
            }
        }

        /// <summary>
        /// Each call with true adds one more subscription of each delegate; each call with false
        /// removes one.
        /// </summary>
        protected void enableCallback(bool i_bOn)
        {
            if (i_bOn)
            {
                GetVFDService().EventAutoTuneInfo += this.eventAutoTuneInfo;
                GetVFDService().EventAutoTuneOutput += this.eventAutoTuneOutput;
                GetVFDService().EventAutoTuneStatus += this.eventAutoTuneStatus;
            }
            else
            {
                GetVFDService().EventAutoTuneInfo -= this.eventAutoTuneInfo;
                GetVFDService().EventAutoTuneOutput -= this.eventAutoTuneOutput;
                GetVFDService().EventAutoTuneStatus -= this.eventAutoTuneStatus;
            }
        }
        private void btnNext_Click(object sender, EventArgs e)
        {
            // Clicks while the load is still running are ignored.
            if (!bwNext.IsBusy)
            {
                bwNext.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on the worker thread, so each UI step is marshalled through Invoke and waits for
        /// the UI thread.
        /// </summary>
        private void bwNext_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Invoke((MethodInvoker)delegate
            {
                pmMgr.ShowBlockingWaiting(true);
            });
            Dictionary<string, object> dicData = new Dictionary<string, object>();
            List<string> li = new List<string>();
            // Six translated column headers are passed to InitTableColumn in this order.
            li.Add(pmMgr.GetTranslateString("frm060_Table_Column_Group"));
            li.Add(pmMgr.GetTranslateString("frm060_Table_Column_Parameter"));
            li.Add(pmMgr.GetTranslateString("frm060_Table_Column_Description"));
            li.Add(pmMgr.GetTranslateString("frm060_Table_Column_WorkingValue"));
            li.Add(pmMgr.GetTranslateString("frm060_Table_Column_Information"));
            li.Add(pmMgr.GetTranslateString("frm060_Table_Column_Default"));
            GetVFDService().InitTableColumn(li);
            // The dictionary is handed to the overview page as its page data.
            dicData["TYPE"] = VFD_DataStructure.ParameterType.AutoTune;
            dicData["KEYWORD"] = null;

            // Loads the auto-tune parameters. This can take a while, which is why it runs in the
            // worker.
            dicData["INITDATA"] = VFDAPIService.GetInst().GetParameter(VFD_DataStructure.ParameterType.AutoTune, null);
            

            // The wait is hidden before the page change, both on the UI thread.
            this.Invoke((MethodInvoker)delegate
            {
                pmMgr.ShowBlockingWaiting(false);
                pmMgr.ShowPage(typeof(frm140_ParameterOverview).Name, dicData);
            });
        }

        /// <summary>
        /// A load that threw leaves this page as it was, without its blocking wait.
        /// </summary>
        private void bwNext_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A successful run has already hidden the wait and changed page inside DoWork, so only
            // the error case needs work here.
            if (null != e.Error)
            {
                pmMgr.ShowBlockingWaiting(false);
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer components container, when one exists, before the base class
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the fixed controls: the motor panel at (80, 138), the status/output panel at
        /// (453, 138), four buttons, the message label and the waiting animation. It wires the
        /// button clicks, both bwNext events, and the page's Enter and Leave to the rebuild and
        /// teardown handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.pnlStatusOutput = new System.Windows.Forms.Panel();
            this.lblStatusOutput = new System.Windows.Forms.Label();
            this.pnlStatusOutputInner = new System.Windows.Forms.Panel();
            this.pnlMotorData = new System.Windows.Forms.Panel();
            this.lblMotorData = new System.Windows.Forms.Label();
            this.pnlMotorDataInner = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnStop = new vfd.app.views.uicomponent.ImageSquareButton();
            this.btnBack = new vfd.app.views.uicomponent.ImageSquareButton();
            this.btnNext = new vfd.app.views.uicomponent.ImageSquareButton();
            this.btnRun = new vfd.app.views.uicomponent.ImageSquareButton();
            this.waitingAnimation1 = new vfd.app.views.uicomponent.WaitingAnimation();
            this.bwNext = new System.ComponentModel.BackgroundWorker();
            this.pnlStatusOutput.SuspendLayout();
            this.pnlMotorData.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Font = new System.Drawing.Font("Microsoft JhengHei", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblMessage.ForeColor = System.Drawing.Color.White;
            this.lblMessage.Location = new System.Drawing.Point(144, 455);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(88, 19);
            this.lblMessage.TabIndex = 10;
            this.lblMessage.Text = "lblMessage";
            // 
            // pnlStatusOutput
            // 
            this.pnlStatusOutput.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(112)))), ((int)(((byte)(130)))));
            this.pnlStatusOutput.Controls.Add(this.lblStatusOutput);
            this.pnlStatusOutput.Controls.Add(this.pnlStatusOutputInner);
            this.pnlStatusOutput.Location = new System.Drawing.Point(453, 138);
            this.pnlStatusOutput.Name = "pnlStatusOutput";
            this.pnlStatusOutput.Size = new System.Drawing.Size(266, 300);
            this.pnlStatusOutput.TabIndex = 3;
            // 
            // lblStatusOutput
            // 
            this.lblStatusOutput.AutoSize = true;
            this.lblStatusOutput.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblStatusOutput.ForeColor = System.Drawing.Color.White;
            this.lblStatusOutput.Location = new System.Drawing.Point(11, 12);
            this.lblStatusOutput.Name = "lblStatusOutput";
            this.lblStatusOutput.Size = new System.Drawing.Size(115, 21);
            this.lblStatusOutput.TabIndex = 2;
            this.lblStatusOutput.Text = "lblStatusOupt";
            // 
            // pnlStatusOutputInner
            // 
            this.pnlStatusOutputInner.BackColor = System.Drawing.Color.White;
            this.pnlStatusOutputInner.ForeColor = System.Drawing.Color.White;
            this.pnlStatusOutputInner.Location = new System.Drawing.Point(9, 36);
            this.pnlStatusOutputInner.Name = "pnlStatusOutputInner";
            this.pnlStatusOutputInner.Size = new System.Drawing.Size(248, 250);
            this.pnlStatusOutputInner.TabIndex = 1;
            // 
            // pnlMotorData
            // 
            this.pnlMotorData.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(112)))), ((int)(((byte)(130)))));
            this.pnlMotorData.Controls.Add(this.lblMotorData);
            this.pnlMotorData.Controls.Add(this.pnlMotorDataInner);
            this.pnlMotorData.Location = new System.Drawing.Point(80, 138);
            this.pnlMotorData.Name = "pnlMotorData";
            this.pnlMotorData.Size = new System.Drawing.Size(366, 300);
            this.pnlMotorData.TabIndex = 2;
            // 
            // lblMotorData
            // 
            this.lblMotorData.AutoSize = true;
            this.lblMotorData.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblMotorData.ForeColor = System.Drawing.Color.White;
            this.lblMotorData.Location = new System.Drawing.Point(11, 12);
            this.lblMotorData.Name = "lblMotorData";
            this.lblMotorData.Size = new System.Drawing.Size(112, 21);
            this.lblMotorData.TabIndex = 1;
            this.lblMotorData.Text = "lblMotorData";
            // 
            // pnlMotorDataInner
            // 
            this.pnlMotorDataInner.BackColor = System.Drawing.Color.White;
            this.pnlMotorDataInner.ForeColor = System.Drawing.Color.White;
            this.pnlMotorDataInner.Location = new System.Drawing.Point(7, 36);
            this.pnlMotorDataInner.Name = "pnlMotorDataInner";
            this.pnlMotorDataInner.Size = new System.Drawing.Size(350, 250);
            this.pnlMotorDataInner.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft JhengHei", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(213)))), ((int)(((byte)(229)))));
            this.lblTitle.Location = new System.Drawing.Point(80, 95);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(123, 40);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "lblTitle";
            // 
            // btnStop
            // 
            this.btnStop.FlatAppearance.BorderSize = 0;
            this.btnStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStop.Location = new System.Drawing.Point(544, 450);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(75, 23);
            this.btnStop.TabIndex = 9;
            this.btnStop.Text = "btnStop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnBack
            // 
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.Location = new System.Drawing.Point(666, 450);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 8;
            this.btnBack.Text = "btnBack";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNext
            // 
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.Location = new System.Drawing.Point(605, 450);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 7;
            this.btnNext.Text = "btnNext";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnRun
            // 
            this.btnRun.FlatAppearance.BorderSize = 0;
            this.btnRun.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRun.Location = new System.Drawing.Point(483, 450);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(75, 23);
            this.btnRun.TabIndex = 5;
            this.btnRun.Text = "btnRun";
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // waitingAnimation1
            // 
            this.waitingAnimation1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.waitingAnimation1.Block = false;
            this.waitingAnimation1.Location = new System.Drawing.Point(95, 450);
            this.waitingAnimation1.Name = "waitingAnimation1";
            this.waitingAnimation1.Size = new System.Drawing.Size(33, 33);
            this.waitingAnimation1.SupportClickLeave = false;
            this.waitingAnimation1.TabIndex = 4;
            this.waitingAnimation1.Visible = false;
            // 
            // bwNext
            // 
            this.bwNext.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwNext_DoWork);
            this.bwNext.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwNext_RunWorkerCompleted);
            // 
            // frm050_AutoTune
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.waitingAnimation1);
            this.Controls.Add(this.pnlStatusOutput);
            this.Controls.Add(this.pnlMotorData);
            this.Controls.Add(this.lblTitle);
            this.Name = "frm050_AutoTune";
            this.Size = new System.Drawing.Size(800, 600);
            this.Enter += new System.EventHandler(this.frm050_AutoTune_Enter);
            this.Leave += new System.EventHandler(this.frm050_AutoTune_Leave);
            this.pnlStatusOutput.ResumeLayout(false);
            this.pnlStatusOutput.PerformLayout();
            this.pnlMotorData.ResumeLayout(false);
            this.pnlMotorData.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel pnlMotorData;
        private System.Windows.Forms.Label lblMotorData;
        private System.Windows.Forms.Panel pnlMotorDataInner;
        private System.Windows.Forms.Panel pnlStatusOutput;
        private System.Windows.Forms.Label lblStatusOutput;
        private System.Windows.Forms.Panel pnlStatusOutputInner;
        private vfd.app.views.uicomponent.WaitingAnimation waitingAnimation1;
        private vfd.app.views.uicomponent.ImageSquareButton btnRun;
        private vfd.app.views.uicomponent.ImageSquareButton btnNext;
        private vfd.app.views.uicomponent.ImageSquareButton btnBack;
        private vfd.app.views.uicomponent.ImageSquareButton btnStop;
        private System.Windows.Forms.Label lblMessage;
        private System.ComponentModel.BackgroundWorker bwNext;
    }
}
