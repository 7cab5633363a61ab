/*
 * Computes where walls and arcs meet a staircase's stepped profile, builds helper shapes for
 * treads and for the stair's start and end, and copies framing options between staircases and an
 * options object. For a wall line, IntersectStairs first tries IntersectStairsSimpleCase, then
 * lets IntersectStairsAddPoints collect riser crossings; it reverses them per IsReversed, caps
 * them at the wall ends and may project them onto a raised plane. Both point-gathering paths fall
 * back to GetTreadExtendedPoly when a line crosses no riser. GetStartAndEndPoints rebuilds
 * _angledTreadsPlaneEqPoly, which GetAngledTreadsPlaneEq later lifts into a plane. The option
 * methods either gather shared values, marking disagreements with "MULT_SELECTED" or -2, or write
 * non-sentinel values back to each staircase.
 */
using System;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.Interface.Extras;
using Sketch.CoreInterface;
using Sketch.Interface;

namespace Sketch.Busi
{
    public partial class Staircase : Room
    {
        //*** methods ***
        public Polygon IntersectStairs(in Arc arc, double wallThickness, bool closePoly)
        {
            // With no risers there is no step profile, so the arc's two end points are dropped
            // onto the stair's sloped plane and returned as an open two-point polygon.
            if (RiserCount == 0)
            {
                GetStairPlaneEq(out PlaneEq planeEq);
                var cl = new Polygon();
                cl.AddPoint(arc.StartPt.ProjectZToPlane(ref planeEq));
                cl.AddPoint(arc.EndPt.ProjectZToPlane(ref planeEq));
                return cl;
            }

            var pts = new GeomD();

            // Example: a thickness of 100 gives a skipLimit of 200, while zero gives 1016. Each
            // riser line is lengthened by this amount before the arc test.
            double skipLimit = (wallThickness == 0.0 ? 508.0 : wallThickness) * 2.0;   //there are times when wallThickness can be passed as zero. No need to skip extended segs in these cases.
            int treadCount = 0;
            foreach (var stair in AllStairs)
            {
                bool foundRiser = false;
                //extended riser lines eliminate the problem of arc intersecting just one riser Line. 
                foreach (var tstLine in stair.RiserLines)
                {
                    var newLine3 = tstLine.Extend(skipLimit);
                    var tstStartPt = newLine3.P0;
                    var tstEndPt = newLine3.P1;
                    if (arc.IntersectLine(tstStartPt, tstEndPt, out PointD intersectPt0, out _,
                        Arc.IntersectFlag.ONARC | Arc.IntersectFlag.ONLINE) != 0)
                    {
                        // A hit on the first stair sits on top of that stair, so its height is
                        // added. Other hits start at the riser's own Z.
                        var zVal = tstStartPt.Z + (stair.First ? stair.Height : 0.0);
                        var point1 = intersectPt0.SetZ(zVal);  //if first, we need to adjust for the 2" high tread and the other stairs.
                        pts.AddPoint(point1);

                        // Interior stairs get a second point at the same XY, raised by the stair
                        // height. The two points form the vertical rise of one step in the
                        // profile.
                        if (!stair.First && !stair.Last)
                        {
                            point1 = intersectPt0.SetZ(tstStartPt.Z + stair.Height);  //this is the only overlap pt... interior risers
                            pts.AddPoint(point1);
                        }
                        foundRiser = true;
                    }
                }

                //check to see if the stair passes thru tread without crossing a riser.
                if (!foundRiser)
                {
                    // this is checking the extended tread poly.
                    Staircase.Stair nextStair = null;
                    // Angled treads fan out between this stair and the next one, so the next stair
                    // is needed to build the wedge. Straight treads pass null.
                    if (_angledTreads && treadCount + 1 < AllStairs.Count)
                    {
                        nextStair = AllStairs[treadCount + 1];
                    }

                    Polygon cl = GetTreadExtendedPoly(stair, nextStair);

                    // Both arc ends must lie in the extended tread area. The end point is tested
                    // with the TREAD_THICKNESS tolerance and the start point without it.
                    if (cl != null && cl.IsPtInside(arc.StartPt, false, out int _) &&
                        cl.IsPtInside(arc.EndPt, false, out int _, TREAD_THICKNESS))
                    {
                        var arcStartPt = arc.StartPt;
                        var arcStartZPoint = arcStartPt.SetZ(stair.Tread.P0.Z);
                        pts.AddPoint(arcStartZPoint);
                        // The arc lies on a single tread, so one point at tread height is enough.
                        // The loop stops here and later stairs are not examined.
                        break;
                    }
                }

                // treadCount mirrors the foreach position so that AllStairs[treadCount + 1] is the
                // stair after the current one.
                treadCount += 1;
            }

            var tstPoly = new Polygon();
            if (pts.Count > 0)
            {
                // The temporary polygon only serves the winding test. It is cleared right after,
                // and the ordered points are rebuilt into it below.
                tstPoly.AddPoints(pts);

                // this is a flag for a too tight arc:
                if (tstPoly.IsCCWXY())
                {
                    // Counter-clockwise order in XY is flipped so that the profile always runs the
                    // same way before the arc ends are attached.
                    pts.Reverse();
                }
                
                tstPoly.Clear();

                // zrDelta is how far the first profile point sits above the arc start. Example: a
                // profile start Z of 300 and an arc start Z of 100 give 200. The new start point
                // then gets Z 100, and a last profile Z of 900 gives the end point Z 700.
                var zrDelta = pts.P0.Z - arc.StartPt.Z;

                var startPt = arc.StartPt;  //*** tread adjustment logic 
                startPt = startPt.SetZ(pts.P0.Z - zrDelta);
                
                pts.InsertPoint(0, startPt);
                
                var endPt = arc.EndPt;  //*** tread adjustment logic
                endPt = endPt.SetZ(pts.LastPoint.Z - zrDelta);
                
                pts.AddPoint(endPt);
                if (closePoly)
                {
                    // For a closed result, the profile is first copied in reverse with every Z
                    // flattened to the arc start Z. The forward profile is appended after it, so
                    // the outline runs along the base and back over the steps.
                    var revPts = new GeomD(pts.Count);
                    for (int i = pts.Count - 1;
                        i >= 0;
                        i--)  //we can add in line arc since both riser lines of arc and top of stair wall are parallel.
                    {
                        var ptx = pts[i];
                        ptx = ptx.SetZ(arc.StartPt.Z);
                        revPts.AddPoint(ptx);
                    }

                    tstPoly.AddPoints(revPts);
                }

                tstPoly.AddPoints(pts);
            }

            // If no point was collected, tstPoly stays empty and the method returns null rather
            // than an empty polygon.
            tstPoly.RemoveDuplicatePoints();
            if (tstPoly.Count == 0)
            {
                return null;
            }

            return tstPoly;
        }

        /// <summary>
        /// Decides whether the wall runs against the stair direction, which tells IntersectStairs
        /// to reverse its collected points. A missing angled-tread center falls back to the origin.
        /// </summary>
        private bool IsReversed(LineSeg wallLine)
        {
            var p0 = wallLine.P0;
            var p1 = wallLine.P1;
            bool reversed = false;
            PointD tempPt = PointD.Origin;
            if (_angledTreadCenterPt != null)
            {
                tempPt = _angledTreadCenterPt.Value;
            }
            
            if (_angledTreads)
            {
                // For angled treads, the side of the center-to-P0 line on which P1 falls is
                // compared with the stair's clockwise flag. A match means reversed.
                var testLine = new LineSeg(tempPt, p0);
                if (testLine.CCW(p1) == _angledTreadCW)
                {
                    reversed = true;
                }
            }
            else
            {
                // check if wall line if running in same or opposite direction of stairs
                var vector = wallLine.GetVector();
                // The dot product is clamped to [-1, 1] so that rounding cannot push Acos out of
                // its domain. Math.Acos returns 0 to π, so the wall counts as reversed when it
                // points more than 90 degrees away from _orientation.
                var theta = Math.Acos((_orientation.DotProduct(vector)).MinMax(-1.0, 1.0));
                if ((theta > (Math.PI / 2.0)) && (theta < (1.5 * Math.PI)))
                {
                    reversed = true;
                }
            }

            return reversed;
        }

        /// <summary>
        /// Returns a flat band along the whole wall when one height covers it, and otherwise null
        /// so that the caller walks the stairs. The cases are tried in order: one stair uses its
        /// tread Z; otherwise IntersectsStairTop may supply a height; otherwise a two-stair case
        /// uses the first tread Z.
        /// </summary>
        private Polygon IntersectStairsSimpleCase(LineSeg wallLine, double wallThickness, bool closePoly, bool isPartialMissing,
            double wallHeight)
        {
            // if not angled and single stair or wall does not intersect back of stair Riser2Line, maybe bottom stair... (called one stair)
            // return polygon if true
            // this covers top stair and maybe bottom stair.
            var allStairsCount = AllStairs.Count;

            var p0 = wallLine.P0;
            var p1 = wallLine.P1;
            bool result = false;
            double zHeight = 0.0;
            if (allStairsCount == 1)
            {
                zHeight = AllStairs[0].Tread.P0.Z;
                result = true;
            }

            if (!result)
            {
                // IntersectsStairTop sets zHeight through its out parameter. The two-stair
                // fallback below overwrites it only when this test fails.
                result = IntersectsStairTop(wallLine, wallThickness, out zHeight);
            }

            if (!result && allStairsCount == 2)
            {
                zHeight = AllStairs[0].Tread.P0.Z;
                result = true;
            }

            if (result)
            {
                // created polygon from wall line P0,P1 and the stairs height
                var cl = new Polygon();
                if (isPartialMissing)
                {
                    // For a partial missing wall, the band is raised by the wall height above the
                    // stair height.
                    zHeight += wallHeight;
                }

                var lPoint = p0.SetZ(zHeight);
                cl.AddPoint(lPoint);
                lPoint = p1.SetZ(zHeight);
                cl.AddPoint(lPoint);

                // Closing adds the wall ends at their own original Z values, so the band's bottom
                // edge follows the wall line itself.
                if (closePoly)
                {
                    cl.AddPoint(p1);
                    cl.AddPoint(p0);
                }

                return cl;
            }

            return null;
        }

        /// <summary>
        /// Walks the stairs in order and returns profile points where the wall line crosses riser
        /// lines, or one tread point if the wall lies on a single tread. The result can be empty.
        /// </summary>
        private GeomD IntersectStairsAddPoints(LineSeg wallLine)
        {
            var p0 = wallLine.P0;
            var p1 = wallLine.P1;
            var pts = new GeomD();
            var allStairsCount = AllStairs.Count;
            bool isAngledTreadsAndIntersected = false;

            // Only the first riser line of each stair is kept. These are the lines compared below
            // to find the highest crossing riser.
            var segs = new LineSegs();   //we need a list of just the risers, no overhang extended. 
            foreach (
                var tempStair in AllStairs)  //refer to the actual riser2Lines instead of the extended ones created by roomBaseCamView.
            {
                if (tempStair.RiserLines.Count > 0)
                {
                    segs.Add(tempStair.RiserLines[0]);
                }
            }


            for (int i = 0; i < allStairsCount; i++)
            {
                Stair stair = AllStairs[i];

                // extend riser line outside of stair edge so room poly intersects with it
                LineSeg tstLine = null;
                if (stair.RiserLines.Count == 1)
                {
                    tstLine = stair.RiserLines[0];
                    // A stair is tested only when it has exactly one riser line. That line is
                    // lengthened by 152400 so that a wall beyond the stair edge still crosses it.
                    tstLine = tstLine.Extend(152400.0);
                }

                if (tstLine != null && wallLine.IntersectsXY(tstLine, out uint _, out var mid, out var pt))
                {
                    if (stair.First)
                    {
                        if (_angledTreads)
                        {
                            isAngledTreadsAndIntersected = true;
                        }
                    }

                    //look for other Lines but skip over the wall Riser Lines that were used to create stairs (segs).
                    //get the zHeight at the point of intersection = max of the list of segs... see below
                    var zHeight = tstLine.P0.Z; //created this to test for highest Line
                    // Risers whose crossing with tstLine falls outside the wall segment (SnapT
                    // outside 0 to 1) can raise zHeight to their P0.Z. The point gets the highest
                    // such Z, or the tested riser's own Z if none is higher.
                    foreach (var tline in segs)
                    {
                        if (tline.IntersectsXY(tstLine, out uint inte0, out bool cl1, out PointD pt1))
                        {
                            var snapPt = wallLine.SnapT(pt1);
                            if (snapPt is < 0.0 or > 1.0)
                            {
                                var tPt = tline.P0;

                                if (tPt.Z > zHeight)
                                {
                                    zHeight = tPt.Z;//find the max zHeight. With angled stairs we will have multiple riser Lines that will give different Z heights. Need the max.
                                }
                            }
                        }
                    }

                    // AddZ adds to the intersection point's existing Z rather than replacing it.
                    pt = pt.AddZ(zHeight);
                    pts.AddPoint(pt);

                    // Every stair except the last gets a second point raised by its height,
                    // forming that step's rise.
                    if (!stair.Last)
                    {
                        pt = pt.AddZ(stair.Height);
                        pts.AddPoint(pt);
                    }
                }
                else if (pts.Count > 1)
                {
                    // Once two or more points exist, a stair the wall does not cross falls here
                    // and skips the tread test. Only for angled treads whose first stair was
                    // crossed, at index 1, are the first two points raised by this stair's height.
                    if (isAngledTreadsAndIntersected && i == 1)
                    {
                        // only if angled and last one before wall line intersect
                        // should be on slightly inside of first re-intersect with wall line
                        // need height of final stair
                        // this is the bump up
                        pts.AddZToPoint(0, stair.Height);
                        pts.AddZToPoint(1, stair.Height);
                    }
                }
                else
                {
                    // check if wall crosses tread
                    Stair nextStair = null;
                    if (_angledTreads && i + 1 < allStairsCount)
                    {
                        nextStair = AllStairs[i + 1];
                    }
                    
                    var extendedPoly = GetTreadExtendedPoly(stair, nextStair);

                    // This is reached only while fewer than two points are collected. If both wall
                    // ends lie in the extended tread, with tolerance, one point at tread height is
                    // added and the walk stops.
                    if (extendedPoly != null && extendedPoly.IsPtInside(p0, false, out int _, TREAD_THICKNESS) && extendedPoly.IsPtInside(p1, false, out int _, TREAD_THICKNESS))
                    {
                        var point1 = p0.SetZ(stair.Tread.P0.Z);
                        pts.AddPoint(point1);
                        break;
                    }
                }
            }

            return pts;
        }

        
        /// <summary>
        /// Builds the outline of a wall cut by the staircase. Both IsReversed and the simple case
        /// are evaluated first. When the simple case yields nothing, the stair profile points are
        /// capped at the wall ends and, for a partial missing wall, lifted and projected onto a
        /// raised plane. Returns null for an empty staircase or when no points are found.
        /// </summary>
        public Polygon IntersectStairs(LineSeg wallLine, double wallThickness, bool closePoly, bool isPartialMissing,
            double wallHeight)
        {
            if (AllStairs.Count < 1)
            {
                return null;
            }
            
            var p0 = wallLine.P0;
            var p1 = wallLine.P1;
            var reversed = IsReversed(wallLine);
            var retPoly = IntersectStairsSimpleCase(wallLine, wallThickness, closePoly, isPartialMissing, wallHeight);
            if (retPoly != null)
            {
                return retPoly;
            }
            
            var pts = IntersectStairsAddPoints(wallLine);
            if (reversed)
            {
                // Reversing keeps the profile running from wall P0 toward P1 when the wall opposes
                // the stair direction.
                pts.Reverse();
            }
            
            if (pts.Count == 0)
            {
                return null;
            }

            // cl2 contains the actual points
            retPoly = new Polygon();

            // top part of partial missing wall
            var cl2 = new GeomD();
            if (isPartialMissing)
            {
                // For a partial missing wall, only the profile's first and last points are kept,
                // each raised by the first stair height plus the wall height. The steps in between
                // are dropped, and the plane projection below sets the final heights.
                var stairScalarZ = AllStairs[0].Height + wallHeight;

                PointD lPoint = pts.P0.AddZ(stairScalarZ);
                cl2.AddPoint(lPoint);

                lPoint = pts.LastPoint.AddZ(stairScalarZ);
                cl2.AddPoint(lPoint);
            }

            var firstPoint = pts.P0;  //first
            var lastPoint = pts.LastPoint;  //last
            // The first stair height is added only at the higher end of the profile. Example: a
            // first Z of 1000 and a last Z of 200 put the height on the first point; if the ends
            // are reversed, it goes on the last point.
            var firstPointDelta = firstPoint.Z >= lastPoint.Z ? AllStairs[0].Height : 0.0; //firstdelta
            var lastPointDelta = firstPoint.Z >= lastPoint.Z
                ? 0.0
                : AllStairs[0].Height; //lastDelta... so we can adjust the pts based on the applicable Stair Heights. 

            // A wall end is added only when its Z differs from the neighbouring profile point
            // under SktMathExt.EQ. When the Z values match, the profile point already covers that
            // end.
            if (!SktMathExt.EQ(p0.Z, firstPoint.Z)) //if the wall*zThickness <> pts.P0.Z
            {
                var height = isPartialMissing ? firstPoint.Z + wallHeight + firstPointDelta : firstPoint.Z;
                retPoly.AddPoint(p0.SetZ(height));
            }

            retPoly.AddPoints(isPartialMissing ? cl2 : pts);

            if (!SktMathExt.EQ(p1.Z, lastPoint.Z))
            {
                var height = isPartialMissing ? lastPoint.Z + wallHeight + lastPointDelta : lastPoint.Z;
                retPoly.AddPoint(p1.SetZ(height));
            }

            // The duplicate pass runs before projection and before the closing points are added,
            // so the closing points below can repeat earlier ones.
            retPoly.RemoveDuplicatePoints();
            

            if (isPartialMissing)
            {
                PlaneEq planeEq;
                // we need a special planeEq for partials
                if (_angledTreads)
                {
                    planeEq = GetAngledTreadsPlaneEq(wallHeight);
                }
                else
                {
                    var zVal = TreadBaseHeight == 0.0 ? wallHeight + AllStairs[0].Height : wallHeight;
                    // With no tread base height, the plane is lifted by the first stair height as
                    // well as the wall height. Otherwise it is lifted only by the wall height.
                    GetStairPlaneEq(out planeEq, null, new PointD(0, 0, zVal));
                }

                retPoly.ProjectZToPlane(planeEq);
            }

            if (closePoly)
            {
                retPoly.AddPoint(p1);
                retPoly.AddPoint(p0);
                // If the outline already starts at p0, that first point is removed so that p0
                // appears only once, as the closing point.
                if (p0 == retPoly.P0)
                {
                    retPoly.RemovePoint(0);
                }
            }

            // Outlines with more than two points are reversed in place. Both branches return the
            // same polygon.
            if (retPoly.Count > 2)
            {
                retPoly.Reverse();
                return retPoly;
            }

            return retPoly;
        }

        /// <summary>
        /// Only the first stair and the last stair are checked, and the last one only when there
        /// are at least two stairs.
        /// </summary>
        public bool IsLineOnRiserLine(LineSeg line)
        {
            //**normally this will be the top stair... 
            var stairCount = AllStairs.Count;
            if (stairCount > 0 && AllStairs[0].IsLineOnRiserLine(line))
            {
                return true;
            }

            return stairCount > 1 && AllStairs[stairCount - 1].IsLineOnRiserLine(line);
        }

        /// <summary>
        /// objs must hold at least one element, because objs[0] seeds the options. If the first
        /// object is not a Staircase, the options are not seeded and later comparisons run against
        /// whatever opts already holds.
        /// </summary>
        public static void GatherStaircaseProperties(Base[] objs, IStaircaseConstrOpts opts,
            ISketchTranslator translator)
        {
            SetStaircaseOptsFromObj(objs, 0, opts);
            for (int i = 1; i < objs.Length; i++)
            {
                CompareStaircaseProps(objs, opts, i, translator);
            }
        }

        private static void CompareStaircaseProps(Base[] objs, IStaircaseConstrOpts opts, int index, ISketchTranslator translator)
        {
            // In gather mode, updateFlags is a local that is thrown away. Only the options object
            // is changed.
            UpdateType flags = 0;
            CompareStaircaseProps(objs, opts, index, false, ref flags, null, translator);
        }

        /// <summary>
        /// Compares eight framing properties of one staircase with the option values. In gather
        /// mode (setProperty false), any mismatch writes the "MULT_SELECTED" or -2 marker into
        /// opts. In set mode, a differing non-marker value is written to the staircase, and update
        /// flags and dependent properties build up through the shared arguments. Objects that are
        /// not staircases are ignored.
        /// </summary>
        private static void CompareStaircaseProps(Base[] objs, IStaircaseConstrOpts opts, int index, bool setProperty,
            ref UpdateType updateFlags, Properties depProps, ISketchTranslator translator)
        {
            if (!(objs[index] is Staircase staircase))
            {
                return;
            }

            bool isMetric = staircase.GetIsMetric();
            var prop = new Property(PropID.SFRM_ROUGH_STRINGERS, isMetric);
            staircase.GetProperty(PropID.SFRM_ROUGH_STRINGERS, prop);
            string roughStringers = opts.StaircaseRoughStringers;
            if (roughStringers != ((SKDDItem)prop.Value).PersistName)
            {
                if (setProperty)
                {
                    if (roughStringers != "MULT_SELECTED")
                    {
                        // The stored drop-down item is rebuilt from the option's persist name with
                        // its own list code and the translator. Each property below uses a
                        // different code.
                        prop.Value =
                            new SKDDItem("SKDDSS", roughStringers, translator);
                        staircase.SetProperty(prop, ref updateFlags, depProps);
                    }
                }
                else
                {
                    opts.StaircaseRoughStringers = "MULT_SELECTED";
                }
            }

            prop = new Property(PropID.SFRM_NUM_STRINGERS, isMetric);
            staircase.GetProperty(PropID.SFRM_NUM_STRINGERS, prop);
            int numRough = opts.NumRoughStringers;
            // The int option is compared with the stored uint. The -2 marker never matches a
            // stored value, so once it is set it stays set for later objects and is never written
            // back.
            if (numRough != (uint)prop.Value)
            {
                if (setProperty)
                {
                    if (numRough != -2)
                    {
                        prop.Value = (uint)numRough;
                        staircase.SetProperty(prop, ref updateFlags, depProps);
                    }
                }
                else
                {
                    opts.NumRoughStringers = -2;
                }
            }

            prop = new Property(PropID.SFRM_RISERS, isMetric);
            staircase.GetProperty(PropID.SFRM_RISERS, prop);
            string risers = opts.StaircaseRisers;
            if (risers != ((SKDDItem)prop.Value).PersistName)
            {
                if (setProperty)
                {
                    if (risers != "MULT_SELECTED")
                    {
                        prop.Value = new SKDDItem("SKDDSR", risers, translator);
                        staircase.SetProperty(prop, ref updateFlags, depProps);
                    }
                }
                else
                {
                    opts.StaircaseRisers = "MULT_SELECTED";
                }
            }

            prop = new Property(PropID.SFRM_TREADS, isMetric);
            staircase.GetProperty(PropID.SFRM_TREADS, prop);
            string treads = opts.StaircaseTreads;
            if (treads != ((SKDDItem)prop.Value).PersistName)
            {
                if (setProperty)
                {
                    if (treads != "MULT_SELECTED")
                    {
                        prop.Value = new SKDDItem("SKDDRT", treads, translator);
                        staircase.SetProperty(prop, ref updateFlags, depProps);
                    }
                }
                else
                {
                    opts.StaircaseTreads = "MULT_SELECTED";
                }
            }

            prop = new Property(PropID.SFRM_FINISHED_TREADS, isMetric);
            staircase.GetProperty(PropID.SFRM_FINISHED_TREADS, prop);
            string finishTreads = opts.StaircaseFinishedTreads;
            if (finishTreads != ((SKDDItem)prop.Value).PersistName)
            {
                if (setProperty)
                {
                    if (finishTreads != "MULT_SELECTED")
                    {
                        prop.Value = new SKDDItem("SKDDFT", finishTreads, translator);
                        staircase.SetProperty(prop, ref updateFlags, depProps);
                    }
                }
                else
                {
                    opts.StaircaseFinishedTreads = "MULT_SELECTED";
                }
            }

            prop = new Property(PropID.SFRM_STARTING_STEP, isMetric);
            staircase.GetProperty(PropID.SFRM_STARTING_STEP, prop);
            string startingStep = opts.StaircaseStartingStep;
            if (startingStep != ((SKDDItem)prop.Value).PersistName)
            {
                if (setProperty)
                {
                    if (startingStep != "MULT_SELECTED")
                    {
                        prop.Value =
                            new SKDDItem("SKDDSST", startingStep, translator);
                        staircase.SetProperty(prop, ref updateFlags, depProps);
                    }
                }
                else
                {
                    opts.StaircaseStartingStep = "MULT_SELECTED";
                }
            }

            prop = new Property(PropID.SFRM_SKIRT_WALL, isMetric);
            staircase.GetProperty(PropID.SFRM_SKIRT_WALL, prop);
            string skirtWall = opts.StaircaseSkirtWall;
            if (skirtWall != ((SKDDItem)prop.Value).PersistName)
            {
                if (setProperty)
                {
                    if (skirtWall != "MULT_SELECTED")
                    {
                        prop.Value =
                            new SKDDItem("SKDDSW", skirtWall, translator);
                        staircase.SetProperty(prop, ref updateFlags, depProps);
                    }
                }
                else
                {
                    opts.StaircaseSkirtWall = "MULT_SELECTED";
                }
            }

            prop = new Property(PropID.SFRM_SKIRT_OPEN, isMetric);
            staircase.GetProperty(PropID.SFRM_SKIRT_OPEN, prop);
            string skirtOpen = opts.StaircaseSkirtOpen;
            if (skirtOpen != ((SKDDItem)prop.Value).PersistName)
            {
                if (setProperty)
                {
                    if (skirtOpen != "MULT_SELECTED")
                    {
                        prop.Value = new SKDDItem("SKDDSO", skirtOpen, translator);
                        staircase.SetProperty(prop, ref updateFlags, depProps);
                    }
                }
                else
                {
                    opts.StaircaseSkirtOpen = "MULT_SELECTED";
                }
            }
        }

        /// <summary>
        /// Copies the object's current values straight into opts without comparison. Construction
        /// type and the exterior flag are read only here; the comparison step checks neither.
        /// </summary>
        private static void SetStaircaseOptsFromObj(Base[] objs, int index, IStaircaseConstrOpts opts)
        {
            if (!(objs[index] is Staircase staircase))
            {
                return;
            }

            bool isMetric = staircase.GetIsMetric();
            var prop = new Property(PropID.STAIRCASE_CONSTRUCTION, isMetric);
            staircase.GetProperty(PropID.STAIRCASE_CONSTRUCTION, prop);
            opts.StaircaseConstruction = (StaircaseFramingConstructionType)prop.Value;
            prop = new Property(PropID.SFRM_ROUGH_STRINGERS, isMetric);
            staircase.GetProperty(PropID.SFRM_ROUGH_STRINGERS, prop);
            opts.StaircaseRoughStringers = ((SKDDItem)prop.Value).PersistName;
            prop = new Property(PropID.SFRM_NUM_STRINGERS, isMetric);
            staircase.GetProperty(PropID.SFRM_NUM_STRINGERS, prop);
            opts.NumRoughStringers = (int)(uint)prop.Value;
            prop = new Property(PropID.SFRM_RISERS, isMetric);
            staircase.GetProperty(PropID.SFRM_RISERS, prop);
            opts.StaircaseRisers = ((SKDDItem)prop.Value).PersistName;
            prop = new Property(PropID.SFRM_TREADS, isMetric);
            staircase.GetProperty(PropID.SFRM_TREADS, prop);
            opts.StaircaseTreads = ((SKDDItem)prop.Value).PersistName;
            prop = new Property(PropID.SFRM_FINISHED_TREADS, isMetric);
            staircase.GetProperty(PropID.SFRM_FINISHED_TREADS, prop);
            opts.StaircaseFinishedTreads = ((SKDDItem)prop.Value).PersistName;
            prop = new Property(PropID.SFRM_STARTING_STEP, isMetric);
            staircase.GetProperty(PropID.SFRM_STARTING_STEP, prop);
            opts.StaircaseStartingStep = ((SKDDItem)prop.Value).PersistName;
            prop = new Property(PropID.SFRM_SKIRT_WALL, isMetric);
            staircase.GetProperty(PropID.SFRM_SKIRT_WALL, prop);
            opts.StaircaseSkirtWall = ((SKDDItem)prop.Value).PersistName;
            prop = new Property(PropID.SFRM_SKIRT_OPEN, isMetric);
            staircase.GetProperty(PropID.SFRM_SKIRT_OPEN, prop);
            opts.StaircaseSkirtOpen = ((SKDDItem)prop.Value).PersistName;
            prop = new Property(PropID.EXTERIOR, isMetric);
            staircase.GetProperty(PropID.EXTERIOR, prop);
            opts.Exterior = (bool)prop.Value;
        }

        public static void SetStaircasePropertiesFromRefWin(Base[] objs, IStaircaseConstrOpts opts, ref UpdateType updateFlags, ISketchTranslator translator)
        {
            // One dependent-properties collection and one updateFlags value are shared across
            // every object, so they build up over the whole loop.
            var depProps = new Properties(0);
            for (int i = 0; i < objs.Length; i++)
            {
                CompareStaircaseProps(objs, opts, i, true, ref updateFlags, depProps, translator);
            }
        }

        /// <summary>
        /// Returns the area in which a point counts as lying on this stair's tread. A null tread
        /// gives null. Angled treads need the next stair and give a wedge. Straight treads give a
        /// long strip. If the tread's extremes cannot be found, the result is an empty polygon
        /// rather than null.
        /// </summary>
        public Polygon GetTreadExtendedPoly(Stair thisStair, Stair nextStair)
        {
            if (thisStair.Tread == null)
            {
                return null;
            }
            
            if (_angledTreads)
            {
                if (nextStair == null)
                {
                    return null;
                }

                var tpaddVect0 = thisStair.Orientation * 152400.0;
                var centerPt = _angledTreadCenterPt != null ? _angledTreadCenterPt.Value : PointD.Origin;
                // The wedge is a triangle from the angled center out along this stair's and the
                // next stair's orientations, each scaled by 152400.
                var tstPoly = new Polygon(centerPt, centerPt + tpaddVect0, centerPt + nextStair.Orientation * 152400.0);
                return tstPoly;
            }

            var vect = thisStair.Orientation;
            var vectP90 = vect.RotateXY90();
            // The extremes are taken across the stair, perpendicular to its orientation in XY, so
            // the strip is exactly as wide as the tread.
            thisStair.Tread.GetMinMaxPoints(vectP90, out int minPoint, out int maxPoint);
            if (minPoint >= 0 && maxPoint >= 0)
            {
                var pt0 = thisStair.Tread.GetPoint(minPoint);
                var pt1 = thisStair.Tread.GetPoint(maxPoint);
                vect *= 15240000.0;

                // Both extreme points are pushed 15240000 forward and back along the orientation,
                // which makes the strip effectively unbounded along the stair run.
                var tstPoly = new Polygon(pt0 - vect, pt0 + vect, pt1 + vect, pt1 - vect);
                return tstPoly;
            }

            var retPoly = new Polygon();
            return retPoly;
        }

        /// <summary>
        /// Uses the three-point polygon that GetStartAndEndPoints last built. Each point is raised
        /// by the partial wall height on a copy, so the stored polygon is left unchanged.
        /// </summary>
        public PlaneEq GetAngledTreadsPlaneEq(double partialWallHeight)
        {
            var polyPlaneEqCpy = new Polygon(_angledTreadsPlaneEqPoly);
            for (int i = 0; i < polyPlaneEqCpy.Count; i++)
            {
                polyPlaneEqCpy.AddZToPoint(i, partialWallHeight);
            }

            return polyPlaneEqCpy.CalcPlaneEquation();
        }

        /// <summary>
        /// Finds where the stair run starts and ends in the room outline. Angled mode also rebuilds
        /// _angledTreadsPlaneEqPoly. On failure it stores the raised room in _badStairs, sets both
        /// points to the origin and returns false.
        /// </summary>
        public bool GetStartAndEndPoints(Polygon roomPoly, bool angledTreads, out PointD startPt, out PointD endPt)
        {
            if (roomPoly.Count > 0)
            {
                if (angledTreads)
                {
                    var centerPt = _angledTreadCenterPt != null ? _angledTreadCenterPt.Value : PointD.Origin;
                    var anglePts = new GeomD();
                    for (int i = 0; i < roomPoly.Count; i++)
                    {
                        var roomPt = roomPoly[i].NoZ();
                        // The ray runs from the center through the vertex and 152400 past it, so
                        // it crosses every room side behind the vertex.
                        var farPt = roomPt + PointD.ScaledVector(centerPt, roomPt, 152400.0);
                        var angledLine = new LineSeg(centerPt, farPt);
                        bool addedPt = false;
                        foreach (var anglePt in anglePts)
                        {
                            // A vertex whose ray already passes over an accepted point is skipped.
                            // The ray there is the same radial line.
                            if (angledLine.IsPtOnSegXY(anglePt))
                            {
                                addedPt = true;
                            }
                        }

                        if (!addedPt)
                        {
                            var intersectPts = new GeomD();
                            bool passedThrough = false;  //if a ray snuck through a convex corner.
                            var midPtSegs = new LineSegs();
                            // go through each roomPoly line
                            for (int j = 0; j < roomPoly.Count; j++)
                            {
                                var roomLine = roomPoly.GetSide(j);
                                if (angledLine.IntersectsXY(roomLine, out uint inter0, out var midTest, out var point))
                                {
                                    // pull out nice points from endpoints
                                    if (inter0 > 0)
                                    {
                                        intersectPts.AddPoint(point);
                                    }
                                    else
                                    {
                                        passedThrough = true;
                                    }
                                }
                                else if (midTest)
                                {
                                    midPtSegs.Add(roomLine);
                                }
                            }

                            if (!passedThrough)
                            {
                                intersectPts.RemoveDuplicatePointsXY();

                                // After XY duplicates are removed, a vertex is accepted if its ray
                                // meets the outline once, or once more than the number of sides
                                // flagged through midTest.
                                if (intersectPts.Count == 1)
                                {
                                    anglePts.AddPoint(roomPt);
                                }
                                else if (intersectPts.Count == midPtSegs.Count + 1)
                                {
                                    anglePts.AddPoint(roomPt);
                                }
                            }
                        }
                    }

                    anglePts.RemoveDuplicatePointsXY();
                    // Exactly two accepted vertices are required. Any other count falls through to
                    // the failure path.
                    if (anglePts.Count == 2)
                    {
                        startPt = anglePts.P0;
                        
                        // A short line toward the first candidate, extended by 1524 at its far
                        // end, is rotated a small step in the direction given by _angledTreadCW.
                        // If the rotated line still cuts the room, that candidate is the start;
                        // otherwise the two candidates swap roles.
                        var angleLine = LineSeg.CreateExtended(centerPt, startPt, 1524.0, LineSeg.ExtendDirection.End1);
                        angleLine = angleLine.RotateXY(_angledTreadCW ? Angle.Turn.Neg1_0 : Angle.Turn.Deg1_0, centerPt);
                        var interPolys0 = new Polygons();
                        var interPolys1 = new Polygons();

                        if (roomPoly.LineSegIntersectXY(angleLine, interPolys0, interPolys1, false))
                        {
                            endPt = anglePts.P1;
                        }
                        else
                        {
                            startPt = anglePts.P1;
                            endPt = anglePts.P0;
                        }

                        // The plane polygon gets the center and the start point at the stair start
                        // height, and the end point at the top height. Both edge points are pushed
                        // outward from the center by the wall thickness.
                        _angledTreadsPlaneEqPoly.Clear();
                        double wallThickness = GetWallThickness(out _);
                        var centerPtZ = centerPt.SetZ(StairStartHeight);
                        _angledTreadsPlaneEqPoly.AddPoint(centerPtZ);
                        var bckStairTreadPt = startPt.SetZ(StairStartHeight);
                        bckStairTreadPt += PointD.ScaledVectorXY(centerPt, bckStairTreadPt, wallThickness);
                        _angledTreadsPlaneEqPoly.AddPoint(bckStairTreadPt);
                        var frntStairTreadPt = endPt.SetZ(centerPt.Z);
                        frntStairTreadPt += PointD.ScaledVectorXY(centerPt, frntStairTreadPt, wallThickness);
                        frntStairTreadPt = frntStairTreadPt.SetZ(StairStartHeight + TotalRise);
                        _angledTreadsPlaneEqPoly.AddPoint(frntStairTreadPt);
                        return true;
                    }
                }
                else
                {
                    // For straight stairs, start and end are the room vertices lowest and highest
                    // along the stair orientation, found with small tolerances.
                    roomPoly.GetMinMaxPoints(_orientation, out int minPoint, out int maxPoint,
                        1e-6, 1e-6);
                    if (minPoint >= 0 && maxPoint >= 0)
                    {
                        startPt = roomPoly.GetPoint(minPoint);
                        endPt = roomPoly.GetPoint(maxPoint);
                        return true;
                    }
                }
            }

            if (_badStairs == null)
            {
                _badStairs = new Polygons();
            }
            else
            {
                _badStairs.Clear();
            }
            // The room outline is moved up by the stair start height plus the total rise before it
            // is stored in _badStairs. _badStairs is reused and cleared, so it holds only the
            // latest failure.
            var tstVect = new PointD(0.0, 0.0, StairStartHeight + TotalRise);
            roomPoly.Translate(tstVect);
            _badStairs.Add(roomPoly);
            startPt = PointD.Origin;
            endPt = PointD.Origin;
            return false;
        }
    }
}
