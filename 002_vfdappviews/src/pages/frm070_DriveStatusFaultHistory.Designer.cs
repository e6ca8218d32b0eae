using vfd.app.views.uicomponent;

namespace vfd.app.views.pages
{
    partial class frm070_DriveStatusFaultHistory
    {
        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnBack = new vfd.app.views.uicomponent.ImageSquareButton();
            this.pnlConnectionMethod = new System.Windows.Forms.Panel();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.pnlFaultTrace = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkAutoRefreshFaultTrace = new System.Windows.Forms.CheckBox();
            this.pnlFaultTraceInner = new System.Windows.Forms.Panel();
            this.pnlFaultHistory = new System.Windows.Forms.Panel();
            this.pnlDriveStatus = new System.Windows.Forms.Panel();
            this.btnDriveStatus = new System.Windows.Forms.Button();
            this.btnFaultHistory = new System.Windows.Forms.Button();
            this.btnFaultTrace = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlConnectionMethod.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.pnlFaultTrace.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.EnableColor = System.Drawing.Color.White;
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.ImageMode = vfd.app.views.uicomponent.ImageButton.eImageMode.em_Path;
            this.btnBack.Location = new System.Drawing.Point(666, 450);
            this.btnBack.Name = "btnBack";
            this.btnBack.ResizeMode = vfd.app.views.uicomponent.ImageButton.eResizeMode.erm_Image;
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 18;
            this.btnBack.Text = "btnBack";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // pnlConnectionMethod
            // 
            this.pnlConnectionMethod.BackColor = System.Drawing.Color.FromArgb(70, 112, 130);
            this.pnlConnectionMethod.Controls.Add(this.pnlContent);
            this.pnlConnectionMethod.Controls.Add(this.btnDriveStatus);
            this.pnlConnectionMethod.Controls.Add(this.btnFaultHistory);
            this.pnlConnectionMethod.Controls.Add(this.btnFaultTrace);
            this.pnlConnectionMethod.Location = new System.Drawing.Point(80, 138);
            this.pnlConnectionMethod.Name = "pnlConnectionMethod";
            this.pnlConnectionMethod.Size = new System.Drawing.Size(661, 300);
            this.pnlConnectionMethod.TabIndex = 17;
            // 
            // pnlContent
            // 
            this.pnlContent.BackColor = System.Drawing.Color.White;
            this.pnlContent.Controls.Add(this.pnlFaultTrace);
            this.pnlContent.Controls.Add(this.pnlFaultHistory);
            this.pnlContent.Controls.Add(this.pnlDriveStatus);
            this.pnlContent.ForeColor = System.Drawing.Color.White;
            this.pnlContent.Location = new System.Drawing.Point(10, 51);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(634, 235);
            this.pnlContent.TabIndex = 0;
            // 
            // pnlFaultTrace
            // 
            this.pnlFaultTrace.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlFaultTrace.Controls.Add(this.panel1);
            this.pnlFaultTrace.Controls.Add(this.pnlFaultTraceInner);
            this.pnlFaultTrace.Location = new System.Drawing.Point(144, 132);
            this.pnlFaultTrace.Name = "pnlFaultTrace";
            this.pnlFaultTrace.Size = new System.Drawing.Size(308, 100);
            this.pnlFaultTrace.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.chkAutoRefreshFaultTrace);
            this.panel1.Location = new System.Drawing.Point(0, 62);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(308, 38);
            this.panel1.TabIndex = 4;
            // 
            // chkAutoRefreshFaultTrace
            // 
            this.chkAutoRefreshFaultTrace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkAutoRefreshFaultTrace.AutoSize = true;
            this.chkAutoRefreshFaultTrace.ForeColor = System.Drawing.Color.Black;
            this.chkAutoRefreshFaultTrace.Location = new System.Drawing.Point(14, 10);
            this.chkAutoRefreshFaultTrace.Name = "chkAutoRefreshFaultTrace";
            this.chkAutoRefreshFaultTrace.Size = new System.Drawing.Size(149, 16);
            this.chkAutoRefreshFaultTrace.TabIndex = 2;
            this.chkAutoRefreshFaultTrace.Text = "chkAutoRefreshFaultTrace";
            this.chkAutoRefreshFaultTrace.UseVisualStyleBackColor = true;
            this.chkAutoRefreshFaultTrace.CheckedChanged += new System.EventHandler(this.chkAutoRefreshFaultTrace_CheckedChanged);
            // 
            // pnlFaultTraceInner
            // 
            this.pnlFaultTraceInner.AutoScroll = true;
            this.pnlFaultTraceInner.BackColor = System.Drawing.Color.White;
            this.pnlFaultTraceInner.Location = new System.Drawing.Point(0, 0);
            this.pnlFaultTraceInner.Name = "pnlFaultTraceInner";
            this.pnlFaultTraceInner.Size = new System.Drawing.Size(308, 66);
            this.pnlFaultTraceInner.TabIndex = 3;
            // 
            // pnlFaultHistory
            // 
            this.pnlFaultHistory.AutoSize = true;
            this.pnlFaultHistory.Location = new System.Drawing.Point(267, 32);
            this.pnlFaultHistory.Name = "pnlFaultHistory";
            this.pnlFaultHistory.Size = new System.Drawing.Size(200, 100);
            this.pnlFaultHistory.TabIndex = 1;
            // 
            // pnlDriveStatus
            // 
            this.pnlDriveStatus.Location = new System.Drawing.Point(46, 32);
            this.pnlDriveStatus.Name = "pnlDriveStatus";
            this.pnlDriveStatus.Size = new System.Drawing.Size(200, 100);
            this.pnlDriveStatus.TabIndex = 0;
            // 
            // btnDriveStatus
            // 
            this.btnDriveStatus.BackColor = System.Drawing.Color.Silver;
            this.btnDriveStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDriveStatus.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnDriveStatus.Location = new System.Drawing.Point(10, 19);
            this.btnDriveStatus.Name = "btnDriveStatus";
            this.btnDriveStatus.Size = new System.Drawing.Size(120, 33);
            this.btnDriveStatus.TabIndex = 1;
            this.btnDriveStatus.Text = "btnDriveStatus";
            this.btnDriveStatus.UseVisualStyleBackColor = false;
            this.btnDriveStatus.Click += new System.EventHandler(this.btnDriveStatus_Click);
            // 
            // btnFaultHistory
            // 
            this.btnFaultHistory.BackColor = System.Drawing.Color.Silver;
            this.btnFaultHistory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFaultHistory.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnFaultHistory.Location = new System.Drawing.Point(136, 19);
            this.btnFaultHistory.Name = "btnFaultHistory";
            this.btnFaultHistory.Size = new System.Drawing.Size(120, 33);
            this.btnFaultHistory.TabIndex = 2;
            this.btnFaultHistory.Text = "btnFaultHistory";
            this.btnFaultHistory.UseVisualStyleBackColor = false;
            this.btnFaultHistory.Click += new System.EventHandler(this.btnFaultHistory_Click);
            // 
            // btnFaultTrace
            // 
            this.btnFaultTrace.BackColor = System.Drawing.Color.Silver;
            this.btnFaultTrace.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFaultTrace.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnFaultTrace.Location = new System.Drawing.Point(262, 19);
            this.btnFaultTrace.Name = "btnFaultTrace";
            this.btnFaultTrace.Size = new System.Drawing.Size(120, 33);
            this.btnFaultTrace.TabIndex = 3;
            this.btnFaultTrace.Text = "btnFaultTrace";
            this.btnFaultTrace.UseVisualStyleBackColor = false;
            this.btnFaultTrace.Click += new System.EventHandler(this.btnFaultTrace_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft JhengHei", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(196, 213, 229);
            this.lblTitle.Location = new System.Drawing.Point(80, 95);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(123, 40);
            this.lblTitle.TabIndex = 16;
            this.lblTitle.Text = "lblTitle";
            // 
            // frm070_DriveStatusFaultHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.pnlConnectionMethod);
            this.Controls.Add(this.lblTitle);
            this.Name = "frm070_DriveStatusFaultHistory";
            this.Size = new System.Drawing.Size(800, 600);
            this.Enter += new System.EventHandler(this.frm070_DriveStatusFaultHistory_Enter);
            this.pnlConnectionMethod.ResumeLayout(false);
            this.pnlContent.ResumeLayout(false);
            this.pnlContent.PerformLayout();
            this.pnlFaultTrace.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ImageSquareButton btnBack;

        private System.Windows.Forms.Panel pnlConnectionMethod;
        private System.Windows.Forms.Panel pnlContent;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Button btnFaultTrace;
        private System.Windows.Forms.Button btnFaultHistory;
        private System.Windows.Forms.Button btnDriveStatus;
        private System.Windows.Forms.Panel pnlDriveStatus;
        private System.Windows.Forms.Panel pnlFaultHistory;
        private System.Windows.Forms.Panel pnlFaultTrace;
        private System.Windows.Forms.CheckBox chkAutoRefreshFaultTrace;
        private System.Windows.Forms.Panel pnlFaultTraceInner;
        private System.Windows.Forms.Panel panel1;
    }
}
