/*
 * Holds per-user settings of the sketch program on top of the document-level settings it inherits:
 * display toggles, font sizes, measurement rounding steps, report layout, recent templates and
 * upload credentials. Most settings are a plain backing field behind a property tagged with
 * PersistAs, which names the key the value is stored under. Set and the copy constructor move
 * values over from another instance. Static helpers turn option enums into UI text and build the
 * lists of rounding choices. The explicit IUserPreferences members at the end add no state; they
 * read and write the inherited DocumentPreferences properties.
 */
using System;
using System.Collections.Generic;

using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

using Sketch.Data.Res;
using Sketch.Interface.Extras;

namespace Sketch.Interface
{
  /// <summary>
  /// Extends DocumentPreferences with user-level options; the grid, snap, wall, stair, door, window
  /// and fill settings that IUserPreferences asks for live in the base class and are only forwarded
  /// here.
  /// </summary>
  public class UserPreferences : DocumentPreferences, IUserPreferences
  {

    /// <summary>
    /// The PersistAs string and the property name often differ, e.g. EnableDistoIntegration for
    /// DistoIntegration, EnableShowAllMsr for ShowAllMeasurements and MeasureFontSize for
    /// MsrFontSize, so search by the attribute string when tracing a stored key.
    /// </summary>
    [PersistAs("EditHandleSize")]
    public Int32 EditHandleSize
    {
      get { return _editHandleSize; }
      set { _editHandleSize = value; }
    }

    [PersistAs("RotateMode")]
    public Int32 RotateMode
    {
      get { return _rotateMode; }
      set { _rotateMode = value; }
    }

    /// <summary>
    /// Unlike most numeric settings, this value is copied by neither Set nor the copy constructor,
    /// so a copy keeps its own value.
    /// </summary>
    [PersistAs("VoiceConfidence")]
    public Int32 VoiceConfidence
    {
      get { return _voiceConfidence; }
      set { _voiceConfidence = value; }
    }

    [PersistAs("EnableSoftwareRendering")]
    public Boolean SoftwareRendering
    {
      get { return _softwareRendering; }
      set { _softwareRendering = value; }
    }

    [PersistAs("EnableDistoIntegration")]
    public Boolean DistoIntegration
    {
      get { return _enableDistoIntegration; }
      set { _enableDistoIntegration = value; }
    }

    [PersistAs("EnableAudio")]
    public Boolean EnableAudio
    {
      get { return _enableAudio; }
      set { _enableAudio = value; }
    }

    /// <summary>
    /// The backing field is spelled _TabletMode with a capital T, unlike the other fields.
    /// </summary>
    [PersistAs("TabletMode")]
    public Boolean TabletMode
    {
      get { return _TabletMode; }
      set { _TabletMode = value; }
    }

    [PersistAs("EnableShowAllMsr")]
    public Boolean ShowAllMeasurements
    {
      get { return _showAllMeasurements; }
      set { _showAllMeasurements = value; }
    }

    [PersistAs("EnableCeilingSurfaces")]
    public Boolean CeilingSurfaces
    {
      get { return _ceilingSurfaces; }
      set { _ceilingSurfaces = value; }
    }

    [PersistAs("EnableUnderlay")]
    public Boolean Underlay
    {
      get { return _underlay; }
      set { _underlay = value; }
    }

    [PersistAs("RoofAnnotation")]
    public Boolean RoofAnnotation
    {
      get { return _roofAnnotation; }
      set { _roofAnnotation = value; }
    }

    /// <summary>
    /// Stored in the field _locks; the separate roof lock setting below uses _showRoofLocks.
    /// </summary>
    [PersistAs("ShowLockSymbol")]
    public Boolean ShowLockSymbol
    {
      get { return _locks; }
      set { _locks = value; }
    }

    [PersistAs("Footings")]
    public Boolean Footings
    {
      get { return _footings; }
      set { _footings = value; }
    }

    [PersistAs("Legend")]
    public Boolean Legend
    {
      get { return _legend; }
      set { _legend = value; }
    }

    [PersistAs("Framing")]
    public Boolean Framing
    {
      get { return _framing; }
      set { _framing = value; }
    }

    [PersistAs("Flooring")]
    public Boolean Flooring
    {
      get { return _flooring; }
      set { _flooring = value; }
    }

    [PersistAs("Labels")]
    public Boolean Labels
    {
      get { return _labels; }
      set { _labels = value; }
    }

    /// <summary>
    /// This and the next three settings are copied by the copy constructor but not by Set.
    /// </summary>
    [PersistAs("ShowRoofLocks")]
    public Boolean ShowRoofLocks
    {
      get { return _showRoofLocks; }
      set { _showRoofLocks = value; }
    }

    [PersistAs("ShowBearingWall")]
    public Boolean ShowBearingWall
    {
      get { return _showBearingWall; }
      set { _showBearingWall = value; }
    }

    [PersistAs("ShowAnnotations")]
    public Boolean ShowAnnotations
    {
      get { return _showAnnotation; }
      set { _showAnnotation = value; }
    }

    [PersistAs("ShowTipBox")]
    public Boolean ShowTipBox
    {
      get { return _showTipbox; }
      set { _showTipbox = value; }
    }

    /// <summary>
    /// With no initializer the backing field starts at the enum's zero value; GetOptionTxt turns a
    /// value into display text.
    /// </summary>
    [PersistAs("ViewDetail")]
    public ViewDetailOption ViewDetail
    {
      get { return _viewDetail; }
      set { _viewDetail = value; }
    }

    [PersistAs("SubroomLabels")]
    public SubroomLabelOption SubroomLabels
    {
      get { return _subroomLabels; }
      set { _subroomLabels = value; }
    }

    /// <summary>
    /// Font sizes and rounding steps have no initializers here, so a new instance holds 0 until
    /// they are assigned.
    /// </summary>
    [PersistAs("BaseFontSize")]
    public Int32 BaseFontSize
    {
      get { return _baseFontSize; }
      set { _baseFontSize = value; }
    }

    [PersistAs("MeasureFontSize")]
    public Int32 MsrFontSize
    {
      get { return _msrFontSize; }
      set { _msrFontSize = value; }
    }

    [PersistAs("RoofMsrRounding")]
    public Double RoofMsrRounding
    {
      get { return _roofMsrRounding; }
      set { _roofMsrRounding = value; }
    }

    [PersistAs("MsrRounding")]
    public Double MsrRounding
    {
      get { return _msrRounding; }
      set { _msrRounding = value; }
    }

    [PersistAs("ReportBaseFontSize")]
    public Int32 ReportBaseFontSize
    {
      get { return _reportBaseFontSize; }
      set { _reportBaseFontSize = value; }
    }

    [PersistAs("ReportMsrFontSize")]
    public Int32 ReportMsrFontSize
    {
      get { return _reportMsrFontSize; }
      set { _reportMsrFontSize = value; }
    }

    [PersistAs("ReportOrientLandscape")]
    public Boolean ReportOrientLandscape
    {
      get { return _reportOrientLandscape; }
      set { _reportOrientLandscape = value; }
    }

    /// <summary>
    /// The getter hands out the stored array itself, not a copy, so element changes made by a
    /// caller show up in this instance.
    /// </summary>
    [PersistAs("RecentTemplates")]
    public String[] RecentTemplates
    {
      get { return _recentTemplates; }
      set { _recentTemplates = value; }
    }

    [PersistAs("UploadUserName")]
    public String UploadUserName
    {
      get { return _uploadUserName; }
      set { _uploadUserName = value; }
    }

    [PersistAs("UploadToken")]
    public String UploadToken
    {
      get { return _uploadToken; }
      set { _uploadToken = value; }
    }

    /// <summary>
    /// Write-only: any value assigned under the persisted name UploadPassword is forwarded to
    /// UploadToken, and the property has no field or getter of its own.
    /// </summary>
    [PersistAs("UploadPassword")]  // Deprecated.
    public String UploadTokenDepr
    {
      set { UploadToken = value; }
    }


    /// <summary>
    /// Instance forwarders to the static helpers below, for callers that hold an object rather than
    /// the type.
    /// </summary>
    public String GetOptionTxt(ViewDetailOption opt)
    {
      return GetOptionText(opt);
    }

    public String GetOptionTxt(SubroomLabelOption opt)
    {
      return GetOptionText(opt);
    }

    /// <summary>
    /// Forwards both flags unchanged to GetMeasurementRoundingOptions.
    /// </summary>
    public List<RoundingOpt> GetMeasurementRoundingOpts(Boolean metric, Boolean allowRoundToFoot)
    {
      return GetMeasurementRoundingOptions(metric, allowRoundToFoot);
    }


    /// <summary>
    /// Leaves every field at its initializer or default: booleans false, numbers 0, enums at their
    /// zero value, and the string and array fields null.
    /// </summary>
    public UserPreferences() { }

    /// <summary>
    /// Copies only the base settings plus the display toggles listed below; all other fields of the
    /// new instance, such as fonts, rounding and upload settings, start at their defaults.
    /// </summary>
    public UserPreferences(UserPreferences prefs) : base(prefs)
    {
      ShowAllMeasurements = prefs.ShowAllMeasurements;
      CeilingSurfaces = prefs.CeilingSurfaces;
      Underlay = prefs.Underlay;
      RoofAnnotation = prefs.RoofAnnotation;
      ShowLockSymbol = prefs.ShowLockSymbol;

      Footings = prefs.Footings;
      Legend = prefs.Legend;
      Framing = prefs.Framing;
      Flooring = prefs.Flooring;
      Labels = prefs.Labels;
      ShowRoofLocks = prefs.ShowRoofLocks;
      ShowBearingWall = prefs.ShowBearingWall;
      ShowAnnotations = prefs.ShowAnnotations;
      ShowTipBox = prefs.ShowTipBox;
    }

    /// <summary>
    /// Copies this class's fields from prefs, then lets the base class copy its own; prefs must be
    /// a UserPreferences, or the cast throws InvalidCastException before anything is changed.
    /// </summary>
    public override void Set(Preferences prefs)
    {
      UserPreferences p = (UserPreferences)prefs;

      _editHandleSize = p._editHandleSize;
      _rotateMode = p._rotateMode;
      _softwareRendering = p._softwareRendering;
      _enableDistoIntegration = p._enableDistoIntegration;
      _enableAudio = p._enableAudio;
      _TabletMode = p._TabletMode;
      _showAllMeasurements = p._showAllMeasurements;
      _ceilingSurfaces = p._ceilingSurfaces;
      _underlay = p._underlay;
      _roofAnnotation = p._roofAnnotation;
      _locks = p._locks;
      _viewDetail = p._viewDetail;
      _subroomLabels = p._subroomLabels;
      _baseFontSize = p._baseFontSize;
      _msrFontSize = p._msrFontSize;
      _roofMsrRounding = p._roofMsrRounding;
      _msrRounding = p._msrRounding;

      _footings = p._footings;
      _legend = p._legend;
      _framing = p._framing;
      _flooring = p._flooring;
      _labels = p._labels;

      // A destination array is made, sized to the source, only when this instance has none; an
      // existing array is reused whatever its length.
      if (_recentTemplates == null)
      {
        _recentTemplates = new String[p._recentTemplates.Length];
      }

      // Copies exactly the first five entries by position, writing into the array this instance
      // already holds rather than replacing it.
      Array.Copy(p._recentTemplates, _recentTemplates, 5);

      _uploadUserName = p._uploadUserName;
      _uploadToken = p._uploadToken;
      _reportBaseFontSize = p._reportBaseFontSize;
      _reportMsrFontSize = p._reportMsrFontSize;
      _reportOrientLandscape = p._reportOrientLandscape;

      // The base-class settings are copied after all fields of this class.
      base.Set(prefs);
    }

    /// <summary>
    /// Initializers below are explicit false or 0, the same values the fields would get without
    /// them.
    /// </summary>
    private Boolean _ceilingSurfaces = false;
    private Boolean _showAllMeasurements = false;
    private Boolean _underlay = false;

    private Boolean _softwareRendering = false;
    private Boolean _enableDistoIntegration = false;
    private Boolean _enableAudio = false;
    private Boolean _TabletMode = false;
    private Boolean _roofAnnotation = false;

    private Boolean _locks = false;
    /// <summary>
    /// No initializer, so it starts at the enum's zero value.
    /// </summary>
    private SubroomLabelOption _subroomLabels;

    private Boolean _footings = false;
    private Boolean _legend = false;
    private Boolean _framing = false;
    private Boolean _flooring = false;
    private Boolean _labels = false;

    private Boolean _showRoofLocks = false;
    private Boolean _showBearingWall = false;
    private Boolean _showAnnotation = false;
    private Boolean _showTipbox = false;

    private ViewDetailOption _viewDetail;
    private Int32 _baseFontSize;
    private Int32 _msrFontSize;
    private Double _roofMsrRounding;
    private Double _msrRounding;
    private Int32 _editHandleSize;
    private Int32 _rotateMode = 0;
    private Int32 _voiceConfidence;

    /// <summary>
    /// Null until set through RecentTemplates or created in Set.
    /// </summary>
    private String[] _recentTemplates;
    private String _uploadUserName;
    private String _uploadToken;

    private Int32 _reportBaseFontSize;
    private Int32 _reportMsrFontSize;
    private Boolean _reportOrientLandscape = false;

    /// <summary>
    /// UiNameUtils.GetUiName has an overload for each option enum; these two helpers only pick the
    /// one that matches the argument.
    /// </summary>
    public static String GetOptionText(SubroomLabelOption opt)
    {
      return UiNameUtils.GetUiName(opt);
    }

    public static String GetOptionText(ViewDetailOption opt)
    {
      return UiNameUtils.GetUiName(opt);
    }

    /// <summary>
    /// Builds one RoundingOpt per value of the metric or imperial rounding enum, in the order
    /// EnumHelper.GetValues returns them; each option holds the display text, the rounding size as
    /// a Double, and the enum value cast to Int32.
    /// </summary>
    public static List<RoundingOpt> GetMeasurementRoundingOptions(Boolean metric, Boolean allowRoundToFoot)
    {
      List<RoundingOpt> opts = new List<RoundingOpt>();

      // Metric and imperial lists come from different enums, so the Int32 stored in an option
      // means something different depending on the metric flag.
      if (metric)
      {
        foreach (SktMetricRounding r in EnumHelper.GetValues(typeof(SktMetricRounding)))
        {
          // The label is built from this value divided by 5000.0, while the option keeps the
          // undivided value.
          Double value = SktUnitConvert.GetSKUFromMetricRounding(r);
          RoundingOpt o = new RoundingOpt(SktUnitConvert.MakeMetersString(value / 5000.0, r),
                                          value, (Int32)r);
          opts.Add(o);
        }

      }
      else
      {
        foreach (SktInchRoundingEnum r in EnumHelper.GetValues(typeof(SktInchRoundingEnum)))
        {
          // Every imperial value is listed except Foot, which is added only when allowRoundToFoot
          // is true; with it false the list is one entry shorter.
          if (allowRoundToFoot || r != SktInchRoundingEnum.Foot)
          {
            Double value = SktUnitConvert.GetSKUFromRounding(r);
            // The label is formatted as inches of a coordinate value, and the enum value is passed
            // along so the text matches the rounding step.
            RoundingOpt o = new RoundingOpt(SktUnitConvert.MakeEnglishString(value, SktConvertFormat.Inches,
                        SktDimensionUnit.Coordinate, r),
                        value, (Int32)r);
            opts.Add(o);
          }
        }
      }

      // The list is newly built on each call, so a caller may change it without affecting later
      // calls.
      return opts;
    }

    #region IUserPreferences Members

    /// <summary>
    /// Each member in this region is implemented explicitly, so it is reachable only through an
    /// IUserPreferences reference and simply reads or writes the same-named base property without
    /// storing anything here.
    /// </summary>
    bool IUserPreferences.WindowDisplayGrid
    {
      get
      {
        return base.WindowDisplayGrid;
      }
      set
      {
        base.WindowDisplayGrid = value;
      }
    }

    double IUserPreferences.GridSize
    {
      get
      {
        return base.GridSize;
      }
      set
      {
        base.GridSize = value;
      }
    }

    bool IUserPreferences.SnapGrid
    {
      get
      {
        return base.SnapGrid;
      }
      set
      {
        base.SnapGrid = value;
      }
    }

    double IUserPreferences.SnapGridSize
    {
      get
      {
        return base.SnapGridSize;
      }
      set
      {
        base.SnapGridSize = value;
      }
    }

    bool IUserPreferences.MergeSnap
    {
      get
      {
        return base.MergeSnap;
      }
      set
      {
        base.MergeSnap = value;
      }
    }

    double IUserPreferences.MergeSnapDist
    {
      get
      {
        return base.MergeSnapDist;
      }
      set
      {
        base.MergeSnapDist = value;
      }
    }

    bool IUserPreferences.ManualUpdateAlgorithm
    {
      get
      {
        return base.ManualUpdateAlgorithm;
      }
      set
      {
        base.ManualUpdateAlgorithm = value;
      }
    }

    /// <summary>
    /// Wall thickness and ceiling height, like the other interface members, come from
    /// DocumentPreferences, so Set copies them through base.Set, not through this class.
    /// </summary>
    double IUserPreferences.WallThickness
    {
      get
      {
        return base.WallThickness;
      }
      set
      {
        base.WallThickness = value;
      }
    }

    double IUserPreferences.CeilingHeight
    {
      get
      {
        return base.CeilingHeight;
      }
      set
      {
        base.CeilingHeight = value;
      }
    }

    bool IUserPreferences.ExtendSurfaceDown
    {
      get
      {
        return base.ExtendSurfaceDown;
      }
      set
      {
        base.ExtendSurfaceDown = value;
      }
    }

    double IUserPreferences.ExtendSurfaceDownLength
    {
      get
      {
        return base.ExtendSurfaceDownLength;
      }
      set
      {
        base.ExtendSurfaceDownLength = value;
      }
    }

    bool IUserPreferences.StartWithProposed
    {
      get
      {
        return base.StartWithProposed;
      }
      set
      {
        base.StartWithProposed = value;
      }
    }

    bool IUserPreferences.RoofIntersectLevels
    {
      get
      {
        return base.RoofIntersectLevels;
      }
      set
      {
        base.RoofIntersectLevels = value;
      }
    }

    /// <summary>
    /// Stair, door and window type settings are exposed as int, matching the base properties they
    /// forward to.
    /// </summary>
    int IUserPreferences.StairDefaultWallType
    {
      get
      {
        return base.StairDefaultWallType;
      }
      set
      {
        base.StairDefaultWallType = value;
      }
    }

    double IUserPreferences.StairWidth
    {
      get
      {
        return base.StairWidth;
      }
      set
      {
        base.StairWidth = value;
      }
    }

    double IUserPreferences.StairDesiredRiserHeight
    {
      get
      {
        return base.StairDesiredRiserHeight;
      }
      set
      {
        base.StairDesiredRiserHeight = value;
      }
    }

    double IUserPreferences.StairDesiredTreadWidth
    {
      get
      {
        return base.StairDesiredTreadWidth;
      }
      set
      {
        base.StairDesiredTreadWidth = value;
      }
    }

    int IUserPreferences.DoorAngle
    {
      get
      {
        return base.DoorAngle;
      }
      set
      {
        base.DoorAngle = value;
      }
    }

    int IUserPreferences.Window
    {
      get
      {
        return base.Window;
      }
      set
      {
        base.Window = value;
      }
    }

    int IUserPreferences.WindowType
    {
      get
      {
        return base.WindowType;
      }
      set
      {
        base.WindowType = value;
      }
    }

    int IUserPreferences.WindowShape
    {
      get
      {
        return base.WindowShape;
      }
      set
      {
        base.WindowShape = value;
      }
    }

    int IUserPreferences.DoorType
    {
      get
      {
        return base.DoorType;
      }
      set
      {
        base.DoorType = value;
      }
    }

    int IUserPreferences.DoorStyle
    {
      get
      {
        return base.DoorStyle;
      }
      set
      {
        base.DoorStyle = value;
      }
    }

    double IUserPreferences.WindowWidth
    {
      get
      {
        return base.WindowWidth;
      }
      set
      {
        base.WindowWidth = value;
      }
    }

    double IUserPreferences.WindowDistanceFromFloor
    {
      get
      {
        return base.WindowDistanceFromFloor;
      }
      set
      {
        base.WindowDistanceFromFloor = value;
      }
    }

    bool IUserPreferences.WindowIgnoreOpening
    {
      get
      {
        return base.WindowIgnoreOpening;
      }
      set
      {
        base.WindowIgnoreOpening = value;
      }
    }

    double IUserPreferences.DoorWidth
    {
      get
      {
        return base.DoorWidth;
      }
      set
      {
        base.DoorWidth = value;
      }
    }

    double IUserPreferences.DoorDistanceFromFloor
    {
      get
      {
        return base.DoorDistanceFromFloor;
      }
      set
      {
        base.DoorDistanceFromFloor = value;
      }
    }

    double IUserPreferences.DoorHeight
    {
      get
      {
        return base.DoorHeight;
      }
      set
      {
        base.DoorHeight = value;
      }
    }

    bool IUserPreferences.DoorDouble
    {
      get
      {
        return base.DoorDouble;
      }
      set
      {
        base.DoorDouble = value;
      }
    }

    bool IUserPreferences.DoorIgnoreOpening
    {
      get
      {
        return base.DoorIgnoreOpening;
      }
      set
      {
        base.DoorIgnoreOpening = value;
      }
    }

    bool IUserPreferences.DoorLeftHandSwing
    {
      get
      {
        return base.DoorLeftHandSwing;
      }
      set
      {
        base.DoorLeftHandSwing = value;
      }
    }

    double IUserPreferences.WindowDeductOpening
    {
      get
      {
        return base.WindowDeductOpening;
      }
      set
      {
        base.WindowDeductOpening = value;
      }
    }

    double IUserPreferences.DoorDeductOpening
    {
      get
      {
        return base.DoorDeductOpening;
      }
      set
      {
        base.DoorDeductOpening = value;
      }
    }

    double IUserPreferences.WindowHeight
    {
      get
      {
        return base.WindowHeight;
      }
      set
      {
        base.WindowHeight = value;
      }
    }

    /// <summary>
    /// The fill and cut values in the rest of the region are forwarded as int, unlike the door and
    /// window sizes above, which are double.
    /// </summary>
    int IUserPreferences.RollLengthOverCut
    {
      get
      {
        return base.RollLengthOverCut;
      }
      set
      {
        base.RollLengthOverCut = value;
      }
    }

    int IUserPreferences.MinFillCutWidth
    {
      get
      {
        return base.MinFillCutWidth;
      }
      set
      {
        base.MinFillCutWidth = value;
      }
    }

    int IUserPreferences.MinFillCut
    {
      get
      {
        return base.MinFillCut;
      }
      set
      {
        base.MinFillCut = value;
      }
    }

    int IUserPreferences.MaxFillPieces
    {
      get
      {
        return base.MaxFillPieces;
      }
      set
      {
        base.MaxFillPieces = value;
      }
    }

    int IUserPreferences.SeamAllowanceOvercut
    {
      get
      {
        return base.SeamAllowanceOvercut;
      }
      set
      {
        base.SeamAllowanceOvercut = value;
      }
    }

    /// <summary>
    /// Last forwarded member; like the others it has no backing field in this class.
    /// </summary>
    bool IUserPreferences.UseScrap
    {
      get
      {
        return base.UseScrap;
      }
      set
      {
        base.UseScrap = value;
      }
    }

    #endregion
  }
}
