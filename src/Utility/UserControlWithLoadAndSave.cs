using System.Windows.Forms;

namespace Utility
{
	/// <summary>
	/// Base of the pages and views that a host shows one at a time. The host calls LoadSettings
	/// when a page is shown, SaveSettings before it leaves or on OK, RefreshView each time it is
	/// shown again, and OnOK or OnCancel when the dialog closes. ToString gives the page's name.
	/// </summary>
	public class UserControlWithLoadAndSave : UserControl
	{
		/// <summary>
		/// Raised by HandleGreyItems, so the host can update what depends on this page.
		/// </summary>
		public event MethodInvoker m_handleGreyItem;

		public UserControlWithLoadAndSave()
		{
		}

		public virtual void LoadSettings()
		{
		}

		public virtual void SaveSettings()
		{
		}

		/// <summary>
		/// previous is the page shown before this one, or null the first time.
		/// </summary>
		public virtual void RefreshView(UserControlWithLoadAndSave previous)
		{
		}

		/// <summary>
		/// Pages enable and disable their controls, then call this to tell the host.
		/// </summary>
		public virtual void HandleGreyItems()
		{
			MethodInvoker handler = m_handleGreyItem;
			if (handler != null)
			{
				handler();
			}
		}

		public virtual void OnOK()
		{
		}

		public virtual void OnCancel()
		{
		}
	}
}
