using System;
using System.IO;
using Core.Data;
using Core.Sys;
using Sketch.Interface;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc {
	/// <summary>
	/// the in memory representation of a macro. 
	/// </summary>
	[ClassCertified(
		NoMonetaryCalculations = true
		)]
	public class MacroDoc : XactDoc, IMacroData {

		#region private members

		/// <summary>
		/// holds the save file version of this project
		/// </summary>
		public const int CURRENT_VERSION = 3;

		// owned objects
		private MacroElectricalDoc _eleOpts = null;
		private MacroHVACDoc _hvacOpts = null;
		private MacroInsulationDoc _insulOpts = null;
		private MacroObjectsDoc _macroObjs = null;
		private MacroPlumbingDoc _plumOpts = null;
		private MacroWallConstructionDoc _wallOpts = null;
		private MacroFootingConstructionDoc _footingOpts = null;
		private MacroFloorConstructionDoc _floorOpts = null;
		private MacroRoofConstructionDoc _roofOpts = null;
		private MacroRoofWallConstructionDoc _roofWallOpts = null;
		private MacroStaircaseConstructionDoc _staircaseOpts = null;
		private MacroDeckConstructionDoc _deckOpts = null;
		private MacroFenceConstructionDoc _fenceOpts = null;
		#endregion

		#region setup, etc

		/// <summary>
		/// attribute codes for short-hand tags.
		/// </summary>
		internal static readonly XMLTag
			ATTR_CODE = XMLTagStrings.GetTag("code"),
			ATTR_CATEGORY = XMLTagStrings.GetTag("category"),
			ATTR_DESCRIPTION = XMLTagStrings.GetTag("description"),
			ATTR_VERSION = XMLTagStrings.GetTag("version"),
			ATTR_READONLY = XMLTagStrings.GetTag("readonly"),
			ATTR_LABEL = XMLTagStrings.GetTag("label"),
			ATTR_TYPE = XMLTagStrings.GetTag("type");

		internal static readonly XMLTag
			TAG_NAME = XMLTagStrings.GetTag("MACRO");

		/// <summary>
		/// Default the version to the current one in the constructor
		/// </summary>
		public MacroDoc()
			: base(TAG_NAME) {

			// set default values
			Version = CURRENT_VERSION;
			}

		/// <summary>
		/// clone constructor
		/// </summary>
		/// <param name="peer"></param>
		public MacroDoc(MacroDoc peer)
			: base(peer) {
			// we don't really want to allow cloning until we have a context
			// to create owned items with, so let's put it off til later.
			// if we just clone items from the parent, then when save is called
			// on the new copy, we end up overwriting the cloned-from's copies.
			// confusing, because we don't intend to modify it but we wind up doing so.
			}

		/// <summary>
		/// from XactDoc
		/// </summary>
		/// <param name="parent"></param>
		public MacroDoc(XactDoc parent)
			: base(parent, TAG_NAME) {
			}

		#endregion

		#region externally visible conceptual attributes
		/// <summary>
		/// A short code string that is presumed to be mathematically well behaved.
		/// In other words, string comparisons by multiple systems, such as File Open/Save As
		/// and the more global Save All/Restore All operations will meet and agree
		/// on what a macro is.
		/// </summary>
		public string Code {
			get { return ReadString(ATTR_CODE); }
			set { Write(ATTR_CODE, value); }
			}

		/// <summary>
		/// Common category that the macro falls into, for ease of sorting.
		/// </summary>
		public string Category {
			get { return ReadString(ATTR_CATEGORY); }
			set { Write(ATTR_CATEGORY, value); }	
			}

		/// <summary>
		/// Short text, can not be replaced or renamed cleanly
		/// </summary>
		public string Desc {
			get { return ReadString(ATTR_DESCRIPTION); }
			set { Write(ATTR_DESCRIPTION, value); }	
			}

		/// <summary>
		/// Macro object version
		/// </summary>
		public int Version {
			get { return ReadInt(ATTR_VERSION); }
			set { Write(ATTR_VERSION, value); }
			}

		/// <summary>
		/// Determines if macro can be changed or not from current state
		/// </summary>
		public bool ReadOnly {
			get { return ReadBool(ATTR_READONLY); }
			set { Write(ATTR_READONLY, value); }
			}

		/// <summary>
		/// Display only attribute used to determine what types of attributes are used by the Macro
		/// </summary>
		public string Type {
			get { return ReadString(ATTR_TYPE); }
			set { Write(ATTR_TYPE, value); }		
			}

		/// <summary>
		/// Returns the container for objects in the macro.
		/// </summary>
		public MacroObjectsDoc Objects {
			get {
				// lazy evaluation
				if (_macroObjs == null) {
					_macroObjs = new MacroObjectsDoc(this);
					}

				return _macroObjs;
				}
			}

		#endregion


		#region required overrides from XactDoc (tags and serialization/persistence)
		/// <summary>
		/// from XactDoc
		/// </summary>
		protected override XMLTag EleTag {
			get { return TAG_NAME; }
			}
		#endregion

		#region MacroCatFlags stuff

		/// <summary>
		/// labor label flag
		/// </summary>
		public bool CatLabor {
			get {
				// All five category flags share the one label attribute as bits of a uint. A
				// missing attribute reads as whatever ReadUInt returns for absence.
				uint flags = ReadUInt(ATTR_LABEL);
				return SysMath.IsFlagOn(flags, (uint)LabelFilters.Labor);
				}
			set {
				// This is a read-modify-write on the shared label word, so the other category bits
				// survive. For example, turning Labor off when Materials is also on leaves only
				// the Materials bit set.
				uint flags = ReadUInt(ATTR_LABEL);
				SysMath.AssignFlag(ref flags, (uint)LabelFilters.Labor, value);
				Write(ATTR_LABEL, flags);
				}
			}

		/// <summary>
		/// materials label flag
		/// </summary>
		public bool CatMaterials {
			get {
				uint flags = ReadUInt(ATTR_LABEL);
				return SysMath.IsFlagOn(flags, (uint)LabelFilters.Materials);
				}
			set {
				uint flags = ReadUInt(ATTR_LABEL);
				SysMath.AssignFlag(ref flags, (uint)LabelFilters.Materials, value);
				Write(ATTR_LABEL, flags);
				}
			}

		/// <summary>
		/// equipment label flag
		/// </summary>
		public bool CatEquipment {
			get {
				uint flags = ReadUInt(ATTR_LABEL);
				return SysMath.IsFlagOn(flags, (uint)LabelFilters.Equipment);
				}
			set {
				uint flags = ReadUInt(ATTR_LABEL);
				SysMath.AssignFlag(ref flags, (uint)LabelFilters.Equipment, value);
				Write(ATTR_LABEL, flags);
				}
			}

		/// <summary>
		/// 'other' label flag
		/// </summary>
		public bool CatOther {
			get {
				uint flags = ReadUInt(ATTR_LABEL);
				return SysMath.IsFlagOn(flags, (uint)LabelFilters.Others);
				}
			set {
				uint flags = ReadUInt(ATTR_LABEL);
				SysMath.AssignFlag(ref flags, (uint)LabelFilters.Others, value);
				Write(ATTR_LABEL, flags);
				}
			}

		/// <summary>
		/// sublimit label flag
		/// </summary>
		public bool CatSublimit {
			get {
				uint flags = ReadUInt(ATTR_LABEL);
				return SysMath.IsFlagOn(flags, (uint)LabelFilters.Sublimit);
				}
			set {
				uint flags = ReadUInt(ATTR_LABEL);
				SysMath.AssignFlag(ref flags, (uint)LabelFilters.Sublimit, value);
				Write(ATTR_LABEL, flags);
				}
			}

		public bool IsLineItemOnlyMacro {
			get {

				// This is true only when there is at least one line item and no option set of any
				// kind. An empty macro gives false. HasConstruction overlaps the individual
				// construction checks that follow it.
				return
					HasItems &&
					!HasConstruction &&
					!HasDeckConstruction &&
					!HasElectrical &&
					!HasFenceConstruction &&
					!HasFloorConstruction &&
					!HasFootingConstruction &&
					!HasHVAC &&
					!HasInsulation &&
					!HasPlumbing &&
					!HasRoofConstruction &&
					!HasRoofWallConstruction &&
					!HasStaircaseConstruction &&
					!HasWallConstruction;

				}
			}

		public LabelFilters Categories {
			get {
				// This returns the raw label word cast to LabelFilters, with every bit stored. It
				// does not rebuild the value from the five Cat properties.
				return (LabelFilters)ReadUInt(ATTR_LABEL);
				}
			}
		#endregion

		#region Util

		internal static bool GetOldAttributeInt(string attribute, out int value) {
			// A missing or empty old attribute counts as a successful 0. Text that is not a
			// number, or that is out of range for Int32, returns false with value 0.
			if (string.IsNullOrEmpty(attribute)) {
				value = 0;
				return true;
			}

			return System.Int32.TryParse(attribute, out value);
		}

		internal static string GetNewFramingCode(int id) {
			// The old integer id is cast to FRAME_MATERIAL_ID unchecked, so an id outside the enum
			// is passed to GetFullCode as it stands.
			return FramingMaterial.GetFullCode((FRAME_MATERIAL_ID)id);
		}
		#endregion

		#region Conversion
		/// <summary>
		/// Brings macros saved before version 3 up to the current format. Every step below passes
		/// the stored Version on, so Version must stay at its old value until all of them have run.
		/// Macros already at version 3 or later are left untouched, and the method always returns
		/// true.
		/// </summary>
		protected override bool CheckConvert() {

			base.CheckConvert();

			if (Version < 3) {

				// Line items are upgraded first and before Category is overwritten. ConvertMacros
				// does its own check and only acts when Version is below 1.
				ConvertMacros();

				// categorize them as converted, just for debugging/tracking purposes later (if someone wants to know)
				Category = RS.CONVERTED;

				ConvertMacroFootingConstructionDoc();
				ConvertMacroFlooringConstructionDoc();
				ConvertMacroWallConstructionDoc();
				ConvertMacroRoofWallConstructionDoc();
				ConvertMacroRoofConstructionDoc();
				ConvertMacroStaircaseConstructionDoc();
				ConvertMacroHVACDoc();
				ConvertMacroInsulationDoc();
				ConvertMacroElectricalDoc();
				ConvertMacroPlumcingDoc();
				ConvertMacroFenceConstructionDoc();

				// Deck options have no helper method here but follow the same rule: they are
				// converted only if a deck child exists, and only with the old Version.
				if (DeckConstructionOpts != null) {
					((MacroDeckConstructionDoc)DeckConstructionOpts).DoConversion(Version);
				}
				

				// set the version so it will be updated next time it is loaded
				// needs to be the last thing set (because some conversions set the verion)
				Version = CURRENT_VERSION;
				}

			return true;
		}

		/// <summary>
		/// tag codes are no longer integers, but strings, so we couldn't simply 
		/// probagate the values from the older code. 
		/// localize that conversion here and be done with it.
		/// </summary>
		[MethodCertified]
		private void ConvertMacros() {

			// Files older than version 1 store line items as old-format children. Each one is
			// rebuilt as a MacroLineItemDoc, and all old children are then removed so the
			// conversion cannot run twice.
			if (Version < 1) {

				// convert the old macro object
				OldMacroObjectDoc macro = new OldMacroObjectDoc();
				if (GetFirstChildCheckTag(macro)) {
					// The same macro instance serves as the cursor for the whole walk.
					// GetNextChildCheckTag reloads it in place for each old child.
					do {
						// Recov is always set to -1 for converted items, whatever the old record
						// held.
						MacroLineItemDoc li = new MacroLineItemDoc() {
							Attached = macro.Attached,
							InternalNote = macro.InternalNote,
							Bold = macro.Bold,
							Cat = macro.Cat,
							Excluded = macro.Excluded,
							IsMILItem = macro.IsMILItem,
							IsNote = macro.MacroType == MacroObjectType.Note,
							MILDeptID = macro.MILDeptID,
							MILGroupID = macro.MILGroupID,
							MILItemID = macro.MILItemID,
							NoteText = macro.Note,
							PWI = macro.PWI,
							Recov = -1,
							Sel = macro.Sel,
							Tags = macro.Tags,
							TagsEdited = macro.TagsEdited,
							Underline = macro.Underline
						};

						// everything was just tacked on to the end of the name string, essentially.
						// so we do a bit of magic to discover what's there and sort out what is what.
						if (macro.MacroType == MacroObjectType.Item || macro.MacroType == MacroObjectType.Note) {

							// for notes, and non special items, this thing was usually the name of the item 
							li.Act = macro.Act;
							li.Calc = macro.Calc;

						} else {

							li.Act = SketchItemConvertion.GetAct(macro.Act);
							if (string.IsNullOrEmpty(macro.Calc)) {
								// if we couldn't convert the calc property but it had characters in it before..
								// attach what it used to look like.
								li.Calc = SketchItemConvertion.GetCalc(macro.ObjType, macro.AttPoint);
							} else {
								// otherwise, just take the one that was there.
								li.Calc = macro.Calc;
							}
						}

						// Adding through Objects creates the container on first use, if it does
						// not exist yet.
						Objects.AddLineItem(li);

						} while (GetNextChildCheckTag(macro, macro));
					}
				// This runs even when no old child was found, so a file with no old items still
				// ends up with none.
				RemoveChildrenCheckTag(OldMacroObjectDoc.TAG_NAME);
				}

			}

		/// <summary>
		/// 
		/// send it off to _footingOpts to figure it's own damn self out. 
		/// </summary>
		private void ConvertMacroFootingConstructionDoc() {
			if (FootingConstructionOpts != null) {
				((MacroFootingConstructionDoc)FootingConstructionOpts).DoConversion(Version);
			}
		}

		/// <summary>
		/// 
		/// send it off to _floorOpts to figure it's own damn self out. 
		/// </summary>
		private void ConvertMacroFlooringConstructionDoc() {
			if (FloorConstructionOpts != null) {
				((MacroFloorConstructionDoc)FloorConstructionOpts).DoConversion(Version);
			}
		}

		/// <summary>
		/// 
		/// send it off to _wallOpts to figure it's own damn self out. 
		/// </summary>
		private void ConvertMacroWallConstructionDoc() {
			if (WallConstructionOpts != null) {
				((MacroWallConstructionDoc)WallConstructionOpts).DoConversion(Version);
			}
		}

		/// <summary>
		/// 
		/// send it off to _roofWallOpts to figure it's own damn self out. 
		/// </summary>
		private void ConvertMacroRoofWallConstructionDoc() {
			if (RoofWallConstructionOpts != null) {
				((MacroRoofWallConstructionDoc)RoofWallConstructionOpts).DoConversion(Version);
			}
		}

		/// <summary>
		/// 
		/// send it off to _roofOpts to figure it's own damn self out. 
		/// </summary>
		private void ConvertMacroRoofConstructionDoc() {
			if (RoofConstructionOpts != null) {
				((MacroRoofConstructionDoc)RoofConstructionOpts).DoConversion(Version);
			}
		}

		/// <summary>
		/// 
		/// send it off to _staricaseOpts to figure it's own damn self out. 
		/// </summary>
		private void ConvertMacroStaircaseConstructionDoc() {
			if (StaircaseConstructionOpts != null) {
				((MacroStaircaseConstructionDoc)StaircaseConstructionOpts).DoConversion(Version);
			}
		}

		/// <summary>
		/// Execute HVAC conversion
		/// </summary>
		public void ConvertMacroHVACDoc() {
			if (HVACOpts != null) {
				((MacroHVACDoc)HVACOpts).DoConversion(Version);
			}
		}

		/// <summary>
		/// Execute electrical conversion
		/// </summary>
		public void ConvertMacroElectricalDoc() {
			if (ElectricalOpts != null) {
				((MacroElectricalDoc)ElectricalOpts).DoConversion(Version);
			}
		}

		/// <summary>
		/// Execute insulation conversion
		/// </summary>
		public void ConvertMacroInsulationDoc() {
			if (InsulationOpts != null) {
				((MacroInsulationDoc)InsulationOpts).DoConversion(Version);
			}
		}

		/// <summary>
		/// Execute plumbing conversion
		/// </summary>
		public void ConvertMacroPlumcingDoc() {
			if (PlumbingOpts != null) {
				((MacroPlumbingDoc)PlumbingOpts).DoConversion(Version);
			}
		}

		/// <summary>
		/// Execute fence conversion
		/// </summary>
		public void ConvertMacroFenceConstructionDoc() {
			if (FenceConstructionOpts != null) {
				((MacroFenceConstructionDoc)FenceConstructionOpts).DoConversion(Version);
			}
		}
		#endregion

		#region implementation of deferred destruction (see XactDoc)
		/// <summary>
		/// this method is called from destructor/dispose
		/// indirectly. the purpose is to allow the derived class to 
		/// kill off any deferred instances. the base class doesn't
		/// know about the deferred instances at all.  
		/// </summary>
		protected override void DestroySubElements() {

			// null these guys so they get killed off
			_eleOpts = null;
			// Once cleared, each getter probes the stored children again on the next access
			// instead of reusing the released instance.
			_hvacOpts = null; 
			_insulOpts = null; 
			_macroObjs = null; 
			_plumOpts = null;
			_wallOpts = null; 
			_footingOpts = null;
			_floorOpts = null;
			_roofOpts = null;
			_roofWallOpts = null;
			_staircaseOpts = null;
			_deckOpts = null;
			_fenceOpts = null;

		}

		#endregion

		#region CopyToMacro
		public void CopyElectricalOpts(IElectricalOpts opts) {
			// Any existing electrical child is detached first, so the macro never holds two option
			// sets with the same tag. Only one of them would be found by the lazy getter. The old
			// set is removed before opts is read, so a null opts throws and leaves the macro with
			// no electrical options.
			if (_eleOpts != null) {
				RemoveChild(_eleOpts);
				_eleOpts = null;
			}

			_eleOpts = new MacroElectricalDoc(this) {
				BathroomFanType = opts.BathroomFanType,
				KitchenFanType = opts.KitchenFanType,
				BathroomLightFixture = opts.BathroomLightFixture,
				GeneralLightFixture = opts.GeneralLightFixture,
				KitchenLightFixture = opts.KitchenLightFixture,
				WantAddELE220Kitchen = opts.WantAddELE220Kitchen,
				WantAddELE220Utility = opts.WantAddELE220Utility,
				WantAddExtraSwitchHall = opts.WantAddExtraSwitchHall,
				WantAddFanBathroom = opts.WantAddFanBathroom,
				WantAddFanKitchen = opts.WantAddFanKitchen,
				OutletBaseHeight = opts.OutletBaseHeight,
				OutletWidthBetween = opts.OutletWidthBetween,
				NumGFIBathroom = opts.NumGFIBathroom,
				NumGFIKitchen = opts.NumGFIKitchen,
				NumAddOutletsKitchen = opts.NumAddOutletsKitchen,
				NumGFIUtility = opts.NumGFIUtility
			};
		}

		public void CopyHVAC(IHVACOpts opts) {
			// The previous HVAC child is replaced, not merged. The remove comes before the new
			// child is created, so a null opts drops the old set and then throws.
			if (_hvacOpts != null) {
				RemoveChild(_hvacOpts);
				_hvacOpts = null;
			}

			_hvacOpts = new MacroHVACDoc(this) {

				DoAddlItem = opts.DoAddlItem,
				DoCool = opts.DoCool,
				DoDryerVent = opts.DoDryerVent,
				DoDuct = opts.DoDuct,
				DoHeat = opts.DoHeat,
				DoTstat = opts.DoTstat,
				AddlItem = opts.AddlItem,
				Cool = opts.Cool,
				DryerVent = opts.DryerVent,
				Duct = opts.Duct,
				Heat = opts.Heat,
				Tstat = opts.Tstat,
				AddlItemRoom = (Core.Data.Estimation.GroupingType)opts.AddlItemRoom,
				CoolRoom = (Core.Data.Estimation.GroupingType)opts.CoolRoom,
				DryerVentRoom = (Core.Data.Estimation.GroupingType)opts.DryerVentRoom,
				HeatRoom = (Core.Data.Estimation.GroupingType)opts.HeatRoom,
				TstatRoom = (Core.Data.Estimation.GroupingType)opts.TstatRoom

				};
		}


		public void CopyInsulation(IInsulationOpts opts) {
			// This replaces any stored insulation set. The same remove-then-create order applies,
			// so a null opts leaves none.
			if (_insulOpts != null) {
				RemoveChild(_insulOpts);
				_insulOpts = null;
			}

			_insulOpts = new MacroInsulationDoc(this) {

				DoCeilingInsul = opts.DoCeilingInsul,
				DoExtWallInsul = opts.DoExtWallInsul,
				DoFloorInsul = opts.DoFloorInsul,
				DoIntWallInsul = opts.DoIntWallInsul,
				DoWallInsul = opts.DoWallInsul,
				CeilingInsul = opts.CeilingInsul,
				ExtWallInsul = opts.ExtWallInsul,
				FloorInsul = opts.FloorInsul,
				IntWallInsul = opts.IntWallInsul
				};
		}

		public void CopyPlumbing(IPlumbingOpts opts) {
			// This replaces any stored plumbing set. The same remove-then-create order applies, so
			// a null opts leaves none.
			if (_plumOpts != null) {
				RemoveChild(_plumOpts);
				_plumOpts = null;
			}

			_plumOpts = new MacroPlumbingDoc(this) {

				AddFridgeWater = opts.AddFridgeWater,
				AddLaundryFloorDrain = opts.AddLaundryFloorDrain,
				DishwasherHookup = opts.DishwasherHookup,
				Include2ndSink = opts.Include2ndSink,
				IncludePlmRoughIn = opts.IncludePlmRoughIn,
				BathSink = opts.BathSink,
				BathSinkFaucet = opts.BathSinkFaucet,
				Bathtub = opts.Bathtub,
				BathtubFaucet = opts.BathtubFaucet,
				Disposal = opts.Disposal,
				KitchenSink = opts.KitchenSink,
				KitchenSinkFaucet = opts.KitchenSinkFaucet,
				LaundrySink = opts.LaundrySink,
				LaundrySinkFaucet = opts.LaundrySinkFaucet,
				Shower = opts.Shower,
				ShowerFaucet = opts.ShowerFaucet,
				Toilet = opts.Toilet,
				ToiletSeat = opts.ToiletSeat,
				WashingMachineHookup = opts.WashingMachineHookup,
				XlBathtub = opts.XlBathtub,
				XlBathtubFaucet = opts.XlBathtubFaucet,
				XlShower = opts.XlShower,
				XlShowerFaucet = opts.XlShowerFaucet
				};
		}

		public void CopyWall(IWallConstrOpts opts) {
			// This replaces any stored wall set. The same remove-then-create order applies, so a
			// null opts leaves none.
			if (_wallOpts != null) {
				RemoveChild(_wallOpts);
				_wallOpts = null;
			}

			_wallOpts = new MacroWallConstructionDoc(this) {
				FoundationWallCMUBlockSize = opts.FoundationWallCMUBlockSize,
				FoundationWallHorizontalSpacing = opts.FoundationWallHorizontalSpacing,
				FoundationWallRebarSize = opts.FoundationWallRebarSize,
				FoundationWallVerticleSpacing = opts.FoundationWallVerticleSpacing,
				FramingFoundationSill = opts.FramingFoundationSill,
				FramingFoundationSillState = opts.FramingFoundationSillState,
				FramingWallCenter = opts.FramingWallCenter,
				FramingWallHeaderMaterial = opts.FramingWallHeaderMaterial,
				FramingWallMaterial = opts.FramingWallMaterial,
				FramingWallSheathing = opts.FramingWallSheathing,
				FramingWallTopPlates = opts.FramingWallTopPlates,
				FramingWallTrimmerStyle = opts.FramingWallTrimmerStyle,
				WallConst = opts.WallConst,
				CavityLWBlock = opts.CavityLWBlock,
				CavityInsulation = opts.CavityInsulation,
				CavityBrickFacing = opts.CavityBrickFacing,
				};
		}

		public void CopyFooting(IFootingConstrOpts opts) {
			
			// This replaces any stored footing set. The same remove-then-create order applies, so
			// a null opts leaves none.
			if (_footingOpts != null) {
				RemoveChild(_footingOpts);
				_footingOpts = null;
			}

			_footingOpts = new MacroFootingConstructionDoc(this) {
				FootingConstruction = opts.FootingConstruction,
				FootingHeight = opts.FootingHeight,
				FootingJBarType = opts.FootingJBarType,
				FootingRebarCount = opts.FootingRebarCount,
				FootingRebarSize = opts.FootingRebarSize,
				FootingSpacerDist = opts.FootingSpacerDist,
				FootingWidth = opts.FootingWidth,
				};
		}

		public void CopyFloor(IFloorConstrOpts opts) {

			// This replaces any stored floor set. The same remove-then-create order applies, so a
			// null opts leaves none.
			if (_floorOpts != null) {
				RemoveChild(_floorOpts);
				_floorOpts = null;
			}

			_floorOpts = new MacroFloorConstructionDoc(this) {
				FloorConst = opts.FloorConst,
				FramingFloorBeams = opts.FramingFloorBeams,
				FramingFloorCenter = opts.FramingFloorCenter,
				FramingFloorDoBeams = opts.FramingFloorDoBeams,
				FramingFloorJoists = opts.FramingFloorJoists,
				FramingFloorSheathing = opts.FramingFloorSheathing,
				RimBoard = opts.RimBoard,
				SlabFloorHorzSpacing = opts.SlabFloorHorzSpacing,
				SlabFloorIsReinforced = opts.SlabFloorIsReinforced,
				SlabFloorRebarSize = opts.SlabFloorRebarSize,
				SlabFloorThickness = opts.SlabFloorThickness,
				SlabFloorVertSpacing = opts.SlabFloorVertSpacing,
				CastBeamBeamBlock = opts.CastBeamBeamBlock,
				CastBeamInsulation = opts.CastBeamInsulation,
				CastBeamSlab = opts.CastBeamSlab,
				CastBeamReinforce = opts.CastBeamReinforce,
				CastBeamReinforceMesh = opts.CastBeamReinforceMesh,
				CastBeamFloorScreed = opts.CastBeamFloorScreed,
				};
		}

		public void CopyRoof(IRoofConstrOpts opts) {
			
			// This replaces any stored roof set. The same remove-then-create order applies, so a
			// null opts leaves none.
			if (_roofOpts != null) {
				RemoveChild(_roofOpts);
				_roofOpts = null;
			}

			_roofOpts = new MacroRoofConstructionDoc(this) {
				CollarTiePos = opts.CollarTiePos,
				CollarTies = opts.CollarTies,
				CommonRafters = opts.CommonRafters,
				HipCount = opts.HipCount,
				HipRafters = opts.HipRafters,
				RidgeBeam = opts.RidgeBeam,
				RidgeCount = opts.RidgeCount,
				RoofCenters = opts.RoofCenters,
				RoofCentersStick = opts.RoofCentersStick,
				RoofConst = opts.RoofConst,
				RoofSheathing = opts.RoofSheathing,
				RoughFascia = opts.RoughFascia
				};
		}

		public void CopyRoofWall(IRoofWallConstrOpts opts) {
			
			// This replaces any stored roof-wall set. The same remove-then-create order applies,
			// so a null opts leaves none.
			if (_roofWallOpts != null) {
				RemoveChild(_roofWallOpts);
				_roofWallOpts = null;
			}

			_roofWallOpts = new MacroRoofWallConstructionDoc(this) {

				RoofFramingUsePlates = opts.RoofFramingUsePlates,
				RoofFramingWallCenter = opts.RoofFramingWallCenter,
				RoofFramingWallSheathing = opts.RoofFramingWallSheathing,
				RoofFramingWallTrimmerStyle = opts.RoofFramingWallTrimmerStyle,
				RoofWallConst = opts.RoofWallConst,
				RoofWallFrameMat = opts.RoofWallFrameMat
				};
		}

		public void CopyStaircase(IStaircaseConstrOpts opts) {
			// This replaces any stored staircase set. The same remove-then-create order applies,
			// so a null opts leaves none.
			if (_staircaseOpts != null) {
				RemoveChild(_staircaseOpts);
				_staircaseOpts = null;
			}

			_staircaseOpts = new MacroStaircaseConstructionDoc(this) {

				NumRoughStringers = opts.NumRoughStringers,
				NumSCNewels = opts.NumSCNewels,
				StaircaseConstruction = opts.StaircaseConstruction,
				StaircaseHandrailHeight = opts.StaircaseHandrailHeight,
				StaircaseNewelPostHeight = opts.StaircaseNewelPostHeight,
				StaircaseRailingBalusters = (Core.Data.BalustersDoc)opts.StaircaseRailingBalusters,
				StaircaseRailingConstruction = opts.StaircaseRailingConstruction,
				StaircaseRailingFittings = (Core.Data.FittingsDoc)opts.StaircaseRailingFittings,
				StaircaseRailingHandrails = opts.StaircaseRailingHandrails,
				StaircaseRailingNewels = opts.StaircaseRailingNewels,
				StaircaseRailingFalseCapTreads = opts.StaircaseRailingFalseCapTreads,
				StaircaseRisers = opts.StaircaseRisers,
				StaircaseRoughStringers = opts.StaircaseRoughStringers,
				StaircaseTreads = opts.StaircaseTreads,
				StaircaseFinishedTreads = opts.StaircaseFinishedTreads,
				StaircaseStartingStep = opts.StaircaseStartingStep,
				StaircaseSkirtWall = opts.StaircaseSkirtWall,
				StaircaseSkirtOpen = opts.StaircaseSkirtOpen,
				StaircaseRailingShoe = opts.StaircaseRailingShoe,
				StaircaseRailingWallCap = opts.StaircaseRailingWallCap,
				StaircaseRailingVolute = opts.StaircaseRailingVolute,	
				};
		}

		public void CopyDeck(IDeckConstrOpts opts) {
			
			// This replaces any stored deck set. The same remove-then-create order applies, so a
			// null opts leaves none.
			if (_deckOpts != null) {
				RemoveChild(_deckOpts);
				_deckOpts = null;
			}

			_deckOpts = new MacroDeckConstructionDoc(this) {

				BeamFraming = opts.BeamFraming,
				BeamSpacing = opts.BeamSpacing,
				BeamType = opts.BeamType,
				DeckConstruction = opts.DeckConstruction,
				DeckEndBoardFraming = opts.DeckEndBoardFraming,
				DeckFootingConstruction = opts.DeckFootingConstruction,
				DeckHoleFraming = opts.DeckHoleFraming,
				DeckPostSpacing = opts.DeckPostSpacing,
				FacingBoardType = opts.FacingBoardType,
				FootingDepth = opts.FootingDepth,
				FootingDiameter = opts.FootingDiameter,
				FootingType = opts.FootingType,
				JoistSpacing = opts.JoistSpacing,
				JoistType = opts.JoistType,
				LedgerBoltSpacing = opts.LedgerBoltSpacing,
				NumBeamMembers = opts.NumBeamMembers,
				NumberOfFootings = opts.NumberOfFootings,
				NumberOfPosts = opts.NumberOfPosts,
				PlankingAngle = opts.PlankingAngle,
				PlankingSpacingDist = opts.PlankingSpacingDist,
				PlankingType = opts.PlankingType,
				PostDepth = opts.PostDepth,
				PostType = opts.PostType,
				RailingBalusterSpacing = opts.RailingBalusterSpacing,
				RailingBalusterType = opts.RailingBalusterType,
				RailingCapType = opts.RailingCapType,
				RailingConstruction = opts.RailingConstruction,
				RailingHandRailType = opts.RailingHandRailType,
				RailingHeight = opts.RailingHeight,
				RailingPostSpacing = opts.RailingPostSpacing,
				RailingPostType = opts.RailingPostType,
				RailingShoeHeight = opts.RailingShoeHeight,
				RailingShoeType = opts.RailingShoeType,
				UseDeckPostAutoPlacement = opts.UseDeckPostAutoPlacement,
				UseFootingCountingMethod = opts.UseFootingCountingMethod
				};
		}

		public void CopyFence(IFenceConstrOpts opts) {
			// This replaces any stored fence set. The same remove-then-create order applies, so a
			// null opts leaves none.
			if (_fenceOpts != null) {
				RemoveChild(_fenceOpts);
				_fenceOpts = null;
			}

			_fenceOpts = new MacroFenceConstructionDoc(this) {

				FenceConstruction = opts.FenceConstruction,
				FencingType = opts.FencingType	
			};
		}
		#endregion

		#region Has... (for UI checkbox tagging)
		public bool HasElectrical {
			get {
				return ElectricalOpts != null;
			}
		}

		public bool HasHVAC {
			get {
				return HVACOpts != null;
			}
		}

		public bool HasInsulation {
			get {
				return InsulationOpts != null;
			}
		}

		public bool HasItems {
			get {
				// Reading this creates the Objects container if it does not exist yet.
				return Objects.Items.Count > 0;
			}
		}

		public bool HasPlumbing {
			get {
				return PlumbingOpts != null;
			}
		}

		public bool HasConstruction {
			get {
				// Each term probes the stored children through its lazy getter, so this property
				// can bind several sub-documents the first time it is read.
				return (HasWallConstruction || HasFootingConstruction || HasFloorConstruction || HasRoofConstruction || HasRoofWallConstruction || HasStaircaseConstruction || HasDeckConstruction || HasFenceConstruction);
			}
		}

		public bool HasWallConstruction {
			get {
				return WallConstructionOpts != null;
			}
		}

		public bool HasFootingConstruction {
			get {
				return FootingConstructionOpts != null;
			}
		}

		public bool HasFloorConstruction {
			get {
				return FloorConstructionOpts != null;
			}
		}

		public bool HasRoofConstruction {
			get {
				return RoofConstructionOpts != null;
			}
		}

		public bool HasRoofWallConstruction {
			get {
				return RoofWallConstructionOpts != null;
			}
		}

		public bool HasStaircaseConstruction {
			get {
				return StaircaseConstructionOpts != null;
			}
		}

		public bool HasDeckConstruction {
			get {
				return DeckConstructionOpts != null;
			}
		}

		public bool HasFenceConstruction {
			get {
				return FenceConstructionOpts != null;
			}
		}
		#endregion

		#region IMacroData Interface stuff (lazy evaluation)
		public IElectricalOpts ElectricalOpts {
			get {
				// A parentless probe instance is used only to test whether a child with this tag
				// is stored. The bound instance is created only if such a child exists. Otherwise
				// null is returned, and the Has... properties and conversions depend on that null
				// meaning "no options". The probe is repeated on each call until a child is found.
				if (_eleOpts == null) {
					var macro = new MacroElectricalDoc();
					if (GetFirstChildCheckTag(macro)) {
						_eleOpts = new MacroElectricalDoc(this);
					}
				}
				return _eleOpts;
			}
			}

		public IHVACOpts HVACOpts {
			get {
				if (_hvacOpts == null) {
					var macro = new MacroHVACDoc();
					if (GetFirstChildCheckTag(macro)) {
						_hvacOpts = new MacroHVACDoc(this);
					}
				}
				return _hvacOpts;
			}
			}

		public IInsulationOpts InsulationOpts {
			get {
				if (_insulOpts == null) {
					var macro = new MacroInsulationDoc();
					if (GetFirstChildCheckTag(macro)) {
						_insulOpts = new MacroInsulationDoc(this);
					}
				}
				return _insulOpts;
			}
			}

		public IPlumbingOpts PlumbingOpts {
			get {
				if (_plumOpts == null) {
					var macro = new MacroPlumbingDoc();
					if (GetFirstChildCheckTag(macro)) {
						_plumOpts = new MacroPlumbingDoc(this);
					}
				}
				return _plumOpts;
			}
			}

		public IWallConstrOpts WallConstructionOpts {
			get {
				if (_wallOpts == null) {
					var macro = new MacroWallConstructionDoc();
					if (GetFirstChildCheckTag(macro)) {
						_wallOpts = new MacroWallConstructionDoc(this);
					}
				}
				return _wallOpts;
			}
			}

		public IFootingConstrOpts FootingConstructionOpts {
			get {
				if (_footingOpts == null) {
					var macro = new MacroFootingConstructionDoc();
					if (GetFirstChildCheckTag(macro)) {
						_footingOpts = new MacroFootingConstructionDoc(this);
					}
				}
				return _footingOpts;
			}
		}

		public IFloorConstrOpts FloorConstructionOpts {
			get {
				if (_floorOpts == null) {
					var macro = new MacroFloorConstructionDoc();
					if (GetFirstChildCheckTag(macro)) {
						_floorOpts = new MacroFloorConstructionDoc(this);
					}
				}
				return _floorOpts;
			}
			}

		public IRoofConstrOpts RoofConstructionOpts {
			get {
				if (_roofOpts == null) {
					var macro = new MacroRoofConstructionDoc();
					if (GetFirstChildCheckTag(macro)) {
						_roofOpts = new MacroRoofConstructionDoc(this);
					}
				}
				return _roofOpts;
			}
			}

		public IRoofWallConstrOpts RoofWallConstructionOpts {
			get {
				if (_roofWallOpts == null) {
					var macro = new MacroRoofWallConstructionDoc();
					if (GetFirstChildCheckTag(macro)) {
						_roofWallOpts = new MacroRoofWallConstructionDoc(this);
					}
				}
				return _roofWallOpts;
			}
			}

		public IStaircaseConstrOpts StaircaseConstructionOpts {
			get {
				if (_staircaseOpts == null) {
					var macro = new MacroStaircaseConstructionDoc();
					if (GetFirstChildCheckTag(macro)) {
						_staircaseOpts = new MacroStaircaseConstructionDoc(this);
					}
				}
				return _staircaseOpts;
			}
		}

		public IDeckConstrOpts DeckConstructionOpts {
			get {
				if (_deckOpts == null) {
					var macro = new MacroDeckConstructionDoc();
					if (GetFirstChildCheckTag(macro)) {
						_deckOpts = new MacroDeckConstructionDoc(this);
					}
				}
				return _deckOpts;
			}
		}

		public IFenceConstrOpts FenceConstructionOpts {
			get {
				if (_fenceOpts == null) {
					var macro = new MacroFenceConstructionDoc();
					if (GetFirstChildCheckTag(macro)) {
						_fenceOpts = new MacroFenceConstructionDoc(this);
					}
				}
				return _fenceOpts;
			}
		}
		#endregion
		}
	}
