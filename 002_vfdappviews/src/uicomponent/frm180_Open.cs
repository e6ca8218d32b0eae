/*
 * A list picker panel. PrepareData fills the list and selects the first entry. Open or a
 * double-click passes the selected text to EventResult, and Back passes null. The delete button
 * stays hidden until SetupDelete supplies a callback, which gets the selected text or "".
 * DeleteSelected only removes the selected entry from the list. F1 opens the CHMTarget help topic.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace vfd.app.views.uicomponent
{
    /// <summary>
    /// Picks one entry of a list (saved connections, restore modes). It never closes itself:
    /// EventResult gets the chosen text, or null for Back; the delete button appears only after
    /// SetupDelete.
    /// </summary>
    public class frm180_Open : UserControlBase
    {
        /// <summary>
        /// A null keyword comes from Back, and also from Open or a double-click while nothing is
        /// selected.
        /// </summary>
        public delegate void DE_Result(string i_sKeyword, frm180_Open i_inst);
        public event DE_Result EventResult;

        /// <summary>
        /// Null until SetupDelete; the delete button is hidden until then, so its handler only runs
        /// after a callback is set.
        /// </summary>
        private DE_Result _onDelete;
        private Label lblTitle;
        private ListBox lstItems;
        private ImageButton btnOpen;
        private ImageButton btnDelete;
        private ImageButton btnBack;

        /// <summary>Help topic F1 opens.</summary>
        public string CHMTarget { get; set; }

        public string Title
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        public frm180_Open()
        {
            lblTitle = new Label { Name = "lblTitle", Location = new Point(20, 10), Size = new Size(440, 30), ForeColor = Color.FromArgb(0, 139, 188), Font = new Font(Font.FontFamily, 14.25F, FontStyle.Bold) };
            lstItems = new ListBox { Name = "lstItems", Location = new Point(20, 45), Size = new Size(330, 240), TabIndex = 0 };
            btnOpen = new ImageButton { Name = "btnOpen", Location = new Point(360, 45), Size = new Size(100, 30), TabIndex = 1 };
            btnDelete = new ImageButton { Name = "btnDelete", Location = new Point(360, 85), Size = new Size(100, 30), TabIndex = 2, Visible = false };
            btnBack = new ImageButton { Name = "btnBack", Location = new Point(360, 255), Size = new Size(100, 30), TabIndex = 3 };
            btnOpen.Click += (sender, e) => raise(lstItems.SelectedItem as string);
            lstItems.DoubleClick += (sender, e) => raise(lstItems.SelectedItem as string);
            btnBack.Click += (sender, e) => raise(null);
            // As binds tighter than ??, so a missing selection becomes "" rather than null.
            btnDelete.Click += (sender, e) => _onDelete(lstItems.SelectedItem as string ?? "", this);
            Controls.AddRange(new Control[] { lblTitle, lstItems, btnOpen, btnDelete, btnBack });
            BackColor = Color.WhiteSmoke;
            BorderStyle = BorderStyle.FixedSingle;
            Name = "frm180_Open";
            Size = new Size(480, 300);
        }

        private void raise(string i_sKeyword)
        {
            if (null != EventResult)
            {
                EventResult(i_sKeyword, this);
            }
        }

        /// <summary>
        /// Replaces the entries and selects the first one, so Open works without a pick; an empty
        /// list leaves nothing selected.
        /// </summary>
        public void PrepareData(List<string> i_lItems)
        {
            lstItems.Items.Clear();
            lstItems.Items.AddRange(i_lItems.ToArray());
            if (0 < lstItems.Items.Count)
            {
                lstItems.SelectedIndex = 0;
            }
        }

        /// <summary>Shows the delete button; it hands the selected text ("" for none) to i_onDelete.</summary>
        public void SetupDelete(DE_Result i_onDelete)
        {
            _onDelete = i_onDelete;
            btnDelete.Visible = true;
        }

        /// <summary>
        /// With nothing selected, nothing happens; only the list changes, and the data behind it is
        /// untouched.
        /// </summary>
        public void DeleteSelected()
        {
            if (null != lstItems.SelectedItem)
            {
                lstItems.Items.Remove(lstItems.SelectedItem);
            }
        }

        public override bool HandleHotKey(Keys keyData)
        {
            bool bResult = false;
            // The key counts as handled once CHMTarget is set, whatever LaunchChm returns. Other
            // keys, or a null target, return false so the key is not consumed.
            if (Keys.F1 == keyData && null != CHMTarget)
            {
                pmMgr.LaunchChm(CHMTarget);
                bResult = true;
            }
            return bResult;
        }
    }
}
