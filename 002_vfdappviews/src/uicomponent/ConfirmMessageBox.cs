/*
 * A fixed 480×200 question panel. OK and Cancel both go through raise to EventResult with the
 * matching CMResult and the box itself, so one handler can tell which box answered. ShowButton and
 * EnableButton map a ButtonType onto one of the two buttons. The box never hides or removes
 * itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace vfd.app.views.uicomponent
{
    /// <summary>
    /// Modal question with OK and Cancel. It never closes itself: the EventResult handler calls
    /// PageManager.CloseModel.
    /// </summary>
    public class ConfirmMessageBox : UserControlBase
    {
        public enum CMResult
        {
            CMR_OK,
            CMR_Cancel
        }

        public enum ButtonType
        {
            BT_OK,
            BT_Cancel
        }

        /// <summary>
        /// The instance is passed so the handler can close the same box it was raised from.
        /// </summary>
        public delegate void DE_Result(CMResult i_cmr, ConfirmMessageBox i_inst);
        public event DE_Result EventResult;

        private Label lblTitle;
        private Label lblMessage;
        private ImageButton btnOK;
        private ImageButton btnCancel;

        public string Title
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        public string Message
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }

        public ConfirmMessageBox()
        {
            lblTitle = new Label { Name = "lblTitle", Location = new Point(20, 10), Size = new Size(440, 30), ForeColor = Color.FromArgb(0, 139, 188), Font = new Font(Font.FontFamily, 14.25F, FontStyle.Bold) };
            lblMessage = new Label { Name = "lblMessage", Location = new Point(20, 50), Size = new Size(440, 80), ForeColor = Color.Black };
            // OK comes first in the tab order, before Cancel.
            btnOK = new ImageButton { Name = "btnOK", Location = new Point(250, 150), Size = new Size(100, 30), TabIndex = 0 };
            btnCancel = new ImageButton { Name = "btnCancel", Location = new Point(360, 150), Size = new Size(100, 30), TabIndex = 1 };
            btnOK.Click += (sender, e) => raise(CMResult.CMR_OK);
            btnCancel.Click += (sender, e) => raise(CMResult.CMR_Cancel);
            Controls.AddRange(new Control[] { lblTitle, lblMessage, btnOK, btnCancel });
            BackColor = Color.WhiteSmoke;
            BorderStyle = BorderStyle.FixedSingle;
            Name = "ConfirmMessageBox";
            Size = new Size(480, 200);
        }

        /// <summary>
        /// With no subscriber, a click does nothing and the box stays open.
        /// </summary>
        private void raise(CMResult i_cmr)
        {
            if (null != EventResult)
            {
                EventResult(i_cmr, this);
            }
        }

        /// <summary>
        /// Any ButtonType other than BT_OK maps to the Cancel button.
        /// </summary>
        private ImageButton button(ButtonType i_bt)
        {
            return ButtonType.BT_OK == i_bt ? btnOK : btnCancel;
        }

        public void ShowButton(ButtonType i_bt, bool i_bVisible)
        {
            button(i_bt).Visible = i_bVisible;
        }

        public void EnableButton(ButtonType i_bt, bool i_bEnabled)
        {
            button(i_bt).Enabled = i_bEnabled;
        }
    }
}
