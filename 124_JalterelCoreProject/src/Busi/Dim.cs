using System;

using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi
{
  public static class Dim
  {
    #region Variables

    private const int MAX_SUBROOM_NUM = 999;

    /// <summary>
    /// Built once when the class is first used. IsLegalVariable matches the upper-cased base
    /// against Var, so every Var must be upper case.
    /// </summary>
    public static VarStruct[] Vars = InitDimVars();

    public struct VarStruct
    {
      internal string NameRes
      {
        get;
        set;
      }
      public string Var
      {
        get;
        internal set;
      }
      public string Name
      {
        get
        {
          return GetDimStringName();
        }
      }

      /// <summary>
      /// Maps NameRes to a localized resource string. Any NameRes without a case here, such as
      /// DIM_NAME_HIP, DIM_NAME_VAL and DIM_NAME_M2, gives an empty Name.
      /// </summary>
      private string GetDimStringName()
      {
        switch (NameRes)
        {
          case "DIM_NAME_C":
            return ResourceStrings.Data.RS.DIM_NAME_C;

          case "DIM_NAME_F":
            return ResourceStrings.Data.RS.DIM_NAME_F;

          case "DIM_NAME_HH":
            return ResourceStrings.Data.RS.DIM_NAME_HH;

          case "DIM_NAME_LL":
            return ResourceStrings.Data.RS.DIM_NAME_LL;

          case "DIM_NAME_LW":
            return ResourceStrings.Data.RS.DIM_NAME_LW;

          case "DIM_NAME_P":
            return ResourceStrings.Data.RS.DIM_NAME_P;

          case "DIM_NAME_PC":
            return ResourceStrings.Data.RS.DIM_NAME_PC;

          case "DIM_NAME_PF":
            return ResourceStrings.Data.RS.DIM_NAME_PF;

          case "DIM_NAME_R":
            return ResourceStrings.Data.RS.DIM_NAME_R;

          case "DIM_NAME_SH":
            return ResourceStrings.Data.RS.DIM_NAME_SH;

          case "DIM_NAME_SQ":
            return ResourceStrings.Data.RS.DIM_NAME_SQ;

          case "DIM_NAME_SW":
            return ResourceStrings.Data.RS.DIM_NAME_SW;

          case "DIM_NAME_SY":
            return ResourceStrings.Data.RS.DIM_NAME_SY;

          case "DIM_NAME_V":
            return ResourceStrings.Data.RS.DIM_NAME_V;

          case "DIM_NAME_W":
            return ResourceStrings.Data.RS.DIM_NAME_W;

          case "DIM_NAME_WC":
            return ResourceStrings.Data.RS.DIM_NAME_WC;

          case "DIM_NAME_WW":
            return ResourceStrings.Data.RS.DIM_NAME_WW;

          default:
            return String.Empty;
        }
      }
    }

    #endregion

    private static VarStruct[] InitDimVars()
    {
      // The array size must equal the number of entries filled below, or the unfilled structs keep
      // a null Var and NameRes.
      VarStruct[] vars = new VarStruct[20];
      vars[0].Var = "WW";
      vars[0].NameRes = "DIM_NAME_WW";
      vars[1].Var = "WC";
      vars[1].NameRes = "DIM_NAME_WC";
      vars[2].Var = "W";
      vars[2].NameRes = "DIM_NAME_W";
      vars[3].Var = "SY";
      vars[3].NameRes = "DIM_NAME_SY";
      vars[4].Var = "SW";
      vars[4].NameRes = "DIM_NAME_SW";
      vars[5].Var = "PF";
      vars[5].NameRes = "DIM_NAME_PF";
      vars[6].Var = "PC";
      vars[6].NameRes = "DIM_NAME_PC";
      vars[7].Var = "LW";
      vars[7].NameRes = "DIM_NAME_LW";
      vars[8].Var = "LL";
      vars[8].NameRes = "DIM_NAME_LL";
      vars[9].Var = "HH";
      vars[9].NameRes = "DIM_NAME_HH";
      vars[10].Var = "SH";
      vars[10].NameRes = "DIM_NAME_SH";
      vars[11].Var = "F";
      vars[11].NameRes = "DIM_NAME_F";
      vars[12].Var = "C";
      vars[12].NameRes = "DIM_NAME_C";
      vars[13].Var = "P";
      vars[13].NameRes = "DIM_NAME_P";
      vars[14].Var = "V";
      vars[14].NameRes = "DIM_NAME_V";
      vars[15].Var = "SQ";
      vars[15].NameRes = "DIM_NAME_SQ";
      vars[16].Var = "R";
      vars[16].NameRes = "DIM_NAME_R";
      vars[17].Var = "HIP";
      vars[17].NameRes = "DIM_NAME_HIP";
      vars[18].Var = "VAL";
      vars[18].NameRes = "DIM_NAME_VAL";
      vars[19].Var = "M2";
      vars[19].NameRes = "DIM_NAME_M2";

      return vars;
    }

    public static bool IsLegalVariable(string var)
    {
      string sketchPart;
      string baseVar;
      int subroomNum;

      GetVariableBreakdown(var, out sketchPart, out baseVar, out subroomNum);

      // A number too large for Int32 stays in baseVar (e.g. "SQ99999999999"), so it matches no
      // entry and the method returns false.
      baseVar = baseVar.ToUpper();     // Match is always between upper-case versions of the sought and the target.
      int len = Vars.Length;
      for (int j = 0; j < len; j++)
      {
        if (baseVar == Vars[j].Var)
        {
          // A sub-room number above 999 makes the variable illegal. A missing number arrives as -1
          // and passes.
          if (subroomNum > MAX_SUBROOM_NUM)
            return false;
          return true; // legal variable
        }
      }
      return false;
    }
    /// <summary>
    /// Breaks apart DIM variable string to determine is subroom number is part of variable
    /// & sets subroom number.  Common usage if for finding Opening size of given subroom number.
    /// </summary>
    /// <param name="var">"SQ1"  or "Wall.SQ1" etc</param>
    /// <param name="subroomNum">ouput returns subroom number if part of variable "1"</param>
    /// <returns>true if subroom number exists in variable</returns>
    public static bool GetVariableSubroomNumber(string var, out int subroomNum)
    {
      subroomNum = 0;

      int i = var.IndexOf('.') + 1;
      int len = var.Length;
      // The scan starts after the first period, if any, and stops at the first non-letter, which
      // begins the text passed to Int32.TryParse.
      while ((i < len) && (Char.IsLetter(var[i]))) // find the end of the base variable.
        i++;
      // A variable made only of letters, or an empty one, has no sub-room number and subroomNum
      // stays 0.
      if (i == len)
        return false;

      return Int32.TryParse(var.Substring(i), out subroomNum);
    }
    /// <summary>
    /// A "base" variable is part of a variable that will not be modified
    /// by appending/removing the subroom number.
    /// </summary>
    /// <param name="var"></param>
    /// <returns></returns>
    public static string GetVariableBase(string var)
    {
      string varBase = "";
      // Keeps only the leading letters. "SQ12" gives "SQ", and a variable that starts with a
      // non-letter gives "".
      for (int i = 0, len = var.Length; (i < len) && (Char.IsLetter(var[i])); i++)
        varBase += var[i].ToString();

      return varBase;
    }
    /// <summary>
    /// Splits "sketch.baseNN" into its parts. Only the first period marks the sketch part, and
    /// sketchPart is null when there is no period.
    /// </summary>
    public static void GetVariableBreakdown(string var,
      out string sketchPart, out string baseVar, out int subroomNum)
    {
      int len = var.Length;
      int i;
      int periodIdx = var.IndexOf('.');
      if (periodIdx < 0)
      {
        sketchPart = null;
        i = 0;
      }
      else
      {
        sketchPart = var.Substring(0, periodIdx);
        i = periodIdx + 1;
      }
      baseVar = "";
      // The base runs up to the first digit, so "Wall.SQ12" gives sketchPart "Wall", baseVar "SQ"
      // and subroomNum 12.
      for (; i < len && !Char.IsDigit(var[i]); i++)
        baseVar += var[i];
      if (i == len)
      {
        // -1 means there is no sub-room number. AssembleVariableFromBreakdown uses it to leave the
        // number off.
        subroomNum = -1;
        return;
      }
      string strSubroomNum = var.Substring(i);
      // A suffix that won't parse, such as "SQ1A", is folded back into the base ("SQ1A") and the
      // number becomes -1.
      if (!Int32.TryParse(strSubroomNum, out subroomNum))
      {
        baseVar += strSubroomNum;
        subroomNum = -1;
        return;
      }
    }
    /// <summary>
    /// Reverses GetVariableBreakdown. A null sketchPart adds no period, and a negative subroomNum
    /// adds no digits, so "Wall.SQ12" rebuilds unchanged.
    /// </summary>
    public static string AssembleVariableFromBreakdown(string sketchPart,
      string baseVar, int subroomNum)
    {
      string var;
      if (sketchPart != null)
        var = sketchPart + '.';
      else
        var = "";
      var += baseVar;
      if (subroomNum >= 0)
        var += subroomNum.ToString();

      return var;
    }
  }

  /// <summary>
  /// Translations for <c>IDimMissingWallDoc</c>.
  /// </summary>
  public static class DimMissingWallDocTranslationExtensions
  {
    /// <summary>
    /// Gets the display text describing whether the opening goes to the floor, the ceiling, both or neither.
    /// </summary>
    /// <param name="doc">Doc to check - this is an <c>IDimMissingWallDoc</c> for expected usage.</param>
    /// <returns></returns>
    public static string GetOpensToText(this IDimMissingWallDoc doc)
    {
      // The combined case must be checked first, because either single-flag check would otherwise
      // match a door that opens to both.
      if (doc.OpensToCeil && doc.OpensToFloor)
      {
        return ResourceStrings.Data.RS.GOES_FLR_CEIL;
      }
      if (doc.OpensToFloor)
      {
        return ResourceStrings.Data.RS.GOES_FLR;
      }
      if (doc.OpensToCeil)
      {
        return ResourceStrings.Data.RS.GOES_CEIL;
      }

      // Reached only when the opening reaches neither the floor nor the ceiling.
      return ResourceStrings.Data.RS.GOES_NEITHER;
    }
  }
}
