/*
 * Keeps an exterior surface's geometry as a four-point vertical extents quad, a manual-edit
 * polygon and a list of clipped final polygons, and provides sizing, editing and measurement on
 * top of them. Construct and SetExtents build the quad and clear manual edits. SetSide sends drags
 * of horizontal sides to SetSideChangesZ and drags of vertical sides to SetSideChangesXy. Those
 * methods move two quad points together, update the manual polygon while no clipping is active,
 * and then notify children. GetMeasurements assigns measurement IDs that GetLinearMeasurement
 * turns back into endpoints, and the height and width readers take Z from points 0 and 2 and the
 * footprint from side 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
    //-------------------------------------------------------------------------------------------------------
    public partial class ExteriorSurface : Dimensioned, IDumpableObject, ICanHostShape, IHasPolygon, IHasGroup, IImageInspectable
    {
        /// <summary>
        /// Converts the summed wall-opening contribution named by strName into report units. WOSF,
        /// WOSFD, EWOSF and EWOSFD are divided by an area factor and every other name by a length
        /// factor, each chosen by isMetric.
        /// </summary>
        public double GetOpeningVars(string strName, bool isMetric)
        {
            // Only the two names ending in D pass true as the second argument, so their
            // contribution also takes in what the trailing comment calls vd2.
            var val = GetWallOpeningContributions(strName, (strName.Equals("WOSFD") || strName.Equals("EWOSFD"))); //include vd2
            if ((strName.Equals("WOSF") || strName.Equals("WOSFD") || strName.Equals("EWOSF") || strName.Equals("EWOSFD")))
                val /= isMetric ? 25000.0 * 1000.0 : 2322576; //square meters or cm2 or square inches
            else
                val /= isMetric ? 5000 : 1524; //meters or cm
            return val;
        }

        /// <summary>
        /// Returns false only when the document disallows measuring this surface. In 3D, the IDs
        /// added here are the ones GetLinearMeasurement decodes, so the two methods must keep the
        /// same numbering.
        /// </summary>
        public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            Document doc = this.Document;
            if (!Measurable.AllowMeasurements(doc, this))
                return false;

            Boolean isArea = false;
            // Added in both 2D and 3D before the branch. In 2D, GetLinearMeasurement maps this ID
            // to the endpoints of side 2.
            var m0 = new LinearMeasurement(this, MSR_TYPE.MSR_EXSURF_DIST_TO_EDGE_LINES, isArea, doc);
            mmts.Add(m0);
          
            if (is3D)
            {
                // The three fixed 3D measurements correspond to the ndx 0, 1 and 2 cases of
                // GetLinearMeasurement, which read sides 0 and 1 of the extents.
                if (_extentsPoly!= null && _extentsPoly.Count > 1)
                {
                    var m1 = new LinearMeasurement(this, MSR_TYPE.MSR_BREAK      , true, doc); mmts.Add(m1);
                    var m2 = new LinearMeasurement(this, MSR_TYPE.MSR_A_IN       , true, doc); mmts.Add(m2);
                    var m3 = new LinearMeasurement(this, MSR_TYPE.MSR_A_OUT      , true, doc); mmts.Add(m3);
                }

                // Adds one measurement per side of the first final polygon, numbered from 3
                // upward. A four-sided polygon gets IDs 3, 4, 5 and 6, which GetLinearMeasurement
                // maps back to sides 0 to 3 by subtracting 3.
                if (_finalPolygons != null && _finalPolygons.Any())
                {
                    //in Romm there is a conflict with "Area" and the A_IN and A_OUT values. To avoid the confusion we will be resuming to old style measurements meaning '3'
                    uint id = 3;
                    int i = 0, l = _finalPolygons[0].Count;
                    for (; i < l; i++)
                    {
                        var m9 = new LinearMeasurement(this, (MSR_TYPE)id, true, doc);
                        mmts.Add(m9);
                        id++;
                    }
                }
                return true;
            }

            // In 2D, this surface measurement is the only one added besides m0.
            var m4 = new LinearMeasurement(this, MSR_TYPE.MSR_SURFACE_0, doc, false);
            mmts.Add(m4);

            return true;
        }

        /// <summary>
        /// Both endpoints start at the origin, so a 2D ID with no matching case still returns true,
        /// with origin endpoints.
        /// </summary>
        public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            pt0 = pt1 = PointD.Origin;
            var ndx = (int)mmt.GetID();

            if (mmt.Is3D)
            {
                // The face normal comes from the extents polygon and is added as the first offset
                // in every 3D branch below.
                var faceNormal = _extentsPoly.GetSurfaceNormal(true);
                if (ndx < 3)
                {
                    //we should know the parapet width here. it is not internally cached but it is cheap enough to just redraw the corners!
                    var seg0 = GetSide(0);
                    var seg1 = GetSide(1);
                    var pt0_0 = seg0.P0;
                    var pt0_1 = seg0.P1;
                    var pt1_0 = seg1.P0;
                    var pt1_1 = seg1.P1;

                    // Width along side 0, drawn at the mid-height of side 1. Example: if side 1
                    // runs from Z 0 to Z 3000, zmid is 1500 and both endpoints of side 0 are
                    // placed at Z 1500. The second offset moves by half of side 1's length along
                    // it.
                    if (ndx == 0)
                    {
                        var off = pt1_1 - pt1_0;
                        var d = off.Magnitude * 0.5;
                        double zmid = (pt1_0.Z + pt1_1.Z) * 0.5;
                        pt0 = pt0_0.SetZ(zmid);
                        pt1 = pt0_1.SetZ(pt0.Z);

                        mmt.Container3D.Add(new LMC_OffsetAlongVec(faceNormal, false, true, true));
                        mmt.Container3D.Add(new LMC_OffsetAlongVec(off, d, true, true));

                        return true;
                    }
                    // Vertical extent: a line at the XY midpoint of side 0 that spans the Z values
                    // of side 1's two endpoints.
                    if (ndx == 1)
                    {
                        var off = pt0_1 - pt0_0;
                        var d = off.Magnitude * 0.5;
                        var x = (pt0_0.X + pt0_1.X) * 0.5;
                        var y = (pt0_0.Y + pt0_1.Y) * 0.5;
                        pt0 = new PointD(x, y, pt1_0.Z);
                        pt1 = new PointD(x, y, pt1_1.Z);
                        mmt.Container3D.Add(new LMC_OffsetAlongVec(faceNormal, false, true, true));
                        mmt.Container3D.Add(new LMC_OffsetAlongVec(off, d, true, true));
                        return true;
                    }
                    // Offset from the parent level floor, drawn downward from pt1_0.Z by
                    // GetLevelHeightOffset. With a floor at 1000 and pt1_0.Z at 1200, height is
                    // 200 and the line runs from Z 1000 to Z 1200.
                    if (ndx == 2)
                    {
                        var off = pt0_1 - pt0_0;
                        var d = off.Magnitude * 0.5;
                        var x = (pt0_0.X + pt0_1.X) * 0.5;
                        var y = (pt0_0.Y + pt0_1.Y) * 0.5;
                        var height = GetLevelHeightOffset(); // there is no LineSeg for this so we will layout the info here
                        pt0 = new PointD(x, y, pt1_0.Z - height);
                        pt1 = new PointD(x, y, pt1_0.Z);
                        mmt.Container3D.Add(new LMC_OffsetAlongVec(faceNormal, false, true, true));
                        // The third offset argument is 1.0 or 2.0 depending on the sign of height,
                        // so a surface starting below the floor is laid out differently from one
                        // at or above it.
                        var b = height >= 0 ? 1.0 : 2.0;
                        mmt.Container3D.Add(new LMC_OffsetAlongVec(off, d, b        , true));
                        return true;
                    }
                }
                // IDs of 3 and up, as assigned in GetMeasurements, become side indexes of the
                // first final polygon. An index past its side count returns false.
                ndx -= 3; // commonize the rest, all areas are polygon sides
                if (_finalPolygons.Count <= 0 || ndx >= _finalPolygons[0].Count)
                    return false;

                _finalPolygons[0].GetSide(ndx, out pt0, out pt1);

                mmt.Container3D.Add(new LMC_OffsetAlongVec(faceNormal, false, true, true));
                
                return true;
            }

            // Takes its endpoints from the document's roof-type edge measurements. It re-centres
            // them on the extents polygon and picks the one nearest the midpoint of side 2.
            // Returns false when those measurements cannot be collected.
            if (ndx == 10000) // this is len2
            {
                EdgeMeasurements edgeMeasurements;
                if (!EdgeMeasurements.GetAllRoofTypeEdgeMeasurements(this.Document, 7620.0, out edgeMeasurements))
                    return false;
                var pt = GetSide(2).GetMidPoint();
                edgeMeasurements.UpdateByCenterPoint(_extentsPoly);
                edgeMeasurements.GetNearestMeasurement2D(pt, mmt, out pt0, out pt1);
                return true;
            }
            if (mmt.GetID() == (uint)MSR_TYPE.MSR_EXSURF_DIST_TO_EDGE_LINES)
            {
                var side2d = GetSide(2);
                pt0 = side2d.P0;
                pt1 = side2d.P1;
            }
            return true;
        }

        //-------------------------------------------------------------------------------------------------------
        public void Reset()
        {
            // Restores defaults for the clip state, parapets, roof trimming, colour, texture and
            // flags, and sets the name and code to "ES". Clip and BuildSharedSnapRecordIDs run
            // last so they see the reset values.
            ResetClipPoly();
            _parapets               = new Parapets();
            _flipParapetDirection   = false;
            RoofTrimming            = ExteriorSurfaceTrimRoofs.TRIM_BOTH;
            ParapetType             = ParapetTypeID.NONE;
            ParapetHeight           = DimDefs.DefaultParapetHeight;
            ParapetThickness        = DimDefs.DefaultParapetThickness;
            SurfaceColor            = GetDefaultSurfaceColor();
            _surfaceTexture         = 0;
            IsMissing               = false;
            ErrorState              = false;
            Name = "ES";
            Code = "ES";
            Clip();
            BuildSharedSnapRecordIDs();
        }

        //-------------------------------------------------------------------------------------------------------
        public void Construct(PointD pt0, PointD pt1, double floorBaseHeight, double height)
        {
            // Sets the same property defaults as Reset but leaves the clip state, name, code and
            // IsMissing alone. It then builds the extents quad without minimum-size enforcement.
            RoofTrimming            = ExteriorSurfaceTrimRoofs.TRIM_BOTH;
            _parapets               = new Parapets();
            _flipParapetDirection   = false;
            ParapetType             = ParapetTypeID.NONE;
            ParapetHeight           = DimDefs.DefaultParapetHeight;
            ParapetThickness        = DimDefs.DefaultParapetThickness;
            SurfaceColor            = GetDefaultSurfaceColor();
            _surfaceTexture         = 0;
            ErrorState              = false;
            SetExtents(pt0,pt1,floorBaseHeight,height,false);
        }

        /// <summary>
        /// Wraps the geometry in a new Polygon and passes it to the Polygon overload; without
        /// geometry it does a plain construct. ConsiderErrorState runs after either path.
        /// </summary>
        public void Construct(PointD pt0, PointD pt1, double floorBaseHeight, double height, GeomD manualEditingGeomD)
        {
            if (manualEditingGeomD != null)
            {
                var editPolygon = new Polygon(manualEditingGeomD); //copies the editPolygon
                Construct(pt0, pt1, floorBaseHeight, height, editPolygon);
            }
            else
            {
                Construct(pt0, pt1, floorBaseHeight, height);
            }

            this.ConsiderErrorState();
        }

        /// <summary>
        /// The base overload runs first because SetExtents clears manual editing. Assigning
        /// ManualEditPoly afterward keeps the edit, and ConstructFinalPolygons then rebuilds the
        /// final polygons from it.
        /// </summary>
        public void Construct(PointD pt0, PointD pt1, double floorBaseHeight, double height, Polygon manualEditingPolygon)
        {
            Construct(pt0, pt1, floorBaseHeight, height);
            RoofTrimming = ExteriorSurfaceTrimRoofs.TRIM_BOTH; // when editing the surface we must be outside
            if (manualEditingPolygon != null)
            {
                ManualEditPoly = new ManualEditPolygon(manualEditingPolygon);
                ConstructFinalPolygons();
            }

            this.ConsiderErrorState();
        }

        //-------------------------------------------------------------------------------------------------------
        public void SetExtents(PointD pt0, PointD pt1, double floorBaseHeight, double height, bool minSizeEnforcement)
        {
            // When enforcement is on, coincident points get pt1 moved along +X by
            // MinExteriorSurfaceLength. A segment whose squared length is at most 127*127 has pt1
            // recomputed from pt0 along its direction. Clipping and manual editing are reset after
            // the quad is built.
            if (minSizeEnforcement)
            {
                if (pt0.IsEqual(pt1,EpsilonSamePoint))
                {
                    pt1 = pt0+new PointD(DimDefs.MinExteriorSurfaceLength,0,0);
                }
                else
                {
                    var currentLine = new LineSeg(pt0, pt1);
                    if (currentLine.GetLengthSquared() <= 127 * 127)
                    {
                        var dir = currentLine.GetNonNormalizedVector();
                        pt1 = pt0 + dir * 127;
                    }
                }
            }

            _extentsPoly = Polygon.ConstructVerticalQuad(pt0, pt1, floorBaseHeight, height);
            ResetClippingAndManualEditing();
        }

        //-------------------------------------------------------------------------------------------------------
        public bool SetExtentsPoly(Polygon poly)
        {
            // Input that is not a valid vertical quad within EpsilonSamePoint leaves the current
            // extents untouched. Accepted input is copied into a new Polygon before clipping and
            // manual editing are reset.
            if (!Polygon.IsValidVerticalQuad(poly, EpsilonSamePoint))
                return false;

            _extentsPoly = new Polygon(poly);
            ResetClippingAndManualEditing();
            return true;
        }

        /// <summary>
        /// Sides 0 and 2 are the horizontal edges and change Z; sides 1 and 3 are the vertical
        /// edges and change XY. Any other index returns false.
        /// </summary>
        public bool SetSide(int sideIndex, PointD newPt, bool coaleaseManualEdits, PreserveManualEditState originalEditPolygon)
        {
            if (sideIndex == 0 || sideIndex == 2) // vertical
            {
                return SetSideChangesZ(sideIndex, newPt, coaleaseManualEdits, originalEditPolygon);
            }
            if (sideIndex == 1 || sideIndex == 3)
                return SetSideChangesXy(sideIndex, newPt, coaleaseManualEdits, originalEditPolygon);

            return false;
        }

        //-------------------------------------------------------------------------------------------------------
        /// <returns>false if a problem occurred</returns>
        public bool SetSideChangesZ(int sideIndex, PointD newPt, bool coaleaseManualEdits, PreserveManualEditState originalEditPolygon)
        {
            // Each point of the dragged side slides along the vertical side it belongs to, which
            // keeps the quad vertical. For side 0, point 0 moves toward point 3 and point 1 toward
            // point 2. For side 2, point 2 moves toward point 1 and point 3 toward point 0.
            if (!HasValidExtents()) // move this check up to setside
                return false;

            switch (sideIndex)
            {
                /* ROOM 0---1
                 *          | side 1
                 * ROOM 3---2 */
                case 0:
                case 2:
                {
                    int ptBase      = sideIndex;
                    // CircIndex wraps the index, so for side 0 the index -1 becomes 3.
                    int ptLeftBase  = _extentsPoly.CircIndex(ptBase - 1);
                    PointD res;
                    if (!GetPointByVector(_extentsPoly, ptBase, ptLeftBase, newPt, out res))
                        return false;
                    int ptFloor     = _extentsPoly.CircIndex(sideIndex+1);
                    int ptRightBase = _extentsPoly.CircIndex(ptFloor+1);
                    PointD res2;
                    if (!GetPointByVector(_extentsPoly, ptFloor, ptRightBase, newPt, out res2))
                        return false;

                    _extentsPoly.SetPoint(ptBase, res);  // respect vertical so we will still have valid surface
                    _extentsPoly.SetPoint(ptFloor,res2);

                    // newPt is replaced with the point actually reached on the vertical, so the
                    // manual-edit update below uses the constrained position.
                    newPt = res;   // done after SetPoints so undo will be correct

                    // While any clipping is active, only the extents points move and the
                    // manual-edit polygon is left alone.
                    if(!ClippingAny()) //bail out for any clip poly except the base 4 points. Just move the bottom 2 points.
                    {
                        Polygon temporaryEditingPolygon;
                        // When this call produces the new polygon by itself, the general update
                        // below is skipped and coalescing is turned off for this call.
                        if (ManualEditPolygon.UpdatePointConsiderZeroCases(sideIndex, newPt, _extentsPoly, EpsilonSamePoint, out temporaryEditingPolygon))
                        {
                            coaleaseManualEdits = false; //done coalescing
                        }
                        else
                        {

                            Polygon extentsPolyToEdit, manualEditingPolygonToUpdate;
                            // With no preserved state, the live extents and manual polygon are
                            // edited. With one, the copies taken when the drag started are used
                            // instead, so each drag step is computed from the original shape.
                            if (originalEditPolygon == null)
                            {
                                extentsPolyToEdit = _extentsPoly;
                                manualEditingPolygonToUpdate = ManualEditPoly.EditedPoly;
                            }
                            else
                            {
                                extentsPolyToEdit = originalEditPolygon.ExtentsCopy;
                                manualEditingPolygonToUpdate = originalEditPolygon.ManualEditPolygonCopy;
                            }

                            if (Polygon.NullOrEmpty(extentsPolyToEdit, 3) || Polygon.NullOrEmpty(manualEditingPolygonToUpdate, 3))
                                return false;

                            // move the vertex by the change between the current and new poly.
                            if (!ManualEditPolygon.UpdatePoint(sideIndex, newPt, extentsPolyToEdit, manualEditingPolygonToUpdate, EpsilonSamePoint,
                                out temporaryEditingPolygon))
                            {
                                // A failed update discards all clipping and manual edits and
                                // reports failure, even though the extents points were already
                                // moved above.
                                ResetClippingAndManualEditing();
                                return false;
                            }
                        }

                        // Unlike SetSideChangesXy, the result is written into the existing edited
                        // polygon instead of a new ManualEditPolygon.
                        ManualEditPoly.EditedPoly.Set(temporaryEditingPolygon);
                        if (coaleaseManualEdits)
                        {
                            bool editingAfterCoalease;
                            ManualEditingCoalesceColinearSides(out editingAfterCoalease);
                        }

                        // A manual polygon left with fewer than three points is replaced by one
                        // built from the extents.
                        if (Polygon.NullOrEmpty(ManualEditPoly.EditedPoly, 3))
                        {
                            ManualEditPoly = new ManualEditPolygon(_extentsPoly);
                        }
                    }
                    // sideIndex is 0 or 2 in this case, so this passes 0.
                    int ptParapetCheck = sideIndex == 1 ? 1 : 0;
                    UpdateChildrenAfterVertexMove(ptParapetCheck);
                    return true;
                }
            }
            return false;
        }

        //-------------------------------------------------------------------------------------------------------
        /// <returns>false if a problem occurred</returns>
        public bool SetSideChangesXy(int sideIndex, PointD newPt, bool coaleaseManualEdits, PreserveManualEditState originalEditPolygon)
        {
            // Side 1 moves points 1 and 2, and side 3 moves points 0 and 3. Each moved point takes
            // newPt's XY and keeps its own Z.
            if (!HasValidExtents()) // move this check up to setside
                return false;

            bool surfaceIsGone = false;
            switch (sideIndex)
            {
                /* ROOM 0
                 *     ---  side 1
                 * ROOM 3 */
                case 1:
                case 3:
                {
                    var ptIndexBase  = sideIndex == 1 ? 1 : 0;
                    var ptIndexFloor = sideIndex == 1 ? 2 : 3;
                    PointD pt0 = newPt.SetZ(_extentsPoly.GetPoint(ptIndexBase).Z);
                    PointD pt1 = newPt.SetZ(_extentsPoly.GetPoint(ptIndexFloor).Z);

                    _extentsPoly.SetPoint(ptIndexBase,pt0);  // respect vertical so we will still have a valid surface
                    _extentsPoly.SetPoint(ptIndexFloor,pt1);

                    if(!ClippingAny())
                    {
                        // The surface counts as gone when newPt's squared 2D distance to the
                        // opposite base point passes EQ0 with the squared minimum length as its
                        // second argument. The opposite point is point 0 for side 1 and point 1
                        // for side 3.
                        if (SktMathExt.EQ0(_extentsPoly.GetPoint(sideIndex == 1 ? 0 : 1).DistanceSquared2D(newPt)
                            , DimDefs.MinExteriorSurfaceLength * DimDefs.MinExteriorSurfaceLength))
                        {
                            surfaceIsGone = true;
                        }
                        else
                        {
                            Polygon temporaryEditingPolygon;
                            if (ManualEditPolygon.UpdatePointConsiderZeroCases(sideIndex, newPt, _extentsPoly, EpsilonSamePoint, out temporaryEditingPolygon))
                            {
                                coaleaseManualEdits = false; //done coalescing
                            }
                            else
                            {

                                // This path matches vertices with EpsilonSharedVertex, whereas the
                                // Z path uses EpsilonSamePoint.
                                Polygon extentsPolyToEdit, manualEditingPolygonToUpdate;
                                if (originalEditPolygon == null)
                                {
                                    extentsPolyToEdit = _extentsPoly;
                                    manualEditingPolygonToUpdate = ManualEditPoly.EditedPoly;
                                }
                                else
                                {
                                    extentsPolyToEdit = originalEditPolygon.ExtentsCopy;
                                    manualEditingPolygonToUpdate = originalEditPolygon.ManualEditPolygonCopy;
                                }

                                if (Polygon.NullOrEmpty(extentsPolyToEdit, 3) || Polygon.NullOrEmpty(manualEditingPolygonToUpdate, 3))
                                    return false;

                                // move the vertex by the change between the current and new poly.
                                if (!ManualEditPolygon.UpdatePoint(sideIndex, newPt, extentsPolyToEdit, manualEditingPolygonToUpdate, EpsilonSharedVertex,
                                    out temporaryEditingPolygon))
                                {
                                    ResetClippingAndManualEditing();
                                    return false;
                                }
                            }

                            // The result becomes a new ManualEditPolygon instead of being copied
                            // into the existing one.
                            ManualEditPoly = new ManualEditPolygon(temporaryEditingPolygon);
                            if (coaleaseManualEdits)
                            {
                                bool editingAfterCoalease;
                                ManualEditingCoalesceColinearSides(out editingAfterCoalease);
                            }

                            if (Polygon.NullOrEmpty(ManualEditPoly.EditedPoly, 3))
                            {
                                surfaceIsGone = true;
                            }
                        }
                    }

                    // When the surface is gone, the manual polygon is rebuilt from the moved
                    // extents, so the manual shape starts over as the plain quad.
                    if (surfaceIsGone)
                    {
                        ManualEditPoly = new ManualEditPolygon(_extentsPoly);
                    }

                    // Passes 1 for side 1 and 0 for side 3.
                    int ptParapetCheck = sideIndex == 1 ? 1 : 0;
                    UpdateChildrenAfterVertexMove(ptParapetCheck);
                    return true;
                }
            }
            return false;
        }

        //-------------------------------------------------------------------------------------------------------
        /// <returns>false if a problem occurred</returns>
        public bool SetSideChangesXy(PointD newPt0, PointD newPt1, bool coaleaseManualEdits, PreserveManualEditState originalEditPolygon)
        {
            // The manual polygon is updated first, while _extentsPoly still holds the old quad
            // that UpdateXyPointsAllowZeros reads. Only after that is the quad rebuilt from the
            // two new base points with the old heights.
            if (!HasValidExtents()) // move this check up to setside
                return false;

            if(!ClippingAny())
            {
                // This is the live extents even when a preserved state supplies the polygons being
                // updated.
                var extantsPolyToEdit = _extentsPoly;
                Polygon extentsPolyToUpdate, manualEditingPolygonToUpdate;
                if (originalEditPolygon == null)
                {
                    extentsPolyToUpdate = _extentsPoly;
                    manualEditingPolygonToUpdate = ManualEditPoly.EditedPoly;
                }
                else
                {
                    extentsPolyToUpdate = originalEditPolygon.ExtentsCopy;
                    manualEditingPolygonToUpdate =  originalEditPolygon.ManualEditPolygonCopy;
                }


                Polygon temporaryEditingPolygon;
                if (!ManualEditPolygon.UpdateXyPointsAllowZeros(newPt0, newPt1, extantsPolyToEdit, extentsPolyToUpdate,
                    manualEditingPolygonToUpdate, EpsilonSamePoint, out temporaryEditingPolygon))
                {
                    ResetClippingAndManualEditing();
                    return false;
                }

                ManualEditPoly = new ManualEditPolygon(temporaryEditingPolygon);
                if (coaleaseManualEdits)
                {
                    bool editingAfterCoalease;
                    ManualEditingCoalesceColinearSides(out editingAfterCoalease);
                }

                if (Polygon.NullOrEmpty(ManualEditPoly.EditedPoly, 3))
                {
                    ManualEditPoly = new ManualEditPolygon(_extentsPoly);
                }
            }

            double baseHeight, height;
            // Heights are read from the old quad before the next line replaces it.
            GetHeights(out baseHeight, out height);
            _extentsPoly = Polygon.ConstructVerticalQuad(newPt0, newPt1, baseHeight, height);

            // Both 0 and 1 are passed because both vertical ends may have moved.
            UpdateChildrenAfterVertexMove(0); 
            UpdateChildrenAfterVertexMove(1); //recalaulate parapet normal and child stuff
            return true;
        }

        //-------------------------------------------------------------------------------------------------------
        public void CopyProperties(ExteriorSurface copy)
        {
            // Copies trim, parapet sizes, colour, texture and render material, but not the parapet
            // type or any geometry. A custom report group carries over only when copy has a level
            // that lists a group for copy's ID.
            RoofTrimming        = copy.RoofTrimming;
            ParapetHeight       = copy.ParapetHeight;
            ParapetThickness    = copy.ParapetThickness;
            SurfaceColor        = copy.SurfaceColor;
            _surfaceTexture     = copy._surfaceTexture;
            _renderMaterialSurface   = copy._renderMaterialSurface;

          
            var level = copy.GetLevel();
            if (level != null)
            {
           
               var gr = CustomReportGroup.GetCustomReportGroupForObject(level,copy.ID);
               if ( gr != null)
                {
                    SetCustomGroup(gr.Name, false);
                }
            }
        }

        //-------------------------------------------------------------------------------------------------------
        public PointD GetPoint(int index)
        {
            return _extentsPoly.GetPoint(index);
        }

        public IEnumerable<PointD> GetPoints()
        {
            return _extentsPoly;
        }

        public LineSeg GetSide(int index)
        {
            return _extentsPoly.GetSide(index);
        }

        /// <summary>
        /// Delegates to the static overload on the extents polygon.
        /// </summary>
        public bool GetPointByVector(int ptIndex, int ptIndexFar, PointD pointToReach, out PointD newPoint)
        {
            return GetPointByVector(_extentsPoly, ptIndex, ptIndexFar, pointToReach, out newPoint);
        }
        /// <summary>
        /// Returns -1 when there are no extents; otherwise returns the wrapped index.
        /// </summary>
        public int GetExtentsIndexCircular(int index)
        {
            if (_extentsPoly != null)
                return _extentsPoly.CircIndex(index);
            return -1;
        }

        //-------------------------------------------------------------------------------------------------------
        public bool ProjectSide(int index, PointD newPoint, out LineSeg newSide)
        {
            return ProjectSide(_extentsPoly, index, newPoint, out newSide);
        }

        //-------------------------------------------------------------------------------------------------------
        public PointD GetPointCenter()
        {
            return _extentsPoly.GetCenterPoint();
        }

        /// <summary>
        /// Falls back to the extents centre on error or when there are no final polygons. Otherwise
        /// it flattens the first final polygon into the XY plane around extents point 0 by the
        /// surface angle, lets FindLabelPosition choose a point, and maps that point back onto the
        /// surface.
        /// </summary>
        public PointD GetPointCenterBestPoint()
        {
            if (ErrorState || _finalPolygons == null || !_finalPolygons.Any())
                return GetPointCenter();

            PointD projectingDipoint = _extentsPoly.P0;
            double angle = GetAngle();
            var flattenedPoly = ProjectVerticalPolygonToXY(_finalPolygons[0], projectingDipoint, angle);
            PointD centerPt = (new FindLabelPosition()).Find(flattenedPoly, 0.5);
            return UnProjectVerticalPolygonToXy(centerPt, projectingDipoint, angle);
        }

        public PointD GetFaceNormal()
        {
            return _extentsPoly.GetSurfaceNormal(true);
        }

        //-------------------------------------------------------------------------------------------------------
        public PlaneEq GetPlaneEquation()
        {
            return _extentsPoly.CalcPlaneEquation(true);
        }

        //-------------------------------------------------------------------------------------------------------
        public LineSeg Get2DSegment()
        {
            // Side 0, the base edge from point 0 to point 1, is the surface's 2D footprint; the
            // angle, width and length are all read from it.
            return GetSide(0);
        }

        //-------------------------------------------------------------------------------------------------------
        public double GetAngle()
        {
            return Get2DSegment().GetAngleXY();
        }

        //-------------------------------------------------------------------------------------------------------
        public double GetMinHeight()
        {
            // The bottom height is point 0's Z and the top is point 2's Z; GetHeight and
            // GetHeights subtract the two.
            return GetPoint(0).Z;
        }

        //-------------------------------------------------------------------------------------------------------
        public double GetMaxHeight()
        {
            return GetPoint(2).Z;
        }

        //-------------------------------------------------------------------------------------------------------
        public double GetHeight()
        {
            return GetMaxHeight() - GetMinHeight();
        }

        //-------------------------------------------------------------------------------------------------------
        public void GetHeights(out double baseHeight, out double objectHeight)
        {
            // Example: points 0 and 2 at Z 1000 and 3500 give baseHeight 1000 and objectHeight
            // 2500.
            baseHeight   = GetMinHeight();
            objectHeight = GetMaxHeight() - baseHeight;
        }

        //-------------------------------------------------------------------------------------------------------
        public double GetWidth()
        {
            return Get2DSegment().GetLengthXY();
        }

        /// <summary>
        /// Rebuilds the extents quad around the manual polygon. The Z range comes from the points'
        /// Z values and the horizontal span from each point's parameter along the current base
        /// segment. Returns false when there is no manual polygon or it is empty.
        /// </summary>
        public bool SetExtentsFromManualEditing()
        {
            if (ManualEditPoly == null || ManualEditPoly.EditedPoly.Count == 0)
            {
                return false;
            }

            double minHeight_ft = double.MaxValue;
            double maxHeight_ft = double.MinValue;

            double minWidth_ft = double.MaxValue;
            double maxWidth_ft = double.MinValue;

            var seg2D = Get2DSegment();
            var poly = ManualEditPoly.EditedPoly;
            int l = poly.Count;
            for (int i = 0; i < l; i++)
            {
                var pt = poly[i];
              
                double h = pt.Z;
                if (h < minHeight_ft)
                    minHeight_ft = h;
                if (h > maxHeight_ft)
                    maxHeight_ft = h;

                // SnapT gives the point's parameter along seg2D. The smallest and largest values
                // become the new base endpoints through GetPointByT.
                double t = seg2D.SnapT(pt);
                if (t < minWidth_ft)
                    minWidth_ft = t;
                if (t > maxWidth_ft)
                    maxWidth_ft = t;
            }
            var baseHeight = minHeight_ft;
            double height = maxHeight_ft - minHeight_ft;

            var pt0 = seg2D.GetPointByT(minWidth_ft);
            var pt1 = seg2D.GetPointByT(maxWidth_ft);
            _extentsPoly = Polygon.ConstructVerticalQuad(pt0, pt1, baseHeight, height);
            return true;
        }

        /// <summary>
        /// Each flag adds one group of lines: the base segment, the four extents sides, or the
        /// sides of every final polygon when there are any.
        /// </summary>
        public LineSegs GetAllSnappableLines(bool segment2D, bool extents, bool finalPolygons)
        {
            var results = new LineSegs();
            
            if (segment2D)
                results.Add(Get2DSegment());

            if (extents)
                results.AddRange(_extentsPoly.GetSides());

            if (finalPolygons)
            {
                if (!Polygon.NullOrEmpty(_finalPolygons))
                {
                    foreach (var poly in _finalPolygons)
                    {
                        results.AddRange(poly.GetSides());
                    }
                }
            }

            return results;
        }

        //-------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Called when the surface is HasValidExtents()... only left and right sides can be edited wall like otherwise
        /// </summary>
        public bool IsNewWidthAcceptable(int newPointIndex, PointD theNewPoint)
        {
            // For sides 1 and 3, a point farther than the minimum length from the opposite base
            // point is accepted; that point is point 0 for side 1 and point 1 for side 3. A closer
            // point is accepted only if its squared distance exceeds the squared XY length of side
            // 1. Other indexes are refused.
            switch (newPointIndex)
            {
                case 1:
                case 3:
                    int ptLeftIndex = newPointIndex == 1 ? 0 : 1;

                    double newDistSquared = theNewPoint.DistanceSquared(_extentsPoly.GetPoint(ptLeftIndex));
                    if (newDistSquared <= DimDefs.MinExteriorSurfaceLength * DimDefs.MinExteriorSurfaceLength)
                    {
                        LineSeg sideToEdit = GetSide(1);
                        double curDistSquared = sideToEdit.GetLengthSquaredXY();
                        if (newDistSquared > curDistSquared)
                            return true;
                        else
                            return false;
                    }
                    return true;
            }
            return false;
        }

        //-------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Called when the surface is HasValidExtents()... only left and right sides can be edited wall like otherwise
        /// </summary>
        public bool IsNewHeightAcceptable(int newPointIndex, PointD theNewPoint)
        {
            // For point 0, the gap runs from point 2's Z down to the new height; for point 2, it
            // runs from the new height down to point 1's Z. A gap of at least
            // MinExteriorSurfaceHeight is accepted, and any other index returns false.
            double height = theNewPoint.Z;
            double gapSize;
            switch (newPointIndex)
            {
                /* Don't use itchy old building class logic, use wall like logic!
                 *     Room 0  Room 1
                 *         \  / 
                 *  Floor  \/___
                 *         /\
                 *        /  \  Room 3  Room 2 */
                case 0:
                {
                    var height1 = _extentsPoly.P2.Z;
                    gapSize = height1 - height;
                    break;
                }
                case 2:
                {
                    var height0 = _extentsPoly.P1.Z;
                    gapSize = height - height0;
                    break;
                }
                default:
                    return false;
            }

            if (gapSize >= DimDefs.MinExteriorSurfaceHeight)
                return true;

            LineSeg sideToEdit = GetSide(1);
            double curDistSquared = sideToEdit.GetLengthSquared();
            if (gapSize > curDistSquared)
                return true;
            return false;
        }

        //-------------------------------------------------------------------------------------------------------
        public double Length()
        {
            return Get2DSegment().GetLength();
        }

        //-------------------------------------------------------------------------------------------------------
        public bool HasValidExtents()
        {
            // The Set* editors check this first, so they do nothing unless the extents form a
            // valid vertical quad within EpsilonSamePoint.
            if (!Polygon.IsValidVerticalQuad(_extentsPoly, EpsilonSamePoint))
                return false;

            return true;
        }

        public bool IsValidSize()
        {
            // Returns false when there are no extents. Otherwise it checks the base edge's 2D
            // length and the height against the surface's dimension defaults.
            if (_extentsPoly == null)
                return false;

            PointD pt0 = GetPoint(0);
            PointD pt1 = GetPoint(1);
            double base_height = GetMinHeight();
            double height = GetHeight();

            return IsValidSize(pt0, pt1, base_height, height,DimDefs);
        }

        //-------------------------------------------------------------------------------------------------------
        public static bool IsValidSize(PointD pt0, PointD pt1, double baseheight, double height, DimDefs dimdef)
        {
            // Compares squared distances to avoid a square root. Example: with a minimum length of
            // 100, points 80 apart give 6400 < 10000 and fail.
            if (pt1.DistanceSquared2D(pt0) < dimdef.MinExteriorSurfaceLength * dimdef.MinExteriorSurfaceLength)
                return false;

            if (height < dimdef.MinExteriorSurfaceHeight)
                return false;

            return true;
        }

        //-------------------------------------------------------------------------------------------------------
        public BoundingCube GetBoundingCubeFromClippedPolygon()
        {
            // Returns empty when there are no final polygons, which MinimzeExtents treats as
            // nothing to do.
            if (_finalPolygons == null)
                return BoundingCube.Empty;

            return new BoundingCube(_finalPolygons);
        }

        //-------------------------------------------------------------------------------------------------------
        public void MinimzeExtents()
        {
            // Fits the quad vertically to the Z range of the clipped final polygons, keeping base
            // points 0 and 1 for its horizontal span. Example: final polygons spanning Z 200 to
            // 2800 give a quad with base 200 and height 2600.
            if (!HasValidExtents())
                return;

            BoundingCube cube = GetBoundingCubeFromClippedPolygon();
            if (cube.IsEmpty())
                return;

            var p0 = _extentsPoly.P0;
            var p1 = _extentsPoly.P1;
            _extentsPoly = Polygon.ConstructVerticalQuad(p0, p1, cube.Lo.Z, cube.DeltaZ);
        }

        //-------------------------------------------------------------------------------------------------------
        public LineSeg Get2DSide(int side)
        {
            // One vs Three
            // This   |
            //  0-----|------1
            //  |     |      |
            //  |  P  |      | side 3
            //  |     |      |
            //  3-----|------2
            //       System returns Line 3-2 always
            var p0 = _extentsPoly.P0;
            var p1 = _extentsPoly.P1;
            LineSeg result;
            // Side 0 returns the base edge itself. Any other value returns the parallel edge,
            // offset along the face normal by ParapetThickness and reversed. Example: base
            // (0,0)-(100,0), unit normal (0,1,0) and thickness 10 give (100,10)-(0,10).
            if (side == 0)
            {
                result = new LineSeg(p0, p1);
                return result;
            }

            var normal  = _extentsPoly.GetSurfaceNormal(true) * ParapetThickness;
            var p3      = p1 + normal;
            var p2      = p0 + normal;
            result = new LineSeg(p3, p2);

            return result;
        }

        //-------------------------------------------------------------------------------------------------------
        public void MoveFullSurface(PointD addThis)
        {
            // The extents, manual and final polygons are translated by the same vector so they
            // stay aligned; openings are then updated for the vertical part of the move and
            // children are refreshed. ManualEditPoly is used here without a null check, so it must
            // be set.
            _extentsPoly.Translate(addThis);

            ManualEditPoly.Translate(addThis);
            if (_finalPolygons != null)
            {
                int i = 0, l = _finalPolygons.Count;
                for (; i < l; i++)
                    _finalPolygons[i].Translate(addThis);
            }

            UpdateOpenings(addThis.Z);
            UpdateChildrenAfterMove(); // for interior wall slices drawings
        }
        /// <summary>
        /// Returns early for a move whose Z part EQ0 treats as zero.
        /// </summary>
        private void UpdateOpenings(double verticalMove)
        {
            if(verticalMove.EQ0())
                return;
            var openingLst = GetWallOpenings();
             foreach(var opn in openingLst)
             {
                 opn.BaseHeight = opn.BaseHeight;
             }
        }
        //-------------------------------------------------------------------------------------------------------
        public double GetLevelHeightOffset() // returns this.LowerZ - parent.FloorElev
        {
            // Returns 0 when the parent is not a Level. Example: a bottom Z of 1200 over a floor
            // at 1000 gives 200.
            var parent = Parent as Level;
            return  parent == null ? 0 : GetMinHeight() - parent.FloorElev;
        }

        //-------------------------------------------------------------------------------------------------------
        public void SetLevelHeightOffset(double heightOffset) // sets this.LowerZ relative to parent.FloorElev
        {
            // Does nothing without a Level parent. Example: a floor at 1000 and an offset of 50
            // ask SetBaseHeightOffset for an absolute base of 1050.
            var parent = Parent as Level;
            if (parent == null)
                return;

            SetBaseHeightOffset(parent.FloorElev + heightOffset);
        }

        public void SetBaseHeightOffset(double baseHeight)
        {
            // Moves the whole surface instead of resizing it. Example: a bottom at 1200 asked for
            // 1050 moves by -150; a difference of zero returns early.
            var adjustBy = baseHeight - GetMinHeight();
            if (adjustBy.EQ0()) return;

            MoveFullSurface(new PointD(0,0,adjustBy));
        }

        public void SetSurfaceHeight(double newHeight)
        {
            // Heights below MinExteriorSurfaceHeight are raised to it.
            if (newHeight < DimDefs.MinExteriorSurfaceHeight)
                newHeight = DimDefs.MinExteriorSurfaceHeight;

            //just move the top middle
            var pt = GetSide(0).GetMidPoint().AddZ(newHeight);

            // Drags top side 2 to the base-edge midpoint raised by newHeight. Coalescing is on and
            // no drag state is preserved, so the manual polygon follows as it would for a live
            // edit.
            SetSideChangesZ(2, pt, true,null);
        }
    }
}
