/*
 * Presents the sketch door, window and missing-wall defaults to a bound view, passing every
 * property read and write straight through to a SketchDoorAndWindowDefaultsModel. The constructor
 * first picks the spinner unit and step from the model's metric flag. It then pushes fixed minimum
 * and maximum bounds into the model through the public setters, and only then creates the
 * AngleChanged command. Setters store into the model and then call OnChange with the property
 * name, plus any other names whose values the model works out from it. SaveSkData and LoadSkData
 * hand a Preferences object to the model to persist or restore the values.
 */
using Core.Sys;
using Sketch.MP.Settings.Model;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace Sketch.MP.Settings.Presenter
{
	public class SketchDoorAndWindowDefaultsPresenter : PreferencePagePresenter<SketchDoorAndWindowDefaultsModel>
	{
		// ------------------------ fields & accessors --------------------------
		private bool _enableInputControls = true;

		public SketchDoorAndWindowDefaultsPresenter(SketchDoorAndWindowDefaultsModel model)
			: base(model)
		{
			// The base constructor has already run, so this can read _model.UseMetric; SpinnerUnit
			// and SpinnerIncrement are fixed from this single read.
			InitializeUnits();
			// Each assignment goes through a public setter, so the bounds are stored in the model
			// and announced with OnChange; the same numbers are used whether or not the model is
			// metric.
			SetBounds();

			// Wraps OnAngleChanged as the ICommand the view invokes with the angle as its
			// parameter; the setter is private, so this is the only place it is assigned.
			AngleChanged = new RemoveCommand(new System.Action<object>(OnAngleChanged));
		}

		/// <summary>
		/// Does nothing; all setup happens in the constructor.
		/// </summary>
		public override void Initialized()
		{
		}

		private void SetBounds()
		{
			// Window maximums
			MaxWindowWidth = 15240;
			MaxWindowDistanceFromFloor = 10668;
			MaxWindowHeight = 12192;
			MaxWindowDeductOpening = 1000;

			// Door maximums
			MaxDoorWidth = 15240;
			MaxDoorDistanceFromFloor = 10668;
			MaxDoorHeight = 12192;
			MaxDoorDeductOpening = 1000;

			// Window minimums
			MinWindowWidth = 127;
			MinWindowDistanceFromFloor = 0;
			MinWindowHeight = 127;
			MinWindowDeductOpening = 0;

			// Door minimums
			MinDoorWidth = 127;
			MinDoorDistanceFromFloor = 0;
			MinDoorHeight = 127;
			MinDoorDeductOpening = 0;

			// Missing walls get only deduct-opening bounds, using the same limits as window and
			// door deduct openings.
			MaxMissingWallDeductOpening = 1000;
			MinMissingWallDeductOpening = 0;
		}

		// -------------------------------- methods -----------------------------	
		// This method will cause the property values for angle to change
		// angle values is either 20, 45 or 90
		private void OnAngleChanged(object parameter)
		{
			int intValue = 0;

			// The command parameter is expected as text such as "45"; text that does not parse as
			// an integer leaves the angle untouched and raises nothing.
			if (int.TryParse((string) parameter, out intValue))
			{
				// Notifications fire only when the model reports a change, and all three flags are
				// re-announced because moving from 90 to 45, for example, turns one flag off and
				// another on.
				if (_model.ChangeAngle(intValue) == true)
				{
					OnChange("IsAngle20");
					OnChange("IsAngle45");
					OnChange("IsAngle90");
				}
			}
		}

		private void InitializeUnits()
		{
			// With UseMetric true the spinner works in centimeters with a step of 50; otherwise it
			// works in inches with a step of 127.
			if (_model.UseMetric)
			{
				SpinnerUnit = SketchDimensionUnit.Centimeters;
				SpinnerIncrement = 50;
			}
			else
			{
				SpinnerUnit = SketchDimensionUnit.Inch;
				SpinnerIncrement = 127;
			}
		}

		public void SaveSkData([NotNull] Preferences prefs)
		{
			_model.SaveSkData(prefs);
		}

		/// <summary>
		/// The values are restored through the model only, and no OnChange is raised here.
		/// </summary>
		public void LoadSkData([NotNull] Preferences prefs)
		{
			_model.LoadSkData(prefs);
		}
		// ------------------------- ICommand accessors -------------------------
		public ICommand AngleChanged { get; private set; }

		// ----------------------- INotifyPropertyChanged --------------------

		public bool WindowOptionsEnabled
		{
			get
			{
				// This value is read-only and comes from the model; it is announced from
				// SelectedWindowChoice's setter, which is where this presenter can change it.
				return _model.WindowOptionsEnabled;
			}
		}
		/// <summary>
		/// The getter reads the model directly, and the setter stores into the model before calling
		/// OnChange with its own name, so the presenter keeps no copy; the writable properties
		/// below follow the same pattern.
		/// </summary>
		public double MaxWindowWidth
		{
			get { return _model.MaxWindowWidth; }
			set
			{
				_model.MaxWindowWidth = value;
				OnChange("MaxWindowWidth");
			}
		}

		public double MinWindowWidth
		{
			get { return _model.MinWindowWidth; }
			set
			{
				_model.MinWindowWidth = value;
				OnChange("MinWindowWidth");
			}
		}

		/// <summary>
		/// Unit properties have only getters, and the model supplies the unit; this presenter never
		/// announces a change for them.
		/// </summary>
		public SketchDimensionUnit WindowWidthUnit
		{
			get { return _model.WindowWidthUnit; }
		}

		public double WindowWidth
		{
			get { return _model.WindowWidth; }
			set
			{
				_model.WindowWidth = value;
				OnChange("WindowWidth");
			}
		}

		public double MaxWindowDistanceFromFloor
		{
			get { return _model.MaxWindowDistanceFromFloor; }
			set
			{
				_model.MaxWindowDistanceFromFloor = value;
				OnChange("MaxWindowDistanceFromFloor");
			}
		}


		public double MinWindowDistanceFromFloor
		{
			get { return _model.MinWindowDistanceFromFloor; }
			set
			{
				_model.MinWindowDistanceFromFloor = value;
				OnChange("MinWindowDistanceFromFloor");
			}
		}


		public SketchDimensionUnit WindowDistanceFromFloorUnit
		{
			get { return _model.WindowDistanceFromFloorUnit; }
		}

		public double WindowDistanceFromFloor
		{
			get { return _model.WindowDistanceFromFloor; }
			set
			{
				_model.WindowDistanceFromFloor = value;
				OnChange("WindowDistanceFromFloor");
			}
		}

		public double MaxWindowHeight
		{
			get { return _model.MaxWindowHeight; }
			set
			{
				_model.MaxWindowHeight = value;
				OnChange("MaxWindowHeight");
			}
		}

		public double MinWindowHeight
		{
			get { return _model.MinWindowHeight; }
			set
			{
				_model.MinWindowHeight = value;
				OnChange("MinWindowHeight");
			}
		}

		public SketchDimensionUnit WindowHeightUnit
		{
			get
			{
				return _model.WindowHeightUnit;
			}
		}

		public double WindowHeight
		{
			get { return _model.WindowHeight; }
			set
			{
				_model.WindowHeight = value;
				OnChange("WindowHeight");
			}
		}

		public bool DisplayGrid
		{
			get { return _model.DisplayGrid; }
			set
			{
				_model.DisplayGrid = value;
				OnChange("DisplayGrid");
			}
		}

		public bool IgnoreWindowOperations
		{
			get { return _model.IgnoreWindowOperations; }
			set
			{
				_model.IgnoreWindowOperations = value;
				OnChange("IgnoreWindowOperations");
			}
		}

		public double MaxWindowDeductOpening
		{
			get { return _model.MaxWindowDeductOpening; }
			set
			{
				_model.MaxWindowDeductOpening = value;
				OnChange("MaxWindowDeductOpening");
			}
		}

		public double MinWindowDeductOpening
		{
			get { return _model.MinWindowDeductOpening; }
			set
			{
				_model.MinWindowDeductOpening = value;
				OnChange("MinWindowDeductOpening");
			}
		}

		public double WindowDeductOpening
		{
			get { return _model.WindowDeductOpening; }
			set
			{
				_model.WindowDeductOpening = value;
				OnChange("WindowDeductOpening");
			}
		}

		/// <summary>
		/// This is a read-only label taken from the model, with no change notification from this
		/// presenter.
		/// </summary>
		public string WindowDeductOpeningUnitLabel
		{
			get
			{
				return _model.WindowDeductOpeningUnitLabel;
			}
		}

		/// <summary>
		/// Returns the model's own collection, so items the model adds or removes reach the view
		/// through the collection's change events rather than OnChange.
		/// </summary>
		public ObservableCollection<string> WindowChoices
		{
			get { return _model.WindowChoices; }
		}

		public int SelectedWindowChoice
		{
			get { return _model.SelectedWindowChoice; }
			set
			{
				_model.SelectedWindowChoice = value;
				OnChange("SelectedWindowChoice");
				// WindowOptionsEnabled is computed by the model and has no setter of its own, so
				// its change is announced here.
				OnChange("WindowOptionsEnabled");
			}
		}

		public ObservableCollection<string> WindowTypes
		{
			get { return _model.WindowTypes; }
		}

		public int SelectedWindowType
		{
			get { return _model.SelectedWindowType; }
			set
			{
				_model.SelectedWindowType = value;
				OnChange("SelectedWindowType");
				// Re-announces SelectedWindowShape so the view re-reads the shape index from the
				// model after the type changes.
				OnChange("SelectedWindowShape");
			}
		}

		public ObservableCollection<string> WindowShapes
		{
			get { return _model.WindowShapes; }
		}

		public int SelectedWindowShape
		{
			get { return _model.SelectedWindowShape; }
			set
			{
				_model.SelectedWindowShape = value;
				OnChange("SelectedWindowShape");
			}
		}

		public double MaxDoorWidth
		{
			get { return _model.MaxDoorWidth; }
			set
			{
				_model.MaxDoorWidth = value;
				OnChange("MaxDoorWidth");
			}
		}

		public double MinDoorWidth
		{
			get { return _model.MinDoorWidth; }
			set
			{
				_model.MinDoorWidth = value;
				OnChange("MinDoorWidth");
			}
		}

		public SketchDimensionUnit DoorWidthUnit
		{
			get { return _model.DoorWidthUnit; }
		}

		public double DoorWidth
		{
			get { return _model.DoorWidth; }
			set
			{
				_model.DoorWidth = value;
				OnChange("DoorWidth");
			}
		}
		public double MaxDoorDistanceFromFloor
		{
			get { return _model.MaxDoorDistanceFromFloor; }
			set
			{
				_model.MaxDoorDistanceFromFloor = value;
				OnChange("MaxDoorDistanceFromFloor");
			}
		}


		public double MinDoorDistanceFromFloor
		{
			get { return _model.MinDoorDistanceFromFloor; }
			set
			{
				_model.MinDoorDistanceFromFloor = value;
				OnChange("MinDoorDistanceFromFloor");
			}
		}


		public SketchDimensionUnit DoorDistanceFromFloorUnit
		{
			get { return _model.DoorDistanceFromFloorUnit; }
		}

		public double DoorDistanceFromFloor
		{
			get { return _model.DoorDistanceFromFloor; }
			set
			{
				_model.DoorDistanceFromFloor = value;
				OnChange("DoorDistanceFromFloor");
			}
		}

		public double MaxDoorHeight
		{
			get { return _model.MaxDoorHeight; }
			set
			{
				_model.MaxDoorHeight = value;
				OnChange("MaxDoorHeight");
			}
		}

		public double MinDoorHeight
		{
			get { return _model.MinDoorHeight; }
			set
			{
				_model.MinDoorHeight = value;
				OnChange("MinDoorHeight");
			}
		}

		public SketchDimensionUnit DoorHeightUnit
		{
			get
			{
				return _model.DoorHeightUnit;
			}
		}

		public double DoorHeight
		{
			get { return _model.DoorHeight; }
			set
			{
				_model.DoorHeight = value;
				OnChange("DoorHeight");
			}
		}

		public bool DoubleDoors
		{
			get { return _model.DoubleDoors; }
			set
			{
				_model.DoubleDoors = value;
				OnChange("DoubleDoors");
			}
		}

		public bool IgnoreDoorOperations
		{
			get { return _model.IgnoreDoorOperations; }
			set
			{
				_model.IgnoreDoorOperations = value;
				OnChange("IgnoreDoorOperations");
			}
		}

		public double MaxDoorDeductOpening
		{
			get { return _model.MaxDoorDeductOpening; }
			set
			{
				_model.MaxDoorDeductOpening = value;
				OnChange("MaxDoorDeductOpening");
			}
		}

		public double MinDoorDeductOpening
		{
			get { return _model.MinDoorDeductOpening; }
			set
			{
				_model.MinDoorDeductOpening = value;
				OnChange("MinDoorDeductOpening");
			}
		}

		public double DoorDeductOpening
		{
			get { return _model.DoorDeductOpening; }
			set
			{
				_model.DoorDeductOpening = value;
				OnChange("DoorDeductOpening");
			}
		}

		public string DoorDeductOpeningUnitLabel
		{
			get
			{
				return _model.DoorDeductOpeningUnitLabel;
			}
		}

		public ObservableCollection<string> DoorTypes
		{
			get { return _model.DoorTypes; }
		}

		public int SelectedDoorType
		{
			get { return _model.SelectedDoorType; }
			set
			{
				_model.SelectedDoorType = value;
				OnChange("SelectedDoorType");
				// Re-announces SelectedDoorStyle so the view re-reads the style index from the
				// model after the type changes.
				OnChange("SelectedDoorStyle");
			}
		}

		public ObservableCollection<string> DoorStyles
		{
			get { return _model.DoorStyles; }
		}

		public int SelectedDoorStyle
		{
			get { return _model.SelectedDoorStyle; }
			set
			{
				_model.SelectedDoorStyle = value;
				OnChange("SelectedDoorStyle");
			}
		}

		public bool IsAngle20
		{
			get
			{
				// The three IsAngle flags are read-only and change only through the AngleChanged
				// command, which announces them.
				return _model.IsAngle20;
			}
		}

		public bool IsAngle45
		{
			get
			{
				return _model.IsAngle45;
			}
		}

		public bool IsAngle90
		{
			get
			{
				return _model.IsAngle90;
			}
		}

		public bool SwingLeftHanded
		{
			get { return _model.SwingLeftHanded; }
			set
			{
				_model.SwingLeftHanded = value;
				OnChange("SwingRightHanded");
			}
		}

		public double MaxMissingWallDeductOpening
		{
			get { return _model.MaxMissingWallDeductOpening; }
			set
			{
				_model.MaxMissingWallDeductOpening = value;
				OnChange("MaxMissingWallDeductOpening");
			}
		}

		public double MinMissingWallDeductOpening
		{
			get { return _model.MinMissingWallDeductOpening; }
			set
			{
				_model.MinMissingWallDeductOpening = value;
				OnChange("MinMissingWallDeductOpening");
			}
		}

		public double MissingWallDeductOpening
		{
			get { return _model.MissingWallDeductOpening; }
			set
			{
				_model.MissingWallDeductOpening = value;
				OnChange("MissingWallDeductOpening");
			}
		}

		public bool IgnoreMissingWallOperations
		{
			get { return _model.IgnoreMissingWallOperations; }
			set
			{
				_model.IgnoreMissingWallOperations = value;
				OnChange("IgnoreMissingWallOperations");
			}
		}

		public string MissingWallDeductOpeningUnitLabel
		{
			get
			{
				return _model.MissingWallDeductOpeningUnitLabel;
			}
		}

		/// <summary>
		/// DefaultValueAttribute is only metadata for designers and serializers; the real starting
		/// value comes from the field initializer.
		/// </summary>
		[DefaultValueAttribute(true)]
		public bool EnableInputControls
		{
			get { return _enableInputControls; }
			set { _enableInputControls = value; }
		}

		/// <summary>
		/// Set once by InitializeUnits in the constructor and read by the view to configure its
		/// spinners.
		/// </summary>
		public SketchDimensionUnit SpinnerUnit { get; private set; }

		public double SpinnerIncrement { get; private set; }
	}
}
