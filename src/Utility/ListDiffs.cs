using System.Collections.Generic;

namespace Utility
{
	/// <summary>
	/// Tells whether an item of the left list and an item of the right list stand for the same
	/// thing. It is always called as compare(left, right).
	/// </summary>
	public delegate bool ListDiffCompare(object lo, object ro);

	/// <summary>
	/// Reconciles what we have (the left list) with what we should have (the right list).
	/// MatchEmUp pairs each left item with at most one right item; left items without a pair
	/// go to m_toRemove, right items without a pair to m_toAdd, and paired left items to
	/// m_matching.
	/// </summary>
	public class ListDiffs
	{
		private ListDiffCompare m_compare;
		private List<object> m_left = new List<object>();
		private List<object> m_right = new List<object>();

		public List<object> m_toAdd = new List<object>();
		public List<object> m_toRemove = new List<object>();
		public List<object> m_matching = new List<object>();

		public ListDiffs(ListDiffCompare compare)
		{
			m_compare = compare;
		}

		public void AddToLeft(object o)
		{
			m_left.Add(o);
		}

		public void AddToRight(object o)
		{
			m_right.Add(o);
		}

		public bool ChangesDetected
		{
			get { return m_toAdd.Count > 0 || m_toRemove.Count > 0; }
		}

		public void MatchEmUp()
		{
			m_toAdd.Clear();
			m_toRemove.Clear();
			m_matching.Clear();

			bool[] paired = new bool[m_right.Count];
			foreach (object lo in m_left)
			{
				bool found = false;
				for (int i = 0; i < m_right.Count; i++)
				{
					if (!paired[i] && m_compare(lo, m_right[i]))
					{
						paired[i] = true;
						found = true;
						break;
					}
				}
				if (found)
				{
					m_matching.Add(lo);
				}
				else
				{
					m_toRemove.Add(lo);
				}
			}
			for (int i = 0; i < m_right.Count; i++)
			{
				if (!paired[i])
				{
					m_toAdd.Add(m_right[i]);
				}
			}
		}
	}
}
