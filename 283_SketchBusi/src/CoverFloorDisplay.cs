/*
 * Renders a floor-covering estimate for one level. PrintFlooringOverlay first paints texture
 * images into the cut polygons and returns the material groups. DisplayFlooringCutsInRoom reuses
 * those groups to outline hole and scrap cuts, place letter labels and dimensions, and draw
 * lay-direction arrows. Stair cuts are gathered per staircase and labelled in a separate pass, on
 * synthetic strips or stair treads. Every helper draws through the shared dp.engine, so pen, fill,
 * line width and z-order carry from one call to the next unless a step sets them first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
   /// <summary>
   /// Stateless renderer: all behaviour runs through the methods' parameters and dp.engine, and the
   /// only data it holds is the constants below.
   /// </summary>
   public class CoverFloorDisplay : ICoverFloorDisplay
   {
      /// <summary>
      /// Width of an arrow shaft, in drawing units. CalcArrowPts also builds the head from
      /// multiples of it, so the head spans five shaft widths.
      /// </summary>
      const double ARROW_WIDTH = 381;

      /// <summary>
      /// Length of the arrow shaft from its base point to the start of the head.
      /// </summary>
      const double ARROW_LENGTH = 2540;

      /// <summary>
      /// Extra length of the arrow head beyond the shaft, so the tip sits ARROW_LENGTH +
      /// ARROW_HEAD_LENGTH from the base point.
      /// </summary>
      const double ARROW_HEAD_LENGTH = 889;

      /// <summary>
      /// Fraction of a tread or strip dimension used to shift stair labels off the polygon centre.
      /// </summary>
      const double STAIR_LABEL_OFFSET_PERCENT = 0.2;

      /// <summary>
      /// Displays flooring cuts in a rendering level.  This is hit for carpet and flooring.
      /// </summary>
      public void DisplayFlooringCutsInRoom(Document pDoc, DisplayParams dp, Level pLevel, int drawingLevel, SktID? specificChild, bool carpetDisplayShift,
                                            eFlooringDisplay carpetDisplay, PointD lo, PointD hi)
      {
         // drawingLevel is the base z-order. Labels and arrows are raised to drawingLevel + 1 and
         // then set back, so later polygons stay below them.
         dp.engine.SetZOrder(drawingLevel);

         // When specificChild is set, only cuts whose room ID matches it are drawn. Some loops
         // below apply this filter only to staircases.
         bool isSpecific = specificChild != null ? true : false;

         // The estimator must be a CoverFloor; the cast throws InvalidCastException otherwise.
         CoverFloor cover = (CoverFloor)pDoc.GetFlooringEstimator();
         
         MaterialGroups mg;
         // The overlay must run before the outline pass so textures lie beneath the outlines. It
         // returns the groups it read, or null when painting is stopped or the view's level is not
         // found.
         PrintFlooringOverlay(pDoc, dp, specificChild, cover, out mg);
 
         string stringOut = "";
         // When the estimator asks to stop painting, the overlay has already restored the fill
         // colour and nothing more is drawn.
         if (cover.GetStopPaint())
            return;

         // displayNormal is true while the VIEW_UNSET display flag is on. When it is false,
         // staircase cuts are left out of the per-cut loops and handled in the per-staircase pass
         // at the end.
         bool displayNormal = dp.view.IsDisplayFlagOn((uint)DisplayFlags.VIEW_UNSET);
         // Alpha 128 of 255 makes fills drawn from here on half transparent, so the overlay images
         // show through.
         dp.engine.SetFillAlpha(128);
         // Loop through all the cuts on each material

         if (mg == null)
         {
            // Fallback used when the overlay returned no groups because the view's level was not
            // found.
            mg = cover.MaterialGroups();
         }
         for (int group = 0; group < mg.Count; group++)
         {
            MaterialGroup matGroup = mg[group];

            // If we want to move the carpet/pad cuts then we need to know the width of the material.
            ISketchTransferItemDoc matItem = matGroup.MaterialItem;

            // Built fresh for each material group: staircase ID maps to that staircase's hole and
            // scrap cuts, in the order met. The final loop over the level's staircases reads it to
            // place stair labels.
            Dictionary<SktID, CoveringCuts> stairCutsByStairDict = new Dictionary<SktID,CoveringCuts>();

            // Find the item def for the material
            IItemDef2 itemDef = matGroup.MaterialItem.ItemDef;
            // With carpetDisplayShift on, each group gets its own offset, so groups stack apart
            // from one another. Group 0 gets a zero shift only when the shift is off.
            PointD cuyOffset = PointD.Origin;
            if (carpetDisplayShift == true)
            {
               cuyOffset = GetCarpetCutOffset(group, matGroup.GetMaterialWidth());
            }
            // if toggle is not off draw green cut lines
            if (carpetDisplay != eFlooringDisplay.CALCULATE_FLOORING_CUTS_ONLY)
            {
               dp.engine.SetPenColor(SysCore.STDCOLOR_DARKGREEN);
            }

            if (carpetDisplay != eFlooringDisplay.CALCULATE_FLOORING_CUTS_ONLY)
            {
               dp.engine.SetPenColor(SysCore.STDCOLOR_DARKGREEN);
            }

            // Hole (area) cuts first. A cut is skipped when its room is missing or lies on another
            // level, because GetByID may return null and the null-conditional then compares null
            // with pLevel.
            for (int index = 0; index < matGroup.GetNumCuts(CoveringCut.CutType.Hole); index++)
            {
               CoveringCut pAreaCut = matGroup.GetCut(index, CoveringCut.CutType.Hole);

               // Only paint the cuts on the level we're painting on
               Base rID = pLevel.GetByID<Base>(pAreaCut.RoomID());

               if (rID?.GetLevel() != pLevel)
                  continue;

               if (rID.IsA(TypeID.Staircase))
               {
                  // In this loop the specificChild filter applies only to staircase cuts. Hole
                  // cuts in ordinary rooms are drawn even when a specific child is requested.
                  if (isSpecific == true && (pAreaCut.RoomID() != specificChild))
                     continue;
               }

               if (rID.IsA(TypeID.Staircase))
               {
                  // The lookup uses the cut's room ID while the store uses rID.ID, the ID of the
                  // object found for it.
                  if (stairCutsByStairDict.ContainsKey(pAreaCut.RoomID()))
                  {
                     stairCutsByStairDict[pAreaCut.RoomID()].Add(pAreaCut);
                  }
                  else
                  {
                     CoveringCuts list = new CoveringCuts();
                     list.Add(pAreaCut);
                     stairCutsByStairDict[rID.ID] = list;
                  }
                  // Stair and landing pieces are only collected here and labelled in the staircase
                  // pass. When displayNormal is off, every staircase hole cut is collected instead
                  // of drawn.
                  if (pAreaCut.IsStairPiece() || pAreaCut.LandingPiece || !displayNormal)
                  {
                     continue;// we will display these differenlty for performance.
                  }
               }
               // In cuts-only mode nothing is drawn here. lo and hi are widened to the offset cut
               // polygon's bounding box.
               if (carpetDisplay == eFlooringDisplay.FLOORING_CUTS_ONLY)
               {
                  GetDisplayPixelWidthAndHeightCarpetCut(pAreaCut.PolyInRoom(), cuyOffset, ref lo,
                                                       ref hi);
               }
               // Room modes draw a 2-width dark green outline with no fill, then switch to a red
               // 1-width pen for the label one z-level up.
               if (carpetDisplay == eFlooringDisplay.FLOORING_ROOM_AND_CUTS || carpetDisplay == eFlooringDisplay.FLOORING_ROOM_ONLY)
               {
                  dp.engine.SetPenColor(SysCore.STDCOLOR_DARKGREEN);
                  dp.engine.SetLineWidth(2);
                  dp.engine.SetFillStyle(RenderFillStyle.RFS_NONE);
                  dp.engine.Polygon(pAreaCut.PolyInRoom(), RenderFillType.RFT_FILL);
                  dp.engine.SetPenColor(SysCore.STDCOLOR_RED);
                  dp.engine.SetLineWidth(1);
                  dp.engine.SetFillStyle(RenderFillStyle.RFS_NONE);
                  dp.engine.SetZOrder(drawingLevel + 1);
                  string s = PlaceCarpetLabelCenteredInPoly(pDoc, pAreaCut.PolyInRoom(), pAreaCut.GetRoomCenterPoint(), dp, pAreaCut.GetLabelID(), cuyOffset, false);
                  dp.engine.SetZOrder(drawingLevel);
                  // Collects "label=room=" pairs. The label text returned carries the cut's
                  // dimensions as well as its letter code.
                  stringOut += s + "=" + pAreaCut.GetAssociatedRoom() + "=";
               }
            } // rug or area cuts
            // Scrap (room) cuts. Here the room must be a Room on this level, and the specificChild
            // filter applies to every room type.
            for (int index = 0; index < matGroup.GetNumCuts(CoveringCut.CutType.Scrap); index++)
            {
               CoveringCut pAreaCut = matGroup.GetCut(index, CoveringCut.CutType.Scrap);

               var roomId = pAreaCut.RoomID();
               Room room = pLevel.GetByID<Room>(roomId);
               if (room?.GetLevel() != pLevel)
                  room = null;

               if (room != null)
               {
                  if (isSpecific == true && (roomId != specificChild))
                     continue;

                  bool stairPiece;
                  bool landingPiece;

                  // Staircase scrap cuts are always recorded for the staircase pass. They still
                  // fall through to ordinary drawing while displayNormal is on.
                  if (room.IsA(TypeID.Staircase))
                  {
                     if (stairCutsByStairDict.ContainsKey(roomId))
                     {
                        stairCutsByStairDict[roomId].Add(pAreaCut);
                     }
                     else
                     {
                        CoveringCuts list = new CoveringCuts();
                        list.Add(pAreaCut);
                        stairCutsByStairDict[room.ID] = list;
                     }
                     if (displayNormal == false)
                        continue;
                  }

                  // Same bounds accumulation as for hole cuts, run before any drawing for this
                  // cut.
                  if (carpetDisplay == eFlooringDisplay.FLOORING_CUTS_ONLY)
                  {
                     GetDisplayPixelWidthAndHeightCarpetCut(pAreaCut.PolyInRoom(), cuyOffset, ref lo,
                                                          ref hi);
                  }
                  stairPiece = false;
                  landingPiece = false;
                  // The ref overload reports whether the material is non-sheet and sets the stair
                  // and landing flags. Both flags are reset first, so stale values from an earlier
                  // cut cannot leak in.
                  if (itemDef != null && itemDef.IsNonSheetMaterial(ref stairPiece, ref landingPiece))
                  {
                     if (carpetDisplay == eFlooringDisplay.FLOORING_ROOM_AND_CUTS ||
                         carpetDisplay == eFlooringDisplay.FLOORING_CUTS_ONLY)
                     {
                        // Landing pieces draw as outlines and stair pieces with horizontal
                        // hatching. Any other non-sheet piece keeps whatever fill style the engine
                        // last had.
                        if (landingPiece)
                        {
                           dp.engine.SetFillStyle(RenderFillStyle.RFS_NONE);
                        }
                        else if (stairPiece)
                        {
                           dp.engine.SetFillStyle(RenderFillStyle.RFS_HORIZONTAL);
                        }

                        dp.engine.Polygon(pAreaCut.PolyInRoom(), RenderFillType.RFT_FILL);
                     }
                  }

                  {
                     if (carpetDisplay == eFlooringDisplay.FLOORING_ROOM_AND_CUTS || carpetDisplay == eFlooringDisplay.FLOORING_ROOM_ONLY)
                     {
                        // Dark green is set only for a null item def or sheet material. For
                        // non-sheet material the outline keeps the pen colour left by the previous
                        // drawing call.
                        if (itemDef == null)
                        {
                           dp.engine.SetPenColor(SysCore.STDCOLOR_DARKGREEN);
                        }
                        else
                        {
                           if (itemDef.IsNonSheetMaterial() == false)
                              dp.engine.SetPenColor(SysCore.STDCOLOR_DARKGREEN);
                        }
                        dp.engine.SetLineWidth(2);
                        dp.engine.SetFillStyle(RenderFillStyle.RFS_NONE);
                        dp.engine.Polygon(pAreaCut.PolyInRoom(), RenderFillType.RFT_FILL);
                        dp.engine.SetPenColor(SysCore.STDCOLOR_RED);
                        dp.engine.SetLineWidth(1);
                        dp.engine.SetFillStyle(RenderFillStyle.RFS_NONE);
                        dp.engine.SetZOrder(drawingLevel + 1);
                        stairPiece = false;
                        landingPiece = false;
                        // A label is placed when there is no item def, when the material is sheet,
                        // or when the ref overload returns false with neither stair nor landing
                        // flag set. roomCut is true here, unlike the hole-cut labels.
                        if ((itemDef == null || itemDef.IsNonSheetMaterial() == false)
                            || (itemDef.IsNonSheetMaterial(ref stairPiece, ref landingPiece) == false &&
                                 (!stairPiece && landingPiece == false)))
                        {
                           string s = PlaceCarpetLabelCenteredInPoly(pDoc, pAreaCut.PolyInRoom(), pAreaCut.GetRoomCenterPoint(), dp, pAreaCut.GetLabelID(), cuyOffset, true);
                           stringOut += s + "=" + pAreaCut.GetAssociatedRoom() + "=";

                        }
                        dp.engine.SetZOrder(drawingLevel);
                     }
                  }
               }
            } // room cuts

            // Lay-direction arrows are drawn once per material group, after its cuts and one
            // z-level up, in the two cut-display modes only.
            if (carpetDisplay == eFlooringDisplay.FLOORING_ROOM_AND_CUTS || carpetDisplay == eFlooringDisplay.FLOORING_CUTS_ONLY)
            {
               dp.engine.SetZOrder(drawingLevel + 1);
               DisplayLayDirectionArrows(matGroup, matItem, dp, pLevel);
               dp.engine.SetZOrder(drawingLevel);
            }

            // Second pass over every staircase on the level. It runs only for staircases that
            // gathered cuts above, and draws labels only when displayNormal is off, in a room
            // display mode, and for sheet material or no item def.
            List<Staircase> tempBase = pLevel.ChildrenOfType<Staircase>().ToList();
            foreach (var staircase in tempBase)
            {
               bool stairPiece;
               bool landingPiece;
               SktID stairId = staircase.ID;
               if (stairCutsByStairDict.ContainsKey(stairId))
               {
                  CoveringCuts sCuts = stairCutsByStairDict[stairId];
                  if (displayNormal == false)
                  {
                     if (carpetDisplay == eFlooringDisplay.FLOORING_ROOM_AND_CUTS ||
                         carpetDisplay == eFlooringDisplay.FLOORING_ROOM_ONLY)
                     {
                        if (itemDef == null || itemDef.IsNonSheetMaterial() == false)
                        {
                           // Staircases with continuous cuts get synthetic strips, one per
                           // gathered cut. Each stair or landing cut is labelled on the strip with
                           // the same index, shifted by the offset the helper returns.
                           if (staircase.ContinuousCutsEnabled)
                           {
                              //create fake cuts for visual purposes
                              PointD centroid;
                              PointD orientation = staircase.GetOrientation();
                              Polygons fakePolys = CreateFakeContinuousCuts(staircase.InteriorPolygon, orientation, sCuts, out centroid);
                              
                              for (int fakePolyIndex = 0; fakePolyIndex < fakePolys.Count; fakePolyIndex++)
                              {
                                 Polygon p = fakePolys[fakePolyIndex];
                                 // Strips beyond the number of cuts get no label. A cut that is
                                 // neither stair nor landing piece leaves its strip unlabelled.
                                 if (fakePolyIndex < sCuts.Count)
                                 {
                                    CoveringCut cCut = sCuts[fakePolyIndex];
                                    stairPiece = cCut.IsStairPiece();
                                    landingPiece = cCut.LandingPiece;
                                    if (stairPiece || landingPiece)
                                    {
                                       dp.engine.SetPenColor(SysCore.STDCOLOR_RED);
                                       dp.engine.SetZOrder(drawingLevel + 1);
                                       PlaceCarpetLabelCenteredInPoly(pDoc, p, p.GetCentroidXY(), dp, cCut.GetLabelID(), centroid, false);
                                       dp.engine.SetZOrder(drawingLevel);
                                    }
                                 }
                              }
                           }
                           else
                           {
                              // Other staircases label real treads. ptBase stays at the origin
                              // unless the first stair is a tread, that is, not marked Last.
                              PointD uvStair = staircase.GetOrientation();
                              PointD ptBase = PointD.Origin;

                              if (staircase.AllStairs.Count > 0)
                              {
                                 Staircase.Stair stair1 = staircase.AllStairs[0];
                                 if (stair1.Last == false)
                                 {
                                    // copy the tread polygon
                                    Polygon treadPoly;
                                    // For example, a tread whose rotated bounding box is 300 deep
                                    // gives an offset of (0, 60) before it is rotated back to the
                                    // stair angle by uvStair.Angle360.
                                    treadPoly = new Polygon(stair1.Tread);

                                    // get the angle the stairs are facing
                                    double ang = uvStair.Angle360;

                                    // rotate the tread polygon back to zero degrees
                                    treadPoly.RotateXY(Angle.ToTurnDegrees(-ang));

                                    // get the bounding box
                                    BoundingCube treadBounds = treadPoly.GetBoundingCube();

                                    // create an offset point
                                    ptBase = new PointD(0, treadBounds.DeltaY * STAIR_LABEL_OFFSET_PERCENT, 0);

                                    // rotate the offset
                                    ptBase = ptBase.RotateXY(Angle.ToTurnDegrees(ang));
                                 }
                              }

                              // One label polygon per stair: each non-last stair adds its tread. A
                              // last stair adds a shifted copy of the previous tread, or the
                              // staircase interior when no tread came before it.
                              Polygons polys = new Polygons();
                              Polygon poly = null;
                              for (int stairIndex = 0; stairIndex < staircase.AllStairs.Count; stairIndex++)
                              {
                                 Staircase.Stair stair = staircase.AllStairs[stairIndex];
                                 if (stair.Last == false)
                                 {
                                    poly = stair.Tread;
                                    polys.Add(poly);
                                 }
                                 else if (poly != null)
                                 {
                                    poly = new Polygon(poly);
                                    double s;
                                    double l;
                                    poly.LongShort(out s, out l);
                                    // For example, a second LongShort value of 1000 shifts the
                                    // copy 200 along the stair orientation, so the last label does
                                    // not sit on the previous tread's label.
                                    l *= STAIR_LABEL_OFFSET_PERCENT;

                                    PointD dir1 = uvStair * l; // offset centerpoint of stair
                                    poly.Translate(dir1);

                                    polys.Add(poly);
                                 }
                                 else
                                 {
                                    poly = staircase.InteriorPolygon;
                                    polys.Add(poly);
                                 }
                              }

                              // Stair and landing cuts take label polygons in order, and other
                              // cuts do not use up a polygon. Labelling stops once the polygons
                              // run out.
                              int labelIndex = 0;
                              for (int index = 0; index < sCuts.Count; index++)
                              {
                                 dp.engine.SetPenColor(SysCore.STDCOLOR_RED);
                                 CoveringCut pAreaCut = sCuts[index];
                                 stairPiece = pAreaCut.IsStairPiece();
                                 landingPiece = pAreaCut.LandingPiece;
                                 if (stairPiece || landingPiece)
                                 {
                                    if (labelIndex >= polys.Count)
                                    {
                                       // displayNormal is off, so landings are not counted; dont draw the other landings.
                                       break;
                                    }
                                    poly = polys[labelIndex++];
                                    dp.engine.SetZOrder(drawingLevel + 1);
                                    PlaceCarpetLabelCenteredInPoly(pDoc, poly, poly.GetCentroidXY(), dp, pAreaCut.GetLabelID(), ptBase, false);
                                    dp.engine.SetZOrder(drawingLevel);
                                 }
                              }
                           }
                        }
                     }
                  }
               }
            }
         } // for all material groups
      }

      /// <summary>
      /// Paints the texture overlay for every cut and returns the material groups through groups.
      /// It saves the engine's fill colour and restores it on both the stop-paint and normal exits,
      /// but not when the level lookup fails.
      /// </summary>
      static void PrintFlooringOverlay(Document pDoc, DisplayParams dp, SktID? specificChild, CoverFloor cf, out MaterialGroups groups)
      {
         // groups stays null on the early exits, which tells the caller to fetch the groups
         // itself.
         groups = null;
         // Paint a crude image of the cover. This image is used every where except printing. Painting it in all cases was just to slow.
         bool isSpecific = specificChild != null ? true : false;
         int fill = dp.engine.GetFillColor();
         if (cf.GetStopPaint())
         {
            dp.engine.SetFillColor(fill);
            return;
         }


         // Only cuts whose room is on the view's current level are painted; a missing level ends
         // the method with nothing drawn.
         SktID levelId = dp.view.LevelID;
         var level = pDoc.GetByID<Level>(levelId);
         if (level == null)
            return;

         bool displayNormal = dp.view.IsDisplayFlagOn((uint)DisplayFlags.VIEW_UNSET);
         groups = cf.MaterialGroups();
         foreach (MaterialGroup mg in groups)
         {
            // Groups without a material item or item def are skipped, since the texture and angle
            // depend on the def's FlooringType.
            if (mg.MaterialItem != null)
            {
               IItemDef2 iDef = mg.MaterialItem.ItemDef;
               if (iDef != null)
               {
                  // Scrap cuts come first, then hole cuts, so hole textures are painted over scrap
                  // textures.
                  int numCutsDefault = mg.GetNumCuts(CoveringCut.CutType.Scrap);

                  for (int index = 0; index < numCutsDefault; index++)
                  {
                     CoveringCut pAreaCut = mg.GetCut(index, CoveringCut.CutType.Scrap);
                     SktID roomID = pAreaCut.RoomID();
                     if (isSpecific == true && (roomID != specificChild))
                     {
                        continue;
                     }
                     // GetByID may return a room from another level, so the result is discarded
                     // unless its level is this one.
                     Room rm = level.GetByID<Room>(roomID);
                     if (rm?.GetLevel() != level)
                        rm = null;

                     bool stairPiece = pAreaCut.IsStairPiece();
                     bool landingPiece = pAreaCut.LandingPiece;

                     if (rm != null)
                     {
                        // With displayNormal on, stair and landing pieces are left to the label
                        // pass. With it off, staircase scrap cuts are painted only when they are
                        // stair or landing pieces.
                        if (displayNormal && (stairPiece || landingPiece))
                           continue; // we will display these differenlty for performance.
                        if (!(displayNormal == false && rm.IsA(TypeID.Staircase)) || stairPiece || landingPiece)
                        {
                           double shift = 0;
                           // Wood and tile textures follow the room's first interior wall surface.
                           // A wall vector of (1, 1) gives -atan(1) = -45 degrees, and a vertical
                           // wall (X = 0, Y > 0) gives -90 through the infinite ratio.
                           if (iDef.FlooringType == FlooringType.Wood || iDef.FlooringType == FlooringType.Tile)
                           // adjust for wood sheet cuts to go along the surface of the walls
                           {
                              WallSurface ws = rm.GetAllInteriorWallSurfaces().FirstOrDefault();
                              if (ws != null)
                              {
                                 PointD vec = ws.GetSurfaceLine().GetVector();
                                 shift = Angle.RadToDeg(-Math.Atan(vec.Y / vec.X));
                              }
                           }

                           // Vinyl and the cut's negated drawing angle are the defaults for
                           // flooring types not listed in the switch.
                           string file = "_16.vinyl.png";
                           double angle = -pAreaCut.GetDrawingAngle();
                           switch (iDef.FlooringType)
                           {
                              case FlooringType.Tile:
                                 file = "_16.tile.png";
                                 angle = shift;
                                 break;
                              case FlooringType.Wood:
                                 file = "_16.wood.png";
                                 angle = shift;
                                 break;
                              case FlooringType.Carpet:
                                 file = "_16.carpet.png";
                                 angle = -pAreaCut.GetDrawingAngle();
                                 break;
                           }

                           // A stair piece is painted over the whole room interior instead of its
                           // own cut polygon.
                           Polygon poly = stairPiece ? rm.InteriorPolygon : pAreaCut.PolyInRoom();
                           dp.engine.ImagePolygon(poly.GetPoints(), poly.Count, angle,
                                                  dp.view.GetZoom(), file);
                        }
                     }
                  }

                  // Hole cuts use the cut's negated drawing angle for every flooring type, and
                  // only carpet gets its own texture.
                  int numCutsArea = mg.GetNumCuts(CoveringCut.CutType.Hole);

                  for (int index = 0; index < numCutsArea; index++)
                  {
                     CoveringCut pAreaCut = mg.GetCut(index, CoveringCut.CutType.Hole);

                     SktID roomID = pAreaCut.RoomID();
                     if (isSpecific == true && (roomID != specificChild))
                     {
                        continue;
                     }

                     Room rm = level.GetByID<Room>(roomID);
                     if (rm?.GetLevel() != level)
                        rm = null;
                     bool stairPiece = pAreaCut.IsStairPiece();
                     bool landingPiece = pAreaCut.LandingPiece;
                     if (rm != null)
                     {
                        // Together the two conditions give this: with displayNormal on, every cut
                        // that is not a stair or landing piece is painted. With it off, a cut is
                        // painted when its room is not a staircase or when it is a stair or
                        // landing piece.
                        if (displayNormal == false || !(stairPiece || landingPiece))
                        {
                           if (displayNormal == true || (rm.IsA(TypeID.Staircase) == false) || stairPiece || landingPiece)
                           // shouldnt have cut pieces outside of stairs but who knows.
                           {
                              string fileName;
                              if (iDef.FlooringType == FlooringType.Carpet)
                                 fileName = "_16.carpet.png";
                              else
                                 fileName = "_16.vinyl.png";

                              // Light cyan is set as the fill before each image. It stays in
                              // effect until the saved colour is restored at the end.
                              dp.engine.SetFillColor(SysCore.STDCOLOR_LIGHTCYAN);

                              Polygon poly = stairPiece ? rm.InteriorPolygon : pAreaCut.PolyInRoom();

                              dp.engine.ImagePolygon(poly.GetPoints(), poly.Count,
                                                     -pAreaCut.GetDrawingAngle(),
                                                     dp.view.GetZoom(), fileName);
                           }
                        }
                     }
                  }
               }
            }
         }

         dp.engine.SetFillColor(fill);
      }

      /// <summary>
      /// Splits a staircase outline into as many equal strips along the stair direction as it has
      /// cuts, and returns them in stair orientation. labelOffset is a vector of 20% of the first
      /// strip's depth, turned to that orientation. Null or empty input gives no strips and a zero
      /// offset.
      /// </summary>
      private static Polygons CreateFakeContinuousCuts(Polygon staircasePoly, PointD orientation, CoveringCuts staircaseCuts, out PointD labelOffset)
      {
         if (staircasePoly == null || staircasePoly.Count == 0 || staircaseCuts == null)
         {
            labelOffset = PointD.Origin;
            return new Polygons();
         }
         /*
          * 1. Copy stair polygon
          * 2. Rotate to 0 degrees
          * 3. Cut fake cuts based off bounding box and number of cuts for the stair
          * 4. "De-rotate" both stair cut and stair polygon (labels and drawing) 
          */ 
         Polygon fakeStairPoly = new Polygon(staircasePoly);
         // The polygon is rotated about its first vertex, and the strips are later rotated back
         // about the same point. That keeps them aligned with the real staircase.
         PointD fulcrum = fakeStairPoly.P0;
         double orientationAngle = orientation.Angle360;
         fakeStairPoly.RotateXY(Angle.ToTurnDegrees(-orientationAngle), fulcrum);
         Polygons fakeCuts = new Polygons();
         BoundingCube cube = fakeStairPoly.GetBoundingCube();
         double xLength = cube.DeltaX;
         bool? toggle = null;
         // N cuts need N - 1 dividing lines. With zero or one cut the loop does not run and the
         // whole rotated outline becomes the single strip.
         for (int cutIndex = 0; cutIndex < staircaseCuts.Count - 1; cutIndex++)
         {
            // For example, DeltaX 3000 and 3 cuts give lines at Lo.X + 1000 and Lo.X + 2000. The
            // box is not recomputed, so both offsets are measured from the original left edge.
            double xCut = (cutIndex + 1) * xLength / staircaseCuts.Count;
            //vertical line is located at min x + a* delta x where 1 > a > 0
            PointD verticalLinePt1 = new PointD(cube.Lo.X + xCut, Int32.MaxValue, 0);
            //vertical line is located at min x + a* delta x where 1 > a > 0
            PointD verticalLinePt2 = new PointD(cube.Lo.X + xCut, Int32.MinValue, 0);
            // The line spans the full Int32 range in Y, so it crosses the rotated outline at any
            // height.
            LineSeg verticalCut = new LineSeg(verticalLinePt1, verticalLinePt2);

            Polygons cutPolys = new Polygons();
            Polygons remaining = new Polygons();

            if (fakeStairPoly != null)
            {
               Polygon polyCut = null;
               Polygon polyRemain = null;
               if (fakeStairPoly.LineSegIntersectXY(verticalCut, cutPolys, remaining, true))
               {
                  polyCut = cutPolys.GetLargestPolyXY();
                  polyRemain = remaining.GetLargestPolyXY();
                  // The side is fixed at the first successful split. toggle is true when the cut
                  // piece lies right of the remainder, in which case the left piece is stored and
                  // the right piece is split further, giving strips left to right.
                  if (toggle == null)
                  {
                     if (polyCut != null && polyRemain != null)
                     {
                        BoundingCube cutCube = polyCut.GetBoundingCube();
                        BoundingCube remainCube = polyRemain.GetBoundingCube();
                        toggle = cutCube.Lo.X > remainCube.Lo.X;
                     }
                     else
                        toggle = polyCut == null;
                  }
                  fakeCuts.Add(toggle.Value? polyRemain : polyCut);
               }
               // When a split fails before toggle is set, the working polygon is kept and the next
               // line tries it again.
               if (toggle != null) fakeStairPoly = toggle.Value ? polyCut : polyRemain;
            }
         }
         // The piece left after the last line becomes the final strip.
         if (fakeStairPoly != null) fakeCuts.Add(fakeStairPoly);

         //all the point pts should be >= 0 at this point -- use these to calculate stair label offset
         if (fakeCuts.Count > 0)
         {
            // For example, a first strip 1000 deep gives an offset of (0, 200) before rotation.
            // The offset is rotated about the origin because it is a direction, not a point.
            cube = fakeCuts[0].GetBoundingCube();
            labelOffset = new PointD(0, cube.DeltaY * STAIR_LABEL_OFFSET_PERCENT, 0);
            labelOffset = labelOffset.RotateXY(Angle.ToTurnDegrees(orientationAngle));
         }
         else
            labelOffset = PointD.Origin;

         //Now rotate the cuts back to the stair orientation after our job is done
         for (int i = 0; i < fakeCuts.Count; i++)
         {
            fakeCuts[i].RotateXY(Angle.ToTurnDegrees(orientationAngle),fulcrum);
         }
         return fakeCuts;
      }

      /// <summary>
      /// Draws one arrow per adjacent-group entry at its room's auto label position, pointing along
      /// that entry's start-point vector. Non-sheet materials get none; a null item def counts as
      /// sheet.
      /// </summary>
      static void DisplayLayDirectionArrows(MaterialGroup pMatGroup, ISketchTransferItemDoc pMatItem, DisplayParams dp, Level level)
      {
         // Only for sheet goods.
         if ((pMatItem.ItemDef?.IsNonSheetMaterial() ?? false) == true)
            return;

         AdjacentGroups adjacentGroups = pMatGroup.GetAdjacentGroups();
         for (int count = adjacentGroups.Count, index = 0; index < count; ++index)
         {
            AdjacentGroup group = adjacentGroups[index];
            if (group != null)
            {
               GroupStructs adjacentGroupStructs = group.Groups();
               if (adjacentGroupStructs.Count != 0)
               {
                  // The grey pen is overridden by DrawArrows, which sets the pen colour itself;
                  // the line width and style carry through.
                  dp.engine.SetPenColor(SysCore.STDCOLOR_GRAY);
                  dp.engine.SetLineWidth(1);                
                  dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);

                  for (int adjGroupIndex = adjacentGroupStructs.Count, index2 = 0; index2 < adjGroupIndex; ++index2)
                  {
                     // Entries whose room is missing, on another level or a staircase are skipped.
                     PointD uv = group.StartPoints()[index2].Vec; // clone

                     Polygon arrow = new Polygon();

                     var coveringArea = level.GetByID<Room>(adjacentGroupStructs[index2]._id);
                     if (coveringArea?.GetLevel() != level)
                        coveringArea = null;

                     if (coveringArea != null && coveringArea.IsA(TypeID.Staircase) == false)
                     {
                        PointD autoLabelPosition =
                           coveringArea.GetAutoLabelPosition();
                        CalcArrowPts(uv, autoLabelPosition,
                                     arrow);

                        // Red marks a user-set lay direction and blue a group lay direction. Black
                        // is used otherwise, with the user setting taking precedence.
                        int color = SysCore.STDCOLOR_BLACK;
                        if (coveringArea.FloorUserLayDirection == true)
                        {
                           color = SysCore.STDCOLOR_RED;
                        }
                        else if (coveringArea.FloorGroupLayDirection == true)
                        {
                           color = SysCore.STDCOLOR_BLUE;
                        }
                        DrawArrows(dp, uv, arrow, color);
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// Fills the arrow in its colour, except red, which is drawn as an outline. The arrow is
      /// first shifted in Y only, by an amount picked from exact unit-vector comparisons.
      /// </summary>
      static void DrawArrows(DisplayParams dp, PointD vec, Polygon arrow, int color)
      {
         dp.engine.SetFillStyle(RenderFillStyle.RFS_SOLID);
         dp.engine.SetPenColor(color);
         dp.engine.SetFillColor(color);
         PointD transPt;
         RenderFillType fillType = RenderFillType.RFT_FILL;
         if (color == SysCore.STDCOLOR_RED)
            fillType = RenderFillType.RFT_OUTLINE;
         // Arrows along ±X move down 1250, along +Y up 750, and every other direction down 1000,
         // including -Y and non-axis vectors.
         if (vec.X == 1.0)
         {
            transPt = new PointD(0, -1250, 0);
         }
         else if (vec.X == -1.0)
         {
            transPt = new PointD(0, -1250, 0);
         }
         else if (vec.Y == 1.0)
         {
            transPt = new PointD(0, 750, 0);
         }
         else
         {
            transPt = new PointD(0, -1000, 0);
         }
         arrow.Translate(transPt);
         dp.engine.Polygon(arrow, fillType);
      }

      /// <summary>
      /// Widens a running bounding box: width holds the minimum corner and height the maximum. The
      /// cut is first translated by offset on a copy, so the cut polygon itself is not moved. Z
      /// values are kept.
      /// </summary>
      static void GetDisplayPixelWidthAndHeightCarpetCut(Polygon carpetCutPoly, PointD offset, ref PointD width, ref PointD height)
      {
         /*set point location to compare with using offset.
         compare x of first parameter to see if less then x of new point, if so set it to new point
         repeat for y and x,y of second parameter.
         */
         Polygon newPoly = new Polygon(carpetCutPoly);
         newPoly.Translate(offset);
         BoundingCube pBC = newPoly.GetBoundingCube();
         double xLowCoord = pBC.Lo.X;
         double yLowCoord = pBC.Lo.Y;
         double xHighCoord = pBC.Hi.X;
         double yHighCoord = pBC.Hi.Y;

         double xWidCoord = width.X;
         double yWidCoord = width.Y;
         double xHigCoord = height.X;
         double yHigCoord = height.Y;
         // For example, a box of lo (0,0) and hi (500,500) and a shifted cut spanning
         // (-500,200)-(800,900) gives lo (-500,0) and hi (800,900).
         if (xLowCoord < xWidCoord)
            xWidCoord = xLowCoord;
         if (yLowCoord < yWidCoord)
            yWidCoord = yLowCoord;

         if (xHighCoord > xHigCoord)
            xHigCoord = xHighCoord;
         if (yHighCoord > yHigCoord)
            yHigCoord = yHighCoord;
         width = new PointD(xWidCoord, yWidCoord, width.Z);
         height = new PointD(xHigCoord, yHigCoord, height.Z);
      }
      /// <summary>
      /// Shifts material group n right by 1524 and down by n material widths plus 1524.
      /// </summary>
      static PointD GetCarpetCutOffset(int materialIndex, double materialWidth)
      {
         // For example, index 2 and width 3658 give dist 2·3658 + 1524 = 8840, so the offset is
         // (1524, -8840).
         double dist = materialIndex * materialWidth + 1524;//5'0"
         PointD offSet = new PointD(1524, -dist, 0);
         return offSet;
      }
      /// <summary>
      /// Draws the base-26 form of count, centred horizontally at centerPoint + offset. It returns
      /// the same text with " = width X length" from the polygon's bounding box added when both
      /// dimension strings are non-empty. roomCut is not read.
      /// </summary>
      public static string PlaceCarpetLabelCenteredInPoly(Document pDoc, Polygon polyToDrawLabelOn, PointD centerPoint, DisplayParams dp, int count, PointD offset, bool roomCut)
      {
         PointD placePoint = centerPoint + offset;
         string strBase26 = Base26.ConvertFrom(count);
         string strBasePlus = strBase26;
         BoundingCube pBoundCube = polyToDrawLabelOn.GetBoundingCube();
         double xLength = pBoundCube.DeltaX;
         double yWidth = pBoundCube.DeltaY;
         bool isMetric = pDoc.GetIsMetric();
         SktUnitConvert sktConverter = new SktUnitConvert(isMetric);

         // Dimensions are rounded to sixteenths and shown in feet-inches, or in metres for a
         // metric document.
         sktConverter.Rounding = SktInchRoundingEnum.Sixteenth;
         SktConvertFormat sktConvertFormat = SktConvertFormat.FtInch;
         if (isMetric == true)
         {
            sktConvertFormat = SktConvertFormat.Meters;
         }
         string SLengthString = sktConverter.MakeEnglishString(xLength, sktConvertFormat);
         string SWidthString = sktConverter.MakeEnglishString(yWidth, sktConvertFormat);
         /*grab string then assign it to the key and suffix variable*/
         if (SLengthString.Length > 0 && SWidthString.Length > 0)
         {
            // Y extent is reported as width and X extent as length, in that order.
            strBase26 = strBase26 + " = " + SWidthString + " X " + SLengthString;
         }
         double textWidth;
         double textHeight;
         string fontText = "Arial";
         SKT_FONT_SIZE fontSize = SKT_FONT_SIZE.SKT_SMALL_FONT;
         /*draw the grid location first*/
         string font = fontText;
         // Polygons less than 1524 deep in Y get the tiny font. The int cast truncates, so 1523.9
         // counts as below.
         if ((int)yWidth < 1524) // 5 feet
         {
            fontSize = SKT_FONT_SIZE.SKT_TINY_FONT;
         }

         dp.engine.SetFont(font, dp.view.GetFontPoints(fontSize, false), RenderFontStyle.BOLD, 0);

         dp.engine.GetTextSize(strBasePlus, out textWidth, out textHeight);
         // The label is raised by half its text height so the drawn text is centred on the point
         // in Y.
         placePoint = new PointD(placePoint.X, (placePoint.Y + textHeight / 2.0), placePoint.Z);

         // Only the bare label is drawn; the dimensioned string is just returned.
         dp.engine.Text(strBasePlus, placePoint, textWidth, SK_TEXT_JUSTIFY.SK_TEXT_CENTER);

         /*return the 'XX" of the coordinates*/
         return strBase26;
      }
      /// <summary>
      /// Appends an eight-point closed arrow to the supplied polygon, with its tail centred on
      /// basePt and pointing along vec. With the constants, the shaft is 381 wide and 2540 long,
      /// and the head is 1905 wide with its tip 3429 from basePt. vec is used as given, so a
      /// non-unit vector scales every measure.
      /// </summary>
      public static void CalcArrowPts(PointD vec, PointD basePt, Polygon arrow)
      {
         Polygon arrowHead = arrow;

         // startPt sits half a shaft width to one side of basePt. The next points step to the
         // other side and along the shaft.
         PointD vecR90 = vec.RotateXYMinus90();
         PointD shortVec = vecR90 * (ARROW_WIDTH / 2); //one half of the width.
         PointD startPt = basePt + shortVec;
         arrowHead.AddPoint(startPt);

         // arrow shaft
         vecR90 = vec.RotateXY90();
         shortVec = vecR90 * ARROW_WIDTH;
         PointD tempBase = startPt + shortVec;
         arrowHead.AddPoint(tempBase);

         // Shaft corner on the second side.
         PointD longVec = vec * ARROW_LENGTH;

         arrowHead.AddPoint(tempBase + longVec);

         // arrow head
         shortVec = vecR90 * (ARROW_WIDTH * 3);
         tempBase = startPt + shortVec;
         arrowHead.AddPoint(tempBase + longVec);

         // Midpoint of points 571.5 to either side of basePt, that is, basePt itself, so the tip
         // lies on the centre line.
         shortVec = vecR90 * (ARROW_WIDTH * 2);
         PointD hordiso1 = startPt + shortVec;
         vecR90 = vec.RotateXYMinus90();
         shortVec = vecR90 * ARROW_WIDTH;
         PointD hordiso2 = startPt + shortVec;
         tempBase = PointD.GetMidPoint(hordiso1, hordiso2);

         // Tip at 2540 + 889 = 3429 along vec.
         longVec = vec * (ARROW_LENGTH + ARROW_HEAD_LENGTH);

         arrowHead.AddPoint(tempBase + longVec);

         // vecR90 now points to the first side again, so this barb mirrors the other one at 952.5
         // from centre.
         shortVec = vecR90 * (ARROW_WIDTH * 2);
         tempBase = startPt + shortVec;
         longVec = vec * ARROW_LENGTH;

         arrowHead.AddPoint(tempBase + longVec);

         // Back down the first edge of the shaft. Repeating startPt closes the outline.
         arrowHead.AddPoint(startPt + longVec);
         arrowHead.AddPoint(startPt);
      }
   }
}
