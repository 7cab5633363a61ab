/*
 * Builds and caches the lists a formula calculator offers. One list holds the variable buttons:
 * room dimensions and roof totals, varying by metric or imperial units and by whether GLA is
 * available. The other holds the named formulas, each with localized text from RS. Both lists live
 * in static fields and are rebuilt only when Cultures.Current differs, ignoring case, from the
 * culture they were built under. IsValidFormula checks a name against a lookup built once from the
 * formula list, where each name is stored with a trailing colon.
 */
using System;
using Core.Data;
using static Core.Data.CalculatorData;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjPLShared
  {
  [ClassCertified (NoMonetaryCalculations = true)]
  public class Calculator
    {
    #region Variable buttons

    /// <summary>
    /// Cached button list; GetVarButtons hands out this same instance, so the SY adjustment made
    /// for one caller's unit mode is seen by every holder.
    /// </summary>
    private static VarButtons _varButtons;
    private static string _lastVBCulture;
    private static bool _lastVBIsMetric;
    /// <summary>
    /// Position the SY button takes in the imperial list, remembered so it can be reinserted there
    /// after a switch back from metric.
    /// </summary>
    private static int _lastVBSYBtnIdx;
    private static SysSortedList<string, bool> _validFormulas;

    /// <summary>
    /// On a cache hit the only adjustment made is adding or removing the SY button; every other
    /// button stays as it was built.
    /// </summary>
    public static VarButtons GetVarButtons (bool isMetric, bool IsAvailGLA)
      {
      // Use the cache?
      if (_varButtons != null && string.Compare (_lastVBCulture, Cultures.Current, StringComparison.CurrentCultureIgnoreCase) == 0)
        {
        // But do need to update for potential metric change
        if (isMetric != _lastVBIsMetric)
          {
          // Metric drops square yards; going back to imperial reinserts a fresh SY button at its
          // remembered index unless one is already present.
          if (isMetric)
            _varButtons.Remove (SquareYdButton);
          else
            {
            VarButton sy = SquareYdButton;
            if (!_varButtons.Contains (sy))
              _varButtons.Insert (_lastVBSYBtnIdx, sy);
            }
          }
        return _varButtons;
        }

      // Create new variable buttons
      _lastVBCulture = Cultures.Current;
      _lastVBIsMetric = isMetric;
      VarButtons vbs = new VarButtons();

      AddVar (vbs, "C", RS.DIM_DESC_C, ButtonType.Room);
      AddVar (vbs, "EPW", RS.DIM_DESC_EPW, ButtonType.Room);
      AddVar (vbs, "EW", RS.DIM_DESC_EW, ButtonType.Room);
      AddVar (vbs, "F", RS.DIM_DESC_F, ButtonType.Room);
      if (isMetric)
        AddVar (vbs, "FLM", RS.DIM_DESC_FLM, ButtonType.Room);
      else
        AddVar (vbs, "FLF", RS.DIM_DESC_FLF, ButtonType.Room);
      if (IsAvailGLA)
        AddVar (vbs, "GLA", RS.DIM_DESC_GLA, ButtonType.Room);
      AddVar (vbs, "HH", RS.DIM_DESC_HH, ButtonType.Room);
      AddVar (vbs, "IW", RS.DIM_DESC_IW, ButtonType.Room);
      AddVar (vbs, "LL", RS.DIM_DESC_LL, ButtonType.Room);
      AddVar (vbs, "LW", RS.DIM_DESC_LW, ButtonType.Room);
      // In metric mode "M2" is added twice, here as a Room button and again later as a Roof total.
      if (isMetric)
        AddVar (vbs, "M2", RS.DIM_DESC_M2, ButtonType.Room);
      AddVar (vbs, "PC", RS.DIM_DESC_PC, ButtonType.Room);
      AddVar (vbs, "PF", RS.DIM_DESC_PF, ButtonType.Room);
      if (isMetric)
        AddVar (vbs, "RSM", RS.DIM_DESC_RSM, ButtonType.Room);
      else
        AddVar (vbs, "RSF", RS.DIM_DESC_RSF, ButtonType.Room);
      if (!isMetric)
        AddVar (vbs, "RSQ", RS.DIM_DESC_RSQ, ButtonType.Room);
      AddVar (vbs, "SH", RS.DIM_DESC_SH, ButtonType.Room);
      AddVar (vbs, "SW", RS.DIM_DESC_SW, ButtonType.Room);
      // Records SY's slot before SY is added. With GLA unavailable, the fifteen room buttons from
      // C through SW come first in either unit mode, so the index is 15; with GLA it is 16.
      _lastVBSYBtnIdx = vbs.Count;
      if (!isMetric)
        vbs.Add (SquareYdButton);
      if (isMetric)
        AddVar (vbs, "TSM", RS.DIM_DESC_TSM, ButtonType.Room);
      else
        AddVar (vbs, "TSF", RS.DIM_DESC_TSF, ButtonType.Room);
      AddVar (vbs, "V", RS.DIM_DESC_V, ButtonType.Room);
      AddVar (vbs, "W", RS.DIM_DESC_W, ButtonType.Room);
      AddVar (vbs, "WC", RS.DIM_DESC_WC, ButtonType.Room);
      AddVar (vbs, "WW", RS.DIM_DESC_WW, ButtonType.Room);

      // Roof totals follow the room buttons: imperial gets SF and SQ, metric gets M2 in their
      // place, and both modes then get P, R, HIP and VAL.
      if (!isMetric)
        {
        AddVar (vbs, "SF", RS.IXRERIO_SURFACE_AREA, ButtonType.Roof);
        AddVar (vbs, "SQ", RS.NUMBER_OF_SQUARES, ButtonType.Roof);
        }
      else
        AddVar (vbs, "M2", RS.DIM_DESC_M2, ButtonType.Roof);
      AddVar (vbs, "P", RS.IXRERIO_TOTAL_PERIM_LEN, ButtonType.Roof);
      AddVar (vbs, "R", RS.TOTAL_RIDGE_LEN, ButtonType.Roof);
      AddVar (vbs, "HIP", RS.TOTAL_HIP_LEN, ButtonType.Roof);
      AddVar (vbs, "VAL", RS.TOTAL_VAL_LEN, ButtonType.Roof);

      _varButtons = vbs;
      return vbs;
      }

    private static void AddVar (VarButtons vbs, string var, string resStr, ButtonType buttonType)
      {
      vbs.Add (new VarButton (var, resStr, buttonType));
      }

    /// <summary>
    /// Each read builds a new instance, so Contains and Remove can match the cached button only
    /// through VarButton's own equality.
    /// </summary>
    private static VarButton SquareYdButton => new VarButton ("SY", RS.DIM_DESC_SY, ButtonType.Room);
    #endregion // Variable buttons

    #region Formulas

    private static Formulas _formulas;
    private static string _lastFormCulture;

    /// <summary>
    /// Uses the same culture-keyed caching as GetVarButtons, with no unit variant; the returned
    /// instance is shared by every caller until the culture changes.
    /// </summary>
    public static Formulas Formulas {
      get {
        // Use the cache?
        if (_formulas != null && string.Compare (_lastFormCulture, Cultures.Current,StringComparison.CurrentCultureIgnoreCase) == 0)
          return _formulas;

        // Create new formulas
        _lastFormCulture = Cultures.Current;
        Formulas fs = new Formulas();

        AddFormula (fs, "BF", RS.FRMLA_BF_DESC, RS.FRMLA_BF_INFO);
        AddFormula (fs, "CB", RS.FRMLA_CB_DESC, RS.FRMLA_CB_INFO);
        AddFormula (fs, "COL", RS.FRMLA_COL_DESC, RS.FRMLA_COL_INFO);
        AddFormula (fs, "DK", RS.FRMLA_DK_DESC, RS.FRMLA_DK_INFO);
        AddFormula (fs, "DRM", RS.FRMLA_DRM_DESC, RS.FRMLA_DRM_INFO);
        AddFormula (fs, "FTG", RS.FRMLA_FTG_DESC, RS.FRMLA_FTG_INFO);
        AddFormula (fs, "FW", RS.FRMLA_FW_DESC, RS.FRMLA_FW_INFO);
        AddFormula (fs, "GAMB", RS.FRMLA_GAMB_DESC, RS.FRMLA_GAMB_INFO);
        AddFormula (fs, "GRF", RS.FRMLA_GRF_DESC, RS.FRMLA_GRF_INFO);
        AddFormula (fs, "GRF2", RS.FRMLA_GRF2_DESC, RS.FRMLA_GRF2_INFO);
        AddFormula (fs, "GRFW", RS.FRMLA_GRFW_DESC, RS.FRMLA_GRFW_INFO);
        AddFormula (fs, "HFR", RS.FRMLA_HFR_DESC, RS.FRMLA_HFR_INFO);
        AddFormula (fs, "HFRT", RS.FRMLA_HFRT_DESC, RS.FRMLA_HFRT_INFO);
        AddFormula (fs, "HFTR", RS.FRMLA_HFTR_DESC, RS.FRMLA_HFTR_INFO);
        AddFormula (fs, "HRF", RS.FRMLA_HRF_DESC, RS.FRMLA_HRF_INFO);
        AddFormula (fs, "HRF2", RS.FRMLA_HRF2_DESC, RS.FRMLA_HRF2_INFO);
        AddFormula (fs, "HRFW", RS.FRMLA_HRFW_DESC, RS.FRMLA_HRFW_INFO);
        AddFormula (fs, "JSTBF", RS.FRMLA_JSTBF_DESC, RS.FRMLA_JSTBF_INFO);
        AddFormula (fs, "JSTLF", RS.FRMLA_JSTLF_DESC, RS.FRMLA_JSTLF_INFO);
        AddFormula (fs, "MANS", RS.FRMLA_MANS_DESC, RS.FRMLA_MANS_INFO);
        AddFormula (fs, "MASWALL", RS.FRMLA_MASWALL_DESC, RS.FRMLA_MASWALL_INFO);
        AddFormula (fs, "MONO", RS.FRMLA_MONO_DESC, RS.FRMLA_MONO_INFO);
        AddFormula (fs, "RCIR", RS.FRMLA_RCIR_DESC, RS.FRMLA_RCIR_INFO);
        AddFormula (fs, "RCON", RS.FRMLA_RCON_DESC, RS.FRMLA_RCON_INFO);
        AddFormula (fs, "SL", RS.FRMLA_SL_DESC, RS.FRMLA_SL_INFO);
        AddFormula (fs, "STB", RS.FRMLA_STB_DESC, RS.FRMLA_STB_INFO);
        AddFormula (fs, "STN", RS.FRMLA_STN_DESC, RS.FRMLA_STN_INFO);
        AddFormula (fs, "STP", RS.FRMLA_STP_DESC, RS.FRMLA_STP_INFO);
        AddFormula (fs, "TR", RS.FRMLA_TR_DESC, RS.FRMLA_TR_INFO);
        AddFormula (fs, "TRAY", RS.FRMLA_TRAY_DESC, RS.FRMLA_TRAY_INFO);
        AddFormula (fs, "TRCNCWAL", RS.FRMLA_TRCNCWAL_DESC, RS.FRMLA_TRCNCWAL_INFO);
        AddFormula (fs, "TRMASWAL", RS.FRMLA_TRMASWAL_DESC, RS.FRMLA_TRMASWAL_INFO);
        AddFormula (fs, "VRF", RS.FRMLA_VRF_DESC, RS.FRMLA_VRF_INFO);
        AddFormula (fs, "VRFT", RS.FRMLA_VRFT_DESC, RS.FRMLA_VRFT_INFO);

        _formulas = fs;
        return fs;
        }
      }
      
    private static void AddFormula (Formulas fs, string code, string desc, string info)
      {
      fs.Add (new Formula (code, desc, info));
      }

    /// <summary>
    /// Runs only while _validFormulas is null, so the lookup is not rebuilt when Formulas is
    /// regenerated for a new culture.
    /// </summary>
    private static void InitValidFormulas()
      {
      // Initializing only once is sufficient because the formulae are set for now and don't change.
      // Only for user defined periods do we need to dynamically check.
      if (_validFormulas == null)
        {
        _validFormulas = new SysSortedList<string, bool>();
        Formulas formulas = Formulas;
        foreach (Formula f in formulas)
          {
          // Keys carry a trailing colon; for example, formula BF is stored as "BF:".
          string r = f.Name + ":";
          _validFormulas.Add (r, true);
          }
        }
      }

    /// <summary>
    /// Callers must pass the name with its colon: "BF:" returns true, while "BF" returns false.
    /// </summary>
    public static bool IsValidFormula (string realFormula)
      {
      InitValidFormulas();
      return _validFormulas.ContainsKey (realFormula);
      }
    #endregion // Formulas
    }
  }
