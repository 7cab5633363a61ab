/*
 * Category record whose ordering, equality and hashing all go by Code alone, while ToString shows
 * DisplayCode.
 */
using System;

namespace Ixrerio.Data.ProjPLShared
  {
  public class CategoryInfo : IComparable, IEquatable<CategoryInfo>
    {
    #region Constructors

    public CategoryInfo()
      {
      }

    public CategoryInfo ([Core.Sys.NotNull] CategoryInfo peer)
      {
      Code = peer.Code;
      Desc = peer.Desc;
      DisplayCode = peer.DisplayCode;
      DisplayDesc = peer.DisplayDesc;
      IsContents = peer.IsContents;
      }
    #endregion // Constructors

    public string Code { get; set; }
    public string Desc { get; set; }
    public string DisplayCode { get; set; }
    [Core.Sys.NotNull]
    public string DisplayDesc { get; set; }
    public bool IsContents { get; set; }

    /// <summary>
    /// Any argument that is not a CategoryInfo, null included, returns 1 and so never compares
    /// equal; otherwise the codes are compared as strings under the current culture.
    /// </summary>
    public int CompareTo (object obj)
      {
      CategoryInfo ci = obj as CategoryInfo;
      if (ci != null)
        return Code.CompareTo (ci.Code);
      return 1;
      }

    /// <summary>
    /// Equality means CompareTo returns 0, so two entries with the same Code are equal whatever
    /// their descriptions.
    /// </summary>
    public override bool Equals ([Core.Sys.CanBeNull] object obj)
      {
      return CompareTo (obj) == 0;
      }

    public bool Equals ([Core.Sys.CanBeNull] CategoryInfo obj)
      {
      return CompareTo (obj) == 0;
      }

    public override int GetHashCode()
      {
      // Hash follows the Code under the same culture rules that CompareTo uses.
      return (Code == null) ? 0 : StringComparer.CurrentCulture.GetHashCode (Code);
      }

    public override string ToString()
      {
      return DisplayCode;
      }
    }
  }
