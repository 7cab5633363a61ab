namespace Sketch.MP.Settings.Model
{
	using static Core.Data.PreferenceChanges;
	using Core.Sys;

	using Sketch.Interface;
	using Sketch.MP.Settings.Model;

	/// <summary>
	/// Contains the data for the General options of the Settings dialog.
	/// </summary>
	public class SketchDocumentDefaultsModel : SketchOptionsCtrlModel
	{
		/// <summary>The user's preferences</summary>
		private DocumentPreferences _userPreferences;

		#region +	Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="SketchDocumentDefaultsModel" /> class.
		/// </summary>
		/// <param name="userPreferences">A <see cref="UserPreferences" /> objects containing all user preferences for the application.</param>
		/// <param name="docPrefs">A <see cref="DocumentPreferences" /> object containing all preferences for the specific document.</param>
		/// <param name="changeFlags">An <cref>SketchGeneralDocumentChangeFlags</cref> object containing all change flags for the data to be updated.</param>
		/// <param name="isMetric">Value indicating whether the unit type is metric</param>
		public SketchDocumentDefaultsModel(UserPreferences userPreferences, DocumentPreferences docPrefs, SketchGeneralDocumentChangeFlags changeFlags, bool isMetric)
		{
			// User preferences take priority over document preferences. Properties read and write
			// the chosen object in place; no copy is made.
			this._userPreferences = userPreferences != null ? userPreferences : docPrefs;
			this.ChangeFlags = changeFlags;
			this.UseMetric = isMetric;

			// Sets only the units. The Min and Max bounds stay at zero until assigned by a caller.
			this.SetUnits(this.UseMetric);
		}
		#endregion

		#region +	Properties
		#region -	ChangeFlags
		/// <summary>
		/// Gets a <cref>SketchGeneralDocumentChangeFlags</cref> containing all change flags for the data to be updated.
		/// </summary>
		public SketchGeneralDocumentChangeFlags ChangeFlags { get; private set; }
		#endregion

		#region -	DisplayGrid
		/// <summary>
		/// Gets or sets a value determining if the grid is enabled.
		/// </summary>
		public bool DisplayGrid
		{
			get
			{
				return this._userPreferences.Grid;
			}

			// The write always happens. The flag is raised only on a real change and only when a
			// flags object exists. It is never cleared in this class.
			set
			{
				if (this.ChangeFlags != null && this._userPreferences.Grid != value)
				{
					this.ChangeFlags.DisplayGridChanged = true;
				}

				this._userPreferences.Grid = value;
			}
		}
		#endregion

		#region -	DisplayGridSize
		/// <summary>
		/// Gets or sets the size of the grid.
		/// </summary>
		public double DisplayGridSize
		{
			get
			{
				return this._userPreferences.GridSize;
			}

			set
			{
				if (this.ChangeFlags != null && this._userPreferences.GridSize != value)
				{
					this.ChangeFlags.DisplayGridSizeChanged = true;
				}

				this._userPreferences.GridSize = value;
			}
		}
		#endregion

		#region -	MaxDisplayGridSize
		/// <summary>
		/// Gets or sets the maximum value of the <see cref="DisplayGridSize" /> property.
		/// </summary>
		public double MaxDisplayGridSize { get; set; }
		#endregion

		#region -	MinDisplayGridSize
		/// <summary>
		/// Gets or sets the minimum value of the <see cref="DisplayGridSize" /> property.
		/// </summary>
		public double MinDisplayGridSize { get; set; }
		#endregion

		#region -	DisplayGridUnit
		/// <summary>
		/// Gets the unit for the <see cref="DisplayGridSize" />, <see cref="MaxDisplayGridSize" />, and <see cref="MinDisplayGridSize" /> properties.
		/// </summary>
		public SketchDimensionUnit DisplayGridUnit { get; private set; }
		#endregion

		#region -	SnapGrid
		/// <summary>
		/// Gets or sets a value determining if the snap grid is enabled.
		/// </summary>
		public bool SnapGrid
		{
			get
			{
				return this._userPreferences.SnapGrid;
			}

			set
			{
				if (this.ChangeFlags != null && this._userPreferences.SnapGrid != value)
				{
					this.ChangeFlags.SnapGridChanged = true;
				}

				this._userPreferences.SnapGrid = value;
			}
		}
		#endregion

		#region -	SnapGridSize
		/// <summary>
		/// Gets or sets the size of the snap grid
		/// </summary>
		public double SnapGridSize
		{
			get
			{
				return this._userPreferences.SnapGridSize;
			}

			set
			{
				if (this.ChangeFlags != null && this._userPreferences.SnapGridSize != value)
				{
					this.ChangeFlags.SnapGridSizeChanged = true;
				}

				this._userPreferences.SnapGridSize = value;
			}
		}
		#endregion

		#region -	MaxSnapGridSize
		/// <summary>
		/// Gets or sets the maximum value of the <see cref="SnapGridSize" /> property.
		/// </summary>
		public double MaxSnapGridSize { get; set; }
		#endregion

		#region -	MinSnapGridSize
		/// <summary>
		/// Gets or sets the minimum value of the <see cref="SnapGridSize" /> property.
		/// </summary>
		public double MinSnapGridSize { get; set; }
		#endregion

		#region -	SnapGridUnit
		/// <summary>
		/// Gets the unit for the <see cref="SnapGridSize" />, <see cref="MaxSnapGridSize" />, and <see cref="MinSnapGridSize" /> properties.
		/// </summary>
		public SketchDimensionUnit SnapGridUnit { get; private set; }
		#endregion

		#region -	MergeSnap
		/// <summary>
		/// Gets or sets a value determining if the wall and railing merge snap is enabled.
		/// </summary>
		public bool MergeSnap
		{
			get
			{
				return this._userPreferences.MergeSnap;
			}

			set
			{
				if (this.ChangeFlags != null && this._userPreferences.MergeSnap != value)
				{
					this.ChangeFlags.MergeSnapChanged = true;
				}

				this._userPreferences.MergeSnap = value;
			}
		}
		#endregion

		#region -	MergeSnapSize
		/// <summary>
		/// Gets or sets the size of the wall and railing merge snap.
		/// </summary>
		public double MergeSnapSize
		{
			get
			{
				return this._userPreferences.MergeSnapDist;
			}

			set
			{
				if (this.ChangeFlags != null && this._userPreferences.MergeSnapDist != value)
				{
					this.ChangeFlags.MergeSnapSizeChanged = true;
				}

				this._userPreferences.MergeSnapDist = value;
			}
		}
		#endregion

		#region -	MaxMergeSnapSize
		/// <summary>
		/// Gets or sets the maximum value of the <see cref="MergeSnapSize" /> property.
		/// </summary>
		public double MaxMergeSnapSize { get; set; }
		#endregion

		#region -	MinMergeSnapSize
		/// <summary>
		/// Gets or sets the minimum value of the <see cref="MergeSnapSize" /> property.
		/// </summary>
		public double MinMergeSnapSize { get; set; }
		#endregion

		#region -	MergeSnapUnit
		/// <summary>
		/// Gets the unit for the <see cref="MergeSnapSize" />, <see cref="MaxMergeSnapSize" />, and <see cref="MinMergeSnapSize" /> properties.
		/// </summary>
		public SketchDimensionUnit MergeSnapUnit { get; private set; }
		#endregion

		#region -	ManualCalculation property
		/// <summary>
		/// Gets or sets if calculations of the model get updated while dragging 
		/// or only at the end of the drag. 
		/// </summary>
		public bool ManualCalculation
		{
			get
			{
				return this._userPreferences.ManualUpdateAlgorithm;
			}
			set
			{
				if (this.ChangeFlags != null && this._userPreferences.ManualUpdateAlgorithm != value)
				{
					this.ChangeFlags.ManualUpdateAlgorithmChanged = true;
				}

				this._userPreferences.ManualUpdateAlgorithm = value;
			}
		}
		#endregion

		#region -	WallThickness
		/// <summary>
		/// Gets or sets the exterior wall thickness.
		/// </summary>
		public double WallThickness
		{
			get
			{
				return this._userPreferences.WallThickness;
			}

			set
			{
				if (this.ChangeFlags != null && this._userPreferences.WallThickness != value)
				{
					this.ChangeFlags.WallThichnessChanged = true;
				}

				this._userPreferences.WallThickness = value;
			}
		}
		#endregion

		#region -	MaxWallThickness
		/// <summary>
		/// Gets or sets the maximum value of the <see cref="WallThickness" /> property.
		/// </summary>
		public double MaxWallThickness { get; set; }
		#endregion

		#region -	MinWallThickness
		/// <summary>
		/// Gets or sets the minimum value of the <see cref="WallThickness" /> property.
		/// </summary>
		public double MinWallThickness { get; set; }
		#endregion

		#region -	WallThicknessUnit
		/// <summary>
		/// Gets the unit for the <see cref="WallThickness" />, <see cref="MaxWallThickness" />, and <see cref="MinWallThickness" /> properties.
		/// </summary>
		public SketchDimensionUnit WallThicknessUnit { get; private set; }
		#endregion

		#region -	CeilingHeight
		/// <summary>
		/// Gets or sets the ceiling height.
		/// </summary>
		public double CeilingHeight
		{
			get
			{
				return this._userPreferences.CeilingHeight;
			}

			set
			{
				if (this.ChangeFlags != null && this._userPreferences.CeilingHeight != value)
				{
					this.ChangeFlags.CeilingHeightChanged = true;
				}

				this._userPreferences.CeilingHeight = value;
			}
		}
		#endregion

		#region -	MaxCeilingHeight
		/// <summary>
		/// Gets or sets the maximum value of the <see cref="CeilingHeight" /> property.
		/// </summary>
		public double MaxCeilingHeight { get; set; }
		#endregion

		#region -	MinCeilingHeight
		/// <summary>
		/// Gets or sets the minimum value of the <see cref="CeilingHeight" /> property.
		/// </summary>
		public double MinCeilingHeight { get; set; }
		#endregion

		#region -	CeilingHeightUnit
		/// <summary>
		/// Gets the unit for the <see cref="CeilingHeight" />, <see cref="MaxCeilingHeight" />, and <see cref="MinCeilingHeight" /> properties.
		/// </summary>
		public SketchDimensionUnit CeilingHeightUnit { get; private set; }
		#endregion

		#region -	ExtendExteriorWallsDown
		/// <summary>
		/// Gets or sets a value determining if exterior walls should be extended below the floor line.
		/// </summary>
		public bool ExtendExteriorWallsDown
		{
			get
			{
				return this._userPreferences.ExtendSurfaceDown;
			}

			set
			{
				if (this.ChangeFlags != null && this._userPreferences.ExtendSurfaceDown != value)
				{
					this.ChangeFlags.ExtendExtWallsDownChanged = true;
				}

				this._userPreferences.ExtendSurfaceDown = value;
			}
		}
		#endregion

		#region -	ExteriorWallsDown
		/// <summary>
		/// Gets or sets the exterior wall extension length.
		/// </summary>
		public double ExteriorWallsDown
		{
			get
			{
				return this._userPreferences.ExtendSurfaceDownLength;
			}

			set
			{
				if (this.ChangeFlags != null && this._userPreferences.ExtendSurfaceDownLength != value)
				{
					this.ChangeFlags.ExtendExtWallsDownLengthChanged = true;
				}

				this._userPreferences.ExtendSurfaceDownLength = value;
			}
		}
		#endregion

		#region -	MaxExteriorWallsDown
		/// <summary>
		/// Gets or sets the maximum value of the <see cref="ExteriorWallsDown" /> property.
		/// </summary>
		public double MaxExteriorWallsDown { get; set; }
		#endregion

		#region -	MinExteriorWallsDown
		/// <summary>
		/// Gets or sets the minimum value of the <see cref="ExteriorWallsDown" /> property.
		/// </summary>
		public double MinExteriorWallsDown { get; set; }
		#endregion

		#region -	ExteriorWallsDownUnit
		/// <summary>
		/// Gets the unit for the <see cref="ExteriorWallsDown" />, <see cref="MaxExteriorWallsDown" />, and <see cref="MinExteriorWallsDown" /> properties.
		/// </summary>
		public SketchDimensionUnit ExteriorWallsDownUnit { get; private set; }
		#endregion

		#region -	EnableExistingProposed
		/// <summary>
		/// Gets or sets a value indicating whether existing to proposed is enabled.
		/// </summary>
		public bool EnableExistingProposed
		{
			get
			{
				return this._userPreferences.ExistingProposed;
			}

			set
			{
				if (this.ChangeFlags != null && this._userPreferences.ExistingProposed != value)
				{
					this.ChangeFlags.ExistingProposedChanged = true;
				}

				this._userPreferences.ExistingProposed = value;
			}
		}
		#endregion

		#region -	StartWithProposed
		/// <summary>
		/// Gets or sets a value indicating whether Start with Proposed is enabled.
		/// </summary>
		public bool StartWithProposed
		{
			get
			{
				return this._userPreferences.StartWithProposed;
			}

			set
			{
				if (this.ChangeFlags != null && this._userPreferences.StartWithProposed != value)
				{
					this.ChangeFlags.StartWithProposedChanged = true;
				}

				this._userPreferences.StartWithProposed = value;
			}
		}
		#endregion

		#region -	RoofIntersect
		/// <summary>
		/// Gets or sets a value indicating whether the roof intersect is enabled.
		/// </summary>
		public bool RoofIntersect
		{
			get
			{
				return this._userPreferences.RoofIntersectLevels;
			}

			set
			{
				if (this.ChangeFlags != null && this._userPreferences.RoofIntersectLevels != value)
				{
					this.ChangeFlags.RoofIntersectChanged = true;
				}

				this._userPreferences.RoofIntersectLevels = value;
			}
		}
		#endregion
		#endregion

		#region +	Methods
		#region -	SetUnits
		/// <summary>
		/// Sets the unit for the different property on the General panel.
		/// </summary>
		/// <param name="isMetric">Value indicating whether the value should be metric or not.</param>
		private void SetUnits(bool isMetric)
		{
			// Imperial uses inches for grid, snap, merge snap and wall thickness, but feet for
			// ceiling height and wall extension. Metric uses meters throughout.
			this.DisplayGridUnit = isMetric ? SketchDimensionUnit.Meter : SketchDimensionUnit.Inch;
			this.SnapGridUnit = isMetric ? SketchDimensionUnit.Meter : SketchDimensionUnit.Inch;
			this.MergeSnapUnit = isMetric ? SketchDimensionUnit.Meter : SketchDimensionUnit.Inch;
			this.WallThicknessUnit = isMetric ? SketchDimensionUnit.Meter : SketchDimensionUnit.Inch;
			this.CeilingHeightUnit = isMetric ? SketchDimensionUnit.Meter : SketchDimensionUnit.Foot;
			this.ExteriorWallsDownUnit = isMetric ? SketchDimensionUnit.Meter : SketchDimensionUnit.Foot;
		}
		#endregion

		#region -	SaveSkData
		/// <summary>
		/// Saves this model's Sketch data back to a component.
		/// </summary>
		/// <param name="prefs">The Preferences.</param>
		/// <returns>Value indicating whether the data has change or not.</returns>
		public bool SaveSkData([NotNull] Preferences prefs)
		{
            // Throws InvalidCastException when prefs is not a DocumentPreferences.
            var userPrefs = (DocumentPreferences)prefs;
			bool changed = false;

			// Compare the sizes as stored
            if (Changed(userPrefs.WallThickness, this.WallThickness, ref changed))
			{
                userPrefs.WallThickness = this.WallThickness;
			}
            if (Changed(userPrefs.CeilingHeight, this.CeilingHeight, ref changed))
			{
                userPrefs.CeilingHeight = this.CeilingHeight;
			}
            // Like the sizes around it, this length is compared without truncation.
            if (Changed(userPrefs.ExtendSurfaceDownLength, this.ExteriorWallsDown, ref changed))
			{
                userPrefs.ExtendSurfaceDownLength = this.ExteriorWallsDown;
			}
            if (Changed(userPrefs.GridSize, this.DisplayGridSize, ref changed))
			{
                userPrefs.GridSize = this.DisplayGridSize;
			}
            if (Changed(userPrefs.SnapGridSize, this.SnapGridSize, ref changed))
			{
                userPrefs.SnapGridSize = this.SnapGridSize;
			}
            if (Changed(userPrefs.MergeSnapDist, this.MergeSnapSize, ref changed))
			{
                userPrefs.MergeSnapDist = this.MergeSnapSize;
			}

            if (Changed(userPrefs.ExistingProposed, this.EnableExistingProposed, ref changed))
			{
                userPrefs.ExistingProposed = this.EnableExistingProposed;
			}
            if (Changed(userPrefs.StartWithProposed, this.StartWithProposed, ref changed))
			{
                userPrefs.StartWithProposed = this.StartWithProposed;
			}
            if (Changed(userPrefs.ManualUpdateAlgorithm, this.ManualCalculation, ref changed))
			{
				userPrefs.ManualUpdateAlgorithm = this.ManualCalculation;
			}
            if (Changed(userPrefs.ExtendSurfaceDown, this.ExtendExteriorWallsDown, ref changed))
			{
                userPrefs.ExtendSurfaceDown = this.ExtendExteriorWallsDown;
			}
            if (Changed(userPrefs.RoofIntersectLevels, this.RoofIntersect, ref changed))
			{
				userPrefs.RoofIntersectLevels = this.RoofIntersect;
			}
            if (Changed(userPrefs.Grid, this.DisplayGrid, ref changed))
			{
				userPrefs.Grid = this.DisplayGrid;
			}
            if (Changed(userPrefs.SnapGrid, this.SnapGrid, ref changed))
			{
				userPrefs.SnapGrid = this.SnapGrid;
			}
            if (Changed(userPrefs.MergeSnap, this.MergeSnap, ref changed))
			{
				userPrefs.MergeSnap = this.MergeSnap;
			}

			// True when any field differed. If prefs is the same object the properties read from,
			// every comparison is equal and this stays false.
			return changed;
		}
		#endregion

		#region -	LoadSkData
		/// <summary>
		/// Takes data from a component and converts it into Sketch data.
		/// </summary>
		/// <param name="prefs">The Preferences.</param>
		public void LoadSkData([NotNull] Preferences prefs)
		{
            // Same cast rule as SaveSkData.
            var userPrefs = (DocumentPreferences)prefs;
            // Goes through the setters, so each value that differs from the backing preferences
            // raises its change flag.
            this.WallThickness = userPrefs.WallThickness;
            this.CeilingHeight = userPrefs.CeilingHeight;

            this.DisplayGrid = userPrefs.Grid;
            this.DisplayGridSize = userPrefs.GridSize;

            this.SnapGrid = userPrefs.SnapGrid;
            this.SnapGridSize = userPrefs.SnapGridSize;
            this.MergeSnap = userPrefs.MergeSnap;
            this.MergeSnapSize = userPrefs.MergeSnapDist;

            this.EnableExistingProposed = userPrefs.ExistingProposed;
            this.StartWithProposed = userPrefs.StartWithProposed;

			this.ManualCalculation = userPrefs.ManualUpdateAlgorithm;

            this.ExtendExteriorWallsDown = userPrefs.ExtendSurfaceDown;
            this.ExteriorWallsDown = userPrefs.ExtendSurfaceDownLength;
            this.RoofIntersect = userPrefs.RoofIntersectLevels;
		}
		#endregion
		#endregion
	}
}
