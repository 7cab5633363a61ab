using Core.Sys;


namespace Ixrerio.Busi.ProjComparison
{
  /// <summary>
  /// Result of comparing one subroom across the two estimates: which side it exists on, which
  /// measurement flags differ, and the missing-wall results.
  /// </summary>
  public class SubroomComparisonResult
  {
    #region Fields

    private int? _subroomIdx1;
    private int? _subroomIdx2;

    private MissingWallComparisonResults _missingWallResults;

    #endregion


    #region Properties

    /// <summary>
    /// Gets or sets the MissingWallComparisonResults object.
    /// </summary>
    [NotNull]
    public MissingWallComparisonResults MissingWallResults
    {
      get
      {
        // Created lazily on first read, so the getter never returns null even after the setter was
        // given null.
        return _missingWallResults ?? (_missingWallResults = new MissingWallComparisonResults());
      }
      set
      {
        _missingWallResults = value;
      }
    }

    /// <summary>
    /// Gets the comparison type.
    /// </summary>
    public ComparisonType ComparisonType { get; private set; }

    /// <summary>
    /// Gets or sets if sfWalls differ.
    /// </summary>
    public bool SfWallsDiffer { get; set; }

    /// <summary>
    /// Gets or sets if sfWallsCeilings differ.
    /// </summary>
    public bool SfWallsCeilingsDiffer { get; set; }

    /// <summary>
    /// Gets or sets if syFloor differ.
    /// </summary>
    public bool SyFloorDiffer { get; set; }

    /// <summary>
    /// Gets or sets if sfLongWall differ.
    /// </summary>
    public bool SfLongWallDiffer { get; set; }

    /// <summary>
    /// Gets or sets if lfCeilingPerimeter differ.
    /// </summary>
    public bool LfCeilingPerimeterDiffer { get; set; }

    /// <summary>
    /// Gets or sets if sfSketchRoofSurface differ.
    /// </summary>
    public bool SfSketchRoofSurfaceDiffer { get; set; }

    /// <summary>
    /// Gets or sets if lfRoofPerimeter differ.
    /// </summary>
    public bool LfSketchRoofPerimeterDiffer { get; set; }

    /// <summary>
    /// Gets or sets if lfHipLength differ.
    /// </summary>
    public bool LfSketchHipLengthDiffer { get; set; }

    /// <summary>
    /// Gets or sets if sfCeiling differ.
    /// </summary>
    public bool SfCeilingDiffer { get; set; }

    /// <summary>
    /// Gets or sets if sfFloor differ.
    /// </summary>
    public bool SfFloorDiffer { get; set; }

    /// <summary>
    /// Gets or sets if lfFloorPerimeter differ.
    /// </summary>
    public bool LfFloorPerimeterDiffer { get; set; }

    /// <summary>
    /// Gets or sets if sfShortWall differ.
    /// </summary>
    public bool SfShortWallDiffer { get; set; }

    /// <summary>
    /// Gets or sets if sqRoof differ.
    /// </summary>
    public bool SqSketchRoofDiffer { get; set; }

    /// <summary>
    /// Gets or sets if lfRoofRidges differ.
    /// </summary>
    public bool LfSketchRoofRidgesDiffer { get; set; }

    /// <summary>
    /// Gets or sets the subroom index of the subroom in question for the first estimate.
    /// </summary>
    [CanBeNull]
    public int? SubroomIndex1
    {
      get
      {
        return _subroomIdx1;
      }
      set
      {
        _subroomIdx1 = value;
        // The comparison type is recomputed on every index change, so setting the indices in
        // either order gives the same final type.
        SetComparisonType();
      }
    }

    /// <summary>
    /// Gets or sets the subroom index of the subroom in question for the second estimate.
    /// </summary>
    [CanBeNull]
    public int? SubroomIndex2
    {
      get
      {
        return _subroomIdx2;
      }
      set
      {
        _subroomIdx2 = value;
        // Same recomputation as for the first index; the type always reflects both current
        // indices.
        SetComparisonType();
      }
    }

    #endregion Properties.

    #region Public Methods

    /// <summary>
    /// A subroom present on only one side counts as a difference without checking any measurement
    /// flags.
    /// </summary>
    public bool HasDifferences()
    {
      // Added and Removed short-circuit here; flags and missing walls are only consulted for
      // Matched subrooms.
      if (ComparisonType != ComparisonType.Matched)
        return true;

      return VariablesDiffer() || MissingWallResults.HasDifferences();
    }

    public bool VariablesDiffer()
    {
      // Any new measurement flag must also be added here, or its differences will not be reported.
      return SfWallsDiffer ||
             SfCeilingDiffer ||
             SfWallsCeilingsDiffer ||
             SfFloorDiffer ||
             SyFloorDiffer ||
             LfFloorPerimeterDiffer ||
             SfLongWallDiffer ||
             SfShortWallDiffer ||
             LfCeilingPerimeterDiffer ||
             SqSketchRoofDiffer ||
             SfSketchRoofSurfaceDiffer ||
             LfSketchRoofRidgesDiffer ||
             LfSketchRoofPerimeterDiffer ||
             LfSketchHipLengthDiffer;
    }

    #endregion Public Methods.

    #region Private Methods

    private void SetComparisonType()
    {
      // Both indices null also falls through to Matched, so an empty result reports differences
      // only through its flags or missing walls.
      if (SubroomIndex1 == null && SubroomIndex2 != null)
        ComparisonType = ComparisonType.Added;
      else if (SubroomIndex1 != null && SubroomIndex2 == null)
        ComparisonType = ComparisonType.Removed;
      else
        ComparisonType = ComparisonType.Matched;
    }

    #endregion Private Methods.
  }
}
