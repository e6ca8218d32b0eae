namespace vfd.app.views
{
    partial class KeyPad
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

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pbRev = new System.Windows.Forms.PictureBox();
            this.pbExt = new System.Windows.Forms.PictureBox();
            this.pbErr = new System.Windows.Forms.PictureBox();
            this.pbRun = new System.Windows.Forms.PictureBox();
            this.pbFault = new System.Windows.Forms.PictureBox();
            this.pbSwitch = new System.Windows.Forms.PictureBox();
            this.sevebSegmentArray1 = new vfd.app.views.uicomponent.SevebSegmentArray();
            ((System.ComponentModel.ISupportInitialize)(this.pbRev)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbExt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRun)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFault)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSwitch)).BeginInit();
            this.SuspendLayout();
            // 
            // pbRev
            // 
            this.pbRev.Location = new System.Drawing.Point(26, 169);
            this.pbRev.Name = "pbRev";
            this.pbRev.Size = new System.Drawing.Size(100, 50);
            this.pbRev.TabIndex = 1;
            this.pbRev.TabStop = false;
            // 
            // pbExt
            // 
            this.pbExt.Location = new System.Drawing.Point(45, 192);
            this.pbExt.Name = "pbExt";
            this.pbExt.Size = new System.Drawing.Size(100, 50);
            this.pbExt.TabIndex = 2;
            this.pbExt.TabStop = false;
            // 
            // pbErr
            // 
            this.pbErr.Location = new System.Drawing.Point(69, 211);
            this.pbErr.Name = "pbErr";
            this.pbErr.Size = new System.Drawing.Size(100, 50);
            this.pbErr.TabIndex = 3;
            this.pbErr.TabStop = false;
            // 
            // pbRun
            // 
            this.pbRun.Location = new System.Drawing.Point(180, 153);
            this.pbRun.Name = "pbRun";
            this.pbRun.Size = new System.Drawing.Size(100, 50);
            this.pbRun.TabIndex = 4;
            this.pbRun.TabStop = false;
            // 
            // pbFault
            // 
            this.pbFault.Location = new System.Drawing.Point(194, 178);
            this.pbFault.Name = "pbFault";
            this.pbFault.Size = new System.Drawing.Size(100, 50);
            this.pbFault.TabIndex = 5;
            this.pbFault.TabStop = false;
            // 
            // pbSwitch
            // 
            this.pbSwitch.Location = new System.Drawing.Point(119, 246);
            this.pbSwitch.Name = "pbSwitch";
            this.pbSwitch.Size = new System.Drawing.Size(100, 50);
            this.pbSwitch.TabIndex = 6;
            this.pbSwitch.TabStop = false;
            this.pbSwitch.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbSwitch_MouseDown);
            this.pbSwitch.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbSwitch_MouseMove);
            this.pbSwitch.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbSwitch_MouseUp);
            // 
            // sevebSegmentArray1
            // 
            this.sevebSegmentArray1.BackColor = System.Drawing.Color.Black;
            this.sevebSegmentArray1.Block = false;
            this.sevebSegmentArray1.DisplayUnit = "Hz";
            this.sevebSegmentArray1.Location = new System.Drawing.Point(26, 27);
            this.sevebSegmentArray1.Name = "sevebSegmentArray1";
            this.sevebSegmentArray1.Size = new System.Drawing.Size(229, 120);
            this.sevebSegmentArray1.SupportClickLeave = false;
            this.sevebSegmentArray1.TabIndex = 0;
            // 
            // KeyPad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(339, 543);
            this.Controls.Add(this.pbSwitch);
            this.Controls.Add(this.pbFault);
            this.Controls.Add(this.pbRun);
            this.Controls.Add(this.pbErr);
            this.Controls.Add(this.pbExt);
            this.Controls.Add(this.pbRev);
            this.Controls.Add(this.sevebSegmentArray1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "KeyPad";
            this.Text = "KeyPad";
            this.Activated += new System.EventHandler(this.KeyPad_Activated);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.KeyPad_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.KeyPad_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.KeyPad_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.pbRev)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbExt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbErr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRun)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFault)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSwitch)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private vfd.app.views.uicomponent.SevebSegmentArray sevebSegmentArray1;
        private System.Windows.Forms.PictureBox pbRev;
        private System.Windows.Forms.PictureBox pbExt;
        private System.Windows.Forms.PictureBox pbErr;
        private System.Windows.Forms.PictureBox pbRun;
        private System.Windows.Forms.PictureBox pbFault;
        private System.Windows.Forms.PictureBox pbSwitch;
    }
}
