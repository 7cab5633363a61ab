using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Sketch.Data.Res;
using System.Threading;
using System.Linq;

namespace Sketch.Busi
{
  public partial class Level : Group, IHasGroup, ICanHostShape, IHasPolygon
  {
    /// <summary>
    /// Handles the end-1 side of a merge in one of three cases: the modifying wall runs past the
    /// last candidate, it ends exactly on a candidate vertex, or it ends partway along a candidate
    /// and that candidate must be broken. removeLastCand is set only in the break case.
    /// </summary>
    private void MergeWallEnd1(MergeInfo mergeInfo, SktIDs pRemoveIDs, SktIDs pReplaceIDs, SktIDs replaceWalls,
      Room pModRoom, SktID modRoom, bool modWallIsFree, out bool removeLastCand)
    {
      removeLastCand = false;

      MergeCandidate cand;
      if (mergeInfo.e1IntersectID.IsNone())
      {
        //
        // If e1IntersectID is NONE, then the wall's modWall's end extends beyond the end of 
        // the merge candidate.  Extend the candidate and recursively try to merge this final candidate
        // with the modifyWall's end vertex.  In this case, we actually want the last candidate.
        //
        cand = mergeInfo.candidates[mergeInfo.candidates.Count - 1];
        // The last candidate is the one nearest end 1, so it is the one extended past.
        if (cand == null)
          return;
        // Takes the candidate endpoint that lies further along the direction of travel: V1 when
        // e0T < e1T, otherwise V0. The leftover piece of the modifying wall starts at this vertex.
        var mergeReferenceVertID = cand.e0T.LT(cand.e1T) ? cand.candWall.V1 : cand.candWall.V0;
        var mergeReferenceVert = GetByID<LevelVertex>(mergeReferenceVertID);
        if (mergeReferenceVert == null)
          return;
        var p = mergeReferenceVert.Point;
        // The clone becomes the overhanging remainder beyond the candidate, while the original
        // modifying wall is shortened to the overlap.
        var splitWall = mergeInfo.modWall.CloneWithNewIDs<Wall>(null);
        replaceWalls.Add(splitWall.ID);

        if (pReplaceIDs != null)
          pReplaceIDs.AppendUnique(splitWall.ID);

        // Shortening moves end 1 of the modifying wall onto p; the split wall takes over the old
        // V1, so that vertex must be relinked next.
        mergeInfo.modWall.ShortenFromEnd0(splitWall, p);
        var modWallV1 = mergeInfo.modWall.V1;
        var vert = GetByID<LevelVertex>(modWallV1);
        if (vert == null)
          return;
        // The old end-1 vertex now belongs to the split wall, not to the modifying wall.
        vert.ReplaceWallID(mergeInfo.modWall.ID, splitWall.ID);
        mergeReferenceVert.AddWallID(splitWall.ID);
        splitWall.SetVertexID(0, mergeReferenceVert.ID);
        // The split wall gets its openings, sectors and reference points only after it is
        // reparented and attached to both vertices, because these steps depend on its final
        // geometry.
        splitWall.MoveUnder(this);
        splitWall.CleanupOpenings();
        splitWall.CopySectorsFrom(mergeInfo.modWall);
        splitWall.UpdateRefPts();
        splitWall.CleanupAttachedObjects();
        mergeInfo.replaceWallID = splitWall.ID;
        // DONT delete the original modifyWall yet until its completely finished merging
        // and no other candidate walls might want to merge with it like the last candidate.
      }
      else
      {
        // EQ0_1 means the intersect parameter is at 0 or 1, so end 1 sits on a candidate endpoint
        // and no break is needed.
        if (mergeInfo.e1IntersectT.EQ0_1())
        {
          //
          // If e1IntersectT == 0, then the wall modifyWall's end vertex is one of the candidate's endpoints.
          // Because we knew e1IntersectT == 0 earlier if the modifyWall was a shape, we would have known
          // that either the modifyWall's other endpoint was the same as the candidates e1 endpoint, or extended
          // beyond the candidate endpoint to the candidate's other endpoint which we are testing now.
          //
          // Figure out if the last or first candidate is the proper end for replacing.
          cand = mergeInfo.candidates[mergeInfo.candidates.Count - 1];
          // Room links are transferred only when the modifying wall bounds a room. A free wall
          // just relinks its vertex below.
          if (modWallIsFree == false)
          {
            int roomEndIndex = 0;
            // Uses side 1 when it is empty or already holds this room; otherwise the room goes on
            // side 0. This keeps an existing neighbour room on the other side.
            if (cand.candWall.Room1.IsNone() || cand.candWall.Room1 == pModRoom.ID)
              roomEndIndex = 1;
            // if e0 == e1, we are only touching the end and dont need to do a merge
            // also, if the modWall endpoint is touching another end point of the candidate
            // that is on top of it (same direction) then
            if ((mergeInfo.e0IntersectID == mergeInfo.e1IntersectID && mergeInfo.e0IntersectT.EQ0_1())
              || ((mergeInfo.e0IntersectID.IsNone() || mergeInfo.e0IntersectID != mergeInfo.e1IntersectID) &&
                          ValidateOverlap(mergeInfo.modWall, cand.candWall)))
            {
              var oldFreeStanding = cand.candWall.IsFreeStanding();

              cand.candWall.SetRoomID(roomEndIndex, pModRoom.ID);
              cand.candWall.SetSurfaceHeightByID(modRoom, mergeInfo.modWall.GetSurfaceHeightByID(modRoom));
              // A free-standing wall cannot border rooms, so if either wall was free-standing both
              // sides are cleared even after the assignment above.
              if (oldFreeStanding || mergeInfo.modWall.IsFreeStanding())
              {
                cand.candWall.SetRoomID(0, SktID.None);
                cand.candWall.SetRoomID(1, SktID.None);
              }
              cand.candWall.Dirty = true;
              // copy modWall's openings over the new walls created within the split methods
              cand.candWall.CopyOpeningsFrom(mergeInfo.modWall);
              cand.candWall.CopySectorsFrom(mergeInfo.modWall);
              cand.candWall.CopyObjectsFrom(mergeInfo.modWall);
              cand.candWall.CopyItemsFrom(mergeInfo.modWall);

              mergeInfo.replaceWallID = cand.candWall.ID;

              // DONT delete the original modifyWall yet until its completely finished merging
              // and no other candidate walls might want to merge with it like the last candidate.
            }
          }
          // Rounding e1IntersectT, which is 0 or 1 here, gives the candidate end index the
          // modifying wall touches.
          var candIndexT = SktMath.RoundDoubleToInt(mergeInfo.e1IntersectT);
          var candVertexID = cand.candWall.GetVertexID(candIndexT);
          var candVert = GetByID<LevelVertex>(candVertexID);
          if (candVert == null)
            return;
          var modWallV1 = mergeInfo.modWall.V1;
          // Moves the walls attached at the modifying wall's V1 onto the candidate vertex, so the
          // modifying wall's end vertex disappears.
          RemoveModWall(mergeInfo, candVertexID, candVert, modWallV1);
          // if were not in the list already (e0T != 0), or if e0 != e1, we do the merge and add If its in the list already, and if 
          // cand was a vertex intersect too, dont save it again
          if ((replaceWalls.Contains(cand.candID) == false && mergeInfo.e0IntersectT.EQ0_1())
            || mergeInfo.e0IntersectID != mergeInfo.e1IntersectID)
            replaceWalls.Add(cand.candID);
        }
        else
        {
          //
          // The modifyWall's vertex is touching the edge of the candidate wall and we need to break the
          // candidate wall into two pieces.
          //
          var vertexIndex = mergeInfo.modWall.V1;
          var vert = GetByID<LevelVertex>(vertexIndex);
          if (vert == null)
            return;

          // The vertex must be detached before BreakWall, because the break links this vertex into
          // the new pieces. On failure the link is restored so the graph stays consistent.
          vert.RemoveWallID(mergeInfo.modWall.ID);

          var breakPrim = new WallBreakPrim();
          if (!BreakWall(breakPrim, mergeInfo.e1IntersectID, mergeInfo.e1Intersect, false, vert))
          {
            vert.AddWallID(mergeInfo.modWall.ID);
            return;
          }
          if (RelinkModWall(mergeInfo) == false)
            return;


          if (pRemoveIDs != null)
            pRemoveIDs.AppendUnique(mergeInfo.e1IntersectID);
          if (pReplaceIDs != null)
          {
            // Break slots 0 and 4 hold the two halves of the broken candidate, and together they
            // replace the original, whose ID is recorded as removed.
            pReplaceIDs.AppendUnique(breakPrim.GetWall(0).ID);
            pReplaceIDs.AppendUnique(breakPrim.GetWall(4).ID);
          }

          // Update only one of the new walls to merge with mergeInfo.modWall.
          var link = mergeInfo.candidates[mergeInfo.candidates.Count - 1];
          // Picks the half that lies under the modifying wall: slot 0 when the last candidate runs
          // forward (e0T < e1T), otherwise slot 4.
          var candLink = link.e0T < link.e1T ? 0 : 4;
          var finalMerge = breakPrim.GetWall(candLink);
          if (finalMerge != null)
          {
            var candID = finalMerge.ID;
            UpdateNewSharedWall(mergeInfo, finalMerge, modRoom);
            replaceWalls.Add(candID);

            removeLastCand = true;
          }
        }
      }

    }

    /// <summary>
    /// Makes a newly split wall the shared boundary for modRoom. It takes the empty room side (side
    /// 0 if it is free), the surface height, and the modifying wall's openings, sectors and
    /// objects, then becomes the replacement wall.
    /// </summary>
    private static void UpdateNewSharedWall(MergeInfo mergeInfo, Wall pNewSharedWall, SktID modRoom)
    {
      var oldFreeStanding = pNewSharedWall.IsFreeStanding();
      pNewSharedWall.SetRoomID(pNewSharedWall.Room0.IsNone() ? 0 : 1, modRoom);
      pNewSharedWall.SetSurfaceHeightByID(modRoom, mergeInfo.modWall.GetSurfaceHeightByID(modRoom));
      if (oldFreeStanding || mergeInfo.modWall.IsFreeStanding())
      {
        pNewSharedWall.SetRoomID(0, SktID.None);
        pNewSharedWall.SetRoomID(1, SktID.None);
      }
      // copy modWall's openings over the new walls created within the split methods
      pNewSharedWall.CopyOpeningsFrom(mergeInfo.modWall);
      pNewSharedWall.CopySectorsFrom(mergeInfo.modWall);
      pNewSharedWall.CopyObjectsFrom(mergeInfo.modWall);

      // DONT delete the original modifyWall until a FinishMerge at the end.
      mergeInfo.replaceWallID = pNewSharedWall.ID;
    }

    /// <summary>
    /// Folds the modifying wall's end vertex into an existing candidate vertex. When the two are
    /// the same vertex, only the modifying wall's link is dropped.
    /// </summary>
    private void RemoveModWall(MergeInfo mergeInfo, SktID existVertexID, LevelVertex pExistVertex, SktID modVertexID)
    {
      var modVert = GetByID<LevelVertex>(modVertexID);
      if (modVert == null)
        return;
      RemoveSmallWall(modVert, pExistVertex);
      if (modVertexID != existVertexID)
      {
        // The vertex object is deleted from the level, but the loop still reads its wall list from
        // the local reference.
        DeleteByID(modVertexID);
        var n = modVert.Count;
        for (var k = 0; k < n; k++)
        {
          var otherEndWallID = modVert.GetWallID(k);
          if (otherEndWallID != mergeInfo.modWall.ID)
            pExistVertex.AddWallID(otherEndWallID);
          var otherEndWall = GetByID<Wall>(otherEndWallID);
          // An unresolved wall ID stops the whole relink, so any walls later in the list keep
          // pointing at the deleted vertex.
          if (otherEndWall == null)
            return;
          // we just moved the other connecting walls over to the replacement vertex on this candidate.
          otherEndWall.ReplaceVertexID(modVert.ID, pExistVertex.ID);
          otherEndWall.Dirty = true;
        }
      }
      else
      {
        pExistVertex.RemoveWallID(mergeInfo.modWall.ID);
      }
    }

    /// <summary>
    /// Finalizes a merge. The owning room swaps the modifying wall for the replacement list, and
    /// then the modifying wall is deleted. Deletion is deferred to this point so that earlier
    /// candidate steps can still read the modifying wall.
    /// </summary>
    private void FinishMerge(MergeInfo mergeInfo, bool removeLast, bool removeFirst, bool reverseModRoom,
      SktIDs replaceWalls)
    {
      SktID roomID;
      bool noRoom = false;
      roomID = mergeInfo.modWall.Room0;
      // Uses Room0 and falls back to Room1. With no room on either side, only the deletion is
      // done.
      if (roomID.IsNone())
      {
        roomID = mergeInfo.modWall.Room1;
        noRoom = roomID.IsNone();
      }
      if (noRoom == false)
      {
        var room = GetByID<Room>(roomID);
        if (room == null)
          return;
        // The replacement list is reversed in place, which also changes the caller's replaceWalls
        // order.
        if (reverseModRoom)
          replaceWalls.Reverse();

        room.ReplaceWallID(mergeInfo.modWall.ID, replaceWalls);
      }
      DeleteByID(mergeInfo.modWall.ID);
      Wall firstRemove = null;
      if (removeFirst)
        firstRemove = mergeInfo.candidates[0].candWall;
      Wall lastRemove = null;
      if (removeLast)
        lastRemove = mergeInfo.candidates[mergeInfo.candidates.Count - 1].candWall;
    }

    /// <summary>
    /// Re-runs merging on walls produced by a merge so they can join further overlapping walls.
    /// Depth is capped at kMaxRMStack, so at most three levels run (0 through 2).
    /// </summary>
    private void RecursivelyMergeNewlyCreatedWalls(MergeInfo mergeInfo, SktIDs replaceWalls, int recursiveDepth)
    {
      const int kMaxRMStack = 2;
      if (recursiveDepth > kMaxRMStack || mergeInfo == null || replaceWalls == null || replaceWalls.Count < 1)
        return;

      var newMergedWalls = new SktIDs();
      // This list receives removal IDs from the nested merges and is then discarded.
      var foo = new SktIDs();

      // Save away all the walls before recursively merging them so 
      // that the walls added during the merging dont get included.
      var allWalls = new Walls(GetWalls(true));

      // iterate over all of the new walls just created to
      // see if they should also be merged with other walls
      var n = replaceWalls.Count;
      for (var k = 0; k < n; k++)
      {
        var id = replaceWalls[k];
        if (mergeInfo.modWall != null && id == mergeInfo.modWall.ID)
          continue;
        var wall = GetByID<Wall>(id);
        if (wall == null)
          continue;
        var mi = new MergeInfo { modWall = wall };
        mi.candContainerID = wall.ID;
        mi.mergeGridSize = mergeInfo.mergeGridSize;
        // Flag bit 1 is set on every MergeInfo built for candidate searches in this file.
        mi.flags |= 1u;
        var offset = PointD.Origin;
        if (GetWallMergeCandidates(allWalls, mi, ref offset, null, true) == false)
          continue;
        MergeWalls(mi, foo, newMergedWalls, recursiveDepth + 1);
      }

      // dont add these new merged walls until after the recursive loop is finished
      replaceWalls.AddRange(newMergedWalls);
    }

    /// <summary>
    /// Positions pasted room content. It first snaps the paste anchor to a nearby level vertex. If
    /// flag 1 is on and a snap was found, it rescales rectangular rooms to match the walls they
    /// hit; otherwise it falls back to offset-based merging.
    /// </summary>
    public void GetWallMergeCandidatesRmPaste(Paste pastePrim, View activeView)
    {
      var destModLevelId = pastePrim.GetDestObjectID();
      var tempDoc = pastePrim.PasteDoc;// getcoc copy is saved here.
      var docAnchorId = tempDoc.GetPasteInfo().GetAnchorID();
      // copy may be one wall and its two endpoints, it needs an anchor to hold the vertices
      var docAnchor = pastePrim.PasteDoc.GetByID<LevelVertex>(docAnchorId);
      if (docAnchor == null)
        return;
      var destLevel = docAnchor.GetLevel();
      double mergeGridSize = 0;
      if (DocPrefs.MergeSnap) mergeGridSize = DocPrefs.MergeSnapDist;
      // look for vert in pasted content that is close to a vert in the doc
      var vertSnapCandFound = false;
      var levelModified = false;
      var vector = PointD.Origin;
      var snapVert = FindSnapVert(docAnchor, destLevel, out vector, mergeGridSize, pastePrim);
      if (snapVert != null)
      {
        var trans = new Transform();
        trans.Translate(vector);
        // The whole paste document is translated, so every later search sees the pasted geometry
        // already snapped.
        tempDoc.Transform(trans);
        vertSnapCandFound = true;
      }

      // Without a vertex snap, or with paste flag 1 off, the nearest-offset strategy is used
      // instead.
      if ((vertSnapCandFound == false || !pastePrim.GetPasteFlags().IsFlagOn(1u)))
      {
        GetWallMergeCandidatesNormalRmPaste(pastePrim, vertSnapCandFound, destLevel, activeView);
        return;
      }

      var filter = new TypeIDs(new[] { TypeID.Wall, TypeID.StaircaseWall, TypeID.RailingWall });
      var targetWalls = new Walls(this.ChildrenOfExactTypes<Wall>(filter));
      //
      // If we find snap candidates, here we detect if one of the new intializing walls intersect with
      // an equal angle or 90 angle wall in the doc that already exist in the doc, and scale the new walls
      // to match the length of that existing counterpart in the doc.
      //
      docAnchor = pastePrim._pSnapVert;
      var docWallID = docAnchor.GetWallID(0);
      var docWall = tempDoc.GetByID<Wall>(docWallID);
      if (docWall == null)
        return;
      var mi0 = new MergeInfo();
      mi0.modWall = docWall;
      mi0.candContainerID = destModLevelId;
      mi0.mergeGridSize = mergeGridSize;
      mi0.flags |= 1u;
      var identity = new Transform(); identity.Identity();
      var modifyWallOffset = PointD.Origin;
      var foundMI0 =
        GetWallMergeCandidates(targetWalls, mi0, ref modifyWallOffset, null, true);
      if (foundMI0)
      {
        // A candidate found only after nudging by more than 0.01 does not count as a direct hit,
        // so no merge or scale is based on it.
        if (!modifyWallOffset.X.EQ0(.01) || !modifyWallOffset.Y.EQ0(.01))
          foundMI0 = false;
      }
      var vertexMatchedRect = foundMI0;
      // A hit counts as a corner match only when one of its intersected walls meets the snap
      // vertex.
      if (foundMI0 && !snapVert.ContainsWall(mi0.e0IntersectID) && !snapVert.ContainsWall(mi0.e1IntersectID))
        vertexMatchedRect = false;

      var mi1 = new MergeInfo();
      docWallID = docAnchor.GetWallID(1);
      docWall = tempDoc.GetByID<Wall>(docWallID);
      if (docWall == null)
        return;
      mi1.modWall = docWall;
      mi1.candContainerID = destModLevelId;
      mi1.mergeGridSize = mergeGridSize;
      mi1.flags |= 1u;
      modifyWallOffset = PointD.Origin;
      var foundMI1 =
        GetWallMergeCandidates(targetWalls, mi1, ref modifyWallOffset, null, true);
      if (foundMI1)
      {
        if (!modifyWallOffset.X.EQ0(.01) || !modifyWallOffset.Y.EQ0(.01))
          foundMI1 = false;
      }
      var vertexMatchedMI1 = foundMI1;
      if (foundMI1 && !snapVert.ContainsWall(mi1.e0IntersectID) && !snapVert.ContainsWall(mi1.e1IntersectID))
        vertexMatchedMI1 = false;

      // we encounter a scaling operation when rooms are being pasted the first time
      // in the TakeoffManagement class implicitely via TestPaste, so only allow procedural modification
      // of room rectangles when we detect that a room is being pasted since otherwise
      // the basic copy paste will already work fine.
      if (!pastePrim.GetPasteFlags().IsFlagOn(2u))
      {
        var scale = PointD.Scale;
        if (vertexMatchedRect)
        {
          if (RectRoomScale(mi0, docAnchor.ID, ref scale))
            levelModified = true;
        }
        if (vertexMatchedMI1)
        {
          if (RectRoomScale(mi1, docAnchor.ID, ref scale))
            levelModified = true;
        }
        if (levelModified)
        {
          // if both new wall candidates are in a box shape, do a 1D procedural length adjust,
          // otherwise, adjust the widths as well.
          if ((vertexMatchedRect && !vertexMatchedMI1) || !vertexMatchedRect)
          {
            if (scale.X.EQ1())
              scale = new PointD(scale.Y, scale.Y, scale.Z);
            else
              scale = new PointD(scale.X, scale.X, scale.Z);
          }
          var transform1 = new Transform();
          var pt4 = docAnchor.Point;
          // Scaling happens about the anchor point, so the snapped corner stays fixed.
          transform1.Translate(-pt4);
          transform1.Scale(scale);
          transform1.Translate(pt4);
          pastePrim.PasteDoc.Transform(transform1);

          // After scaling, the earlier hits refer to old geometry, so both are discarded and not
          // queued as merges.
          mi0.RemoveAllCandidates();
          mi0.modWall = null;
          foundMI0 = false;
          mi1.RemoveAllCandidates();
          mi1.modWall = null;
          foundMI1 = false;
        }
      }
      if (foundMI0)
        pastePrim.AddMerge(mi0);
      if (foundMI1)
        pastePrim.AddMerge(mi1);

      var mi2 = new MergeInfo();
      var modWallOffset = PointD.Origin;
      foreach (Wall wall in destLevel.ChildrenOfExactTypes<Wall>(filter))
      {
        // dont consider walls that we might be using for the pasting process
        var id = wall.ID;
        // The two corner walls are skipped only when both were set; after a rescale both are null,
        // so no wall is skipped.
        if (mi0.modWall != null && mi1.modWall != null &&
          (id == mi0.modWall.ID || id == mi1.modWall.ID))
          continue;
        mi2.modWall = wall;
        mi2.candContainerID = destModLevelId;
        mi2.mergeGridSize = mergeGridSize;
        mi2.flags |= 1u;
        if (GetWallMergeCandidates(targetWalls, mi2, ref modWallOffset, null, true))
        {
          if (modWallOffset.X.EQ0() && modWallOffset.Y.EQ0())
          {
            pastePrim.AddMerge(mi2);
            // A fresh MergeInfo is started only after one is queued, because the queued instance
            // is kept by pastePrim.
            mi2 = new MergeInfo();
          }
        }
      }
    }

    /// <summary>
    /// Computes the axis scale that makes the modifying wall's length equal to the matched end
    /// candidate's length, then rewrites the MergeInfo into a single endpoint-touch merge on that
    /// candidate. Returns false for walls that only touch at endpoints.
    /// </summary>
    static bool RectRoomScale(MergeInfo pMI, SktID anchorID, ref PointD scale)
    {
      bool isEnd0Candidate;
      double chim;
      if (pMI.modWall.V0 == anchorID)
      {
        chim = pMI.e1IntersectT;
        isEnd0Candidate = true;
      }
      else
      {
        chim = pMI.e0IntersectT;
        isEnd0Candidate = false;
      }

      // check if walls are really touching or hooked at end points
      if (chim.EQ0_1() && pMI.e0IntersectID == pMI.e1IntersectID)
        return false;

      var modWallLine0 = pMI.modWall.GetBaseLineEndPoint(0);
      var modWallLine1 = pMI.modWall.GetBaseLineEndPoint(1);

      var modIsWall0 = false;
      // A wall counts as horizontal when its X extent exceeds its Y extent, and only that axis is
      // scaled. For example, a mod wall with X extent 100 against a candidate with X extent 120
      // gives X = 1.2.
      if (Math.Abs(modWallLine0.X - modWallLine1.X) > Math.Abs(modWallLine0.Y - modWallLine1.Y))
        modIsWall0 = true;

      MergeCandidate cand;
      int candindex;
      if (isEnd0Candidate)
      {
        candindex = 0;
        cand = pMI.candidates[candindex];
      }
      else
      {
        candindex = pMI.candidates.Count - 1;
        cand = pMI.candidates[candindex];
      }
      if (cand == null || cand.candWall == null)
        return false;

      // only allow the first or last candidate as this is only used in RM paste (could merge more than 2 candidates if used through wall drags.)
      pMI.candidates.RemoveAt(candindex);

      var candWallLine0 = cand.candWall.GetBaseLineEndPoint(0);
      var candWallLine1 = cand.candWall.GetBaseLineEndPoint(1);

      if (modIsWall0)
      {
        // The equality guard avoids dividing by zero for a wall with no extent on the chosen axis.
        if (modWallLine0.X != modWallLine1.X)
        {
          var amt = Math.Abs(candWallLine0.X - candWallLine1.X) / Math.Abs(modWallLine0.X - modWallLine1.X);
          scale = new PointD(amt, scale.Y, scale.Z);
        }
      }
      else
      {
        if (modWallLine0.Y != modWallLine1.Y)
        {
          var amt = Math.Abs(candWallLine0.Y - candWallLine1.Y) / Math.Abs(modWallLine0.Y - modWallLine1.Y);
          scale = new PointD(scale.X, amt, scale.Z);
        }
      }

      // avoid any more merging performed, since BuildMergeInfo works again later.
      pMI.candidates.Clear();

      // based on the endpoitn that starts the anchored intersect, make sure it it at 0 or 1
      // so that the merge code below operates.
      pMI.e0IntersectID = pMI.e1IntersectID = cand.candID;
      if (isEnd0Candidate)
      {
        pMI.e1IntersectT = pMI.e0IntersectT.EQ0() ? 1d : 0;
      }
      else
      {
        pMI.e0IntersectT = pMI.e1IntersectT.EQ0() ? 1d : 0;
      }
      pMI.candidates.Add(cand);

      return true;


    }

    /// <summary>
    /// A vertex snaps only when it lies within max(merge grid, maximum wall thickness), and some
    /// wall pair at the two vertices is parallel or antiparallel with a distance below the larger
    /// thickness. Any unresolved wall ID rejects the snap.
    /// </summary>
    private bool IsVertSnapCandidate(LevelVertex childVert, LevelVertex modVert, Level modLevel,
      out double distSquared, double mergeGridSize)
    {
      distSquared = 0.0;
      var modWallMergeLimit = mergeGridSize;
      if (modWallMergeLimit < DimDefs.MaxWallThickness)
        modWallMergeLimit = DimDefs.MaxWallThickness;

      var modWallVertPtsD = modVert.Point;
      var candVertPtsD = childVert.Point;

      // quick test, all geometry will have to be near the doc geometry
      var distCandAndModSquared = modWallVertPtsD.DistanceSquared(candVertPtsD);
      var distCandAndMod = Math.Sqrt(distCandAndModSquared);
      if (distCandAndMod > modWallMergeLimit)
        return false;

      double leastAngDistSquared = double.MaxValue;
      var x = false;
      var candNormal = PointD.Origin;
      var candThickness = 0.0;

      var n = childVert.Count;
      for (var i = 0; i < n; i++)
      {
        var hWall = childVert.GetWallID(i);
        var candWall = GetByID<Wall>(hWall);
        if (candWall == null)
          return false;

        var m = modVert.Count;
        for (var j = 0; j < m; j++)
        {
          var hWall2 = modVert.GetWallID(j);
          // candNormal is refreshed only on the first mod wall. If that ID is invalid, the
          // previous candidate wall's normal is used, and on the first pass that is the zero
          // normal.
          if (j == 0 && hWall2.IsValid())
          {
            candNormal = candWall.GetNormal();
            candThickness = Math.Max(mergeGridSize, candWall.Thickness);
          }

          var modWall = modLevel.GetByID<Wall>(hWall2);
          if (modWall == null)
            return false;

          var modWallNormal = modWall.GetNormal();
          if (modWallNormal.IsEqualOrOpposite(candNormal))
          {
            var modThickness = Math.Max(candThickness, modWall.Thickness);
            var avgThickDistSquared = modThickness*modThickness;
            if (distCandAndModSquared.LT(avgThickDistSquared) && distCandAndModSquared.LT(leastAngDistSquared))
            {
              leastAngDistSquared = distCandAndModSquared;
              distSquared = distCandAndModSquared;
              x = true;
            }
          }
        }
      }
      return x;
    }

    /// <summary>
    /// Returns the vertex with the smallest qualifying squared distance. vector is the translation
    /// from the anchor to it, and stays at the origin when nothing qualifies.
    /// </summary>
    private LevelVertex FindVertexSnapCandidate(IEnumerable<LevelVertex> verts, LevelVertex anchor,
      Level tempLevel, out PointD vector, double mergeGridSize)
    {
      vector = PointD.Origin;
      var leastAngDistSquared = double.MaxValue;
      LevelVertex cand = null;
      foreach (var vert in verts)
      {
        double distSqr;
        if (IsVertSnapCandidate(vert, anchor, tempLevel, out distSqr, mergeGridSize))
        {
          if (distSqr < leastAngDistSquared)
          {
            cand = vert;
            leastAngDistSquared = distSqr;
          }
        }
      }
      if (cand != null)
        vector = cand.Point - anchor.Point;
      return cand;
    }

    /// <summary>
    /// Finds, across all pasted walls, the merge candidates with the smallest offset. Ties in both
    /// distance and vector (within 0.01) are kept together, and the paste is translated by that
    /// shared vector.
    /// </summary>
    private void GetWallMergeCandidatesNormalRmPaste(Paste pastePrim, bool anchorSnap, Level tempLevel, View activeView)
    {
      if (pastePrim == null || tempLevel == null)
        return;
      var modLevel = pastePrim.GetDestObjectID();
      var vector = PointD.Origin;
      var vectorSmallest = PointD.Origin;
      var distanceSqrSmallest = double.MaxValue;
      var bestMergeInfos = new MergeInfos();
      double mergeGridSize = 0;
      if (DocPrefs.MergeSnap) mergeGridSize = DocPrefs.MergeSnapDist;
      var mi = new MergeInfo();
      var filter = new TypeIDs(new[] { TypeID.Wall, TypeID.StaircaseWall, TypeID.RailingWall });
      var targetWalls = new Walls(this.ChildrenOfExactTypes<Wall>(filter));
      foreach (Wall wallModifier in tempLevel.ChildrenOfExactTypes<Wall>(filter))
      {
        mi.Initialize();
        mi.candContainerID = modLevel;
        mi.mergeGridSize = mergeGridSize;
        mi.flags |= 1u;
        mi.modWall = wallModifier;
        if (GetWallMergeCandidates(targetWalls, mi, ref vector, null, true))
        {
          // DistCmp or EQ admits equal distances, but a tie is merged only when its vector matches
          // the current best. Otherwise it falls through to the strict-less-than replacement
          // below.
          if (SktMath.DistCmp(mi.distanceSquared, distanceSqrSmallest) || mi.distanceSquared.EQ(distanceSqrSmallest))
          {
            if (vector.IsEqual(vectorSmallest, 0.01))
            {
              var newMerge = new MergeInfo();
              newMerge.CopyFrom(mi);
              bestMergeInfos.Add(newMerge);
              continue;
            }
          }
          if (mi.distanceSquared.LT(distanceSqrSmallest))
          {
            bestMergeInfos.Clear();
            distanceSqrSmallest = mi.distanceSquared;
            vectorSmallest = vector;
            var newMerge = new MergeInfo();
            newMerge.CopyFrom(mi);
            bestMergeInfos.Add(newMerge);
          }
        }
      }
      if (pastePrim.PasteFromUnderlay && bestMergeInfos.Count > 0)
      {
        // Underlay pastes accept merges only when no shift is needed.
        if (!vectorSmallest.X.EQ0() || !vectorSmallest.Y.EQ0())
        {
          // continue to allow an alternative snap is available,
          // otherwise, allow the merge candidates since we probably
          // landed on top of one of the walls.
          return;
        }
      }
      if (bestMergeInfos.Count > 0)
      {
        var trans = new Transform();
        trans.Translate(vectorSmallest);
        pastePrim.PasteDoc.Transform(trans);
        if (!anchorSnap)
        {
          // see if anchor vertex match had previously failed (because it was too far)
          // but after the vector snap above, if the anchor point is now close to the doc
          // then change strategies a bit and do the vector snap, then do a anchor snap, then
          // recursively call this function, removing our need to do a SortByDistance that will fix our
          // geometry, but also blow up our articulated walls, so sticking with this now.
          var snapVert = FindSnapVert(null, tempLevel, out vector, mergeGridSize, pastePrim);
          if (snapVert != null)
          {
            var trans2 = new Transform();
            trans2.Translate(vector);
            pastePrim.PasteDoc.Transform(trans2);
            GetWallMergeCandidatesNormalRmPaste(pastePrim, true, tempLevel, activeView);
            return;
          }
        }
        var numMerges = bestMergeInfos.Count;
        for (var index = 0; index < numMerges; index++)
        {
          var newMergeInfo = new MergeInfo();
          newMergeInfo.CopyFrom(bestMergeInfos[index]);
          pastePrim.AddMerge(newMergeInfo);
        }
      }
    }

    /// <summary>
    /// Searches using the given anchor first, and then every pasted vertex. It records the pasted
    /// vertex that snapped in _pSnapVert. Underlay pastes never search; they only record the
    /// anchor.
    /// </summary>
    private LevelVertex FindSnapVert(LevelVertex pAnchor, Level tempLevel, out PointD vector, double snapDist,
      Paste pastePrim)
    {
      vector = PointD.Origin;
      LevelVertex snapVert = null;
      pastePrim._pSnapVert = null;

      IEnumerable<LevelVertex> childVerts = null;
      if (!pastePrim.PasteFromUnderlay && pAnchor != null)
      {
        childVerts = GetVerts();
        snapVert = FindVertexSnapCandidate(childVerts, pAnchor, tempLevel, out vector, snapDist);
      }

      if (snapVert == null && !pastePrim.PasteFromUnderlay)
      {
        if (childVerts == null || !childVerts.Any())
          childVerts = GetVerts();
        foreach (LevelVertex vert in tempLevel.GetVerts())
        {
          snapVert = FindVertexSnapCandidate(childVerts, vert, tempLevel, out vector, snapDist);
          if (snapVert != null)
          {
            pastePrim._pSnapVert = vert;
            break;
          }
        }
      }
      else
      {
        pastePrim._pSnapVert = pAnchor;
      }
      return snapVert;
    }

    /// <summary>
    /// Merges an arced modifying wall into the first candidate. Walls attached at the modifying
    /// wall's ends move to the candidate's matching vertices, the room link and openings transfer,
    /// and then the modifying wall and its orphaned vertices are deleted.
    /// </summary>
    private void MergeArcedWalls(MergeInfo mergeInfo)
    {
      var cand = mergeInfo.candidates[0];
      var modV0 = mergeInfo.modWall.GetVertex(0);
      var modV1 = mergeInfo.modWall.GetVertex(1);
      var candV0 = cand.candWall.GetVertex(0);
      var candV1 = cand.candWall.GetVertex(1);
      var modPt0 = modV0.Point;
      var candPt0 = candV0.Point;
      var candPt1 = candV1.Point;

      var vertsToDelete = new SktIDs();
      for (var j = 0; j < 2; j++)
      {
        var vert = j == 0 ? candPt0 : candPt1;
        var vertex = j == 0 ? candV0 : candV1;
        // A candidate end matches mod V0 by XY distance; otherwise it is assumed to match mod V1.
        var tju3 = vert.IsEqualByDistanceXY(modPt0);
        var modWallIDs = tju3 ? modV0.GetWallIDs() : modV1.GetWallIDs();
        foreach (SktID modWallID in modWallIDs)
        {
          if (modWallID != mergeInfo.modWall.ID)
          {
            // update modwallids
            if (vertex.ContainsWall(modWallID) == false)
              vertex.AddWallID(modWallID);

            // update connecting wallids
            var modWall = GetByID<Wall>(modWallID);
            var modVID = tju3 ? modV0.ID : modV1.ID;
            if (modWall != null && modWall.HasVertexID(modVID) && modVID != vertex.ID)
            {
              modWall.ReplaceVertexID(modVID, vertex.ID);
              vertsToDelete.Add(modVID);
            }
          }
          else
          {
            if (vertex.ContainsWall(mergeInfo.modWall.ID))
              vertex.RemoveWallID(mergeInfo.modWall.ID);
          }
        }
      }

      // copy the roomID from the modwall to the candidate
      var roomID = mergeInfo.modWall.Room0;
      if (roomID.IsNone())
        roomID = mergeInfo.modWall.Room1;
      Room room = null;
      if (roomID.IsValid())
        room = GetByID<Room>(roomID);
      if (room != null)
      {
        var index = 0;
        if (cand.candWall.Room1.IsNone() || cand.candWall.Room1 == room.ID)
          index = 1;
        cand.candWall.SetRoomID(index, room.ID);
        cand.candWall.SetSurfaceHeightByID(roomID, mergeInfo.modWall.GetSurfaceHeightByID(roomID));
        cand.candWall.Dirty = true;
      }
      else
      {
        cand.candWall.SetRoomID(0, SktID.None);
        cand.candWall.SetRoomID(1, SktID.None);
      }
      // copy modWall's openings to the walls created within the split methods
      cand.candWall.CopyOpeningsFrom(mergeInfo.modWall);
      cand.candWall.CopySectorsFrom(mergeInfo.modWall);
      cand.candWall.CopyObjectsFrom(mergeInfo.modWall);
      cand.candWall.CopyItemsFrom(mergeInfo.modWall);

      for (var index = 0; index < 2; index++)
      {
        if (mergeInfo.modWall.GetRoomID(index).IsValid())
          mergeInfo.modWall.GetRoom(index).RemoveWallID(mergeInfo.modWall.ID);
      }
      // Vertices are deleted only after all walls have been relinked, so no lookup inside the loop
      // hits a deleted vertex.
      for (var index = 0; index < vertsToDelete.Count; index++)
        DeleteByID(vertsToDelete[index]);
      DeleteByID(mergeInfo.modWall.ID);
    }

    private static readonly VariableDefs _varDefs = new VariableDefs();
    private static string _lastVarDefLanguage = Thread.CurrentThread.CurrentUICulture.Name;
    private static readonly TypeIDs _typeIDs = InitTypeIDs();
    private static bool batchQuads = true;
    private static double BlocksizeForGroundTextures = 15240d;
    private static double GroundSizeRadiusMultiplierForTextureing = 1d;
    private static bool DoOcclusionTest = true;
    private static double DotThreshholdForImageRectangleGroundTextureing = 0.05;
    private static double OcclusionRatioThreshhold = 0.5;
    private static bool DrawTexturedGround = true;
    private static bool DrawTexturedFloatingCameraRects = true;
    private static bool mergeWallRecursive = false;
  }
}
