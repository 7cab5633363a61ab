/*
 * Exposes the sketch placement preferences to a view by forwarding every bindable value to the
 * PlacementModel held in the base class's _model. Each setter writes to the model only when the
 * new value differs from the stored one, then reports the change by property name through
 * OnChange; doubles are compared with SysMath.AreEqual, and ints and bools with ==. Limits, lists
 * and units are read-only pass-throughs. Construction regions are handled through three commands.
 * The Add and Edit handlers are chosen at construction and again on each Refresh, depending on
 * whether the regional settings helper says a regional settings presenter can be built.
 */
using Core.Sys.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project;
using Ixrerio.MP.ControlCenter.Data.Preferences.Sketch;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Model.Preferences.Sketch;
using Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction;
using Ixrerio.MP.Proj.Model;
using SketchDimensionUnit = Core.Sys.SketchDimensionUnit;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences.Sketch
{
  /// <summary>
  /// Closed over PlacementDataChanged for PreferencesPresenterBase; the presenter keeps no
  /// preference values itself, only the helper and the commands.
  /// </summary>
  public class PlacementPresenter : PreferencesPresenterBase<PlacementDataChanged>
  {
    #region Injected Properties
    /// <summary>
    /// Injected delegate that is stored on the model rather than in the presenter, so reading it
    /// back returns whatever the model currently holds and the presenter keeps no copy.
    /// </summary>
    public Action<RegionalSettingsPresenter, RegionalSettingsOpenMode> OpenRegionalWindow
    {
      get
      {
        return PlModel.OpenRegionalWindow;
      }
      set
      {
        PlModel.OpenRegionalWindow = value;
      }
    }
    #endregion Injected Properties

    #region Private Properties
    /// <summary>
    /// Recovers the concrete model type from the base's _model; the constructor accepts only a
    /// PlacementModel, so every forwarding member below relies on this cast.
    /// </summary>
    private PlacementModel PlModel => _model as PlacementModel;
    #endregion Private Properties

    #region Properties
    #region Model Forwarding Properties
    /// <summary>
    /// Read-only unit for the spinner values; nothing in this class raises a change for it.
    /// </summary>
    public SketchDimensionUnit SpinnerUnit => PlModel.SpinnerUnit;
    public double CeilingHeight
    {
      get { return PlModel.CeilingHeight; }
      set
      {
        // SysMath.AreEqual is used instead of ==, so a value the helper treats as equal to the
        // stored height leaves the model untouched and raises no OnChange; every double setter
        // below follows the same rule.
        if (SysMath.AreEqual(value, PlModel.CeilingHeight))
          return;
        PlModel.CeilingHeight = value;
        OnChange(nameof(CeilingHeight));
      }
    }
    public bool ExtendExteriorWallsDown
    {
      get { return PlModel.ExtendExteriorWallsDown; }
      set
      {
        // Booleans and ints compare with ==, so only a real change reaches the model and is
        // reported.
        if (PlModel.ExtendExteriorWallsDown == value)
          return;
        PlModel.ExtendExteriorWallsDown = value;
        OnChange(nameof(ExtendExteriorWallsDown));
      }
    }
    public double ExteriorWallsDown
    {
      get { return PlModel.ExteriorWallsDown; }
      set
      {
        if (SysMath.AreEqual(PlModel.ExteriorWallsDown, value))
          return;
        PlModel.ExteriorWallsDown = value;
        OnChange(nameof(ExteriorWallsDown));
      }
    }
    /// <summary>
    /// Bounds are read-only pass-throughs; no setter in this class clamps CeilingHeight,
    /// ExteriorWallsDown or WallThickness against them before writing to the model.
    /// </summary>
    public double MaxCeilingHeight => PlModel.MaxCeilingHeight;
    public double MinCeilingHeight => PlModel.MinCeilingHeight;
    public double MaxExteriorWallsDown => PlModel.MaxExteriorWallsDown;
    public double MinExteriorWallsDown => PlModel.MinExteriorWallsDown;
    public double MaxWallThickness => PlModel.MaxWallThickness;
    public double MinWallThickness => PlModel.MinWallThickness;
    public double WallThickness
    {
      get { return PlModel.WallThickness; }
      set
      {
        if (SysMath.AreEqual(value, PlModel.WallThickness))
          return;
        PlModel.WallThickness = value;
        OnChange(nameof(WallThickness));
      }
    }
    public bool DisplayGrid
    {
      get { return PlModel.DisplayGrid; }
      set
      {
        if (PlModel.DisplayGrid == value)
          return;
        PlModel.DisplayGrid = value;
        OnChange(nameof(DisplayGrid));
      }
    }
    public double MaxWindowDistanceFromFloor => PlModel.MaxWindowDistanceFromFloor;
    public double MinWindowDistanceFromFloor => PlModel.MinWindowDistanceFromFloor;
    public double MaxWindowHeight => PlModel.MaxWindowHeight;
    public double MinWindowHeight => PlModel.MinWindowHeight;
    public double MaxWindowWidth => PlModel.MaxWindowWidth;
    public double MinWindowWidth => PlModel.MinWindowWidth;
    public int SelectedWindowChoice
    {
      get { return PlModel.SelectedWindowChoice; }
      set
      {
        if (PlModel.SelectedWindowChoice == value)
          return;
        PlModel.SelectedWindowChoice = value;
        OnChange(nameof(SelectedWindowChoice));
        // WindowOptionsEnabled has no setter and is read from the model, so it is reported here
        // too; views bound to it re-read it after each window choice change.
        OnChange(nameof(WindowOptionsEnabled));
      }
    }
    public int SelectedWindowShape
    {
      get { return PlModel.SelectedWindowShape; }
      set
      {
        if (PlModel.SelectedWindowShape == value)
          return;
        PlModel.SelectedWindowShape = value;
        OnChange(nameof(SelectedWindowShape));
      }
    }
    public int SelectedWindowType
    {
      get { return PlModel.SelectedWindowType; }
      set
      {
        if (PlModel.SelectedWindowType == value)
          return;
        PlModel.SelectedWindowType = value;
        OnChange(nameof(SelectedWindowType));
      }
    }
    /// <summary>
    /// The collections are the model's own instances, so items the model adds or removes surface
    /// through their own collection events without any OnChange here.
    /// </summary>
    public ObservableCollection<string> WindowChoices => PlModel.WindowChoices;
    public double WindowDistanceFromFloor
    {
      get { return PlModel.WindowDistanceFromFloor; }
      set
      {
        if (SysMath.AreEqual(PlModel.WindowDistanceFromFloor, value))
          return;
        PlModel.WindowDistanceFromFloor = value;
        OnChange(nameof(WindowDistanceFromFloor));
      }
    }
    public double WindowHeight
    {
      get { return PlModel.WindowHeight; }
      set
      {
        if (SysMath.AreEqual(PlModel.WindowHeight, value))
          return;
        PlModel.WindowHeight = value;
        OnChange(nameof(WindowHeight));
      }
    }
    public bool WindowOptionsEnabled => PlModel.WindowOptionsEnabled;
    public ObservableCollection<string> WindowShapes => PlModel.WindowShapes;
    public ObservableCollection<string> WindowTypes => PlModel.WindowTypes;
    public double WindowWidth
    {
      get { return PlModel.WindowWidth; }
      set
      {
        if (SysMath.AreEqual(PlModel.WindowWidth, value))
          return;
        PlModel.WindowWidth = value;
        OnChange(nameof(WindowWidth));
      }
    }
    /// <summary>
    /// Angles is a plain List&lt;int&gt;, unlike the ObservableCollection lists, so changes to its
    /// contents raise no collection event.
    /// </summary>
    public List<int> Angles => PlModel.Angles;
    public double DoorDistanceFromFloor
    {
      get { return PlModel.DoorDistanceFromFloor; }
      set
      {
        if (SysMath.AreEqual(PlModel.DoorDistanceFromFloor, value))
          return;
        PlModel.DoorDistanceFromFloor = value;
        OnChange(nameof(DoorDistanceFromFloor));
      }
    }
    public double DoorHeight
    {
      get { return PlModel.DoorHeight; }
      set
      {
        if (SysMath.AreEqual(PlModel.DoorHeight, value))
          return;
        PlModel.DoorHeight = value;
        OnChange(nameof(DoorHeight));
      }
    }
    public ObservableCollection<string> DoorStyles => PlModel.DoorStyles;
    public ObservableCollection<string> DoorSwings => PlModel.DoorSwings;
    public ObservableCollection<string> DoorTypes => PlModel.DoorTypes;
    public double DoorWidth
    {
      get { return PlModel.DoorWidth; }
      set
      {
        if (SysMath.AreEqual(PlModel.DoorWidth, value))
          return;
        PlModel.DoorWidth = value;
        OnChange(nameof(DoorWidth));
      }
    }
    public bool DoubleDoors
    {
      get { return PlModel.DoubleDoors; }
      set
      {
        if (PlModel.DoubleDoors == value)
          return;
        PlModel.DoubleDoors = value;
        OnChange(nameof(DoubleDoors));
      }
    }
    public double MaxDoorDistanceFromFloor => PlModel.MaxDoorDistanceFromFloor;
    public double MinDoorDistanceFromFloor => PlModel.MinDoorDistanceFromFloor;
    public double MaxDoorHeight => PlModel.MaxDoorHeight;
    public double MinDoorHeight => PlModel.MinDoorHeight;
    public double MaxDoorWidth => PlModel.MaxDoorWidth;
    public double MinDoorWidth => PlModel.MinDoorWidth;
    public int SelectedAngle
    {
      get { return PlModel.SelectedAngle; }
      set
      {
        if (PlModel.SelectedAngle == value)
          return;
        PlModel.SelectedAngle = value;
        OnChange(nameof(SelectedAngle));
      }
    }
    public int SelectedDoorStyle
    {
      get { return PlModel.SelectedDoorStyle; }
      set
      {
        if (PlModel.SelectedDoorStyle == value)
          return;
        PlModel.SelectedDoorStyle = value;
        OnChange(nameof(SelectedDoorStyle));
      }
    }
    public string SelectedDoorSwing
    {
      get { return PlModel.SelectedDoorSwing; }
      set
      {
        // Door swing is a string; static Equals treats two nulls as equal and handles a null on
        // either side without throwing.
        if (Equals(PlModel.SelectedDoorSwing, value))
          return;
        PlModel.SelectedDoorSwing = value;
        OnChange(nameof(SelectedDoorSwing));
      }
    }
    public int SelectedDoorType
    {
      get { return PlModel.SelectedDoorType; }
      set
      {
        if (PlModel.SelectedDoorType == value)
          return;
        PlModel.SelectedDoorType = value;
        OnChange(nameof(SelectedDoorType));
        // Also reports SelectedDoorStyle, so views re-read the style from the model after a door
        // type change, although this setter writes only the type.
        OnChange(nameof(SelectedDoorStyle));
      }
    }
    public double MaxRiserHeight => PlModel.MaxRiserHeight;
    public double MinRiserHeight => PlModel.MinRiserHeight;
    public double MaxStaircaseWidth => PlModel.MaxStaircaseWidth;
    public double MinStaircaseWidth => PlModel.MinStaircaseWidth;
    public double MaxTreadDepth => PlModel.MaxTreadDepth;
    public double MinTreadDepth => PlModel.MinTreadDepth;
    public double RiserHeight
    {
      get { return PlModel.RiserHeight; }
      set
      {
        if (SysMath.AreEqual(PlModel.RiserHeight, value))
          return;
        PlModel.RiserHeight = value;
        OnChange(nameof(RiserHeight));
      }
    }
    public SketchDimensionUnit RiserHeightUnit => PlModel.RiserHeightUnit;
    public int SelectedWallIndex
    {
      get { return PlModel.SelectedWallIndex; }
      set
      {
        if (PlModel.SelectedWallIndex == value)
          return;
        PlModel.SelectedWallIndex = value;
        OnChange(nameof(SelectedWallIndex));
      }
    }
    public bool ShowLabels
    {
      get { return PlModel.ShowLabels; }
      set
      {
        if (PlModel.ShowLabels == value)
          return;
        PlModel.ShowLabels = value;
        OnChange(nameof(ShowLabels));
      }
    }
    public double StaircaseWidth
    {
      get { return PlModel.StaircaseWidth; }
      set
      {
        if (SysMath.AreEqual(PlModel.StaircaseWidth, value))
          return;
        PlModel.StaircaseWidth = value;
        OnChange(nameof(StaircaseWidth));
      }
    }
    public SketchDimensionUnit StaircaseWidthUnit => PlModel.StaircaseWidthUnit;
    public ObservableCollection<string> StairWallTypes => PlModel.StairWallTypes;
    public ObservableCollection<string> StaircaseCeilingTypes => PlModel.StaircaseCeilingTypes;
    public int SelectedStaircaseCeilingIndex
    {
      // The presenter name drops "Type" but reads and writes the model's
      // SelectedStaircaseCeilingTypeIndex; OnChange uses the presenter's name.
      get { return PlModel.SelectedStaircaseCeilingTypeIndex; }
      set
      {
        if (PlModel.SelectedStaircaseCeilingTypeIndex == value)
          return;
        PlModel.SelectedStaircaseCeilingTypeIndex = value;
        OnChange(nameof(SelectedStaircaseCeilingIndex));
      }
    }
    public double TreadDepth
    {
      get { return PlModel.TreadDepth; }
      set
      {
        if (SysMath.AreEqual(PlModel.TreadDepth, value))
          return;
        PlModel.TreadDepth = value;
        OnChange(nameof(TreadDepth));
      }
    }
    public SketchDimensionUnit TreadDepthUnit => PlModel.TreadDepthUnit;

    /// <summary>
    /// Assigned in InitializeCommands and replaced on every Refresh, so anything still holding an
    /// earlier instance keeps the earlier handler.
    /// </summary>
    public ICommand AddCommand { get; private set; }
    public ICommand DeleteCommand { get; private set; }

    public ICommand EditCommand { get; private set; }

    public bool ConstructionRegionsCardVisible => PlModel.ConstructionRegionsCardVisible;

    /// <summary>
    /// The model's own region collection; this class changes it only through AddRegion,
    /// DeleteRegion and EditRegion on the model.
    /// </summary>
    public ObservableCollection<ConstructionRegionInfo> Regions => PlModel.Regions;

    public bool RegionalSketchDefaultsAvailable => PlModel.RegionalSketchDefaultsAvailable;
    #endregion Model Forwarding Properties
    #endregion Properties

    #region Constructors
    public PlacementPresenter(PlacementModel model, RegionalSettingsHelper regionalSettingsHelper) : base(model)
    {
      // A null helper is rejected up front because InitializeCommands queries it straight away;
      // the model argument goes to the base unchecked here.
      if (regionalSettingsHelper == null)
      {
        throw new ArgumentNullException();
      }

      RegionalSettingsHelper = regionalSettingsHelper;
      InitializeCommands();
    }
    #endregion Constructors

    #region Private Methods
    /// <summary>
    /// Held for the life of the presenter and queried again each time the commands are rebuilt.
    /// </summary>
    private RegionalSettingsHelper RegionalSettingsHelper { get; }

    private void InitializeCommands()
    {
      // When the helper reports that a regional settings presenter cannot be built, Add does not
      // add a region and instead has the helper tell the user how to resolve the regional settings
      // problem.
      AddCommand = RegionalSettingsHelper.CanSafelyConstructRegionalSettingsPresenter() ?
        new RelayCommand(OnAdd) :
        new RelayCommand(RegionalSettingsHelper.TellUserHowToResolveRegionalSettingsProblem);
      // Delete does not depend on the helper's answer and always forwards the region to the model.
      DeleteCommand = new RelayCommand<ConstructionRegionInfo>(OnDelete);
      // Edit follows the same choice as Add; the fallback lambda discards the region argument
      // because the helper's message method takes none.
      EditCommand = RegionalSettingsHelper.CanSafelyConstructRegionalSettingsPresenter() ?
        new RelayCommand<ConstructionRegionInfo>(OnEdit) :
        new RelayCommand<ConstructionRegionInfo>(_ => RegionalSettingsHelper.TellUserHowToResolveRegionalSettingsProblem());
    }

    /// <summary>
    /// Each handler is a one-line hand-off; creating, removing and editing regions all happen in
    /// the model.
    /// </summary>
    private void OnAdd()
    {
      PlModel.AddRegion();
    }

    private void OnDelete(ConstructionRegionInfo info)
    {
      PlModel.DeleteRegion(info);
    }

    private void OnEdit(ConstructionRegionInfo info)
    {
      PlModel.EditRegion(info);
    }
    public override void Refresh()
    {
      // Commands are rebuilt before base.Refresh runs, so the helper's answer is re-read on every
      // refresh rather than fixed at construction.
      InitializeCommands();
      base.Refresh();
    }
    #endregion Private Methods
  }
}
