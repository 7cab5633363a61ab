/*
 * Holds per-document drawing and estimating settings (walls, grid and snapping, windows, doors,
 * missing walls, stairs and fill cutting) as typed properties on top of the Preferences base, plus
 * a free-form dictionary for anything else. SetDefault fills most typed fields with imperial or
 * metric defaults and then applies overrides picked by a profile code. Set copies another instance
 * field by field and replaces the dictionary's contents. GetAll merges the dictionary entries into
 * what the base class collects. Some fields, such as the window and door type and style values and
 * the deduct-opening amounts, are never given defaults and only change through Set or their
 * setters.
 */
using System.Collections.Generic;
using Core.Data;
using Core.Sys;

namespace Sketch.Interface {
	/// <summary>
	/// Each typed setting is a private field behind a property tagged with a PersistAs string; a
	/// few tags differ from the field names (DoorLeftHandSwing for _doorLeftHand, StairShowLabel
	/// for _stairShowLabels), so check both when renaming.
	/// </summary>
	public class DocumentPreferences:Preferences {
		private bool _existingProposed;
		private bool _startWithProposed;
		private double _wallThickness;
		private double _ceilingHeight;

		private bool _extendSurfaceDown;
		private double _extendSurfaceDownLength;

		private bool _grid;
		private double _gridSize;

		private bool _snapGrid;
		private double _snapGridSize;
		
		private bool _mergeSnap;
		private double _mergeSnapDist;

		private bool _manualUpdateAlgorithm;
		
		private bool _roofIntersectLevels;
		

		/// <summary>
		/// Only _window has an explicit initializer, and SetDefault never assigns it or the type,
		/// shape and style ints that follow, so they stay 0 on a new instance unless Set or a
		/// setter changes them.
		/// </summary>
		private int _window = 0;
		private int _windowType;
		private int _windowShape;
		private int _doorType;
		private int _doorStyle;

		private double _windowHeight;
		private double _windowWidth;
		private double _windowDistFromFloor;
		private bool _windowDisplayGrid;
		private bool _windowIgnoreOpening;
		private bool _windowUseFineTuneFeature;
		/// <summary>
		/// Neither deduct-opening amount, nor the missing-wall pair below, is touched by
		/// SetDefault; they hold 0 until copied or set.
		/// </summary>
		private double _windowDeductOpening;

		private double _doorHeight;
		private double _doorWidth;
		private double _doorDistFromFloor;
		private bool _doorDouble;
		private bool _doorIgnoreOpening;
		private double _doorDeductOpening;
		private int _doorAngle;
		private bool _doorLeftHand;
		private bool _doorUseFineTuneFeature;

		private bool _missingWallIgnoreOpening;
		private double _missingWallDeductOpening;

		private double _stairWidth;
		private double _stairDesiredRiserHeight;
		private double _stairDesiredTreadWidth;
		private int    _stairDefaultWallType;
		private bool   _stairShowLabels;

		/// <summary>
		/// The fill and overcut lengths are stored as ints, so SetDefault casts each converted
		/// length and drops any fractional part.
		/// </summary>
		private int _maxFillPieces;
		private int _minFillCut;
		private int _minFillCutWidth;
		private int _rollLengthOverCut;
		private int _seamAllowanceOvercut;
		private bool _useScrap;

		/// <summary>
		/// Readonly, so Set clears and refills this same dictionary instead of swapping it, and
		/// OtherPrefs always hands out this one live instance.
		/// </summary>
		private readonly Dictionary<string, object> _otherPrefs = new Dictionary<string, object>();
	    /// <summary>
	    /// Copied by Set but never given a value in SetDefault, so it keeps 0 or whatever was last
	    /// copied or set.
	    /// </summary>
	    private double _stairOvercut;

		/// <summary>
		/// Leaves every field at its type default and the dictionary empty, without the two entries
		/// the copy constructor seeds.
		/// </summary>
		public DocumentPreferences() {}

		/// <summary>
		/// The two seeded entries apply only in theory: Set clears _otherPrefs before copying, so
		/// with any non-null prefs they are replaced by the source's entries, and they survive only
		/// when prefs is null.
		/// </summary>
		public DocumentPreferences(DocumentPreferences prefs) {
			//default to true
			this._otherPrefs["ShowAbbrevVariableNames"] = true;
			//default to empty str
			this._otherPrefs["DocPrefs"] = "";

			Set(prefs);
		}

		[PersistAs("StartWithProposed")]
		public bool StartWithProposed {
			get { return _startWithProposed; }
			set { _startWithProposed = value; }
		}

		[PersistAs("ExistingProposed")]
		public bool ExistingProposed {
			get { return _existingProposed; }
			set { _existingProposed = value; }
		}

		[PersistAs("WallThickness")]
		public double WallThickness {
			get { return _wallThickness; }
			set { _wallThickness = value; }
		}

		[PersistAs("CeilingHeight")]
		public double CeilingHeight {
			get { return _ceilingHeight; }
			set { _ceilingHeight = value; }
		}

		[PersistAs("ExtendSurfaceDown")]
		public bool ExtendSurfaceDown {
			get { return _extendSurfaceDown; }
			set { _extendSurfaceDown = value; }
		}

		[PersistAs("ExtendSurfaceDownLength")]
		public double ExtendSurfaceDownLength {
			get { return _extendSurfaceDownLength; }
			set { _extendSurfaceDownLength = value; }
		}

		[PersistAs("Grid")]
		public bool Grid {
			get { return _grid; }
			set { _grid = value; }
		}

		[PersistAs("GridSize")]
		public double GridSize {
			get { return _gridSize; }
			set { _gridSize = value; }
		}

		[PersistAs("SnapGrid")]
		public bool SnapGrid {
			get { return _snapGrid; }
			set { _snapGrid = value; }
		}

		[PersistAs("SnapGridSize")]
		public double SnapGridSize {
			get { return _snapGridSize; }
			set { _snapGridSize = value; }
		}

		[PersistAs("MergeSnap")]
		public bool MergeSnap {
			get { return _mergeSnap; }
			set { _mergeSnap = value; }
		}

		[PersistAs("MergeSnapDist")]
		public double MergeSnapDist {
			get { return _mergeSnapDist; }
			set { _mergeSnapDist = value; }
		}

		[PersistAs("ManualUpdateAlgorithm")]
		public bool ManualUpdateAlgorithm {
			get { return _manualUpdateAlgorithm; }
			set { _manualUpdateAlgorithm = value; }
		}

		[PersistAs("RoofIntersectLevels")]
		public bool RoofIntersectLevels {
			get { return _roofIntersectLevels; }
			set { _roofIntersectLevels = value; }
		}

		[PersistAs("Window")]
		public int Window {
			get { return _window; }
			set { _window = value; }
		}

		[PersistAs("WindowType")]
		public int WindowType {
			get { return _windowType; }
			set { _windowType = value; }
		}

		[PersistAs("WindowShape")]
		public int WindowShape {
			get { return _windowShape; }
			set { _windowShape = value; }
		}

		[PersistAs("DoorType")]
		public int DoorType {
			get { return _doorType; }
			set { _doorType = value; }
		}

		[PersistAs("DoorStyle")]
		public int DoorStyle {
			get { return _doorStyle; }
			set { _doorStyle = value; }
		}

		[PersistAs("WindowHeight")]
		public double WindowHeight {
			get { return _windowHeight; }
			set { _windowHeight = value; }
		}

		[PersistAs("WindowWidth")]
		public double WindowWidth {
			get { return _windowWidth; }
			set { _windowWidth = value; }
		}

		[PersistAs("WindowDistanceFromFloor")]
		public double WindowDistanceFromFloor {
			get { return _windowDistFromFloor; }
			set { _windowDistFromFloor = value; }
		}

		[PersistAs("WindowDisplayGrid")]
		public bool WindowDisplayGrid {
			get { return _windowDisplayGrid; }
			set { _windowDisplayGrid = value; }
		}

		[PersistAs("WindowIgnoreOpening")]
		public bool WindowIgnoreOpening {
			get { return _windowIgnoreOpening; }
			set { _windowIgnoreOpening = value; }
		}

		[PersistAs("WindowDeductOpening")]
		public double WindowDeductOpening {
			get { return _windowDeductOpening; }
			set { _windowDeductOpening = value; }
		}

		[PersistAs("WindowUseFineTuneFeature")]
		public bool WindowUseFineTuneFeature {
			get { return _windowUseFineTuneFeature; }
			set { _windowUseFineTuneFeature = value; }
		}

		[PersistAs("DoorHeight")]
		public double DoorHeight {
			get { return _doorHeight; }
			set { _doorHeight = value; }
		}

		[PersistAs("DoorWidth")]
		public double DoorWidth {
			get { return _doorWidth; }
			set { _doorWidth = value; }
		}

		[PersistAs("DoorDistanceFromFloor")]
		public double DoorDistanceFromFloor {
			get { return _doorDistFromFloor; }
			set { _doorDistFromFloor = value; }
		}

		[PersistAs("DoorDouble")]
		public bool DoorDouble {
			get { return _doorDouble; }
			set { _doorDouble = value; }
		}

		[PersistAs("DoorIgnoreOpening")]
		public bool DoorIgnoreOpening {
			get { return _doorIgnoreOpening; }
			set { _doorIgnoreOpening = value; }
		}

		[PersistAs("DoorDeductOpening")]
		public double DoorDeductOpening {
			get { return _doorDeductOpening; }
			set { _doorDeductOpening = value; }
		}

		[PersistAs("DoorAngle")]
		public int DoorAngle {
			get { return _doorAngle; }
			set { _doorAngle = value; }
		}

		[PersistAs("DoorLeftHandSwing")]
		public bool DoorLeftHandSwing {
			get { return _doorLeftHand; }
			set { _doorLeftHand = value; }
		}

		[PersistAs("DoorUseFineTuneFeature")]
		public bool DoorUseFineTuneFeature {
			get { return _doorUseFineTuneFeature; }
			set { _doorUseFineTuneFeature = value; }
		}

		[PersistAs("MissingWallDeductOpening")]
		public double MissingWallDeductOpening {
			get { return _missingWallDeductOpening; }
			set { _missingWallDeductOpening = value; }
		}

		[PersistAs("MissingWallIgnoreOpening")]
		public bool MissingWallIgnoreOpening {
			get { return _missingWallIgnoreOpening; }
			set { _missingWallIgnoreOpening = value; }
		}

		[PersistAs("StairWidth")]
		public double StairWidth {
			get { return _stairWidth; }
			set { _stairWidth = value; }
		}

		[PersistAs("StairDesiredRiserHeight")]
		public double StairDesiredRiserHeight {
			get { return _stairDesiredRiserHeight; }
			set { _stairDesiredRiserHeight = value; }
		}

		[PersistAs("StairDesiredTreadWidth")]
		public double StairDesiredTreadWidth {
			get { return _stairDesiredTreadWidth; }
			set { _stairDesiredTreadWidth = value; }
		}

		[PersistAs("StairDefaultWallType")]
		public int StairDefaultWallType {
			get { return _stairDefaultWallType; }
			set { _stairDefaultWallType = value; }
		}

		[PersistAs("StairShowLabel")]
		public bool StairShowLabel {
			get { return _stairShowLabels; }
			set { _stairShowLabels = value; }
		}

		[PersistAs("MaxFillPieces")]
		public int MaxFillPieces {
			get { return _maxFillPieces; }
			set { _maxFillPieces = value; }
		}

		[PersistAs("MinFillCut")]
		public int MinFillCut {
			get { return _minFillCut; }
			set { _minFillCut = value; }
		}

		[PersistAs("MinFillCutWidth")]
		public int MinFillCutWidth {
			get { return _minFillCutWidth; }
			set { _minFillCutWidth = value; }
		}

		[PersistAs("RollLengthOverCut")]
		public int RollLengthOverCut {
			get { return _rollLengthOverCut; }
			set { _rollLengthOverCut = value; }
		}

		[PersistAs("SeamAllowanceOvercut")]
		public int SeamAllowanceOvercut {
			get { return _seamAllowanceOvercut; }
			set { _seamAllowanceOvercut = value; }
		}

		[PersistAs("UseScrap")]
		public bool UseScrap {
			get { return _useScrap; }
			set { _useScrap = value; }
		}

		[PersistAs("StairOvercut")]
		public double StairOvercut {
			get { return _stairOvercut; }
			set { _stairOvercut = value; }
		}

		/// <summary>
		/// Callers get the live dictionary, so their edits change this instance directly and show
		/// up in the next GetAll or in a copy made by Set.
		/// </summary>
		public Dictionary<string, object> OtherPrefs {
			get { return this._otherPrefs; }
		}

		/// <summary>
		/// Copies only when prefs is a DocumentPreferences; null or another Preferences type leaves
		/// this instance untouched. Value fields are copied directly, and dictionary entries are
		/// re-added one by one, so the two dictionaries are separate objects but any reference-type
		/// values in them are shared.
		/// </summary>
		public virtual void Set(Preferences prefs) {
			DocumentPreferences p = prefs as DocumentPreferences;
			if (p != null) {
				this._existingProposed = p._existingProposed;
				this._startWithProposed = p._startWithProposed;
				this._wallThickness = p._wallThickness;
				this._extendSurfaceDown = p._extendSurfaceDown;
				this._extendSurfaceDownLength = p._extendSurfaceDownLength;
				this._ceilingHeight = p._ceilingHeight;
				this._grid = p._grid;
				this._gridSize = p._gridSize;
				this._snapGrid = p._snapGrid;
				this._snapGridSize = p._snapGridSize;
				this._mergeSnap = p._mergeSnap;
				this._mergeSnapDist = p._mergeSnapDist;
				this._manualUpdateAlgorithm = p._manualUpdateAlgorithm;
				this._roofIntersectLevels = p._roofIntersectLevels;

				this._windowHeight = p._windowHeight;
				this._windowWidth = p._windowWidth;
				this._windowDistFromFloor = p._windowDistFromFloor;
				this._windowDisplayGrid = p._windowDisplayGrid;
				this._windowIgnoreOpening = p._windowIgnoreOpening;
				this._windowDeductOpening = p._windowDeductOpening;
				this._windowUseFineTuneFeature = p._windowUseFineTuneFeature;

				this._window = p._window;
				this._windowType = p._windowType;
				this._windowShape = p._windowShape;

				this._doorType = p._doorType;
				this._doorStyle = p._doorStyle;
				this._doorHeight = p._doorHeight;
				this._doorWidth = p._doorWidth;
				this._doorDistFromFloor = p._doorDistFromFloor;
				this._doorDouble = p._doorDouble;
				this._doorIgnoreOpening = p._doorIgnoreOpening;
				this._doorDeductOpening = p._doorDeductOpening;
				this._doorAngle = p._doorAngle;
				this._doorLeftHand = p._doorLeftHand;
				this._doorUseFineTuneFeature = p._doorUseFineTuneFeature;

				this._missingWallIgnoreOpening= p._missingWallIgnoreOpening; 
				this._missingWallDeductOpening = p._missingWallDeductOpening;

                this._stairWidth = p._stairWidth;
                this._stairDesiredRiserHeight = p._stairDesiredRiserHeight;
                this._stairDesiredTreadWidth = p._stairDesiredTreadWidth;
                this._stairDefaultWallType = p._stairDefaultWallType;
                this._stairShowLabels = p._stairShowLabels;

				this._maxFillPieces = p._maxFillPieces;
				this._minFillCut = p._minFillCut;
				this._minFillCutWidth = p._minFillCutWidth;
				this._rollLengthOverCut = p._rollLengthOverCut;
				this._seamAllowanceOvercut = p._seamAllowanceOvercut;
				this._useScrap = p._useScrap;
				this._stairOvercut = p._stairOvercut;

				// Clearing first drops keys the source lacks and keeps Add from throwing on a key
				// already present here.
				this._otherPrefs.Clear();
				foreach (string k in p._otherPrefs.Keys) {
					this._otherPrefs.Add(k, p._otherPrefs[k]);
				}
			}
		}

		/// <summary>
		/// Assigns defaults for a new document. isMetric picks each length, which is converted
		/// through Units, and then the profile switch overrides selected values. Fields not
		/// assigned here keep whatever they already held.
		/// </summary>
		public void SetDefault(string profileCode, bool isMetric) {
			// Both proposed flags receive the same result from the product build-type check.
			_existingProposed = _startWithProposed = BuildType.IsRemodeler(BuildType.Product);

			if (!isMetric) {
				this._wallThickness = Units.FromInches(4);
			} else {
				//METRIC
				_wallThickness = Units.FromMM(100);
			}

			// Both branches use eight feet, so the ceiling height does not depend on isMetric.
			if (!isMetric) {
				this._ceilingHeight = Units.FromFeet(8);
			} else {
				//METRIC
				this._ceilingHeight = Units.FromFeet(8);
			}

			this._grid = false;
			// The grid starts hidden while snap and merge snapping below start on, each with its
			// own spacing.
			if (!isMetric) {
				this._gridSize = Units.FromInches(12);
			} else {
				//METRIC;
				this._gridSize = Units.FromCM(10);
			}

			this._snapGrid = true;
			if (!isMetric) {
				this._snapGridSize = Units.FromInches(1);
			} else {
				//METRIC
				_snapGridSize = Units.FromCM(1);
			}

			this._mergeSnap = true;
			if (!isMetric) {
				this._mergeSnapDist = Units.FromInches(6);
			} else {
				//METRIC;
				this._mergeSnapDist = Units.FromCM(10);
			}

			this._manualUpdateAlgorithm = false;

			this._extendSurfaceDown = true;
			if (!isMetric) {
				this._extendSurfaceDownLength = Units.FromFeet(1);
			} else {
				//METRIC
				_extendSurfaceDownLength = Units.FromCM(10);
			}

			this._roofIntersectLevels = true;


			if (!isMetric) {
				this._windowHeight = Units.FromFeet(4);
			} else {
				//METRIC
				_windowHeight = Units.FromMM(1250);
			}

			if (!isMetric) {
				_windowWidth = Units.FromFeet(5);
			} else {
				//METRIC
				this._windowWidth = Units.FromMM(1500);
			}

			if (!isMetric) {
				this._windowDistFromFloor = Units.FromFeet(3);
			} else {
				//METRIC
				this._windowDistFromFloor = Units.FromMM(1000);
			}
			this._windowDisplayGrid = true;
			this._windowIgnoreOpening = true;
			this._windowUseFineTuneFeature = true;

			if (!isMetric) {
				// The imperial door height and width use the two-argument FromFeet overload,
				// unlike the single-argument calls elsewhere.
				this._doorHeight = Units.FromFeet(6, 8);
			} else {
				//METRIC
				_doorHeight = Units.FromMM(2000);
			}
			if (!isMetric) {
				this._doorWidth = Units.FromFeet(2, 6);
			} else {
				//METRIC
				_doorWidth = Units.FromMM(750);
			}

			// Door distance from the floor is zero in both unit systems, so there is no isMetric
			// branch here.
			this._doorDistFromFloor = Units.FromFeet(0);
			this._doorDouble = false;
			this._doorIgnoreOpening = true;
			// The door angle is a bare int with no Units conversion, unlike the lengths around it.
			this._doorAngle = 20;
			this._doorLeftHand = false;
			this._doorUseFineTuneFeature = true;

            if (!isMetric) {
                this._stairWidth = Units.FromFeet(3);
            } else {
                _stairWidth = Units.FromMM(1000);
            }

		    // The imperial riser height is assigned as a literal without going through Units,
		    // while the metric branch converts 200 mm; changing how Units scales values would
		    // affect the metric value only.
		    this._stairDesiredRiserHeight = !isMetric ? 952.5 : Units.FromMM(200);
		    this._stairDesiredTreadWidth = !isMetric ? Units.FromInches(11) : Units.FromMM(300);
		    this._stairDefaultWallType = 0;
		    this._stairShowLabels = false;

			// Four fill pieces by default; several profiles below lower it to 3 or 2.
			this._maxFillPieces = 4;
			if (!isMetric) {
				// The cast truncates toward zero, so a converted length of 609.6 would be stored
				// as 609.
				this._minFillCut = (int)Units.FromFeet(2);
			} else {
				this._minFillCut = (int)Units.FromMM(610);
			}
			if (!isMetric) {
				this._minFillCutWidth = (int)Units.FromFeet(2);
			} else {
				this._minFillCutWidth = (int)Units.FromMM(610);
			}

			if (!isMetric) {
				_rollLengthOverCut = (int)Units.FromInches(3);
			} else {
				_rollLengthOverCut = (int)Units.FromMM(76);
			}
			if (!isMetric) {
				_seamAllowanceOvercut = (int)Units.FromInches(3);
			} else {
				_seamAllowanceOvercut = (int)Units.FromMM(76);
			}
			this._useScrap = false;
			// Profile overrides run after every default has been set. Because nothing follows the
			// switch, cases ending in return behave the same as those ending in break. A null or
			// unknown code matches no case and leaves the defaults as they are.
			switch (profileCode) {
				case "5O":
					this._windowIgnoreOpening = false;
					this._doorIgnoreOpening = false;
					return;
				case "92":
					this._windowIgnoreOpening = false;
					this._doorIgnoreOpening = false;
					this._maxFillPieces = 3;
					return;
				case "2T":
					this._useScrap = true;
					return;
				case "91":
				case "90":
					this._useScrap = true;
					break;
				case "68":
					// Zeroing both overcut allowances for this profile replaces whichever unit
					// branch set them above.
					this._rollLengthOverCut = (int)Units.FromInches(0);
					this._seamAllowanceOvercut = (int)Units.FromInches(0);
					this._useScrap = true;
					break;
				case "5R":
					// These overrides are imperial conversions applied even when isMetric is true,
					// so the metric choices above are replaced for this profile.
					this._ceilingHeight = Units.FromInches(92);
					this._grid = true;
					this._useScrap = true;
					this._windowWidth = Units.FromInches(32);
					this._windowDistFromFloor = Units.FromInches(30);
					this._extendSurfaceDownLength = Units.FromFeet(0);
					this._windowIgnoreOpening = false;
					this._doorIgnoreOpening = false;
					this._maxFillPieces = 3;
					return;
				case "A0":
					this._doorIgnoreOpening = false;
					this._windowIgnoreOpening = false;
					break;
				case "AR":
				case "71":
					this._doorIgnoreOpening = false;
					this._windowIgnoreOpening = false;
					this._maxFillPieces = 2;
					this._useScrap = true;
					return;
				case "AJ":
					this._doorIgnoreOpening = false;
					this._windowIgnoreOpening = false;
					break;
				case "6F":
					this._maxFillPieces = 3;
					this._useScrap = true;
					this._grid = true;
					this._extendSurfaceDown = false;
					// This profile also narrows the window width, whichever unit branch set it
					// above.
					this._windowWidth = Units.FromFeet(2, 6);
					break;
				case "AV":
					this._grid = true;
					break;
				case "9X":
					this._useScrap = true;
					break;
				case "AZ":
					this._doorIgnoreOpening = false;
					this._windowIgnoreOpening = false;
					break;
			}
		}


		/// <summary>
		/// Starts from the base class's dictionary, then passes each OtherPrefs entry with the same
		/// saveValAsString flag to AddPropValue. How a key already present in dict is handled
		/// depends on AddPropValue.
		/// </summary>
		public override Dictionary<string, object> GetAll(bool saveValAsString) {
			Dictionary<string, object> dict = base.GetAll(saveValAsString);

			foreach (string k in this._otherPrefs.Keys) {
				Preferences.AddPropValue(dict, k, this._otherPrefs[k], saveValAsString);
			}
			return dict;
		}
	}
}
