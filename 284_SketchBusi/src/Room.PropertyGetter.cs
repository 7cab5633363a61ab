/*
 * Room's property reader fills a caller-supplied Property for a requested PropID. It sets the
 * current value, UI label, category, option list, range or multiple-value flag for ceiling, floor,
 * slab, wall, footing, lining and flooring settings, and passes unknown IDs to the base Group.
 * Wall and footing sub-properties come from the room's walls, but only when the room's
 * construction type matches. They are marked multiple-valued when the walls disagree.
 * SetPropertyFlooring goes the other way: it writes flooring settings from a Property and reports
 * through out flags whether flooring and grouping must be recomputed.
 */
using Newtonsoft.Json;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Data.Res;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
	public partial class Room : Group, ICanHostShape, IHasPolygon, IHasGroup, IDumpableObject
	{
        #region Properties

        /// <summary>
        /// Returns true for every ID handled here, and each of those cases then gets its ImageResID
        /// at the end. Unhandled IDs return the base class result directly and skip the image
        /// assignment in this method.
        /// </summary>
        public override bool GetProperty(PropID id, Property prop)
		{
			switch (id) {
			case PropID.COLOR:
				prop.Value = _ceilingColor;
				prop.UIName = RC.GetStr("SKPROPDEF_CEILING_COLOR");
				prop.Category = PROP_GROUP_ID.CEILING;
				break;
			case PropID.TEXTUREID:
				prop.Value = _ceilingTextureID;
				prop.UIName = RC.GetStr("SKPROPDEF_CEILING_TEXTURE");
				prop.Category = PROP_GROUP_ID.CEILING;
				break;
			case PropID.RenderMaterial:
				prop.Value = _renderMaterialCeiling;
				prop.UIName = RS.SKPROPDEF_RENDER_MATERIAL_CEILING;
				prop.Category = PROP_GROUP_ID.CEILING;
				break;
			case PropID.RenderMaterialFloor:
				prop.Value = _renderMaterialFloor;
				prop.UIName = RS.SKPROPDEF_RENDER_MATERIAL_FLOOR;
				prop.Category = PROP_GROUP_ID.CEILING;
				break;
			case PropID.GroupType:
				prop.Value = GroupType;
				// Option list for GroupType: each SktGroupingType value accepted by
				// IsValidGrpType, labelled with the host's UI name and sorted alphabetically by
				// that label. The final Select only reshapes the anonymous pair before AddOption
				// consumes it.
				foreach (var typestruct in Enum.GetValues(typeof(SktGroupingType)).Cast<SktGroupingType>().Where(gtype => IsValidGrpType((int)gtype)).Select(gtype => new { gtype, uiName = Host.GetGroupUIName(gtype) }).
					OrderBy(a => a.uiName).Select(a => new { a.uiName, a.gtype })) {
					prop.AddOption(typestruct.gtype, typestruct.uiName);
				}
				break;
			case PropID.FloorHeight:
				prop.Value = FloorHeight;
				prop.SetRange(0, DimDefs.MaxFloorHeight, 127);
				break;
			case PropID.FloorAbove:
				// The boolean FloorAbove is exposed as a two-option RELATION_TO_LEVEL choice, so
				// the UI shows a pick list rather than a checkbox.
				prop.Value = FloorAbove ? RELATION_TO_LEVEL.ABOVE : RELATION_TO_LEVEL.BELOW;
				prop.AddOption(RELATION_TO_LEVEL.ABOVE, RC.GetStr("SKPROPDEF_RELATION_ABOVE"));
				prop.AddOption(RELATION_TO_LEVEL.BELOW, RC.GetStr("SKPROPDEF_RELATION_BELOW"));
				break;
			case PropID.WallThickness:
				// isMultiple lives in the switch block's shared scope, so the Lining cases further
				// down reuse it. Each use assigns it through an out argument before reading it.
				bool isMultiple;
				prop.Value = GetWallThickness(out isMultiple);
				if (isMultiple) {
					prop.IsMultipleValue = true;
				}
				prop.SetRange(0, DimDefs.MaxWallThickness, 127);
				prop.SetDefaultUnits(SktDimensionUnit.Meter, GetIsMetric());
				break;
			case PropID.CeilingType:
				prop.Value = CeilingType;
				prop.SortIndex = -1;
				// Offers every ceiling type whose integer value runs from 0 up to ATTIC_CEILING,
				// except the two tray kinds, which are skipped as non-editable.
				for (int ii = 0; ii <= Convert.ToInt32(CeilingTypeID.ATTIC_CEILING); ii++)
				{
					if (ii == Convert.ToInt32(CeilingTypeID.TRAY_RECESSED)) continue;	// non-editable
					if (ii == Convert.ToInt32(CeilingTypeID.TRAY_CEILING)) continue;			// non-editable

					var uiName = GetCeilingTypeUIName((CeilingTypeID)ii);
					prop.AddOption((CeilingTypeID)ii, uiName);
				}
				// TRAY_CEILING is added back only when feature flag 2u is on and the room already
				// has a tray ceiling. The current value then appears among the options even though
				// it can't otherwise be picked.
				if (Document.GetFeatureFlag(2u) && CeilingType == CeilingTypeID.TRAY_CEILING) {
					var ii = Convert.ToInt32(CeilingTypeID.TRAY_CEILING);
					prop.AddOption((CeilingTypeID)ii, GetCeilingTypeUIName((CeilingTypeID)ii));
				}

				break;
			case PropID.CeilingHeight:
				prop.Value = _baseCeilingHeight;
				// With a valid attached roof the lower bound drops to 0. Otherwise it is
				// DimDefs.MinCeilingHeight.
				prop.SetRange(CoreEnumerations.IDMethods.IsValid(_attachedRoof) ? 0 : DimDefs.MinCeilingHeight, DimDefs.MaxCeilingHeight, 127);
				// Flat, peaked and attic ceilings label this value as the short wall height. Any
				// other ceiling type labels it as the ceiling height.
				prop.UIName = ((CeilingType == CeilingTypeID.FLAT_CEILING) || (CeilingType == CeilingTypeID.PEAKED_CEILING) || (CeilingType == CeilingTypeID.ATTIC_CEILING)) ? RC.GetStr("SKPROPDEF_SHORT_WALL") : RC.GetStr("SKPROPDEF_CEILING_HEIGHT");
				break;
			case PropID.TallWall:
				var hTot = GetTotalCeilingHeight();
				prop.Value = hTot;
				prop.SetRange(DimDefs.MinCeilingHeight, DimDefs.MaxCeilingHeight, 127);
				break;
			case PropID.DistanceToPeak:
				// For a peaked ceiling the value is the peak distance, and the upper bound is the
				// run minus MinPeakDistance. For example, a run of 4000 with a minimum of 300
				// gives a range of 300 to 3700, keeping the peak at least the minimum from the far
				// end. Any other ceiling type reports 0.
				var distToPeak = _ceilingType == CeilingTypeID.PEAKED_CEILING ? GetPeakedCeiling().PeakDistance : 0;
				var maximum = _ceilingType == CeilingTypeID.PEAKED_CEILING ? GetPeakedCeiling().Run : DimDefs.MinPeakDistance;
				prop.Value = distToPeak;
				prop.SetRange(DimDefs.MinPeakDistance, maximum - DimDefs.MinPeakDistance, 127);
				break;
			case PropID.PeakHeight:
				var peakHeight = 0.0;
				if(_ceilingType == CeilingTypeID.PEAKED_CEILING) {
					// Peak height is reported as an absolute height, ceiling height plus the peak
					// rise. For example, 2400 + 1200 gives 3600. Non-peaked ceilings report 0.
					peakHeight = CeilingHeight + GetPeakedCeiling().PeakRise;
				}

				prop.Value = peakHeight;
				prop.SetRange(DimDefs.MinCeilingHeight, DimDefs.MaxCeilingHeight, 127);
				break;
			case PropID.DistanceToAttic:
				// Same scheme as the peak distance, using the attic ceiling's AtticDistance and
				// Run with MinAtticDistance as the margin.
				var distToAttic = _ceilingType == CeilingTypeID.ATTIC_CEILING ? GetAtticCeiling().AtticDistance : 0;
				var maximumAtticDistance = _ceilingType == CeilingTypeID.ATTIC_CEILING ? GetAtticCeiling().Run : DimDefs.MinAtticDistance;
				prop.Value = distToAttic;
				prop.SetRange(DimDefs.MinAtticDistance, maximumAtticDistance - DimDefs.MinAtticDistance, 127);
				break;
			case PropID.AtticHeight:
				var atticHeight = 0.0;
				if (_ceilingType == CeilingTypeID.ATTIC_CEILING) {
					// Attic height, like peak height, is the ceiling height plus the attic rise,
					// and 0 when the ceiling is not an attic ceiling.
					atticHeight = CeilingHeight + GetAtticCeiling().AtticRise;
				}
				
				prop.Value = atticHeight;
				prop.SetRange(DimDefs.MinCeilingHeight, DimDefs.MaxCeilingHeight, 127);
				break;
			case PropID.AtticWidth:
				var atticWidth = 0.0;
				if (_ceilingType == CeilingTypeID.ATTIC_CEILING) {
					atticWidth = GetAtticCeiling().AtticWidth;
				}

				prop.Value = atticWidth;
				prop.SetRange(DimDefs.MinAtticWidth, DimDefs.MaxAtticWidth, 127);
				break;
			case PropID.TrayHeight:
				// Tray values are read from _tray whatever the current ceiling type.
				prop.Value = _tray.height;
				prop.SetRange(DimDefs.MinCeilingHeight, DimDefs.MaxCeilingHeight, 127);
				break;
			case PropID.TrayDistance:
				prop.Value = _tray.openingDistance;
				prop.SetRange(DimDefs.MinTrayDistance, DimDefs.MaxTrayDistance, 127);
				break;
			case PropID.TrayRecessDistance:
				prop.Value = _tray.recessedDistance;
				prop.SetRange(DimDefs.MinTrayDistance, DimDefs.MaxTrayDistance, 127);
				break;
			case PropID.FloorColor:
				prop.Value = _floorColor;
				break;
			case PropID.FloorTextureID:
				prop.Value = _floorTextureID;
				break;
			case PropID.FloorUserLayDirection:
				bool layDirection = FloorUserLayDirection;
				prop.Value = layDirection;
				// A lay direction that is off is shown read-only.
				if (!layDirection) {
					prop.ReadOnly = true;
				}
				break;
			case PropID.FloorGroupLayDirection:
				bool useGroupLayDirection = FloorGroupLayDirection;
				prop.Value = useGroupLayDirection;
				if (!useGroupLayDirection) {
					prop.ReadOnly = true;
				}
				break;
			case PropID.FloorMaxFillPieces:
				prop.Value = _maxNumFillPieces;
				prop.SetRange(1, 100, 1);
				break;
			case PropID.FloorUseScrap:
				prop.Value = _useFloorScrap;
				break;
			case PropID.FloorMinimumFillCut:
				prop.Value = _flooringMinFillCut;
				prop.SetRange(127, 152400, 127);
				break;
			case PropID.FloorMinimumFillCutWidth:
				prop.Value = _flooringMinFillCutWidth;
				prop.SetRange(0, 9144, 127);
				break;
			case PropID.FloorSeamOvercut:
				prop.Value = _seamOverCut;
				prop.SetRange(0, 1524, 127);
				break;
			case PropID.FloorRoomOvercut:
				prop.Value = _roomOverCut;
				prop.SetRange(0, 1524, 127);
				break;
			case PropID.FloorConstruction:
				prop.Value = _floorConstruction;
				prop.AddOption(FloorConstructionID.FLC_CONCRETE, RC.GetStr(FloorConstructionID.FLC_CONCRETE.GetSketchResID()));
				if(GetIsMetric())
					prop.AddOption(FloorConstructionID.FLOOR_TRUSSED, RC.GetStr(FloorConstructionID.FLOOR_TRUSSED.GetSketchResID()));
				prop.AddOption(FloorConstructionID.FLC_FRAMED, RC.GetStr(FloorConstructionID.FLC_FRAMED.GetSketchResID()));
				prop.AddOption(FloorConstructionID.FLOOR_STEELJOIST, RC.GetStr(FloorConstructionID.FLOOR_STEELJOIST.GetSketchResID()));
				break;
            case PropID.FloorFramingJoistSpacing:
				// Joist-spacing options come from FramingItem by index. Both the ID and its label
				// resource depend on the metric setting, so metric and imperial documents get
				// different lists.
				int ctrCount = FramingItem.FRMC_GetCount();
				for (int ii = 0; ii<ctrCount; ii++) {
					var centersID = FramingItem.FRMC_GetID(ii, GetIsMetric());
					prop.AddOption(centersID, RC.GetStr(FramingItem.FRMC_GetSketchResID(centersID, GetIsMetric())));
				}
				prop.Value = _floorCenters;
				break;
            case PropID.FloorFramingJoists:
                // Catalogue-backed properties load their option list from the named item set, with
                // the current selection, the room's ID, name and level passed along.
                prop.LoadFromSKDDItems(Host, "SKDDJST", GetFloorJoists(), (long)ID, Name, GetLevel());
                break;
            case PropID.FloorFramingRimBoard:
                prop.LoadFromSKDDItems(Host, "SKDDRB", GetRimBoard(), (long)ID, Name, GetLevel());
                break;
            case PropID.FloorFramingSheathing:
                prop.LoadFromSKDDItems(Host, "SKDDFSG", FloorSheathing, (long)ID, Name, GetLevel());
                break;
            case PropID.FloorFramingBeams:
                prop.LoadFromSKDDItems(Host, "SKDDFAH", GetFloorBeams(), (long)ID, Name, GetLevel());
                break;
            case PropID.FloorFramingDoBeams:
				prop.Value = _floorDoBeams;
				break;
			case PropID.SlabThickness:
				prop.Value = _slabThickness;
				prop.SetRange(0, 1524, 127);
				prop.SetDefaultUnits(SktDimensionUnit.Meter, GetIsMetric());
				break;
			case PropID.SlabIsReinforced:
				prop.Value = _slabIsReinforced;
				break;
            case PropID.SlabRebarSize:
                prop.LoadFromSKDDItems(Host, "SKDDFLRS", SlabRebarSize, (long)ID, Name, GetLevel());
                break;
            case PropID.SlabVertSpacing:
				prop.Value = _slabVertSpacing;
				prop.SetRange(381, 7620, 127);
				break;
			case PropID.SlabHorzSpacing:
				prop.Value = _slabHorzSpacing;
				prop.SetRange(381, 7620, 127);
				break;

			/*************************************************************************
			** Walls and Footings                                                           
			*************************************************************************/
			case PropID.WallConstruction:
				// The wall construction list depends on units. Metric offers none, cavity, solid
				// and timber stud (labelled with their own resource strings), metal stud only when
				// the host has that feature, and concrete. Imperial offers none, framed, concrete
				// and CMU.
				prop.Value = GetWallConstruction();
				prop.AddOption(WallConstructionID.WC_NONE, RC.GetStr(WallConstructionID.WC_NONE.GetSketchResID()));
				if (GetIsMetric()) {
					prop.AddOption(WallConstructionID.WC_CAVITY, RC.GetStr(WallConstructionID.WC_CAVITY.GetSketchResID()));
					prop.AddOption(WallConstructionID.WC_CMU, RC.GetStr("YES_SOLID"));
					prop.AddOption(WallConstructionID.WC_FRAMED, RC.GetStr("YES_TIMBER_STUD"));
					if (Host.HasFeature(ClientFeature.MetalStud))
						prop.AddOption(WallConstructionID.WC_METAL_STUD, RC.GetStr(WallConstructionID.WC_METAL_STUD.GetSketchResID()));
					prop.AddOption(WallConstructionID.WC_CONCRETE, RC.GetStr(WallConstructionID.WC_CONCRETE.GetSketchResID()));
				}
				else {
					prop.AddOption(WallConstructionID.WC_FRAMED, RC.GetStr(WallConstructionID.WC_FRAMED.GetSketchResID()));
					prop.AddOption(WallConstructionID.WC_CONCRETE, RC.GetStr(WallConstructionID.WC_CONCRETE.GetSketchResID()));
					prop.AddOption(WallConstructionID.WC_CMU, RC.GetStr(WallConstructionID.WC_CMU.GetSketchResID()));
				}
				// WC_IRREGULAR is not one of the options. It marks walls with differing
				// constructions, so the property is flagged as multiple-valued instead.
				if (prop.Value.Equals(WallConstructionID.WC_IRREGULAR))
					prop.IsMultipleValue = true;
				break;
			case PropID.FootingConstruction:
				prop.Value = GetFootingConstruction();
				prop.AddOption(FootingConstructionID.FC_NONE, RC.GetStr(FootingConstructionID.FC_NONE.GetSketchResID()));
				prop.AddOption(FootingConstructionID.FC_CONCRETE, RC.GetStr(FootingConstructionID.FC_CONCRETE.GetSketchResID()));
				// FC_IRREGULAR likewise signals mixed footings and is shown as a multiple value.
				if (GetFootingConstruction() == FootingConstructionID.FC_IRREGULAR)
					prop.IsMultipleValue = true;
				break;

			/** Footings ********************************************************************************/
			case PropID.BeamBlock:
				prop.LoadFromSKDDItems(Host, "SKDDCBBB", _castBeamBeamBlock, (long)ID, Name, GetLevel());
				break;
			case PropID.InsulationBoard:
				prop.LoadFromSKDDItems(Host, "SKDDCBI", _castBeamInsulation, (long)ID, Name, GetLevel());
				break;
			case PropID.Slab:
				prop.LoadFromSKDDItems(Host, "SKDDCBS", _castBeamSlab, (long)ID, Name, GetLevel());
				break;
			case PropID.SlabReinforcement:
				prop.LoadFromSKDDItems(Host, "SKDDCBR", _castBeamReinforce, (long)ID, Name, GetLevel());
				break;
			case PropID.SlabReinforcementMesh:
				prop.LoadFromSKDDItems(Host, "SKDDCBRM", _castBeamReinforceMesh, (long)ID, Name, GetLevel());
				break;
			case PropID.FloorScreed:
				prop.LoadFromSKDDItems(Host, "SKDDCBFS", _castBeamFloorScreed, (long)ID, Name, GetLevel());
				break;
			/** Lining ***************************************************************************************/
			case PropID.Lining:
				var liningType = GetWallLiningID(out isMultiple);
				prop.Value = liningType;
				prop.AddOption(LiningConstructionID.None, RC.GetStr(LiningConstructionID.None.GetSketchResID()));
				prop.AddOption(LiningConstructionID.Yes, RC.GetStr(LiningConstructionID.Yes.GetSketchResID()));
				prop.IsMultipleValue = isMultiple;
				break;
			case PropID.WallLiningBoard:
				// The board list is loaded with an empty selection first. The value is then
				// derived from the walls by GetWallLiningItem, which also receives the
				// already-populated prop.
				prop.LoadFromSKDDItems(Host, "SKDDWLB", string.Empty, (long)ID, Name, GetLevel());
				prop.Value = GetWallLiningItem("SKDDWLB", out isMultiple, prop);
				prop.IsMultipleValue = isMultiple;
				break;
			case PropID.WallLiningFinish:
				prop.LoadFromSKDDItems(Host, "SKDDWLF", string.Empty, (long)ID, Name, GetLevel());
				prop.Value = GetWallLiningItem("SKDDWLF", out isMultiple, prop);
				prop.IsMultipleValue = isMultiple;
				break;
			case PropID.WallLiningLayers:
				var layers = GetWallLiningLayers(out isMultiple);
				prop.Value = layers;
				prop.AddOption(LiningLayerID.SINGLE, RC.GetStr(LiningLayerID.SINGLE.GetSketchResID()));
				prop.AddOption(LiningLayerID.DOUBLE, RC.GetStr(LiningLayerID.DOUBLE.GetSketchResID()));
				prop.IsMultipleValue = isMultiple;
				break;
			/** Wall Construction ***************************************************/
			case PropID.BlockWallSize:
				// Wall sub-properties are filled only when the room's wall construction is the
				// matching type. Otherwise prop is left without a value, yet the case still
				// returns true and gets an image ID.
				GetWallConstructionPropertyValue(prop, WallConstructionID.WC_CMU);
				break;

			case PropID.ConcreteWallRebarSize:
			case PropID.ConcreteWallRebarVert:
			case PropID.ConcreteWallRebarHorz:
				GetWallConstructionPropertyValue(prop, WallConstructionID.WC_CONCRETE);
				break;

			case PropID.WallFramingCenters:
			case PropID.WallFramingStuds:
			case PropID.WallFramingTopPlates:
			case PropID.WallFramingTrimmers:
			case PropID.WallFramingSheathing:
				GetWallConstructionPropertyValue(prop, WallConstructionID.WC_FRAMED);
				break;
			case PropID.WallMetalStuds:
			case PropID.WallMetalHeadTrack:
			case PropID.WallMetalFloorTrack:
			case PropID.WallMetalStudCenters:
				GetWallConstructionPropertyValue(prop, WallConstructionID.WC_METAL_STUD);
				break;

			case PropID.CavityBlock:
			case PropID.CavityInsulation:
			case PropID.CavityBrickFacing:
				GetWallConstructionPropertyValue(prop, WallConstructionID.WC_CAVITY);
				break;

			/** Footing Construction ***************************************************/
			case PropID.FootingHeight:
			case PropID.FootingWidth:
			case PropID.RebarSize:
			case PropID.RebarNumber:
			case PropID.JBarType:
			case PropID.Spacing:
				GetFootingConstructionPropertyValue(prop, FootingConstructionID.FC_CONCRETE);
				break;
			default:
				return base.GetProperty(id, prop);
			}
			// Image resource for the handled property, looked up by ID.
			prop.ImageResID = GetImageResID(id);
			return true;
		}
        #endregion

        #region Methods

        /// <summary>
        /// Gate for footing sub-properties. Nothing is written to prop unless the room's footing
        /// construction equals the requested type.
        /// </summary>
        void GetFootingConstructionPropertyValue(Property prop, FootingConstructionID footingConstructionID)
		{
			if (GetFootingConstruction() == footingConstructionID) {
				GetConstructionPropertyValue(prop);
			}
		}

		/// <summary>
		/// Gate for wall sub-properties, matching the footing gate but keyed on wall construction.
		/// </summary>
		void GetWallConstructionPropertyValue(Property prop, WallConstructionID wallConstructionID)
		{
			if (GetWallConstruction() == wallConstructionID) {
				GetConstructionPropertyValue(prop);
			}
		}

		/// <summary>
		/// The first wall fills prop with whatever value, options and range it supplies for the
		/// same ID. All walls are then compared, and any difference marks the value as multiple. A
		/// room with no walls leaves prop untouched.
		/// </summary>
		void GetConstructionPropertyValue(Property prop)
		{
			var isMetric = GetIsMetric();
			// The room's walls are copied into a Walls collection so they can be indexed by
			// position.
			var walls = new Walls();
			walls.AddRange(GetWalls());
			if (walls.Count > 0) {
				walls[0].GetProperty(prop.ID, prop);
				if (!AllWallsHaveSamePropValue(walls, prop.ID, isMetric)) {
					prop.IsMultipleValue = true;
				}
			}
		}
		/// <summary>
		/// Reads the property into a fresh Property for each wall and compares each Value to the
		/// first wall's with Equals, so the caller's prop is never overwritten during the check.
		/// For example, values 100, 100 and 150 return false at the third wall. An empty list
		/// returns false.
		/// </summary>
		private bool AllWallsHaveSamePropValue(Walls walls, PropID propID, bool isMetric)
		{
			if (walls.Count > 0) {
				var originalProp = new Property(propID, isMetric);
				walls[0].GetProperty(propID, originalProp);
				for (int ii = 1; ii < walls.Count; ii++) {
					var currentProp = new Property(propID, isMetric);
					walls[ii].GetProperty(propID, currentProp);
					if (!originalProp.Value.Equals(currentProp.Value))
						return false;
				}
				return true;
			}
			return false;
		}

		/**
		* Sets flooring related properties
		* @param	prop			current property value
		* @param	updateFlooring	bool. True if caller needs to update flooring.
		* @param	updateGrouping	bool. True if caller needs to update flooring grouping.
		* @return	bool.			true if property is found in this class.
		*/
		protected bool SetPropertyFlooring(Property prop, out bool updateFlooring, out bool updateGrouping)
		{
			// Every handled case sets both out flags to true. The default sets both false and
			// returns false, so the caller knows the ID belongs to another setter.
			switch (prop.ID) {
			case PropID.FloorUserLayDirection:
				bool layDirection = (bool)prop.Value;
				FloorUserLayDirection = layDirection;
				updateFlooring = true;
				updateGrouping = true;
				break;
			case PropID.FloorGroupLayDirection:
				bool groupDirection = (bool)prop.Value;
				FloorGroupLayDirection = groupDirection;
				// The new group lay direction is copied to every room on the level whose
				// GroupLayID equals this room's _layGroupID, keeping one lay group consistent.
				foreach (Room R in GetLevel().GetRooms(true)) {
					if (R.GroupLayID == _layGroupID) {
						R.FloorGroupLayDirection = groupDirection;
					}
				}
				updateFlooring = true;
				updateGrouping = true;
				break;
			case PropID.FloorUseScrap:
				FloorUseScrap = (bool)prop.Value;
				updateFlooring = true;
				updateGrouping = true;
				break;
			case PropID.FloorMaxFillPieces:
				// The value may arrive boxed as an int or as a double. A double is truncated
				// toward zero, so 12.7 becomes 12.
				FloorMaxFillPieces = prop.Value is int ? (int)prop.Value : (int)(double)prop.Value;
				updateFlooring = true;
				updateGrouping = true;
				break;
			case PropID.FloorMinimumFillCut:
				// These overcut and fill-cut values are unboxed directly as double, so the
				// Property must carry a boxed double here.
				_flooringMinFillCut = (double)prop.Value;
				updateFlooring = true;
				updateGrouping = true;
				break;
			case PropID.FloorMinimumFillCutWidth:
				_flooringMinFillCutWidth = (double)prop.Value;
				updateFlooring = true;
				updateGrouping = true;
				break;
			case PropID.FloorSeamOvercut:
				_seamOverCut = (double)prop.Value;
				updateFlooring = true;
				updateGrouping = true;
				break;
			case PropID.FloorRoomOvercut:
				_roomOverCut = (double)prop.Value;
				updateFlooring = true;
				updateGrouping = true;
				break;
			default:
				updateFlooring = false;
				updateGrouping = false;
				return false;
			}
			return true;
		}

        #endregion
    }
}
