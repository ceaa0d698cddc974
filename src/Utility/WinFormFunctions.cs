using System;
using System.Windows.Forms;

namespace Utility
{
	/// <summary>
	/// Selects combo box items by their key and reads the selected item back. When no item has
	/// the key, the selection stays as it was (a default the caller set, or none); the Selected
	/// functions answer null when nothing is selected.
	/// </summary>
	public class WinFormFunctions
	{
		private delegate bool ItemMatch(object item);

		private static void Select(ComboBox combo, ItemMatch match)
		{
			for (int i = 0; i < combo.Items.Count; i++)
			{
				if (match(combo.Items[i]))
				{
					combo.SelectedIndex = i;
					return;
				}
			}
		}

		public static void SelectIntString(ComboBox combo, int value)
		{
			Select(combo, delegate(object o) { return o is IntString && ((IntString)o).m_iValue == value; });
		}

		public static IntString SelectedIntString(ComboBox combo)
		{
			return combo.SelectedItem as IntString;
		}

		public static void SelectIntObject(ComboBox combo, int value)
		{
			Select(combo, delegate(object o) { return o is IntObject && ((IntObject)o).m_iValue == value; });
		}

		public static IntObject SelectedIntObject(ComboBox combo)
		{
			return combo.SelectedItem as IntObject;
		}

		public static void SelectIntStringObject(ComboBox combo, int value)
		{
			Select(combo, delegate(object o) { return o is IntStringObject && ((IntStringObject)o).m_iValue == value; });
		}

		public static IntStringObject SelectedIntStringObject(ComboBox combo)
		{
			return combo.SelectedItem as IntStringObject;
		}

		/// <summary>
		/// Names are compared without regard to case, as SQL Server compares them.
		/// </summary>
		public static void SelectStringObject(ComboBox combo, string value)
		{
			Select(combo, delegate(object o)
			{
				return o is StringObject && String.Compare(((StringObject)o).m_sValue, value, StringComparison.OrdinalIgnoreCase) == 0;
			});
		}

		public static StringObject SelectedStringObject(ComboBox combo)
		{
			return combo.SelectedItem as StringObject;
		}
	}
}
