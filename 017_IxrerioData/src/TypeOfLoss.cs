/*
 * Classifies type-of-loss codes into three groups by exact string match; CodeAffectsRoof builds on
 * the wind/hail check and adds further codes.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data
{
  /// <summary>
  /// This class gives function methods that simply check the SYS.TOL codes
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public static class TypeOfLoss
  {
    #region public methods
    /// <summary>
    /// string.Equals compares ordinally and is case-sensitive, so null, lowercase or padded codes
    /// return false.
    /// </summary>
    public static bool CodeIsWaterType(string code)
    {
      return
        string.Equals(code, "DRAIN BCK") ||
        string.Equals(code, "FLOOD") ||
        string.Equals(code, "SEWAGE") ||
        string.Equals(code, "WATER") ||
        string.Equals(code, "WATER WEATHER") ||
        string.Equals(code, "WATER PLUM");
    }

    public static bool CodeIsWindHail(string code)
    {
      return 
        string.Equals(code, "WIND") ||
        string.Equals(code, "HAIL") ||
        string.Equals(code, "WIND/HAIL");
    }

    /// <summary>
    /// Wind and hail codes count as affecting the roof; the water-type codes do not.
    /// </summary>
    public static bool CodeAffectsRoof(string code)
    {
      return 
            CodeIsWindHail(code) 
        ||  string.Equals(code, "EARTHQUAKE")
        ||  string.Equals(code, "FIRE")
        ||  string.Equals(code, "HURRICANE")
        ||  string.Equals(code, "LIGHTNING")
        ||  string.Equals(code, "TORNADO");
    }
    #endregion
  }
}
