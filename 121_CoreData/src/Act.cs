/*
 * Defines the fixed set of one-character activity codes and answers questions about them: whether
 * a code is legal, which other codes it includes, whether it can depreciate or is taxable, and
 * what its description is. A static table of ActivityInfo structs is built once from the
 * constants, and the lookup methods search it linearly. ActivityInfo holds the flags for each code
 * and maps its code to an RS text.
 */
using System;
using Core.Data.Res;
using Core.Sys;

namespace Core.Data
{
  [ClassCertified(NoMonetaryCalculations = true)]
  public static class Act
  {
    public const string Remove = "-";
    public const string Replace = "+";
    public const string Reset = "R";
    public const string RemoveAndReplace = "&";
    public const string Repair = "F";
    public const string MaterialOnly = "M";
    public const string InstallOnly = "I";

    public const string Default = Replace;

    [NotNull]
    public const string CategoryForRemove = "DMO";

    /// <summary>
    /// Built once during static initialization, and its order is the order seen through
    /// LegalActivityList and GetLegalActivitiesString.
    /// </summary>
    [NotNull]
    static readonly ActivityInfo[] _legalActs = InitActs();

    [NotNull]
    static ActivityInfo[] InitActs()
    {
      // ActivityInfo is a struct, so acts[imax].X writes into the array slot itself. imax advances
      // only after an entry's last flag is set, and the seven slots are filled in order, starting
      // with Replace.
      var imax = 0;

      var acts = new ActivityInfo[7];

      acts[imax].Act = Replace; imax++;
      acts[imax].Act = Remove; imax++;
      acts[imax].Act = Reset; imax++;
      acts[imax].Act = RemoveAndReplace;
      acts[imax].IsCalculated = true; imax++;
      acts[imax].Act = Repair;
      acts[imax].EstimateOnly = true; imax++;
      acts[imax].Act = MaterialOnly;
      acts[imax].IsCalculated = true; imax++;
      acts[imax].Act = InstallOnly;
      acts[imax].IsCalculated = true;

      return acts;
    }

    [NotNull]
    public static ActivityInfo[] LegalActivityList
    {
      // Hands out the shared array itself, not a copy.
      get { return _legalActs; }
    }

    /// <summary>
    /// Linear scan by exact, case-sensitive match. An unknown or null code throws rather than
    /// returning a default entry, and GetActivityDescription below does the same.
    /// </summary>
    public static ActivityInfo GetActivityInfo(string act)
    {
      var n = _legalActs.Length;
      for (var i = 0; i < n; i++)
      {
        if (_legalActs[i].Act == act)
          return _legalActs[i];
      }

      throw new Exception("ActivityInfo not found");
    }

    public static string GetActivityDescription(string act)
    {
      var n = _legalActs.Length;

      for (var i = 0; i < n; i++)
      {
        if (_legalActs[i].Act == act)
          return _legalActs[i].Desc;
      }

      throw new Exception("ActivityInfo not found");
    }

    /// <summary>
    /// Concatenates the codes in table order, which gives "+-R&amp;FMI".
    /// </summary>
    public static string GetLegalActivitiesString()
    {
      var s = string.Empty;

      foreach (var actInfo in _legalActs)
        s += actInfo.Act;

      return s;
    }

    public static bool IsStandard(string act)
    {
      return act == Remove
        || act == Replace
        || act == Reset
        || act == RemoveAndReplace
        || act == Repair
        || act == MaterialOnly
        || act == InstallOnly;
    }

    /// <summary>
    /// True when act equals compareToAct or is one of its parts. Replace contains MaterialOnly and
    /// InstallOnly, and RemoveAndReplace also contains Remove and Replace. For example,
    /// IsPartOf("&amp;", "-") is true but IsPartOf("+", "-") is false, and no other code has parts.
    /// </summary>
    public static bool IsPartOf(string compareToAct, string act)
    {
      if (compareToAct == act)
        return true;
      if (compareToAct == Replace)
        return act == MaterialOnly || act == InstallOnly;
      return compareToAct == RemoveAndReplace && (act == MaterialOnly || act == InstallOnly || act == Remove || act == Replace);
    }

    public static bool IsLegal(string act)
    {
      return IsStandard(act);
    }

    /// <summary>
    /// Only Reset is excluded, so null and unknown codes also return true.
    /// </summary>
    public static bool CanDepreciate(string act)
    {
      return act != Reset;
    }

    public static bool HasReplace(string act)
    {
      return act == Replace ||
             act == RemoveAndReplace;
    }

    /// <summary>
    /// RemoveAndReplace and Replace both map to Replace, and MaterialOnly maps to itself.
    /// </summary>
    public static string TaxableActivityWhenExcessTaxed(string act)
    {
      if (act == RemoveAndReplace || act == Replace)
      {
        return Replace;
      }
      if (act == MaterialOnly)
      {
        return MaterialOnly;
      }
      // NOTE: install only or anything else is not taxable
      return null;
    }
  }

  /// <summary>
  /// One record in the Act table. Its setters are internal, so only this assembly can change the
  /// flags.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public struct ActivityInfo
  {
    string    _act;
    bool      _isCalculated;
    bool      _referenceable;
    bool      _estimateOnly;

    public string Act
    {
      get { return _act; }
      internal set { _act = value; }
    }
    public string Desc
    {
      get {
        // A default-constructed struct has a null Act, so it yields an empty description.
        if (Act == null) return string.Empty;

        switch (Act)
        {
          case Data.Act.Replace: return RS.ACT_REPLACE;
          case Data.Act.Remove: return RS.ACT_REMOVE;
          case Data.Act.Reset: return RS.ACT_RESET;
          case Data.Act.RemoveAndReplace: return RS.ACT_REM_REP;
          case Data.Act.Repair: return RS.ACT_REPAIR;
          case Data.Act.MaterialOnly: return RS.ACT_MAT_ONLY;
          case Data.Act.InstallOnly: return RS.ACT_INST_ONLY;
          default: return string.Empty;
        }
      }
    }
    public bool IsCalculated
    {
      get { return _isCalculated; }
      internal set { _isCalculated = value; }
    }

    public bool Referenceable
    {
      get { return _referenceable; }
      internal set { _referenceable = value; }
    }

    public bool EstimateOnly
    {
      get { return _estimateOnly; }
      internal set { _estimateOnly = value; }
    }
  }
}
