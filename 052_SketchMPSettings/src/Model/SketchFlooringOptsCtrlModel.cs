/*
 * Binds a FloorConstrOpts held in _opts to a flooring options control covering framed, slab and
 * cast-beam floors. Every property casts _opts and reads or writes it directly. String choices
 * backed by a drop-down recompute their Selected index in their setters, and LoadComboLists fills
 * all twelve lists and sets every index from the stored values. The framing-center choice is an
 * enum matched by position in GeneralFramingEnums.gblFRAMING_CENTER rather than a loaded item
 * list. SetFields, GetOpts and CompareData move or compare the 18 stored fields as one set.
 */
using System.Collections.ObjectModel;
using Sketch.Data.Res;
using Sketch.Interface;

namespace Sketch.MP.Settings.Model {
	public class SketchFlooringOptsCtrlModel:SketchOptionsCtrlModel {
		/// <summary>
		/// Exposes FloorConst under a different property name. It has no list, so its setter only
		/// writes through.
		/// </summary>
		public FloorConstructionID FloorConstruction {
			get { return ((FloorConstrOpts) _opts).FloorConst; }
			set {
				((FloorConstrOpts) _opts).FloorConst = value;
			}
		}

		public string FramingFloorJoists {
			get { return ((FloorConstrOpts)_opts).FramingFloorJoists; }
			set { ((FloorConstrOpts)_opts).FramingFloorJoists = value; 
				SelectedFloorJoists = SketchOptionsCtrlModel.GetSelectedIndex(FloorJoistsList, FramingFloorJoists);
			}
		}

		/// <summary>
		/// The setter takes the first position in gblFRAMING_CENTER equal to the new value as
		/// SelectedFloorCenter. That position lines up with FloorCenterList, which is built in the
		/// same order; if the value is the third entry, the index becomes 2. If no entry matches,
		/// the loop ends without assigning and the previous index stays.
		/// </summary>
		public FramingCenterID FramingFloorCenter {
			get {
				return ((FloorConstrOpts)_opts).FramingFloorCenter;
			}
			set {
				((FloorConstrOpts)_opts).FramingFloorCenter = value;
				for(int i = 0; i < GeneralFramingEnums.gblFRAMING_CENTER.Length; i++) {
					if(GeneralFramingEnums.gblFRAMING_CENTER[i] == FramingFloorCenter) {
						SelectedFloorCenter = i;
						break;
					}
				}
			}
		}

		public string FramingFloorSheathing {
			get { return ((FloorConstrOpts) _opts).FramingFloorSheathing; }
			set {
				((FloorConstrOpts) _opts).FramingFloorSheathing = value;
				SelectedFloorSheathing = SketchOptionsCtrlModel.GetSelectedIndex(FloorSheathingList, FramingFloorSheathing);
			}
		}

		public string RimBoard {
			get { return ((FloorConstrOpts)_opts).RimBoard; }
			set { ((FloorConstrOpts)_opts).RimBoard = value;
				SelectedRimBoard = SketchOptionsCtrlModel.GetSelectedIndex(RimBoardList, RimBoard);
			}
		}

		/// <summary>
		/// Flag and numeric properties like this carry no list, so they only write through to
		/// _opts.
		/// </summary>
		public bool FramingFloorDoBeams {
			get { return ((FloorConstrOpts) _opts).FramingFloorDoBeams; }
			set { ((FloorConstrOpts) _opts).FramingFloorDoBeams = value; }
		}

		public string FramingFloorBeams {
			get { return ((FloorConstrOpts)_opts).FramingFloorBeams; }
			set { ((FloorConstrOpts)_opts).FramingFloorBeams = value; 
				SelectedFloorBeams = SketchOptionsCtrlModel.GetSelectedIndex(FloorBeamsList, FramingFloorBeams);
			}
		}
		/// <summary>
		/// The slab thickness and both spacings are doubles that CompareData tests with ==, so a
		/// value off only by rounding counts as changed.
		/// </summary>
		public double SlabFloorThickness {
			get { return ((FloorConstrOpts) _opts).SlabFloorThickness; }
			set {
				((FloorConstrOpts) _opts).SlabFloorThickness = value;
			}
		}

		public bool SlabFloorIsReinforced {
			get { return ((FloorConstrOpts) _opts).SlabFloorIsReinforced; }
			set { ((FloorConstrOpts) _opts).SlabFloorIsReinforced = value; }
		}

		public string SlabFloorRebarSize {
			get { return ((FloorConstrOpts)_opts).SlabFloorRebarSize; }
			set {
				((FloorConstrOpts)_opts).SlabFloorRebarSize = value;
				SelectedFloorRebarSize = SketchOptionsCtrlModel.GetSelectedIndex(FloorRebarSizeList, SlabFloorRebarSize);
			}
		}

		public double SlabFloorVertSpacing {
			get { return ((FloorConstrOpts) _opts).SlabFloorVertSpacing; }
			set {
				((FloorConstrOpts) _opts).SlabFloorVertSpacing = value;
			}
		}

		public double SlabFloorHorzSpacing {
			get { return ((FloorConstrOpts) _opts).SlabFloorHorzSpacing; }
			set {
				((FloorConstrOpts) _opts).SlabFloorHorzSpacing = value;
			}
		}
		/// <summary>
		/// The six cast-beam strings each pair with a list loaded in LoadCastBeamFlooringLists.
		/// Their setters keep the matching Selected index in step.
		/// </summary>
		public string CastBeamBeamBlock {
			get { return ((FloorConstrOpts) _opts).CastBeamBeamBlock; }
			set {
				((FloorConstrOpts) _opts).CastBeamBeamBlock = value;
				SelectedCastBeamBeamBlock = SketchOptionsCtrlModel.GetSelectedIndex(CastBeamBeamBlockList, CastBeamBeamBlock);
			}
		}
		public string CastBeamInsulation {
			get { return ((FloorConstrOpts) _opts).CastBeamInsulation; }
			set {
				((FloorConstrOpts) _opts).CastBeamInsulation = value;
				SelectedCastBeamInsulation = SketchOptionsCtrlModel.GetSelectedIndex(CastBeamInsulationList, CastBeamInsulation);
			}
		}
		public string CastBeamSlab {
			get { return ((FloorConstrOpts) _opts).CastBeamSlab; }
			set {
				((FloorConstrOpts) _opts).CastBeamSlab = value;
				SelectedCastBeamSlab = SketchOptionsCtrlModel.GetSelectedIndex(CastBeamSlabList, CastBeamSlab);
			}
		}
		public string CastBeamReinforce {
			get { return ((FloorConstrOpts) _opts).CastBeamReinforce; }
			set {
				((FloorConstrOpts) _opts).CastBeamReinforce = value;
				SelectedCastBeamReinforce = SketchOptionsCtrlModel.GetSelectedIndex(CastBeamReinforceList, CastBeamReinforce);
			}
		}
		public string CastBeamReinforceMesh {
			get { return ((FloorConstrOpts)_opts).CastBeamReinforceMesh; }
			set { ((FloorConstrOpts)_opts).CastBeamReinforceMesh = value; 
				SelectedCastBeamReinforceMesh= SketchOptionsCtrlModel.GetSelectedIndex(CastBeamReinforceMeshList,CastBeamReinforceMesh);
			}
		}
		public string CastBeamFloorScreed {
			get { return ((FloorConstrOpts) _opts).CastBeamFloorScreed; }
			set {
				((FloorConstrOpts) _opts).CastBeamFloorScreed = value;
				SelectedCastBeamFloorScreed = SketchOptionsCtrlModel.GetSelectedIndex(CastBeamFloorScreedList, CastBeamFloorScreed);
			}
		}

		/// <summary>
		/// Each list holds drop-down items, and each Selected value is an index into it. Both are
		/// plain auto-properties, so setting an index does not change the stored string.
		/// </summary>
		public ObservableCollection<SKDDItem> FloorJoistsList{ get; set; }
		public int SelectedFloorJoists { get; set; }
		
		public ObservableCollection<SKDDItem> FloorSheathingList { get; set; }
		public int SelectedFloorSheathing { get; set; }
		
		public ObservableCollection<SKDDItem> RimBoardList { get; set; }
		public int SelectedRimBoard { get; set; }
		
		public ObservableCollection<SKDDItem> FloorBeamsList { get; set; }
		public int SelectedFloorBeams { get; set; }
		
		public ObservableCollection<SKDDItem> FloorRebarSizeList { get; set; }
		public int SelectedFloorRebarSize { get; set; }
		
		/// <summary>
		/// Unlike the other lists, this one holds display strings. There is one per
		/// gblFRAMING_CENTER entry in the same order, so an index is valid for both.
		/// </summary>
		public ObservableCollection<string> FloorCenterList { get; set; }
		public int SelectedFloorCenter { get; set; }
		
		public ObservableCollection<SKDDItem> CastBeamBeamBlockList { get; set; }
		public int SelectedCastBeamBeamBlock { get; set; }
		
		public ObservableCollection<SKDDItem> CastBeamInsulationList { get; set; }
		public int SelectedCastBeamInsulation { get; set; }
		
		public ObservableCollection<SKDDItem> CastBeamSlabList { get; set; }
		public int SelectedCastBeamSlab { get; set; }
		
		public ObservableCollection<SKDDItem> CastBeamReinforceList { get; set; }
		public int SelectedCastBeamReinforce { get; set; }
		
		public ObservableCollection<SKDDItem> CastBeamReinforceMeshList { get; set; }
		public int SelectedCastBeamReinforceMesh { get; set; }
		
		public ObservableCollection<SKDDItem> CastBeamFloorScreedList { get; set; }
		public int SelectedCastBeamFloorScreed { get; set; }
		
		/// <summary>
		/// Supplies the concrete type that every cast in this class expects _opts to hold.
		/// </summary>
		protected override SketchOpts GetOptsCtrl() {
			var opts = new FloorConstrOpts();
			return opts;
		}

		/// <summary>
		/// Returns 0 when all 18 fields match and 1 otherwise, and &amp;&amp; stops at the first
		/// mismatch. There is no null check, so a null argument throws NullReferenceException at
		/// the first property read. Another SketchOpts type throws InvalidCastException.
		/// </summary>
		public override int CompareData(SketchOpts skOpts) {
			var optsToTest = (FloorConstrOpts)skOpts;
			// Strings compare by value and are case-sensitive, so null and empty count as
			// different. Doubles compare exactly.
			if(optsToTest.FloorConst == FloorConstruction && optsToTest.FramingFloorBeams == FramingFloorBeams && optsToTest.FramingFloorCenter == FramingFloorCenter
				&& optsToTest.FramingFloorDoBeams == FramingFloorDoBeams && optsToTest.FramingFloorJoists == FramingFloorJoists && optsToTest.FramingFloorSheathing == FramingFloorSheathing
				&& optsToTest.RimBoard == RimBoard && optsToTest.SlabFloorHorzSpacing == SlabFloorHorzSpacing && optsToTest.SlabFloorIsReinforced == SlabFloorIsReinforced
				&& optsToTest.SlabFloorRebarSize == SlabFloorRebarSize && optsToTest.SlabFloorThickness == SlabFloorThickness && optsToTest.SlabFloorVertSpacing == SlabFloorVertSpacing
				&& optsToTest.CastBeamBeamBlock == CastBeamBeamBlock && optsToTest.CastBeamInsulation == CastBeamInsulation && optsToTest.CastBeamSlab == CastBeamSlab
				&& optsToTest.CastBeamReinforce == CastBeamReinforce && optsToTest.CastBeamReinforceMesh == CastBeamReinforceMesh
				&& optsToTest.CastBeamFloorScreed == CastBeamFloorScreed) {
				return 0;
			}
			return 1;
		}
		/// <summary>
		/// Writes each property back into _opts and returns the object held there rather than a new
		/// one. Since the properties read _opts themselves, the values come back unchanged.
		/// </summary>
		public IFloorConstrOpts GetOpts() {
			var opts = (FloorConstrOpts)_opts;
			opts.FloorConst = FloorConstruction;
			opts.FramingFloorBeams = FramingFloorBeams;
			opts.FramingFloorCenter = FramingFloorCenter;
			opts.FramingFloorDoBeams = FramingFloorDoBeams;
			opts.FramingFloorJoists = FramingFloorJoists;
			opts.FramingFloorSheathing = FramingFloorSheathing;
			opts.RimBoard = RimBoard;
			opts.SlabFloorHorzSpacing = SlabFloorHorzSpacing;
			opts.SlabFloorIsReinforced = SlabFloorIsReinforced;
			opts.SlabFloorRebarSize = SlabFloorRebarSize;
			opts.SlabFloorThickness = SlabFloorThickness;
			opts.SlabFloorVertSpacing = SlabFloorVertSpacing;
			opts.CastBeamBeamBlock = CastBeamBeamBlock;
			opts.CastBeamInsulation = CastBeamInsulation;
			opts.CastBeamSlab = CastBeamSlab;
			opts.CastBeamReinforce = CastBeamReinforce;
			opts.CastBeamReinforceMesh = CastBeamReinforceMesh;
			opts.CastBeamFloorScreed = CastBeamFloorScreed;
			return opts;
		}

		/// <summary>
		/// Assigns through the setters, so each list-backed string and the framing center also
		/// refresh their Selected indexes against the lists loaded at that point. The order of the
		/// assignments does not matter because no setter reads another field.
		/// </summary>
		public void SetFields(IFloorConstrOpts opts) {
			FloorConstruction = opts.FloorConst;
			FramingFloorJoists = opts.FramingFloorJoists;
			FramingFloorCenter = opts.FramingFloorCenter;
			FramingFloorSheathing = opts.FramingFloorSheathing;
			RimBoard = opts.RimBoard;
			FramingFloorDoBeams = opts.FramingFloorDoBeams;
			FramingFloorBeams = opts.FramingFloorBeams;
			SlabFloorThickness = opts.SlabFloorThickness;
			SlabFloorIsReinforced = opts.SlabFloorIsReinforced;
			SlabFloorRebarSize = opts.SlabFloorRebarSize;
			SlabFloorVertSpacing = opts.SlabFloorVertSpacing;
			SlabFloorHorzSpacing = opts.SlabFloorHorzSpacing;
			CastBeamBeamBlock = opts.CastBeamBeamBlock;
			CastBeamInsulation = opts.CastBeamInsulation;
			CastBeamSlab = opts.CastBeamSlab;
			CastBeamReinforce = opts.CastBeamReinforce;
			CastBeamReinforceMesh = opts.CastBeamReinforceMesh;
			CastBeamFloorScreed = opts.CastBeamFloorScreed;
		}

		/// <summary>
		/// Loads the five framing and slab lists, each followed by its index lookup so the search
		/// runs on the newly loaded list. It then builds the framing-center list and the six
		/// cast-beam lists.
		/// </summary>
		public override void LoadComboLists() {
			FloorJoistsList = LoadSKDDItems("SKDDJST");
			SelectedFloorJoists = SketchOptionsCtrlModel.GetSelectedIndex(FloorJoistsList, FramingFloorJoists);
			FloorSheathingList = LoadSKDDItems("SKDDFSG");
			SelectedFloorSheathing = SketchOptionsCtrlModel.GetSelectedIndex(FloorSheathingList, FramingFloorSheathing);
			RimBoardList = LoadSKDDItems("SKDDRB");
			SelectedRimBoard = SketchOptionsCtrlModel.GetSelectedIndex(RimBoardList, RimBoard);
			FloorBeamsList = LoadSKDDItems("SKDDFAH");
			SelectedFloorBeams = SketchOptionsCtrlModel.GetSelectedIndex(FloorBeamsList, FramingFloorBeams);
			FloorRebarSizeList = LoadSKDDItems("SKDDFLRS");
			SelectedFloorRebarSize = SketchOptionsCtrlModel.GetSelectedIndex(FloorRebarSizeList, SlabFloorRebarSize);
			LoadFloorCenterList();
			LoadCastBeamFlooringLists();
		}

		/// <summary>
		/// Uses the same load-then-lookup pairing for the cast-beam strings, with one key feeding
		/// each list.
		/// </summary>
		private void LoadCastBeamFlooringLists() {
			CastBeamBeamBlockList = LoadSKDDItems("SKDDCBBB");
			SelectedCastBeamBeamBlock = SketchOptionsCtrlModel.GetSelectedIndex(CastBeamBeamBlockList, CastBeamBeamBlock);
			CastBeamInsulationList = LoadSKDDItems("SKDDCBI");
			SelectedCastBeamInsulation = SketchOptionsCtrlModel.GetSelectedIndex(CastBeamInsulationList, CastBeamInsulation);
			CastBeamSlabList = LoadSKDDItems("SKDDCBS");
			SelectedCastBeamSlab = SketchOptionsCtrlModel.GetSelectedIndex(CastBeamSlabList, CastBeamSlab);
			CastBeamReinforceList = LoadSKDDItems("SKDDCBR");
			SelectedCastBeamReinforce = SketchOptionsCtrlModel.GetSelectedIndex(CastBeamReinforceList, CastBeamReinforce);
			CastBeamReinforceMeshList = LoadSKDDItems("SKDDCBRM");
			SelectedCastBeamReinforceMesh = SketchOptionsCtrlModel.GetSelectedIndex(CastBeamReinforceMeshList, CastBeamReinforceMesh);
			CastBeamFloorScreedList = LoadSKDDItems("SKDDCBFS");
			SelectedCastBeamFloorScreed = SketchOptionsCtrlModel.GetSelectedIndex(CastBeamFloorScreedList, CastBeamFloorScreed);
		}
		/// <summary>
		/// Rebuilds FloorCenterList from scratch with one entry per gblFRAMING_CENTER value, so its
		/// positions match the enum array. It is public and can be called on its own to refresh the
		/// list and index.
		/// </summary>
		public void LoadFloorCenterList() {
			FloorCenterList = new ObservableCollection<string>();
			for(int i = 0; i < GeneralFramingEnums.gblFRAMING_CENTER.Length; i++) {
				// Each entry's display text comes from that enum value's resource ID, looked up
				// through RC.GetStr.
				FloorCenterList.Add(RC.GetStr(SketchResIDAttribute.GetSketchResID(GeneralFramingEnums.gblFRAMING_CENTER[i])));
				// The loop has no break, so every entry is always added. If the stored value
				// appears more than once, the last match sets the index, and if it never appears,
				// SelectedFloorCenter keeps its earlier value.
				if(((FloorConstrOpts) _opts).FramingFloorCenter == GeneralFramingEnums.gblFRAMING_CENTER[i]) {
					SelectedFloorCenter = i;
				}
			}
		}
	}
}
