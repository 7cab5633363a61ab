/*
 * Edits a vaulted ceiling tie-in formula object through bindable properties. The constructor
 * copies the formula's stored values into the properties, multiplying the lengths by 1524 and
 * passing most values through SysMath.KeepInRange with the limits in FormulaVRFTProperties.
 * SaveFormulaValues writes the values back, dividing the same lengths by 1524. Every property
 * setter calls OnChange, so a load sends one notification per property. OnFocusChanged swaps the
 * status text and help picture to match the field in focus, and ValidateFormula reports no errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula {
  public class FormulaVaultedCeilingTieInController : FormulaBusinessController<FormulaVRFT> {
    public FormulaVaultedCeilingTieInController(
      [NotNull] FormulaVRFT formula
    ) : base( formula ) {
      // Loading here means a freshly built controller already holds the formula's values and shows
      // the default picture.
      LoadFormulaValues(  );
    }

    /// <summary>
    /// These picture names are passed to GetImageString. The default one is shown after loading and
    /// for fields without a picture of their own: Name, Slope and DoubledRafterCount.
    /// </summary>
    private const string VAULTED_CEILING_TIE_IN = "VaultedCeilingTieIn_Default.png";
    private const string VAULTED_CEILING_TIE_IN_FASCIA_LENGTH = "VaultedCeilingTieIn_FasciaLength.png";
    private const string VAULTED_CEILING_TIE_IN_RAFTER_CENTERS = "VaultedCeilingTieIn_RafterCenters.png";
    private const string VAULTED_CEILING_TIE_IN_RAFTER_WIDTH = "VaultedCeilingTieIn_RafterWidth.png";
    private const string VAULTED_CEILING_TIE_IN_RISE = "VaultedCeilingTieIn_Rise.png";
    private const string VAULTED_CEILING_TIE_IN_ROOF_WIDTH = "VaultedCeilingTieIn_RoofWidth.png";

    [NotNull]
    public override string Title {
      get { return RS.FRMLA_VRFT_DESC; }
    }

    #region Data Members

    /// <summary>
    /// This value is held as the stored formula value times 1524. It is changed only through the
    /// property, so listeners are notified.
    /// </summary>
    private double _roofWidth = 0.0;
    public double RoofWidth {
      get { return _roofWidth; }
      set {
        _roofWidth = value;
        OnChange( ( ) => RoofWidth );
      }
    }
    /// <summary>
    /// These are the choices offered for rafter width, taken from the shared static size
    /// collection.
    /// </summary>
    [NotNull]
    public IEnumerable<KeyValuePair<string, double>> RafterWidthSelectionItems { get { return FormulaStaticSizeCollections.StandardRafterWidths; } }

    private double _rafterWidth = 0.0;
    public double RafterWidth {
      get { return _rafterWidth; }
      set {
        _rafterWidth = value;
        OnChange( ( ) => RafterWidth );
      }
    }
    [NotNull]
    public IEnumerable<KeyValuePair<string, double>> RafterCentersSelectionItems { get { return FormulaStaticSizeCollections.StandardRafterCenters; } }

    private double _rafterCenters = 0.0;
    public double RafterCenters {
      get { return _rafterCenters; }
      set {
        _rafterCenters = value;
        OnChange( ( ) => RafterCenters );
      }
    }

    private double _fasciaLength = 0.0;
    public double FasciaLength {
      get { return _fasciaLength; }
      set {
        _fasciaLength = value;
        OnChange( ( ) => FasciaLength );
      }
    }

    private double _rise = 0.0;
    public double Rise {
      get { return _rise; }
      set {
        _rise = value;
        OnChange( ( ) => Rise );
      }
    }

    /// <summary>
    /// Unlike the length fields, Slope and DoubledRafterCount are copied without the 1524 factor,
    /// both on load and on save.
    /// </summary>
    private double _slope = 0.0;
    public double Slope {
      get { return _slope; }
      set {
        _slope = value;
        OnChange( ( ) => Slope );
      }
    }

    private double _doubledRafterCount = 0.0;
    public double DoubledRafterCount {
      get { return _doubledRafterCount; }
      set {
        _doubledRafterCount = value;
        OnChange( ( ) => DoubledRafterCount );
      }
    }

    #endregion

    /// <summary>
    /// Maps the focused control's name to a status string and a picture. A name not listed leaves
    /// Status and Image as they were.
    /// </summary>
    public override void OnFocusChanged( [NotNull] string focusedControl ) {

      switch( focusedControl ) {
        case "Name":
          this.Status = RS.PROJCALCFORMULA_UI_NAME;
          this.Image = GetImageString( VAULTED_CEILING_TIE_IN );
          break;
        case "RoofWidth":
          this.Status = RS.PROJCALCFORMULA_UI_VRFT_WIDTH;
          this.Image = GetImageString( VAULTED_CEILING_TIE_IN_ROOF_WIDTH );
          break;
        case "RafterWidth":
          this.Status = RS.PROJCALCFORMULA_UI_VRFT_RAFTER_WIDTH;
          this.Image = GetImageString( VAULTED_CEILING_TIE_IN_RAFTER_WIDTH );
          break;
        case "RafterCenters":
          this.Status = RS.PROJCALCFORMULA_UI_VRFT_RAFTER_CENTER;
          this.Image = GetImageString( VAULTED_CEILING_TIE_IN_RAFTER_CENTERS );
          break;
        case "FasciaLength":
          this.Status = RS.PROJCALCFORMULA_UI_VRFT_LENGTH;
          this.Image = GetImageString( VAULTED_CEILING_TIE_IN_FASCIA_LENGTH );
          break;
        case "Rise":
          this.Status = RS.PROJCALCFORMULA_UI_VRFT_RISE;
          this.Image = GetImageString( VAULTED_CEILING_TIE_IN_RISE );
          break;
        case "Slope":
          this.Status = RS.PROJCALCFORMULA_UI_VRFT_SLOPE;
          this.Image = GetImageString( VAULTED_CEILING_TIE_IN );
          break;
        case "DoubledRafterCount":
          this.Status = RS.PROJCALCFORMULA_UI_VRFT_COUNT;
          this.Image = GetImageString( VAULTED_CEILING_TIE_IN );
          break;
      }
    }

    [NotNull]
    protected override IEnumerable<string> ValidateFormula( ) {
      // Returns an empty sequence, so no validation message is produced for this formula.
      yield break;
    }

    private void LoadFormulaValues( ) {

      // Each stored length is multiplied by 1524 and then given to SysMath.KeepInRange with its
      // min and max properties. For example, a stored roof width of 2 gives 3048 before the range
      // is applied.
      this.RoofWidth = SysMath.KeepInRange(
        _formula.RoofWidth * 1524,
        FormulaVRFTProperties.MinRoofWidthProperty,
        FormulaVRFTProperties.MaxRoofWidthProperty
      );
      // Rafter width and rafter centers are scaled but not range-limited, so whatever the formula
      // holds reaches the property unchanged apart from the factor.
      this.RafterWidth = _formula.RafterWidth * 1524;
      this.RafterCenters = _formula.RafterCenter * 1524;
      this.FasciaLength = SysMath.KeepInRange(
        _formula.FasciaLength * 1524,
        FormulaVRFTProperties.MinFasciaLengthProperty,
        FormulaVRFTProperties.MaxFasciaLengthProperty
      );
      this.Rise = SysMath.KeepInRange(
        _formula.Rise * 1524,
        FormulaVRFTProperties.MinRiseProperty,
        FormulaVRFTProperties.MaxRiseProperty
      );
      this.Slope = SysMath.KeepInRange(
        _formula.Slope,
        FormulaVRFTProperties.MinSlopeProperty,
        FormulaVRFTProperties.MaxSlopeProperty
      );
      this.DoubledRafterCount = SysMath.KeepInRange(
        _formula.Count,
        FormulaVRFTProperties.MinDoubledRafterCountProperty,
        FormulaVRFTProperties.MaxDoubledRafterCountProperty
      );

      // Loading ends on the default picture, whatever the setters above triggered.
      this.Image = GetImageString( VAULTED_CEILING_TIE_IN );
    }

    protected override void SaveFormulaValues( ) {

      // This reverses LoadFormulaValues: the five lengths are divided by 1524, so a RoofWidth of
      // 3048 is saved as 2. A value that KeepInRange changed on load is saved as changed.
      _formula.RoofWidth = this.RoofWidth / 1524;
      _formula.RafterWidth = this.RafterWidth / 1524;
      _formula.RafterCenter = this.RafterCenters / 1524;
      _formula.FasciaLength = this.FasciaLength / 1524;
      _formula.Rise = this.Rise / 1524;
      _formula.Slope = this.Slope;
      _formula.Count = this.DoubledRafterCount;

    }
  }
}
