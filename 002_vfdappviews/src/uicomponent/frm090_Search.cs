/*
 * A search panel with a title, a search box that keeps keyword history, a search button and a back
 * button. Both buttons raise EventResult: search sends the box's current value, and back sends
 * null so subscribers can tell a cancel from a search. F1 opens the help target through
 * pmMgr.LaunchChm when CHMTarget is set. The constructor loads "bkimg.png" from
 * pmMgr.ResourceImageFolder as a centred background, and Dispose releases that image.
 */
#region using area
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using vfd.app.views;
using vfd.app.models;
using System.IO;
#endregion //using area

namespace vfd.app.views.uicomponent {
    /// <summary>
    /// 通用型搜尋Control，可拿來做任意過濾👷
    /// </summary>
    public class frm090_Search : UserControlBase {
        #region event
        public event DE_Result EventResult;
        /// <summary>
        /// The panel passes itself as i_inst, so one handler can serve several search panels.
        /// </summary>
        public delegate void DE_Result(String i_sKeyword, frm090_Search i_inst);
        #endregion //event

        #region 屬性
        public String Keyword { get; private set; }
        /// <summary>
        /// 說明文件連結
        /// </summary>
        public String CHMTarget { get; set; }
        
        /// <summary>
        /// 標題
        /// </summary>
        public String Title { 
            get { return this.lblTitle.Text; }
            set { this.lblTitle.Text = value; }
        }

        /// <summary>
        /// 紀錄
        /// </summary>
        public List<String> Records { 
            // Reads and writes the search box's list directly.
            get { return this.ColorBorderSearchBox1.Records; }
            set { this.ColorBorderSearchBox1.Records = value; }
        }
        #endregion //屬性
		
		#region 欄位
		#endregion //欄位
		
		#region 建構
        public frm090_Search() {
            InitializeComponent();
            String sImageFolder = pmMgr.ResourceImageFolder(this);
            this.BackgroundImageLayout = ImageLayout.Center;
            // Image.FromFile throws FileNotFoundException when bkimg.png is missing, so the panel
            // cannot be built without it.
            this.BackgroundImage = Image.FromFile(Path.Combine(sImageFolder, "bkimg.png"));
        }
        #endregion // 建構
		
		#region 方法
        private void btnSearch_Click(object sender, EventArgs e) {
            // Without subscribers a click does nothing. An empty box sends "" rather than null,
            // which keeps it apart from back.
            if (null != EventResult) { EventResult(this.ColorBorderSearchBox1.Value, this); }
        }

        private void btnBack_Click(object sender, EventArgs e) {
            if (null != EventResult) { EventResult(null, this); }
        }
        #endregion //方法
		
		#region Window埴式Code
		#region event
		#endregion //event
		#region 快速鍵
        /// <summary>
        /// Returns true only for F1 with CHMTarget set; every other key is reported as unhandled.
        /// F1 with no help target is unhandled too.
        /// </summary>
        public override bool HandleHotKey(Keys keyData) {
            bool bResult = false;

            if (Keys.F1 == keyData && null != CHMTarget) {
                pmMgr.LaunchChm(CHMTarget);
                bResult = true;
            }
            return bResult;
        }

        #endregion // 快速鍵

        #region control
        #region 元件設計工具產生的程式碼
        private System.ComponentModel.IContainer components;
        private ColorBorderSearchBox ColorBorderSearchBox1;
        private ImageSquareButton btnSearch;
        private ImageSquareButton btnBack;
        private System.Windows.Forms.Label lblTitle;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // The background loaded from file is let go with the control.
            if (disposing && null != BackgroundImage) {
                BackgroundImage.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.btnBack = new ImageSquareButton();
            this.btnSearch = new ImageSquareButton();
            this.ColorBorderSearchBox1 = new ColorBorderSearchBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.Location = new System.Drawing.Point(402, 128);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 2;
            this.btnBack.Text = "btnBack";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.FlatAppearance.BorderSize = 0;
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSearch.Location = new System.Drawing.Point(405, 55);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 1;
            this.btnSearch.Text = "btnSearch";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // colorBorderTextBox1
            // 
            this.ColorBorderSearchBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.ColorBorderSearchBox1.Block = false;
            this.ColorBorderSearchBox1.HintValue = null;
            this.ColorBorderSearchBox1.Location = new System.Drawing.Point(27, 55);
            this.ColorBorderSearchBox1.Name = "colorBorderTextBox1";
            this.ColorBorderSearchBox1.Size = new System.Drawing.Size(365, 53);
            this.ColorBorderSearchBox1.SupportClickLeave = false;
            this.ColorBorderSearchBox1.TabIndex = 0;
            this.ColorBorderSearchBox1.Value = "";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("微軟正黑體", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(0, 139, 188);
            this.lblTitle.Location = new System.Drawing.Point(20, 5);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(71, 24);
            this.lblTitle.TabIndex = 3;
            this.lblTitle.Text = "lblTitle";
            // 
            // frm090_Search
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.ColorBorderSearchBox1);
            this.Name = "frm090_Search";
            this.Size = new System.Drawing.Size(480, 200);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion //元件設計工具產生的程式碼

        #endregion //control
		
		#region property
		#endregion //property
		#endregion //Window埴式Code
    }
}
