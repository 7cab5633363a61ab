/*
 * Copies filter settings, and hands out its string settings only while the filter is active,
 * returning an empty string otherwise.
 */
using System;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
  public static class EstFilterDocExtensions {
    public static void CopyTo(this IEstFilterDoc source, IEstFilterDoc dest) {
      dest.Active = source.Active;
      dest.FilterType = source.FilterType;
      dest.Users = source.Users;
      dest.Categories = source.Categories;
      dest.GroupIDs = source.GroupIDs;
      dest.ExpandStates = source.ExpandStates;
      dest.ExcludeLaborMinimumsInFilter = source.ExcludeLaborMinimumsInFilter;
    }

    public static string GetUsersIfActive(this IEstFilterDoc doc) {
      // The property is passed as a lambda so that GetIfActive reads it only when Active is true.
      return doc.GetIfActive(() => doc.Users);
    }

    public static string GetCategoriesIfActive(this IEstFilterDoc doc) {
      return doc.GetIfActive(() => doc.Categories);
    }

    public static string GetGroupIDsIfActive(this IEstFilterDoc doc) {
      return doc.GetIfActive(() => doc.GroupIDs);
    }

    public static string GetExpandStatesIfActive(this IEstFilterDoc doc) {
      return doc.GetIfActive(() => doc.ExpandStates);
    }

    private static string GetIfActive(this IEstFilterDoc doc, Func<string> property) {
      // An inactive filter gives string.Empty even when a value is stored; an active one returns
      // the stored value unchanged.
      return !doc.Active ? string.Empty : property();
    }
  }
}
