namespace vfd.app.views.pages
{
    partial class frm060_Parameters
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
            this.btnReadAll = new vfd.app.views.uicomponent.ImageButton();
            this.btnChangeHistory = new vfd.app.views.uicomponent.ImageButton();
            this.btnLoadFactoryDefaults = new vfd.app.views.uicomponent.ImageButton();
            this.btnModify = new vfd.app.views.uicomponent.ImageButton();
            this.btnFind = new vfd.app.views.uicomponent.ImageButton();
            this.btnBack = new vfd.app.views.uicomponent.ImageButton();
            this.btnOverview = new vfd.app.views.uicomponent.ImageButton();
            this.bwPrepareData = new System.ComponentModel.BackgroundWorker();
            this.bwPrepareHistory = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft JhengHei", 27.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(79, 55);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(138, 47);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "lblTitle";
            // 
            // btnReadAll
            // 
            this.btnReadAll.EnableColor = System.Drawing.SystemColors.ControlText;
            this.btnReadAll.FlatAppearance.BorderSize = 0;
            this.btnReadAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReadAll.ImageMode = vfd.app.views.uicomponent.ImageButton.eImageMode.em_Path;
            this.btnReadAll.Location = new System.Drawing.Point(274, 135);
            this.btnReadAll.Name = "btnReadAll";
            this.btnReadAll.ResizeMode = vfd.app.views.uicomponent.ImageButton.eResizeMode.erm_Image;
            this.btnReadAll.Size = new System.Drawing.Size(75, 23);
            this.btnReadAll.TabIndex = 7;
            this.btnReadAll.Text = "btnReadAll";
            this.btnReadAll.UseVisualStyleBackColor = true;
            this.btnReadAll.Click += new System.EventHandler(this.btnReadAll_Click);
            // 
            // btnChangeHistory
            // 
            this.btnChangeHistory.EnableColor = System.Drawing.SystemColors.ControlText;
            this.btnChangeHistory.Enabled = false;
            this.btnChangeHistory.FlatAppearance.BorderSize = 0;
            this.btnChangeHistory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChangeHistory.ImageMode = vfd.app.views.uicomponent.ImageButton.eImageMode.em_Path;
            this.btnChangeHistory.Location = new System.Drawing.Point(379, 135);
            this.btnChangeHistory.Name = "btnChangeHistory";
            this.btnChangeHistory.ResizeMode = vfd.app.views.uicomponent.ImageButton.eResizeMode.erm_Image;
            this.btnChangeHistory.Size = new System.Drawing.Size(75, 23);
            this.btnChangeHistory.TabIndex = 6;
            this.btnChangeHistory.Text = "btnChangeHistory";
            this.btnChangeHistory.UseVisualStyleBackColor = true;
            this.btnChangeHistory.Click += new System.EventHandler(this.btnChangeHistory_Click);
            // 
            // btnLoadFactoryDefaults
            // 
            this.btnLoadFactoryDefaults.EnableColor = System.Drawing.SystemColors.ControlText;
            this.btnLoadFactoryDefaults.FlatAppearance.BorderSize = 0;
            this.btnLoadFactoryDefaults.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLoadFactoryDefaults.ImageMode = vfd.app.views.uicomponent.ImageButton.eImageMode.em_Path;
            this.btnLoadFactoryDefaults.Location = new System.Drawing.Point(142, 212);
            this.btnLoadFactoryDefaults.Name = "btnLoadFactoryDefaults";
            this.btnLoadFactoryDefaults.ResizeMode = vfd.app.views.uicomponent.ImageButton.eResizeMode.erm_Image;
            this.btnLoadFactoryDefaults.Size = new System.Drawing.Size(75, 23);
            this.btnLoadFactoryDefaults.TabIndex = 5;
            this.btnLoadFactoryDefaults.Text = "btnLoadFactoryDefaults";
            this.btnLoadFactoryDefaults.UseVisualStyleBackColor = true;
            this.btnLoadFactoryDefaults.Click += new System.EventHandler(this.btnLoadFactoryDefaults_Click);
            // 
            // btnModify
            // 
            this.btnModify.EnableColor = System.Drawing.SystemColors.ControlText;
            this.btnModify.FlatAppearance.BorderSize = 0;
            this.btnModify.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnModify.ImageMode = vfd.app.views.uicomponent.ImageButton.eImageMode.em_Path;
            this.btnModify.Location = new System.Drawing.Point(319, 212);
            this.btnModify.Name = "btnModify";
            this.btnModify.ResizeMode = vfd.app.views.uicomponent.ImageButton.eResizeMode.erm_Image;
            this.btnModify.Size = new System.Drawing.Size(75, 23);
            this.btnModify.TabIndex = 4;
            this.btnModify.Text = "btnModify";
            this.btnModify.UseVisualStyleBackColor = true;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // btnFind
            // 
            this.btnFind.EnableColor = System.Drawing.SystemColors.ControlText;
            this.btnFind.FlatAppearance.BorderSize = 0;
            this.btnFind.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFind.ImageMode = vfd.app.views.uicomponent.ImageButton.eImageMode.em_Path;
            this.btnFind.Location = new System.Drawing.Point(161, 135);
            this.btnFind.Name = "btnFind";
            this.btnFind.ResizeMode = vfd.app.views.uicomponent.ImageButton.eResizeMode.erm_Image;
            this.btnFind.Size = new System.Drawing.Size(75, 23);
            this.btnFind.TabIndex = 3;
            this.btnFind.Text = "btnFind";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // btnBack
            // 
            this.btnBack.EnableColor = System.Drawing.SystemColors.ControlText;
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.ImageMode = vfd.app.views.uicomponent.ImageButton.eImageMode.em_Path;
            this.btnBack.Location = new System.Drawing.Point(363, 289);
            this.btnBack.Name = "btnBack";
            this.btnBack.ResizeMode = vfd.app.views.uicomponent.ImageButton.eResizeMode.erm_Image;
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 2;
            this.btnBack.Text = "btnBack";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnOverview
            // 
            this.btnOverview.EnableColor = System.Drawing.SystemColors.ControlText;
            this.btnOverview.FlatAppearance.BorderSize = 0;
            this.btnOverview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOverview.ImageMode = vfd.app.views.uicomponent.ImageButton.eImageMode.em_Path;
            this.btnOverview.Location = new System.Drawing.Point(41, 135);
            this.btnOverview.Name = "btnOverview";
            this.btnOverview.ResizeMode = vfd.app.views.uicomponent.ImageButton.eResizeMode.erm_Image;
            this.btnOverview.Size = new System.Drawing.Size(75, 23);
            this.btnOverview.TabIndex = 1;
            this.btnOverview.Text = "btnOverview";
            this.btnOverview.UseVisualStyleBackColor = true;
            this.btnOverview.Click += new System.EventHandler(this.btnOverview_Click);
            // 
            // bwPrepareData
            // 
            this.bwPrepareData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwPrepareData_DoWork);
            // 
            // bwPrepareHistory
            // 
            this.bwPrepareHistory.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwPrepareHistory_DoWork);
            // 
            // frm060_Parameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.Controls.Add(this.btnReadAll);
            this.Controls.Add(this.btnChangeHistory);
            this.Controls.Add(this.btnLoadFactoryDefaults);
            this.Controls.Add(this.btnModify);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnOverview);
            this.Controls.Add(this.lblTitle);
            this.Name = "frm060_Parameters";
            this.Size = new System.Drawing.Size(800, 600);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private vfd.app.views.uicomponent.ImageButton btnOverview;
        private vfd.app.views.uicomponent.ImageButton btnBack;
        private vfd.app.views.uicomponent.ImageButton btnFind;
        private vfd.app.views.uicomponent.ImageButton btnModify;
        private vfd.app.views.uicomponent.ImageButton btnLoadFactoryDefaults;
        private vfd.app.views.uicomponent.ImageButton btnChangeHistory;
        private vfd.app.views.uicomponent.ImageButton btnReadAll;
        private System.ComponentModel.BackgroundWorker bwPrepareData;
        private System.ComponentModel.BackgroundWorker bwPrepareHistory;
    }
}
