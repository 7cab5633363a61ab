/*
 * Keeps, for each integer company type, a set of profile names, and converts it to and from one
 * text of the form "type=p1,p2;type2=p3". ToString and FromString are the pair used to store it as
 * a single string property. The peer constructor gives a copy with its own inner sets, and
 * IsDifferent compares two maps key by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;

namespace Core.Interface.ITables
{
  /// <summary>
  /// CompanyTypeProfiles supports a collection of CompanyType and its profiles.
  /// </summary>
  public class CompanyTypeProfiles : Dictionary<int, SysDictionary<string>>
  {
    #region Constructors & Destructors
    /// <summary>
    /// Constructor
    /// </summary>
    public CompanyTypeProfiles() { }

    /// <summary>
    /// Peer Constructor
    /// </summary>
    /// <param name="peer"></param>
    public CompanyTypeProfiles([NotNull] CompanyTypeProfiles peer)
    {
      // Each inner set is rebuilt, so edits to the copy do not reach the peer; a null set for a
      // type stays null.
      foreach (var kvp in peer)
      {
        SysDictionary<string> skPeer = null;
        if (kvp.Value != null)
        {
          skPeer = new SysDictionary<string>();
          foreach (var value in kvp.Value)
            skPeer.Add(value);
        }
        Add(kvp.Key, skPeer);
      }
    } // Constructor
    #endregion

    #region Conversions
    /// <summary>
    /// ToString
    /// </summary>
    public override string ToString()
    {
      // Example: {3: [a, b], 7: null} becomes "3=a,b;7=", since a null set writes nothing after
      // the equals sign.
      return String.Join(";", this.Select(pair => String.Format("{0}={1}", pair.Key, pair.Value == null ? String.Empty : String.Join(",", pair.Value))).ToArray());
    } // ToString

    /// <summary>
    /// ToString()
    /// </summary>
    [CanBeNull]
    internal static string ToString([CanBeNull] CompanyTypeProfiles companyTypeProfiles)
    {
      // A null map passes through as null rather than an empty string.
      return companyTypeProfiles == null ? null : companyTypeProfiles.ToString();
    } // ToString

    /// <summary>
    /// FromString()
    /// </summary>
    [CanBeNull]
    internal static CompanyTypeProfiles FromString([CanBeNull] string text)
    {
      if (text == null)
        return null;
      var companyTypeProfiles = new CompanyTypeProfiles();
      // An empty text gives an empty, non-null map; only a null text gives null.
      if (text.Length == 0)
        return companyTypeProfiles;
      var parts = text.Split(';');
      foreach (var part in parts)
      {
        var kvpParts = part.Split('=');
        // Pieces without exactly one '=' or with a non-integer type are skipped, so
        // "3=a,b;bad;x=c" yields only type 3.
        if (kvpParts.Length != 2)
          continue;
        int companyType;
        if (!Int32.TryParse(kvpParts[0], out companyType))
          continue;
        SysDictionary<string> profiles;
        // A type seen twice is merged into one set, and AddIfNotExists drops repeated names, so
        // "3=a;3=a,b" gives 3: [a, b].
        if (!companyTypeProfiles.TryGetValue(companyType, out profiles))
        {
          profiles = new SysDictionary<string>();
          companyTypeProfiles.Add(companyType, profiles);
        }
        foreach (var item in kvpParts[1].Split(','))
          profiles.AddIfNotExists(item ?? "<null>");
      }
      return companyTypeProfiles;
    } // FromString
    #endregion

    #region Comparisons
    /// <summary>
    /// IsDifferent
    /// </summary>
    public static bool IsDifferent([CanBeNull] CompanyTypeProfiles a, [CanBeNull] CompanyTypeProfiles b)
    {
      // Two nulls count as equal; exactly one null counts as different.
      if (a == null || b == null)
        return a != b;
      if (ReferenceEquals(a,b))
        return false;
      // Equal counts plus every key of a being found in b means the key sets match, so only the
      // inner sets are left to compare.
      if (a.Count != b.Count)
        return true;
      foreach (var keyValue in a)
      {
        SysDictionary<string> v;
        if (!b.TryGetValue(keyValue.Key, out v))
          return true;
        if (SysDictionary<string>.IsDifferent(keyValue.Value, v))
          return true;
      }
      return false;
    } // IsDifferent
    #endregion
  } // CompanyTypeProfiles 
}
