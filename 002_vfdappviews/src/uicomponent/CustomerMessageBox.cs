/*
 * A bordered message panel with a text label, a waiting animation and a back button that passes
 * the panel to pmMgr.CloseModel. The constructor takes the animation frame folder (relative to the
 * current directory), the border color and the border width from SettingService, and shows the
 * animation. The border is drawn in both the background and the foreground paint passes, so the
 * label and animation drawn between them do not cover it. The animation control is disposed
 * explicitly when the panel is disposed.
 */
#region using area
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using vfd.app.views;
#endregion //using area

namespace vfd.app.views.uicomponent {
    public class CustomerMessageBox : UserControlBase {
        #region 屬性
        public Color BorderColor { get; set; }
        public float BorderWidth { get; set; }

        /// <summary>
        /// Reads and writes the label text. Because the label uses AutoSize, it grows with the text
        /// to the right of its fixed position.
        /// </summary>
        public String Message {
            get { return this.lblMessage.Text; }
            set { this.lblMessage.Text = value; }
        }
        #endregion // 屬性

        #region 方法
        /// <summary>
        /// 設置動作執行指型動畫的影格目錄
        /// </summary>
        public void SetAnimationImageFolder(String i_sPath) {
            this.waWaiting.SetImageFolder(i_sPath);
        }
        #endregion // 方法


        #region Window埴式Code
        #region control
        private System.ComponentModel.IContainer components;
        private ImageButton btnBack;
        private System.Windows.Forms.Label lblMessage;
        private WaitingAnimation waWaiting;

        public CustomerMessageBox() {
            InitializeComponent();
            this.Disposed += CustomerMessageBox_Disposed;
            // The path is built from the current working directory, so the folder found depends on
            // where the process was started.
            this.SetAnimationImageFolder(Path.Combine(Directory.GetCurrentDirectory(), vfd.app.models.SettingService.DEFAULTANIMATIONPATH));
            this.BorderColor = vfd.app.models.SettingService.BORDERCOLOR;
            this.BorderWidth = vfd.app.models.SettingService.BORDERWIDTH;
            this.waWaiting.Visible = true;
        }

        private void CustomerMessageBox_Disposed(object sender, EventArgs e) {
            this.waWaiting.Dispose();
        }

        ~CustomerMessageBox() {
            this.waWaiting.Dispose();
        }

        protected override void OnPaintBackground(PaintEventArgs e) {
            base.OnPaintBackground(e);
            grawBorder(e);
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            grawBorder(e);
        }

        /// <summary>
        /// The pen is centred on the rectangle's edge, so the rectangle is shrunk by
        /// Convert.ToInt32(w/2 + 0.5) per side. With w = 3 it shrinks by 2, keeping the stroke
        /// inside. Convert.ToInt32 rounds halves to even, so w = 2 gives 1.5 and rounds to 2.
        /// </summary>
        protected void grawBorder(PaintEventArgs e) {
            using (Pen penBorder = new Pen(this.BorderColor, this.BorderWidth)) {
                Rectangle rect = this.ClientRectangle;
                rect.Inflate(-Convert.ToInt32(this.BorderWidth / 2.0 + 0.5), -Convert.ToInt32(this.BorderWidth / 2.0 + 0.5));
                e.Graphics.DrawRectangle(penBorder, rect);
            }
        }

        private void btnBack_Click(object sender, EventArgs e) {
            this.pmMgr.CloseModel(this);
        }

        /// <summary>
        /// Shows or hides the animation while the panel stays open.
        /// </summary>
        public void ShowAnimation(Boolean i_bShow) {
            this.waWaiting.Visible = i_bShow;
        }
        #endregion //Window埴式Code

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        private void InitializeComponent() {
            this.btnBack = new ImageButton();
            this.lblMessage = new System.Windows.Forms.Label();
            this.waWaiting = new WaitingAnimation();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.Location = new System.Drawing.Point(402, 75);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(60, 60);
            this.btnBack.TabIndex = 0;
            this.btnBack.Text = "btnBack";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(151, 46);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(53, 12);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "No Assign";
            // 
            // waWaiting
            // 
            this.waWaiting.Block = false;
            this.waWaiting.Location = new System.Drawing.Point(18, 54);
            this.waWaiting.Name = "waWaiting";
            this.waWaiting.Size = new System.Drawing.Size(74, 81);
            this.waWaiting.TabIndex = 2;
            this.waWaiting.Visible = false;
            // 
            // CustomerMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.waWaiting);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnBack);
            this.Name = "CustomerMessageBox";
            this.Size = new System.Drawing.Size(480, 150);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion //元件設計工具產生的程式碼

        #endregion //Window埴式Code
    }
}
