/*
 * Exposes a deck floor framing model to a settings page. Most properties forward to the model, and
 * the setters for free-entry values raise a change notification under the presenter's own property
 * name. Each Selected setter stores the drop-down index, converts it into the model's stored
 * value, and notifies both the index and the value. That stored value is a PersistName from the
 * item list, an entry from a lookup table, or a direct enum cast. The constructor picks spinner
 * units from the model's metric flag, and LoadComboLists rebuilds the model's lists before sending
 * one blanket notification.
 */
using Core.Sys;
using Sketch.Interface;
using Sketch.MP.Settings.Model;

namespace Sketch.MP.Settings.Presenter
{
    public class DeckFloorFramingPresenter : PreferencePagePresenter<DeckFloorFramingModel>
    {
        #region Construction

        public DeckFloorFramingPresenter(DeckFloorFramingModel model)
            : base(model)
        {
            // Runs only at construction, so SpinnerUnit and SpinnerIncrement reflect UseMetric as
            // it stood then; a later change to that flag is not picked up here.
            InitializeUnits();
        }

        #endregion

        #region Dimension interface
        public SketchDimensionUnit SpinnerUnit { get; private set; }
        public double SpinnerIncrement { get; private set; }
        #endregion

        #region Public Properties

        public bool ReadOnly => _model.ReadOnly;

        public bool IsFramed
        {
            get { return _model.IsFramed; }
            set
            {
                _model.IsFramed = value;
                // The notification carries the presenter's property name, which is the name
                // bindings on this presenter watch.
                OnChange("IsFramed");
            }
        }

        public string PlankingType
        {
            get { return _model.PlankType; }
            // Plain pass-through with no notification. Setting this from code does not move
            // SelectedPlankType; only the index setter keeps the two in step.
            set { _model.PlankType = value; }
        }

        public string JoistType
        {
            get { return _model.JoistType; }
            set { _model.JoistType = value; }
        }

        public string FacingBoardType
        {
            get { return _model.FacingBoardType; }
            set { _model.FacingBoardType = value; }
        }

        public string BeamType
        {
            get { return _model.BeamType; }
            set { _model.BeamType = value; }
        }

        public int PlankingAngle
        {
            get { return _model.PlankingAngle; }
            set
            {
                _model.PlankingAngle = value;
                OnChange("PlankingAngle");
            }
        }

        public double PlankingSpacingDist
        {
            get { return _model.PlankSpacing; }
            set
            {
                _model.PlankSpacing = value;
                OnChange("PlankingSpacingDist");
            }
        }

        public FramingCenterID JoistSpacing
        {
            get { return _model.JoistSpacing; }
            set { _model.JoistSpacing = value; }
        }

        public FramingCenterBeamID BeamSpacing
        {
            get { return _model.BeamSpacing; }
            set { _model.BeamSpacing = value; }
        }

        public int NumBeamMembers
        {
            get { return _model.BeamMemberNumber; }
            set
            {
                _model.BeamMemberNumber = value;
                OnChange("NumBeamMembers");
            }
        }

        public DeckBeamFraming BeamFraming
        {
            get { return _model.BeamFraming; }
            set { _model.BeamFraming = value; }
        }

        public double LedgerBoltSpacing
        {
            get { return _model.LedgerBoltSpacing; }
            set
            {
                _model.LedgerBoltSpacing = value;
                OnChange("LedgerBoltSpacing");
            }
        }

        public DeckHoleFraming DeckHoleFraming
        {
            get { return _model.HoleFraming; }
            set { _model.HoleFraming = value; }
        }

        public FloorConstructionID DeckConstruction
        {
            get { return _model.DeckFloorConstruction; }
            set { _model.DeckFloorConstruction = value; }
        }

        public DeckEndBoardFraming DeckEndBoardFraming
        {
            get { return _model.EndBoardFraming; }
            set { _model.EndBoardFraming = value; }
        }

        public int SelectedPlankType
        {
            get { return _model.SelectedPlankType; }
            set
            {
                _model.SelectedPlankType = value;
                // The index is used directly on PlankTypeList, so it must lie in 0..Count-1. An
                // out-of-range value, including -1, throws ArgumentOutOfRangeException after the
                // model's index has already been written.
                _model.PlankType = PlankTypeList[value].PersistName;
                OnChange("SelectedPlankType");
                OnChange("PlankingType");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<SKDDItem> PlankTypeList => _model.PlankTypeList;

        public int SelectedJoistType
        {
            get { return _model.SelectedJoistType; }
            set
            {
                _model.SelectedJoistType = value;
                _model.JoistType = JoistTypeList[value].PersistName;
                OnChange("SelectedJoistType");
                OnChange("JoistType");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<SKDDItem> JoistTypeList => _model.JoistTypeList;

        public int SelectedJoistSpacing
        {
            get { return _model.SelectedJoistSpacing; }
            set
            {
                _model.SelectedJoistSpacing = value;
                // Maps the index through the gblFRAMING_CENTER table, so list position n stores
                // the FramingCenterID at position n of that table; JoistSpacingList must be in the
                // same order.
                _model.JoistSpacing = GeneralFramingEnums.gblFRAMING_CENTER[value];
                OnChange("SelectedJoistSpacing");
                OnChange("JoistSpacing");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<string> JoistSpacingList => _model.JoistSpacingList;

        public int SelectedFacingBoardType
        {
            get { return _model.SelectedFacingBoardType; }
            set
            {
                _model.SelectedFacingBoardType = value;
                _model.FacingBoardType = FacingBoardTypeList[value].PersistName;
                OnChange("SelectedFacingBoardType");
                OnChange("FacingBoardType");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<SKDDItem> FacingBoardTypeList => _model.FacingBoardTypeList;

        public int SelectedBeamType
        {
            get { return _model.SelectedBeamType; }
            set
            {
                _model.SelectedBeamType = value;
                _model.BeamType = BeamTypeList[value].PersistName;
                OnChange("SelectedBeamType");
                OnChange("BeamType");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<SKDDItem> BeamTypeList => _model.BeamTypeList;

        public int SelectedBeamSpacing
        {
            get { return _model.SelectedBeamSpacing; }
            set
            {
                _model.SelectedBeamSpacing = value;
                // Unlike the joist spacing, the index is cast straight to FramingCenterBeamID.
                // Position 2 in BeamSpacingList therefore stores the enum member whose numeric
                // value is 2.
                _model.BeamSpacing = (FramingCenterBeamID)value;
                OnChange("SelectedBeamSpacing");
                OnChange("BeamSpacing");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<string> BeamSpacingList => _model.BeamSpacingList;

        public int SelectedBeamFraming
        {
            get { return _model.SelectedBeamFraming; }
            set
            {
                _model.SelectedBeamFraming = value;
                // Looks up BeamFramingTypes by position, which ties the order of BeamFramingList
                // to the order of that table.
                _model.BeamFraming = DeckFramingEnums.BeamFramingTypes[value];
                OnChange("SelectedBeamFraming");
                OnChange("BeamFraming");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<string> BeamFramingList => _model.BeamFramingList;

        public int SelectedHoleFraming
        {
            get { return _model.SelectedHoleFraming; }
            set
            {
                _model.SelectedHoleFraming = value;
                _model.HoleFraming = DeckFramingEnums.HoleFramingTypes[value];
                OnChange("SelectedHoleFraming");
                // Notifies DeckHoleFraming, the presenter's property name, not the model's
                // HoleFraming.
                OnChange("DeckHoleFraming");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<string> HoleFramingList => _model.HoleFramingList;

        public int SelectedEndBoardFraming
        {
            get { return _model.SelectedEndBoardFraming; }
            set
            {
                _model.SelectedEndBoardFraming = value;
                _model.EndBoardFraming = DeckFramingEnums.EndBoardFramingTypes[value];
                OnChange("SelectedEndBoardFraming");
                // As with hole framing, the value is notified under the presenter's name
                // DeckEndBoardFraming rather than the model's EndBoardFraming.
                OnChange("DeckEndBoardFraming");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<string> EndBoardFramingList => _model.EndBoardFramingList;

        #endregion

        #region Private Method
        /// <summary>
        /// Initialize the unit information
        /// </summary>
        private void InitializeUnits()
        {
            if (_model.UseMetric)
            {
                SpinnerUnit = SketchDimensionUnit.Centimeters;
                // Each unit system gets its own fixed increment alongside its unit; neither number
                // is derived from anything else in this class.
                SpinnerIncrement = 50d;
            }
            else
            {
                SpinnerUnit = SketchDimensionUnit.Inch;
                SpinnerIncrement = 127d;
            }
        }

        #endregion

        /// <summary>
        /// Loads the lists.
        /// </summary>
        public void LoadComboLists()
        {
            _model.LoadComboLists();
            // The model has just rebuilt every list and index at once, so an empty name is sent
            // instead of individual names, letting all bound properties refresh together.
            OnChange(string.Empty);
        }
    }
}
