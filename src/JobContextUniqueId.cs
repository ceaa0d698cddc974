/*
 * Hands out increasing ids from one static counter, with a lock so concurrent callers get distinct
 * values.
 */
using System;

namespace SQLjm
{
	internal class JobContextUniqueId
	{
		private JobContextUniqueId()
		{
		}

		public static UInt64 NewId()
		{
			lock( _lock )
			{
				// The first call returns 1, because the counter starts at zero and is incremented
				// before it is returned.
				return ++_id;
			}
		}

		private static object _lock = new object();
		private static UInt64 _id = 0;
	}
}
