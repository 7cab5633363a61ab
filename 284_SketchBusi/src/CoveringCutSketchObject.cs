/*
 * Wraps a CoveringCut as a selectable, editable sketch object that can be switched between editing
 * the cut's polygon as laid in the room and its polygon on the roll. The IsEditingRollCutPolygon
 * flag is the shared state that decides which polygon, which center point and which child doodad
 * every other member works with: bounds, selection, edit handles, transforms and measurements.
 * Invalid, ShowCut, selection and handle queries are forwarded to that active child doodad, so
 * they do nothing or report false/0 when it is absent. Read and Write stream the cut field by
 * field in one matching order.
 */
#nullable disable warnings
using Sketch.CoreEnumerations;
using Sketch.Sys;
using System;
using System.Collections.Generic;

namespace Sketch.Busi
{
  [Serializable]
  public class  CoveringCutSketchObject : Dimensioned
    {
    protected static void AddToTypeIDs( TypeIDs typeIDs )
      {
      Dimensioned.AddToTypeIDs( typeIDs );
      typeIDs.Add( TypeID.CoveringCutSketchObject );
      }
    /// <summary>
    /// Built once per class from the base type's IDs plus this type's own, and handed to the base
    /// constructor.
    /// </summary>
    private static readonly TypeIDs _typeIDs = InitTypeIDs();
    private static TypeIDs InitTypeIDs()
      {
      TypeIDs typeIDs = new TypeIDs();
      AddToTypeIDs( typeIDs );

      return typeIDs;
      }

    public CoveringCutSketchObject( ObjectsContainer container,
                                    SktID            objID )
            : base( container, TypeID.CoveringCutSketchObject, objID, _typeIDs )
      {
      Construct();
      }
    private void Construct()
      {
      _cut = new CoveringCut();
      _cut.IsSketchType = true;
      }
    /// <summary>
    /// Every cut assigned here is marked as a sketch type, the same as the one made by Construct
    /// and Read.
    /// </summary>
    public CoveringCut Cut
      {
      get => _cut;
      set {
      _cut = value;
      _cut.IsSketchType = true;
      }
      }
    /// <summary>
    /// Reports false when there is no active doodad, and a set is then silently dropped.
    /// </summary>
    public bool Invalid
      {
      get {
      CoveringCutDoodad cutDoodad = GetActiveDoodad();
      return cutDoodad != null ? cutDoodad.Invalid : false;
      }
      set {
      CoveringCutDoodad cutDoodad = GetActiveDoodad();
      if ( cutDoodad != null ) {
        cutDoodad.Invalid = value;
        }
      }
      }
    /// <summary>
    /// Chooses between the on-roll and in-room polygon for most of this class; switching it also
    /// switches which child doodad GetActiveDoodad returns.
    /// </summary>
    public bool IsEditingRollCutPolygon
      {
      get => _bEditingRollCutPoly;
      set => _bEditingRollCutPoly = value;
      }
    /// <summary>
    /// Like Invalid, reads false and ignores sets when the active doodad is missing.
    /// </summary>
    public bool ShowCut
      {
      get {
      CoveringCutDoodad cutDoodad = GetActiveDoodad();
      return cutDoodad != null ? cutDoodad.ShowCut : false;
      }
      set {
      CoveringCutDoodad cutDoodad = GetActiveDoodad();
      if ( cutDoodad != null ) {
        cutDoodad.ShowCut = value;
        }
      }
      }
    //-------------------------------------------------------------------------
    protected override bool CopyFrom( Base srcObj, Fixup<SktID> pFixup, SktIDPath pPath )
      {
      // Base state is copied first; a failure there or a source of another type leaves this
      // object's cut unchanged and reports false.
      if ( !base.CopyFrom( srcObj, pFixup, pPath ) ) {
        return false;
        }

      if ( !srcObj.IsA( TypeID.CoveringCutSketchObject ) ) {
        return false;
        }

      _cut = new CoveringCut();
      CoveringCutSketchObject srcCutSketchObj = (CoveringCutSketchObject)srcObj;
      _cut.CopyFrom( srcCutSketchObj._cut );
      _bEditingRollCutPoly = srcCutSketchObj._bEditingRollCutPoly;

      return true;
      }

    /// <summary>
    /// Bounds follow whichever polygon is being edited, so the box moves between room and roll
    /// coordinates when the flag changes.
    /// </summary>
    public override BoundingCube GetBoundingCube( DisplayParams dp )
      {
      return _bEditingRollCutPoly ? _cut._polyOnRoll.GetBoundingCube()
        : _cut._polyInRoom.GetBoundingCube();
      }
    /// <summary>
    /// Selectable only while the on-roll polygon is being edited and the cut is not of type Scrap;
    /// both PlanSelect overloads check this before asking the doodad.
    /// </summary>
    public override bool CanSelect( DisplayParams dp )
      {
      // If we're editing the odd-shaped piece ...
      return (_bEditingRollCutPoly && !( _cut.Type == CoveringCut.CutType.Scrap ));
      }
    public override int PlanSelect( DisplayParams dp, Rect rect )
      {
      if ( !CanSelect( dp ) ) {
        return 0;
        }

      CoveringCutDoodad cutDoodad = GetActiveDoodad();
      if ( cutDoodad == null ) {
        return 0;
        }

      // Hit testing is done by the active doodad on this object's behalf; 0 means nothing was hit.
      return cutDoodad.PlanSelectProxy( dp, rect );
      }
    public override int PlanSelect( DisplayParams dp, PointD pt, SelectionRecord record = null )
      {
      if ( !CanSelect( dp ) ) {
        return 0;
        }

      CoveringCutDoodad cutDoodad = GetActiveDoodad();
      if ( cutDoodad == null ) {
        return 0;
        }

      return cutDoodad.PlanSelectProxy( dp, pt );
      }
    public override bool GetEditHandleInfos( DisplayParams dp, EHInfos ehInfos )
      {
      // Handles are gathered into a separate list so their owner can be set to this object before
      // they join the caller's list; on failure ehInfos is left untouched.
      EHInfos childEhInfos = new EHInfos();

      CoveringCutDoodad cutDoodad = GetActiveDoodad();
      if ( cutDoodad == null ) {
        return false;
        }

      if ( !cutDoodad.GetEditHandleInfos( dp, childEhInfos ) ) {
        return false;
        }

      foreach ( EditHandleInfo childEhInfo in childEhInfos ) {
        childEhInfo.pObj = this;
        }
      ehInfos.AddRange( childEhInfos );

      return true;
      }
    public override bool GetEditHandlePt( DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID,
                                           out PointD pt )
      {
      CoveringCutDoodad cutDoodad = GetActiveDoodad();
      if ( cutDoodad == null ) {
        // PointD.Max is returned as the point when there is no doodad to ask.
        pt = PointD.Max;
        return false;
        }

      return cutDoodad.GetEditHandlePt( dp, ehType, ehID, out pt );
      }
    public override void FixupIDs( Fixup<SktID> fixup )
      {
      // The cut's room ID is remapped through the same fixup as the rest of the object, before the
      // base class remaps its own IDs.
      SktID rmID = _cut.RoomID();
      fixup.FixupID( ref rmID );
      _cut.SetRoomID( rmID );

      base.FixupIDs( fixup );
      }
    //-------------------------------------------------------------------------
    public override bool Read( InStream stream )
      {
      if ( !base.Read( stream ) ) {
        return false;
        }

      // Fields are read in the same order Write emits them; the cut is rebuilt from scratch and
      // each value goes through its setter.
      _bEditingRollCutPoly = false;
      _cut = new CoveringCut();
      _cut.IsSketchType = true;
      Polygon pRmPoly = new Polygon();
      stream.ReadField( SketchTag.ATTR_SKT_FN_COVERCUT_IN_ROOM_POLY, (GeomD)pRmPoly );
      _cut.SetInRoomPoly( pRmPoly );
      Polygon pRlPoly = new Polygon();
      stream.ReadField( SketchTag.ATTR_SKT_FN_COVERCUT_ON_ROLL_POLY, (GeomD)pRlPoly );
      _cut.SetOnRollPoly( pRlPoly );
      double seamOverCut = 0;
      stream.ReadField( SketchTag.ATTR_SKT_FN_COVERCUT_OVERCUT_WIDTH, ref seamOverCut );
      _cut.SetSeamOverCut( seamOverCut );
      double roomOverCut = 0;
      stream.ReadField( SketchTag.ATTR_SKT_FN_COVERCUT_OVERCUT_LENGTH, ref roomOverCut );
      _cut.SetRoomOverCut( roomOverCut );
      PointD cutOffset = PointD.Origin;
      stream.ReadField( SketchTag.ATTR_SKT_FN_COVERCUT_OFFSET, ref cutOffset );
      _cut.SetOffset( cutOffset );
      string associatedRoom = "";
      stream.ReadField( SketchTag.ATTR_SKT_FN_COVERCUT_ASOCROOM, ref associatedRoom );
      _cut.SetAssociatedRoom( associatedRoom );
      bool bMult = false;
      stream.ReadBool( SketchTag.ATTR_SKT_FN_COVERCUT_MULT_ROOM_CUTS, ref bMult );
      _cut.SetMultipleRoomCuts( bMult );
      bool bIsStair = false;
      stream.ReadBool( SketchTag.ATTR_SKT_FN_COVERCUT_STAIR_PIECE, ref bIsStair );
      _cut.SetIsStairPiece( bIsStair );
      bool bIsLanding = false;
      stream.ReadBool( SketchTag.ATTR_SKT_FN_COVERCUT_LANDING_PIECE, ref bIsLanding );
      _cut.LandingPiece = bIsLanding;
      bool bIsHoleScrap = false;
      stream.ReadBool( SketchTag.ATTR_SKT_FN_COVERCUT_IS_HOLE_SCRAP, ref bIsHoleScrap );
      _cut.SetIsHoleScrap( bIsHoleScrap );
      int labelID = 0;
      stream.ReadField( SketchTag.ATTR_SKT_FN_COVERCUT_LABEL_ID, ref labelID );
      _cut.SetLabelID( labelID );
      bool bUseable = false;
      stream.ReadBool( SketchTag.ATTR_SKT_FN_COVERCUT_USEABLE, ref bUseable );
      _cut.SetIsUsable( bUseable );
      double dDrawingAngle = 0.0;
      stream.ReadField( SketchTag.ATTR_SKT_FN_COVERCUT_DRAWING_ANGLE, ref dDrawingAngle );
      _cut.SetDrawingAngle( dDrawingAngle );
      double dArea = 0;
      stream.ReadField( SketchTag.ATTR_SKT_FN_COVERCUT_AREA, ref dArea );
      _cut.SetArea( dArea );
      PointD pt = PointD.Origin;
      stream.ReadField( SketchTag.ATTR_SKT_FN_COVERCUT_ROLL_CENTER_PT, ref pt );
      _cut.SetRollCenterPoint( pt );
      PointD rmCenter = PointD.Origin;
      stream.ReadField( SketchTag.ATTR_SKT_FN_COVERCUT_ROOM_CENTER_PT, ref rmCenter );
      _cut.SetRoomCenterPoint( rmCenter );
      PointD rllDir = PointD.Origin;
      stream.ReadField( SketchTag.ATTR_SKT_FN_COVERCUT_ROLL_DIR, ref rllDir );
      _cut.RollDirection = rllDir;
      int iType = 0;
      // The cut type is stored as an int under the roll-cut tag and cast back to CutType.
      stream.ReadField( SketchTag.ATTR_SKT_FN_COVERCUT_IS_ROLL_CUT, ref iType );
      _cut.Type = (CoveringCut.CutType)iType;
      bool bEditingRollCut = false;
      stream.ReadBool( SketchTag.ATTR_SKT_FN_COVERCUT_EDITING_ROLL_CUT, ref bEditingRollCut );
      _bEditingRollCutPoly = bEditingRollCut;
      SktID roomID = (SktID)0;
      stream.ReadField( SketchTag.ATTR_SKT_FN_COVERCUT_ROOM_ID, ref roomID );
      _cut.SetRoomID( roomID );

      // Reports true once the base read succeeds, whatever the individual field reads do.
      return true;
      }
    public override void Write( OutStream stream )
      {
      base.Write( stream );

      // The order here must stay in step with Read.
      stream.WriteField( SketchTag.ATTR_SKT_FN_COVERCUT_IN_ROOM_POLY, _cut.PolyInRoom() );
      stream.WriteField( SketchTag.ATTR_SKT_FN_COVERCUT_ON_ROLL_POLY, _cut.PolyOnRoll() );
      stream.WriteField( SketchTag.ATTR_SKT_FN_COVERCUT_OVERCUT_WIDTH, _cut.GetSeamOverCut() );
      stream.WriteField( SketchTag.ATTR_SKT_FN_COVERCUT_OVERCUT_LENGTH, _cut.GetRoomOverCut() );
      stream.WriteField( SketchTag.ATTR_SKT_FN_COVERCUT_OFFSET, _cut.GetOffset() );
      stream.WriteField( SketchTag.ATTR_SKT_FN_COVERCUT_ASOCROOM, _cut.GetAssociatedRoom() );
      stream.WriteBool( SketchTag.ATTR_SKT_FN_COVERCUT_MULT_ROOM_CUTS, _cut.AreMultipleRoomCuts() );
      stream.WriteBool( SketchTag.ATTR_SKT_FN_COVERCUT_STAIR_PIECE, _cut.IsStairPiece() );
      stream.WriteBool( SketchTag.ATTR_SKT_FN_COVERCUT_LANDING_PIECE, _cut.LandingPiece );
      stream.WriteBool( SketchTag.ATTR_SKT_FN_COVERCUT_IS_HOLE_SCRAP, _cut.GetIsHoleScrap() );
      stream.WriteField( SketchTag.ATTR_SKT_FN_COVERCUT_LABEL_ID, _cut.GetLabelID() );
      stream.WriteBool( SketchTag.ATTR_SKT_FN_COVERCUT_USEABLE, _cut.IsUsable() );
      stream.WriteField( SketchTag.ATTR_SKT_FN_COVERCUT_DRAWING_ANGLE, _cut.GetDrawingAngle() );
      stream.WriteField( SketchTag.ATTR_SKT_FN_COVERCUT_AREA, _cut.Area() );
      stream.WriteField( SketchTag.ATTR_SKT_FN_COVERCUT_ROLL_CENTER_PT, _cut.GetRollCenterPoint() );
      stream.WriteField( SketchTag.ATTR_SKT_FN_COVERCUT_ROOM_CENTER_PT, _cut.GetRoomCenterPoint() );
      stream.WriteField( SketchTag.ATTR_SKT_FN_COVERCUT_ROLL_DIR, _cut.RollDirection );
      stream.WriteField( SketchTag.ATTR_SKT_FN_COVERCUT_IS_ROLL_CUT, (int)_cut.Type );
      stream.WriteBool( SketchTag.ATTR_SKT_FN_COVERCUT_EDITING_ROLL_CUT, _bEditingRollCutPoly );
      stream.WriteField( SketchTag.ATTR_SKT_FN_COVERCUT_ROOM_ID, _cut.RoomID() );
      }
    public override void Transform( Transform transform, Base pSource )
      {
      // Copy the source object's original poly, then transform it.
      if ( (pSource != null) && pSource.IsA( TypeID.CoveringCutSketchObject ) ) {
        // Only the polygon and center point being edited are restored from the source; the other
        // pair is left as it is.
        CoveringCutSketchObject cutObj = (CoveringCutSketchObject)pSource;
        if ( _bEditingRollCutPoly ) {
          _cut.SetOnRollPoly( cutObj.Cut.PolyOnRoll() );
          _cut.SetRollCenterPoint( cutObj.Cut.GetRollCenterPoint() );
          }
        else {
          _cut.SetInRoomPoly( cutObj.Cut.PolyInRoom() );
          _cut.SetRoomCenterPoint( cutObj.Cut.GetRoomCenterPoint() );
          }
        }

      // Afterwards the active polygon and its matching center point get the same transform, so the
      // two stay consistent.
      if ( _bEditingRollCutPoly ) {
        _cut.PolyOnRoll().Transform( transform );
        PointD pt = _cut.GetRollCenterPoint();
        pt = transform.Matrix.Transform( pt );
        _cut.SetRollCenterPoint( pt );
        }
      else {
        _cut.PolyInRoom().Transform( transform );
        PointD pt = _cut.GetRoomCenterPoint();
        pt = transform.Matrix.Transform( pt );
        _cut.SetRoomCenterPoint( pt );
        }

      // The base transform runs last, after the cut's own geometry has changed.
      base.Transform( transform, pSource );
      }
    //-------------------------------------------------------------------------
    /// Returns true if children should also be queried.
    //-------------------------------------------------------------------------
    public override bool GetMeasurements( Measurements mmts, uint sets, bool is3D )
      {
      // Returns false, adding nothing, when measurements are not allowed for this object in its
      // document.
      if ( !Measurable.AllowMeasurements( this.Document, this ) ) {
        return false;
        }


      // No 3d mmts for covering cuts, but we still want to query the doodad
      // for the poly 

      if ( is3D || (mmts == null) ) {
        return false;
        }

      // Collinear sides are merged first, so side indexes, which become the MSR_TYPE of each
      // measurement, refer to the merged polygon that GetLinearMeasurement later indexes.
      Polygon p = _bEditingRollCutPoly ? _cut._polyOnRoll : _cut._polyInRoom;
      p.CoalesceColinearSidesXY();
      int count = p.Count;

      for ( int i = 0 ; i < count ; ++i ) {
        // measure only sides that are long enough to print reasonably
        if ( p.GetSideLengthXY( i ) > 127.0 ) {
          mmts.Add( new LinearMeasurement( this, (MSR_TYPE)i, is3D, Document ) );
          }
        }

      return true;
      }
    public override bool GetLinearMeasurement( LinearMeasurement mmt, out PointD pt0, out PointD pt1 )
      {
      pt0 = pt1 = PointD.Origin;
      // No 3d mmts for covering cuts, but we still want to query the doodad
      // for the poly 
      if ( (mmt == null) || mmt.Is3D ) {
        return false;
        }
      // MSR_TYPE is the index of the poly side
      int ndx = (int)mmt.GetID();
      // Uses the polygon picked by the same flag as GetMeasurements, so an index taken while
      // editing one polygon is read against that polygon only if the flag has not changed since.
      Polygon p = _bEditingRollCutPoly ? _cut._polyOnRoll : _cut._polyInRoom;
      int count = p.Count;
      // An empty polygon or an index past the last side yields false with both points at the
      // origin.
      if ( (count <= 0) || (ndx >= count) ) {
        return false;
        }
      LineSeg side = p.GetSide( ndx );
      pt0 = side.P0;
      pt1 = side.P1;


      // Only "explode" the measurement when the parent group is not in manual flooring cuts mode

      MaterialGroupSketchObject mgObj = Parent as MaterialGroupSketchObject;

      // Flooring-cuts mode needs a MaterialGroupSketchObject parent that is not in manual flooring
      // cuts mode; any other parent leaves the measurement as a plain one.
      bool bFlooringCutsMode = (mgObj != null) && !( mgObj.Group.ManualFlooringCutsMode );

      if ( bFlooringCutsMode )
        {
        mmt.SetExplodable( true );
        mmt.SetTextOnly( true );
        }


      // The preferred explode side is perpendicular to the side, with the rotation sense picked
      // from the polygon's winding so every side's direction falls on the same side of the
      // outline.
      PointD dir = side.GetVectorXY();
      dir = p.IsCCWXY() ? dir.RotateXY90() : dir.RotateXYMinus90();
      mmt.SetPreferredExplodeSide( dir );

      // In flooring-cuts mode a side shorter than 30 * 25.4 = 762 units is forced to explode: a
      // 500-unit side explodes, an 800-unit side does not.
      if ( bFlooringCutsMode && ( side.GetLengthXY() < 30 * 25.4) )
        {
        mmt.SetExplode( true );
        }
      return true;


      }
    //-------------------------------------------------------------------------
    public CoveringCutDoodad GetActiveDoodad()
      {
      // Returns the first on-roll doodad child while editing the roll polygon, otherwise the first
      // in-room one, or null when that child is absent. The cast gives both branches the common
      // CoveringCutDoodad type.
      return _bEditingRollCutPoly ? GetFirstChildOfType<CoveringCutPolyOnRollDoodad>()
                                    : (CoveringCutDoodad)GetFirstChildOfType<CoveringCutPolyInRoomDoodad>();
      }
    //-------------------------------------------------------------------------
    private CoveringCut _cut;
    /// <summary>
    /// Defaults to false and is cleared at the start of Read before the stored value is applied.
    /// </summary>
    private bool        _bEditingRollCutPoly;
    }

}
