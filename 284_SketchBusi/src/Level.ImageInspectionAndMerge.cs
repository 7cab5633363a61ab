/*
 * Supports image inspection and wall merging on a level. Image inspection collects the IDs of roof
 * wire faces and then exterior surfaces, builds an ImageInspectionCurrentData from them in
 * SetUpImgInspCurrData, and routes later queries and navigation through that shared
 * _imgInspCurrData. The inspection draw cache is cleared when the current object or image is set.
 * A set of IDs, built on first use, tracks objects marked for replace. Wall merging starts with
 * GetWallMergeCandidates filling a MergeInfo. MergeWalls then takes one of three paths: an arced
 * merge, a double break of one candidate wall, or end-0, middle and end-1 passes followed by
 * FinishMerge and optional recursive merging of the new walls.
 */
using System.Collections.Generic;
using System.Linq;
using System;

using Sketch.CoreEnumerations;

using Sketch.Sys;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Utils;


namespace Sketch.Busi
{
  public partial class Level : Group, IHasGroup, ICanHostShape, IHasPolygon
  {
    #region Level Floor, Ceiling, and edits
    //Primarily Used for Image Inspection
    public List<SktID> GetWireFacesInOrder()
    {
      // Faces are listed in the order GetAllRoofWireFaces yields them, and SetUpImgInspCurrData
      // uses that order as the inspection order.
      IEnumerable<RoofWireFace> rwfs = this.GetAllRoofWireFaces();
      List<SktID> ret = new List<SktID>();
      foreach (RoofWireFace rwf in rwfs)
      {
        ret.Add(rwf.ID);
        rwf.GetImageTextureNames();
      }
      return ret;
    }

    public List<SktID> GetExteriorSurfacesInOrderForImageInspection()
    {
      IEnumerable<ExteriorSurface> exts = this.GetAllExteriorSurfaces();
      // A null collection yields null rather than an empty list.
      if (exts == null)
        return null;
      List<SktID> ret = new List<SktID>();
      foreach (ExteriorSurface ext in exts)
      {
        ret.Add(ext.ID);
        // Besides collecting the ID, each surface is told to populate its image inspection names,
        // so listing the surfaces also prepares them for inspection.
        ext.PopulateImageInspectionNames();
      }
      return ret;
    }

    /// <summary>
    /// Get a RoofWireFace by FaceID
    /// </summary>
    public RoofWireFace GetFaceByFaceID(SktFaceID id)
    {
      if (IsExteriorLevel != true)//RoofWireFrame is on Exterior Level Only
        return null;

      // Each group is searched through its RWF2 member and the first non-null match is returned,
      // so a face ID found in two groups resolves to the earlier group in GetRoofWireFrameGroups
      // order.
      List<RoofWireFrameGroup> rwfGroupz = GetRoofWireFrameGroups().ToList();
      foreach (RoofWireFrameGroup rwfgp in rwfGroupz)
      {
        RoofWireFace retRwf = rwfgp.RWF2.GetFaceByFaceID(id);
        if (retRwf != null)
          return retRwf;
      }
      return null;
    }
    #endregion //Level Floor, Ceiling, and edits

    #region ImageInspectable
    /// <summary>
    /// Registers newly added texture IDs with the geo map, the current inspection data, and every
    /// roof wire face and exterior surface of the level. A null or empty list does nothing.
    /// </summary>
    public void ImageInspectionAddImages(List<string> textureIds)
    {
      if (textureIds == null || textureIds.Count < 1)
        return;

      // The map is created on first use, so later calls keep adding to the same instance.
      if (_geoSketchMap == null)
        _geoSketchMap = new GeoSketchMap();

      // The document location, compass rotation, UTM zone and this level's floor elevation are
      // read once, so every image added in one call gets the same placement context.
      Document doc = this.Document;
      PointD geoLocation = doc.GeoLocation;
      double compRot = doc.CompassRotation;
      double floorElev = FloorElev;
      int UTMZone = doc.UTMzone;
      Dictionary<string, string> textureIDMetaMap = this.GetImageMetasMap();

      foreach (string texId in textureIds)
      {
        string decodedMeta;
        // Textures without an entry in the metadata map are left out of the geo map only.
        if (textureIDMetaMap.TryGetValue(texId, out decodedMeta))
        {
          _geoSketchMap.Add(texId, decodedMeta, geoLocation, compRot, floorElev, UTMZone);
        }
      }

      // The full list goes to the current data, faces and surfaces, including textures that had no
      // metadata.
      _imgInspCurrData.ImageInspectionAddImages(textureIds);

      IEnumerable<RoofWireFace> iRwfs = this.GetAllRoofWireFaces();
      foreach (RoofWireFace iRwf in iRwfs)
      {
        iRwf.ImageInspectionAddImages(textureIds);
      }

      IEnumerable<ExteriorSurface> iExts = this.GetAllExteriorSurfaces();
      foreach (ExteriorSurface iExt in iExts)
      {
        iExt.ImageInspectionAddImages(textureIds);
      }
    }
  
    public bool ImgInspCurrDataIsNull()
    {
      return _imgInspCurrData.IsDataNullOrInvalid();
    }
    
    /// <summary>
    /// Returns false without replacing the current data when the level has no roof wire faces or
    /// the chosen item has no images. With no item passed, the first wire face is chosen; for
    /// example, faces [A, B] select A.
    /// </summary>
    public Boolean SetUpImgInspCurrData(IImageInspectable currItem = null, String currTextureId = null)
    {
      List<SktID> ids = this.GetWireFacesInOrder();

      if (ids.Count <= 0)
        return false;

      if (currItem == null)
      {
        SktID id = ids[0];
        // The lookup goes through Base and a cast, so an object that is not IImageInspectable
        // gives null, and the image check below then returns false.
        currItem = this.GetByID<Base>(id) as IImageInspectable;
      }

      List<string> imageIdList = currItem?.ImageIDs;
      if ((imageIdList == null) || (imageIdList.Count <= 0))
        return false;

      // This is called after the wire faces are listed, so the face IDs come first in allIds.
      List<SktID> extIds = GetExteriorSurfacesInOrderForImageInspection();

      //Add the Wire Faces FIRST - the need to be available for Image Inspection
      //before ExteriorSurfaces or whatever because the intialization process overwrites
      List<SktID> allIds = new List<SktID>();
      allIds.AddRange(ids);
      allIds.AddRange(extIds);
      // The whole current-data object is replaced, dropping any earlier mode and position. With
      // wire faces [A, B] and surface [S], the object list is A, B, S.
      _imgInspCurrData = new ImageInspectionCurrentData(allIds, currItem.ID, imageIdList, currTextureId);
      // Cached inspection drawing belongs to the previous selection and is dropped.
      ClearInspectionDrawCache();
      return true;
    }

    public string ImgInspGetCurrImgTextureId( )
    {
      return _imgInspCurrData.ImgTextureId;
    }

    /// <summary>
    /// Returns null when the stored object ID no longer resolves to an IImageInspectable on this
    /// level.
    /// </summary>
    public IImageInspectable ImgInspGetCurrObj()
    {
      return this.GetByID<Base>(_imgInspCurrData.ObjId) as IImageInspectable;
    }

    public bool ImgInspObjIdIsInObjList(SktID objId)
    {
      return _imgInspCurrData.ObjIdIsInObjIdsList(objId);
    }

    public SktID ImgInspGetCurrObjId()
    {
      return _imgInspCurrData.ObjId;
    }

    /// <summary>
    /// A null object leaves the current selection unchanged. Otherwise the draw cache is cleared
    /// first, and the data is switched with a null texture ID rather than the previous one.
    /// </summary>
    public void ImgInspSetObj(IImageInspectable obj)
    {
      if (obj == null)
        return;
      this.ClearInspectionDrawCache();
      _imgInspCurrData.SetData(obj.ID, obj.ImageIDs, null);
    }

    /// <summary>
    /// Reads and writes the mode on the current data; setting the mode does not clear the draw
    /// cache.
    /// </summary>
    public InspectionMode ImgInspMode
    {
      get
      {
        return _imgInspCurrData.Mode;
      }
      set
      {
        _imgInspCurrData.Mode = value;
      }
    }

    public IImageInspectable ImgInspGetNextObjInMode(Boolean next)
    {
      return _imgInspCurrData.GetNextObjInMode(next,this);
    }

    /// <summary>
    /// Set the current Image by TextureId,
    /// </summary>
    public void ImgInspSetImgTextureId(String imageTextureId = null)
    {
      // The draw cache is cleared before the texture changes, including when null is passed.
      ClearInspectionDrawCache();
      _imgInspCurrData.SetImgTextureId(imageTextureId);
    }

    /// <summary>
    /// Returns the next or previous img textureId in the image inspectable
    /// </summary>
    public string ImgInspGetNextImgTextureId(Boolean next)
    {
      return _imgInspCurrData.GetNextImgTextureId(next);
    }

    #endregion //ImgInspCurrData 

    #region ICanMarkReplace
    /// <summary>
    /// Stays false until AddToMarkedReplace or InitializeMarkReplaceIfNeeded creates the set.
    /// </summary>
    public bool IsMarkedForReplaceCacheInitialized { get { return _allObjsMarkedForReplace != null; } }

    /// <summary>
    /// Creates the set on first use and adds the ID only if it is absent, so repeated calls keep
    /// one entry. Always returns true.
    /// </summary>
    public bool AddToMarkedReplace(ICanMarkReplace obj)
    {
      if (_allObjsMarkedForReplace == null)
        _allObjsMarkedForReplace = new SktIDs();

      if (_allObjsMarkedForReplace.Contains(obj.ID) != true)
        _allObjsMarkedForReplace.Add(obj.ID);
      return true;
    }

    /// <summary>
    /// Does nothing for a null object or before the set exists.
    /// </summary>
    public void RemoveFromMarkedReplace(ICanMarkReplace obj)
    {
      if (obj == null)
        return;
      if (_allObjsMarkedForReplace == null)
        return;
      _allObjsMarkedForReplace.RemoveID(obj.ID);
    }

    /// <summary>
    /// Iterates all objects below this level and finds all that should be marked for
    /// replace.  Only needs to be called if _allObjsMarkedForReplace is null.
    /// </summary>
    public void InitializeMarkReplaceIfNeeded()
    {
      if (_allObjsMarkedForReplace != null)
        return;

      // The set is created before the walk so the recursion can add to it. An existing set,
      // including one started by AddToMarkedReplace, returns early above, so the scan runs at most
      // once per set.
      _allObjsMarkedForReplace = new SktIDs();
      InitializeMarkReplaceRecurse(this);
    }

    /// <summary>
    /// Helper function for InitializeMarkReplaceIfNeeded
    /// </summary>
    private void InitializeMarkReplaceRecurse(Base obj)
    {
      // Depth-first over AllChildren: each child is checked and then its own children, so marked
      // objects at any depth below the level are collected. The level itself is not checked.
      foreach (Base child in obj.AllChildren())
      {
        ICanMarkReplace cRep = child as ICanMarkReplace;
        if (cRep != null && cRep.MarkedReplace == true)
          _allObjsMarkedForReplace.Add(cRep.ID);
        InitializeMarkReplaceRecurse(child);
      }
    }

    #endregion

    #region Camera Debug Display
    /// <summary>
    /// Draws each stored ground polygon with its texture only when drawing is enabled, the data
    /// exists and the engine is a RenderBase3d; any other engine draws nothing.
    /// </summary>
    private void TexturedGroundCameraDisplay(DisplayParams dp)
    {
      if (!DrawTexturedGround)
        return;

      if (_texturedGround == null)
        return;

      RenderEngine engineRaw = dp.engine;
      RenderBase3d engine = engineRaw as RenderBase3d;
      if (engine == null)
        return;
      // White fill is set once before the loop. Each tuple supplies the tessellation, the polygon
      // points and the texture name, in that order.
      engine.SetFillColor(SysCore.STDCOLOR_WHITE);

      foreach (Tuple<TessInfo, GeomD, String> texturedData in _texturedGround)
      {
        engine.TexturedPolygonNew(texturedData.Item1, texturedData.Item2.GetPoints(), texturedData.Item3);
      }
    }

    /// <summary>
    /// Same steps as the ground display, applied to the floating camera rectangles and gated by
    /// their own flag.
    /// </summary>
    private void TexturedFloatingCameraRectsCameraDisplay(DisplayParams dp)
    {
      if (!DrawTexturedFloatingCameraRects)
        return;

      if (_texturedFloatingCameraRects == null)
        return;

      RenderEngine engineRaw = dp.engine;
      RenderBase3d engine = engineRaw as RenderBase3d;
      if (engine == null)
        return;
      engine.SetFillColor(SysCore.STDCOLOR_WHITE);

      foreach (Tuple<TessInfo, GeomD, String> texturedData in _texturedFloatingCameraRects)
      {
        engine.TexturedPolygonNew(texturedData.Item1, texturedData.Item2.GetPoints(), texturedData.Item3);
      }
    }
    #endregion Camera Debug Display

    #region new Merge in Process

    /// <summary>
    /// Returns true only when candidates exist, bit 1u of flags is off, and the moving wall itself
    /// appears among the candidates. GetWallMergeCandidates treats true as a reason to clear all
    /// candidates.
    /// </summary>
    private static bool ValidateMergeInfo(MergeInfo mergeInfo)
    {
      int numCands = mergeInfo.candidates.Count;

      if (numCands == 0)
        return false;

      if (SktMath.IsFlagOn(mergeInfo.flags, 1u))
        return false;

      for (int i = 0; i < numCands; i++)
      {
        if (mergeInfo.candidates[i].candWall.ID == mergeInfo.modWall.ID)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Asks each other wall of matching arc type to add itself to mergeInfo. Returns true if any
    /// wall reported a merge, unless ValidateMergeInfo finds the moving wall among the candidates;
    /// in that case the candidates are cleared and false is returned.
    /// </summary>
    public bool GetWallMergeCandidates(IEnumerable<Wall> walls, MergeInfo mergeInfo, ref PointD mergeVector, SktIDs pSrchIDs, bool allowSnapping)
    {
      bool hasMerges = false;

      SktID modWallId = mergeInfo.modWall.ID;
      bool srcWallIsArced = mergeInfo.modWall.IsArcedWall;

      foreach (Wall passedCandWall in walls)
      {
        if (passedCandWall.ID == modWallId)
          continue;

        // Arced walls only merge with arced walls and straight walls only with straight ones; for
        // example, a straight moving wall ignores every arced wall.
        if (passedCandWall.IsArcedWall != srcWallIsArced)
          continue;

        // mergeVector is passed by ref, so each candidate call sees the value left by the previous
        // one.
        if (passedCandWall.GetWallMergeCandidates(mergeInfo, ref mergeVector, pSrchIDs, allowSnapping) == true)
          hasMerges = true;
      }

      if (ValidateMergeInfo(mergeInfo))
      {
        mergeInfo.RemoveAllCandidates();
        return false;
      }

      return hasMerges;
    }

    /// <summary>
    /// For each of the two intersect walls, looks at the moving wall's ends that lie within 63.5 of
    /// either end of that wall. When the rounded snap parameter is exactly 0 or 1, the stored
    /// intersection is replaced by that exact end point. Returns false only when an intersect wall
    /// lacks a vertex.
    /// </summary>
    private bool FixMergeIntersectionPoints(MergeInfo mergeInfo)
    {
      for (int i = 0; i < 2; i++)
      {
        // i = 0 takes the wall recorded for end 0 and i = 1 the wall for end 1; a missing wall is
        // skipped.
        Wall candWall = this.GetByID<Wall>((i == 0) ? mergeInfo.e0IntersectID : mergeInfo.e1IntersectID);
        if (candWall == null)
          continue;

        LevelVertex v0 = candWall.GetVertex(0);
        LevelVertex v1 = candWall.GetVertex(1);
        if (v0 == null || v1 == null)
          return false;
        PointD p0 = v0.Point;
        PointD p1 = v1.Point;

        for (int j = 0; j < 2; j++)
        {
          LevelVertex modVert = mergeInfo.modWall.GetVertex(j);
          if (modVert == null)
            continue;
          PointD modPoint = modVert.Point;
          // Ends that are 63.5 or more from both candidate ends are left alone, so only hits near
          // an end point are adjusted.
          if (p0.Distance2D(modPoint) >= 63.5 && p1.Distance2D(modPoint) >= 63.5)
            continue;

          PointD pt;
          // The snap parameter is rounded to a whole number before the comparison; for example, a
          // raw 0.9999 becomes 1 and the intersection becomes p1.
          double t = SketchMath.RoundDoubleToZeroth(candWall.GetSnap(modPoint, out pt));
          if (t == 1 || t == 0)
          {
            // j, not i, selects which moving-wall end is updated, so end 0 matched against the
            // end-1 wall still writes the e0 fields with that wall's ID.
            if (j == 0)
            {
              if (t == 1)
                mergeInfo.e0Intersect = p1;
              else
                mergeInfo.e0Intersect = p0;
              mergeInfo.e0IntersectT = t;
              mergeInfo.e0IntersectID = candWall.ID;
            }
            else
            {
              if (t == 1)
                mergeInfo.e1Intersect = p1;
              else
                mergeInfo.e1Intersect = p0;
              mergeInfo.e1IntersectT = t;
              mergeInfo.e1IntersectID = candWall.ID;
            }
          }
          else
          {
            string debugMsg = String.Format("Expecting t value of 0 or 1, but it is {0}", t);
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Snaps both base-line ends of the candidate onto the moving wall. Returns false when both
    /// fall at or below 0, or both at or above 1. For example, 1.2 and 1.5 give false, while 0.3
    /// and 1.5 give true.
    /// </summary>
    private static bool ValidateOverlap(Wall modWall, Wall candWall)
    {
      PointD p0 = candWall.GetBaseLinePoint(0);
      PointD p1 = candWall.GetBaseLinePoint(1);
      double c0, c1;
      PointD pt;
      c0 = modWall.GetSnap(p0, out pt);
      c1 = modWall.GetSnap(p1, out pt);
      if ((c0.LE0() && c1.LE0()) || (c0.GE1() && c1.GE1()))
        return false;
      return true;
    }

    /// <summary>
    /// Runs one merge and requires at least one candidate, since candidates[0] is read first. Two
    /// arced walls go to MergeArcedWalls. Otherwise the intersection points are snapped, the moving
    /// wall's room is found, and either a double break or the three end and middle passes run.
    /// </summary>
    public void MergeWalls(MergeInfo mergeInfo, SktIDs pRemoveIDs, SktIDs pReplaceIDs, Int32 recursiveDepth)
    {
      if (mergeInfo.modWall.IsArcedWall && mergeInfo.candidates[0].candWall.IsArcedWall)
      {
        this.MergeArcedWalls(mergeInfo);
        return;
      }

      // The return value is ignored; on false, the intersection fields keep whatever was written
      // before the failing wall.
      FixMergeIntersectionPoints(mergeInfo);

      // The room is taken from Room0, falling back to Room1; the wall counts as free only when
      // neither is valid.
      Boolean modWallIsFree = false;
      SktID modRoom = mergeInfo.modWall.Room0;
      if (modRoom.IsValid() == false)
      {
        modRoom = mergeInfo.modWall.Room1;
        modWallIsFree = modRoom.IsValid() == false;
      }

      Room pModRoom = null;
      if (!modWallIsFree)
      {
        pModRoom = this.GetByID<Room>(modRoom);
        if (pModRoom == null)
          return;
        if ((pModRoom.IsA(TypeID.Sector) == true) || (pModRoom.IsA(TypeID.Roof2FP) == true))
          return;
      }

      if (pModRoom == null || mergeInfo.modWall.IsA(TypeID.SectorWall))
        return;

      if (!modWallIsFree)
        pModRoom.ContainsWall(mergeInfo.modWall.ID);

      SktID v0Id = mergeInfo.modWall.V0;
      LevelVertex modVert0 = this.GetByID<LevelVertex>(v0Id);
      if (modVert0 == null)
        return;

      // Becomes true when modVert0 does not contain the room's previous wall, or the last wall
      // when the previous ID is 0. It is passed on as the reverse flag to FinishMerge.
      bool v0HasPrevWall = false;
      if (!modWallIsFree)
      {
        SktID prevWallId = pModRoom.GetPrevWallID();
        if (prevWallId == (SktID)0)
          prevWallId = pModRoom.GetLastWallID();
        v0HasPrevWall = !modVert0.ContainsWall(prevWallId);
      }

      // A double break is chosen when both ends hit the same valid wall and neither hit is at a
      // wall end; for example, e0T 0.25 and e1T 0.75 on one wall.
      if ((mergeInfo.e0IntersectID.IsValid() == true) && (mergeInfo.e0IntersectID == mergeInfo.e1IntersectID) && 
          (mergeInfo.e0IntersectT.EQ0_1() != true) && (mergeInfo.e1IntersectT.EQ0_1() != true))
      {
        DoubleBreakOnCandidateWall(mergeInfo, pRemoveIDs, pReplaceIDs, modRoom, v0HasPrevWall, recursiveDepth);
        return;
      }

      // replaceWalls gathers the walls created or reused by the three passes. It is added uniquely
      // to pReplaceIDs and handed to FinishMerge and the recursive merge.
      SktIDs replaceWalls = new SktIDs();
      bool removeFirstCand;
      // Order matters: end 0 may fetch mergeInfo.modWall again after breaking a wall, and the
      // middle and end-1 passes then read that wall.
      this.MergeWallEnd0(mergeInfo, pRemoveIDs, pReplaceIDs, replaceWalls, pModRoom, modRoom, modWallIsFree, out removeFirstCand);

      this.MergeWallMiddleWalls(mergeInfo, replaceWalls, modRoom);
      bool removeLastCand;
      this.MergeWallEnd1(mergeInfo, pRemoveIDs, pReplaceIDs, replaceWalls, pModRoom, modRoom, modWallIsFree, out removeLastCand);

      if (pReplaceIDs != null)
        pReplaceIDs.AppendSetUnique(replaceWalls);

      FinishMerge(mergeInfo, removeLastCand, removeFirstCand, v0HasPrevWall, replaceWalls);
      if (mergeWallRecursive)
        RecursivelyMergeNewlyCreatedWalls(mergeInfo, replaceWalls, recursiveDepth);
    }

    /// <summary>
    /// Handles both moving-wall ends landing inside one candidate wall. The moving wall is detached
    /// from its vertices, the candidate is broken at both points, and piece 2 takes over the moving
    /// wall's room, height, openings, sectors and objects.
    /// </summary>
    private void DoubleBreakOnCandidateWall(MergeInfo mergeInfo, SktIDs pRemoveIDs, SktIDs pReplaceIDs, SktID modRoom, bool reverseModRoom, Int32 recursiveDepth)
    {
      SktIDs replaceWalls = new SktIDs();

      MergeCandidate mergeCand = mergeInfo.candidates[0];
      LevelVertex modVert0 = this.GetByID<LevelVertex>(mergeInfo.modWall.V0);
      LevelVertex modVert1 = this.GetByID<LevelVertex>(mergeInfo.modWall.V1);
      if (modVert0 == null || modVert1 == null)
        return;
      modVert0.RemoveWallID(mergeInfo.modWall.ID);
      modVert1.RemoveWallID(mergeInfo.modWall.ID);
      WallBreakPrim wallBP = new WallBreakPrim();
      SktID candWallId = mergeInfo.e0IntersectID;
      PointD pt0, pt1;
      // When e0T is not below e1T, the vertices and points are swapped so the break runs in the
      // candidate's direction; for example, e0T 0.7 and e1T 0.2 use the end-1 point as pt0.
      if (SktMathExt.LT(mergeCand.e0T, mergeCand.e1T))
      {
        pt0 = mergeInfo.e0Intersect;
        pt1 = mergeInfo.e1Intersect;
      }
      else
      {
        LevelVertex swap = modVert0;
        modVert0 = modVert1;
        modVert1 = swap;

        pt0 = mergeInfo.e1Intersect;
        pt1 = mergeInfo.e0Intersect;
      }
      this.BreakWallDouble(wallBP, candWallId, pt0, pt1, modVert0, modVert1);

      // The broken candidate is reported for removal, and pieces 0, 2 and 4 are reported as
      // replacements.
      if (pRemoveIDs != null)
        pRemoveIDs.AppendUnique(mergeInfo.e0IntersectID);

      if (pReplaceIDs != null)
      {
        pReplaceIDs.AppendUnique(wallBP.GetWall(0).ID);
        pReplaceIDs.AppendUnique(wallBP.GetWall(2).ID);
        pReplaceIDs.AppendUnique(wallBP.GetWall(4).ID);
      }

      replaceWalls.Add(wallBP.GetWall(2).ID);
      Wall wall = wallBP.GetWall(2);
      bool wallOriginalIsFree = wall.IsFreeStanding();

      // The room goes into the first empty side, Room0 before Room1; if both sides are set, they
      // stay unchanged.
      if (!wall.Room0.IsValid())
        wall.SetRoomID(0, modRoom);
      else if (!wall.Room1.IsValid())
        wall.SetRoomID(1, modRoom);

      wall.SetSurfaceHeightByID(modRoom, mergeInfo.modWall.GetSurfaceHeightByID(modRoom));

      // If either the piece or the moving wall is free-standing, both room IDs are cleared,
      // overriding the assignment above.
      if (wallOriginalIsFree || mergeInfo.modWall.IsFreeStanding())
      {
        wall.SetRoomID(0, 0);
        wall.SetRoomID(1, 0);
      }

      wall.CopyOpeningsFrom(mergeInfo.modWall);
      wall.CopySectorsFrom(mergeInfo.modWall);
      wall.CopyObjectsFrom(mergeInfo.modWall);

      mergeInfo.replaceWallID = wall.ID;

      FinishMerge(mergeInfo, false, false, reverseModRoom, replaceWalls);

      if (mergeWallRecursive)
        RecursivelyMergeNewlyCreatedWalls(mergeInfo, replaceWalls, recursiveDepth);

    }

    /// <summary>
    /// Handles end 0 of the moving wall in one of three cases: no intersect wall, a hit at a wall
    /// end, or a hit in the middle of a wall. removeFirstCand becomes true only in the middle case.
    /// </summary>
    private void MergeWallEnd0(MergeInfo mergeInfo, SktIDs pRemoveIDs, SktIDs pReplaceIDs, SktIDs replaceWalls, Room pModRoom, SktID modRoom,
                               bool modWallIsFree, out bool removeFirstCand)
    {
      removeFirstCand = false;
      MergeCandidate mergeCand;

      if (mergeInfo.e0IntersectID.IsNone())
      {
        // No intersect wall: a clone runs from vertex 0 to a candidate end. When e0T is below e1T
        // the candidate's V0 is used, otherwise V1; for example, e0T 0.1 and e1T 0.9 pick V0.
        mergeCand = mergeInfo.candidates[0];
        if (mergeCand == null)
          return;

        // connect end point
        SktID connPointId = (SktMathExt.LT(mergeCand.e0T, mergeCand.e1T) ? mergeCand.candWall.V0 : mergeCand.candWall.V1);
        LevelVertex connVert = this.GetByID<LevelVertex>(connPointId);
        if (connVert == null)
          return;
        PointD connPoint = connVert.Point;

        // new wall for the room
        Wall mergedWall = mergeInfo.modWall.CloneWithNewIDs<Wall>(null);
        replaceWalls.Add(mergedWall.ID);

        //Fix initial wallshorter
        mergeInfo.modWall.ShortenFromEnd1(mergedWall, connPoint);

        //Fix v0 to have the right wall.
        SktID v0id = mergeInfo.modWall.V0;
        LevelVertex vert0 = this.GetByID<LevelVertex>(v0id);
        if (vert0 == null)
          return;
        // Vertex 0 now references the clone instead of the moving wall, and the candidate's end
        // vertex also gains the clone, so the clone is joined at both ends.
        vert0.ReplaceWallID(mergeInfo.modWall.ID, mergedWall.ID);
        connVert.AddWallID(mergedWall.ID);

        mergedWall.SetVertexID(1, connVert.ID);

        mergedWall.MoveUnder(this);
        mergedWall.CleanupOpenings();

        mergedWall.CopySectorsFrom(mergeInfo.modWall);

        mergedWall.UpdateRefPts();
        mergedWall.CleanupAttachedObjects();
        mergeInfo.replaceWallID = mergedWall.ID;
      }
      else if (mergeInfo.e0IntersectT.EQ0_1())  // both walls end point intersection
      {
        mergeCand = mergeInfo.candidates[0];
        if (mergeCand == null)
          return;

        // End-point hit: if the moving wall has a room, the candidate overlaps it, and end 1 is
        // not on the same wall, the candidate takes the moving wall's room, height, openings,
        // sectors and objects.
        if (!modWallIsFree)
        {
          // Side 1 is used when the candidate's Room1 is empty or already this room; otherwise
          // side 0 is used.
          int modRoomIndex = 0;
          if ((mergeCand.candWall.Room1.IsNone() == true) || mergeCand.candWall.Room1 == pModRoom.ID)
            modRoomIndex = 1;

          if (((mergeInfo.e1IntersectID.IsNone() == true) || mergeInfo.e1IntersectID != mergeInfo.e0IntersectID) &&
              ValidateOverlap(mergeInfo.modWall, mergeCand.candWall))
          {
            bool wallCandIsLonelyFreeStanding = mergeCand.candWall.IsFreeStanding();

            mergeCand.candWall.SetRoomID(modRoomIndex, pModRoom.ID);
            mergeCand.candWall.SetSurfaceHeightByID(modRoom, mergeInfo.modWall.GetSurfaceHeightByID(modRoom));

            if (wallCandIsLonelyFreeStanding || mergeInfo.modWall.IsFreeStanding())
            {
              mergeCand.candWall.SetRoomID(0, (SktID)0);
              mergeCand.candWall.SetRoomID(1, (SktID)0);
            }
            mergeCand.candWall.CopyOpeningsFrom(mergeInfo.modWall);
            mergeCand.candWall.CopySectorsFrom(mergeInfo.modWall);
            mergeCand.candWall.CopyObjectsFrom(mergeInfo.modWall);

            mergeInfo.replaceWallID = mergeCand.candWall.ID;
          }
        }

        // connected at end points

        SktID connVertexId = mergeCand.candWall.GetVertexID(SktMath.RoundDoubleToInt(mergeInfo.e0IntersectT));  
        // The candidate vertex comes from rounding e0IntersectT, so t 0 gives vertex 0 and t 1
        // gives vertex 1.
        LevelVertex connVert = this.GetByID<LevelVertex>(connVertexId);
        if (connVert == null)
          return;

        //Fix intersect end connection 1
        SktID modVert0Id = mergeInfo.modWall.V0;  
        RemoveModWall(mergeInfo, connVertexId, connVert, modVert0Id); 

        // The candidate is listed as a replacement when end 1 meets a different wall, or when end
        // 1 also hits at a wall end and the candidate is not yet listed.
        if ((!replaceWalls.Contains(mergeCand.candID) &&
             (mergeInfo.e1IntersectT.EQ0() || mergeInfo.e1IntersectT.EQ1())) ||
            mergeInfo.e1IntersectID != mergeInfo.e0IntersectID)
          replaceWalls.Add(mergeCand.candID);
      }
      else // point in the middle
      {
        // disconnect

        SktID modVertId = mergeInfo.modWall.V0;
        // Middle hit: the moving wall is detached from vertex 0 and the intersect wall is broken
        // at e0Intersect onto that vertex. If the break fails, the link is restored and nothing
        // else changes.
        LevelVertex modVert = this.GetByID<LevelVertex>(modVertId);
        if (modVert == null)
          return;
        modVert.RemoveWallID(mergeInfo.modWall.ID);
        WallBreakPrim wallBP = new WallBreakPrim();
        bool success = this.BreakWall(wallBP, mergeInfo.e0IntersectID, mergeInfo.e0Intersect, false, modVert);

        if (!success)
        {
          modVert.AddWallID(mergeInfo.modWall.ID);
          return;
        }

        // The moving wall is fetched again by ID after the break. If it is missing, the pass stops
        // before the ID lists are updated.
        if (!this.RelinkModWall(mergeInfo))
          return;

        // The broken wall is reported for removal, and its pieces 0 and 4 are reported as
        // replacements.
        if (pRemoveIDs != null)
          pRemoveIDs.AppendUnique(mergeInfo.e0IntersectID);

        if (pReplaceIDs != null)
        {
          pReplaceIDs.AppendUnique(wallBP.GetWall(0).ID);
          pReplaceIDs.AppendUnique(wallBP.GetWall(4).ID);
        }

        mergeCand = mergeInfo.candidates[0];

        SktID sharedWallId;
        Wall sharedWall;
        // Piece 4 becomes the shared wall when e0T is below e1T, otherwise piece 0; for example,
        // e0T 0.3 and e1T 0.8 pick piece 4.
        if (mergeCand.e0T < mergeCand.e1T)
        {
          sharedWall = wallBP.GetWall(4);
          sharedWallId = sharedWall.ID;
        }
        else
        {
          sharedWall = wallBP.GetWall(0);
          sharedWallId = sharedWall.ID;
        }

        UpdateNewSharedWall(mergeInfo, sharedWall, modRoom);

        replaceWalls.Add(sharedWallId);
        removeFirstCand = true;
      }
    }

    /// <summary>
    /// Reloads mergeInfo.modWall from its ID and returns false when the level no longer holds it,
    /// leaving the field null.
    /// </summary>
    private bool RelinkModWall(MergeInfo mergeInfo)
    {
      SktID mwId = mergeInfo.modWall.ID;
      mergeInfo.modWall = this.GetByID<Wall>(mwId);
      if (mergeInfo.modWall == null)
        return false;
      return true;
    }

    /// <summary>
    /// Walks the candidates in order and bridges gaps: when a candidate's near end differs from the
    /// previous candidate's far end, a clone of the moving wall spans the two vertices. Candidates
    /// lying fully inside take over the moving wall's room and attributes.
    /// </summary>
    private void MergeWallMiddleWalls(MergeInfo mergeInfo, SktIDs replaceWalls, SktID modRoom)
    {
      SktID prevPointId = (SktID)0;
      int numCands = mergeInfo.candidates.Count;
      for (int i = 0; i < numCands; i++)
      {
        MergeCandidate mergeCand = mergeInfo.candidates[i];

        SktID connPointId = (SktMathExt.LT(mergeCand.e0T, mergeCand.e1T) ? mergeCand.candWall.V0 : mergeCand.candWall.V1);
        // prevPointId starts at 0, so the first candidate never creates a gap wall. A previous far
        // end B and a next near end C produce a wall B–C, while the same vertex twice produces
        // none.
        if ((prevPointId.IsValid()) && (connPointId != prevPointId))
        {
          LevelVertex connVert = this.GetByID<LevelVertex>(prevPointId);
          LevelVertex connPointVertex = this.GetByID<LevelVertex>(connPointId);
          // A missing vertex skips the candidate before prevPointId is updated, so the next gap is
          // measured from the older vertex.
          if (connPointVertex == null || connVert == null)
            continue;

          // The clipped copy is recorded as a replacement and receives the vertices and geometry
          // of the gap.
          Wall mergedWall = mergeInfo.modWall.CloneWithNewIDs<Wall>(null);
          replaceWalls.Add(mergedWall.ID);
          PointD connPointCand = connVert.Point;
          PointD connPoint = connPointVertex.Point;

          Wall shorterMergedWall = mergedWall;
          // Both ends of the clone are trimmed: end 1 to the current near point and end 0 to the
          // previous far point.
          mergeInfo.modWall.ShortenFromEnd1(shorterMergedWall, connPoint);
          mergeInfo.modWall.ShortenFromEnd0(shorterMergedWall, connPointCand);

          connVert.AddWallID(shorterMergedWall.ID);
          connPointVertex.AddWallID(shorterMergedWall.ID);

          shorterMergedWall.SetVertexIDs(connVert.ID, connPointVertex.ID);
          shorterMergedWall.MoveUnder(this);
          shorterMergedWall.UpdateOpenings();
          shorterMergedWall.CopySectorsFrom(mergeInfo.modWall);
          shorterMergedWall.CopyObjectsFrom(mergeInfo.modWall);
        }

        // The far end is the vertex opposite the one chosen as the near end above.
        prevPointId = (SktMathExt.LT(mergeCand.e0T, mergeCand.e1T) ? mergeCand.candWall.V1 : mergeCand.candWall.V0);
        // Both t values must be strictly above 0 and below 1; for example, 0.2 and 0.6 qualify,
        // while 0 and 0.6 do not.
        if (mergeCand.e0T.GT0() && !mergeCand.e0T.GE1() && mergeCand.e1T.GT0() && !mergeCand.e1T.GE1())
        {
          // The room goes into Room0 when that side is empty; otherwise it goes into Room1,
          // overwriting whatever Room1 held.
          int modId = mergeCand.candWall.Room0.IsNone() ? 0 : 1;
          mergeCand.candWall.SetRoomID(modId, modRoom);
          mergeCand.candWall.SetSurfaceHeightByID(modRoom, mergeInfo.modWall.GetSurfaceHeightByID(modRoom));

          mergeCand.candWall.CopyOpeningsFrom(mergeInfo.modWall);
          mergeCand.candWall.CopySectorsFrom(mergeInfo.modWall);
          mergeCand.candWall.CopyObjectsFrom(mergeInfo.modWall);
          replaceWalls.Add(mergeCand.candWall.ID);
        }
      }
    }
    #endregion
  }
}  
