/*
 * Captures a set of sketch objects on one level and copies them into a separate paste document
 * that is pushed onto the clipboard, deletes them from the live document, or does both for cut and
 * move. The constructors fix the copy type, level and object list. Each public entry point sets
 * the _isMove, _isCut and _updateClient flags before calling InternalCopy, InternalDelete or both,
 * and those flags steer later steps such as line-item cloning and update reporting. Copying
 * computes an anchor, clones the level's parent chain into a new document with a PasteInfo record,
 * clones the objects by type and attaches dependent line items. Deleting dispatches on the copy
 * type to type-specific removal routines and, on success, can OR refresh bits into the caller's
 * flags and refresh affected rooms.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.CoreInterface;
using Sketch.Utils;
using Sketch.Sys;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
  /// <summary>
  /// One instance holds a single selection and is driven by Cut, DoCopy, Move or Delete, which
  /// share state through the private fields at the end of the class.
  /// </summary>
  public class Copy : ICopyPrim
  {
    /// <summary>
    /// The copy type comes from the selection as a whole rather than from each object, so every
    /// later switch on _copyType treats all objects as one kind. wallID is read only when copying
    /// wall openings in an elevation view. pView may be null, and most view-dependent branches
    /// check for that.
    /// </summary>
    public Copy(Document doc, SktID levID, Selections selections, SktID wallID, View pView)
    {
      _copyType   = selections.ObjectType;
      _pView      = pView;
      _pWallID    = wallID;
      _anchorPt   = PointD.Origin;
      _anchorID   = SktID.None;
      _pLevel     = doc.GetByID<Level>(levID);
      _pExtLevel  = doc.GetExteriorLevel();
      _objects    = new Bases();
      foreach (Selection sel in selections)
        _objects.Add(sel.SktObject);
      _affectedGroupIDs = new SktIDs();
    }
    /// <summary>
    /// The level comes from the object itself, and no view or wall ID is set, so _pView stays null
    /// and the elevation-only paths are never taken for this instance.
    /// </summary>
    public Copy(Base obj)
    {
      _copyType       = obj.SketchType;
      _isCut          = false;
      _anchorPt       = PointD.Origin;
      _anchorID       = SktID.None;
      _pLevel         = obj.GetLevel();
      Document doc    = obj.Document;
      _pExtLevel      = doc.GetExteriorLevel();
      _objects        = new Bases();
      _objects.Add(obj);
      _affectedGroupIDs = new SktIDs();
    }

    /// <summary>
    /// The delete runs only if the copy succeeded, because &amp;&amp; short-circuits. _isCut is set
    /// before DoCopy so that line-item cloning removes variable references as it does for a cut.
    /// The anchor is snapped without a click point.
    /// </summary>
    public bool Cut(ref uint updateFlags)
    {
      _isMove     = false;
      _isCut      = true;
      _updateClient = true;
      return DoCopy() && InternalDelete(ref updateFlags);
    }

    /// <summary>
    /// Snaps the anchor to the objects' own points. With _updateClient true, group copies pass
    /// false as the last argument to the copier.
    /// </summary>
    public bool DoCopy()
    {
      CalcAnchor();
      _updateClient = true;
      _isMove = false;
      return InternalCopy();
    }

    /// <summary>
    /// The anchor ID is still chosen by snapping, and only the anchor point is replaced by the
    /// given point afterwards.
    /// </summary>
    public bool DoCopy(PointD anchorPt)
    {
      CalcAnchor(anchorPt);
      _updateClient = true;
      _isMove = false;
      return InternalCopy();
    }

    /// <summary>
    /// Copies to the clipboard and then deletes the originals with _updateClient false, so
    /// InternalDelete sets no update bits and skips the room refresh. The local updateFlags value
    /// is discarded. Group deletion still receives true as its move indicator.
    /// </summary>
    public bool Move(PointD anchorPt)
    {
      CalcAnchor(anchorPt);
      _isMove = true;
      _isCut  = false;
      _updateClient = false;
      uint updateFlags = 0;
      return InternalCopy() && InternalDelete(ref updateFlags);
    }

    /// <summary>
    /// Leaves _isMove and _isCut as earlier calls set them. On a fresh instance both are false, so
    /// labels may clear view display flags and doodads have their imported underlay images removed.
    /// </summary>
    public bool Delete(ref uint updateFlags)
    {
      _updateClient = true;
      return InternalDelete(ref updateFlags);
    }
    // Private Methods are below

    void CalcAnchor()
    {
      CalcAnchor(null);
    }

    /// <summary>
    /// Across all objects, picks the candidate point with the smallest SnapTXY value against a
    /// fixed segment from the origin to (1000, -1000). Ties keep the earlier point because the
    /// comparison is strict. Candidates depend on type: positions for labels, photos and ref
    /// points; control points for doodads, polygons and ref lines; the footprint polygon for roofs;
    /// every vertex for rooms; the polygon for shapes; otherwise the (Lo.X, Hi.Y, Lo.Z) corner of
    /// the bounding cube.
    /// </summary>
    void CalcAnchor(PointD? pPt)
    {
      // The anchor id is either a point or the ID of an object from
      // which the anchor PointD is derived. This function does
      // all the work of deriving the anchor Point.
      // First, the anchor is calculated as if the object were simply
      // moved into position and then the anchor point is moved
      // to align with the mouse location.
      Base          obj;
      Base          anchorObj;
      Polygon       pManyPts  = new Polygon         ();
      Bases         pRoomVerts = new Bases           ();

      double  clickspotDist;

      PointD  clickPt = PointD.Origin;
      // The segment end is fixed, so the snapped anchor does not depend on where the user clicked;
      // only pPt can override the resulting point.
      PointD  farPt = new PointD(1000.0,-1000.0,0.0);  // should extend at least past the screen.
      LineSeg selectLine = new LineSeg(clickPt,farPt);

      PointD offset = new PointD();
      
      // Starting at MaxValue makes the first candidate always win. If no object yields a point and
      // pPt is absent, _anchorPt and _anchorID keep whatever values they already held.
      clickspotDist = Double.MaxValue;

      for (int q = 0; q < _objects.Count; q++)
      {
        obj = _objects[q];
        // Both lists are reset for each object so that, for rooms, the indexes in pRoomVerts stay
        // aligned with the indexes in pManyPts.
        pManyPts.Clear();
        pRoomVerts.Clear();

        switch(obj.SketchType)
        {
          case TypeID.Lbl:
          {
            offset = (obj as Lbl).Position;
            pManyPts.AddPoint(offset);
            break;
          }
          case TypeID.Doodad:
          case TypeID.TextDoodad:
          case TypeID.EditableDoodad:
          case TypeID.EditableText:
          case TypeID.Polygon:
            pManyPts = (obj as EditableDoodad).GetControlPointsAsPoly();
            break;
          case TypeID.Photo:
          {
            offset = (obj as Photo).Position;
            pManyPts.AddPoint(offset);
            break;
          }
          case TypeID.RefPoint:
          {
            offset = (obj as RefPoint).Position;
            pManyPts.AddPoint(offset);
            break;
          }
          case TypeID.RefLine:
          {
            pManyPts = (obj as RefLine).GetControlPointsAsPoly();
            break;
          }
          case TypeID.Roof2:
            pManyPts = (obj as Roof2).GetFPPoly();
            break;
          case TypeID.WallOpening:
          {
            if (_pView != null && _pView.Type == View.ViewType.Elevation )
            {
              // In an elevation view the opening's fourth center-polygon point (index 3) is the
              // candidate; in plan view it is the midpoint of its center line.
              offset = (obj as WallOpening).GetCenterPoly().GetPoint(3);
              pManyPts.AddPoint(offset);
            }
            else
            {
              offset = (obj as WallOpening).GetCenterLine().GetMidPoint();
              pManyPts.AddPoint(offset);
            }
            break;
          }
          default:
          {
            // Rooms contribute every vertex and also record each vertex object, so the anchor can
            // name a single vertex rather than the room.
            Room pRoom = obj as Room;
            if (pRoom != null)
            {
              foreach (LevelVertex levVert in pRoom.GetVerts())
              {
                offset = levVert.Point;
                pManyPts.AddPoint(offset);
                pRoomVerts.Add(levVert);
              }
            }
            else
            {
              Shape  pShape = obj as Shape;
              if (pShape != null)
              {
                Polygon shp = pShape.GetPolygon();
                pManyPts.AddPoints(shp);
              }
              else
              {
                // Fallback for any other type: a single corner of the object's bounding cube.
                BoundingCube box = obj.GetBoundingCube(null);
                offset = new PointD(box.Lo.X, box.Hi.Y, box.Lo.Z);
                pManyPts.AddPoint(offset);
              }
            }
            break;
          }
        }
        
        // Determine which of the possible anchors is closest to its associated object's "Point." e.g.
        // Walls' points are their midpoint, Pictures' are their corner. etc.
        for  (int i = 0; i < pManyPts.Count; i++)
        {
          offset = pManyPts[i];
          double dist = selectLine.SnapTXY(offset);

          if (dist < clickspotDist)
          {
            // For rooms the anchor ID is the vertex at the same index; for all other types it is
            // the object itself. Example: a room whose vertices give distances 5, 2 and 7 ends
            // with the second vertex's ID and point.
            anchorObj    = (pRoomVerts.Count == 0) ? obj : pRoomVerts[i];
            _anchorID    = anchorObj.ID;
            _anchorPt    = offset;
            clickspotDist = dist;
          }
        }
      }

      // If we click and drag we're not concerned about a Snapped location
      if (pPt.HasValue)
      {
        // Only the point is overridden. _anchorID still names the snapped object or vertex, and
        // both values are later written into PasteInfo.
        _anchorPt = pPt.Value;
      }
    }

    /// <summary>
    /// Replaces the contents of ids with the IDs of _objects, in list order.
    /// </summary>
    void GetObjectIDs(SktIDs ids)
    {
      ids.Clear();
      foreach (Base obj in _objects)
      {
        ids.Add(obj.ID);
      }
    }

    /// <summary>
    /// ok becomes false for unlisted types or when a group or roof-wire copier reports failure. On
    /// success the container's document receives line-item paste data and is pushed onto the
    /// clipboard. On failure nothing is pushed, even if a paste document was already built.
    /// </summary>
    bool InternalCopy()
    {
      bool ok = true;
      Base pasteDoc = null;
      switch(_copyType)
      {
      case TypeID.Sector:
      case TypeID.Group:
      case TypeID.Floor:
      case TypeID.LockedArea:
      case TypeID.Sectors:
      case TypeID.RoofGrpMbr:
      case TypeID.SurfaceSummaryCache:
      case TypeID.ExtSurfaceSummaryCache:
        pasteDoc = CopyGroupsAndSectors(out ok);
        break;
      case TypeID.Wall:
      case TypeID.RailingModeWall:
      case TypeID.RailingWall:
      case TypeID.Fence:
        pasteDoc = WallCopy();
        break;
      case TypeID.WallOpening:
        // Wall openings are copied together with their host wall only in an elevation view; in
        // plan view they are cloned like simple objects under a level.
        if( _pView != null && _pView.Type == View.ViewType.Elevation )
           pasteDoc = WallOpeningCopy();
        else
           pasteDoc = SimpleCopy();
        break;
      case TypeID.RefLine:
        pasteDoc = RefLineCopy();
        break;
      case TypeID.ExteriorSurface:
      case TypeID.Lbl:
      case TypeID.Doodad:
      case TypeID.TextDoodad:
      case TypeID.EditableDoodad:
      case TypeID.EditableText:
      case TypeID.Polygon:
      case TypeID.Photo:
      case TypeID.RefPoint:
      case TypeID.Document:
        pasteDoc = SimpleCopy();
        break;
      case TypeID.Roof2:
        // Roofs take the same group-and-sector copy path as groups.
        pasteDoc = CopyGroupsAndSectors(out ok);
        break;
      case TypeID.RoofWireFrameGroup:
        pasteDoc = CopyRoofWireFaceGroup(out ok);
        break;
      default:
        ok = false;
        break;
      }

      if (ok)
      {
        // pasteDoc is the Level or WallBase inside the newly cloned document, so .Document reaches
        // that clone rather than the live document.
        Document doc = pasteDoc.Document;
        InitializeLineItemPaste(doc);
        ClipBoard.PushDoc(doc);
      }

      return ok;
    }

    /// <summary>
    /// Returns false only when the effective view has extended display flag 1048576u on and the
    /// first object is not an image-type ref point, an image-rect sector or a LayoutDescriptor.
    /// When no view is set, the document's internal working view is looked up through the first
    /// object, and an empty selection is allowed at once. Only the first object is examined.
    /// </summary>
    bool AllowIfInImageInspection()
    {
      Base obj = _objects.Count > 0 ? _objects[0] : null;
      View pView = _pView;
      if (pView == null)
      {
        if (_objects.Count == 0)
          return true;
        pView = obj?.Document.GetView("--Internal Working View--");
      }
      // Dont allow certain actions if in view mode
      if (pView != null && (pView.IsExtDisplayFlagOn(1048576u)))// must be in label inspection or in image Inspection for following.
      {
        RefPoint pRefPoint = obj as RefPoint;
        if (pRefPoint != null && pRefPoint.IsImageType)
          return true;
        Sector sec = obj as Sector;
        if (sec != null && sec.IsImageRect)
          return true;
        if (obj.IsA(TypeID.LayoutDescriptor))//This is the underlayment
          return true;
        else
          return false;
      }

      return true;
    }
    /// <summary>
    /// Fails without a level or when AllowIfInImageInspection blocks the delete, and unknown types
    /// return false before any state is touched. On success, and only while _updateClient is set,
    /// bits are ORed in: wall recalc 8, exterior recalc 4, footprint recalc 2, bitmap cache reset
    /// 32, wall redraw 1. For example, deleting a Wall sets 8|4|2|32|1 = 47.
    /// </summary>
    bool InternalDelete(ref uint updateFlags)
    {
      if (_pLevel == null)
        return false;

      Document pDocument = _pLevel.Document;

      bool ok;
      bool requiresBmpCacheReset = false;
      bool requiresRecalcFP = false;
      bool requiresRecalcExt = false;
      bool requiresRecalcWall = false;
      bool requiresWallRedraw = false;

      if (!AllowIfInImageInspection())
        return false;

      switch(_copyType)
      {
        case TypeID.MultiWall:
           // The view is passed through unchecked and may be null for single-object instances.
           ok = DeleteVerts(_pView);
           requiresRecalcFP = true;
           requiresRecalcExt = true;
           requiresBmpCacheReset = true;
           requiresWallRedraw = true;
           requiresRecalcWall = true;
           break;
        case TypeID.ExteriorSurface:
           ok = DeleteExternalSurfaces();
           requiresRecalcFP = true;
           requiresRecalcExt = true;
           requiresWallRedraw = true;
           break;
        case TypeID.Wall:
        case TypeID.RailingWall:
        case TypeID.Fence:
           ok = DeleteWalls();
           requiresRecalcFP = true;
           requiresRecalcExt = true;
           requiresBmpCacheReset = true;
           requiresWallRedraw = true;
           requiresRecalcWall = true;
           break;
        case TypeID.RailingModeWall:
          ok = ToggleRailingFraming();
          requiresRecalcFP = true;
          requiresRecalcExt = true;
          requiresWallRedraw = true;
          break;
        case TypeID.WallOpening:
           ok = DeleteWallOpenings();
           requiresRecalcFP = true;
           requiresRecalcExt = true;
           requiresBmpCacheReset = true;
           requiresWallRedraw = true;
           requiresRecalcWall = true;
           break;
        case TypeID.Roof2:
           ok = DeleteGroupsAndSectors(ref updateFlags);
           requiresRecalcFP = true;
           requiresRecalcExt = true;
           requiresWallRedraw = true;
           break;
        case TypeID.Group:
        case TypeID.Sector:
        case TypeID.Floor:
        case TypeID.LockedArea:
        case TypeID.Sectors:
        case TypeID.RoofGrpMbr:
        case TypeID.SurfaceSummaryCache:
        case TypeID.ExtSurfaceSummaryCache:
           ok = DeleteGroupsAndSectors(ref updateFlags);
           requiresRecalcFP = true;
           requiresRecalcExt = true;
           requiresBmpCacheReset = true;
           requiresWallRedraw = true;
           requiresRecalcWall = true;
           break;
        case TypeID.Level:
           ok = DeleteLevels();
           requiresBmpCacheReset = true;
           requiresWallRedraw = true;
           break;
        case TypeID.RefLine:
        case TypeID.RefPoint:
           requiresWallRedraw = true;
           ok = SimpleDelete();
           break;
        case TypeID.Document:
           requiresBmpCacheReset = true;
           ok = DeleteObjects();
           break;
        case TypeID.AppLayer:
        case TypeID.LayoutDescriptor:
           ok = DeleteObjects();
           break;
        case TypeID.Lbl:
        case TypeID.Doodad:
        case TypeID.TextDoodad:
        case TypeID.EditableDoodad:
        case TypeID.EditableText:
        case TypeID.Polygon:
        case TypeID.Photo:
        case TypeID.ActiveActivityItem:
        case TypeID.ModeLabel:
          ok = SimpleDelete();
          break;
        case TypeID.RoofWireLine:
           ok = DeleteRoofWireLine();
           requiresRecalcFP = true;
           requiresWallRedraw = true;
           break;
        case TypeID.RoofWireFrameGroup:
        case TypeID.RoofWireFace:
           ok = DeleteRoofWireFace(ref updateFlags);
           requiresRecalcFP = true;
           requiresWallRedraw = true;
           break;
        case TypeID.RoofWireCorrespondencePoint:
           ok = DeleteRoofWireCorrespondencePoint();
           break;
        default:
           return false;
        
      }

      if (ok)
      {
        // _updateClient can be cleared during the switch itself, by DeleteLevels when the current
        // level is deleted, so that case reports no bits.
        if (_updateClient)
        {
          if (requiresRecalcWall) SktMath.SetFlag(ref updateFlags, 8u);
          if (requiresRecalcExt) SktMath.SetFlag(ref updateFlags, 4u);
          if (requiresRecalcFP) SktMath.SetFlag(ref updateFlags, 2u);
          if (requiresBmpCacheReset) SktMath.SetFlag(ref updateFlags, 32u);
          if (requiresWallRedraw) SktMath.SetFlag(ref updateFlags, 1u);
          if (_affectedGroupIDs != null && _affectedGroupIDs.Count > 0)
            UpdateAffectedGroups();
        }
        
        // The document is marked modified after any successful delete, including a move, where no
        // update bits are reported.
        pDocument.SetModified(true);
      }

      return ok;
    }

    /// <summary>
    /// Free-standing railing walls are deleted outright. Other railing walls flip
    /// DeckRailingConstruction between framed and concrete: framed makes the wall present, concrete
    /// marks it missing, and both set thickness 0. Returns false at the first free wall whose
    /// deletion fails, leaving the objects already processed changed.
    /// </summary>
    bool ToggleRailingFraming()
    {
      for(int i = 0 ; i < _objects.Count ; i++)
      {
        RailingWall railWall = _objects[i] as RailingWall;
        if (railWall != null)
        {
          if (railWall.IsFreeStanding())
          {
            // This affected list is local and is not read afterwards; DeleteFreeWall re-orders
            // room0's walls itself.
            SktIDs affected = new SktIDs();
            if (!DeleteFreeWall(railWall, affected, railWall.Room0))
              return false;
          }
          else
          {
            // Toggle the deck railing flag and set the wall the same way the controller does.
            railWall.DeckRailingConstruction = railWall.DeckRailingConstruction == WallConstructionID.WC_FRAMED ? WallConstructionID.WC_CONCRETE : WallConstructionID.WC_FRAMED;
            if (railWall.DeckRailingConstruction == WallConstructionID.WC_FRAMED)
            {
              railWall.SetIsMissing(false);
              railWall.SetThickness(0.0, false);
            }
            else
            {
              railWall.SetIsMissing(true);
              railWall.SetThickness(0.0, false);
            }
            railWall.Dirty = true;
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Returns true when any object in a Sector or Group selection has a sloped ceiling; all other
    /// copy types return false.
    /// </summary>
    public bool ListModeDimensions()
    {
      switch(_copyType)
      {
        case TypeID.Sector:
        case TypeID.Group:
          for(int i = 0 ; i < _objects.Count ; i++)
          {
            if ((_objects[i] as Room).CeilingType == CeilingTypeID.SLOPED_CEILING)
              return true;
          }
          return false;
        default:
          return false;
      }
    }

    // copy the base objects into the pasteDoc level.
    Level SimpleCopy()
    {
      // Clones keep their IDs, so the container and anchor IDs in PasteInfo still match objects in
      // the paste document.
      Level pasteDoc = InitializePasteDoc();
      foreach (Base obj in _objects)
      {
        Base clone = obj.CloneKeepIDs<Base>();
        clone.MoveUnder(pasteDoc);
      }

      return pasteDoc;
    }

    // copy the base objects into a locked area/room level.
    WallBase WallOpeningCopy()
    {
      // Openings are placed under the cloned host wall, which also carries clones of its surfaces,
      // rather than under a level.
      WallBase pasteDoc = InitializeOpeningPasteDoc();
      foreach (Base obj in _objects)
      {
        Base clone = obj.CloneKeepIDs<Base>();
        clone.MoveUnder(pasteDoc);
      }

      return pasteDoc;
    }

    // copy the base objects into the pasteDoc level.
    // Also, we need to make a copy of the groups and sectors
    // they are a part of.
    Level WallCopy()
    {
      // Walls are copied one at a time with fresh lists. The same verts list is passed to both
      // calls, so whatever CopyWalls puts in it reaches CopyVerts.
      Level pasteDoc = InitializePasteDoc();
      CopyGroupsAndSectors cgs = new CopyGroupsAndSectors(_pLevel, false, pasteDoc);

      for (int i = 0; i < _objects.Count; i++)
      {
        SktIDs ids = new SktIDs();
        SktIDs verts = new SktIDs();
        ids.Add(_objects[i].ID);
        cgs.CopyWalls(ids, verts);
        cgs.CopyVerts(ids, verts);
      }

      return pasteDoc;
    }

    Level RefLineCopy()
    {
      Level pasteDoc = InitializePasteDoc();

      foreach (Base obj in _objects)
      {
        if (obj.IsA(TypeID.RefLine))
        {
          RefLine clone = obj.CloneKeepIDs<RefLine>();
          clone.MoveUnder(pasteDoc);
          // Both wall links are cleared, so the pasted ref line refers to no walls of the source.
          clone.SetWall(0, SktID.None);
          clone.SetWall(1, SktID.None);
        }
      }

      return pasteDoc;
    }

    Level CopyRoofWireFaceGroup(out bool ok)
    {
      CopyRoofWireFaces copyWireFaces = new CopyRoofWireFaces(_pLevel);
      Level pasteDoc = InitializePasteDoc();
      pasteDoc.IsWireFaceGroupMode = _pLevel.IsWireFaceGroupMode;
      SktIDs ids = new SktIDs();

      GetObjectIDs(ids);
      ok = copyWireFaces.Copy(ids, pasteDoc);
      return pasteDoc;
    }

    Level CopyGroupsAndSectors(out bool ok)
    {
      // The copier works on the live level as its source, and the cloned level receives the
      // copies.
      CopyGroupsAndSectors cgs = new CopyGroupsAndSectors(_pLevel);

      Level pasteDoc = InitializePasteDoc();

      SktIDs ids = new SktIDs();
      GetObjectIDs(ids);
      // !_updateClient is true here only during Move, because DoCopy sets _updateClient to true
      // before copying.
      ok = cgs.Copy(ids, pasteDoc, !_updateClient);
      return pasteDoc;
    }

    /// <summary>
    /// Clones the source level's ancestor chain into a new Document, with the false argument passed
    /// through to CloneUpParentChain. Adds a PasteInfo that carries the source level ID, copy type,
    /// anchor, the view type when a view exists, and the host's estimate name and owner, then
    /// returns the level's clone by ID. CalcAnchor must run first so the anchor fields are current.
    /// </summary>
    Level InitializePasteDoc()
    {
      SktID levID = _pLevel.ID;
      IHost host = _pLevel.Host;

      // Put copies of everything up the parent chain into new doc.
      Document pasteDoc = (Document) _pLevel.CloneUpParentChain<Document>(false);

      // create a new paste info element to link to the level.
      PasteInfo pi = pasteDoc.AddChildObject<PasteInfo>();
      pi.SetContainerID(levID);
      pi.PasteType = _copyType;
      pi.AnchorPoint = _anchorPt;
      pi.SetAnchorID(_anchorID);
      if( _pView != null)
        pi.ViewType = _pView.Type;
      pi.SourceName = host.GetEstimateName();
      pi.SourceOwner = host.GetEstimateOwner();
      return pasteDoc.GetByID<Level>(levID);
    }

    /// <summary>
    /// Works like InitializePasteDoc but is rooted at wall _pWallID. The wall's WallSurface
    /// children are cloned under the new wall, and the PasteInfo container is the wall rather than
    /// the level. No source name or owner is recorded.
    /// </summary>
    WallBase InitializeOpeningPasteDoc()
    {
      Document doc = _pLevel.Document;
      WallBase pWall = doc.GetByID<WallBase>(_pWallID);

      // Put copies of everything up the parent chain into new doc.
      Document pasteDoc = (Document) pWall.CloneUpParentChain<Document>(false);

      // create a new paste info element to link to the level.
      PasteInfo pi = pasteDoc.AddChildObject<PasteInfo>();

      WallBase newWall = pasteDoc.GetByID<WallBase>(_pWallID);

      foreach (WallSurface s in pWall.ChildrenOfType<WallSurface>())
      {
        WallSurface newSurf = s.CloneKeepIDs<WallSurface>();
        newSurf.MoveUnder(newWall);
      }

      pi.SetContainerID(_pWallID);
      pi.PasteType = _copyType;
      pi.AnchorPoint = _anchorPt;
      pi.SetAnchorID(_anchorID);
      if (_pView != null)
        pi.ViewType = _pView.Type;
      return newWall;
    }
    
    /// <summary>
    /// Disconnects each object from its parent after type-specific clean-up; object labels are
    /// skipped and stay attached. On a plain delete with a view, removing a roof or items
    /// annotation label turns off the matching view flag. Ref points queue their containing group
    /// for a label refresh, any Dimensioned loses its line items, and editable doodads outside a
    /// move drop an imported underlay image.
    /// </summary>
    bool SimpleDelete()
    {
      for (int i = 0; i < _objects.Count; i++)
      {
        Base obj = _objects[i];
        
        if (obj.IsA(TypeID.Lbl))
        {
          Lbl lbl = (Lbl)_objects[i];
          if (lbl.IsObjectLabel())
            continue;// all it affects is filters on the object in the how to view and that's re-built constantly.
          if (_pView != null && !_isMove && !_isCut)
          {
            if (lbl.IsRoofAnnotation)
              _pView.SetDisplayFlag(536870912u, false);
            else if (lbl.IsValbenixItemsAnnotation)
              _pView.SetExtDisplayFlag(131072u, false);
          }
        }
        else if (obj.IsA(TypeID.Photo))
        {
          // do nothing
        }
        else if  (obj.IsA(TypeID.RefPoint))
        {
          _affectedGroupIDs.Add(( (RefPoint) obj).ContainGroupID);
        }
        if (obj.IsA(TypeID.Dimensioned))
        {
          // Runs for any Dimensioned object, including labels and ref points already handled
          // above.
          LineItemPasteInfo.RemoveItems((Dimensioned)obj, -1);
        }
      
        if (!_isMove && obj.IsA(TypeID.EditableDoodad))
        {
          AnnoRectNew annoRect = (AnnoRectNew)obj;//Remove any UnderlayImage that may have been imported as java might not refresh in time to calculate surface area
          
          if (annoRect.HasUnderLayImage)
            annoRect.RemoveImportedUnderlayImage();
        }

        obj.DisconnectFromParent();
      }
      return true;
    }

    /// <summary>
    /// Each roof wire line is removed through its RoofWireFrame parent, whose render list is then
    /// cleared. Lines without such a parent are left in place.
    /// </summary>
    bool DeleteRoofWireLine()
    {
      for (int i = 0; i < _objects.Count; i++)
      {
        Base obj = _objects[i];

        if (obj.IsA(TypeID.RoofWireLine))
        {
          RoofWireFrame parent = obj.Parent as RoofWireFrame;
          if (parent != null)
          {
            parent.DeleteWireLine(obj.ID, true, true);
            parent.ClearRenderList();
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Group leaders are moved to the front first, so a group-mode leader triggers group deletion
    /// before the sub-group faces are handled. DeleteGroupsAndSectors works on all of _objects, not
    /// just the current face. Each face is then removed through its wire-frame parent.
    /// </summary>
    bool DeleteRoofWireFace(ref uint updateFlags)
    {
      ReOrderGroupLeadersToBeginning();
      for (int i = 0; i < _objects.Count; i++)
      {
        Base obj = _objects[i];

        if (obj.IsA(TypeID.RoofWireFace))
        {
          RoofWireFace wireFace = obj as RoofWireFace;
          if (wireFace != null && wireFace.Parent != null && wireFace.IsWireFaceGroupMode && !((Dimensioned)wireFace).IsSubGroup())
          {
            DeleteGroupsAndSectors(ref updateFlags);
          }
          RoofWireFrame parent = obj.Parent as RoofWireFrame;
          if (parent != null)
          {
            parent.DeleteWireFaceOrArea(obj.ID);
            obj.ClearRenderList();
            parent.ClearRenderList();
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Stable partition: non-sub-group Dimensioned objects move to the front in their relative
    /// order, and everything else follows in its old order. Walking backwards keeps RemoveAt from
    /// shifting unvisited indexes, and Insert(0) restores the original order. Example: [a, S1, b,
    /// S2] with leaders a and b becomes [a, b, S1, S2].
    /// </summary>
    void ReOrderGroupLeadersToBeginning()
    {
      List<Base> newList = new List<Base>();
      for (int i = _objects.Count - 1; i >= 0; i--)
      {
        Dimensioned dim = _objects[i] as Dimensioned;
        if (dim != null)
        {
          if (!dim.IsSubGroup())
          {
            newList.Insert(0, dim);
            _objects.RemoveAt(i);
          }
        }
      }
      _objects.InsertRange(0, newList);
    }

    /// <summary>
    /// Only correspondence points whose parent is a RoofWirePoint are deleted, and the deletion
    /// goes through that parent.
    /// </summary>
    bool DeleteRoofWireCorrespondencePoint()
    {
      for (int i = 0; i < _objects.Count; i++)
      {
        Base obj = _objects[i];
        Base parent = obj.Parent;

        if (obj.IsA(TypeID.RoofWireCorrespondencePoint) && parent.IsA(TypeID.RoofWirePoint))
        {
          RoofWirePoint wirePoint = parent as RoofWirePoint;
          wirePoint.DeleteWireCorrespondencePoint(obj.ID);
        }
      }

      return true;
    }

    /// <summary>
    /// For each level, deletes its wire-face groups and direct child groups in one batch, removes
    /// its grouping element from the host and detaches the level. When the deleted level is the
    /// current one, _updateClient is cleared so InternalDelete reports no bits, and the level's
    /// grouping is updated before it is detached.
    /// </summary>
    bool DeleteLevels()
    {
      SktID currentLevelID = _pLevel.ID;
      for (int i = 0; i < _objects.Count; i++)
      {
        Level pLevel = _objects[i] as Level;
        SktIDs ids = new SktIDs();
        foreach (Group grp in pLevel.GetAllWireFaceGroups())
          ids.Add(grp.ID);

        foreach (Group grp in pLevel.ChildrenOfType<Group>())
          ids.Add(grp.ID);

        if (ids.Count > 0)
        {
          CopyGroupsAndSectors cgs = new CopyGroupsAndSectors(pLevel, true);
          cgs.Delete(ids, false);
        }

        GroupingElement grpElem = new GroupingElement();
        pLevel.InitializeGrpElem(grpElem);
        pLevel.Host.DeleteGroupingElement(grpElem);
        
        SktID compID = pLevel.ID;
        if (currentLevelID == compID)
        {
          _updateClient = false;
          pLevel.UpdateGrouping(false);
        }
        pLevel.DisconnectFromParent();
      }
      return true;
    }

    /// <summary>
    /// Deletes the selected objects as groups or sectors through the copier, passing whether this
    /// is a move (!_updateClient) and whether it is a cut. Bit 16 is ORed in whenever the copier
    /// reports that all levels are affected, even during a move.
    /// </summary>
    bool DeleteGroupsAndSectors(ref uint updateFlags)
    {
			CopyGroupsAndSectors cgs = new CopyGroupsAndSectors(_pLevel);

      SktIDs list = new SktIDs();
      GetObjectIDs(list);

      bool ok = cgs.Delete(list, !_updateClient, _isCut);
      if (ok && cgs.AllLevelsAffected)
      {
        updateFlags |= 16u;
      }

      return ok;
    }

    /// <summary>
    /// Stops at the first vertex that fails, and vertices already deleted stay deleted.
    /// </summary>
    bool DeleteVerts(View view)
    {
      DeleteVertex delVert = new DeleteVertex(view);

      foreach(LevelVertex pVert in _objects)
      {
        if (!delVert.Delete(pVert))
          return false;
      }

      return true;
    }

    /// <summary>
    /// Free-standing walls are deleted. Walls attached to rooms only toggle their missing state, so
    /// deleting such a wall twice restores it. Both rooms of every wall are queued for a label
    /// refresh, and rooms gathered from free-wall deletions have their walls re-ordered at the end.
    /// </summary>
    bool DeleteWalls()
    {
      SktIDs affected = new SktIDs();
      for (int i = 0; i < _objects.Count; i++)
      {
        WallBase pWall = _objects[i] as WallBase;
        if (pWall != null)
        {
          SktID roomID0 = pWall.Room0;
          SktID roomID1 = pWall.Room1;
          _affectedGroupIDs.AppendUnique(roomID0);
          _affectedGroupIDs.AppendUnique(roomID1);
          if (pWall.IsFreeStanding())
          {
            if (!DeleteFreeWall(pWall, affected, roomID0))
              return false;
          }
          else
          {
            pWall.SetIsMissing(!pWall.IsMissing());
          }
        }
      }
     
      foreach (SktID roomID in affected)
      {
        Room p = _pLevel.GetByID<Room>(roomID);
        if (p != null)
          p.OrderWalls();
      }

      return true;
    }

    /// <summary>
    /// Detaches the wall from both end vertices and deletes any vertex left with no walls. Removes
    /// the openings' line items and the openings, deletes sectors contained by the wall, clears
    /// framing where required, removes line items for the wall and both surfaces, deletes the wall
    /// and removes it from room0. Returns false if room0's interior polygon contains, or lies
    /// inside, another room's, by which point the wall is already deleted.
    /// </summary>
    bool DeleteFreeWall(WallBase pWall, SktIDs affected, SktID roomID0)
    {
      if (pWall == null || _pLevel == null)
        return true;

      SktID wallID = pWall.ID;

      // j visits the wall's two ends, index 0 and index 1.
      for (int j = 0; j < 2; j++)
      {
        LevelVertex p = _pLevel.GetByID<LevelVertex>(pWall.GetVertexID(j));
        if (p != null)
        {
          p.RemoveWallID(wallID);
          p.SetWallsDirty();
          if (p.Count == 0)
          {
            _pLevel.DeleteByID(p.ID);
          }
        }
      }
      var openings = pWall.GetWallOpenings();
      foreach (WallOpening opening in openings)
        LineItemPasteInfo.RemoveItems(opening, -1);
      

      pWall.DeleteChildrenByType(TypeID.WallOpening);
      var sectors = _pLevel.GetSectors();
      foreach (Sector sec in sectors)
      {
        if (wallID == sec.ContainWallID)
        {
          CopyGroupsAndSectors cgs = new CopyGroupsAndSectors(_pLevel);
          SktIDs list = new SktIDs();
          list.Add(sec.ID);
          cgs.Delete(list, false, false);
        }
      }
      // Wall framing items on the level are cleared unless the wall is concrete. Fences that are
      // not framed also clear the fence framing items.
      if (pWall.WallConstruction != WallConstructionID.WC_CONCRETE)
        ((IFramer)_pLevel.WallFramer).DeleteFramingItems(_pLevel, AlgorithmType.WallFraming);
			if (pWall.IsA(TypeID.Fence) && ((Fence)pWall).FenceConstruction != FenceConstructionID.WC_FRAMED)
				((IFramer)_pLevel.FenceFramer).DeleteFramingItems(_pLevel, AlgorithmType.FenceFraming);
			    LineItemPasteInfo.RemoveItems(pWall, -1);
      LineItemPasteInfo.RemoveItems(pWall.GetSurface(0), -1);
      LineItemPasteInfo.RemoveItems(pWall.GetSurface(1), -1);
      _pLevel.DeleteByID(wallID);
      // The room steps run only when room0 is a valid ID that resolves to a Room on this level.
      if(roomID0.IsValid())
      {
        Room pRoom = _pLevel.GetByID<Room>(roomID0);
        if ( pRoom != null)
        {
          pRoom.RemoveWallID(wallID);
          if(affected != null)
            affected.AppendUnique(roomID0);
          pRoom.OrderWalls();
          Polygon poly = pRoom.InteriorPolygon;
          var rooms = _pLevel.GetRooms(false);
          foreach (Room room in rooms)
          {
            if (roomID0 != room.ID)
            {
              Polygon roomPoly = room.InteriorPolygon;
              if (poly.IsPolyInsidePoly(roomPoly) || roomPoly.IsPolyInsidePoly(poly))
                return false;
            }
          }
        }
      }
      return true;
    }

    /// <summary>
    /// For each exterior surface, removes it from its custom report group and removes line items
    /// for it and its openings. Invalidates walls that those openings overlap, deletes the sectors
    /// and shapes tied to the surface, clears the shared snapshot record IDs and deletes the
    /// surface from the level.
    /// </summary>
    bool DeleteExternalSurfaces() 
    {
      int numObj = _objects.Count;
      for (int i = 0; i < numObj ; i++)
      {
        if (_objects[i].IsA(TypeID.ExteriorSurface))
        {
          ExteriorSurface p = (ExteriorSurface) _objects[i];
          // break the surface out of the reportgroup
          CustomReportGroup cstm = p.GetGroup() as CustomReportGroup;
          if (cstm != null)
            cstm.RemoveMember(p);

          LineItemPasteInfo.RemoveItems(p, -1);
          var openings = p.GetWallOpenings();
          foreach (WallOpening opening in openings)
          {
            LineItemPasteInfo.RemoveItems(opening, -1);
            Dimensioneds walls = opening.GetAllOverlapingWalls();
            foreach (Dimensioned dim in walls)
            {
              dim.Dirty = true;
              dim.ClearRenderList();
              if (dim.IsA(TypeID.WallBase))
              {
                WallBase wall = (WallBase)dim;
                wall.ClearDrawingCache();
                foreach (WallSurface surf in wall.GetWallSurfaces())
                  surf.ClearRenderList();
              }
            }
          }

          var sectors = _pLevel.GetSectors();

          // ToList takes a snapshot, so deleting sectors inside the loop does not disturb the
          // enumeration.
          foreach (Sector sec in sectors.ToList())
          {
            if (p.ID == sec.ContainExteriorSurfaceID)
            {
              CopyGroupsAndSectors cgs = new CopyGroupsAndSectors(_pLevel);
              SktIDs list = new SktIDs();
              list.Add(sec.ID);
              cgs.Delete(list, false, false);
            }
          }
          // Shapes bound to this surface are collected first and then deleted in one batch.
          SktIDs shapeIDs = new SktIDs();
          foreach (Shape shp in _pLevel.GetShapes())
          {
            if (p.ID == shp.SurfaceID)
              shapeIDs.Add(shp.ID);
          }
          CopyGroupsAndSectors cgss = new CopyGroupsAndSectors(_pLevel);
          cgss.Delete(shapeIDs, false, false);

          // Clear any snapshot records
          p.ClearSharedSnapRecordIDs();

          _pLevel.DeleteByID(p.ID);
        }
      }
      
      return true;
    }

    /// <summary>
    /// For each opening, marks the host wall and the walls attached to it dirty and queues the
    /// surrounding groups: both rooms of a Wall, group 0 of a RoofWall, or all possible groups for
    /// an exterior surface. Removes its line items, invalidates the cached drawing of every
    /// overlapped wall and deletes it from its parent.
    /// </summary>
    bool DeleteWallOpenings()
    {
      foreach (Base baseObj in _objects)
      {
        if (baseObj.IsA(TypeID.WallOpening))
        {
          WallOpening opening = (WallOpening)baseObj;
          Base  pParent = opening.Parent;
          if (pParent != null)
          {
            if (pParent.IsA(TypeID.WallBase))
            {
              ((WallBase)pParent).MakeThisAndAllAttachedWallsDirty();
            }
            if (pParent.IsA(TypeID.Wall))
            {
              Wall wall = (Wall)pParent;
              _affectedGroupIDs.Add(wall.Room0);
              _affectedGroupIDs.Add(wall.Room1);
            }
            else if (pParent.IsA(TypeID.RoofWall))//InteriorRoofWall, ExteriorRoofWall
            {
              Group grp = ((RoofWall)pParent).GetGroup(0);
              if (grp != null)
                _affectedGroupIDs.Add(grp.ID);
            }
            else if (pParent.IsA(TypeID.ExteriorSurface))
            {
              Groups grps = opening.GetAllPossibleGroups();
              foreach (Group grp in grps)
                _affectedGroupIDs.Add(grp.ID);
            }
          }
        
          LineItemPasteInfo.RemoveItems(opening, -1);
        
          Dimensioneds overlappers = opening.GetAllOverlapingWalls();

          // if we're on a roof wall, we need to search out and remove the overlaps of all overlapping walls
          Dimensioned owner = opening.GetOwner();
          // For openings owned by a roof wall, every wall and roof wall in the document other than
          // the owner is tested with the older overlap check and added to the overlap list.
          if (owner != null && owner.IsA(TypeID.RoofWall))
          {
            void TestWall(WallBase curWall, WallOpening pOpening, Dimensioned pOwner, Dimensioneds walls)
            {
              if (curWall.ID != pOwner.ID && WallOpening.IsOpeningOverlappingWall_oldMethod(pOpening, curWall))
              {
                walls.Add(curWall);
              }
            }

            Document doc = opening.Document;
            var pWalls = doc.GetAllWalls(true);
            foreach (Wall wall in pWalls)
            {
              TestWall(wall, opening, owner, overlappers);
            }
            var pRoofWalls = doc.GetAllRoofWalls();
            foreach (RoofWall roofwall in pRoofWalls)
            {
              TestWall(roofwall, opening, owner, overlappers);
            }
          }

          foreach (Dimensioned dim in overlappers)
          {
            dim.Dirty = true;// if we remove this, we lose the openings in the wall until we come to the view they were entered on.
            dim.ClearRenderList();

            if (dim.IsA(TypeID.WallBase))
            {
              WallBase wall = (WallBase) dim;
              wall.ClearDrawingCache();
              foreach (WallSurface surf in wall.GetWallSurfaces())
                surf.ClearRenderList();

              if (owner != null && owner.IsA(TypeID.ExteriorSurface))
              {
                // When an opening owned by an exterior surface in multi-wall mode fully covers a
                // non-roof wall, that wall's thickness is reset to its default.
                if (!(wall.IsA(TypeID.RoofWall)) && opening.IsMultiWallMode() && opening.IsCompletelyCoveringWall(wall))
                  wall.SetThickness(wall.DefaultWallThickness, true);
              }
            }
          }

          if (pParent != null)
            pParent.DeleteByID(opening.ID);
        }
      }
      return true;
    }
    /// <summary>
    /// Detaches each object from its parent with no other clean-up.
    /// </summary>
    bool DeleteObjects()
    {
      foreach (Base obj in _objects)
      {
        obj.DisconnectFromParent();
      }
      return true;
    }

    /// <summary>
    /// Rooms are looked up only on _pLevel. IDs that do not resolve to a room there are skipped,
    /// and duplicate IDs refresh the same room again.
    /// </summary>
    void UpdateAffectedGroups ()
    {
      foreach (SktID rmID in _affectedGroupIDs)
      {
        var room = _pLevel.GetByID<Room>(rmID);
        if (room != null)
          room.UpdateLabelBitmap();
      }
    }

    // look at _objects and the types and whatnot and fill in the itemPasteInfo member.
    // code copied from java.
    void InitializeLineItemPaste(Document doc)
    {
      // Walks every Dimensioned in the paste document and keeps those of the copy type, or those
      // derived from Group that are not floors. Finds each kept object's original in the live
      // level by ID and gathers cloned line items. A LineItemPasteInfo child is added only when at
      // least one item was gathered.
      List<ISketchTransferItemDoc> items = new List<ISketchTransferItemDoc>();

      // Any dimensioned object can be pasted into other objects...
      // theoretically if we get smart - only copy items with matching variable of matching units
      // - matching units more complicated? - SF to In, etc.
      foreach (Dimensioned dim in doc.AllRecursive<Dimensioned>())
      {
        TypeID type = dim.SketchType;
        bool matches = type == _copyType;
        bool hasmatchingbase = Base.IsTypeDerivedFrom(type, TypeID.Group);
        bool isNotFloor = !dim.IsA(TypeID.Floor, false);
        if (matches || (hasmatchingbase && isNotFloor))
        {
          // find the root dim.
          Dimensioned dim2 = _pLevel.GetByID<Dimensioned>(dim.ID);
          if (dim2 != null)
          {
            FillPasteItems(dim2, _copyType, _isCut, _isMove, items);
          }
        }
      }

      if (items.Count != 0)
      {
        LineItemPasteInfo lip = doc.AddChildObject<LineItemPasteInfo>();
        lip.AddRange(items);
      }
    }

    // A consequence of the data model could be that we copy items (like worti?) that no longer apply to us.
    // a review of the project group client code could yield interesting results.
    public void FillPasteItems(Dimensioned dim, TypeID type, bool cut, bool move, List<ISketchTransferItemDoc> pasteItems)
    {
      // Appends clones of related line items to pasteItems. Group-like types clone every line item
      // of the object's group, except during a move, for sub-groups, or for roof wire faces not in
      // group mode. Floors, ref points and ref lines clone only items whose calc refers to the
      // object. Openings do the same once for each distinct group on either side of each
      // overlapped wall.
      List<ISketchTransferItemDoc> items = new List<ISketchTransferItemDoc>();
      // Notice that for Group and Sector, there does not appear to be a check to make sure the type matches the group type;

      switch (type)
      {
      case TypeID.Group:
      case TypeID.Sector:
      case TypeID.Sectors:
      case TypeID.Roof2:
      case TypeID.LockedArea:
      case TypeID.RoofWireFrameGroup:
      {
        if (type == TypeID.RoofWireFrameGroup && !((WireArea)(RoofWireFace)dim).IsWireFaceGroupMode || move || dim.IsSubGroup())
          break;

        dim.Host.GetLinItems(dim.GetGroup().GrpID, items, true);
        foreach (ISketchTransferItemDoc item in items)
        {
          pasteItems.Add(item.SketchClone());
        }
        break;
      }
      case TypeID.Floor:
      case TypeID.RefPoint:
      case TypeID.RefLine:
      {
        Group grp = dim.GetGroup();
        FillPasteItemHelper(dim, move, cut, pasteItems, grp, items);
        break;
      }
      case TypeID.WallOpening:
      {
        WallOpening opening = dim as WallOpening;
        if (opening != null)
        {
          Dimensioneds walls = opening.GetAllOverlapingWalls();
          // Group IDs already walked are skipped, so a group shared by several walls, or found on
          // both sides, adds its items once. items is cleared between groups because the helper
          // appends to it.
          HashSet<int> alreadyWalked = new HashSet<int>();
          foreach (Dimensioned dimWall in walls)
          {
            for (int i = 0; i < 2; i++)
            {
              Group grp = WallOpening.HelperGetGroup(dimWall, i);
              if (grp != null && !alreadyWalked.Contains(grp.GrpID))
              {
                FillPasteItemHelper(opening, move, cut, pasteItems, grp, items);
                items.Clear();
                alreadyWalked.Add(grp.GrpID);
              }
            }
          }
        }
        break;
      }
      }

    }
    
    // Most objects pass two grp id's - opening has to reset this functioniality... 
    void FillPasteItemHelper(Dimensioned dim, bool move  , bool cut, List<ISketchTransferItemDoc> pasteItems, Group group, List<ISketchTransferItemDoc> items)
    {
      // Fetches the group's line items into items and tokenizes each item's upper-cased calc. An
      // identifier of the form CODE.VAR, whose part before the first dot equals the object's
      // upper-cased code, produces a clone. For floors, an identifier with no dot that ends in the
      // floor's abbreviation also produces one. Every matching token produces its own clone.
      // Example: with code R1, the calc 'R1.AREA*2' gives one clone with calc R1.AREA, and
      // 'X.AREA' gives none.
      if (dim == null || pasteItems == null || group == null || items == null)
        return;

      string code = dim.Code.ToUpper();
      string abbrev = dim.GetAbbrev().ToUpper();
      dim.Host.GetLinItems(group.GrpID, items, true);

      foreach (ISketchTransferItemDoc item in items)
      {
        Tokenizer tok = new Tokenizer(item.Calc.ToUpper());
        Tokenizer.TOKEN type = tok.GetNext();

        while (type != Tokenizer.TOKEN.TK_END)
        {
          string varname = tok.TokenAsStr;
          if (type == Tokenizer.TOKEN.TK_IDENTIFIER)
          {
            int index = varname.IndexOf('.');
            // index > 0 excludes names that begin with a dot, and only the text before the first
            // dot is compared.
            if (index > 0)
            {
              if (varname.Substring(0, index).CompareTo(code) == 0)
              {
                RemoveReferenceAndAddClone(move, cut, dim, pasteItems, item, varname);
              }
            }
            else if (dim.SketchType == TypeID.Floor)
            {
              if (varname.EndsWith(abbrev))
              {
                string newabbrev = dim.GetAbbrev().ToUpper();
                varname = varname.Replace(abbrev, newabbrev);
                RemoveReferenceAndAddClone(move, cut, dim, pasteItems, item, varname);
              }
            }
          }
          type = tok.GetNext();
        }

      }
    }

    /// <summary>
    /// Clones the item, sets its calc to the matched variable name alone and gives it the host's
    /// next available line ID as its reference. On a cut or move, the variable reference is first
    /// removed from the clone through a ScopePrim for the object's document, with Available cleared
    /// during the removal and set true afterwards. The metric setting comes from _pLevel and
    /// defaults to false.
    /// </summary>
    void RemoveReferenceAndAddClone(bool move, bool cut, Dimensioned dim, List<ISketchTransferItemDoc> pasteItems, ISketchTransferItemDoc item, string varName)
    {
      ISketchTransferItemDoc newItem = item.SketchClone();

      if (cut || move)
      {
        VariableRef varRef = dim.CreateVariableRef(varName);
        dim.Available = false;
        uint absorbVisFlags = 0;
        // Must remove the VariableRef ref/counter from the object
        bool isMetric = _pLevel != null ? _pLevel.GetIsMetric() : false;
        ScopePrim prim = new ScopePrim(dim.Document, isMetric);
        prim.RemoveItem(varRef, newItem, ref absorbVisFlags);
        dim.Available = true;
      }

      newItem.Calc = varName;
      newItem.RefItemID = (int) dim.Host.GetNextAvailLinID();
      pasteItems.Add(newItem);
    }

    #region Vars

    /// <summary>
    /// Source level for copies, deletes and ID lookups; InternalDelete fails when it is null.
    /// </summary>
    Level _pLevel;
    Level _pExtLevel;
    /// <summary>
    /// Host wall, used only when wall openings are copied in an elevation view.
    /// </summary>
    SktID _pWallID;
    /// <summary>
    /// Objects in selection order; ReOrderGroupLeadersToBeginning reorders this list in place.
    /// </summary>
    Bases _objects;
    /// <summary>
    /// The single type that governs all dispatch, taken from the selection or from the one object.
    /// </summary>
    TypeID _copyType;
    /// <summary>
    /// Set by CalcAnchor, together with _anchorPt, and written into PasteInfo.
    /// </summary>
    SktID _anchorID;
    PointD _anchorPt;
    /// <summary>
    /// True for Cut, DoCopy and Delete; false for Move and after the current level is deleted. It
    /// gates the update bits, the room refresh and the move indicator passed to the copier.
    /// </summary>
    bool _updateClient;
    /// <summary>
    /// Room or group IDs collected during deletes for a label bitmap refresh. Only DeleteWalls
    /// avoids adding duplicates.
    /// </summary>
    SktIDs _affectedGroupIDs;
    bool _isMove;
    View _pView;
    bool _isCut;

    #endregion
  }
}
