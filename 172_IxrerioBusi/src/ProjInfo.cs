/*
 * Holds a project's codes, type and valuation data as a plain value, with a lookup that steps to
 * the neighbouring entry in an array of them.
 */
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi
{
  public struct ProjInfo
  {
    public string _projCode;
    public string _profileCode;
    public ProjectType _projType;
    public ValuationType _valType;
    public string _valuationId;

    public ProjInfo(string projectCode, string profileCode, ProjectType type, ValuationType valType, string valuationId)
    {
      _projCode = projectCode;
      _profileCode = profileCode;
      _projType = type;
      _valType = valType;
      _valuationId = valuationId;
    }

    public ProjInfo(string projectCode, string profileCode, ProjectType type)
      : this(projectCode, profileCode, type, (ValuationType)(-1), string.Empty) //keeping an arrow in the 'quiver'.
    {
    }

    /// <summary>
    /// Returns the entry after (down) or before the one whose code equals projCode. With codes A,
    /// B, C: "B" down gives C and up gives A, while "C" down gives false. An unknown code gives the
    /// first entry going down and the last going up; an empty array gives false.
    /// </summary>
    public static bool GetProjInfo(ProjInfo[] projects, string projCode, bool down, out ProjInfo info)
    {
      int i = 0;
      bool found = false;

      for (; i < projects.Length; i++)
      {
        if (projects[i]._projCode == projCode)
        {
          found = true;
          break;
        }
      }

      if (!found)
      {
        if (down)
          i = -1;
      }

      if (down && (i + 1) < projects.Length)
      {
        info = projects[++i];
      }
      else if (!down && (i - 1) > -1)
      {
        info = projects[--i];
      }
      else
      {
        info = new ProjInfo();
        return false;
      }

      return true;
    }

    /// <summary>
    /// Compares both types and both codes; the valuation id is not compared.
    /// </summary>
    public bool IsSameAs(ProjInfo other)
    {
      return _valType == other._valType && _projType == other._projType && (_projCode == null && other._projCode == null || _projCode == other._projCode) &&
        (_profileCode == null && other._profileCode == null || _profileCode == other._profileCode);
    }
  }
}
