namespace vfd.app.views.pages
{
    partial class frm020_Configuration
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnDriveConnAutoDetect = new vfd.app.views.uicomponent.ImageButton();
            this.btnDriveConnManualSetting = new vfd.app.views.uicomponent.ImageButton();
            this.btnAppWizard = new vfd.app.views.uicomponent.ImageButton();
            this.btnOpen = new vfd.app.views.uicomponent.ImageButton();
            this.btnUpdate = new vfd.app.views.uicomponent.ImageButton();
            this.btnBack = new vfd.app.views.uicomponent.ImageButton();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft JhengHei", 27.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(38, 25);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(138, 47);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "lblTitle";
            // 
            // btnDriveConnAutoDetect
            // 
            this.btnDriveConnAutoDetect.FlatAppearance.BorderSize = 0;
            this.btnDriveConnAutoDetect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDriveConnAutoDetect.Location = new System.Drawing.Point(55, 103);
            this.btnDriveConnAutoDetect.Name = "btnDriveConnAutoDetect";
            this.btnDriveConnAutoDetect.Size = new System.Drawing.Size(75, 23);
            this.btnDriveConnAutoDetect.TabIndex = 1;
            this.btnDriveConnAutoDetect.Text = "btnDriveConnAutoDetect";
            this.btnDriveConnAutoDetect.UseVisualStyleBackColor = true;
            this.btnDriveConnAutoDetect.Click += new System.EventHandler(this.btnDriveConnAutoDetect_Click);
            // 
            // btnDriveConnManualSetting
            // 
            this.btnDriveConnManualSetting.FlatAppearance.BorderSize = 0;
            this.btnDriveConnManualSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDriveConnManualSetting.Location = new System.Drawing.Point(200, 183);
            this.btnDriveConnManualSetting.Name = "btnDriveConnManualSetting";
            this.btnDriveConnManualSetting.Size = new System.Drawing.Size(75, 23);
            this.btnDriveConnManualSetting.TabIndex = 2;
            this.btnDriveConnManualSetting.Text = "btnDriveConnManualSetting";
            this.btnDriveConnManualSetting.UseVisualStyleBackColor = true;
            this.btnDriveConnManualSetting.Click += new System.EventHandler(this.btnDriveConnManualSetting_Click);
            // 
            // btnAppWizard
            // 
            this.btnAppWizard.FlatAppearance.BorderSize = 0;
            this.btnAppWizard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAppWizard.Location = new System.Drawing.Point(64, 253);
            this.btnAppWizard.Name = "btnAppWizard";
            this.btnAppWizard.Size = new System.Drawing.Size(75, 23);
            this.btnAppWizard.TabIndex = 3;
            this.btnAppWizard.Text = "btnAppWizard";
            this.btnAppWizard.UseVisualStyleBackColor = true;
            // 
            // btnOpen
            // 
            this.btnOpen.FlatAppearance.BorderSize = 0;
            this.btnOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpen.Location = new System.Drawing.Point(200, 103);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 23);
            this.btnOpen.TabIndex = 4;
            this.btnOpen.Text = "btnOpen";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.FlatAppearance.BorderSize = 0;
            this.btnUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpdate.Location = new System.Drawing.Point(361, 103);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 5;
            this.btnUpdate.Text = "btnUpdate";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnBack
            // 
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.Location = new System.Drawing.Point(361, 253);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 6;
            this.btnBack.Text = "btnBack";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // frm020_Configuration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.btnAppWizard);
            this.Controls.Add(this.btnDriveConnManualSetting);
            this.Controls.Add(this.btnDriveConnAutoDetect);
            this.Controls.Add(this.lblTitle);
            this.Name = "frm020_Configuration";
            this.Size = new System.Drawing.Size(800, 600);
            this.Enter += new System.EventHandler(this.frm020_Configuration_Enter);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private uicomponent.ImageButton btnDriveConnAutoDetect;
        private uicomponent.ImageButton btnDriveConnManualSetting;
        private uicomponent.ImageButton btnAppWizard;
        private uicomponent.ImageButton btnOpen;
        private uicomponent.ImageButton btnUpdate;
        private uicomponent.ImageButton btnBack;
    }
}
