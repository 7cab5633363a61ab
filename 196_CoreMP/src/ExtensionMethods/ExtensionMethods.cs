using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Sys;

namespace Core.MP.ExtensionMethods
{
  public static class ExtensionMethods
  {
    /// <summary>
    /// Returns a sorted observable collection.
    /// </summary>
    /// <param name="coll">The coll.</param>
    /// <param name="comparer">The sort comparer to use.</param>
    [NotNull]
    public static ObservableCollection<T> SortedObservableCollection<T>([NotNull] this ObservableCollection<T> coll, [NotNull] IComparer<T> comparer)
    {
      // Returns a new collection and leaves the source untouched, so existing bindings to the
      // source see no change.
      var result = new ObservableCollection<T>();
      var list = new List<T>();

      FillListFromCollection(list, coll);

      // With no comparer, List.Sort uses the default comparer, which throws
      // InvalidOperationException if T has no default ordering.
      if (comparer == null )
        list.Sort();
      else
        list.Sort(comparer);

      foreach (T item in list )
        result.Add(item);

      return result;
    }

    /// <summary>
    /// Sorts an observable collection.
    /// </summary>
    /// <param name="coll">The coll.</param>
    /// <param name="comparer">The comparer.</param>
    [NotNull]
    public static void SortObservableCollection<T>([NotNull] this ObservableCollection<T> coll, [NotNull] IComparer<T> comparer)
    {
      // Sorts in place, so the same instance stays bound to the view.
      var list = new List<T>();

      FillListFromCollection(list, coll);

      if (comparer == null )
        list.Sort();
      else
        list.Sort(comparer);

      // Clearing and re-adding raises one Reset notification followed by one Add notification per
      // item, rather than Move notifications.
      coll.Clear();

      foreach ( T member in list )
        coll.Add(member);
    }

    /// <summary>
    /// Copies a collection into a list.
    /// </summary>
    /// <param name="list">The list.</param>
    /// <param name="collection">The collection.</param>
    public static void FillListFromCollection<T>([NotNull] List<T> list, [CanBeNull] ObservableCollection<T> collection)
    {
      // Appends to the list without clearing it first, so the caller passes an empty list to get
      // an exact copy.
      foreach (T item in collection)
        list.Add(item);
    }

    /// <summary>
    /// Adds the items one at a time, so each raises its own change notification. Written from its callers in
    /// Ixrerio.MP.DataTransfer (204), which import this namespace for it.
    /// </summary>
    public static void AddRange<T>([NotNull] this ObservableCollection<T> collection, [NotNull] IEnumerable<T> items)
    {
      foreach (T item in items)
        collection.Add(item);
    }
  }
}
