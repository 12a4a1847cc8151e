/*
 * Adds an in-place sort to any Collection<T> by reordering its items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Platform.Helpers
{
  static class CollectionHelper
  {
    public static void Sort<TSource, TKey>(this Collection<TSource> source, Func<TSource, TKey> keySelector)
    {
      // ToList is needed because OrderBy is lazy; clearing first would leave nothing to sort.
      // OrderBy keeps equal keys in their original order.
      List<TSource> sortedList = source.OrderBy(keySelector).ToList();
      // Rebuilding through Clear and Add keeps the same collection object, so existing references
      // to it see the new order.
      source.Clear();
      foreach(var sortedItem in sortedList)
        source.Add(sortedItem);
    }
  }
}
