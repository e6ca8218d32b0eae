using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace vfd.app.views
{
    /// <summary>
    /// Floating table of the trend cursors' readings (TrendPanel builds it: one row per channel
    /// with the two signals, their time and value differences).
    /// </summary>
    public class SignalInfo : Form
    {
        private DataGridView dgvInfo;

        public SignalInfo()
        {
            dgvInfo = new DataGridView();
            dgvInfo.Dock = DockStyle.Fill;
            dgvInfo.ReadOnly = true;
            dgvInfo.AllowUserToAddRows = false;
            dgvInfo.RowHeadersVisible = false;
            dgvInfo.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Controls.Add(dgvInfo);
            Text = "Signal Info";
            ClientSize = new Size(520, 200);
            ShowInTaskbar = false;
            TopMost = true;
            // Closing only hides it; LaunchSignalInfo shows it again.
            FormClosing += (sender, e) =>
            {
                if (CloseReason.UserClosing == e.CloseReason)
                {
                    e.Cancel = true;
                    Hide();
                }
            };
        }

        public void SetData(DataTable i_dtInfo)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => SetData(i_dtInfo)));
                return;
            }
            dgvInfo.DataSource = i_dtInfo;
        }
    }
}
