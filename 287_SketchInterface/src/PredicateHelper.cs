using Core.Sys;
using System;
using System.Collections.Generic;

namespace Sketch.Interface {

  /// <summary>
  /// Versions of the linq set of methods using Predicate.
  /// </summary>
  public static class PredicateHelper {

    /// <summary>
    /// Exists.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="source"></param>
    /// <param name="match"></param>
    /// <returns></returns>
    public static bool ExistsSketch<T>([CanBeNull] this ICollection<T> source, [CanBeNull] Predicate<T> match) {
      // A null source or predicate is treated as no match rather than throwing.
      if (source == null || match == null) {
        return (false);
      }

      foreach (T element in source) {
        if (match(element)) {
          return (true);
        }
      }
      return (false);
    }

    /// <summary>
    /// Find (Single Item specified by predicate in list).
    /// </summary>
    /// <typeparam name="S"></typeparam>
    /// <typeparam name="T"></typeparam>
    /// <param name="source"></param>
    /// <param name="match"></param>
    /// <returns></returns>
    [NotNull]
    public static KeyValuePair<S, T> FindSketch<S, T>([CanBeNull] this List<KeyValuePair<S, T>> source, [CanBeNull] Predicate<KeyValuePair<S, T>> match) {
      if (source == null || match == null) {
        // The no-match result is a default pair (null or zero key and value), so it cannot be told
        // apart from a real pair that holds default values.
        return (new KeyValuePair<S, T>());
      }

      foreach (KeyValuePair<S, T> element in source) {
        if (match(element)) {
          return (element);
        }
      }
      return (new KeyValuePair<S, T>());
    }

    /// <summary>
    /// FindIndex.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="source"></param>
    /// <param name="match"></param>
    /// <returns></returns>
    public static int FindIndexSketch<T>([CanBeNull] this IEnumerable<T> source, [CanBeNull] Predicate<T> match) {
      if (source == null || match == null) {
        return (-1);
      }

      // The index counts in enumeration order, so it matches a List position only when the source
      // is a list.
      int index = 0;
      foreach (T element in source) {
        if (match(element)) {
          return (index);
        }
        index++;
      }
      return (-1);
    }

    /// <summary>
    /// TrueForAll.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="source"></param>
    /// <param name="match"></param>
    /// <returns></returns>
    public static bool TrueForAllSketch<T>([CanBeNull] this ICollection<T> source, [CanBeNull] Predicate<T> match) {
      // Returns false on null input, but an empty collection gives true, as no element fails the
      // predicate.
      if (source == null || match == null) {
        return (false);
      }

      foreach (T element in source) {
        if (!match(element)) {
          return (false);
        }
      }
      return (true);
    }

    /// <summary>
    /// Where(Predicate(T)) Returns an empty List if no records satisfy predicate.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="source"></param>
    /// <param name="match"></param>
    /// <returns></returns>
    [NotNull]
    public static IEnumerable<T> WherbrimeRel<T>([CanBeNull] this IEnumerable<T> source, [CanBeNull] Predicate<T> match) {
      // The list is built in full before returning, so the predicate runs once per element at call
      // time and never lazily.
      List<T> result = new List<T>();

      if (source == null || match == null) {
        return (result);
      }

      foreach (T element in source) {
        if (match(element)) {
          result.Add(element);
        }
      }
      return (result);
    }

  }
}
