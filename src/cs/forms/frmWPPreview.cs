/*
 * Dialog listing cache entries as check boxes. The caller adds texts with AddItem, optionally sets
 * MultiSelect to false, shows the dialog and then reads CheckedWP. That property pulls the
 * waypoint out of the trailing parentheses of each checked entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace cs
{
    // Auswahl aus einer Liste von Caches; jeder Eintrag endet mit "(Waypoint)"
    public class frmWPPreview : Form
    {
        private CheckedListBox clbItems;
        private Button btnOK;
        private Button btnCancel;
        private bool multiSelect = true;

        public frmWPPreview()
        {
            clbItems = new CheckedListBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            clbItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            clbItems.CheckOnClick = true;
            clbItems.IntegralHeight = false;
            clbItems.Location = new Point(12, 12);
            clbItems.Size = new Size(400, 260);
            clbItems.ItemCheck += new ItemCheckEventHandler(clbItems_ItemCheck);
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(256, 282);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "OK";
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(337, 282);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "Abbrechen";
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(424, 317);
            Controls.Add(clbItems);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        public void AddItem(string item)
        {
            clbItems.Items.Add(item);
        }

        // false: nur ein Eintrag kann markiert werden
        public bool MultiSelect
        {
            get { return multiSelect; }
            set { multiSelect = value; }
        }

        // Waypoints der markierten Einträge
        public List<string> CheckedWP
        {
            get
            {
                List<string> wps = new List<string>();
                foreach (object item in clbItems.CheckedItems)
                {
                    // Takes the last parenthesised text at the end of the entry, so "Old Mill
                    // (GC12AB)" gives "GC12AB". Entries without such an ending are left out.
                    Match m = Regex.Match(item.ToString(), @"\(([^()]+)\)$");
                    if (m.Success)
                        wps.Add(m.Groups[1].Value);
                }
                return wps;
            }
        }

        void clbItems_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the new state applies. In single mode, checking one entry
            // unchecks all others. Those unchecks fire ItemCheck again with Unchecked and return
            // here at once.
            if (multiSelect || e.NewValue != CheckState.Checked)
                return;
            for (int i = 0; i < clbItems.Items.Count; i++)
                if (i != e.Index && clbItems.GetItemChecked(i))
                    clbItems.SetItemChecked(i, false);
        }
    }
}
