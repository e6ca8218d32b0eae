/*
 * A developer window for driving and watching the VFD application by hand. The constructor
 * registers the panel with MessengerService through a DebugMessnger, so debug text from anywhere
 * in the program reaches Write and then the log box. The Config tab switches the shared VFD
 * service into simulation and chooses the simulated connection state. It also feeds values to the
 * main form's keypad, either one at a time or as a timed run on a background worker that a second
 * click stops. The Misc tab saves a screenshot of the main form and reports DPI values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using vfd.app.models;
using vfd.app.views.uicomponent;
using System.Data.OleDb;
using VFD_API;


namespace vfd.app.views
{
    public class DebugPanel : Form, DebugMessnger.iDebugMessageInterface
    {
        private vfd.app.views.uicomponent.PageManager pmMgr;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TextBox txtMsg;
        private System.Windows.Forms.Button btnClearMsg;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbConnectMode;
        private System.Windows.Forms.CheckBox chkSimulate;
        private System.Windows.Forms.Button btnScreen;
        private System.Windows.Forms.Button DPI;
        private System.Windows.Forms.TextBox txtKeypadValue;
        private System.Windows.Forms.Button btnKeypadSeq;
        private System.Windows.Forms.Button btnKeyPad;
        private System.Windows.Forms.Label label2;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;

        /// <summary>
        /// Every handler reaches the device through this, so all of them share the single
        /// VFDService that VFDAPIService creates on first use.
        /// </summary>
        public VFDService GetVFDService()
        {
            return VFDAPIService.GetInst();
        }
        public DebugPanel()
        {
            InitializeComponent();
            MessengerService.Setup(new DebugMessnger(this));
        }

        private void btnClearMsg_Click(object sender, EventArgs e)
        {
            txtMsg.Text = "";
        }

        private void chkSimulate_CheckedChanged(object sender, EventArgs e)
        {
            GetVFDService().EnableSimulate = chkSimulate.Checked;
            // Turning simulation on also resets the mode to the first entry. When that changes the
            // index, it raises SelectedIndexChanged and passes that mode to the service too.
            if(chkSimulate.Checked) cmbConnectMode.SelectedIndex = 0;
        }

        private void cmbConnectMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 means nothing is selected. Otherwise the index is cast straight to ConnectStatus,
            // so the order of the three combo items must match the enum's numeric order.
            if (-1 != cmbConnectMode.SelectedIndex)
            {
                GetVFDService().SimulateConnectionMode = (NorsaVan.app.models.VFD_DataStructure.ConnectStatus)cmbConnectMode.SelectedIndex;
            }
        }

        private void btnScreen_Click(object sender, EventArgs e)
        {

           if (null == pmMgr)
                pmMgr = PageManager.GetPageManagerInst();
           int iWidth = pmMgr.MainForm.Width;
           int iHeight = pmMgr.MainForm.Height;
           Bitmap bmp = new Bitmap(iWidth, iHeight);
           // The window as it is on screen: under Mono DrawToBitmap paints only the background.
           using (Graphics graphics = Graphics.FromImage(bmp))
               graphics.CopyFromScreen(pmMgr.MainForm.Location, Point.Empty, bmp.Size);
           // The file goes to the current working directory. The hh pattern is a 12-hour clock, so
           // captures at 2 a.m. and 2 p.m. get the same hour digits.
           bmp.Save(string.Format("Screen_{0}_{1}.png",DateTime.Now.ToString("yyyyMMdd_hhmmss"),pmMgr.GetMainPageName()),System.Drawing.Imaging.ImageFormat.Png);
           bmp.Dispose();
        }

        /// <summary>
        /// 取得螢幕dpi
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DPI_Click(object sender, EventArgs e)
        {
            // A Graphics is needed to read DpiX and DpiY, and a small bitmap is enough to get one.
            Graphics graphics = Graphics.FromImage(new Bitmap(10, 10));
            txtMsg.Text += string.Format("DPI X = {0}",graphics.DpiX) + System.Environment.NewLine;
            txtMsg.Text += string.Format("DPI Y = {0}", graphics.DpiY)+ System.Environment.NewLine;
        }

        public void Write(string i_sOutput)
        {
            // Invoke marshals to the UI thread because messages can arrive from worker threads.
            // Before the panel is shown or after it is closed there is no window to take them,
            // and they go to the console.
            if (!this.IsHandleCreated)
            {
                Console.Write(i_sOutput);
                return;
            }
            this.Invoke((MethodInvoker)(() => 
            {
                this.txtMsg.AppendText(i_sOutput);
            }));

        }

        /// <summary>
        /// 模擬新鍵盤數值快顯內容
        /// </summary>
        /// 
        private void btnKeyPad_Click(object sender, EventArgs e)
        {
            int iInput = -1;

            // Text that is not an integer is ignored. Any integer is cast to ELCD without a range
            // check, so it is taken as a lamp pattern as it stands.
            if (int.TryParse(txtKeypadValue.Text, out iInput))
            {
                // clear special characters
                PageManager.GetPageManagerInst().MainForm.KeypadInst.KeyPadLCDCallbackHandler(VFDService.ELCD.NO, false);
                PageManager.GetPageManagerInst().MainForm.KeypadInst.KeyPadLCDCallbackHandler((VFDService.ELCD)iInput, true);
            }
        }

        /// <summary>
        /// 模擬新鍵盤20段數值快顯內容
        /// </summary>
        /// 
        private void btnKeypadSeq_Click(object sender, EventArgs e)
        {
            int iMax = (int)VFDService.ELCD.RPM;
            // The same button starts and stops the run: while the worker is busy, a click only
            // asks it to cancel.
            if (backgroundWorker1.IsBusy)
            {
                backgroundWorker1.CancelAsync();
                return;
            }
            
            // The test is watched on the keypad window, which is made or shown here, on the UI
            // thread, before the worker uses it.
            PageManager.GetPageManagerInst().MainForm.KeypadInst.Show();
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("ACTION", "LEDTEST");
            // RPM is the highest lamp bit, so twice it steps through every combination of the lamps.
            dic.Add("MAX", iMax * 2);
            backgroundWorker1.RunWorkerAsync(dic);

        }


        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Dictionary<string, Object> dic = e.Argument as Dictionary<string, object>;
            if ("LEDTEST" == dic["ACTION"])
            {
                // Each step shows the step number as text and the same number as the lamp pattern,
                // then waits 100 ms. A run of 64 steps would therefore take about 6.4 seconds.
                for (int i = 0, iMAX = (int)dic["MAX"]; i < iMAX; i++)
                {
                    // Cancellation is checked once per step, before anything is drawn, so a stop
                    // takes effect within about 100 ms.
                    if (backgroundWorker1.CancellationPending)
                    {
                        return;
                    }
                    PageManager.GetPageManagerInst().MainForm.KeypadInst.EventKeyPadDisplayCallbackHandler(string.Format("{0}", i));
                    PageManager.GetPageManagerInst().MainForm.KeypadInst.KeyPadLCDCallbackHandler((VFDService.ELCD)i, true);
                    Thread.Sleep(100);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls: the Config tab holds the connection list and keypad tests, and the
        /// Misc tab holds the screenshot and DPI buttons. The worker is set to support
        /// cancellation, which the keypad sequence button depends on.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbConnectMode = new System.Windows.Forms.ComboBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.DPI = new System.Windows.Forms.Button();
            this.btnScreen = new System.Windows.Forms.Button();
            this.txtMsg = new System.Windows.Forms.TextBox();
            this.btnClearMsg = new System.Windows.Forms.Button();
            this.chkSimulate = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnKeyPad = new System.Windows.Forms.Button();
            this.btnKeypadSeq = new System.Windows.Forms.Button();
            this.txtKeypadValue = new System.Windows.Forms.TextBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(13, 33);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(300, 345);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.txtKeypadValue);
            this.tabPage1.Controls.Add(this.btnKeypadSeq);
            this.tabPage1.Controls.Add(this.btnKeyPad);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.cmbConnectMode);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(292, 319);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Config";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "連線";
            // 
            // cmbConnectMode
            // 
            this.cmbConnectMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbConnectMode.FormattingEnabled = true;
            this.cmbConnectMode.Items.AddRange(new object[] {
            "No Default Connection",
            "Default Connection - Connect",
            "Default Connection - No Connect"});
            this.cmbConnectMode.Location = new System.Drawing.Point(41, 6);
            this.cmbConnectMode.Name = "cmbConnectMode";
            this.cmbConnectMode.Size = new System.Drawing.Size(171, 20);
            this.cmbConnectMode.TabIndex = 2;
            this.cmbConnectMode.SelectedIndexChanged += new System.EventHandler(this.cmbConnectMode_SelectedIndexChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.DPI);
            this.tabPage2.Controls.Add(this.btnScreen);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(292, 319);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Misc";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // DPI
            // 
            this.DPI.Location = new System.Drawing.Point(6, 35);
            this.DPI.Name = "DPI";
            this.DPI.Size = new System.Drawing.Size(75, 23);
            this.DPI.TabIndex = 1;
            this.DPI.Text = "取得DPI";
            this.DPI.UseVisualStyleBackColor = true;
            this.DPI.Click += new System.EventHandler(this.DPI_Click);
            // 
            // btnScreen
            // 
            this.btnScreen.Location = new System.Drawing.Point(6, 6);
            this.btnScreen.Name = "btnScreen";
            this.btnScreen.Size = new System.Drawing.Size(75, 23);
            this.btnScreen.TabIndex = 0;
            this.btnScreen.Text = "畫面擷取";
            this.btnScreen.UseVisualStyleBackColor = true;
            this.btnScreen.Click += new System.EventHandler(this.btnScreen_Click);
            // 
            // txtMsg
            // 
            this.txtMsg.Location = new System.Drawing.Point(319, 55);
            this.txtMsg.Multiline = true;
            this.txtMsg.Name = "txtMsg";
            this.txtMsg.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMsg.Size = new System.Drawing.Size(360, 323);
            this.txtMsg.TabIndex = 1;
            // 
            // btnClearMsg
            // 
            this.btnClearMsg.Location = new System.Drawing.Point(604, 26);
            this.btnClearMsg.Name = "btnClearMsg";
            this.btnClearMsg.Size = new System.Drawing.Size(75, 23);
            this.btnClearMsg.TabIndex = 2;
            this.btnClearMsg.Text = "Clear Msg";
            this.btnClearMsg.UseVisualStyleBackColor = true;
            this.btnClearMsg.Click += new System.EventHandler(this.btnClearMsg_Click);
            // 
            // chkSimulate
            // 
            this.chkSimulate.AutoSize = true;
            this.chkSimulate.Location = new System.Drawing.Point(17, 11);
            this.chkSimulate.Name = "chkSimulate";
            this.chkSimulate.Size = new System.Drawing.Size(72, 16);
            this.chkSimulate.TabIndex = 3;
            this.chkSimulate.Text = "啟動模擬";
            this.chkSimulate.UseVisualStyleBackColor = true;
            this.chkSimulate.CheckedChanged += new System.EventHandler(this.chkSimulate_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "KeyPad";
            // 
            // btnKeyPad
            // 
            this.btnKeyPad.Location = new System.Drawing.Point(173, 32);
            this.btnKeyPad.Name = "btnKeyPad";
            this.btnKeyPad.Size = new System.Drawing.Size(113, 23);
            this.btnKeyPad.TabIndex = 5;
            this.btnKeyPad.Text = "SubmitKeypadValue";
            this.btnKeyPad.UseVisualStyleBackColor = true;
            this.btnKeyPad.Click += new System.EventHandler(this.btnKeyPad_Click);
            // 
            // btnKeypadSeq
            // 
            this.btnKeypadSeq.Location = new System.Drawing.Point(211, 61);
            this.btnKeypadSeq.Name = "btnKeypadSeq";
            this.btnKeypadSeq.Size = new System.Drawing.Size(75, 23);
            this.btnKeypadSeq.TabIndex = 6;
            this.btnKeypadSeq.Text = "KeyPad Seq";
            this.btnKeypadSeq.UseVisualStyleBackColor = true;
            this.btnKeypadSeq.Click += new System.EventHandler(this.btnKeypadSeq_Click);
            // 
            // txtKeypadValue
            // 
            this.txtKeypadValue.Location = new System.Drawing.Point(53, 32);
            this.txtKeypadValue.Name = "txtKeypadValue";
            this.txtKeypadValue.Size = new System.Drawing.Size(100, 22);
            this.txtKeypadValue.TabIndex = 7;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            // 
            // DebugPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(691, 393);
            this.Controls.Add(this.chkSimulate);
            this.Controls.Add(this.btnClearMsg);
            this.Controls.Add(this.txtMsg);
            this.Controls.Add(this.tabControl1);
            this.Name = "DebugPanel";
            this.Text = "DebugPanel";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
