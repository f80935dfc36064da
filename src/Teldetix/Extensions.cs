using System;
using System.Collections.Generic;

namespace Teldetix
{
	public static class Extensions
	{
		public static bool IsNullOrWhiteSpace(this string value)
		{
			return string.IsNullOrWhiteSpace(value);
		}

		/// <summary>
		/// Index of the first element that matches, or -1 when none does.
		/// </summary>
		public static int IndexOfFirst<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			var index = 0;
			foreach (var item in source)
			{
				if (predicate(item))
					return index;
				index++;
			}
			return -1;
		}
	}
}
