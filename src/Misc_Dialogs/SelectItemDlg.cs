using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SQLjm.Misc_Dialogs
{
    /// <summary>
    /// Lets the user pick one string from a list. The pick is in m_selectedItem after OK.
    /// </summary>
    public partial class SelectItemDlg : Form
    {
        public string m_selectedItem;

        public SelectItemDlg(string title, string prompt, List<string> items, string selectedItem)
        {
            InitializeComponent();
            m_selectedItem = selectedItem;
            this.Text = title;
            lblPrompt.Text = prompt;
            foreach (string item in items)
            {
                lbItems.Items.Add(item);
            }
            // The current value is preselected when it is in the list.
            lbItems.SelectedIndex = (selectedItem == null) ? -1 : lbItems.Items.IndexOf(selectedItem);
            HandleGreyItems();
        }

        private void HandleGreyItems()
        {
            bnOK.Enabled = lbItems.SelectedIndex >= 0;
        }

        private void lbItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        private void lbItems_DoubleClick(object sender, EventArgs e)
        {
            if (lbItems.SelectedIndex >= 0)
            {
                bnOK_Click(sender, e);
            }
        }

        private void bnOK_Click(object sender, EventArgs e)
        {
            m_selectedItem = (string)lbItems.SelectedItem;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
