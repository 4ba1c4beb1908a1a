/*
 * Adds a string Replace overload that finds a match using the given StringComparison.
 */
using System;

public static class Extensions
{
	public static string Replace(this string source, string search, string replace, StringComparison comparison)
	{
		string str;
		int num = source.IndexOf(search, comparison);
		// The loop body returns on its first pass, so only the first match is replaced, and a
		// source with no match is returned unchanged.
		while (num >= 0)
		{
			source = source.Remove(num, search.Length);
			source = source.Insert(num, replace);
			str = source;
			return str;
		}
		str = source;
		return str;
	}
}
