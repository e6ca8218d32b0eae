/*
 * A combo box inset in a border that OnPaint draws from SettingService's width and colour. A grey
 * hint label lies over the combo and hides once any text is typed. Records replaces the drop-down
 * list, and Value reads or writes the typed text. layout runs on every resize to inset the combo
 * and centre both controls vertically.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using vfd.app.models;

namespace vfd.app.views.uicomponent
{
    /// <summary>
    /// A search box in a coloured border (the BorderColor and BorderWidth settings) that drops
    /// down the earlier keywords; the hint shows while it is empty.
    /// </summary>
    public class ColorBorderSearchBox : UserControlBase
    {
        private readonly ComboBox cmbValue = new ComboBox();
        private readonly Label lblHint = new Label();
        private List<string> _records = new List<string>();

        public string Value
        {
            get { return cmbValue.Text; }
            set { cmbValue.Text = value; }
        }

        public List<string> Records
        {
            get { return _records; }
            set
            {
                // Null becomes an empty list, so the getter never returns null. The items are
                // replaced, not merged.
                _records = value ?? new List<string>();
                cmbValue.Items.Clear();
                cmbValue.Items.AddRange(_records.ToArray());
            }
        }

        public string HintValue
        {
            get { return lblHint.Text; }
            set { lblHint.Text = value; }
        }

        public ColorBorderSearchBox()
        {
            cmbValue.Name = "cmbValue";
            cmbValue.Font = new Font(Font.FontFamily, 14F);
            cmbValue.FlatStyle = FlatStyle.Flat;
            lblHint.ForeColor = Color.Gray;
            lblHint.AutoSize = true;
            // The hint covers part of the combo, so a click on it hands focus to the combo
            // underneath.
            lblHint.Click += (sender, e) => cmbValue.Focus();
            // Visibility changes only on TextChanged, so the hint shows until the text first
            // changes.
            cmbValue.TextChanged += (sender, e) => lblHint.Visible = 0 == cmbValue.Text.Length;
            Controls.Add(lblHint);
            Controls.Add(cmbValue);
            SizeChanged += (sender, e) => layout();
        }

        private void layout()
        {
            // Inset is the border width plus 4 px; with BORDERWIDTH 2, a 200-wide control gets a
            // combo at x 6 that is 188 wide.
            int border = SettingService.BORDERWIDTH + 4;
            cmbValue.Location = new Point(border, (Height - cmbValue.Height) / 2);
            cmbValue.Width = Width - 2 * border;
            lblHint.Location = new Point(border + 4, (Height - lblHint.Height) / 2);
            // BringToFront keeps the hint drawn above the combo after each resize.
            lblHint.BringToFront();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int width = SettingService.BORDERWIDTH;
            using (Pen pen = new Pen(SettingService.BORDERCOLOR, width))
            {
                // A pen is centred on its path, so offsetting by half the width keeps the whole
                // stroke inside. With width 4, the rectangle runs from (2,2) with size Width-4 by
                // Height-4.
                e.Graphics.DrawRectangle(pen, width / 2f, width / 2f, Width - width, Height - width);
            }
        }
    }
}
