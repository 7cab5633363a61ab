/*
 * Exposes a model's roof-wall construction settings to a bound view. Each setter writes through to
 * the model and then calls OnChange with the property's name. Each index property for a drop-down
 * list stores the chosen index. In the same call it turns that index into the persisted value,
 * either a list item's PersistName or an enum, and assigns it through the matching value property.
 * GetOpts and SetFields move whole option sets to and from the model.
 */
namespace Sketch.MP.Settings.Presenter {
	public class SketchRoofWallOptsCtrlPresenter: PreferencePagePresenter<Model.SketchRoofWallOptsCtrlModel> {
		public SketchRoofWallOptsCtrlPresenter( Model.SketchRoofWallOptsCtrlModel model )
					:base( model ) {
		}

		//Exposed Model Properties
		public Interface.SketchOpts Opts {
			get { return _model.Opts; }
		}
		public bool IsFramed {
			// Any construction other than WC_NONE reads as framed, so a value such as WC_CONCRETE
			// would also give true here.
			get { return RoofWallConst != WallConstructionID.WC_NONE; }
			set {
				// True maps to WC_FRAMED and false to WC_NONE. Going through RoofWallConst raises
				// its change before the one for IsFramed.
				RoofWallConst = value ? WallConstructionID.WC_FRAMED : WallConstructionID.WC_NONE;
				OnChange( "IsFramed" );
			}
		}
		public WallConstructionID RoofWallConst {
			get { return _model.RoofWallConst; }
			set {
				_model.RoofWallConst = value;
				OnChange( "RoofWallConst" );
			}
		}
		public string RoofWallFrameMat {
			get { return _model.RoofWallFrameMat; }
			set {
				_model.RoofWallFrameMat = value;
				OnChange( "RoofWallFrameMat" );
			}
		}
		public FramingCenterID RoofFramingWallCenter {
			get { return _model.RoofFramingWallCenter; }
			set {
				_model.RoofFramingWallCenter = value;
				OnChange( "RoofFramingWallCenter" );
			}
		}
		public FrameWallTrimmerStyleID RoofFramingWallTrimmerStyle {
			get { return _model.RoofFramingWallTrimmerStyle; }
			set {
				_model.RoofFramingWallTrimmerStyle = value;
				OnChange( "RoofFramingWallTrimmerStyle" );
			}
		}
		public string RoofFramingWallSheathing {
			get { return _model.RoofFramingWallSheathing; }
			set {
				_model.RoofFramingWallSheathing = value;
				OnChange( "RoofFramingWallSheathing" );
			}
		}
		public bool RoofFramingUsePlates {
			get { return _model.RoofFramingUsePlates; }
			set {
				_model.RoofFramingUsePlates = value;
				OnChange( "RoofFramingUsePlates" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<Interface.SKDDItem> RoofWallFrameMatList {
			get { return _model.RoofWallFrameMatList; }
		}
		public int SelectedRoofWallFrameMat {
			get { return _model.SelectedRoofWallFrameMat; }
			set {
				// The index must reach the model first, because the next line reads it back
				// through the getter to pick the list item. An index outside RoofWallFrameMatList
				// makes the indexer throw after the model already holds it.
				_model.SelectedRoofWallFrameMat = value;
				RoofWallFrameMat = RoofWallFrameMatList[SelectedRoofWallFrameMat].PersistName;
				OnChange( "SelectedRoofWallFrameMat" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<string> RoofFramingWallCenterList {
			get { return _model.RoofFramingWallCenterList; }
		}
		public int SelectedRoofFramingWallCenter {
			get { return _model.SelectedRoofFramingWallCenter; }
			set {
				_model.SelectedRoofFramingWallCenter = value;
				// The index selects an entry of StudCenters instead of being cast to the enum, so
				// the enum numbering does not have to match the list positions.
				RoofFramingWallCenter = Interface.RoofWallFramingEnums.StudCenters[SelectedRoofFramingWallCenter];
				OnChange( "SelectedRoofFramingWallCenter" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<string> RoofFramingWallTrimmerStyleList {
			get { return _model.RoofFramingWallTrimmerStyleList; }
		}
		public int SelectedRoofFramingWallTrimmerStyle {
			get { return _model.SelectedRoofFramingWallTrimmerStyle; }
			set {
				_model.SelectedRoofFramingWallTrimmerStyle = value;
				// Direct cast: index 2 becomes FrameWallTrimmerStyleID value 2, so the list order
				// has to follow the enum's numbering.
				RoofFramingWallTrimmerStyle = (FrameWallTrimmerStyleID)SelectedRoofFramingWallTrimmerStyle;
				OnChange( "SelectedRoofFramingWallTrimmerStyle" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<Interface.SKDDItem> RoofFramingWallSheathingList {
			get { return _model.RoofFramingWallSheathingList; }
		}
		public int SelectedRoofFramingWallSheathing {
			get { return _model.SelectedRoofFramingWallSheathing; }
			set {
				_model.SelectedRoofFramingWallSheathing = value;
				// Same write-then-read order as SelectedRoofWallFrameMat; the chosen sheathing
				// item's PersistName is what RoofFramingWallSheathing ends up holding.
				RoofFramingWallSheathing = RoofFramingWallSheathingList[SelectedRoofFramingWallSheathing].PersistName;
				OnChange( "SelectedRoofFramingWallSheathing" );
			}
		}


		public IRoofWallConstrOpts GetOpts() {
			return _model.GetOpts();
		}
		public void SetFields( IRoofWallConstrOpts opts ) {
			_model.SetFields( opts );
		}
	}
}
