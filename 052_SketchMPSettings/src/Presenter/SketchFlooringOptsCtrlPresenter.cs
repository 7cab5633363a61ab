using System.Collections.ObjectModel;
using Core.Sys;
using Sketch.Interface;
using Sketch.MP.Settings.Model;

namespace Sketch.MP.Settings.Presenter
{
    /// <summary>
    /// Presenter for the floor construction page; every property reads from and writes through to
    /// the model, and each setter raises a change notification under the property's own name.
    /// </summary>
    public class SketchFlooringOptsCtrlPresenter : PreferencePagePresenter<SketchFlooringOptsCtrlModel>
    {
        public SketchFlooringOptsCtrlPresenter(SketchFlooringOptsCtrlModel model) : base(model)
        {
            // IsMetric is copied from the model only here, so later changes to it do not change
            // SpinnerUnit or SpinnerIncrement.
            IsMetric = _model.UseMetric;
            // Must run after IsMetric is set, since it picks the unit from that flag.
            InitializeUnits();
        }

        private void InitializeUnits()
        {
            // Metric uses a 50 increment and imperial uses 127, each counted in SpinnerUnit, not
            // in the unit the user sees.
            if (IsMetric)
            {
                SpinnerUnit = SketchDimensionUnit.MillimeterFractional;
                SpinnerIncrement = 50;
            }
            else
            {
                SpinnerUnit = SketchDimensionUnit.Inch;
                SpinnerIncrement = 127;
            }
        }

        public bool IsMetric { get; set; }

        public SketchOpts Opts
        {
            get { return _model.Opts; }
        }

        #region Floor Construction

        /// <summary>
        /// Indicates that floor construction type is None.
        /// </summary>
        public bool IsNone
        {
            get
            {
                return FloorConstruction == FloorConstructionID.FLC_NONE;
            }
            set
            {
                // Only a true value changes the construction; setting false is ignored, so a radio
                // button being cleared cannot leave no type selected.
                if (value)
                    FloorConstruction = FloorConstructionID.FLC_NONE;
            }
        }

        /// <summary>
        /// Indicates that floor construction type is Frame.
        /// </summary>
        public bool IsFramed
        {
            get
            {
                return FloorConstruction == FloorConstructionID.FLC_FRAMED;
            }
            set
            {
                // Only a true value changes the construction; a false from a cleared radio button
                // is ignored.
                if (value)
                    FloorConstruction = FloorConstructionID.FLC_FRAMED;
            }
        }

        /// <summary>
        /// Indicates that floor construction type is Pour In Place Concrete.
        /// </summary>
        public bool IsConcrete
        {
            get
            {
                return FloorConstruction == FloorConstructionID.FLC_CONCRETE;
            }
            set
            {
                // Only a true value changes the construction; a false from a cleared radio button
                // is ignored.
                if (value)
                    FloorConstruction = FloorConstructionID.FLC_CONCRETE;
            }
        }

        /// <summary>
        /// Indicates that floor construction type is Cast.
        /// </summary>
        public bool IsCast
        {
            get
            {
                return FloorConstruction == FloorConstructionID.FLC_CASTBEAM;
            }
            set
            {
                // Only a true value changes the construction; a false from a cleared radio button
                // is ignored.
                if (value)
                    FloorConstruction = FloorConstructionID.FLC_CASTBEAM;
            }
        }

        /// <summary>
        /// Gets/sets the floor construction.
        /// </summary>
        public FloorConstructionID FloorConstruction
        {
            get
            {
                return _model.FloorConstruction;
            }
            set
            {
                _model.FloorConstruction = value;
                // The four flag properties are computed from FloorConstruction, so each needs its
                // own notification or the radio buttons would show the old state.
                OnChange("FloorConstruction");
                OnChange("IsNone");
                OnChange("IsFramed");
                OnChange("IsConcrete");
                OnChange("IsCast");
            }
        }

        /// <summary>
        /// Gets/sets the floor joist type. 
        /// </summary>
        public string FramingFloorJoists
        {
            get
            {
                return _model.FramingFloorJoists;
            }
            set
            {
                _model.FramingFloorJoists = value;
                OnChange("FramingFloorJoists");
            }
        }

        /// <summary>
        /// Gets/sets the floor joist center. 
        /// </summary>
        public FramingCenterID FramingFloorCenter
        {
            get
            {
                return _model.FramingFloorCenter;
            }
            set
            {
                _model.FramingFloorCenter = value;
                OnChange("FramingFloorCenter");
            }
        }

        /// <summary>
        /// Gets/sets the floor sheathing type. 
        /// </summary>
        public string FramingFloorSheathing
        {
            get
            {
                return _model.FramingFloorSheathing;
            }
            set
            {
                _model.FramingFloorSheathing = value;
                OnChange("FramingFloorSheathing");
            }
        }

        /// <summary>
        /// Gets/sets the floor rim board type. 
        /// </summary>
        public string RimBoard
        {
            get
            {
                return _model.RimBoard;
            }
            set
            {
                _model.RimBoard = value;
                OnChange("RimBoard");
            }
        }

        /// <summary>
        /// Gets/sets the floor center beam enable. 
        /// </summary>
        public bool FramingFloorDoBeams
        {
            get
            {
                return _model.FramingFloorDoBeams;
            }
            set
            {
                // Writes are dropped unless the construction is Frame, and no change is raised, so
                // the bound control keeps showing the stored value.
                if (IsFramed)
                {
                    _model.FramingFloorDoBeams = value;
                    OnChange("FramingFloorDoBeams");
                }
            }
        }

        /// <summary>
        /// Gets/sets the floor center beams type. 
        /// </summary>
        public string FramingFloorBeams
        {
            get
            {
                return _model.FramingFloorBeams;
            }
            set
            {
                _model.FramingFloorBeams = value;
                OnChange("FramingFloorBeams");
            }
        }

        /// <summary>
        /// Gets/sets the floor slab concrete thickness. 
        /// </summary>
        public double SlabFloorThickness
        {
            get
            {
                return _model.SlabFloorThickness;
            }
            set
            {
                _model.SlabFloorThickness = value;
                OnChange("SlabFloorThickness");
            }
        }

        /// <summary>
        /// Gets/sets the floor slab concrete reinforcing enable. 
        /// </summary>
        public bool SlabFloorIsReinforced
        {
            get
            {
                return _model.SlabFloorIsReinforced;
            }
            set
            {
                // Writes are dropped unless the construction is PourInPlace, and no change is
                // raised in that case.
                if (IsConcrete)
                {
                    _model.SlabFloorIsReinforced = value;
                    OnChange("SlabFloorIsReinforced");
                }
            }
        }

        /// <summary>
        /// Gets/sets the floor slab concrete rebar size. 
        /// </summary>
        public string SlabFloorRebarSize
        {
            get
            {
                return _model.SlabFloorRebarSize;
            }
            set
            {
                _model.SlabFloorRebarSize = value;
                OnChange("SlabFloorRebarSize");
            }
        }

        /// <summary>
        /// Gets/sets the floor slab concrete vertical rebar spacing. 
        /// </summary>
        public double SlabFloorVertSpacing
        {
            get
            {
                return _model.SlabFloorVertSpacing;
            }
            set
            {
                _model.SlabFloorVertSpacing = value;
                OnChange("SlabFloorVertSpacing");
            }
        }

        /// <summary>
        /// Gets/sets the floor slab concrete horizotal rebar spacing. 
        /// </summary>
        public double SlabFloorHorzSpacing
        {
            get
            {
                return _model.SlabFloorHorzSpacing;
            }
            set
            {
                _model.SlabFloorHorzSpacing = value;
                OnChange("SlabFloorHorzSpacing");
            }
        }

        /// <summary>
        /// Dimension unit used for Concrete Thickness and Vertical and Horizontal Spacing spinners.
        /// </summary>
        public SketchDimensionUnit SpinnerUnit { get; private set;}

        /// <summary>
        /// Spinner increment value to be used for Concrete Thickness and Vertical and Horizontal Spacing spinners.
        /// </summary>
        /// <remarks>Values are generated in terms of SpinnerUnit.</remarks>
        public double SpinnerIncrement { get; private set;}
      
        /// <summary>
        /// Gets/sets the Floor Beam Block type.
        /// </summary>
        public string CastBeamBeamBlock
        {
            get
            {
                return _model.CastBeamBeamBlock;
            }
            set
            {
                _model.CastBeamBeamBlock = value;
                OnChange("CastBeamBeamBlock");
            }
        }

        /// <summary>
        /// Gets/sets the Floor Beam Insulation type.
        /// </summary>
        public string CastBeamInsulation
        {
            get
            {
                return _model.CastBeamInsulation;
            }
            set
            {
                _model.CastBeamInsulation = value;
                OnChange("CastBeamInsulation");
            }
        }

        /// <summary>
        /// Gets/sets the Floor Beam Slab Height.
        /// </summary>
        public string CastBeamSlab
        {
            get
            {
                return _model.CastBeamSlab;
            }
            set
            {
                _model.CastBeamSlab = value;
                OnChange("CastBeamSlab");
            }
        }

        /// <summary>
        /// Gets/sets the Floor Beam Reinforcing.
        /// </summary>
        public string CastBeamReinforce
        {
            get
            {
                return _model.CastBeamReinforce;
            }
            set
            {
                _model.CastBeamReinforce = value;
                OnChange("CastBeamReinforce");
            }
        }

        /// <summary>
        /// Gets/sets the Floor Beam Mesh.
        /// </summary>
        public string CastBeamReinforceMesh
        {
            get
            {
                return _model.CastBeamReinforceMesh;
            }
            set
            {
                _model.CastBeamReinforceMesh = value;
                OnChange("CastBeamReinforceMesh");
            }
        }

        /// <summary>
        /// Gets/sets the Floor Beam Screed.
        /// </summary>
        public string CastBeamFloorScreed
        {
            get
            {
                return _model.CastBeamFloorScreed;
            }
            set
            {
                _model.CastBeamFloorScreed = value;
                OnChange("CastBeamFloorScreed");
            }
        }
        
        /// <summary>
        /// Gets a collection of floor joist types.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<SKDDItem> FloorJoistsList
        {
            get { return _model.FloorJoistsList; }
        }

        /// <summary>
        /// Gets/sets the floor joist type index into FloorJoistsList.
        /// </summary>
        public int SelectedFloorJoists
        {
            get
            {
                return _model.SelectedFloorJoists;
            }
            set
            {
                _model.SelectedFloorJoists = value;
                // The index must be valid for FloorJoistsList, or the lookup throws after the
                // model has already stored the index; a value of -1 from a cleared combo box
                // throws the same way.
                FramingFloorJoists = FloorJoistsList[SelectedFloorJoists].PersistName;
                OnChange("SelectedFloorJoists");
            }
        }

        /// <summary>
        /// Gets a collection of floor sheathing types.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<SKDDItem> FloorSheathingList
        {
            get { return _model.FloorSheathingList; }
        }

        /// <summary>
        /// Gets/sets the floor sheathing type index into FloorSheathingList.
        /// </summary>
        public int SelectedFloorSheathing
        {
            get
            {
                return _model.SelectedFloorSheathing;
            }
            set
            {
                _model.SelectedFloorSheathing = value;
                // The index must be within FloorSheathingList; the model stores the index before
                // this lookup can throw.
                FramingFloorSheathing = FloorSheathingList[SelectedFloorSheathing].PersistName;
                OnChange("SelectedFloorSheathing");
            }
        }

        /// <summary>
        /// Gets a collection of rim board types.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<SKDDItem> RimBoardList
        {
            get { return _model.RimBoardList; }
        }

        /// <summary>
        /// Gets/sets the rim board type index into RimBoardList.
        /// </summary>
        public int SelectedRimBoard
        {
            get
            {
                return _model.SelectedRimBoard;
            }
            set
            {
                _model.SelectedRimBoard = value;
                // The index must be within RimBoardList; the model stores the index before this
                // lookup can throw.
                RimBoard = RimBoardList[SelectedRimBoard].PersistName;
                OnChange("SelectedRimBoard");
            }
        }

        /// <summary>
        /// Gets a collection of floor beam types.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<SKDDItem> FloorBeamsList
        {
            get { return _model.FloorBeamsList; }
        }

        /// <summary>
        /// Gets/sets the floor beam type index into FloorBeamsList.
        /// </summary>
        public int SelectedFloorBeams
        {
            get
            {
                return _model.SelectedFloorBeams;
            }
            set
            {
                _model.SelectedFloorBeams = value;
                // The index must be within FloorBeamsList; the model stores the index before this
                // lookup can throw.
                FramingFloorBeams = FloorBeamsList[SelectedFloorBeams].PersistName;
                OnChange("SelectedFloorBeams");
            }
        }

        /// <summary>
        /// Gets a collection of floor slab rebar size types.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<SKDDItem> FloorRebarSizeList
        {
            get { return _model.FloorRebarSizeList; }
        }

        /// <summary>
        /// Gets/sets the floor slab rebar size index into FloorRebarSizeList.
        /// </summary>
        public int SelectedFloorRebarSize
        {
            get
            {
                return _model.SelectedFloorRebarSize;
            }
            set
            {
                _model.SelectedFloorRebarSize = value;
                // The index must be within FloorRebarSizeList; the model stores the index before
                // this lookup can throw.
                SlabFloorRebarSize = FloorRebarSizeList[SelectedFloorRebarSize].PersistName;
                OnChange("SelectedFloorRebarSize");
            }
        }

        /// <summary>
        /// Gets a collection of floor center strings.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<string> FloorCenterList
        {
            get { return _model.FloorCenterList; }
        }

        /// <summary>
        /// Gets/sets the floor joist center index into FloorCenterList.
        /// </summary>
        public int SelectedFloorCenter
        {
            get
            {
                return _model.SelectedFloorCenter;
            }
            set
            {
                _model.SelectedFloorCenter = value;
                // The index is looked up in the framing center table, not in FloorCenterList, so
                // the two must list the same entries in the same order.
                FramingFloorCenter = GeneralFramingEnums.gblFRAMING_CENTER[value]; 
                OnChange("SelectedFloorCenter");
            }
        }

        /// <summary>
        /// Gets a collection of floor beam block types.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<SKDDItem> CastBeamBeamBlockList
        {
            get { return _model.CastBeamBeamBlockList; }
        }

        /// <summary>
        /// Gets/sets the floor beam block type index into CastBeamBeamBlockList.
        /// </summary>
        public int SelectedCastBeamBeamBlock
        {
            get
            {
                return _model.SelectedCastBeamBeamBlock;
            }
            set
            {
                _model.SelectedCastBeamBeamBlock = value;
                // The index must be within CastBeamBeamBlockList; the model stores the index
                // before this lookup can throw.
                CastBeamBeamBlock = CastBeamBeamBlockList[SelectedCastBeamBeamBlock].PersistName;
                OnChange("SelectedCastBeamBeamBlock");
            }
        }

        /// <summary>
        /// Gets a collection of floor beam insulation types.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<SKDDItem> CastBeamInsulationList
        {
            get { return _model.CastBeamInsulationList; }
        }

        /// <summary>
        /// Gets/sets the floor beam insulation type index into CastBeamInsulationList.
        /// </summary>
        public int SelectedCastBeamInsulation
        {
            get
            {
                return _model.SelectedCastBeamInsulation;
            }
            set
            {
                _model.SelectedCastBeamInsulation = value;
                // The index must be within CastBeamInsulationList; the model stores the index
                // before this lookup can throw.
                CastBeamInsulation = CastBeamInsulationList[SelectedCastBeamInsulation].PersistName;
                OnChange("SelectedCastBeamInsulation");
            }
        }

        /// <summary>
        /// Gets a collection of floor beam slab types.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<SKDDItem> CastBeamSlabList
        {
            get { return _model.CastBeamSlabList; }
        }

        /// <summary>
        /// Gets/sets the floor beam slab type index into CastBeamSlabList.
        /// </summary>
        public int SelectedCastBeamSlab
        {
            get
            {
                return _model.SelectedCastBeamSlab;
            }
            set
            {
                _model.SelectedCastBeamSlab = value;
                // The index must be within CastBeamSlabList; the model stores the index before
                // this lookup can throw.
                CastBeamSlab = CastBeamSlabList[SelectedCastBeamSlab].PersistName;
                OnChange("SelectedCastBeamSlab");
            }
        }

        /// <summary>
        /// Gets a collection of floor beam reinforce types.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<SKDDItem> CastBeamReinforceList
        {
            get { return _model.CastBeamReinforceList; }
        }

        /// <summary>
        /// Gets/sets the floor beam reinforce type index into CastBeamReinforceList.
        /// </summary>
        public int SelectedCastBeamReinforce
        {
            get
            {
                return _model.SelectedCastBeamReinforce;
            }
            set
            {
                _model.SelectedCastBeamReinforce = value;
                // The index must be within CastBeamReinforceList; the model stores the index
                // before this lookup can throw.
                CastBeamReinforce = CastBeamReinforceList[SelectedCastBeamReinforce].PersistName;
                OnChange("SelectedCastBeamReinforce");
            }
        }

        /// <summary>
        /// Gets a collection of floor beam reinforce mesh types.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<SKDDItem> CastBeamReinforceMeshList
        {
            get { return _model.CastBeamReinforceMeshList; }
        }

        /// <summary>
        /// Gets/sets the floor beam reinforce mesh type index into CastBeamReinforceMeshList.
        /// </summary>
        public int SelectedCastBeamReinforceMesh
        {
            get
            {
                return _model.SelectedCastBeamReinforceMesh;
            }
            set
            {
                _model.SelectedCastBeamReinforceMesh = value;
                // The index must be within CastBeamReinforceMeshList; the model stores the index
                // before this lookup can throw.
                CastBeamReinforceMesh = CastBeamReinforceMeshList[SelectedCastBeamReinforceMesh].PersistName;
                OnChange("SelectedCastBeamReinforceMesh");
            }
        }

        /// <summary>
        /// Gets a collection of floor beam screed types.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<SKDDItem> CastBeamFloorScreedList
        {
            get { return _model.CastBeamFloorScreedList; }
        }

        /// <summary>
        /// Gets/sets the floor beam screed type index into CastBeamFloorScreedList.
        /// </summary>
        public int SelectedCastBeamFloorScreed
        {
            get
            {
                return _model.SelectedCastBeamFloorScreed;
            }
            set
            {
                _model.SelectedCastBeamFloorScreed = value;
                // The index must be within CastBeamFloorScreedList; the model stores the index
                // before this lookup can throw.
                CastBeamFloorScreed = CastBeamFloorScreedList[SelectedCastBeamFloorScreed].PersistName;
                OnChange("SelectedCastBeamFloorScreed");
            }
        }

        #endregion

        public IFloorConstrOpts GetOpts()
        {
            return _model.GetOpts();
        }

        /// <summary>
        /// Passes the options to the model and raises no change notifications, so bound controls
        /// are not refreshed by this call.
        /// </summary>
        public void SetFields(IFloorConstrOpts opts)
        {
            _model.SetFields(opts);
        }
    }
}
