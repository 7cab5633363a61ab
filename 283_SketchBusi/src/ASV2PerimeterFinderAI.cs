/*
 * Takes a room's walls as line segments and proposes closed areas, each returned as a list of
 * sides, that a clicked point or a clicked line cuts out of that room. Reset chains the walls into
 * a bounding polygon, or into the axis-aligned box around them when the chain does not close. Both
 * public queries first check that the click falls inside the underlay image. They then classify
 * the click against a new polygon built from the bounding one, insert vertices where cut lines
 * meet walls, and split the polygon along the chain of cut points, keeping the larger part. Rays
 * toward walls run along the axes or perpendicular to a reference segment and are tested against
 * the raw wall list, with the bounding box as a fallback. The bounding polygon changes only when
 * Reset runs, which the constructor does once.
 */
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi
{
    public class ASV2PerimeterFinderAI
    {
        /// <summary>
        /// Supplies the world-to-image conversion, the image bounds check and the longest bounding
        /// length used as the length of every search ray; it is assigned only in the constructor.
        /// </summary>
        private AnnoRectNew _annoRect;
        /// <summary>
        /// Raw wall segments, which all perimeter ray searches are tested against, so they can
        /// differ from _boundingPoly when Reset falls back to a box.
        /// </summary>
        private List<LineSeg> _perimeter;
        /// <summary>
        /// Outline built by Reset; each query works on new Polygon(_boundingPoly) and inserts
        /// vertices only into that new polygon.
        /// </summary>
        private Polygon _boundingPoly;

        /// <summary>
        /// Constructor that takes an AnnoRectNew and a perimeter that represents the room in which we'll
        /// be looking to find an encapsulated area, starting at a point of click on a walkline
        /// </summary>
        /// <param name="annoRect">AnnoRect for coordinate system we're working in</param>
        /// <param name="perimeter">Polygon that represents the walls of a room</param>
        public ASV2PerimeterFinderAI(AnnoRectNew annoRect, List<LineSeg> perimeter)
        {
            _annoRect = annoRect;
            Reset(perimeter);
        }

        /// <summary>
        /// A null or empty list leaves an empty wall list and an empty polygon, after which every
        /// perimeter ray search finds nothing.
        /// </summary>
        public void Reset(List<LineSeg> perimeter)
        {
            _boundingPoly = new Polygon();
            if (perimeter == null || perimeter.Count == 0)
            {
                _perimeter = new List<LineSeg>();
                return;
            }

            // The caller's list is kept by reference, so later edits to it change the ray searches
            // but not _boundingPoly until Reset runs again.
            _perimeter = perimeter;
            _boundingPoly = new Polygon();
            LineSeg currentLine = _perimeter[0];

            // Walks the chain from the first segment: its P0 is added once, then each step adds
            // the current far end and moves to another segment sharing it, until the walk returns
            // to the start, which is therefore not added twice. Example: (0,0)-(10,0),
            // (10,0)-(10,5), (10,5)-(0,5), (0,5)-(0,0) give vertices (0,0), (10,0), (10,5), (0,5).
            PointD pt1 = currentLine.P0;
            PointD p1 = currentLine.P1;
            _boundingPoly.AddPoint(pt1);
            while (pt1 != p1)
            {
                _boundingPoly.AddPoint(p1);
                bool foundConnectingLine = false;
                foreach (LineSeg line in _perimeter)
                {
                    // Skipping the segment just walked keeps the walk from turning back along it;
                    // the first other segment in list order that touches the end point wins.
                    if (line.Equals(currentLine))
                    {
                        continue;
                    }
                    PointD A = line.P0;
                    PointD B = line.P1;
                    if (p1 == A)
                    {
                        p1 = B;
                        currentLine = line;
                        foundConnectingLine = true;
                        break;
                    }
                    if (p1 == B)
                    {
                        p1 = A;
                        currentLine = line;
                        foundConnectingLine = true;
                        break;
                    }
                }

                if (!foundConnectingLine) // we'll try to make a rectangular polygon out of the points
                {
                    // The polygon is then set with SetAsQuad to the box around every endpoint of
                    // all segments; for example an open L of (0,0)-(10,0) and (10,0)-(10,5) gives
                    // the box from (0,0) to (10,5).
                    double minx = double.MaxValue;
                    double maxx = double.MinValue;
                    double maxy = double.MinValue;
                    double miny = double.MaxValue;
                    foreach (LineSeg line in perimeter)
                    {
                        PointD A = line.P0;
                        PointD B = line.P1;
                        if (A.X < minx)
                        {
                            minx = A.X;
                        }

                        if (A.X > maxx)
                        {
                            maxx = A.X;
                        }

                        if (A.Y < miny)
                        {
                            miny = A.Y;
                        }

                        if (A.Y > maxy)
                        {
                            maxy = A.Y;
                        }

                        if (B.X < minx)
                        {
                            minx = B.X;
                        }

                        if (B.X > maxx)
                        {
                            maxx = B.X;
                        }

                        if (B.Y < miny)
                        {
                            miny = B.Y;
                        }

                        if (B.Y > maxy)
                        {
                            maxy = B.Y;
                        }
                    }
                    // Corners are named with the larger Y as upper, and Z is set to zero.
                    PointD pUL = new PointD(minx, maxy, 0);
                    PointD pUR = new PointD(maxx, maxy, 0);
                    PointD pLR = new PointD(maxx, miny, 0);
                    PointD pLL = new PointD(minx, miny, 0);
                    _boundingPoly.SetAsQuad(pUL, pUR, pLR, pLL);
                    // Ends the walk, since the loop condition could no longer be met once the
                    // chain has broken.
                    break;
                }
            }
        }

        /// <summary>
        /// Returns a List of Lists of LineSegs that define possible encapsulated areas from a click
        /// along a linesegment.
        /// If 2 perimeters, the second perimeter is the smaller of the 2
        /// </summary>
        public List<List<LineSeg>> GetPerimetersFromLineSeg(LineSeg clickLine)
        {
            if (clickLine == null)
            {
                return null;
            }

            int x0;
            int y0;
            int x1;
            int y1;
            // Rotates the image's top-left corner about the world centre by the underlay rotation;
            // that corner is passed to the conversion only when the rotation is nonzero, otherwise
            // the plain overload is used.
            PointD centerPt = _annoRect.CenterPointWorld;
            PointD vUL = _annoRect.TopLeftPoint - centerPt;
            vUL = vUL.RotateXY(_annoRect.UnderLayImageRotation.ToTurnDegrees());
            vUL = vUL + centerPt;
            if (_annoRect.UnderLayImageRotation.EQ0())
            {
                _annoRect.WorldPtToImagePt(clickLine.P0, out x0, out y0);
                _annoRect.WorldPtToImagePt(clickLine.P1, out x1, out y1);
            }
            else
            {
                _annoRect.WorldPtToImagePt(clickLine.P0, out x0, out y0, vUL, false);
                _annoRect.WorldPtToImagePt(clickLine.P1, out x1, out y1, vUL, false);
            }

            // Either endpoint outside the underlay image makes the whole query return null.
            if (!_annoRect.WithinBounds(x0, y0) || !_annoRect.WithinBounds(x1, y1))
            {
                return null;
            }
            Polygon boundingPoly = new Polygon(_boundingPoly);
            List<PointD> pointsToAdd = new List<PointD>() { clickLine.P0, clickLine.P1 };
            LineSeg intersectingLine = clickLine;
            LineSegs boundingLeafSides = boundingPoly.GetSides();
            // Shortens the click line at the first bounding side, in polygon order, that it
            // crosses with intersection flags passing the 12u mask, so the second chain point
            // becomes that crossing.
            foreach (LineSeg line in boundingLeafSides)
            {
                uint ps;
                PointD its;
                bool check;
                if (line.IntersectsXY(intersectingLine, out ps, out check, out its) && (ps & 12u) == 0u)
                {
                    intersectingLine = new LineSeg(intersectingLine.P0, its);
                    pointsToAdd[1] = its;
                    break;
                }
            }

            // Three-way result per endpoint: true when it equals a polygon vertex, false when it
            // lies inside a side, null when it is on no side; once set by one side, later sides
            // cannot change it.
            bool? isP1OnPerimeter = null;
            bool? isP2OnPerimeter = null;
            PointD p1 = intersectingLine.P0;
            PointD p2 = intersectingLine.P1;

            foreach (LineSeg line in boundingLeafSides)
            {
                PointD start = line.P0;
                PointD end = line.P1;
                if (isP1OnPerimeter == null)
                {
                    if (p1 == start || p1 == end)
                    {
                        isP1OnPerimeter = true;
                    }
                    else if (line.IsPtOnSegXY(p1))
                    {
                        isP1OnPerimeter = false;
                    }
                }
                if (isP2OnPerimeter == null)
                {
                    if (p2 == start || p2 == end)
                    {
                        isP2OnPerimeter = true;
                    }
                    else if (line.IsPtOnSegXY(p2))
                    {
                        isP2OnPerimeter = false;
                    }
                }
            }
            // An endpoint off the outline is carried to the nearest wall along an axis, except
            // straight back toward the other endpoint when that direction equals one of the four
            // axis entries.
            List<PointD> searchDirections = AxisSearchDirections();
            if (isP1OnPerimeter == null)
            {
                PointD dir = PointD.NormalizedVectorXY(p1, p2);
                searchDirections.Remove(dir);
                // Example: in a 10 by 5 room, endpoint (4,3) with the other end at (4,0) drops
                // (0,-1); rays along +x, +y and -x meet walls at distances 6, 2 and 4, so (4,5) is
                // chosen.
                LineSeg newIntersection = GetClosestPerimeterIntersection(p1, searchDirections);
                // No wall hit in any remaining direction means no closed area, so the query fails.
                if (newIntersection == null)
                {
                    return null;
                }

                PointD intPt = newIntersection.P1;
                pointsToAdd.Insert(0, intPt); // new point gets inserted before existing points
                // The wall point must be a vertex, because CutBoundingPolygon only splits at chain
                // ends it finds among the vertices.
                AddPointToPoly(boundingPoly, intPt);
            }
            else if (!isP1OnPerimeter.Value)
            {
                // An endpoint inside a side becomes a vertex for the same reason; an endpoint
                // already at a vertex needs nothing.
                AddPointToPoly(boundingPoly, p1);
            }

            if (isP2OnPerimeter == null)
            {
                PointD dir = PointD.NormalizedVectorXY(p2, p1);
                // The list is rebuilt, so a direction removed for the first endpoint is available
                // again for the second.
                searchDirections = AxisSearchDirections();
                searchDirections.Remove(dir);
                LineSeg newIntersection = GetClosestPerimeterIntersection(p2, searchDirections);
                if (newIntersection == null)
                {
                    return null;
                }

                PointD intPt = newIntersection.P1;
                // Appended so the chain runs from the first endpoint's wall point, along the click
                // line, to this wall point.
                pointsToAdd.Add(intPt);
                AddPointToPoly(boundingPoly, intPt);
            }
            else if (!isP2OnPerimeter.Value)
            {
                AddPointToPoly(boundingPoly, p2);
            }
            // Splits along the chain from its first to its last point and keeps the larger part,
            // returned as the single candidate.
            Polygon finalPoly = CutBoundingPolygon(pointsToAdd.ToArray(), boundingPoly);
            return new List<List<LineSeg>>() { finalPoly.GetSides() };
        }

        /// <summary>
        /// Gets a list of Lists of LineSegs that possible perimeters
        /// computes differently whether the point is on a perimeter or not
        /// </summary>
        public void GetPerimetersFromPoint(PointD clickPt, out List<List<LineSeg>> perimeters)
        {
            // Same image bounds check as the line query: a click outside the underlay sets
            // perimeters to null.
            int x, y;
            PointD centerPt = _annoRect.CenterPointWorld;
            PointD vUL = _annoRect.TopLeftPoint - centerPt;
            vUL = vUL.RotateXY(_annoRect.UnderLayImageRotation.ToTurnDegrees());
            vUL = vUL + centerPt;
            if (_annoRect.UnderLayImageRotation.EQ0())
            {
                _annoRect.WorldPtToImagePt(clickPt, out x, out y);
            }
            else
            {
                _annoRect.WorldPtToImagePt(clickPt, out x, out y, vUL, false);
            }

            if (!_annoRect.WithinBounds(x, y))
            {
                // do nothing, we didn't click in the image area
                perimeters = null;
                return;
            }
            Polygon boundingPoly = new Polygon(_boundingPoly);
            bool? onPerimeter = null;
            LineSegs boundingLeafSides = boundingPoly.GetSides();
            // Classifies the click by the first side it touches, true at a side's endpoint, false
            // inside a side, null on none; unlike the line query, the loop stops at the first
            // decision.
            foreach (LineSeg line in boundingLeafSides)
            {
                PointD start = line.P0;
                PointD end = line.P1;
                if (clickPt == start || clickPt == end)
                {
                    onPerimeter = true;
                    break;
                }
                if (line.IsPtOnSegXY(clickPt))
                {
                    onPerimeter = false;
                    break;
                }
            }
            // Off-wall click: the cut runs from the nearest wall to the click, then turns
            // perpendicular on each side. Example: in a 10 by 5 room, click (4,3) reaches (4,5)
            // first, the perpendiculars hit (0,3) and (10,3), and for (10,3) the chain (4,5),
            // (4,3), (10,3) splits areas 12 and 38, keeping 38.
            if (onPerimeter == null)
            {
                LineSeg intersectLs = GetClosestPerimeterIntersection(clickPt);
                if (intersectLs == null)
                {
                    perimeters = null;
                    return;
                }

                PointD pt = intersectLs.P1;
                AddPointToPoly(boundingPoly, pt);
                // The perpendicular rays start at the click, because intersectLs begins there.
                List<LineSeg> lines = GetOrthogonalLines(intersectLs);
                if (lines.Count == 0)
                {
                    perimeters = null;
                    return;
                }
                else
                {
                    // When both candidates survive, the swap below puts the one from the shorter
                    // perpendicular ray first.
                    perimeters = new List<List<LineSeg>>(lines.Count);
                    foreach (LineSeg line in lines)
                    {
                        List<PointD> pointsToAdd = new List<PointD>();
                        pointsToAdd.Add(intersectLs.P1);
                        pointsToAdd.Add(clickPt);
                        PointD lineEnd = line.P1;
                        Polygon newPoly = new Polygon(boundingPoly);
                        AddPointToPoly(newPoly, pointsToAdd[0]);
                        AddPointToPoly(newPoly, lineEnd);
                        pointsToAdd.Add(lineEnd);
                        bool onPerimeter2 = false;
                        foreach (LineSeg perimLine in boundingLeafSides)
                        {
                            if (perimLine.IsPtOnSegXY(lineEnd))
                            {
                                onPerimeter2 = true;
                                break;
                            }
                        }
                        // A ray end lying on no bounding side, such as one cut at the bounding
                        // box, is carried on along the axes to the nearest wall so the chain still
                        // ends on the outline; if no wall is found, this candidate is skipped.
                        if (!onPerimeter2)
                        {
                            List<PointD> directionsToCompute = new List<PointD>();
                            directionsToCompute.Add(new PointD(1, 0, 0));
                            directionsToCompute.Add(new PointD(0, 1, 0));
                            directionsToCompute.Add(new PointD(-1, 0, 0));
                            directionsToCompute.Add(new PointD(0, -1, 0));
                            LineSeg intersectEndPt = GetClosestPerimeterIntersection(lineEnd, directionsToCompute);
                            if (intersectEndPt == null)
                            {
                                continue;
                            }

                            PointD endPt = intersectEndPt.P1;
                            AddPointToPoly(newPoly, endPt);
                            pointsToAdd.Add(endPt);
                        }
                        // Only the chain's first and last points locate the split; the points
                        // between become the new sides.
                        Polygon polyToAdd = CutBoundingPolygon(pointsToAdd.ToArray(), newPoly);
                        perimeters.Add(polyToAdd.GetSides());
                    }
                    // Both candidates must have been kept before swapping, because candidates can
                    // be skipped by the continue above.
                    if (perimeters.Count == 2 && lines[1].GetLengthXY() < lines[0].GetLengthXY())
                    {
                        List<LineSeg> firstArea = perimeters[0];
                        perimeters[0] = perimeters[1];
                        perimeters[1] = firstArea;
                    }
                }
            }
            else if (!onPerimeter.Value) // click is on a line, but not an endpoint
            {
                LineSeg intersectPerimeterLs = null;
                // Search for the line the click point exists on 
                foreach (LineSeg line in boundingLeafSides)
                {
                    if (line.IsPtOnSegXY(clickPt))
                    {
                        intersectPerimeterLs = line;
                        break;
                    }
                }
                if (intersectPerimeterLs == null)
                {
                    perimeters = null;
                    return;
                }
                // The click becomes a vertex so the cut can start from it.
                AddPointToPoly(boundingPoly, clickPt);
                PointD pt = intersectPerimeterLs.P1;
                LineSeg intersectLs = new LineSeg(clickPt, pt); // vector from point to intersection. essentially something really small.
                // intersectLs lies along the clicked wall, so the two perpendiculars leave the
                // click, one to each side of that wall.
                List<LineSeg> lines = GetOrthogonalLines(intersectLs);
                if (lines.Count == 0)
                {
                    perimeters = null;
                    return;
                }
                else
                {
                    perimeters = new List<List<LineSeg>>(lines.Count);
                    foreach (LineSeg line in lines)
                    {
                        Polygon newPoly = new Polygon(boundingPoly);
                        PointD[] points = new PointD[2] { line.P0, line.P1 };
                        // The ray end is inserted only if it lies on a side; when it ends on the
                        // bounding box instead, the cut finds no vertex, returns an unchanged
                        // copy, and the equality test below drops that candidate.
                        AddPointToPoly(newPoly, points[1]);
                        Polygon cutPolygon = CutBoundingPolygon(points, newPoly);
                        if (!cutPolygon.EqualsXY(newPoly, 0.001))
                        {
                            perimeters.Add(cutPolygon.GetSides());
                        }
                    }
                    // As in the other branches, the candidate from the shorter ray goes first when
                    // both are kept.
                    if (perimeters.Count == 2 && lines[1].GetLengthXY() < lines[0].GetLengthXY())
                    {
                        List<LineSeg> firstPerim = perimeters[0];
                        perimeters[0] = perimeters[1];
                        perimeters[1] = firstPerim;
                    }
                }
            }
            else // the click is on the end of a line segment, so we have to calculate for both lines
            {
                // Collects every side that starts or ends at the clicked vertex, normally the two
                // meeting there.
                List<LineSeg> clickedLines = new List<LineSeg>(2);
                foreach (LineSeg ls in boundingLeafSides)
                {
                    if (clickPt == ls.P0 || clickPt == ls.P1)
                    {
                        clickedLines.Add(ls);
                    }
                }

                if (clickedLines.Count == 0)
                {
                    perimeters = null;
                    return;
                }
                List<LineSeg> resultingLines = new List<LineSeg>();
                foreach (LineSeg clickedLine in clickedLines)
                {
                    // Each touching side becomes a vector leaving the click, so its perpendiculars
                    // start at the corner.
                    PointD otherPoint = clickedLine.P0 == clickPt ? clickedLine.P1 : clickedLine.P0;
                    LineSeg clickedToOther = new LineSeg(clickPt, otherPoint);
                    resultingLines.AddRange(GetOrthogonalLines(clickedToOther));
                }

                // remove any that need removed
                List<LineSeg> removeThese = new List<LineSeg>();
                // At a square corner one side's perpendicular runs along the other side; rays
                // overlapping any clicked side within 0.001 would cut along an existing wall.
                // Example: at corner (0,0) with sides along +x and +y, the +y perpendicular of the
                // bottom side lies on the left side and is dropped.
                foreach (LineSeg line in resultingLines)
                {
                    List<LineSeg> inThis = new List<LineSeg>();
                    inThis.Add(line);
                    List<LineSeg> overlaps = new List<LineSeg>();
                    LineSeg.GetOverlappingSegments(inThis, clickedLines, overlaps, 0.001);
                    if (overlaps.Count > 0)
                    {
                        removeThese.Add(line);
                    }
                }

                // Removal happens in a separate loop because a List cannot be changed while a
                // foreach is enumerating it.
                foreach (LineSeg line in removeThese)
                {
                    resultingLines.Remove(line);
                }
                perimeters = new List<List<LineSeg>>(resultingLines.Count);
                foreach (LineSeg line in resultingLines)
                {
                    Polygon newPoly = new Polygon(boundingPoly);
                    PointD[] polySegment = new PointD[2] { line.P0, line.P1 };
                    AddPointToPoly(newPoly, polySegment[1]);
                    Polygon subPoly = CutBoundingPolygon(polySegment, newPoly);
                    perimeters.Add(subPoly.GetSides());
                }
                // resultingLines matches perimeters one to one here, since every remaining line
                // produces a candidate.
                if (resultingLines.Count == 2 && resultingLines[1].GetLengthXY() < resultingLines[0].GetLengthXY())
                {
                    List<LineSeg> firstArea = perimeters[0];
                    perimeters[0] = perimeters[1];
                    perimeters[1] = firstArea;
                }
            }
        }

        /// <summary>
        /// Gets the orthogonal lines that extend in both directions perpendicular to the lineSeg
        /// </summary>
        /// <param name="lineSeg">LineSeg to get intersections from</param>
        /// <returns>List of 0 to 2 LineSegs</returns>
        private List<LineSeg> GetOrthogonalLines(LineSeg lineSeg)
        {
            if (lineSeg == null)
            {
                return new List<LineSeg>();
            }

            // Casts two rays from P0, one along each perpendicular of the segment, built with the
            // longest bounding length; each is cut at its nearest wall or, failing that, at the
            // bounding box, and a ray cut by neither is left out.
            PointD pt = lineSeg.P0;
            double lg = _annoRect.GetLongestBoundingLength();
            PointD vec = lineSeg.GetVectorXY();
            PointD perp = vec.RotateXY90();
            PointD perp2 = vec.RotateXYMinus90();
            LineSeg intersection = new LineSeg(pt, perp, lg);
            LineSeg intersection2 = new LineSeg(pt, perp2, lg);
            LineSeg perim, perim2;
            GetClosestPerimeterIntersection(intersection, out perim, out _);
            GetClosestPerimeterIntersection(intersection2, out perim2, out _);
            if (perim == null)
            {
                // it couldn't find any intersections within the bounding box, so just get the closest
                // from the bounding box
                perim = GetClosestBoundingBoxIntersection(intersection);
            }

            if (perim2 == null)
            {
                perim2 = GetClosestBoundingBoxIntersection(intersection2);
            }
            List<LineSeg> returnSegs = new List<LineSeg>();
            if (perim != null)
            {
                returnSegs.Add(perim);
            }

            if (perim2 != null)
            {
                returnSegs.Add(perim2);
            }

            return returnSegs;
        }

        /// <summary>
        /// Method to find the closest point on the bounding box from an lineSeg that leaves the image
        /// </summary>
        /// <param name="lineSeg">Line that starts within the image</param>
        /// <returns>The 'lineSeg' param altered so that it starts within the image and ends on the edge</returns>
        private LineSeg GetClosestBoundingBoxIntersection(LineSeg lineSeg)
        {
            if (lineSeg == null || _boundingPoly == null)
            {
                return null;
            }

            // Builds four lines, each vertical or horizontal through the cube's Lo or Hi corner
            // and extended both ways by the longest bounding length; the names up, down, left and
            // right give the direction each was built in, not where it sits.
            PointD pt = lineSeg.P0;
            BoundingCube cube = _boundingPoly.GetBoundingCube();
            double length = _annoRect.GetLongestBoundingLength();
            List<LineSeg> lineSegs = new List<LineSeg>(4);
            LineSeg up = new LineSeg(cube.Lo, new PointD(0, 1, 0), length);
            up = up.Extend(length, LineSeg.ExtendDirection.Both);
            LineSeg down = new LineSeg(cube.Hi, new PointD(0, -1, 0), length);
            down = down.Extend(length, LineSeg.ExtendDirection.Both);
            LineSeg left = new LineSeg(cube.Lo, new PointD(-1, 0, 0), length);
            left = left.Extend(length, LineSeg.ExtendDirection.Both);
            LineSeg right = new LineSeg(cube.Hi, new PointD(1, 0, 0), length);
            right = right.Extend(length, LineSeg.ExtendDirection.Both);
            lineSegs.Add(up);
            lineSegs.Add(down);
            lineSegs.Add(left);
            lineSegs.Add(right);
            LineSeg bestIntersection = null;
            double shortestDistance = double.MaxValue;
            foreach (LineSeg ls in lineSegs)
            {
                PointD its;
                uint ps;
                bool check;
                if (ls.IntersectsXY(lineSeg, out ps, out check, out its))
                {
                    LineSeg newLs = new LineSeg(pt, its);
                    double distance = newLs.GetLengthXY();
                    // Crossings within 0.001 of the start are ignored, so a ray starting on a box
                    // line is not cut to zero length.
                    if (distance < shortestDistance && distance > 0.001)
                    {
                        shortestDistance = distance;
                        bestIntersection = newLs;
                    }
                }
            }
            return bestIntersection;
        }

        /// <summary>
        /// Inserts point as a vertex on the first side that contains it; a point equal to that
        /// side's endpoint, or on no side, leaves the polygon unchanged. Example: for (0,0),
        /// (10,0), (10,5), (0,5), point (4,0) goes in at index 1.
        /// </summary>
        private static void AddPointToPoly(Polygon boundingPoly, PointD point)
        {
            if (boundingPoly == null)
            {
                return;
            }

            // Sides are read from this copy while inserts go into boundingPoly.
            Polygon poly = new Polygon(boundingPoly);
            LineSeg tempIntLs;
            for (int i = 0; i < poly.Count - 1; i++)
            {
                tempIntLs = poly.GetSide(i);
                if (tempIntLs.IsPtOnSegXY(point))
                {
                    if (point != tempIntLs.P0 && point != tempIntLs.P1)
                    {
                        boundingPoly.InsertPoint(i + 1, point);
                    }
                    return;
                }
            }

            // The closing side runs from the last vertex back to the first, so appending puts the
            // point between them; for the example above, (0,2) is appended at the end.
            tempIntLs = new LineSeg(poly.LastPoint, poly[0]);
            if (tempIntLs.IsPtOnSegXY(point))
            {
                boundingPoly.AddPoint(point);
            }
        }
        /// <summary>
        /// Replaces the perimeter points in boundingPoly at the points specified by the 'points' array.
        /// Takes the larger of the 2 possible polygons (larger area)
        /// </summary>
        private static Polygon CutBoundingPolygon(PointD[] points, Polygon boundingPoly)
        {
            if (points == null || points.Length < 2 || boundingPoly == null)
            {
                return new Polygon(boundingPoly);
            }

            // Finds the vertex indices of the chain's first and last points; if a point appears
            // more than once the last index wins, and a chain end not found among the vertices
            // returns an unchanged copy.
            int indx1 = -1;
            int indx2 = -1;
            for (int i = 0; i < boundingPoly.Count; i++)
            {
                PointD pt = boundingPoly[i];
                if (points[0] == pt)
                {
                    indx1 = i;
                }

                if (points[points.Length - 1] == pt)
                {
                    indx2 = i;
                }
            }
            if (indx1 == -1 || indx2 == -1)
            {
                return new Polygon(boundingPoly); // nothing is going to change 
            }

            // Orders the ends so indx1 is below indx2 and reverses the chain to match, keeping
            // points[0] at indx1.
            if (indx1 > indx2)
            {
                int tempIndex = indx1;
                indx1 = indx2;
                indx2 = tempIndex;
                points = Enumerable.Reverse(points).ToArray();
            }

            // poly1 keeps vertices up to indx1, then the chain from its second point to its end
            // (vertex indx2), then the vertices after indx2; setting i to indx2 skips those
            // between. Example: vertices v0 to v3 with chain v1, m, v3 give v0, v1, m, v3.
            Polygon poly1 = new Polygon();
            for (int i = 0; i < boundingPoly.Count; i++)
            {
                poly1.AddPoint(boundingPoly[i]);
                if (i == indx1)
                {
                    for (int j = 1; j < points.Length; j++)
                    {
                        poly1.AddPoint(points[j]);
                    }

                    i = indx2;
                }
            }

            // poly2 is the other side: vertices indx1 to indx2-1, then the chain backwards down to
            // its second point, closing at points[0]. With the same example: v1, v2, v3, m.
            Polygon poly2 = new Polygon();
            for (int i = indx1; i < indx2; i++)
            {
                poly2.AddPoint(boundingPoly[i]);
            }

            for (int i = points.Length - 1; i > 0; i--)
            {
                poly2.AddPoint(points[i]);
            }
            // The larger area wins, poly2 on a tie; colinear sides are then merged within 0.001,
            // so chain points on a straight run disappear.
            double firstArea = poly1.AreaXY();
            double secondArea = poly2.AreaXY();
            Polygon finalPoly = firstArea > secondArea ? poly1 : poly2;
            finalPoly.CoalesceColinearSidesXYDistanceMethod(true, 0.001, true);
            return finalPoly;
        }

        /// <summary>
        /// A new list of the four axis directions, which the caller may change.
        /// </summary>
        private static List<PointD> AxisSearchDirections()
        {
            return new List<PointD>() { new PointD(1, 0, 0), new PointD(0, 1, 0), new PointD(-1, 0, 0), new PointD(0, -1, 0) };
        }

        /// <summary>
        /// Method to get the closest intersection from the _perimeter in the directions in 'searchDirections'
        /// </summary>
        /// <param name="startPt">Stating point of lines</param>
        /// <param name="searchDirections">Directions to search from the 'startPt'</param>
        /// <returns>Closest intersecting LineSeg. null if none found</returns>
        private LineSeg GetClosestPerimeterIntersection(PointD startPt, List<PointD> searchDirections = null)
        {
            // Without an explicit list, all four axes are tried.
            if (searchDirections == null)
            {
                searchDirections = AxisSearchDirections();
            }

            PointD[] dirs = searchDirections.ToArray();
            double length = _annoRect.GetLongestBoundingLength();
            LineSeg bestSoFar = null;
            double distance = double.MaxValue;
            // Each direction becomes a ray of the longest bounding length from startPt; the
            // shortest hit overall wins, and the result runs from startPt to the wall, so callers
            // read the wall point from P1.
            for (int i = 0; i < dirs.Length; i++)
            {
                LineSeg intersection = new LineSeg(startPt, dirs[i], length);
                LineSeg intersectingLine, perimLine;
                GetClosestPerimeterIntersection(intersection, out intersectingLine, out perimLine);
                if (intersectingLine != null)
                {
                    double newDist = intersectingLine.GetLengthXY();
                    if (newDist < distance)
                    {
                        distance = newDist;
                        bestSoFar = intersectingLine;
                    }
                }
            }
            return bestSoFar;
        }

        /// <summary>
        /// Tests every wall in _perimeter against lineSeg and reports the nearest crossing from
        /// lineSeg.P0, both as the segment reaching it and as the wall hit; both are null when
        /// there is none.
        /// </summary>
        private void GetClosestPerimeterIntersection(LineSeg lineSeg, out LineSeg intersectingLine, out LineSeg perimeterLine)
        {
            if (lineSeg == null)
            {
                intersectingLine = null;
                perimeterLine = null;
                return;
            }

            LineSeg bestLineSeg = null;
            LineSeg bestPerim = null;
            double distance = double.MaxValue;
            foreach (LineSeg ls in _perimeter)
            {
                bool check;
                PointD its;
                uint ps;

                if (ls.IntersectsXY(lineSeg, out ps, out check, out its, 10))
                {
                    LineSeg newLs = new LineSeg(lineSeg.P0, its);
                    double newDist = newLs.GetLengthXY();
                    // Hits within 0.001 of the start are skipped, so a ray leaving a point on a
                    // wall does not stop at that same wall.
                    if (newDist > 0.001 && newDist < distance)
                    {
                        distance = newDist;
                        bestLineSeg = newLs;
                        bestPerim = ls;
                    }
                }
            }
            intersectingLine = bestLineSeg;
            perimeterLine = bestPerim;
        }
    }
}
