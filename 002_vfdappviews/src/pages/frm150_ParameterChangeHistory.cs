/*
 * Shows a parameter change history, passed in through SetData, in a read-only grid. Back returns
 * to the page this one was opened from, or to the main page when PreviousPage is null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using vfd.app.views.uicomponent;
using static NorsaVan.app.models.VFD_DataStructure;

namespace vfd.app.views.pages
{
    /// <summary>
    /// Shows the parameter change history it is given ({"INITDATA": ParameterTable}); Back returns.
    /// </summary>
    public class frm150_ParameterChangeHistory : frmBase
    {
        private Label lblTitle;
        private DataGridView dgvData;
        private ImageButton btnBack;

        public frm150_ParameterChangeHistory()
        {
            this.SuspendLayout();
            this.lblTitle = new Label { Name = "lblTitle", AutoSize = true, Location = new Point(38, 25), ForeColor = Color.White, Font = new Font("Microsoft Sans Serif", 24F, FontStyle.Bold), Text = "lblTitle" };
            // AllowUserToAddRows is false, so the grid has no blank new-row line at the bottom.
            this.dgvData = new DataGridView { Name = "dgvData", Location = new Point(21, 100), Size = new Size(759, 400), ReadOnly = true, AllowUserToAddRows = false, BackgroundColor = Color.White };
            this.btnBack = new ImageButton { Name = "btnBack", Location = new Point(600, 520), Size = new Size(150, 40) };
            // PreviousPage is read at click time, so it is the value PageManager set when this
            // page was last shown.
            this.btnBack.Click += (sender, e) => pmMgr.ShowPage(PreviousPage ?? typeof(frm010_Main).Name);
            this.Controls.AddRange(new Control[] { lblTitle, dgvData, btnBack });
            this.Name = "frm150_ParameterChangeHistory";
            this.Size = new Size(800, 600);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public override void SetData(Dictionary<string, object> i_dicData)
        {
            base.SetData(i_dicData);
            // A non-null dictionary must contain INITDATA. A value that is not a ParameterTable,
            // or a null dictionary, leaves the grid empty.
            ParameterTable table = null == i_dicData ? null : i_dicData["INITDATA"] as ParameterTable;
            dgvData.DataSource = null == table ? null : table.Data_Table;
        }
    }
}
