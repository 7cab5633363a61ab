/*
 * Writes a room's fields to an output stream and builds the list of property IDs offered for the
 * room. Write lets the base group write first, then writes each room field under its tag. Some
 * groups of fields are written only when a flag or the ceiling type calls for them, so a reader
 * has to apply the same conditions. GetProperties also calls the base first, clears the cached
 * flooring value, and then adds room property IDs unless a display flag on the internal working
 * view is on. Extra entries depend on the metric setting and on a host feature.
 */
using Sketch.Data.Res;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Utils;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Newtonsoft.Json;

namespace Sketch.Busi {
//------------------------------------------------------ Room --
public partial class Room :Group, ICanHostShape, IHasPolygon, IHasGroup, IDumpableObject {
//
//----------------------------------------------------- Room::Write --
//
[SktSketchSchemaElement(ClassName="Sketch.Busi.PeakedCeiling", IsContainedChoice=true, Recurrance=SktRecurrance.ZeroToMany)]
[SktSketchSchemaElement(ClassName="Sketch.Busi.AtticCeiling", IsContainedChoice=true, Recurrance=SktRecurrance.ZeroToMany)]
[SktSketchSchemaElement(ClassName="Sketch.Busi.SlopedCeiling", IsContainedChoice=true, Recurrance=SktRecurrance.ZeroToMany)]
[SktSketchSchemaElement(ClassName="Sketch.Busi.RefPoint", IsContainedChoice=true, Recurrance=SktRecurrance.ZeroToMany)]
[SktSketchSchemaElement(ClassName="Sketch.Busi.Item", IsContainedChoice=true, Recurrance=SktRecurrance.ZeroToMany)]
[SktSketchSchemaSimpleType(TAG="ATTR_SKT_FN_CEILING_TYPE", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName="Sketch.Sys.CeilingTypeID")]
[SktSketchSchemaSimpleType(TAG="ATTR_SKT_FN_FLOOR_CONSTRUCTION", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName="Sketch.Interface.FloorConstructionID")]
[SktSketchSchemaSimpleType(TAG="ATTR_SKT_FN_FFRM_CENTERS", TypeOfData = SktTypeOfData.type_enumeration,  FullEnumName="Sketch.Interface.FramingCenterID")]
public override void Write(OutStream stream) {
   // The base group's fields go into the stream ahead of every room-specific field.
   base.Write(stream);
   // Only this field and the ceiling height pass true as the last argument; the other
   // explicit-flag calls here pass false.
   stream.WriteField(SketchTag.ATTR_SKT_FN_WALL_IDS, _walls, true);
   stream.WriteField(SketchTag.ATTR_SKT_FN_FLOOR_HEIGHT, _floorHeight, false);
   // The enum is written as its int value, which matches the enumeration simple type declared for
   // this tag on the method.
   stream.WriteField(SketchTag.ATTR_SKT_FN_CEILING_TYPE, ((int)_ceilingType), false);
   stream.WriteField(SketchTag.ATTR_SKT_FN_CEILING_COLOR, _ceilingColor, false);
   stream.WriteField(SketchTag.ATTR_SKT_FN_FLOOR_COLOR, _floorColor, false);
   stream.WriteField(SketchTag.ATTR_SKT_FN_CEILING_TEXTURE_ID, _ceilingTextureID, false);
   stream.WriteField(SketchTag.ATTR_SKT_FN_TEXTURE_ID, _floorTextureID, false);
   // Render materials are optional: when one is null, nothing at all is written under its tag.
   if (_renderMaterialCeiling != null)
      _renderMaterialCeiling.Write(stream, SketchTag.ATTR_SKT_RENDER_MTL_CEILING, false);
   if (_renderMaterialFloor != null)
      _renderMaterialFloor.Write(stream, SketchTag.ATTR_SKT_RENDER_MTL_FLOOR, false);
   // With SimpleFormat the stored height is written as is; otherwise it is scaled by the fixed
   // factor, so a stored 1000 is written as about 0.656, and a reader of the non-simple form must
   // undo that scale.
   double height = stream.SimpleFormat? this._baseCeilingHeight:this._baseCeilingHeight * 0.0006561679790026247;
   stream.WriteField(SketchTag.ATTR_SKT_FN_CEILING_HEIGHT, height, true);
   stream.WriteField(SketchTag.ATTR_SKT_FN_FLAGS, _flags);
   stream.WriteBool(SketchTag.ATTR_SKT_FN_FLOOR_ABOVE, _above);
   // Tray measurements are written only for a tray ceiling, so any _tray values held under another
   // ceiling type are not kept by this write.
   if(_ceilingType == CeilingTypeID.TRAY_CEILING) {
      stream.WriteField(SketchTag.ATTR_SKT_FN_TRAY_CEILING_HEIGHT, this._tray.height);
      stream.WriteField(SketchTag.ATTR_SKT_FN_TRAY_CEILING_DISTANCE, this._tray.openingDistance);
      stream.WriteField(SketchTag.ATTR_SKT_FN_TRAY_RECESSED_DISTANCE, this._tray.recessedDistance);
      }
   stream.WriteField(SketchTag.ATTR_SKT_FN_FLOOR_FRAME_ORIENT, _floorFrameOrient);
   // Floor construction and framing centers are cast to int, in line with the enumeration types
   // declared for their tags.
   stream.WriteField(SketchTag.ATTR_SKT_FN_FLOOR_CONSTRUCTION, (int)_floorConstruction);
   stream.WriteField(SketchTag.ATTR_SKT_FN_FFRM_CENTERS, (int)_floorCenters);
   stream.WriteField(SketchTag.ATTR_SKT_FN_FFRM_JOISTS, _floorJoists);
   stream.WriteField(SketchTag.ATTR_SKT_FN_FFRM_RIM_BOARD, _rimBoard);
   stream.WriteField(SketchTag.ATTR_SKT_FN_FFRM_SHEATHING, _floorSheathing);
   stream.WriteField(SketchTag.ATTR_SKT_FN_FFRM_BEAMS, _floorBeams);
   stream.WriteBool(SketchTag.ATTR_SKT_FN_FFRM_DO_BEAMS, _floorDoBeams);
   stream.WriteField(SketchTag.ATTR_SKT_FN_SLAB_THICKNESS, _slabThickness);
   stream.WriteBool(SketchTag.ATTR_SKT_FN_SLAB_IS_REINFORCED, _slabIsReinforced);
   stream.WriteField(SketchTag.ATTR_SKT_FN_SLAB_REBAR_SIZE, _slabRebarSize);
   stream.WriteField(SketchTag.ATTR_SKT_FN_SLAB_VERT_SPACING, _slabVertSpacing);
   stream.WriteField(SketchTag.ATTR_SKT_FN_SLAB_HORZ_SPACING, _slabHorzSpacing);
   // The flag is always written, but the roll start point, vector and negate flag that follow it
   // appear only when it is true.
   stream.WriteBool(SketchTag.ATTR_SKT_FN_USE_ROLL_CARPET_FROM_HERE, _useFlooringRollFromHere);
   if (_useFlooringRollFromHere) {
      stream.WriteField(SketchTag.ATTR_SKT_FN_ROLL_CARPET_FROM_HERE_PT, _flooringRollFromHere.Pt);
      stream.WriteField(SketchTag.ATTR_SKT_FN_ROLL_CARPET_FROM_HERE_VEC, _flooringRollFromHere.Vec);
      stream.WriteBool(SketchTag.ATTR_SKT_FN_ROLL_CARPET_NEGATE_VEC, _flooringRollFromHere.NegVec);
   }
   // Flooring fill and overcut settings are written every time, whatever the roll-start state.
   stream.WriteField(SketchTag.ATTR_SKT_FN_FLOORING_MIN_FILL_CUT, _flooringMinFillCut );
   stream.WriteField(SketchTag.ATTR_SKT_FN_FLOORING_MIN_FILL_CUT_WIDTH, _flooringMinFillCutWidth );
   stream.WriteField(SketchTag.ATTR_SKT_FN_FLOORING_SEAM_OVERCUT, _seamOverCut );
   stream.WriteField(SketchTag.ATTR_SKT_FN_FLOORING_ROOM_OVERCUT, _roomOverCut);
   stream.WriteBool(SketchTag.ATTR_SKT_FN_FLOORING_USE_SCRAP, _useFloorScrap);
   // As with the roll start, the flag is written every time and the lay direction vector only when
   // the flag is set.
   stream.WriteBool(SketchTag.ATTR_SKT_FN_USE_GROUP_LAY_DIR, _useGroupLayDirection);
   if (_useGroupLayDirection) {
      stream.WriteField(SketchTag.ATTR_SKT_FN_GROUP_LAY_DIR_VECTOR, _layDirectionVec);
   }
   stream.WriteField(SketchTag.ATTR_SKT_FN_FLOORING_MAX_FILL_PIECES, _maxNumFillPieces );
   stream.WriteBool(SketchTag.ATTR_SKT_FN_AUTO_ELE_DONE, _autoELEDone);
   stream.WriteBool(SketchTag.ATTR_SKT_FN_AUTO_PLM_DONE, _autoPLMDone);
   stream.WriteField(SketchTag.ATTR_SKT_FN_ATTACHED_ROOF, _attachedRoof);
   // The cast-beam fields are written every time, although GetProperties adds their properties
   // only in metric mode.
   stream.WriteField(SketchTag.ATTR_SKT_FN_CB_BEAM_BLOCK, _castBeamBeamBlock);
   stream.WriteField(SketchTag.ATTR_SKT_FN_CB_INSULATION, _castBeamInsulation);
   stream.WriteField(SketchTag.ATTR_SKT_FN_CB_SLAB, _castBeamSlab);
   stream.WriteField(SketchTag.ATTR_SKT_FN_CB_REINFORCE, _castBeamReinforce);
   stream.WriteField(SketchTag.ATTR_SKT_FN_CB_REINFORCE_MESH, _castBeamReinforceMesh);
   stream.WriteField(SketchTag.ATTR_SKT_FN_CB_FLOOR_SCREED, _castBeamFloorScreed);
   stream.WriteField(SketchTag.ATTR_SKT_FN_LATITUDE, _latitude);
   stream.WriteField(SketchTag.ATTR_SKT_FN_LONGITUDE, _longitude);
   stream.WriteField(SketchTag.ATTR_SKT_CARPET_START_WALL_ID, _carpetStartingWallID);
   // The water mitigation zone ID is widened to long before it is written.
   stream.WriteField(SketchTag.ATTR_SKT_WATER_MITIGATION_ZONE_ID, (long)_waterMitigationZoneId);
}
//
//----------------------------------------- Room.IncludeInFIFWrite --
//
public override bool IncludeInFIFWrite() {
   // Rooms report true unconditionally, with no dependence on their state.
   return true;
}

//
//------------------------------------- Room.GetBoundsOfInteriorPolygon --
//
public BoundingCube GetBoundsOfInteriorPolygon() {
// Bounds come from the interior polygon alone, not from the room's full group geometry.
return _interiorPoly.GetBoundingCube();
}
//
//------------------------------------------------ Room::GetProperties --
//
public override void GetProperties(Properties props) {
   // Base properties are added first, and the room's entries follow them in props.
   base.GetProperties(props);
   // The cached flooring value is reset to null on every property request, so no earlier cached
   // result is carried past this call.
   _cachedHasFlooring = null;

   // The view is found by its fixed name, and DisplayParams is built on it with zero flags and a
   // null third argument just to reach the view's display flags.
   View view = Document.GetView("--Internal Working View--");
   DisplayParams dp = new DisplayParams(0u, view, null);
   // When display flag 4 is on, the room adds nothing here, and props holds only what the base
   // added.
   if (!dp.view.IsDisplayFlagOn(4u) ) {
      // Entries are added in this fixed order; it covers floor, ceiling, framing, slab, wall,
      // footing and rebar settings.
      AddProperty(PropID.FloorHeight, props);
      AddProperty(PropID.FloorAbove, props);
      AddProperty(PropID.WallThickness, props);
      AddProperty(PropID.CeilingType, props);
      AddProperty(PropID.FloorUserLayDirection, props);
      AddProperty(PropID.FloorGroupLayDirection, props);
      AddProperty(PropID.FloorMinimumFillCut, props);
      AddProperty(PropID.FloorMinimumFillCutWidth, props);
      AddProperty(PropID.FloorSeamOvercut, props);
      AddProperty(PropID.FloorRoomOvercut, props);
      AddProperty(PropID.FloorUseScrap, props);
      AddProperty(PropID.FloorMaxFillPieces, props);
      AddProperty(PropID.GroupType, props);
      AddProperty(PropID.TallWall, props);
      AddProperty(PropID.PeakHeight, props);
      AddProperty(PropID.DistanceToPeak, props);
      AddProperty(PropID.CeilingHeight, props);
      AddProperty(PropID.TrayHeight, props);
      AddProperty(PropID.TrayDistance, props);
      AddProperty(PropID.TrayRecessDistance, props);
      AddProperty(PropID.DistanceToAttic, props);
      AddProperty(PropID.AtticHeight, props);
      AddProperty(PropID.AtticWidth, props);
      AddProperty(PropID.FloorConstruction, props);
      AddProperty(PropID.FloorFramingJoistSpacing, props);
      AddProperty(PropID.FloorFramingJoists, props);
      AddProperty(PropID.FloorFramingRimBoard, props);
      AddProperty(PropID.FloorFramingSheathing, props);
      AddProperty(PropID.FloorFramingDoBeams, props);
      AddProperty(PropID.FloorFramingBeams, props);
      AddProperty(PropID.SlabThickness, props);
      AddProperty(PropID.SlabIsReinforced, props);
      AddProperty(PropID.SlabRebarSize, props);
      AddProperty(PropID.SlabVertSpacing, props);
      AddProperty(PropID.SlabHorzSpacing, props);
      AddProperty(PropID.WallConstruction, props);
      AddProperty(PropID.BlockWallSize, props);
      AddProperty(PropID.ConcreteWallRebarHorz, props);
      AddProperty(PropID.ConcreteWallRebarSize, props);
      AddProperty(PropID.ConcreteWallRebarVert, props);
      AddProperty(PropID.WallFramingSheathing, props);
      AddProperty(PropID.WallFramingCenters, props);
      AddProperty(PropID.WallFramingStuds, props);
      AddProperty(PropID.WallFramingTopPlates, props);
      AddProperty(PropID.WallFramingTrimmers, props);
      AddProperty(PropID.WallMetalStuds, props);
      AddProperty(PropID.WallMetalHeadTrack, props);
      AddProperty(PropID.WallMetalFloorTrack, props);
      AddProperty(PropID.WallMetalStudCenters, props);
      AddProperty(PropID.CavityBlock, props);
      AddProperty(PropID.CavityBrickFacing, props);
      AddProperty(PropID.CavityInsulation, props);
      AddProperty(PropID.FootingConstruction, props);
      AddProperty(PropID.FootingHeight, props);
      AddProperty(PropID.FootingWidth, props);
      AddProperty(PropID.Spacing, props);
      AddProperty(PropID.JBarType, props);
      AddProperty(PropID.RebarSize, props);
      AddProperty(PropID.RebarNumber, props);
      // The beam-block, insulation, slab, reinforcement, mesh and screed entries match the
      // cast-beam fields written in Write, but they are listed only for metric documents.
      if (GetIsMetric()) {
         AddProperty(PropID.BeamBlock, props);
         AddProperty(PropID.InsulationBoard, props);
         AddProperty(PropID.Slab, props);
         AddProperty(PropID.SlabReinforcement, props);
         AddProperty(PropID.SlabReinforcementMesh, props);
         AddProperty(PropID.FloorScreed, props);
      }

      // Lining entries appear only when the host reports the WallLining feature, and they are
      // added after the metric block.
      if (Host.HasFeature(ClientFeature.WallLining)) {
         AddProperty(PropID.Lining, props);
         AddProperty(PropID.WallLiningLayers, props);
         AddProperty(PropID.WallLiningBoard, props);
         AddProperty(PropID.WallLiningFinish, props);
      }
   }
}
}
}
