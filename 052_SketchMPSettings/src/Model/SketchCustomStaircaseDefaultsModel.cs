namespace Sketch.MP.Settings.Model
{
	using System.Collections.ObjectModel;

	using static Core.Data.PreferenceChanges;
	using Core.Sys;

	using Sketch.Data.Res;
	using Sketch.Interface;
	using Sketch.MP.Settings.Model;

	/// <summary>
	/// Contains the data for the Stairs options of the Settings dialog.
	/// </summary>
	public class SketchCustomStaircaseDefaultsModel : SketchOptionsCtrlModel
	{
		/// <summary>The user's preferences</summary>
		private DocumentPreferences _userPreferences;

		#region +	Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="SketchCustomStaircaseDefaultsModel" /> class.
		/// </summary>
		/// <param name="readOnly">Value indicating whether the model should only read data from the preferences.</param>
		/// <param name="userPreferences">A <see cref="UserPreferences" /> objects containing all user preferences for the application.</param>
		/// <param name="docPreferences">A <see cref="DocumentPreferences" /> object containing all preferences for the specific document.</param>
		/// <param name="changeFlags">An <cref>SketchCustomStaircaseDefaultsChangeFlags</cref> object containing all change flags for the data to be modified.</param>
		/// <param name="isMetric">Value indicating whether the unit type is metric</param>
		public SketchCustomStaircaseDefaultsModel(bool readOnly, UserPreferences userPreferences, DocumentPreferences docPreferences,
			SketchCustomStaircaseDefaultsChangeFlags changeFlags, bool isMetric)
		{
			// The flags object may be null; every setter checks for that and then only skips
			// flagging, never the write itself.
			this.ChangeFlags = changeFlags;
			// When user preferences are given they take priority and document preferences are
			// ignored. Because UserPreferences is stored in a DocumentPreferences field, it has to
			// be assignable to that type. The model keeps no copy: every property below reads and
			// writes this object directly.
			this._userPreferences = userPreferences != null ? userPreferences : docPreferences;
			this.ReadOnly = readOnly;
			this.UseMetric = isMetric;
			// Builds the list before the view can bind to it. SelectedWallIndex is stored as a
			// plain int, so the order of the entries matters.
			this.PopulateWallTypes();
			// Sets only the units. The Min and Max bounds are not set here and stay at zero until
			// a caller assigns them.
			this.SetUnits();
		}
		#endregion

		#region +	Properties
        /// <summary>
        /// Wall Type
        /// </summary>
        public ObservableCollection<string> WallTypes { get; private set; }
		#region -	ChangeFlags
		/// <summary>
		/// Gets a <cref>SketchCustomStaircaseDefaultsChangeFlags</cref> containing all change flags for the data to be modified.
		/// </summary>
		public SketchCustomStaircaseDefaultsChangeFlags ChangeFlags { get; private set; }
		#endregion

		#region -	ReadOnly
		/// <summary>
		/// Gets a value indicating whether the model should only read data from the preferences.
		/// </summary>
		public bool ReadOnly { get; private set; }
		#endregion

		#region -	StairCaseWidth
		/// <summary>
		/// Gets or sets the default staircase width.
		/// </summary>
		public double StairCaseWidth
		{
			get
			{
				return this._userPreferences.StairWidth;
			}

			// The write always happens. The flag is raised only when the value really differs and
			// a flags object exists. Nothing in this class ever clears a raised flag.
			set
			{
				// Exact double comparison: any difference, however small, counts as a change.
				if (this.ChangeFlags != null && this._userPreferences.StairWidth != value)
				{
					this.ChangeFlags.StaircaseWidthChanged = true;
				}

				this._userPreferences.StairWidth = value;
			}
		}
		#endregion

		#region -	MaxStairCaseWidth
		/// <summary>
		/// Gets or sets the maximum value of the <see cref="StairCaseWidth" /> property.
		/// </summary>
		public double MaxStairCaseWidth { get; set; }
		#endregion

		#region -	MinStairCaseWidth
		/// <summary>
		/// Gets or sets the minimum value of the <see cref="StairCaseWidth" /> property.
		/// </summary>
		public double MinStairCaseWidth { get; set; }
		#endregion

		#region -	StairCaseWidthUnit
		/// <summary>
		/// Gets the unit for the <see cref="StairCaseWidth" />, <see cref="MaxStairCaseWidth" />, and <see cref="MinStairCaseWidth" /> properties.
		/// </summary>
		public SketchDimensionUnit StairCaseWidthUnit { get; private set; }
		#endregion

		#region -	RiserHeight
		/// <summary>
		/// Gets or sets the default staircase riser height.
		/// </summary>
		public double RiserHeight
		{
			get
			{
				return this._userPreferences.StairDesiredRiserHeight;
			}

			set
			{
				if (this.ChangeFlags != null && this._userPreferences.StairDesiredRiserHeight != value)
				{
					this.ChangeFlags.RiserHeightChanged = true;
				}

				this._userPreferences.StairDesiredRiserHeight = value;
			}
		}
		#endregion

		#region -	MaxRiserHeight
		/// <summary>
		/// Gets or sets the maximum value of the <see cref="RiserHeight" /> property.
		/// </summary>
		public double MaxRiserHeight { get; set; }
		#endregion

		#region -	MinRiserHeight
		/// <summary>
		/// Gets or sets the minimum value of the <see cref="RiserHeight" /> property.
		/// </summary>
		public double MinRiserHeight { get; set; }
		#endregion

		#region -	RiserHeightUnit
		/// <summary>
		/// Gets the unit for the <see cref="RiserHeight" />, <see cref="MaxRiserHeight" />, and <see cref="MinRiserHeight" /> properties.
		/// </summary>
		public SketchDimensionUnit RiserHeightUnit { get; private set; }
		#endregion

		#region -	TreadDepth
		/// <summary>
		/// Gets or sets the default staircase tread depth.
		/// </summary>
		public double TreadDepth
		{
			get
			{
				return this._userPreferences.StairDesiredTreadWidth;
			}

			set
			{
				if (this.ChangeFlags != null && this._userPreferences.StairDesiredTreadWidth != value)
				{
					this.ChangeFlags.TreadDepthChanged = true;
				}

				this._userPreferences.StairDesiredTreadWidth = value;
			}
		}
		#endregion

		#region -	MaxTreadDepth
		/// <summary>
		/// Gets or sets the maximum value of the <see cref="TreadDepth" /> property.
		/// </summary>
		public double MaxTreadDepth { get; set; }
		#endregion

		#region -	MinTreadDepth
		/// <summary>
		/// Gets or sets the minimum value of the <see cref="TreadDepth" /> property.
		/// </summary>
		public double MinTreadDepth { get; set; }
		#endregion

		#region -	TreadDepthUnit
		/// <summary>
		/// Gets the unit for the <see cref="TreadDepth" />, <see cref="MaxTreadDepth" />, and <see cref="MinTreadDepth" /> properties.
		/// </summary>
		public SketchDimensionUnit TreadDepthUnit { get; private set; }
		#endregion

        #region -	SelectedWallIndex
        /// <summary>
        /// Gets or sets the default staircase wall type.
        /// </summary>
        public int SelectedWallIndex
        {
            get
            {
                return this._userPreferences.StairDefaultWallType;
            }

            // The value is stored as given. It is not checked against the number of entries in
            // WallTypes.
            set
            {
                if (ChangeFlags != null && _userPreferences.StairDefaultWallType != value)
                {
                    ChangeFlags.DefaultWallTypeChanged = true;
                }
                this._userPreferences.StairDefaultWallType = value;
            }
        }
        #endregion

		#region -	ShowLabels
		/// <summary>
		/// Gets or sets Show Labels
		/// </summary>
		public bool ShowLabels
		{
			get
			{
                return _userPreferences.StairShowLabel;
			}

			set
			{
				if (ChangeFlags != null && _userPreferences.StairShowLabel != value)
                {
                    ChangeFlags.ShowLabelChanged = true;
				}
                _userPreferences.StairShowLabel = value;
			}
		}
		#endregion
		#endregion

		#region +	Methods
        #region -	PopulateWallTypes
        /// <summary>
        /// Populates the wall types collection
        /// </summary>
        private void PopulateWallTypes()
        {
            // The order is fixed: index 0, 1 and 2 in this order. Inserting or reordering entries
            // shifts which wall type an already stored index selects.
            WallTypes = new ObservableCollection<string>();
            WallTypes.Add(RC.GetStr("SKPROP_FULL"));
            WallTypes.Add(RC.GetStr("SKPROPDEF_MISSING_END_TO_END"));
            WallTypes.Add(RC.GetStr("SKPROP_MISSING_ABOVE_STAIRS"));
        }
        #endregion

        #region -	SetUnits
		/// <summary>
		/// Sets the unit for the different property on the Stairs panel.
		/// </summary>
		private void SetUnits()
		{
            // Imperial width uses feet, while riser and tread use inches. Metric uses meters for
            // all three. Converters that share one unit across these fields would mix them up.
            StairCaseWidthUnit = UseMetric ? SketchDimensionUnit.Meter : SketchDimensionUnit.Foot;
            RiserHeightUnit = UseMetric ? SketchDimensionUnit.Meter : SketchDimensionUnit.Inch;
            TreadDepthUnit = UseMetric ? SketchDimensionUnit.Meter : SketchDimensionUnit.Inch;
		}
		#endregion

		#region -	SaveSkData
		/// <summary>
		/// Saves this model's Sketch data back to a component.
		/// </summary>
		/// <param name="prefs">The Preferences.</param>
		/// <returns>Value indicating whether the data changed or not.</returns>
		public bool SaveSkData([NotNull] Preferences prefs)
		{
			// Throws InvalidCastException for any Preferences that is not a DocumentPreferences.
			var userPrefs = (DocumentPreferences)prefs;
			// Running result. Each Changed call receives it by reference, so it reports whether
			// any field differed, not just the last one.
			bool changed = false;

			// The model properties read the object given to the constructor. If prefs is that same
			// object, each pair compares equal and nothing is written.
			if (Changed(userPrefs.StairWidth, this.StairCaseWidth, ref changed))
			{
				userPrefs.StairWidth = StairCaseWidth;
			}
			if (Changed(userPrefs.StairDesiredRiserHeight, RiserHeight, ref changed))
			{
				userPrefs.StairDesiredRiserHeight = RiserHeight;
			}
			if (Changed(userPrefs.StairDesiredTreadWidth, TreadDepth, ref changed))
			{
				userPrefs.StairDesiredTreadWidth = TreadDepth;
			}
			if (Changed(userPrefs.StairDefaultWallType, SelectedWallIndex, ref changed))
			{
				userPrefs.StairDefaultWallType = SelectedWallIndex;
			}
			if (Changed(userPrefs.StairShowLabel, ShowLabels, ref changed))
			{
				userPrefs.StairShowLabel = ShowLabels;
			}
			
			// True when at least one field differed from prefs before it was copied.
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
			// Same cast rule as SaveSkData. An object of a different type throws here.
			var userPrefs = (DocumentPreferences)prefs;

			// Assigns through the property setters, so each value that differs from the backing
			// preferences raises its change flag. Loading the backing object into itself raises
			// none.
			this.StairCaseWidth = userPrefs.StairWidth;
			this.RiserHeight = userPrefs.StairDesiredRiserHeight;
			this.TreadDepth = userPrefs.StairDesiredTreadWidth;
			this.SelectedWallIndex = userPrefs.StairDefaultWallType;
			this.ShowLabels = userPrefs.StairShowLabel;
		}
		#endregion
		#endregion
	}
}
