namespace vfd.app.views.pages
{
    partial class frm040_Monitor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnBack = new vfd.app.views.uicomponent.ImageIconButton();
            this.btnStop = new vfd.app.views.uicomponent.ImageIconButton();
            this.btnRun = new vfd.app.views.uicomponent.ImageIconButton();
            this.btnMenu = new vfd.app.views.uicomponent.ImageIconButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblDisplayValue3 = new System.Windows.Forms.Label();
            this.lblDisplayValue0 = new System.Windows.Forms.Label();
            this.lblDisplayValue2 = new System.Windows.Forms.Label();
            this.lblDisplayValue1 = new System.Windows.Forms.Label();
            this.monitorPanel3 = new vfd.app.views.uicomponent.MonitorPanel();
            this.monitorPanel2 = new vfd.app.views.uicomponent.MonitorPanel();
            this.monitorPanel1 = new vfd.app.views.uicomponent.MonitorPanel();
            this.monitorPanel0 = new vfd.app.views.uicomponent.MonitorPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlConfig = new System.Windows.Forms.Panel();
            this.lblUnit3 = new System.Windows.Forms.Label();
            this.chkOnOff0 = new System.Windows.Forms.CheckBox();
            this.lblUnit2 = new System.Windows.Forms.Label();
            this.cmbTrendSignal0 = new System.Windows.Forms.ComboBox();
            this.lblUnit1 = new System.Windows.Forms.Label();
            this.cmbMeterType0 = new System.Windows.Forms.ComboBox();
            this.lblUnit0 = new System.Windows.Forms.Label();
            this.lblSignalValue0 = new System.Windows.Forms.Label();
            this.lblSignalValue3 = new System.Windows.Forms.Label();
            this.chkOnOff1 = new System.Windows.Forms.CheckBox();
            this.cmbMeterType3 = new System.Windows.Forms.ComboBox();
            this.cmbTrendSignal1 = new System.Windows.Forms.ComboBox();
            this.cmbTrendSignal3 = new System.Windows.Forms.ComboBox();
            this.cmbMeterType1 = new System.Windows.Forms.ComboBox();
            this.chkOnOff3 = new System.Windows.Forms.CheckBox();
            this.lblSignalValue1 = new System.Windows.Forms.Label();
            this.lblSignalValue2 = new System.Windows.Forms.Label();
            this.chkOnOff2 = new System.Windows.Forms.CheckBox();
            this.cmbMeterType2 = new System.Windows.Forms.ComboBox();
            this.cmbTrendSignal2 = new System.Windows.Forms.ComboBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblSignalValue = new System.Windows.Forms.Label();
            this.lblTrendSignal = new System.Windows.Forms.Label();
            this.lblMeterType = new System.Windows.Forms.Label();
            this.lblOnOff = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.bwExportXLS = new System.ComponentModel.BackgroundWorker();
            this.bwSaveSignalData = new System.ComponentModel.BackgroundWorker();
            this.bwExportPDF = new System.ComponentModel.BackgroundWorker();
            this.bwResetChannel = new System.ComponentModel.BackgroundWorker();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlConfig.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("微軟正黑體", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(213)))), ((int)(((byte)(229)))));
            this.lblTitle.Location = new System.Drawing.Point(19, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(123, 40);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "lblTitle";
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.EnableColor = System.Drawing.SystemColors.ControlText;
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.ImageMode = vfd.app.views.uicomponent.ImageButton.eImageMode.em_Path;
            this.btnBack.Location = new System.Drawing.Point(700, 33);
            this.btnBack.Name = "btnBack";
            this.btnBack.ResizeMode = vfd.app.views.uicomponent.ImageButton.eResizeMode.erm_Image;
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 17;
            this.btnBack.Text = "btnBack";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnStop
            // 
            this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStop.EnableColor = System.Drawing.SystemColors.ControlText;
            this.btnStop.FlatAppearance.BorderSize = 0;
            this.btnStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStop.ImageMode = vfd.app.views.uicomponent.ImageButton.eImageMode.em_Path;
            this.btnStop.Location = new System.Drawing.Point(351, 33);
            this.btnStop.Name = "btnStop";
            this.btnStop.ResizeMode = vfd.app.views.uicomponent.ImageButton.eResizeMode.erm_Image;
            this.btnStop.Size = new System.Drawing.Size(75, 23);
            this.btnStop.TabIndex = 18;
            this.btnStop.Text = "btnStop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnRun
            // 
            this.btnRun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRun.EnableColor = System.Drawing.SystemColors.ControlText;
            this.btnRun.FlatAppearance.BorderSize = 0;
            this.btnRun.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRun.ImageMode = vfd.app.views.uicomponent.ImageButton.eImageMode.em_Path;
            this.btnRun.Location = new System.Drawing.Point(540, 33);
            this.btnRun.Name = "btnRun";
            this.btnRun.ResizeMode = vfd.app.views.uicomponent.ImageButton.eResizeMode.erm_Image;
            this.btnRun.Size = new System.Drawing.Size(75, 23);
            this.btnRun.TabIndex = 19;
            this.btnRun.Text = "btnRun";
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // btnMenu
            // 
            this.btnMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMenu.EnableColor = System.Drawing.SystemColors.ControlText;
            this.btnMenu.FlatAppearance.BorderSize = 0;
            this.btnMenu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMenu.ImageMode = vfd.app.views.uicomponent.ImageButton.eImageMode.em_Path;
            this.btnMenu.Location = new System.Drawing.Point(620, 33);
            this.btnMenu.Name = "btnMenu";
            this.btnMenu.ResizeMode = vfd.app.views.uicomponent.ImageButton.eResizeMode.erm_Image;
            this.btnMenu.Size = new System.Drawing.Size(75, 23);
            this.btnMenu.TabIndex = 20;
            this.btnMenu.Text = "btnMenu";
            this.btnMenu.UseVisualStyleBackColor = true;
            this.btnMenu.MouseLeave += new System.EventHandler(this.btnMenu_MouseLeave);
            this.btnMenu.MouseHover += new System.EventHandler(this.btnMenu_MouseHover);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(214)))), ((int)(((byte)(229)))));
            this.panel1.Controls.Add(this.lblDisplayValue3);
            this.panel1.Controls.Add(this.lblDisplayValue0);
            this.panel1.Controls.Add(this.lblDisplayValue2);
            this.panel1.Controls.Add(this.lblDisplayValue1);
            this.panel1.Controls.Add(this.monitorPanel3);
            this.panel1.Controls.Add(this.monitorPanel2);
            this.panel1.Controls.Add(this.monitorPanel1);
            this.panel1.Controls.Add(this.monitorPanel0);
            this.panel1.Location = new System.Drawing.Point(15, 105);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(770, 330);
            this.panel1.TabIndex = 21;
            // 
            // lblDisplayValue3
            // 
            this.lblDisplayValue3.AutoSize = true;
            this.lblDisplayValue3.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblDisplayValue3.Location = new System.Drawing.Point(613, 267);
            this.lblDisplayValue3.MaximumSize = new System.Drawing.Size(100, 20);
            this.lblDisplayValue3.MinimumSize = new System.Drawing.Size(100, 20);
            this.lblDisplayValue3.Name = "lblDisplayValue3";
            this.lblDisplayValue3.Size = new System.Drawing.Size(100, 20);
            this.lblDisplayValue3.TabIndex = 7;
            this.lblDisplayValue3.Text = "1.00 Hzd";
            this.lblDisplayValue3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblDisplayValue0
            // 
            this.lblDisplayValue0.AutoSize = true;
            this.lblDisplayValue0.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblDisplayValue0.Location = new System.Drawing.Point(57, 267);
            this.lblDisplayValue0.MaximumSize = new System.Drawing.Size(100, 20);
            this.lblDisplayValue0.MinimumSize = new System.Drawing.Size(100, 20);
            this.lblDisplayValue0.Name = "lblDisplayValue0";
            this.lblDisplayValue0.Size = new System.Drawing.Size(100, 20);
            this.lblDisplayValue0.TabIndex = 6;
            this.lblDisplayValue0.Text = "1.00 Hzd";
            this.lblDisplayValue0.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblDisplayValue2
            // 
            this.lblDisplayValue2.AutoSize = true;
            this.lblDisplayValue2.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblDisplayValue2.Location = new System.Drawing.Point(428, 267);
            this.lblDisplayValue2.MaximumSize = new System.Drawing.Size(100, 20);
            this.lblDisplayValue2.MinimumSize = new System.Drawing.Size(100, 20);
            this.lblDisplayValue2.Name = "lblDisplayValue2";
            this.lblDisplayValue2.Size = new System.Drawing.Size(100, 20);
            this.lblDisplayValue2.TabIndex = 5;
            this.lblDisplayValue2.Text = "1.00 Hzd";
            this.lblDisplayValue2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblDisplayValue1
            // 
            this.lblDisplayValue1.AutoSize = true;
            this.lblDisplayValue1.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblDisplayValue1.Location = new System.Drawing.Point(243, 267);
            this.lblDisplayValue1.MaximumSize = new System.Drawing.Size(100, 20);
            this.lblDisplayValue1.MinimumSize = new System.Drawing.Size(100, 20);
            this.lblDisplayValue1.Name = "lblDisplayValue1";
            this.lblDisplayValue1.Size = new System.Drawing.Size(100, 20);
            this.lblDisplayValue1.TabIndex = 4;
            this.lblDisplayValue1.Text = "1.00 Hzd";
            this.lblDisplayValue1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // monitorPanel3
            // 
            this.monitorPanel3.Block = false;
            this.monitorPanel3.Location = new System.Drawing.Point(582, 66);
            this.monitorPanel3.Name = "monitorPanel3";
            this.monitorPanel3.Size = new System.Drawing.Size(160, 198);
            this.monitorPanel3.SupportClickLeave = false;
            this.monitorPanel3.TabIndex = 3;
            // 
            // monitorPanel2
            // 
            this.monitorPanel2.Block = false;
            this.monitorPanel2.Location = new System.Drawing.Point(397, 66);
            this.monitorPanel2.Name = "monitorPanel2";
            this.monitorPanel2.Size = new System.Drawing.Size(158, 198);
            this.monitorPanel2.SupportClickLeave = false;
            this.monitorPanel2.TabIndex = 2;
            // 
            // monitorPanel1
            // 
            this.monitorPanel1.Block = false;
            this.monitorPanel1.Location = new System.Drawing.Point(212, 66);
            this.monitorPanel1.Name = "monitorPanel1";
            this.monitorPanel1.Size = new System.Drawing.Size(158, 198);
            this.monitorPanel1.SupportClickLeave = false;
            this.monitorPanel1.TabIndex = 1;
            // 
            // monitorPanel0
            // 
            this.monitorPanel0.Block = false;
            this.monitorPanel0.Location = new System.Drawing.Point(27, 66);
            this.monitorPanel0.Name = "monitorPanel0";
            this.monitorPanel0.Size = new System.Drawing.Size(158, 198);
            this.monitorPanel0.SupportClickLeave = false;
            this.monitorPanel0.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.pnlConfig);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Location = new System.Drawing.Point(15, 434);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(770, 106);
            this.panel2.TabIndex = 22;
            // 
            // pnlConfig
            // 
            this.pnlConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlConfig.BackColor = System.Drawing.Color.Transparent;
            this.pnlConfig.Controls.Add(this.lblUnit3);
            this.pnlConfig.Controls.Add(this.chkOnOff0);
            this.pnlConfig.Controls.Add(this.lblUnit2);
            this.pnlConfig.Controls.Add(this.cmbTrendSignal0);
            this.pnlConfig.Controls.Add(this.lblUnit1);
            this.pnlConfig.Controls.Add(this.cmbMeterType0);
            this.pnlConfig.Controls.Add(this.lblUnit0);
            this.pnlConfig.Controls.Add(this.lblSignalValue0);
            this.pnlConfig.Controls.Add(this.lblSignalValue3);
            this.pnlConfig.Controls.Add(this.chkOnOff1);
            this.pnlConfig.Controls.Add(this.cmbMeterType3);
            this.pnlConfig.Controls.Add(this.cmbTrendSignal1);
            this.pnlConfig.Controls.Add(this.cmbTrendSignal3);
            this.pnlConfig.Controls.Add(this.cmbMeterType1);
            this.pnlConfig.Controls.Add(this.chkOnOff3);
            this.pnlConfig.Controls.Add(this.lblSignalValue1);
            this.pnlConfig.Controls.Add(this.lblSignalValue2);
            this.pnlConfig.Controls.Add(this.chkOnOff2);
            this.pnlConfig.Controls.Add(this.cmbMeterType2);
            this.pnlConfig.Controls.Add(this.cmbTrendSignal2);
            this.pnlConfig.Location = new System.Drawing.Point(0, 16);
            this.pnlConfig.Name = "pnlConfig";
            this.pnlConfig.Size = new System.Drawing.Size(770, 90);
            this.pnlConfig.TabIndex = 21;
            // 
            // lblUnit3
            // 
            this.lblUnit3.AutoSize = true;
            this.lblUnit3.Location = new System.Drawing.Point(535, 72);
            this.lblUnit3.MaximumSize = new System.Drawing.Size(40, 12);
            this.lblUnit3.MinimumSize = new System.Drawing.Size(40, 12);
            this.lblUnit3.Name = "lblUnit3";
            this.lblUnit3.Size = new System.Drawing.Size(40, 12);
            this.lblUnit3.TabIndex = 20;
            this.lblUnit3.Text = "lblUnit3";
            this.lblUnit3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkOnOff0
            // 
            this.chkOnOff0.AutoSize = true;
            this.chkOnOff0.Location = new System.Drawing.Point(3, 5);
            this.chkOnOff0.Name = "chkOnOff0";
            this.chkOnOff0.Size = new System.Drawing.Size(77, 16);
            this.chkOnOff0.TabIndex = 1;
            this.chkOnOff0.Text = "chkOnOff0";
            this.chkOnOff0.UseVisualStyleBackColor = true;
            // 
            // lblUnit2
            // 
            this.lblUnit2.AutoSize = true;
            this.lblUnit2.Location = new System.Drawing.Point(535, 50);
            this.lblUnit2.MaximumSize = new System.Drawing.Size(40, 12);
            this.lblUnit2.MinimumSize = new System.Drawing.Size(40, 12);
            this.lblUnit2.Name = "lblUnit2";
            this.lblUnit2.Size = new System.Drawing.Size(40, 12);
            this.lblUnit2.TabIndex = 19;
            this.lblUnit2.Text = "lblUnit2";
            this.lblUnit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbTrendSignal0
            // 
            this.cmbTrendSignal0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(219)))), ((int)(((byte)(237)))));
            this.cmbTrendSignal0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbTrendSignal0.FormattingEnabled = true;
            this.cmbTrendSignal0.Location = new System.Drawing.Point(86, 1);
            this.cmbTrendSignal0.Name = "cmbTrendSignal0";
            this.cmbTrendSignal0.Size = new System.Drawing.Size(223, 20);
            this.cmbTrendSignal0.TabIndex = 2;
            // 
            // lblUnit1
            // 
            this.lblUnit1.AutoSize = true;
            this.lblUnit1.Location = new System.Drawing.Point(535, 28);
            this.lblUnit1.MaximumSize = new System.Drawing.Size(40, 12);
            this.lblUnit1.MinimumSize = new System.Drawing.Size(40, 12);
            this.lblUnit1.Name = "lblUnit1";
            this.lblUnit1.Size = new System.Drawing.Size(40, 12);
            this.lblUnit1.TabIndex = 18;
            this.lblUnit1.Text = "lblUnit1";
            this.lblUnit1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbMeterType0
            // 
            this.cmbMeterType0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(219)))), ((int)(((byte)(237)))));
            this.cmbMeterType0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbMeterType0.FormattingEnabled = true;
            this.cmbMeterType0.Location = new System.Drawing.Point(315, 1);
            this.cmbMeterType0.Name = "cmbMeterType0";
            this.cmbMeterType0.Size = new System.Drawing.Size(172, 20);
            this.cmbMeterType0.TabIndex = 3;
            // 
            // lblUnit0
            // 
            this.lblUnit0.AutoSize = true;
            this.lblUnit0.Location = new System.Drawing.Point(535, 6);
            this.lblUnit0.MaximumSize = new System.Drawing.Size(40, 12);
            this.lblUnit0.MinimumSize = new System.Drawing.Size(40, 12);
            this.lblUnit0.Name = "lblUnit0";
            this.lblUnit0.Size = new System.Drawing.Size(40, 12);
            this.lblUnit0.TabIndex = 17;
            this.lblUnit0.Text = "lblUnit0";
            this.lblUnit0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSignalValue0
            // 
            this.lblSignalValue0.AutoSize = true;
            this.lblSignalValue0.Location = new System.Drawing.Point(489, 6);
            this.lblSignalValue0.MaximumSize = new System.Drawing.Size(39, 12);
            this.lblSignalValue0.MinimumSize = new System.Drawing.Size(39, 12);
            this.lblSignalValue0.Name = "lblSignalValue0";
            this.lblSignalValue0.Size = new System.Drawing.Size(39, 12);
            this.lblSignalValue0.TabIndex = 4;
            this.lblSignalValue0.Text = "lblSignalValue0";
            this.lblSignalValue0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSignalValue3
            // 
            this.lblSignalValue3.AutoSize = true;
            this.lblSignalValue3.Location = new System.Drawing.Point(489, 70);
            this.lblSignalValue3.MaximumSize = new System.Drawing.Size(39, 12);
            this.lblSignalValue3.MinimumSize = new System.Drawing.Size(39, 12);
            this.lblSignalValue3.Name = "lblSignalValue3";
            this.lblSignalValue3.Size = new System.Drawing.Size(39, 12);
            this.lblSignalValue3.TabIndex = 16;
            this.lblSignalValue3.Text = "lblSignalValue3";
            this.lblSignalValue3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkOnOff1
            // 
            this.chkOnOff1.AutoSize = true;
            this.chkOnOff1.Location = new System.Drawing.Point(3, 27);
            this.chkOnOff1.Name = "chkOnOff1";
            this.chkOnOff1.Size = new System.Drawing.Size(77, 16);
            this.chkOnOff1.TabIndex = 5;
            this.chkOnOff1.Text = "chkOnOff1";
            this.chkOnOff1.UseVisualStyleBackColor = true;
            // 
            // cmbMeterType3
            // 
            this.cmbMeterType3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(219)))), ((int)(((byte)(237)))));
            this.cmbMeterType3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbMeterType3.FormattingEnabled = true;
            this.cmbMeterType3.Location = new System.Drawing.Point(315, 65);
            this.cmbMeterType3.Name = "cmbMeterType3";
            this.cmbMeterType3.Size = new System.Drawing.Size(172, 20);
            this.cmbMeterType3.TabIndex = 15;
            // 
            // cmbTrendSignal1
            // 
            this.cmbTrendSignal1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(219)))), ((int)(((byte)(237)))));
            this.cmbTrendSignal1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbTrendSignal1.FormattingEnabled = true;
            this.cmbTrendSignal1.Location = new System.Drawing.Point(86, 23);
            this.cmbTrendSignal1.Name = "cmbTrendSignal1";
            this.cmbTrendSignal1.Size = new System.Drawing.Size(223, 20);
            this.cmbTrendSignal1.TabIndex = 6;
            // 
            // cmbTrendSignal3
            // 
            this.cmbTrendSignal3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(219)))), ((int)(((byte)(237)))));
            this.cmbTrendSignal3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbTrendSignal3.FormattingEnabled = true;
            this.cmbTrendSignal3.Location = new System.Drawing.Point(86, 65);
            this.cmbTrendSignal3.Name = "cmbTrendSignal3";
            this.cmbTrendSignal3.Size = new System.Drawing.Size(223, 20);
            this.cmbTrendSignal3.TabIndex = 14;
            // 
            // cmbMeterType1
            // 
            this.cmbMeterType1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(219)))), ((int)(((byte)(237)))));
            this.cmbMeterType1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbMeterType1.FormattingEnabled = true;
            this.cmbMeterType1.Location = new System.Drawing.Point(315, 23);
            this.cmbMeterType1.Name = "cmbMeterType1";
            this.cmbMeterType1.Size = new System.Drawing.Size(172, 20);
            this.cmbMeterType1.TabIndex = 7;
            // 
            // chkOnOff3
            // 
            this.chkOnOff3.AutoSize = true;
            this.chkOnOff3.Location = new System.Drawing.Point(3, 69);
            this.chkOnOff3.Name = "chkOnOff3";
            this.chkOnOff3.Size = new System.Drawing.Size(77, 16);
            this.chkOnOff3.TabIndex = 13;
            this.chkOnOff3.Text = "checkBox3";
            this.chkOnOff3.UseVisualStyleBackColor = true;
            // 
            // lblSignalValue1
            // 
            this.lblSignalValue1.AutoSize = true;
            this.lblSignalValue1.Location = new System.Drawing.Point(489, 28);
            this.lblSignalValue1.MaximumSize = new System.Drawing.Size(39, 12);
            this.lblSignalValue1.MinimumSize = new System.Drawing.Size(39, 12);
            this.lblSignalValue1.Name = "lblSignalValue1";
            this.lblSignalValue1.Size = new System.Drawing.Size(39, 12);
            this.lblSignalValue1.TabIndex = 8;
            this.lblSignalValue1.Text = "lblSignalValue1";
            this.lblSignalValue1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSignalValue2
            // 
            this.lblSignalValue2.AutoSize = true;
            this.lblSignalValue2.Location = new System.Drawing.Point(489, 50);
            this.lblSignalValue2.MaximumSize = new System.Drawing.Size(39, 12);
            this.lblSignalValue2.MinimumSize = new System.Drawing.Size(39, 12);
            this.lblSignalValue2.Name = "lblSignalValue2";
            this.lblSignalValue2.Size = new System.Drawing.Size(39, 12);
            this.lblSignalValue2.TabIndex = 12;
            this.lblSignalValue2.Text = "lblSignalValue2";
            this.lblSignalValue2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkOnOff2
            // 
            this.chkOnOff2.AutoSize = true;
            this.chkOnOff2.Location = new System.Drawing.Point(3, 49);
            this.chkOnOff2.Name = "chkOnOff2";
            this.chkOnOff2.Size = new System.Drawing.Size(77, 16);
            this.chkOnOff2.TabIndex = 9;
            this.chkOnOff2.Text = "chkOnOff2";
            this.chkOnOff2.UseVisualStyleBackColor = true;
            // 
            // cmbMeterType2
            // 
            this.cmbMeterType2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(219)))), ((int)(((byte)(237)))));
            this.cmbMeterType2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbMeterType2.FormattingEnabled = true;
            this.cmbMeterType2.Location = new System.Drawing.Point(315, 45);
            this.cmbMeterType2.Name = "cmbMeterType2";
            this.cmbMeterType2.Size = new System.Drawing.Size(172, 20);
            this.cmbMeterType2.TabIndex = 11;
            // 
            // cmbTrendSignal2
            // 
            this.cmbTrendSignal2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(219)))), ((int)(((byte)(237)))));
            this.cmbTrendSignal2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbTrendSignal2.FormattingEnabled = true;
            this.cmbTrendSignal2.Location = new System.Drawing.Point(86, 45);
            this.cmbTrendSignal2.Name = "cmbTrendSignal2";
            this.cmbTrendSignal2.Size = new System.Drawing.Size(223, 20);
            this.cmbTrendSignal2.TabIndex = 10;
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(112)))), ((int)(((byte)(130)))));
            this.panel3.Controls.Add(this.lblSignalValue);
            this.panel3.Controls.Add(this.lblTrendSignal);
            this.panel3.Controls.Add(this.lblMeterType);
            this.panel3.Controls.Add(this.lblOnOff);
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(770, 16);
            this.panel3.TabIndex = 0;
            // 
            // lblSignalValue
            // 
            this.lblSignalValue.AutoSize = true;
            this.lblSignalValue.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblSignalValue.ForeColor = System.Drawing.Color.White;
            this.lblSignalValue.Location = new System.Drawing.Point(502, 1);
            this.lblSignalValue.Name = "lblSignalValue";
            this.lblSignalValue.Size = new System.Drawing.Size(91, 16);
            this.lblSignalValue.TabIndex = 3;
            this.lblSignalValue.Text = "lblSignalValue";
            // 
            // lblTrendSignal
            // 
            this.lblTrendSignal.AutoSize = true;
            this.lblTrendSignal.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblTrendSignal.ForeColor = System.Drawing.Color.White;
            this.lblTrendSignal.Location = new System.Drawing.Point(93, 1);
            this.lblTrendSignal.Name = "lblTrendSignal";
            this.lblTrendSignal.Size = new System.Drawing.Size(93, 16);
            this.lblTrendSignal.TabIndex = 2;
            this.lblTrendSignal.Text = "lblTrendSignal";
            // 
            // lblMeterType
            // 
            this.lblMeterType.AutoSize = true;
            this.lblMeterType.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblMeterType.ForeColor = System.Drawing.Color.White;
            this.lblMeterType.Location = new System.Drawing.Point(322, 1);
            this.lblMeterType.Name = "lblMeterType";
            this.lblMeterType.Size = new System.Drawing.Size(87, 16);
            this.lblMeterType.TabIndex = 1;
            this.lblMeterType.Text = "lblMeterType";
            // 
            // lblOnOff
            // 
            this.lblOnOff.AutoSize = true;
            this.lblOnOff.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblOnOff.ForeColor = System.Drawing.Color.White;
            this.lblOnOff.Location = new System.Drawing.Point(11, 1);
            this.lblOnOff.Name = "lblOnOff";
            this.lblOnOff.Size = new System.Drawing.Size(58, 16);
            this.lblOnOff.TabIndex = 0;
            this.lblOnOff.Text = "lblOnOff";
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblMessage.ForeColor = System.Drawing.Color.White;
            this.lblMessage.Location = new System.Drawing.Point(14, 81);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(97, 21);
            this.lblMessage.TabIndex = 35;
            this.lblMessage.Text = "lblMessage";
            // 
            // bwExportXLS
            // 
            this.bwExportXLS.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwExportXLS_DoWork);
            // 
            // bwSaveSignalData
            // 
            this.bwSaveSignalData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwSaveSignalData_DoWork);
            // 
            // bwExportPDF
            // 
            this.bwExportPDF.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwExportPDF_DoWork);
            // 
            // bwResetChannel
            // 
            this.bwResetChannel.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwResetChannel_DoWork);
            // 
            // frm040_Monitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnMenu);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.lblTitle);
            this.Name = "frm040_Monitor";
            this.Size = new System.Drawing.Size(800, 600);
            this.SizeChanged += new System.EventHandler(this.frm040_Monitor_SizeChanged);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.pnlConfig.ResumeLayout(false);
            this.pnlConfig.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private vfd.app.views.uicomponent.ImageIconButton btnBack;
        private vfd.app.views.uicomponent.ImageIconButton btnStop;
        private vfd.app.views.uicomponent.ImageIconButton btnRun;
        private vfd.app.views.uicomponent.ImageIconButton btnMenu;
        private System.Windows.Forms.Panel panel1;
        private vfd.app.views.uicomponent.MonitorPanel monitorPanel0;
        private vfd.app.views.uicomponent.MonitorPanel monitorPanel3;
        private vfd.app.views.uicomponent.MonitorPanel monitorPanel2;
        private vfd.app.views.uicomponent.MonitorPanel monitorPanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblSignalValue;
        private System.Windows.Forms.Label lblTrendSignal;
        private System.Windows.Forms.Label lblMeterType;
        private System.Windows.Forms.Label lblOnOff;
        private System.Windows.Forms.Label lblSignalValue3;
        private System.Windows.Forms.ComboBox cmbMeterType3;
        private System.Windows.Forms.ComboBox cmbTrendSignal3;
        private System.Windows.Forms.CheckBox chkOnOff3;
        private System.Windows.Forms.Label lblSignalValue2;
        private System.Windows.Forms.ComboBox cmbMeterType2;
        private System.Windows.Forms.ComboBox cmbTrendSignal2;
        private System.Windows.Forms.CheckBox chkOnOff2;
        private System.Windows.Forms.Label lblSignalValue1;
        private System.Windows.Forms.ComboBox cmbMeterType1;
        private System.Windows.Forms.ComboBox cmbTrendSignal1;
        private System.Windows.Forms.CheckBox chkOnOff1;
        private System.Windows.Forms.Label lblSignalValue0;
        private System.Windows.Forms.ComboBox cmbMeterType0;
        private System.Windows.Forms.ComboBox cmbTrendSignal0;
        private System.Windows.Forms.CheckBox chkOnOff0;
        private System.Windows.Forms.Label lblUnit3;
        private System.Windows.Forms.Label lblUnit2;
        private System.Windows.Forms.Label lblUnit1;
        private System.Windows.Forms.Label lblUnit0;
        private System.Windows.Forms.Panel pnlConfig;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblDisplayValue3;
        private System.Windows.Forms.Label lblDisplayValue0;
        private System.Windows.Forms.Label lblDisplayValue2;
        private System.Windows.Forms.Label lblDisplayValue1;
        private System.ComponentModel.BackgroundWorker bwExportXLS;
        private System.ComponentModel.BackgroundWorker bwSaveSignalData;
        private System.ComponentModel.BackgroundWorker bwExportPDF;
        private System.ComponentModel.BackgroundWorker bwResetChannel;
    }
}
