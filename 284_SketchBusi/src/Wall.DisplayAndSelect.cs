/*
 * Draws a wall in the 3D camera view and answers the plan editor's questions about it: which edit
 * handles to show, whether a click or drag box hits it, and how it is remapped, transformed and
 * listed in the property grid. CameraDisplay draws framing and a concrete footing block. Arced
 * footings are tessellated once into the wall's RenderList and replayed on later frames, while
 * straight footings are drawn directly each frame. Transform clears that render list, so arced
 * footing geometry is rebuilt after a move. The edit-handle methods store lambdas that re-derive
 * handle positions later through GetEditHandlePt, and they check IsValid each time they run.
 */
using System;
using System.Collections.Generic;

using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
    public partial class Wall : WallBase
    {
        #region CameraDisplay
        public override void CameraDisplay(DisplayParams dp)
        {
            // The selective view mode comes from the wall's element type and class. HIDE
            // suppresses all drawing, including the base class drawing at the end of the method,
            // and roof walls are skipped the same way.
            SelectiveViewMode svm = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
            if (IsRoof() || svm == SelectiveViewMode.HIDE)
                return;

            if (_wallConstruction == WallConstructionID.WC_FRAMED || _wallConstruction == WallConstructionID.WC_METAL_STUD)
            {
                // Framing is only drawn for framed and metal-stud walls, when the LIB display flag
                // is on, and never in OUTLINE mode.
                if (dp.view.IsDisplayFlagOn((Int32)DisplayFlags.LIB) && svm != SelectiveViewMode.OUTLINE)
                    DisplayFraming(dp, true);
            }

            // Render wall base
            if ((Int32)_footingConstruction > (Int32)FootingConstructionID.FC_NONE
                                            && dp.view.IsDisplayFlagOn((Int32)DisplayFlags.BASE))
            {
                // The footing polygon is built lazily when it is missing or empty. The next line
                // assumes CreateFootingPoly leaves _footingInfo non-null.
                if (_footingInfo == null || _footingInfo.footingPoly.IsEmpty())
                    CreateFootingPoly();
                Polygon footingPoly = _footingInfo.footingPoly;

                // vector to bottom of wall
                PointD offset = CenterPoly.GetSideVector(1);
                // Multiplies the side vector by the negated footing height. In the straight-wall
                // branch, each top footing point plus this offset gives the matching bottom point;
                // the arced branch uses it only to translate the bottom copy.
                offset *= -FootingHeight;
                // OUTLINE mode paints the footing a light gray for both pen and fill, so it reads
                // as context rather than as the selected element type.
                if (svm == SelectiveViewMode.OUTLINE)
                {
                    Int32 footingColor = SysCore.GRAY(210);
                    dp.engine.SetPenColor(footingColor);
                    dp.engine.SetFillColor(footingColor);
                }
                else 
                {
                    dp.engine.SetPenColor(SysCore.STDCOLOR_CONCRETE);
                    dp.engine.SetFillColor(SysCore.STDCOLOR_CONCRETE);
                }
                // This fill type is used only by the straight-wall quads and bottom below. It is
                // recomputed before the render list is replayed.
                RenderFillType fillType = (dp.view.IsDisplayFlagOn((Int32)DisplayFlags.FULL_RENDERING) || svm == SelectiveViewMode.OUTLINE) ? 
                                                    RenderFillType.RFT_FILL :  RenderFillType.RFT_OUTLINE;

                RenderList renderList = RenderList;
                // The guard makes sure the render list's rendered state is reset only once, not
                // again if the reset was already done.
                if (!renderList.ResetWasRenderedAlreadyCalled())
                {
                    renderList.ResetWasRendered();
                }

                // Arced footings are tessellated into the render list under tag 2 and reused on
                // later frames. Straight footings are sent to the engine directly on every call.
                if (IsArcedWall)
                {
                    // The geometry is built only when the render list is empty, and Transform
                    // empties it. Without this check every frame would append another copy of the
                    // same footing.
                    if (RenderListIsEmpty())
                    {
                        Polygons pPolys = new Polygons();

                        // Footing polygon can have more than 4 sides
                        Polygon pPoly1 = new Polygon(_footingInfo.footingPoly);
                        // pPoly2 is the bottom face: a copy of the top footing polygon moved down
                        // by the offset.
                        Polygon pPoly2 = new Polygon(_footingInfo.footingPoly);
                        pPoly2.Translate(offset);

                        Int32 numSides = pPoly1.Count;
                        // Side quads use flat z values instead of the offset. For example, with z0
                        // = 0 and FootingHeight = 12, the top edge sits at z = 0 and the bottom
                        // edge at z = -12.
                        double z0 = pPoly1.P0.Z;
                        double z1 = z0 - FootingHeight;

                        // Create a side polygon between each successive top and bottom pair
                        for (Int32 sideNum = 0; sideNum < numSides - 1; ++sideNum)
                        {
                            // Each side quad runs top pt0, top pt1, bottom pt1, bottom pt0.
                            // Keeping this winding fixes the direction of the surface normal
                            // computed below. The loop makes numSides - 1 quads, for example 5 for
                            // a 6-point polygon.
                            Polygon sidePoly = new Polygon();
                            PointD pt0, pt1;
                            pPoly1.GetSide(sideNum, out pt0, out pt1);
                            pt0 = pt0.SetZ(z0);
                            pt1 = pt1.SetZ(z0);

                            sidePoly.AddPoint(pt0);
                            sidePoly.AddPoint(pt1);

                            pt0 = pt0.SetZ(z1);
                            pt1 = pt1.SetZ(z1);

                            sidePoly.AddPoint(pt1);
                            sidePoly.AddPoint(pt0);

                            pPolys.Add(sidePoly);

                            // Each polygon in pPolys gets three doubles (x, y, z) of its negated
                            // surface normal. pPolys only ever holds the current side here, so the
                            // list has exactly three entries.
                            List<double> tesInfoNormals = new List<double>();
                            foreach (Polygon poly in pPolys)
                            {
                                PointD surfaceNormal = -poly.GetSurfaceNormal();
                                tesInfoNormals.Add(surfaceNormal.X);
                                tesInfoNormals.Add(surfaceNormal.Y);
                                tesInfoNormals.Add(surfaceNormal.Z);
                            }

                            TessInfo tessInfo = new TessInfo();
                            // The single side is tessellated and stored under tag 2. Clearing
                            // pPolys afterward keeps the next side from being tessellated again
                            // with it.
                            tessInfo.Tesselate(pPolys, tesInfoNormals);
                            renderList.Polygon(tessInfo, 2L);
                            pPolys.Clear();
                        }

                        // Create a polygon for the top and one for the bottom
                        pPolys.Add(pPoly1);

                        // One TessInfo is reused for the top face and then the bottom face.
                        // Tesselate is called again for each face before it is added to the render
                        // list.
                        TessInfo tesInfo = new TessInfo();

                        List<double> tesInfoNorms = new List<double>();
                        foreach (Polygon poly in pPolys)
                        {
                            PointD surfaceNormal = -poly.GetSurfaceNormal();
                            tesInfoNorms.Add(surfaceNormal.X);
                            tesInfoNorms.Add(surfaceNormal.Y);
                            tesInfoNorms.Add(surfaceNormal.Z);

                        }

                        tesInfo.Tesselate(pPolys, tesInfoNorms);
                        renderList.Polygon(tesInfo, 2L);
                        pPolys.Clear();

                        pPolys.Add(pPoly2);

                        // The normals are cleared so the list matches pPolys, which now holds only
                        // the bottom polygon. Stale top normals would otherwise be passed along
                        // with it.
                        tesInfoNorms.Clear();
                        foreach (Polygon poly in pPolys)
                        {
                            PointD surfaceNormal = -poly.GetSurfaceNormal();
                            tesInfoNorms.Add(surfaceNormal.X);
                            tesInfoNorms.Add(surfaceNormal.Y);
                            tesInfoNorms.Add(surfaceNormal.Z);
                        }

                        tesInfo.Tesselate(pPolys, tesInfoNorms);
                        renderList.Polygon(tesInfo, 2L);
                    }
                }
                else
                {
                    // Render concrete sides - each footing point to the next footing point at footing height
                    Int32 n = footingPoly.Count;

                    // Create a quad for each side
                    for (Int32 sideNum = 0; sideNum < n; ++sideNum)
                    {
                        PointD pt0, pt1;
                        // Each footing side becomes a quad from the top edge down by the offset.
                        // Only the sides and bottom are drawn in this branch; there is no top
                        // face.
                        footingPoly.GetSide(sideNum, out pt0, out pt1);
                        PointD pt2 = pt1 + offset;
                        PointD pt3 = pt0 + offset;
                        dp.engine.DrawQuad(pt0, pt1, pt2, pt3, 0, fillType, 0.0, 0.0);
                    }

                    // Render concrete bottom on 3d
                    PointD surfaceNormal = footingPoly.GetSurfaceNormal();
                    // The bottom uses the negated polygon normal, so it faces the opposite way
                    // from the top footing polygon.
                    dp.engine.Polygon(footingPoly, -surfaceNormal, fillType);
                }

                // Render concrete footing in full resolution or if its outline is being displayed
			    if (dp.view.IsDisplayFlagOn((Int32)DisplayFlags.FULL_RENDERING) || svm == SelectiveViewMode.OUTLINE)
				    fillType = RenderFillType.RFT_FILL;
			    else
				    fillType = RenderFillType.RFT_BOTH;

                // Replays everything stored under tag 2 with the recomputed fill: solid for full
                // rendering or OUTLINE, otherwise both fill and outline.
                renderList.Render(2L, dp.engine, dp.view.DisplayFlagsValue, fillType);
                
            } // if ((Int32)_footingConstruction > (Int32)FootingConstructionID.NONE
             
            // The base class drawing runs for every wall that got past the HIDE and roof check,
            // whether or not a footing was drawn.
            base.CameraDisplay(dp);   
        } // CameraDisplay

        #endregion

        #region CamerasDisplayChildren
        /// <summary>
        /// Draws child objects in order, but holds back the first wall surface on an exterior side
        /// and draws it after all the others. Only the first such surface is deferred; any later
        /// exterior surfaces are drawn in normal order.
        /// </summary>
        protected override void CamerasDisplayChildren(DisplayParams dp)
        {
            WallSurface displayLast = null;
            foreach (var pChild in AllChildren())
            {
                if (displayLast == null && pChild.IsA(TypeID.WallSurface, false))
                {
                    WallSurface pSurface = (WallSurface)pChild;
                    if (IsSideExterior(pSurface.Side))
                    {
                        displayLast = pSurface; // don't display now
                        continue;
                    }
                }
                pChild.CameraDisplay(dp);
            }
            if (displayLast != null)
                displayLast.CameraDisplay(dp);
        }
        #endregion

        #region GetEditHandleInfos
        #region summary
        /// <summary>
		/// Get a list of object and element type pairs needed to draw handles when selected
		/// </summary>
        #endregion
        public override Boolean GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
        {
            // Camera views get no handles but still report success.
            if (dp.view.Type == View.ViewType.Camera)
                return true;
            
            // A staircase wall that belongs to the room under it returns false and adds no
            // handles.
            if (IsA(TypeID.StaircaseWall) && ((StaircaseWall)this).BelongToRoomUnder)
                return false;
            
            EditHandleInfo.DerivePosition derive;
            // Arced walls, including degenerate arcs, get an arc handle; straight walls get a move
            // handle. Both positions come from GetEditHandlePt, so they resolve to the arc control
            // point or to the baseline midpoint.
            if (IsArcedWallIncludeDegenerate)
            {
                // The lambda runs later, whenever the handle position is re-derived. It captures
                // dp and reports failure once the wall is no longer valid.
                derive = (EditHandleRederiveInfo rederiveInfo) =>
                {
                    rederiveInfo.RotationNormal = PointD.Origin;
                    return IsValid && GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_WALL_ARC, 0, out rederiveInfo.Position);
                };
                ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_WALL_ARC, 0, true, derive));
            }
            else 
            {
                derive = (EditHandleRederiveInfo rederiveInfo) =>
                {
                    rederiveInfo.RotationNormal = PointD.Origin;
                    return IsValid && GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out rederiveInfo.Position);
                };
                ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, true, derive));
            }

            // Also add edit handles for vertices
            LevelVertex v0 = GetVertex(0);
            // Each end vertex that exists gets its own move handle, owned by the vertex rather
            // than by the wall.
            if (v0 != null)
            {
                derive = (EditHandleRederiveInfo rederiveInfo) =>
                {
                    rederiveInfo.RotationNormal = PointD.Origin;
                    if (IsValid)
                    {
                        // The lambda returns true whenever the wall is valid, whatever the
                        // vertex's own GetEditHandlePt call returns.
                        v0.GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out rederiveInfo.Position);
                        return true;
                    }
                    return false;
                };
                ehInfos.Add(new EditHandleInfo(v0, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, false, derive));
            }

            LevelVertex v1 = GetVertex(1);
            if (v1 != null)
            {
                derive = (EditHandleRederiveInfo rederiveInfo) =>
                {
                    rederiveInfo.RotationNormal = PointD.Origin;
                    if (IsValid)
                    {
                        v1.GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out rederiveInfo.Position);
                        return true;
                    }
                    return false;
                };
                ehInfos.Add(new EditHandleInfo(v1, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, false, derive));
            }

            return true;
        } // GetEditHandleInfos, virtual

        #endregion

        #region GetMeasurementEditHandleInfos
        #region Summary
        /// <summary>
		/// Get a list of EditHandlInfo for Measource mode input
		/// </summary>
        #endregion
        public Boolean GetMeasurementEditHandleInfos(DisplayParams dp, EHInfos ehInfos, 
                                                     EditHandleMsrMode ehMode, SktID vertID, 
                                                     Boolean multiMode, Boolean wallMove, 
                                                     Boolean vertexMove, PointD arrowDir)
        {
            // As in GetEditHandleInfos, camera views return true with no handles.
            if (dp.view.Type == View.ViewType.Camera)
                return true;

            // A wall or vertex move overrides ehMode completely. A wall move adds one edge handle;
            // otherwise the end whose ID equals vertID gets a corner handle. Both carry the
            // caller's arrowDir.
            if (wallMove || vertexMove)
            {
                if (wallMove)
                {
                    EditHandleInfo.DerivePosition derive = (EditHandleRederiveInfo rederiveInfo) =>
                    {
                        rederiveInfo.RotationNormal = PointD.Origin;
                        return IsValid && GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out rederiveInfo.Position);
                    };

                    ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MSR_EDGE, 0, true, derive, arrowDir));
                }
                else if (vertexMove)
                {
                    // Walls have exactly two ends, indexed 0 and 1. If neither end matches vertID,
                    // no handle is added but true is still returned.
                    for (Int32 i = 0; i < 2; ++i)
                    {
                        LevelVertex vert = GetVertex(i);

                        if (vert != null && vert.ID == vertID)
                        {
                            EditHandleInfo.DerivePosition derive = (EditHandleRederiveInfo rederiveInfo) =>
                            {
                                rederiveInfo.RotationNormal = PointD.Origin;
                                if (IsValid)
                                {
                                    vert.GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out rederiveInfo.Position);
                                    return true;
                                }
                                return false;
                            };
                            ehInfos.Add(new EditHandleInfo(vert, SKT_EH_TYPE_ID.SKT_EHT_MSR_CORNER, 0, false, derive, arrowDir));
                        } // if (vert != null && vert.ID == vertID)

                    } // for (Int32 i = 0; i < 2; ++i)

                } // else if (vertexMove)

                return true;
            } // if (wallMove || vertexMove)

            // MOVEABLE_CORNERS adds a side-measure handle at both ends of the wall, each
            // positioned at its vertex.
            if (ehMode == EditHandleMsrMode.MOVEABLE_CORNERS)
            {
                // Take all of the corners
                for (Int32 i = 0; i < 2; ++i)
                {
                    LevelVertex vert = GetVertex(i);
                    EditHandleInfo.DerivePosition derive = (EditHandleRederiveInfo rederiveInfo) =>
                    {
                        rederiveInfo.RotationNormal = PointD.Origin;
                        if (IsValid)
                        {
                            vert.GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out rederiveInfo.Position);
                            return true;
                        }
                        return false;
                    };

                    ehInfos.Add(new EditHandleInfo(vert, SKT_EH_TYPE_ID.SKT_EHT_MSR_SIDE, 0, false, derive, arrowDir));
                } // for (Int32 i = 0; i < 2; ++i)
            }
            else if (ehMode == EditHandleMsrMode.CHAINED_WALLS)
            {
                // CHAINED_WALLS adds a single edge-measure handle for this wall, positioned the
                // same way as its move handle.
                EditHandleInfo.DerivePosition derive = (EditHandleRederiveInfo rederiveInfo) =>
                {
                    rederiveInfo.RotationNormal = PointD.Origin;
                    return IsValid && GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out rederiveInfo.Position);
                };

                ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MSR_EDGE, 0, true, derive, arrowDir));
            }
            else
            {
                for (Int32 i = 0; i < 2; ++i)
                {
                    LevelVertex vert = GetVertex(i);
                    if (vert != null)
                    {
                        // An end is handled if its ID matches vertID. In LINEAR_DIAMETER mode both
                        // ends are handled regardless of vertID.
                        if (vert.ID == vertID || ehMode == EditHandleMsrMode.LINEAR_DIAMETER)
                        {
                            // JOINED_WALLS also adds a corner handle at the matching vertex before
                            // the handles for the neighboring walls are added.
                            if (ehMode == EditHandleMsrMode.JOINED_WALLS)
                            {
                                // Handle end corner huds
                                EditHandleInfo.DerivePosition vertDerive = (EditHandleRederiveInfo rederiveInfo) =>
                                {
                                    rederiveInfo.RotationNormal = PointD.Origin;
                                    if (IsValid)
                                    {
                                        vert.GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out rederiveInfo.Position);
                                        return true;
                                    }
                                    return false;
                                };
                                ehInfos.Add(new EditHandleInfo(vert, SKT_EH_TYPE_ID.SKT_EHT_MSR_CORNER, 0, false, vertDerive, arrowDir));
                                
                            }

                            // Pick up all the walls
                            Walls pWalls = new Walls(vert.GetWalls());

                            PointD normal = GetNormal();

                            // With multiMode and more than two walls at the vertex, the list is
                            // reduced to the nearest angled neighbor on each side of this wall.
                            if (multiMode && pWalls.Count > 2)
                            {
                                // Take the closest one on each side
                                PointD pt1 = vert.Point;
                                
                                int otherEnd = GetOtherEnd(vert.ID);
                                LevelVertex vert2 = (LevelVertex)GetVertex(otherEnd);
                                
                                // vectToOther points from the shared vertex toward this wall's far
                                // end. Each candidate wall is measured by the signed angle between
                                // this vector and one pointing toward that wall's far end.
                                PointD vectToOther = PointD.NormalizedVectorXY(pt1, vert2.Point);
                                Double minCCW = -180.0;
                                Double minCW = 180.0;

                                Wall lastWallCCW = null;
                                Wall lastWallCW = null;

                                foreach ( Wall wall in pWalls)
                                {
                                    if (wall.ID != ID)
                                    {
                                        PointD normal2 = wall.GetNormal();

                                        // Walls whose normals have a zero XY cross product, that
                                        // is, walls parallel to this one, are skipped, as are this
                                        // wall's collinear continuations.
                                        if (!SktMathExt.EQ0(PointD.CrossProductXY(normal, normal2)))
                                        {

                                            otherEnd = wall.GetOtherEnd(vert.ID);
                                            vert2 = (LevelVertex)wall.GetVertex(otherEnd);
                                            PointD otherWallVect = PointD.NormalizedVectorXY(pt1, vert2.Point);

                                            PointD left = otherWallVect.RotateXY90();
                                            Double dot = vectToOther.DotProduct(otherWallVect);
                                            // atan2 of the left-component over the dot product
                                            // gives a signed angle in degrees, with a magnitude up
                                            // to 180. For example, a perpendicular wall gives
                                            // magnitude 90 and a wall 30 degrees away gives 30, so
                                            // the 30-degree wall wins on its side.
                                            double ang = Angle.RadToDeg(Math.Atan2(vectToOther.DotProduct(left), dot));

                                            // Negative angles keep the one nearest zero as
                                            // lastWallCCW, and positive angles keep the smallest
                                            // as lastWallCW. An angle of exactly zero matches
                                            // neither side.
                                            if (ang < 0 && ang > minCCW)
                                            {
                                                minCCW = ang;
                                                lastWallCCW = wall;
                                            }
                                            if (ang > 0 && ang < minCW)
                                            {
                                                minCW = ang;
                                                lastWallCW = wall;
                                            }
                                        }
                                    }
                                }

                                // The list is rebuilt with at most two walls, one per side, so the
                                // loop below adds at most two handles.
                                pWalls.Clear();

                                if (lastWallCCW != null)
                                    pWalls.Add(lastWallCCW);

                                if (lastWallCW != null)
                                    pWalls.Add(lastWallCW);
                            }

                            // Each angled neighbor gets a handle owned by that wall. The lambda
                            // checks this wall's IsValid but takes the neighbor's move position.
                            foreach (Wall wall in pWalls)
                            {
                                if (wall.ID != ID)
                                {
                                    PointD normal2 = wall.GetNormal();

                                    if (!SktMathExt.EQ0(PointD.CrossProductXY(normal, normal2)))
                                    {
                                        EditHandleInfo.DerivePosition derive = (EditHandleRederiveInfo rederiveInfo) =>
                                        {
                                            rederiveInfo.RotationNormal = PointD.Origin;
                                            return IsValid && wall.GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out rederiveInfo.Position);
                                        };
                                        PointD tmpArrow = arrowDir;
                                        // JOINED_WALLS labels neighbor handles as wall measures;
                                        // every other mode reaching here labels them radial.
                                        SKT_EH_TYPE_ID ehID = (ehMode == EditHandleMsrMode.JOINED_WALLS) ? 
                                                                SKT_EH_TYPE_ID.SKT_EHT_MSR_WALL : SKT_EH_TYPE_ID.SKT_EHT_MSR_RADIAL;
                                        // Outside multiMode, the caller's arrowDir is replaced by
                                        // a direction from the neighbor's center line midpoint
                                        // toward the shared vertex.
                                        if (!multiMode)
                                        {
                                            tmpArrow = PointD.NormalizedVectorXY(wall.GetCenterLine().GetMidPoint(), vert.Point);
                                        }
                                        ehInfos.Add(new EditHandleInfo(wall, ehID, 0, true, derive, tmpArrow));
                                    }

                                } // if (wall.ID != ID)
                            }

                        } // if (vert.ID == vertID || ehMode == EditHandleMsrMode.LINEAR_DIAMETER)

                    } // if (vert != null)

                } // for (Int32 i = 0; i < 2; ++i)

            } // else

            return true;
        }
        #endregion

        #region GetEditHandlePt


        #region Summary
        /// <summary>
		/// GetEditHandlePt gets the approriate edit / handle location
		/// </summary>
        #endregion
        public override Boolean GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, Int32 ehID, out PointD pt)
        {
            // dp, ehType and ehID are ignored. Arced walls, including degenerate ones, use the
            // stored arc control point; straight walls use the midpoint of the two baseline end
            // points. The method always returns true.
            if (IsArcedWallIncludeDegenerate)
            {
                pt = _arcCntrlPt;
            }
            else
            {
                PointD start = GetBaseLineEndPoint(0);
                PointD end = GetBaseLineEndPoint(1);
                pt = PointD.GetMidPoint(start, end);
            }
            return true;
        }

        #endregion

        #region PlanSelect
        #region Summary
        /// <summary>
		/// PlanSelect
		/// </summary>
        #endregion
        public override Int32 PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
        {
            // Returns 0 for a miss, 1 for a hit along the middle of the wall, and 2 for a hit near
            // either end.
            if (!CanSelect(dp))
                return 0;

            PointD ptSelect = pt;

            if (IsArcedWall)
            {
                if (!IsArcCenterPolysEmpty())
                {
                    // Each arc center polygon contributes its side 0 as a straight segment. The
                    // method returns on the first segment whose parameter range and distance test
                    // both pass.
                    foreach (var arcPoly in _arcCenterPolys)
                    {
                        LineSeg line = arcPoly.GetSide(0);
                        double t = line.SnapT(ptSelect);

                        // The projection parameter t must fall in 0..1, here with a 0.05 tolerance
                        // argument, so clicks beyond a segment's ends are not counted.
                        if (SktMathExt.Range0_1(t, 0.05))
                        {
                            // The tolerance is the view's selection distance plus half the wall
                            // thickness, quadrupled when WALLS_THICK is on. For example, a
                            // selection distance of 2 and a thickness of 6 give a tolerance of 5,
                            // or 20 with the flag on.
                            double tol = dp.view.GetSelectionDistance() + (Thickness / 2.0);
                            if (SktMath.IsFlagOn(dp.dispFlags, (Int32)DisplayFlags.WALLS_THICK))
                                tol *= 4.0;
                            double dist = line.DistanceXY(ptSelect);

                            // The record gets the distance and whether the point lies inside the
                            // wall's half thickness, even when the point turns out to be outside
                            // tolerance.
                            if (record != null)
                                record.SetAsLinearDistance(dist, dist < Thickness / 2.0);
                            if (dist <= tol)
                            {
                                // A hit in the outer quarters of a segment longer than twice the
                                // tolerance counts as an end hit. For example, with length 100 and
                                // tolerance 5, t = 0.1 returns 2 and t = 0.5 returns 1.
                                if (line.GetLengthXY() > tol * 2.0 && (t < .25 || t > .75))
                                    return 2;
                                return 1;
                            }
                        }
                    }
                }
            }
            else
            {
                // Straight walls run the same test against side 0 of CenterPoly, using the default
                // tolerance of Range0_1.
                LineSeg centerLine = CenterPoly.GetSide(0);
                double t = centerLine.SnapT(ptSelect);
                if (SktMathExt.Range0_1(t))
                {
                    double tol = dp.view.GetSelectionDistance() + (Thickness / 2.0);
                    if (SktMath.IsFlagOn(dp.dispFlags, (Int32)DisplayFlags.WALLS_THICK))
                        tol *= 4.0; // make walls seem thicker to user :
                    double dist = centerLine.DistanceXY(ptSelect);

                    if (record != null)
                        record.SetAsLinearDistance(dist, dist < Thickness / 2.0);
                    if (dist <= tol)
                    {
                        if (centerLine.GetLengthXY() > tol * 2.0 && (t < .25 || t > .75))
                            return 2;
                        return 1;
                    }
                }
            }
            return 0;
        } // PlanSelect
        #endregion

        #region PlanSelect (box)
        #region Summary
        /// <summary>
		/// PlanSelect - determine if any portion of object is inside the drag selection box
		/// </summary>
        #endregion
        public override Int32 PlanSelect(DisplayParams dp, Rect rect)
        {
            if (!CanSelect(dp))
                return 0;
            
            // An arced wall is box-selected only if both its inner and outer surface have at least
            // one arc segment overlapping the rectangle. Each surface adds at most one to the
            // count.
            if (IsArcedWall)
            {
                Int32 overlaps = 0;
                // Check outer and inner
                for (Int32 i = 0; i < 2; ++i)
                {
                    Polygons pPolys = GetSurface(i).GetArcedSurfacePolys();
                    foreach (Polygon poly in pPolys)
                    {
                        LineSeg line = poly.GetSide(0);
                        if (rect.Overlap(line))
                        {
                            ++overlaps;
                            break;
                        }
                    }
                }
                if (overlaps <= 1)
                    return 0;
                return 1; 
            }
            else
            {
                LineSeg pOut = GetSurfaceLine( 1);
                LineSeg pIn = GetSurfaceLine( 0);

                // A straight wall needs both its outer and inner surface lines to overlap the
                // rectangle.
                if (!rect.Overlap(pOut) || !rect.Overlap(pIn))
                    return 0;

            }

            return 1; // a face
        } // PlanSelect
        #endregion

        #region SelectBuddies
        #region Summary
        /// <summary>
		/// Gets walls colinear with colinear buddy selection handles
		/// </summary>
        #endregion
        public override void SelectBuddies(Bases buddies, DisplayParams dp, PointD pt)
        {
            // dp and pt are ignored; the buddies are the walls that GetColinearWalls gathers.
            Walls colinearWalls = new Walls();
            GetColinearWalls(colinearWalls);
            buddies.AddRange(colinearWalls);
        }
        #endregion
       
        #region CanSelect
        #region Summary
        /// <summary>
		/// Gets whether or not this item can be selected
		/// </summary>
        #endregion
        public override Boolean CanSelect(DisplayParams dp)
        {
            SelectiveViewMode svm = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
            // Hidden and outline-only walls cannot be selected.
            if (svm == SelectiveViewMode.HIDE || svm == SelectiveViewMode.OUTLINE)
                return false;

            // Elevation views only allow sector walls. Other views reject sector walls that are on
            // a wall, and the NO_SELECTION flag blocks every wall.
            if ((dp.view.Type == View.ViewType.Elevation && !IsA(TypeID.SectorWall))
                || (dp.view.Type != View.ViewType.Elevation && IsA(TypeID.SectorWall) && IsOnWall())
                || dp.view.IsDisplayFlagOn((Int32)DisplayFlags.NO_SELECTION))
                return false;
            return true;

        }
        #endregion

        #region CameraSelect
        public override Int32 CameraSelect(DisplayParams dp, PointD nearPt, 
                                           PointD farPt, out PointD intersectPt, out Double t)
        {
            // Camera picking never hits a wall here: the method returns -1 with the origin as the
            // intersection and t set to 0.
            intersectPt = PointD.Origin;
            t = 0.0;

            return -1;
        }
        #endregion

        #region FixupIDs
        #region Summary
        /// <summary>
        /// This fixup handles the vertices and rooms
        /// </summary>
        #endregion
        public override void FixupIDs(Fixup<SktID> fixup)
        {
            // Both vertex IDs and both room IDs are remapped through the fixup table before the
            // base class fixes its own IDs.
            V0 = fixup.FixupID(V0);
            V1 = fixup.FixupID(V1);

            Room0 = fixup.FixupID(Room0);
            Room1 = fixup.FixupID(Room1);

            base.FixupIDs(fixup);
        }
        #endregion

        #region Transform
        #region Summary
        /// <summary>
        /// Transform
        /// </summary>
        #endregion
        public override void Transform(Sketch.Sys.Transform transform, Base pSource)
        {
            // Walls viewed in elevation skip all of this and only get the base class transform.
            if (!ViewedInElevation)
            {
                // If source is passed (move/rotate operations, take baseline from source
                if (pSource != null)
                    CenterPoly = new Polygon(((Wall)pSource).CenterPoly);

                // Clearing the render list makes CameraDisplay rebuild the cached arced footing at
                // the new position.
                RenderListClear();
                CenterPoly.Transform(transform);

                // Scaling or rotation marks the wall dirty; a plain translation does not.
                if (transform.DoesScale() || transform.DoesRotate())
                {
                    Dirty = true;
                }
                // A reflection swaps the wall's room IDs, then sets the surfaces returned by
                // GetSurface(0) and GetSurface(1) back to Side 0 and Side 1.
                if (transform.DoesReflect())
                {
                    FlipRoomIDs();
                    WallSurface surf0 = GetSurface(0);
                    WallSurface surf1 = GetSurface(1);
                    surf0.Side = 0;
                    surf1.Side = 1;
                }
            }
            base.Transform(transform, pSource);
        }
        #endregion

        #region GetProperties
        #region Summary
        /// <summary>
		/// GetProperties
		/// </summary>
        #endregion
        public override void GetProperties(Properties props)
        {
            // The base class properties are listed first. End-board framing appears only for
            // non-metric sketches, and the metal-stud properties only when the host has the
            // MetalStud feature.
            base.GetProperties(props);

            if (!GetIsMetric())
                AddProperty(PropID.EndBoardFraming, props);
            AddProperty(PropID.Thickness, props);
            AddProperty(PropID.Missing, props);
            AddProperty(PropID.ExtendExternalSurfDown, props);
            AddProperty(PropID.ExtendExternalSurfDownLength, props);
            AddProperty(PropID.BaseHeight, props);
            AddProperty(PropID.ToCeiling, props);
            AddProperty(PropID.DeductOpening, props);
            AddProperty(PropID.Height, props);
            AddProperty(PropID.Bearing, props);
            AddProperty(PropID.WallHeight, props);
            AddProperty(PropID.FoundationSillPlate, props);
            AddProperty(PropID.FoundationSillState, props);
            AddProperty(PropID.FootingConstruction, props);
            AddProperty(PropID.FootingHeight, props);
            AddProperty(PropID.FootingWidth, props);
            AddProperty(PropID.RebarSize, props);
            AddProperty(PropID.RebarNumber, props);
            AddProperty(PropID.JBarType, props);
            AddProperty(PropID.Spacing, props);
            AddProperty(PropID.WallFramingTopPlates, props);
            AddProperty(PropID.WallFramingSheathing, props);
            AddProperty(PropID.ConcreteWallRebarSize, props);
            AddProperty(PropID.ConcreteWallRebarVert, props);
            AddProperty(PropID.ConcreteWallRebarHorz, props);
            AddProperty(PropID.BlockWallSize, props);
            AddProperty(PropID.HasRoofFace, props);

            AddProperty(PropID.Railing, props);
            AddProperty(PropID.HandrailHeight, props);
            AddProperty(PropID.RailingConstruction, props);
            AddProperty(PropID.FrameHandrail, props);
            AddProperty(PropID.FrameFalseCapTreads, props);
            AddProperty(PropID.SHOW_STAIRCASE_RAILING_REF_WIN, props);

            AddProperty(PropID.ExteriorHandrail, props);
            AddProperty(PropID.ExteriorBaluster, props);
            AddProperty(PropID.FramingNumNewels, props);
            AddProperty(PropID.ExteriorNewel, props);
            AddProperty(PropID.FramingNumFittings, props);
            AddProperty(PropID.ExteriorFitting, props);

            if (Host.HasFeature(ClientFeature.MetalStud))
            {
                AddProperty(PropID.WallMetalStuds, props);
                AddProperty(PropID.WallMetalHeadTrack, props);
                AddProperty(PropID.WallMetalFloorTrack, props);
                AddProperty(PropID.WallMetalStudCenters, props);
            }
        }
        #endregion
    }
}
