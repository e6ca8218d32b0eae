namespace vfd.app.views.pages
{
    partial class frm140_ParameterOverview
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

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.lblSearch = new System.Windows.Forms.Label();
            this.dgvData = new System.Windows.Forms.DataGridView();
            this.lblParameters = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnSave = new vfd.app.views.uicomponent.ImageIconButton();
            this.btnExport = new vfd.app.views.uicomponent.ImageIconButton();
            this.btnBack = new vfd.app.views.uicomponent.ImageIconButton();
            this.bwPrepareData = new System.ComponentModel.BackgroundWorker();
            this.bwExport = new System.ComponentModel.BackgroundWorker();
            this.tlcGroup = new vfd.app.views.uicomponent.TwoLayerCombobox();
            this.tlcGroupCode = new vfd.app.views.uicomponent.TwoLayerCombobox();
            this.btnDuplicate = new vfd.app.views.uicomponent.ImageIconButton();
            this.m_filefolder = new System.Windows.Forms.OpenFileDialog();
            this.bwUploadData = new System.ComponentModel.BackgroundWorker();
            this.bwCompareFile = new System.ComponentModel.BackgroundWorker();
            this.bwWriteVFD = new System.ComponentModel.BackgroundWorker();
            this.btnGuide = new vfd.app.views.uicomponent.ImageIconButton();
            this.lblMessage = new System.Windows.Forms.Label();
            this.bwPrepareHiddenData = new System.ComponentModel.BackgroundWorker();
            this.bwClearHiddenData = new System.ComponentModel.BackgroundWorker();
            this.m_savefolder = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).BeginInit();
            this.SuspendLayout();
            // 
            // txtSearch
            // 
            this.txtSearch.BackColor = System.Drawing.Color.FromArgb(200, 240, 250);
            this.txtSearch.Location = new System.Drawing.Point(559, 83);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(221, 22);
            this.txtSearch.TabIndex = 10;
            // 
            // lblSearch
            // 
            this.lblSearch.AutoSize = true;
            this.lblSearch.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblSearch.ForeColor = System.Drawing.Color.White;
            this.lblSearch.Location = new System.Drawing.Point(474, 91);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(79, 21);
            this.lblSearch.TabIndex = 9;
            this.lblSearch.Text = "lblSearch";
            // 
            // dgvData
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvData.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvData.Location = new System.Drawing.Point(21, 131);
            this.dgvData.Name = "dgvData";
            this.dgvData.RowTemplate.Height = 24;
            this.dgvData.Size = new System.Drawing.Size(759, 436);
            this.dgvData.TabIndex = 7;
            this.dgvData.DataSourceChanged += new System.EventHandler(this.dgvData_DataSourceChanged);
            this.dgvData.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvData_CellClick);
            this.dgvData.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvData_CellLeave);
            this.dgvData.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvData_CellValueChanged);
            this.dgvData.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvData_DataBindingComplete);
            // 
            // lblParameters
            // 
            this.lblParameters.AutoSize = true;
            this.lblParameters.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblParameters.ForeColor = System.Drawing.Color.White;
            this.lblParameters.Location = new System.Drawing.Point(51, 91);
            this.lblParameters.Name = "lblParameters";
            this.lblParameters.Size = new System.Drawing.Size(115, 21);
            this.lblParameters.TabIndex = 5;
            this.lblParameters.Text = "lblParameters";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft JhengHei", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(196, 213, 229);
            this.lblTitle.Location = new System.Drawing.Point(30, 36);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(117, 40);
            this.lblTitle.TabIndex = 4;
            this.lblTitle.Text = "lblTitle";
            this.lblTitle.Click += new System.EventHandler(this.lblTitle_Click);
            // 
            // btnSave
            // 
            this.btnSave.EnableColor = System.Drawing.SystemColors.ControlText;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.ImageMode = vfd.app.views.uicomponent.ImageButton.eImageMode.em_Path;
            this.btnSave.Location = new System.Drawing.Point(376, 33);
            this.btnSave.Name = "btnSave";
            this.btnSave.ResizeMode = vfd.app.views.uicomponent.ImageButton.eResizeMode.erm_Image;
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 14;
            this.btnSave.Text = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExport
            // 
            this.btnExport.EnableColor = System.Drawing.SystemColors.ControlText;
            this.btnExport.FlatAppearance.BorderSize = 0;
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport.ImageMode = vfd.app.views.uicomponent.ImageButton.eImageMode.em_Path;
            this.btnExport.Location = new System.Drawing.Point(538, 33);
            this.btnExport.Name = "btnExport";
            this.btnExport.ResizeMode = vfd.app.views.uicomponent.ImageButton.eResizeMode.erm_Image;
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 15;
            this.btnExport.Text = "btnExport";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.MouseLeave += new System.EventHandler(this.btnExport_MouseLeave);
            this.btnExport.MouseHover += new System.EventHandler(this.btnExport_MouseHover);
            // 
            // btnBack
            // 
            this.btnBack.EnableColor = System.Drawing.SystemColors.ControlText;
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.ImageMode = vfd.app.views.uicomponent.ImageButton.eImageMode.em_Path;
            this.btnBack.Location = new System.Drawing.Point(700, 33);
            this.btnBack.Name = "btnBack";
            this.btnBack.ResizeMode = vfd.app.views.uicomponent.ImageButton.eResizeMode.erm_Image;
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 16;
            this.btnBack.Text = "btnBack";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // bwPrepareData
            // 
            this.bwPrepareData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwPrepareData_DoWork);
            // 
            // bwExport
            // 
            this.bwExport.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwExport_DoWork);
            // 
            // tlcGroup
            // 
            this.tlcGroup.Block = false;
            this.tlcGroup.Location = new System.Drawing.Point(166, 83);
            this.tlcGroup.Name = "tlcGroup";
            this.tlcGroup.Size = new System.Drawing.Size(128, 28);
            this.tlcGroup.SupportClickLeave = false;
            this.tlcGroup.TabIndex = 20;
            this.tlcGroup.TextContent = "";
            // 
            // tlcGroupCode
            // 
            this.tlcGroupCode.Block = false;
            this.tlcGroupCode.Location = new System.Drawing.Point(329, 83);
            this.tlcGroupCode.Name = "tlcGroupCode";
            this.tlcGroupCode.Size = new System.Drawing.Size(128, 28);
            this.tlcGroupCode.SupportClickLeave = false;
            this.tlcGroupCode.TabIndex = 21;
            this.tlcGroupCode.TextContent = "";
            // 
            // btnDuplicate
            // 
            this.btnDuplicate.EnableColor = System.Drawing.SystemColors.ControlText;
            this.btnDuplicate.FlatAppearance.BorderSize = 0;
            this.btnDuplicate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDuplicate.ImageMode = vfd.app.views.uicomponent.ImageButton.eImageMode.em_Path;
            this.btnDuplicate.Location = new System.Drawing.Point(457, 33);
            this.btnDuplicate.Name = "btnDuplicate";
            this.btnDuplicate.ResizeMode = vfd.app.views.uicomponent.ImageButton.eResizeMode.erm_Image;
            this.btnDuplicate.Size = new System.Drawing.Size(75, 23);
            this.btnDuplicate.TabIndex = 22;
            this.btnDuplicate.Text = "btnDuplicate";
            this.btnDuplicate.UseVisualStyleBackColor = true;
            this.btnDuplicate.MouseLeave += new System.EventHandler(this.btnDuplicate_MouseLeave);
            this.btnDuplicate.MouseHover += new System.EventHandler(this.btnDuplicate_MouseHover);
            // 
            // m_filefolder
            // 
            this.m_filefolder.FileName = "m_filefolder";
            // 
            // bwUploadData
            // 
            this.bwUploadData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwUploadData_DoWork);
            // 
            // bwCompareFile
            // 
            this.bwCompareFile.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwCompareFile_DoWork);
            // 
            // bwWriteVFD
            // 
            this.bwWriteVFD.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwWriteVFD_DoWork);
            // 
            // btnGuide
            // 
            this.btnGuide.EnableColor = System.Drawing.SystemColors.ControlText;
            this.btnGuide.FlatAppearance.BorderSize = 0;
            this.btnGuide.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGuide.ImageMode = vfd.app.views.uicomponent.ImageButton.eImageMode.em_Path;
            this.btnGuide.Location = new System.Drawing.Point(619, 33);
            this.btnGuide.Name = "btnGuide";
            this.btnGuide.ResizeMode = vfd.app.views.uicomponent.ImageButton.eResizeMode.erm_Image;
            this.btnGuide.Size = new System.Drawing.Size(75, 23);
            this.btnGuide.TabIndex = 23;
            this.btnGuide.Text = "btnGuide";
            this.btnGuide.UseVisualStyleBackColor = true;
            this.btnGuide.Click += new System.EventHandler(this.btnGuide_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblMessage.ForeColor = System.Drawing.Color.White;
            this.lblMessage.Location = new System.Drawing.Point(19, 570);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(0, 16);
            this.lblMessage.TabIndex = 24;
            // 
            // bwPrepareHiddenData
            // 
            this.bwPrepareHiddenData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwPrepareHiddenData_DoWork);
            // 
            // bwClearHiddenData
            // 
            this.bwClearHiddenData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwClearHiddenData_DoWork);
            // 
            // frm140_ParameterOverview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnDuplicate);
            this.Controls.Add(this.tlcGroupCode);
            this.Controls.Add(this.tlcGroup);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnGuide);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.lblSearch);
            this.Controls.Add(this.dgvData);
            this.Controls.Add(this.lblParameters);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblTitle);
            this.Name = "frm140_ParameterOverview";
            this.Size = new System.Drawing.Size(800, 641);
            this.Enter += new System.EventHandler(this.frm140_ParameterOverview_Enter);
            this.Leave += new System.EventHandler(this.frm140_ParameterOverview_Leave);
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView dgvData;
        private System.Windows.Forms.Label lblParameters;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblSearch;
        private System.Windows.Forms.TextBox txtSearch;
        private vfd.app.views.uicomponent.ImageIconButton btnSave;
        private vfd.app.views.uicomponent.ImageIconButton btnExport;
        private vfd.app.views.uicomponent.ImageIconButton btnBack;
        private System.ComponentModel.BackgroundWorker bwPrepareData;
        private System.ComponentModel.BackgroundWorker bwExport;
        private vfd.app.views.uicomponent.TwoLayerCombobox tlcGroup;
        private vfd.app.views.uicomponent.TwoLayerCombobox tlcGroupCode;
        private vfd.app.views.uicomponent.ImageIconButton btnDuplicate;
        private System.Windows.Forms.OpenFileDialog m_filefolder;
        private System.ComponentModel.BackgroundWorker bwUploadData;
        private System.ComponentModel.BackgroundWorker bwCompareFile;
        private System.ComponentModel.BackgroundWorker bwWriteVFD;
        private vfd.app.views.uicomponent.ImageIconButton btnGuide;
        private System.Windows.Forms.Label lblMessage;
        private System.ComponentModel.BackgroundWorker bwPrepareHiddenData;
        private System.ComponentModel.BackgroundWorker bwClearHiddenData;
        private System.Windows.Forms.SaveFileDialog m_savefolder;
    }
}
