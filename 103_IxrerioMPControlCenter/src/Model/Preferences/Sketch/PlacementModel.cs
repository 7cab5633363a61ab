/*
 * Holds the sketch placement preferences for ceilings, walls, windows, doors and stairs while they
 * are edited, and records which ones differ from the saved values. Two UserPreferences copies are
 * filled from the same serialized sketch options document. Setters write to the current copy and
 * set the matching change flag by comparing against the original copy, so setting a value back to
 * its original clears its flag again. Door style and window shape lists are rebuilt whenever the
 * door or window type changes. Saving writes the current copy back and makes it the new original.
 * Construction regions are listed from a container loaded asynchronously and are edited through a
 * regional settings window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.MP.ControlCenter.Data;
using Ixrerio.MP.ControlCenter.Data.Preferences.Sketch;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction;
using Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction;
using SketchDimensionUnit = Core.Sys.SketchDimensionUnit;

namespace Ixrerio.MP.ControlCenter.Model.Preferences.Sketch
{
  public class PlacementModel : PreferencesModelBase<PlacementDataChanged>
  {
    #region Public Properties

    internal Action<RegionalSettingsPresenter, RegionalSettingsOpenMode> OpenRegionalWindow { get; set; }

    internal UserPreferences CurrUserPrefs { get; private set; }
    internal UserPreferences OrigUserPrefs { get; private set; }
    internal SketchDimensionUnit SpinnerUnit { get; private set; }
    /// <summary>
    /// Selects both the display units in InitializeData and the dimension definitions used for
    /// bounds.
    /// </summary>
    private bool UseMetric => Xm8State.IsGlobalVersion;

    internal double CeilingHeight
    {
      get => CurrUserPrefs.CeilingHeight;
      set
      {
        CurrUserPrefs.CeilingHeight = value;
        // Doubles are compared through SysMath.AreEqual instead of !=, and the flag is recomputed
        // on every set rather than latched. Setting the height away and then back to the original
        // therefore leaves the flag false.
        ChangeFlags.CeilingHeightChanged = !SysMath.AreEqual(OrigUserPrefs.CeilingHeight, value);
      }
    }

    internal bool ExtendExteriorWallsDown
    {
      get => CurrUserPrefs.ExtendSurfaceDown;
      set
      {
        CurrUserPrefs.ExtendSurfaceDown = value;
        ChangeFlags.ExtendExtWallsDownChanged = OrigUserPrefs.ExtendSurfaceDown != value;
      }
    }

    internal double ExteriorWallsDown
    {
      get => CurrUserPrefs.ExtendSurfaceDownLength;
      set
      {
        CurrUserPrefs.ExtendSurfaceDownLength = value;
        ChangeFlags.ExtendExtWallsDownLengthChanged = !SysMath.AreEqual(OrigUserPrefs.ExtendSurfaceDownLength, value);
      }
    }

    internal double MaxCeilingHeight { get; private set; }
    internal double MinCeilingHeight { get; private set; }

    internal double MaxExteriorWallsDown { get; set; }
    internal double MinExteriorWallsDown { get; set; }

    internal double MaxWallThickness { get; private set; }
    internal double MinWallThickness { get; private set; }

    internal double WallThickness
    {
      get => CurrUserPrefs.WallThickness;
      set
      {
        CurrUserPrefs.WallThickness = value;
        ChangeFlags.WallThichnessChanged = !SysMath.AreEqual(OrigUserPrefs.WallThickness, value);
      }
    }

    public bool DisplayGrid
    {
      get => CurrUserPrefs.WindowDisplayGrid;
      set
      {
        CurrUserPrefs.WindowDisplayGrid = value;
        ChangeFlags.WindowDisplayGridChanged = OrigUserPrefs.WindowDisplayGrid != value;
      }
    }

    internal double MaxWindowDistanceFromFloor { get; set; }

    internal double MinWindowDistanceFromFloor { get; set; }

    internal double MaxWindowHeight { get; set; }
    internal double MinWindowHeight { get; set; }

    internal double MaxWindowWidth { get; set; }
    internal double MinWindowWidth { get; set; }

    internal int SelectedWindowChoice
    {
      get => CurrUserPrefs.Window;
      set
      {
        CurrUserPrefs.Window = value;
        ChangeFlags.WindowChoiceChanged = OrigUserPrefs.Window != value;
      }
    }

    internal int SelectedWindowShape
    {
      get => CurrUserPrefs.WindowShape;
      set
      {
        CurrUserPrefs.WindowShape = value;
        ChangeFlags.WindowShapeChanged = OrigUserPrefs.WindowShape != value;
      }
    }

    public int SelectedWindowType
    {
      get => CurrUserPrefs.WindowType;
      set
      {
        CurrUserPrefs.WindowType = value;
        ChangeFlags.WindowTypeChanged = OrigUserPrefs.WindowType != value;

        // The current shape name is read before the list is rebuilt, because PopulateWindowShape
        // clears WindowShapes and can shrink it. The shape is then reselected by name, and IndexOf
        // yields -1 if that name is no longer listed.
        string selectedWindowShape = WindowShapes[SelectedWindowShape];

        if (CheckInvalidIndex(WindowTypes, SelectedWindowType) || WindowTypes[SelectedWindowType] != RC.GetStr(@"SKT_WSH_RECT"))
        {
          selectedWindowShape = RC.GetStr(@"SKT_WSH_RECT");
        }

        PopulateWindowShape();

        SelectedWindowShape = WindowShapes.IndexOf(selectedWindowShape);
      }
    }

    internal ObservableCollection<string> WindowChoices { get; private set; }

    internal double WindowDistanceFromFloor
    {
      get => CurrUserPrefs.WindowDistanceFromFloor;
      set
      {
        CurrUserPrefs.WindowDistanceFromFloor = value;
        ChangeFlags.WindowDistFromFloorChanged = !SysMath.AreEqual(OrigUserPrefs.WindowDistanceFromFloor, value);
      }
    }

    internal double WindowHeight
    {
      get => CurrUserPrefs.WindowHeight;
      set
      {
        CurrUserPrefs.WindowHeight = value;
        ChangeFlags.WindowHeightChanged = !SysMath.AreEqual(OrigUserPrefs.WindowHeight, value);
      }
    }

    internal bool WindowOptionsEnabled
    {
      get
      {
        // Requires SelectedWindowChoice to be a valid index into WindowChoices, or the indexer
        // throws. Only the Standard entry enables the options; Bay, Box and Bow disable them.
        var select = WindowChoices[SelectedWindowChoice];

        return select != RC.GetStr(@"BAY") &&
               select != RC.GetStr(@"BOX") &&
               select != RC.GetStr(@"BOW");
      }
    }

    public ObservableCollection<string> WindowShapes { get; private set; }

    internal ObservableCollection<string> WindowTypes { get; private set; }

    internal double WindowWidth
    {
      get => CurrUserPrefs.WindowWidth;
      set
      {
        CurrUserPrefs.WindowWidth = value;
        ChangeFlags.WindowWidthChanged = !SysMath.AreEqual(OrigUserPrefs.WindowWidth, value);
      }
    }

    internal List<int> Angles { get; private set; }

    internal double DoorDistanceFromFloor
    {
      get => CurrUserPrefs.DoorDistanceFromFloor;
      set
      {
        CurrUserPrefs.DoorDistanceFromFloor = value;
        ChangeFlags.DoorDistFromFloorChanged = !SysMath.AreEqual(OrigUserPrefs.DoorDistanceFromFloor, value);
      }
    }

    internal double DoorHeight
    {
      get => CurrUserPrefs.DoorHeight;
      set
      {
        CurrUserPrefs.DoorHeight = value;
        ChangeFlags.DoorHeightChanged = !SysMath.AreEqual(OrigUserPrefs.DoorHeight, value);
      }
    }

    public ObservableCollection<string> DoorStyles { get; private set; }

    internal ObservableCollection<string> DoorSwings { get; private set; }

    internal ObservableCollection<string> DoorTypes { get; private set; }

    internal double DoorWidth
    {
      get => CurrUserPrefs.DoorWidth;
      set
      {
        CurrUserPrefs.DoorWidth = value;
        ChangeFlags.DoorWidthChanged = !SysMath.AreEqual(OrigUserPrefs.DoorWidth, value);
      }
    }

    internal bool DoubleDoors
    {
      get => CurrUserPrefs.DoorDouble;
      set
      {
        CurrUserPrefs.DoorDouble = value;
        ChangeFlags.DoorDoubleChanged = OrigUserPrefs.DoorDouble != value;
      }
    }

    internal double MaxDoorDistanceFromFloor { get; private set; }
    internal double MinDoorDistanceFromFloor { get; private set; }

    internal double MaxDoorHeight { get; private set; }
    internal double MinDoorHeight { get; private set; }

    internal double MaxDoorWidth { get; private set; }
    internal double MinDoorWidth { get; private set; }

    internal int SelectedAngle
    {
      get => CurrUserPrefs.DoorAngle;
      set
      {
        CurrUserPrefs.DoorAngle = value;
        ChangeFlags.DoorAngleChanged = OrigUserPrefs.DoorAngle != value;
      }
    }

    internal int SelectedDoorStyle
    {
      get => CurrUserPrefs.DoorStyle;
      set
      {
        CurrUserPrefs.DoorStyle = value;
        ChangeFlags.DoorStyleChanged = OrigUserPrefs.DoorStyle != value;
      }
    }

    public string SelectedDoorSwing
    {
      // The swing is stored as a bool and exposed as a display string. In the setter any value
      // other than LEFT_HAND becomes right-hand swing.
      get => CurrUserPrefs.DoorLeftHandSwing ? RS.LEFT_HAND : RS.RIGHT_HAND;
      set
      {
        CurrUserPrefs.DoorLeftHandSwing = RS.LEFT_HAND.Equals(value);
        ChangeFlags.DoorSwingChanged = OrigUserPrefs.DoorLeftHandSwing != CurrUserPrefs.DoorLeftHandSwing;
      }
    }

    public int SelectedDoorType
    {
      get => CurrUserPrefs.DoorType;
      set
      {
        CurrUserPrefs.DoorType = value;
        ChangeFlags.DoorTypeChanged = OrigUserPrefs.DoorType != value;
        // The style name is captured before PopulateDoorStyles rebuilds the list. Example: with
        // Louver selected, switching to Overhead leaves only Flat and Panel, so the setter falls
        // back to Flat at index 0.
        string selectedDoorStyle = DoorStyles[SelectedDoorStyle];

        PopulateDoorStyles();

        if (!DoorStyles.Contains(selectedDoorStyle))
        {
          selectedDoorStyle = RC.GetStr(@"SKT_DS_FLAT");
        }

        SelectedDoorStyle = DoorStyles.IndexOf(selectedDoorStyle);
      }
    }

    internal double MaxRiserHeight { get; private set; }
    internal double MinRiserHeight { get; private set; }

    internal double MaxStaircaseWidth { get; private set; }
    internal double MinStaircaseWidth { get; private set; }

    internal double MaxTreadDepth { get; set; }
    internal double MinTreadDepth { get; set; }

    internal double RiserHeight
    {
      get => CurrUserPrefs.StairDesiredRiserHeight;
      set
      {
        CurrUserPrefs.StairDesiredRiserHeight = value;
        ChangeFlags.RiserHeightChanged = !SysMath.AreEqual(OrigUserPrefs.StairDesiredRiserHeight, value);
      }
    }

    internal SketchDimensionUnit RiserHeightUnit { get; private set; }

    internal int SelectedWallIndex
    {
      get => CurrUserPrefs.StairDefaultWallType;
      set
      {
        CurrUserPrefs.StairDefaultWallType = value;
        ChangeFlags.DefaultWallTypeChanged = OrigUserPrefs.StairDefaultWallType != value;
      }
    }

    internal bool ShowLabels
    {
      get => CurrUserPrefs.StairShowLabel;
      set
      {
        CurrUserPrefs.StairShowLabel = value;
        ChangeFlags.ShowLabelChanged = OrigUserPrefs.StairShowLabel != value;
      }
    }

    internal double StaircaseWidth
    {
      get => CurrUserPrefs.StairWidth;
      set
      {
        CurrUserPrefs.StairWidth = value;
        ChangeFlags.StaircaseWidthChanged = !SysMath.AreEqual(OrigUserPrefs.StairWidth, value);
      }
    }

    internal SketchDimensionUnit StaircaseWidthUnit { get; private set; }

    internal ObservableCollection<string> StairWallTypes { get; private set; }

    internal ObservableCollection<string> StaircaseCeilingTypes { get; private set; }

    internal int SelectedStaircaseCeilingTypeIndex
    {
      get => CurrUserPrefs.StairDefaultCeilingType;

      set
      {
        // Only a differing value is written, so assigning the current value leaves the existing
        // flag untouched.
        if (CurrUserPrefs.StairDefaultCeilingType != value)
        {
          CurrUserPrefs.StairDefaultCeilingType = value;

          ChangeFlags.DefaultStaircaseCeilingTypeChanged = OrigUserPrefs.StairDefaultCeilingType != value;
        }
      }
    }

    internal double TreadDepth
    {
      get => CurrUserPrefs.StairDesiredTreadWidth;
      set
      {
        CurrUserPrefs.StairDesiredTreadWidth = value;
        ChangeFlags.TreadDepthChanged = !SysMath.AreEqual(OrigUserPrefs.StairDesiredTreadWidth, value);
      }
    }

    internal SketchDimensionUnit TreadDepthUnit { get; private set; }

    internal bool ConstructionRegionsCardVisible { get; private set; }

    internal bool RegionalSketchDefaultsAvailable { get; private set; }

    internal ObservableCollection<ConstructionRegionInfo> Regions { get; private set; }

    private RegionSettingsContainerDoc RegionSettingsContainer { get; set; }

    #endregion

    public PlacementModel(MenuItem menuItem) : base(menuItem)
    {
      // InitializeDocs must run first: InitializeData's populate methods read SelectedDoorType and
      // SelectedWindowType from CurrUserPrefs, and it also lists regions from
      // RegionSettingsContainer.
      InitializeDocs();
      InitializeData();
      InitializeBounds();
    }

    /// <summary>
    /// Refresh does not call this, so bounds are set only once, in the constructor. Ceiling, stair
    /// and wall limits come from the metric or non-metric definitions.
    /// </summary>
    private void InitializeBounds()
    {
      var dims = DimDefs.GetDimDef(UseMetric);

      MaxCeilingHeight = dims.MaxCeilingHeight;
      MinCeilingHeight = dims.MinCeilingHeight;

      MaxRiserHeight = dims.MaxRiserHeight;
      MinRiserHeight = dims.MinRiserHeight;

      MaxStaircaseWidth = dims.MaxStairWidth;
      MinStaircaseWidth = dims.MinStairWidth;

      MaxTreadDepth = dims.MaxTreadWidth;
      MinTreadDepth = dims.MinTreadWidth;

      MaxWallThickness = dims.MaxWallThickness;
      MinWallThickness = dims.MinWallThickness;

      // These limits are fixed constants that do not depend on UseMetric, and windows and doors
      // share the same width, height and floor-distance limits.
      MaxExteriorWallsDown = 152400;
      MinExteriorWallsDown = 0;

      MaxWindowWidth = MaxDoorWidth = 15240;
      MinWindowWidth = MinDoorWidth = 127;

      MaxWindowDistanceFromFloor = MaxDoorDistanceFromFloor = 10668;
      MinWindowDistanceFromFloor = MinDoorDistanceFromFloor = 0;

      MaxWindowHeight = MaxDoorHeight = 12192;
      MinWindowHeight = MinDoorHeight = 127;
    }

    protected virtual void InitializeData()
    {
      // The regions card is hidden when the profile itself defines the construction defaults.
      ConstructionRegionsCardVisible = !Xm8State.ProjDefaults.IsProfileDefinedConstructionDefaults;
      // In metric mode every unit is millimetres. Otherwise the spinner and stair width use
      // inches, while riser height and tread depth use feet and inches.
      SpinnerUnit = UseMetric ? SketchDimensionUnit.Millimeters : SketchDimensionUnit.Inch;
      RiserHeightUnit = UseMetric ? SketchDimensionUnit.Millimeters : SketchDimensionUnit.kFeetAndInches;
      StaircaseWidthUnit = UseMetric ? SketchDimensionUnit.Millimeters : SketchDimensionUnit.Inch;
      TreadDepthUnit = UseMetric ? SketchDimensionUnit.Millimeters : SketchDimensionUnit.kFeetAndInches;

      Angles = new List<int> { 20, 45, 90 };

      DoorTypes = new ObservableCollection<string>
        {
          RC.GetStr(@"STANDARD"),
          RC.GetStr(@"SKT_DT_BIFOLD"),
          RC.GetStr(@"SKT_DT_SLIDING"),
          RC.GetStr(@"SKT_DT_DUTCH"),
          RC.GetStr(@"SKT_DT_POCKET"),
          RC.GetStr(@"SKT_DT_OVERHEAD")
        };

      DoorStyles = new ObservableCollection<string> { };
      // Must follow the DoorTypes assignment, because PopulateDoorStyles indexes DoorTypes with
      // SelectedDoorType.
      PopulateDoorStyles();

      DoorSwings = new ObservableCollection<string>
        {
          RS.LEFT_HAND,
          RS.RIGHT_HAND
        };

      WindowChoices = new ObservableCollection<string>
        {
          RC.GetStr(@"STANDARD"),
          RC.GetStr(@"BAY"),
          RC.GetStr(@"BOX"),
          RC.GetStr(@"BOW")
        };

      WindowTypes = new ObservableCollection<string>
        {
          RC.GetStr(@"SKT_WT_FIXED"),
          RC.GetStr(@"SKT_WT_HUNG"),
          RC.GetStr(@"SKT_WT_HORIZ_SLIDING"),
          RC.GetStr(@"SKT_WT_CASEMENT")
        };

      WindowShapes = new ObservableCollection<string> { };
      // Must follow the WindowTypes assignment, because PopulateWindowShape indexes WindowTypes
      // with SelectedWindowType.
      PopulateWindowShape();

      StairWallTypes = new ObservableCollection<string>
        {
          RC.GetStr(@"SKPROP_FULL"),
          RC.GetStr(@"SKPROPDEF_MISSING_END_TO_END"),
          RC.GetStr(@"SKPROP_MISSING_ABOVE_STAIRS"),
        };

      StaircaseCeilingTypes = new ObservableCollection<string>
        {
          RC.GetStr(@"CEILING_TYPE_0"),
          RC.GetStr(@"CEILING_TYPE_1"),
          RC.GetStr(@"CEILING_TYPE_2")
        };

      Regions = new ObservableCollection<ConstructionRegionInfo> { };
      // Reads RegionSettingsContainer, which is assigned only inside the asynchronous callback
      // started in InitializeDocs.
      LoadConstructionRegions();

      RegionalSketchDefaultsAvailable = Xm8State.IsAvailable(AvailableEnum.UserPrefLoadConstDefaults);
    }

    protected virtual void InitializeDocs()
    {
      OrigUserPrefs = new UserPreferences();
      CurrUserPrefs = new UserPreferences();
      // Both copies are deserialized from one serialized list, so they start equal and every
      // change comparison begins false.
      var curString = Xm8State.SketchOptionsDoc.SerializeToList();
      OrigUserPrefs.Deserialize(curString);
      CurrUserPrefs.Deserialize(curString);

      // The container arrives through a callback rather than a return value;
      // LoadConstructionRegions, DeleteRegion and OpenWindow all use whatever was last assigned
      // here.
      RegionProperties.GetRegionSettingsContainerDocAsync(Xm8State, false, container =>
      {
        RegionSettingsContainer = container;
      });
    }

    /// <summary>
    /// Flat and Panel are always offered. French, Louver and Half Louver are added unless the
    /// selected door type is a valid index naming Overhead. Example: type 5 (Overhead) gives 2
    /// styles; type 0 or an out-of-range index gives 5.
    /// </summary>
    private void PopulateDoorStyles()
    {
      DoorStyles.Clear();

      DoorStyles.Add(RC.GetStr(@"SKT_DS_FLAT"));
      DoorStyles.Add(RC.GetStr(@"SKT_DS_PANEL"));

      if (CheckInvalidIndex(DoorTypes, SelectedDoorType) || DoorTypes[SelectedDoorType] != RC.GetStr(@"SKT_DT_OVERHEAD"))
      {
        DoorStyles.Add(RC.GetStr(@"SKT_DS_FRENCH"));
        DoorStyles.Add(RC.GetStr(@"SKT_DS_LOUVER"));
        DoorStyles.Add(RC.GetStr(@"SKT_DS_HALF_LOUVER"));
      }
    }

    /// <summary>
    /// A valid index lies in 0 to Count - 1. Example: with 4 window types, index 4 and index -1 are
    /// both invalid.
    /// </summary>
    private bool CheckValidIndex<T>(IList<T> someList, int index) => index >= 0 && index < someList.Count;
    private bool CheckInvalidIndex<T>(IList<T> someList, int index) => !CheckValidIndex(someList, index);

    /// <summary>
    /// Rectangle is always offered. The six other shapes are added only when the selected window
    /// type is a valid index naming Fixed. Example: type 0 (Fixed) gives 7 shapes; type 1 (Hung)
    /// gives just Rectangle.
    /// </summary>
    private void PopulateWindowShape()
    {
      WindowShapes.Clear();

      WindowShapes.Add(RC.GetStr(@"SKT_WSH_RECT"));

      if (CheckValidIndex(WindowTypes, SelectedWindowType) &&
           WindowTypes[SelectedWindowType] == RC.GetStr(@"SKT_WT_FIXED"))
      {
        WindowShapes.Add(RC.GetStr(@"SKT_WSH_FLAT_ARCH"));
        WindowShapes.Add(RC.GetStr(@"SKT_WSH_ROUND_ARCH"));
        WindowShapes.Add(RC.GetStr(@"SKT_WSH_ROUND"));
        WindowShapes.Add(RC.GetStr(@"SKT_WSH_OCTAGON"));
        WindowShapes.Add(RC.GetStr(@"SKT_WSH_TRAPEZOID"));
        WindowShapes.Add(RC.GetStr(@"SKT_WSH_TRIANGLE"));
      }
    }

    protected override void PerformSave()
    {
      // The edited copy is pushed into the shared sketch options document before the document is
      // saved.
      Xm8State.SketchOptionsDoc.Deserialize(CurrUserPrefs.SerializeToList());
      // Flags are reset only when the save succeeds; on failure they stay set, so the pending
      // changes remain marked.
      if (Xm8State.SavbrimeRelOptionsDoc(out _))
      {
        ChangeFlags.ResetFlags();
        // Re-reading the original from the saved document makes future comparisons run against
        // what was actually stored.
        OrigUserPrefs.Deserialize(Xm8State.SketchOptionsDoc.SerializeToList());
      }
    }

    /// <summary>
    /// Reloads both preference copies and rebuilds the lists, which also discards any unsaved
    /// edits.
    /// </summary>
    public override void Refresh()
    {
      InitializeDocs();
      InitializeData();
    }

    public virtual void AddRegion()
    {
      OpenWindow(RegionalSettingsOpenMode.Add, Ixrerio.Data.Res.RS.NEW_REGION);
    }

    /// <summary>
    /// The region is matched by its raw name, and default regions are never removed. If nothing
    /// matches, the method returns without any change.
    /// </summary>
    internal void DeleteRegion(ConstructionRegionInfo info)
    {
      RegionSettingsDoc definedConstructionDefaults = null;
      foreach (RegionSettingsDoc container in RegionSettingsContainer)
      {
        if (info.Name.Equals(container.Name) && !container.IsDefaultRegion)
        {
          definedConstructionDefaults = container;
          break;
        }
      }

      if (definedConstructionDefaults is null)
      {
        return;
      }

      RegionSettingsContainer.Remove(definedConstructionDefaults);

      // The container is serialized to a stream before the asynchronous update. If serializing
      // fails, the method stops here without calling the update.
      if (!Core.Sys.XactDoc.Save(RegionSettingsContainer, out var stream))
      {
        return;
      }

      // The displayed list changes only after the asynchronous update reports success, so a failed
      // update leaves the entry visible.
      RegionProperties.AddOrUpdateRegionSettingsAsync(Xm8State, stream, false, success =>
      {
        if (success)
        {
          Regions.Remove(info);
        }
      });
    }

    public virtual void EditRegion(ConstructionRegionInfo info)
    {
      OpenWindow(RegionalSettingsOpenMode.Open, info.Name);
    }

    /// <summary>
    /// Each entry keeps the raw name, used for matching in DeleteRegion and EditRegion, next to the
    /// translated display name and description. The do-while loop runs only if GetFirst found an
    /// entry.
    /// </summary>
    private void LoadConstructionRegions()
    {
      Regions.Clear();

      var t = Xm8State.Translator;
      if (RegionSettingsContainer.GetFirst(out var definedConstructionDefaults))
      {
        do
        {
          Regions.Add(new ConstructionRegionInfo(
                           definedConstructionDefaults.Name,
                           t.MiscStrToDisplay(definedConstructionDefaults.Name),
                           t.MiscStrToDisplay(definedConstructionDefaults.Description)));
        } while (RegionSettingsContainer.GetNext(ref definedConstructionDefaults));
      }
    }

    /// <summary>
    /// The model receives the shared container, and the window is shown through OpenRegionalWindow;
    /// if no handler is set, nothing opens.
    /// </summary>
    private void OpenWindow(RegionalSettingsOpenMode mode, string name)
    {
      var model = new RegionalSettingsModel(Xm8State, false, false, RegionSettingsContainer)
      {
        RegionName = name
      };
      var presenter = new RegionalSettingsPresenter(model);
      // Reloads the region list after the window closes, so additions or edits made there appear.
      presenter.WindowClosedEvent += mod => LoadConstructionRegions();

      OpenRegionalWindow?.Invoke(presenter, mode);
    }
  }
}
