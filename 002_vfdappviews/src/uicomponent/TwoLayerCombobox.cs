/*
 * A bordered label that opens a ContextMenuStrip just under itself when clicked; either SetData
 * overload rebuilds the menu. Every entry is made through item, which captures the list it will
 * report, closes the menu and raises ClickResltEvent. A pick does not change TextContent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace vfd.app.views.uicomponent
{
    /// <summary>
    /// A drop-down of groups, each opening the list of its codes. ClickResltEvent reports
    /// [group] or [group, code]; with a plain list, [item].
    /// </summary>
    public class TwoLayerCombobox : UserControlBase
    {
        public delegate void DE_ClickResult(List<string> i_lResult);
        public event DE_ClickResult ClickResltEvent;

        private readonly Label lblText = new Label();
        private readonly ContextMenuStrip cmsItems = new ContextMenuStrip();

        public string TextContent
        {
            get { return lblText.Text; }
            set { lblText.Text = value; }
        }

        public TwoLayerCombobox()
        {
            lblText.Dock = DockStyle.Fill;
            lblText.TextAlign = ContentAlignment.MiddleLeft;
            lblText.BackColor = Color.White;
            lblText.BorderStyle = BorderStyle.FixedSingle;
            // (0, Height) is relative to this control, so the menu opens right under its
            // bottom-left corner.
            lblText.Click += (sender, e) => cmsItems.Show(this, new Point(0, Height));
            Controls.Add(lblText);
        }

        private ToolStripMenuItem item(string i_sText, List<string> i_lResult)
        {
            ToolStripMenuItem tsi = new ToolStripMenuItem(i_sText);
            tsi.Click += (sender, e) =>
            {
                cmsItems.Close();
                // With no subscriber, a pick only closes the menu.
                if (null != ClickResltEvent)
                {
                    ClickResltEvent(i_lResult);
                }
            };
            return tsi;
        }

        public void SetData(List<string> i_lItems)
        {
            // Clear comes first, so each call replaces the menu instead of adding to it.
            Clear();
            foreach (string sItem in i_lItems)
            {
                cmsItems.Items.Add(item(sItem, new List<string> { sItem }));
            }
        }

        /// <summary>Groups with their codes: a group reports [group], a code in its list [group, code].</summary>
        public void SetData(Dictionary<string, List<string>> i_dicGroups)
        {
            Clear();
            foreach (KeyValuePair<string, List<string>> group in i_dicGroups)
            {
                // Group entries report [group] when clicked, and their codes report [group, code];
                // for {"A": ["1","2"]}, A gives [A] and 2 gives [A, 2].
                ToolStripMenuItem tsiGroup = item(group.Key, new List<string> { group.Key });
                foreach (string sCode in group.Value)
                {
                    tsiGroup.DropDownItems.Add(item(sCode, new List<string> { group.Key, sCode }));
                }
                cmsItems.Items.Add(tsiGroup);
            }
        }

        public void Clear()
        {
            cmsItems.Items.Clear();
        }
    }
}
