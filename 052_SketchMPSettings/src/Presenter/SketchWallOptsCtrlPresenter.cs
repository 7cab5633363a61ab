/*
 * Exposes a model's wall construction options to a bound view: foundation sill, framed, concrete,
 * CMU block and cavity walls. Construction fixes the spinner unit and increment from the model's
 * metric flag. Setters write to the model and call OnChange. Each Selected* index setter stores
 * the index, converts it into a persisted value (an item's PersistName or an enum number), and
 * assigns that through the value property, so both reach the model in one call. WallConst drives
 * five derived Is* flags, one per construction kind. GetOpts and SetFields move whole option sets
 * to and from the model.
 */
using Core.Sys;

namespace Sketch.MP.Settings.Presenter {
	public class SketchWallOptsCtrlPresenter: PreferencePagePresenter<Model.SketchWallOptsCtrlModel> {
		public SketchWallOptsCtrlPresenter( Model.SketchWallOptsCtrlModel model )
					:base( model ) {
			// IsMetric must be set before InitializeUnits runs, since that method reads it. The
			// unit and increment are computed only here, so changing IsMetric later leaves them as
			// they were.
			IsMetric = _model.UseMetric;
			InitializeUnits();
		}

		public bool IsMetric { get; set; }
		public SketchDimensionUnit SpinnerUnit { get; private set; }
		public double SpinnerIncrement { get; private set; }

		//Exposed Model Properties
		public Interface.SketchOpts Opts {
			get { return _model.Opts; }
		}
		public WallConstructionID WallConst {
			get { return _model.WallConst; }
			set {
				_model.WallConst = value;
				// Each Is* flag is computed from WallConst, so all five are re-announced. Moving
				// from framed to concrete flips IsFramed to false and IsConcrete to true in the
				// same write.
				OnChange( "WallConst" );
				OnChange( "IsFramed" );
				OnChange( "IsConcrete" );
				OnChange( "IsCMUBlock" );
				OnChange( "IsCavity" );
				OnChange( "IsNone" );
			}
		}
		public string FramingFoundationSill {
			get { return _model.FramingFoundationSill; }
			set {
				_model.FramingFoundationSill = value;
				OnChange( "FramingFoundationSill" );
			}
		}
		public FoundationSillID FramingFoundationSillState {
			get { return _model.FramingFoundationSillState; }
			set {
				_model.FramingFoundationSillState = value;
				OnChange( "FramingFoundationSillState" );
			}
		}
		public string FramingWallMaterial {
			get { return _model.FramingWallMaterial; }
			set {
				_model.FramingWallMaterial = value;
				OnChange( "FramingWallMaterial" );
			}
		}
		public FramingCenterID FramingWallCenter {
			get { return _model.FramingWallCenter; }
			set {
				_model.FramingWallCenter = value;
				OnChange( "FramingWallCenter" );
			}
		}
		public string FramingWallHeaderMaterial {
			get { return _model.FramingWallHeaderMaterial; }
			set {
				_model.FramingWallHeaderMaterial = value;
				OnChange( "FramingWallHeaderMaterial" );
			}
		}
		public TopPlateID FramingWallTopPlates {
			get { return _model.FramingWallTopPlates; }
			set {
				_model.FramingWallTopPlates = value;
				OnChange( "FramingWallTopPlates" );
			}
		}
		public FrameWallTrimmerStyleID FramingWallTrimmerStyle {
			get { return _model.FramingWallTrimmerStyle; }
			set {
				_model.FramingWallTrimmerStyle = value;
				OnChange( "FramingWallTrimmerStyle" );
			}
		}
		public string FramingWallSheathing {
			get { return _model.FramingWallSheathing; }
			set {
				_model.FramingWallSheathing = value;
				OnChange( "FramingWallSheathing" );
			}
		}
		public string FoundationWallRebarSize {
			get { return _model.FoundationWallRebarSize; }
			set {
				_model.FoundationWallRebarSize = value;
				OnChange( "FoundationWallRebarSize" );
			}
		}
		public double FoundationWallVerticleSpacing {
			get { return _model.FoundationWallVerticleSpacing; }
			set {
				// The cast drops the fraction toward zero: 12.9 is stored as 12, and the getter
				// then reads back 12.
				_model.FoundationWallVerticleSpacing = (long)value;
				OnChange( "FoundationWallVerticleSpacing" );
			}
		}
		public double FoundationWallHorizontalSpacing {
			get { return _model.FoundationWallHorizontalSpacing; }
			set {
				// Truncated the same way as the vertical spacing, so 7.6 is stored as 7.
				_model.FoundationWallHorizontalSpacing = (long)value;
				OnChange( "FoundationWallHorizontalSpacing" );
			}
		}
		public string FoundationWallCMUBlockSize {
			get { return _model.FoundationWallCMUBlockSize; }
			set {
				_model.FoundationWallCMUBlockSize = value;
				OnChange( "FoundationWallCMUBlockSize" );
			}
		}
		public string CavityInsulation {
			get { return _model.CavityInsulation; }
			set {
				_model.CavityInsulation = value;
				OnChange( "CavityInsulation" );
			}
		}
		public string CavityBrickFacing {
			get { return _model.CavityBrickFacing; }
			set {
				_model.CavityBrickFacing = value;
				OnChange( "CavityBrickFacing" );
			}
		}
		public string CavityLWBlock {
			get { return _model.CavityLWBlock; }
			set {
				_model.CavityLWBlock = value;
				OnChange( "CavityLWBlock" );
			}
		}

		public bool IsFramed {
			// Reads true only while WallConst is WC_FRAMED; the other four flags follow the same
			// pattern for their own constant.
			get {return WallConst == WallConstructionID.WC_FRAMED;}
			set {
				// A false write does nothing. The construction changes only when some flag is set
				// to true, and that clears the others through WallConst.
				if (value) WallConst = WallConstructionID.WC_FRAMED;
			}
		}
		public bool IsConcrete {
			get {return WallConst == WallConstructionID.WC_CONCRETE;}
			set {
				if (value) WallConst =WallConstructionID.WC_CONCRETE;
			}
		}
		public bool IsCMUBlock {
			get {return WallConst == WallConstructionID.WC_CMU;}
			set {
				if (value) WallConst = WallConstructionID.WC_CMU;
			}
		}
		public bool IsCavity {
			get {return WallConst == WallConstructionID.WC_CAVITY;}
			set {
				if (value) WallConst = WallConstructionID.WC_CAVITY;
			}
		}
		public bool IsNone {
			get {return WallConst == WallConstructionID.WC_NONE;}
			set {
				if (value) WallConst = WallConstructionID.WC_NONE;
			}
		}

		public System.Collections.ObjectModel.ObservableCollection<Interface.SKDDItem> FoundationSillMaterialList {
			get { return _model.FoundationSillMaterialList; }
		}
		public int SelectedFoundationSillMaterial {
			get { return _model.SelectedFoundationSillMaterial; }
			set {
				_model.SelectedFoundationSillMaterial = value;
				// The model gets the index first because the lookup reads it back through the
				// getter. The chosen item's PersistName then becomes FramingFoundationSill, whose
				// change is raised before this one. An index outside the list makes the indexer
				// throw after the model already holds it.
				FramingFoundationSill = FoundationSillMaterialList[SelectedFoundationSillMaterial].PersistName;
				OnChange( "SelectedFoundationSillMaterial" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<Interface.SKDDItem> WallStudsList {
			get { return _model.WallStudsList; }
		}
		public int SelectedWallStuds {
			get { return _model.SelectedWallStuds; }
			set {
				_model.SelectedWallStuds = value;
				// Same order as the sill setter; the chosen stud item's PersistName is stored as
				// FramingWallMaterial.
				FramingWallMaterial = WallStudsList[SelectedWallStuds].PersistName;
				OnChange( "SelectedWallStuds" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<string> TopPlateList {
			get { return _model.TopPlateList; }
		}
		public int SelectedTopPlate {
			get { return _model.SelectedTopPlate; }
			set {
				_model.SelectedTopPlate = value;
				// The index is offset by one: the first entry, index 0, becomes TopPlateID 1, and
				// index 2 becomes 3.
				FramingWallTopPlates = (TopPlateID)( SelectedTopPlate + 1 );
				OnChange( "SelectedTopPlate" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<Interface.SKDDItem> WallSheathingList {
			get { return _model.WallSheathingList; }
		}
		public int SelectedWallSheathing {
			get { return _model.SelectedWallSheathing; }
			set {
				_model.SelectedWallSheathing = value;
				FramingWallSheathing = WallSheathingList[SelectedWallSheathing].PersistName;
				OnChange( "SelectedWallSheathing" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<Interface.SKDDItem> RebarSizeList {
			get { return _model.RebarSizeList; }
		}
		public int SelectedRebarSize {
			get { return _model.SelectedRebarSize; }
			set {
				_model.SelectedRebarSize = value;
				FoundationWallRebarSize = RebarSizeList[SelectedRebarSize].PersistName;
				OnChange( "SelectedRebarSize" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<Interface.SKDDItem> CMUBlockSizeList {
			get { return _model.CMUBlockSizeList; }
		}
		public int SelectedCMUBlockSize {
			get { return _model.SelectedCMUBlockSize; }
			set {
				_model.SelectedCMUBlockSize = value;
				FoundationWallCMUBlockSize = CMUBlockSizeList[SelectedCMUBlockSize].PersistName;
				OnChange( "SelectedCMUBlockSize" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<Interface.SKDDItem> HeaderSizeList {
			get { return _model.HeaderSizeList; }
		}
		public int SelectedHeaderSize {
			get { return _model.SelectedHeaderSize; }
			set {
				_model.SelectedHeaderSize = value;
				// The header choice is stored in FramingWallHeaderMaterial, a property whose name
				// differs from the list's.
				FramingWallHeaderMaterial = HeaderSizeList[SelectedHeaderSize].PersistName;
				OnChange( "SelectedHeaderSize" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<string> SillPlateModeList {
			get { return _model.SillPlateModeList; }
		}
		public int SelectedSillPlateMode {
			get { return _model.SelectedSillPlateMode; }
			set {
				_model.SelectedSillPlateMode = value;
				// Direct cast: index 1 becomes FoundationSillID value 1, so the mode list's order
				// has to follow the enum's numbering.
				FramingFoundationSillState = (FoundationSillID)SelectedSillPlateMode;
				OnChange( "SelectedSillPlateMode" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<string> WallStudCenterList {
			get { return _model.WallStudCenterList; }
		}
		public int SelectedWallStudCenter {
			get { return _model.SelectedWallStudCenter; }
			set {
				_model.SelectedWallStudCenter = value;
				// There are only two outcomes: index 0 maps to FramingCenterID 1, and any other
				// index, such as 1 or 2, maps to 3.
				FramingWallCenter = (FramingCenterID)( SelectedWallStudCenter == 0 ? 1 : 3 );
				OnChange( "SelectedWallStudCenter" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<string> TrimmerStyleList {
			get { return _model.TrimmerStyleList; }
		}
		public int SelectedTrimmerStyle {
			get { return _model.SelectedTrimmerStyle; }
			set {
				_model.SelectedTrimmerStyle = value;
				// Direct cast, as for the sill mode: index n becomes FrameWallTrimmerStyleID n.
				FramingWallTrimmerStyle = (FrameWallTrimmerStyleID)SelectedTrimmerStyle;
				OnChange( "SelectedTrimmerStyle" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<Interface.SKDDItem> CavityBlockList {
			get { return _model.CavityBlockList; }
		}
		public int SelectedCavityBlock {
			get { return _model.SelectedCavityBlock; }
			set {
				_model.SelectedCavityBlock = value;
				// The cavity block choice is stored under CavityLWBlock, using the chosen item's
				// PersistName.
				CavityLWBlock = CavityBlockList[SelectedCavityBlock].PersistName;
				OnChange( "SelectedCavityBlock" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<Interface.SKDDItem> CavityInsulationList {
			get { return _model.CavityInsulationList; }
		}
		public int SelectedCavityInsulation {
			get { return _model.SelectedCavityInsulation; }
			set {
				_model.SelectedCavityInsulation = value;
				CavityInsulation = CavityInsulationList[SelectedCavityInsulation].PersistName;
				OnChange( "SelectedCavityInsulation" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<Interface.SKDDItem> CavityBrickFacingList {
			get { return _model.CavityBrickFacingList; }
		}
		public int SelectedCavityBrickFacing {
			get { return _model.SelectedCavityBrickFacing; }
			set {
				_model.SelectedCavityBrickFacing = value;
				CavityBrickFacing = CavityBrickFacingList[SelectedCavityBrickFacing].PersistName;
				OnChange( "SelectedCavityBrickFacing" );
			}
		}

		private void InitializeUnits() {
			// Metric spinners step by 50 in millimetres; otherwise the unit is USFraction with a
			// step of 127.
			if (IsMetric) {
				SpinnerUnit = SketchDimensionUnit.Millimeters;
				SpinnerIncrement = 50.0;
			} else {	//US Unit
				SpinnerUnit = SketchDimensionUnit.USFraction;
				SpinnerIncrement = 127;
			}
		}
		public IWallConstrOpts GetOpts() {
			return _model.GetOpts();
		}
		public void SetFields( IWallConstrOpts opts ) {
			// Hands the options to the model only; no OnChange is called here, so the bound
			// properties are not re-announced by this call.
			_model.SetFields( opts );
		}
	}
}
