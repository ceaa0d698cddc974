using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Utility
{
	/// <summary>
	/// Shows a list of strings under a prompt and lets the user pick one. The caller sets
	/// m_title and m_prompt before ShowDialog; on OK the pick is in m_selectedItem.
	/// </summary>
	public partial class DisplayListDlg : Form
	{
		public string m_title = "";
		public string m_prompt = "";
		public string m_selectedItem;

		public DisplayListDlg(List<string> items, string selectedItem)
		{
			InitializeComponent();
			m_selectedItem = selectedItem;
			foreach (string item in items)
			{
				lbItems.Items.Add(item);
			}
			int i = lbItems.Items.IndexOf(selectedItem);
			if (i < 0 && lbItems.Items.Count > 0)
			{
				i = 0;
			}
			lbItems.SelectedIndex = i;
		}

		private void DisplayListDlg_Load(object sender, EventArgs e)
		{
			Text = m_title;
			lbPrompt.Text = m_prompt;
		}

		private void bnOK_Click(object sender, EventArgs e)
		{
			if (lbItems.SelectedItem != null)
			{
				m_selectedItem = (string)lbItems.SelectedItem;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void lbItems_DoubleClick(object sender, EventArgs e)
		{
			if (lbItems.SelectedItem != null)
			{
				bnOK_Click(sender, e);
			}
		}
	}
}
