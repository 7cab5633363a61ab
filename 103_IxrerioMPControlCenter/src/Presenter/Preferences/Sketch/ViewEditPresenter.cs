/*
 * Exposes the sketch view and editing preferences to a view by forwarding every bindable value to
 * the ViewEditModel held in the base class's _model. Setters write to the model only when the
 * value differs from the stored one, then report the change by property name through OnChange.
 * Doubles are compared with SysMath.AreEqual, strings with static Equals, and bools and nullable
 * ints with ==. Grid, snap, level, overlay and rendering settings are grouped into regions, while
 * limits, lists, spinner steps and visibility flags are read-only pass-throughs, and the presenter
 * holds no state of its own.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Sketch.Interface;
using Jalterel.Core.Project;
using Ixrerio.MP.ControlCenter.Data.Preferences.Sketch.ViewEdit;
using Ixrerio.MP.ControlCenter.Model.Preferences.Sketch;
using SketchDimensionUnit = Core.Sys.SketchDimensionUnit;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences.Sketch
{
  public class ViewEditPresenter : PreferencesPresenterBase<ViewEditChanged>
  {
    #region Private Properties
    /// <summary>
    /// Recovers the concrete model from _model; the constructor accepts only a ViewEditModel, so
    /// every forwarding member depends on this cast.
    /// </summary>
    private ViewEditModel VeModel => _model as ViewEditModel;
    #endregion Private Properties

    #region Properties
    #region Model Forwarding Properties
    /// <summary>
    /// Spinner unit and the small and large step sizes are read-only values taken straight from the
    /// model.
    /// </summary>
    public SketchDimensionUnit SpinnerUnit => VeModel.SpinnerUnit;
    public double SpinnerIncrement => VeModel.SpinnerIncrement;
    public double SpinnerLargeIncrement => VeModel.SpinnerLargeIncrement;
    public bool DisplayGrid
    {
      get { return VeModel.DisplayGrid; }
      set
      {
        if (VeModel.DisplayGrid == value)
          return;
        VeModel.DisplayGrid = value;
        OnChange(nameof(DisplayGrid));
      }
    }
    public double DisplayGridSize
    {
      get { return VeModel.DisplayGridSize; }
      set
      {
        // Grid size is compared with SysMath.AreEqual, so a value the helper treats as equal to
        // the stored one leaves the model untouched; MergeSnapSize, SnapGridSize and
        // ElevationLevel follow the same rule.
        if (Jalterel.Core.Calculations.SysMath.AreEqual(VeModel.DisplayGridSize, value))
          return;
        VeModel.DisplayGridSize = value;
        OnChange(nameof(DisplayGridSize));
      }
    }
    /// <summary>
    /// HandleSizes is a plain List&lt;string&gt; with no change events, and the matching selection
    /// below is held as a string rather than an index.
    /// </summary>
    public List<string> HandleSizes => VeModel.HandleSizes;
    /// <summary>
    /// Min and max bounds are forwarded for the view; no setter in this class clamps a value
    /// against them.
    /// </summary>
    public double MaxDisplayGridSize => VeModel.MaxDisplayGridSize;
    public double MinDisplayGridSize => VeModel.MinDisplayGridSize;
    public double MaxMergeSnapSize => VeModel.MaxMergeSnapSize;
    public double MinMergeSnapSize => VeModel.MinMergeSnapSize;
    public double MaxSnapGridSize => VeModel.MaxSnapGridSize;
    public double MinSnapGridSize => VeModel.MinSnapGridSize;
    public bool MergeSnap
    {
      get { return VeModel.MergeSnap; }
      set
      {
        if (VeModel.MergeSnap == value)
          return;
        VeModel.MergeSnap = value;
        OnChange(nameof(MergeSnap));
      }
    }
    public double MergeSnapSize
    {
      get { return VeModel.MergeSnapSize; }
      set
      {
        if (Jalterel.Core.Calculations.SysMath.AreEqual(VeModel.MergeSnapSize, value))
          return;
        VeModel.MergeSnapSize = value;
        OnChange(nameof(MergeSnapSize));
      }
    }
    public string SelectedHandleSize
    {
      get { return VeModel.SelectedHandleSize; }
      set
      {
        // Static Equals handles null on either side, so clearing the selection to null from a
        // non-null value is still written and reported.
        if (Equals(VeModel.SelectedHandleSize, value))
          return;
        VeModel.SelectedHandleSize = value;
        OnChange(nameof(SelectedHandleSize));
      }
    }
    public ObservableCollection<string> RotateModes => VeModel.RotateModes;
    /// <summary>
    /// The rotate mode is held as an int selection beside the RotateModes list; only the int is
    /// guarded and reported.
    /// </summary>
    public int SelectedRotateMode
    {
      get { return VeModel.SelectedRotateMode; }
      set
      {
        if (VeModel.SelectedRotateMode == value)
          return;
        VeModel.SelectedRotateMode = value;
        OnChange(nameof(SelectedRotateMode));
      }
    }
    public bool ShowScrollbar
    {
      get { return VeModel.ShowScrollbar; }
      set
      {
        if (VeModel.ShowScrollbar == value)
          return;
        VeModel.ShowScrollbar = value;
        OnChange(nameof(ShowScrollbar));
      }
    }
    public bool SnapGrid
    {
      get { return VeModel.SnapGrid; }
      set
      {
        if (VeModel.SnapGrid == value)
          return;
        VeModel.SnapGrid = value;
        OnChange(nameof(SnapGrid));
      }
    }
    public double SnapGridSize
    {
      get { return VeModel.SnapGridSize; }
      set
      {
        if (Jalterel.Core.Calculations.SysMath.AreEqual(VeModel.SnapGridSize, value))
          return;
        VeModel.SnapGridSize = value;
        OnChange(nameof(SnapGridSize));
      }
    }

    /// <summary>
    /// Same guard as the other switches: an unchanged value is neither written nor reported.
    /// </summary>
    public bool EnableDistoSketchIntegration
    {
      get { return VeModel.EnableDistoSketchIntegration; }
      set
      {
        if (VeModel.EnableDistoSketchIntegration == value)
          return;
        VeModel.EnableDistoSketchIntegration = value;
        OnChange(nameof(EnableDistoSketchIntegration));
      }
    }

    public bool IsGeocodeVisible => VeModel.IsGeocodeVisible;
    public bool IsHelpVisible => VeModel.IsHelpVisible;


    /// <summary>
    /// True when either flag is true; for example IsGeocodeVisible false and IsHelpVisible true
    /// gives true. It has no setter and no OnChange of its own, so it changes only when re-read.
    /// </summary>
    public bool IsAerialSketchCardVisible => IsGeocodeVisible || IsHelpVisible;

    /// <summary>
    /// A settable value distinct from the read-only IsHelpVisible; changing it does not report
    /// IsAerialSketchCardVisible.
    /// </summary>
    public bool ShowAerialSketchHelp
    {
      get { return VeModel.ShowAerialSketchHelp; }
      set
      {
        if (VeModel.ShowAerialSketchHelp == value)
          return;
        VeModel.ShowAerialSketchHelp = value;
        OnChange(nameof(ShowAerialSketchHelp));
      }
    }

    public bool UseGeoCodeDownloadAerialImages
    {
      get { return VeModel.UseGeoCodeDownloadAerialImages; }
      set
      {
        if (VeModel.UseGeoCodeDownloadAerialImages == value)
          return;
        VeModel.UseGeoCodeDownloadAerialImages = value;
        OnChange(nameof(UseGeoCodeDownloadAerialImages));
      }
    }

    #region Levels
    /// <summary>
    /// Level settings: two switches plus an elevation value whose limits come from the model.
    /// </summary>
    public bool AddExtLevel
    {
      get { return VeModel.AddExtLevel; }
      set
      {
        if (VeModel.AddExtLevel == value)
          return;
        VeModel.AddExtLevel = value;
        OnChange(nameof(AddExtLevel));
      }
    }
    public bool RoofIntersect
    {
      get { return VeModel.RoofIntersect; }
      set
      {
        if (VeModel.RoofIntersect == value)
          return;
        VeModel.RoofIntersect = value;
        OnChange(nameof(RoofIntersect));
      }
    }
    public double ElevationLevel
    {
      get { return VeModel.ElevationLevel; }
      set
      {
        if (Jalterel.Core.Calculations.SysMath.AreEqual(value, VeModel.ElevationLevel))
          return;
        VeModel.ElevationLevel = value;
        OnChange(nameof(ElevationLevel));
      }
    }
    /// <summary>
    /// Elevation limits are read-only; nothing in this class clamps ElevationLevel against them.
    /// </summary>
    public double MinLevelElevation => VeModel.MinLevelElevation;
    public double MaxLevelElevation => VeModel.MaxLevelElevation;
    #endregion Levels

    #region Visual Overlays
    /// <summary>
    /// Every overlay switch in this region follows the same guard: skip when unchanged, otherwise
    /// write the model and report the property by name.
    /// </summary>
    public bool DisplayValidation
    {
      get { return VeModel.DisplayValidation; }
      set
      {
        if (VeModel.DisplayValidation == value)
          return;
        VeModel.DisplayValidation = value;
        OnChange(nameof(DisplayValidation));
      }
    }
    public bool ShowAllMeasurements
    {
      get { return VeModel.ShowAllMeasurements; }
      set
      {
        if (VeModel.ShowAllMeasurements == value)
          return;
        VeModel.ShowAllMeasurements = value;
        OnChange(nameof(ShowAllMeasurements));
      }
    }
    public bool ShowAnnotations
    {
      get { return VeModel.ShowAnnotations; }
      set
      {
        if (VeModel.ShowAnnotations == value)
          return;
        VeModel.ShowAnnotations = value;
        OnChange(nameof(ShowAnnotations));
      }
    }
    public bool ShowBearingWall
    {
      get { return VeModel.ShowBearingWall; }
      set
      {
        if (VeModel.ShowBearingWall == value)
          return;
        VeModel.ShowBearingWall = value;
        OnChange(nameof(ShowBearingWall));
      }
    }
    public bool ShowCeilingSurfaces
    {
      get { return VeModel.ShowCeilingSurfaces; }
      set
      {
        if (VeModel.ShowCeilingSurfaces == value)
          return;
        VeModel.ShowCeilingSurfaces = value;
        OnChange(nameof(ShowCeilingSurfaces));
      }
    }
    public bool ShowFloorCoverings
    {
      get { return VeModel.ShowFloorCoverings; }
      set
      {
        if (VeModel.ShowFloorCoverings == value)
          return;
        VeModel.ShowFloorCoverings = value;
        OnChange(nameof(ShowFloorCoverings));
      }
    }
    public bool ShowFootings
    {
      get { return VeModel.ShowFootings; }
      set
      {
        if (VeModel.ShowFootings == value)
          return;
        VeModel.ShowFootings = value;
        OnChange(nameof(ShowFootings));
      }
    }
    public bool ShowFraming
    {
      get { return VeModel.ShowFraming; }
      set
      {
        if (VeModel.ShowFraming == value)
          return;
        VeModel.ShowFraming = value;
        OnChange(nameof(ShowFraming));
      }
    }
    public bool ShowGrid
    {
      get { return VeModel.ShowGrid; }
      set
      {
        if (VeModel.ShowGrid == value)
          return;
        VeModel.ShowGrid = value;
        OnChange(nameof(ShowGrid));
      }
    }
    /// <summary>
    /// ShowGrid, ShowGrid3D and DisplayGrid are three separate model values; setting one neither
    /// changes nor reports the others.
    /// </summary>
    public bool ShowGrid3D
    {
      get { return VeModel.ShowGrid3D; }
      set
      {
        if (VeModel.ShowGrid3D == value)
          return;
        VeModel.ShowGrid3D = value;
        OnChange(nameof(ShowGrid3D));
      }
    }
    /// <summary>
    /// Belongs to ViewEditModel and is separate from the ShowLabels exposed by the placement
    /// presenter.
    /// </summary>
    public bool ShowLabels
    {
      get { return VeModel.ShowLabels; }
      set
      {
        if (VeModel.ShowLabels == value)
          return;
        VeModel.ShowLabels = value;
        OnChange(nameof(ShowLabels));
      }
    }
    public bool ShowLegend
    {
      get { return VeModel.ShowLegend; }
      set
      {
        if (VeModel.ShowLegend == value)
          return;
        VeModel.ShowLegend = value;
        OnChange(nameof(ShowLegend));
      }
    }
    public bool ShowRoofAnnotation
    {
      get { return VeModel.ShowRoofAnnotation; }
      set
      {
        if (VeModel.ShowRoofAnnotation == value)
          return;
        VeModel.ShowRoofAnnotation = value;
        OnChange(nameof(ShowRoofAnnotation));
      }
    }
    public bool ShowRoofLocks
    {
      get { return VeModel.ShowRoofLocks; }
      set
      {
        if (VeModel.ShowRoofLocks == value)
          return;
        VeModel.ShowRoofLocks = value;
        OnChange(nameof(ShowRoofLocks));
      }
    }
    public bool ShowTipBox
    {
      get { return VeModel.ShowTipBox; }
      set
      {
        if (VeModel.ShowTipBox == value)
          return;
        VeModel.ShowTipBox = value;
        OnChange(nameof(ShowTipBox));
      }
    }
    public bool ShowUnderlay
    {
      get { return VeModel.ShowUnderlay; }
      set
      {
        if (VeModel.ShowUnderlay == value)
          return;
        VeModel.ShowUnderlay = value;
        OnChange(nameof(ShowUnderlay));
      }
    }
    #endregion Visual Overlays

    #region Visual Rendering
    public int? BaseFontSize
    {
      get { return VeModel.BaseFontSize; }
      set
      {
        // Nullable comparison: null equals null, and null against a number is unequal, so going
        // from 12 to null is written and reported.
        if (VeModel.BaseFontSize == value)
          return;
        VeModel.BaseFontSize = value;
        OnChange(nameof(BaseFontSize));
      }
    }
    public ObservableCollection<string> DetailLevels => VeModel.DetailLevels;
    public ObservableCollection<string> Labels => VeModel.Labels;
    /// <summary>
    /// Font size bounds are read-only and are not applied by the font size setters here.
    /// </summary>
    public int MaxBaseFont => VeModel.MaxBaseFont;
    public int MinBaseFont => VeModel.MinBaseFont;
    public int MaxMeasurementFont => VeModel.MaxMeasurementFont;
    public int MinMeasurementFont => VeModel.MinMeasurementFont;
    public int? MeasurementFontSize
    {
      get { return VeModel.MeasurementFontSize; }
      set
      {
        if (VeModel.MeasurementFontSize == value)
          return;
        VeModel.MeasurementFontSize = value;
        OnChange(nameof(MeasurementFontSize));
      }
    }
    public ObservableCollection<RoundingOpt> RoundingOptions => VeModel.RoundingOptions;
    public int SelectedDetailLevel
    {
      get { return VeModel.SelectedDetailLevel; }
      set
      {
        if (VeModel.SelectedDetailLevel == value)
          return;
        VeModel.SelectedDetailLevel = value;
        OnChange(nameof(SelectedDetailLevel));
      }
    }
    public int SelectedLabel
    {
      get { return VeModel.SelectedLabel; }
      set
      {
        if (VeModel.SelectedLabel == value)
          return;
        VeModel.SelectedLabel = value;
        OnChange(nameof(SelectedLabel));
      }
    }
    /// <summary>
    /// Measurement and roof rounding are separate int selections in the model, each guarded and
    /// reported on its own.
    /// </summary>
    public int SelectedMeasurementRounding
    {
      get { return VeModel.SelectedMeasurementRounding; }
      set
      {
        if (VeModel.SelectedMeasurementRounding == value)
          return;
        VeModel.SelectedMeasurementRounding = value;
        OnChange(nameof(SelectedMeasurementRounding));
      }
    }
    public int SelectedRoofRounding
    {
      get { return VeModel.SelectedRoofRounding; }
      set
      {
        if (VeModel.SelectedRoofRounding == value)
          return;
        VeModel.SelectedRoofRounding = value;
        OnChange(nameof(SelectedRoofRounding));
      }
    }
    /// <summary>
    /// A HashSet holds each size once, keeps no defined order and raises no change events.
    /// </summary>
    public HashSet<int> SuggestedFontSizes => VeModel.SuggestedFontSizes;
    #endregion Visual Rendering
    #endregion Model Forwarding Properties
    #endregion Properties

    #region Constructors
    /// <summary>
    /// Only hands the model to the base; the presenter has no fields, so every value lives in the
    /// model.
    /// </summary>
    public ViewEditPresenter(ViewEditModel model) : base(model)
    {
    }
    #endregion Constructors
  }
}
