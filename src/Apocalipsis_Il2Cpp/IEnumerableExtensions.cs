/*
 * Wraps LINQ All under another name; an empty source gives true.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class IEnumerableExtensions
{
	public static bool AllTrue<T>(this IEnumerable<T> source, Func<T, bool> predicate)
	{
		return source.All(predicate);
	}
}
