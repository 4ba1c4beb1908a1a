using System;
using System.Collections.Generic;

namespace NORREFEN.SelraTor.PowerboxManager
{
  /// <summary>
  /// Helper class for Enumerable extensions
  /// </summary>
  internal static class Enumerable
  {
    /// <summary>
    /// Distinct IEnumerable by property
    /// </summary>
    public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
    {
      // A null comparer makes the HashSet use the key type's default equality.
      return source.DistinctBy(keySelector, (IEqualityComparer<TKey>) null);
    }

    /// <summary>
    /// Distinct IEnumerable by property
    /// </summary>
    public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IEqualityComparer<TKey> comparer)
    {
      // The set is created lazily on each enumeration, so enumerating twice starts fresh.
      HashSet<TKey> seenKeys = new HashSet<TKey>(comparer);
      foreach (TSource item in source)
      {
        // Add returns false for a key already seen, so only the first item per key is yielded, in
        // source order.
        if (seenKeys.Add(keySelector(item)))
          yield return item;
      }
    }
  }
}
