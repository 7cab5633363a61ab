using System;
using System.Collections.Generic;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Utils;

namespace Sketch.Busi
{
    /// <summary>Function to perform a variation of the strip packing algoithm where each new object is 
    /// placed in the first found location, based on the smallest to largest sequenced items</summary>
    internal class StripPacking
    {
        // Alglorithm location constants.
        private const double X_INFINITY = 2147483647;    //	"infinity" in x-direction/integer
        /// <summary>
        /// The strip runs along +X and downward in Y from 0 to -stripWidth, so this vector scores
        /// more leftward and lower placements higher, weighting X twice as heavily as Y.
        /// </summary>
        private const double DOWN_LEFT_VEC_X = -1.0;    //	down-left movement is ok
        private const double DOWN_LEFT_VEC_Y = -.5;    //	down-left movement is ok

        /// <summary>Strip Pack Constructor</summary>
        /// <param name="stripWidth">width of strip.</param>
        /// <param name="objs">;the polygons to be packed.</param>
        /// <param name="preFilled">;two list to store the result(the polygons and their corresponding locations).</param>
        /// <param name="duplicatePtsEps">duplicate points epsilon</param>
        /// <param name="polyInPolyEps">epsilon for checking a poly in a poly</param>
        /// <param name="aMinBEps">minkowski epsilon</param>
        /// <param name="stripPolys">strip polys</param>
        /// <param name="holes">holes</param>
        public static void GreedyFirstFit(double stripWidth,
                                          Polygons objs,
                                          Polygons preFilled,
                                          double duplicatePtsEps,
                                          double polyInPolyEps,
                                          double aMinBEps,
                                          out Polygons stripPolys,
                                          out Polygons holes)
        {      
            stripPolys = new Polygons();
            holes = new Polygons();
            Polygons biggerThanStrip = null;
            double maxStripPointX = 0;

            // Verify parameters.
            if (SktMathExt.LT0(stripWidth) ||
                objs == null) 
                return;

			// Initialise strip
			PointD p0 = PointD.Origin;
			// The strip starts as one rectangle from the origin out to X_INFINITY along the top
			// edge at y = 0 and down to y = -stripWidth.
			PointD p1 = new PointD(X_INFINITY, 0.0, 0.0);
			PointD p2 = new PointD(X_INFINITY, -stripWidth, 0.0);
			PointD p3 = new PointD(0.0, -stripWidth, 0.0);
			Polygon stripPoly = new Polygon(p0, p1, p2, p3);
			stripPolys.Add(stripPoly);

            // Prefilled shapes are cut out of the strip first, so packed objects can only go into
            // what remains.
            if (preFilled != null)
            {
                // Examine each prefilled poly.
                for (int i = 0; i < preFilled.Count; i++)
                {
                    Polygon prePoly = preFilled[i];
                    bool preUsed = false;
                    BoundingCube preBC = prePoly.GetBoundingCube();

					// Find the overlapping strip polygon.
					for (int j = stripPolys.Count - 1; j >= 0; j--)
					{
						Polygon curStripPoly = stripPolys[j];
						BoundingCube curStripBC = curStripPoly.GetBoundingCube();

						// Looping j downward lets RemoveAt(j) followed by AddRange run without
						// skipping a piece; the added pieces sit past j and this loop for the same
						// prefilled shape never visits them.
						if (BoundingCube.OverlapsXY(ref preBC, ref curStripBC, polyInPolyEps, true))
                        {
							// Create a copy of the prefilled polygon, subtract it from the strip polygon, if the polygon
							// doesn't subtract successfully we will move on to the next polygon.
                            Polygons resultPolys = new Polygons();
							PolygonIntersect.PolyIntFlag intFlag;
							curStripPoly.SubtractXY(prePoly, resultPolys, out intFlag, aMinBEps);
							// Any other intersection result means this strip piece is not
							// affected, so it stays as it is.
							if (intFlag != PolygonIntersect.PolyIntFlag.PIF_A_INSIDE_B &&
							    intFlag != PolygonIntersect.PolyIntFlag.PIF_INTERSECT_OK &&
							    intFlag != PolygonIntersect.PolyIntFlag.PIF_B_INSIDE_A_PT_ON_SIDE)
							    continue;
                            
							if (intFlag == PolygonIntersect.PolyIntFlag.PIF_A_INSIDE_B)
							{
								// Prefilled polygon subtracted successfully, remove the strip poly and replace it with the resultant 
								// polygons.
								stripPolys.RemoveAt(j);
								stripPolys.AddRange(resultPolys);
							}
							else if (!preUsed)
							{
								// Cannot subtract prefilled polygon one of 2 scenarios:
								// 1) Prefilled polygon too large for this strip, move onto the next strip poly.
								// 2) Prefilled polygon and strip polygon match exactly, this means they are joined top to bottom and going from left to right, 
								//    the polygon is a hole in our strip poly, this will have to be accounted for when packing the rest of the polygons.
								preUsed = true;
								// The prefilled shape is recorded as a hole at most once, even if
								// it overlaps several strip pieces.
								holes.Add(prePoly);
							}

							// The packed front starts past the rightmost prefilled shape, so the
							// fallback corner placement never lands on top of one.
							if(preBC.Hi.X > maxStripPointX)
							    maxStripPointX = preBC.Hi.X;
                        
						}
                    }
                }
            }

			// Remove all duplicate points from our strip polygons.
			for (int i = 0; i < stripPolys.Count; i++)
				stripPolys[i].RemoveDuplicatePointsXY(duplicatePtsEps);

            // Sort them in decreasing area.
            objs.Sort(LargestComparePolys);

			// Insert each object.
			PointD vec = new PointD(DOWN_LEFT_VEC_X, DOWN_LEFT_VEC_Y, 0.0);
			// Objects arrive here already sorted largest area first, so big shapes get the first
			// pick of space.
			for(int i = 0; i < objs.Count; i++)
            {
                Polygon norPoly = objs[i];
                double norPolyArea = norPoly.AreaXY();

                // Init a maximum movement vector.
                PointD maxMoveVec = PointD.Origin;
				double maxValue = -X_INFINITY;
                int maxStripIndex = -1;

                // Try each strip poly.
				for (int j = 0; j < stripPolys.Count; j++)
					{
                    Polygon curStripPoly = stripPolys[j];
                    // Skip strips that are too small.
					if (norPolyArea >= curStripPoly.AreaXY())
					    continue;

                    // Determine an insertion is possible.
                    PointD moveVec;
                    if (GFFFindInsertionPoint(norPoly, curStripPoly, holes, polyInPolyEps, out moveVec))
                    {
                        // Initial point must be at max.
                        double value = moveVec.DotProduct(vec);
                        // Across all pieces the placement with the highest down-left score wins;
                        // with several pieces, the order of the list only settles exact ties.
                        if (value > maxValue)
                        {
                            maxValue = value;
                            maxMoveVec = moveVec;
                            maxStripIndex = j;
                        }
                    }
                }

                BoundingCube bcObj = norPoly.GetBoundingCube();
                // The fallback puts the object's left edge at the current rightmost X and its top
                // at y = 0. For example, with maxStripPointX = 40 and a box from (2, -5) to (12,
                // 3), the move is (38, -3).
                PointD cornerVect = new PointD(maxStripPointX - bcObj.Lo.X, -bcObj.Hi.Y, 0);
                // If the fallback scores higher than every fitted spot, it is used inside the
                // piece that still reaches X_INFINITY.
                if (cornerVect.DotProduct(vec) > maxValue)
                {
                    maxMoveVec = cornerVect;
                    for(int j = 0; j< stripPolys.Count; j++)
                    {
                        if (SktMathExt.GE(stripPolys[j].GetBoundingCube().Hi.X, X_INFINITY))
                        {
                            maxStripIndex = j;
                            break;
                        }
                    }
                }

                if (maxStripIndex >= 0)
                {
                    // Translate our object accordingly.
                    norPoly.Translate(maxMoveVec);

                    // Modify our found strip poly by removing the non-overlapping portion.
                    Polygon curSP = stripPolys[maxStripIndex];
                    Polygons ioPolys = new Polygons();
                    PolygonIntersect.PolyIntFlag intFlag;
                    curSP.SubtractXY(norPoly, ioPolys, out intFlag, aMinBEps);


                    // If the chosen piece and the moved object turn out not to intersect, the
                    // object joins the row laid out after the strip.
                    if (intFlag != PolygonIntersect.PolyIntFlag.PIF_A_INSIDE_B &&
                        intFlag != PolygonIntersect.PolyIntFlag.PIF_INTERSECT_OK &&
                        intFlag != PolygonIntersect.PolyIntFlag.PIF_B_INSIDE_A_PT_ON_SIDE)
                    {
                        if (biggerThanStrip == null)
                            biggerThanStrip = new Polygons();

                        biggerThanStrip.Add(norPoly);
                        continue;
                    }

                    if (intFlag == PolygonIntersect.PolyIntFlag.PIF_A_INSIDE_B)
                    {
                        // Remove the used strip, insert the new strips if needed.
                        stripPolys.RemoveAt(maxStripIndex);
                        // The used piece is replaced by the space that remains after the object is
                        // cut from it.
                        stripPolys.AddRange(ioPolys);
                    }
                    else
                        holes.Add(norPoly);

                    // Only points further right than the current front move it, so it never goes
                    // back left.
                    foreach (PointD pt in norPoly)
                    {
                        if(pt.X > maxStripPointX)
                            maxStripPointX = pt.X;
                    }
                }
                else
                {
                    if (biggerThanStrip == null)
                        biggerThanStrip = new Polygons();

                    biggerThanStrip.Add(norPoly);
                }
            }

            if (biggerThanStrip != null)
            {
                // Leftover shapes are laid end to end past the packed front, each top-aligned at y
                // = 0, and the front grows by each shape's width.
                foreach (Polygon p in biggerThanStrip)
                {
                    BoundingCube bc = p.GetBoundingCube();
                    PointD cornerVect = new PointD(maxStripPointX - bc.Lo.X, -bc.Hi.Y, 0);
                    p.Translate(cornerVect);
                    maxStripPointX += bc.DeltaX;
                }
            }
        }

        //	Greedy First-Fit Find Insertion Points
        //
        //	Find all valid insertion points for 'obj' into 'stripPoly'.
        //	Starting position is to place the object into the corner and
        //	then try each strip vertex to find another placement point.
        //
        //	Return TRUE if at least one valid placement point.
        static bool GFFFindInsertionPoint(Polygon obj, Polygon stripPoly, Polygons holes, double polyInPolyEps, out PointD moveVec)
        {
            moveVec = PointD.Origin;
            // Match vertices of 'obj' to vertices of 'stripPoly'.
			List<KeyValuePair<int, int>> vertTable = new List<KeyValuePair<int, int>>(stripPoly.Count);

			Polygon workPoly = new Polygon();
			Polygons resultantPolys = new Polygons();
			double oA = obj.AreaXY();
			// The allowed area mismatch is 1% of the object's area, capped at 127 squared, so
			// large objects are not given a huge margin.
			double eps = Math.Min(oA * 0.01, 127 * 127);
            for(int oID  = 0;oID < obj.Count;oID++)
            {
				// The copy is reset once for each object vertex; each strip vertex then moves that
				// vertex directly onto itself, so moves do not stack up.
				workPoly.Set(obj);

				// Loop through all the points of the strip poly and translate the obj poly until a point matches.
				for (int sID = 0; sID < stripPoly.Count; sID++)
				{
					// Skip the strip poly point that is the INFINITE x point.
					PointD pt = stripPoly.GetPoint(sID);
					// The two far-right corners at X_INFINITY are never used as anchors, because
					// they are not real positions.
					if (SktMathExt.LT(pt.X, X_INFINITY))
					{
						// Translate the obj poly until the worked on point is the same as the point in the strip.
						PointD p0 = workPoly.GetPoint(oID);
						PointD moveVectEval = pt - p0;
						workPoly.Translate(moveVectEval);

						// No point because the obj bounding cube is not inside the strip poly bounding cube
						BoundingCube bc2 = workPoly.GetBoundingCube();
						BoundingCube bc1 = stripPoly.GetBoundingCube();
						if (!BoundingCube.IsAInsideBXY(ref bc2, ref bc1, polyInPolyEps))
							continue;

						bool validAdd = false;
						Polygons ioPolys = new Polygons();
						PolygonIntersect.PolyIntFlag intFlag;
						stripPoly.SubtractXY(workPoly, ioPolys, out intFlag, 0.001);

						if (intFlag == PolygonIntersect.PolyIntFlag.PIF_A_INSIDE_B)
						{
							if (ioPolys.Count == 0)
								validAdd = true;
							else
							{
								double stripPolyA = stripPoly.AreaXY();
								for (int i = 0; i < ioPolys.Count; i++)
									stripPolyA -= ioPolys[i].AreaXY();

								// When the cut leaves pieces, the fit counts only if the area
								// removed matches the object's area, meaning the whole object lay
								// inside the piece.
								validAdd = SktMathExt.EQ(stripPolyA, oA, eps);
							}
						}

						if (validAdd || intFlag == PolygonIntersect.PolyIntFlag.PIF_INTERSECT_OK || intFlag == PolygonIntersect.PolyIntFlag.PIF_B_INSIDE_A_PT_ON_SIDE)
						{
							bool hitsHole = false;
							for (int hID = 0; hID < holes.Count; hID++)
							{
								Polygon hole = holes[hID];
								BoundingCube bcH = hole.GetBoundingCube();
								if (BoundingCube.OverlapsXY(ref bc2, ref bcH, polyInPolyEps, false))
								{
									resultantPolys.Clear();
									workPoly.SubtractXY(hole, resultantPolys, out intFlag, 0.001);
									// Any contact with a hole, other than lying inside it and
									// touching its edge, rules this anchor out.
									if (intFlag != PolygonIntersect.PolyIntFlag.PIF_A_INSIDE_B_PT_ON_SIDE)
									{
										hitsHole = true;
										break;
									}
								}
							}

							if(!hitsHole)
    						    vertTable.Add(new KeyValuePair<int, int>(oID,sID));
						}
					}
				}
            }

			// Among the candidate (object vertex, strip vertex) pairs, the one whose move scores
			// highest down-left is chosen.
			bool retVal = vertTable.Count > 0;
			if (retVal)
			{
				int ptID = 0;
				double maxValue = -X_INFINITY;
				PointD vec = new PointD(DOWN_LEFT_VEC_X, DOWN_LEFT_VEC_Y, 0.0);
				for(int i = 0; i< vertTable.Count; i++)
				{
					PointD pts = stripPoly.GetPoint(vertTable[i].Value);
					PointD ptt = obj.GetPoint(vertTable[i].Key);
					PointD dp = pts - ptt;

					double curVal = dp.DotProduct(vec);
					if (curVal > maxValue)
					{
						maxValue = curVal;
						ptID = i;
					}
				}

				PointD fromPt = obj.GetPoint(vertTable[ptID].Key);
				PointD toPt = stripPoly.GetPoint(vertTable[ptID].Value);
				moveVec = toPt - fromPt;
			}

            return retVal;
        }

        // Largest Area Comparison
        static int LargestComparePolys(Polygon p1, Polygon p2)
        {
			double d1 = p1.AreaXY();
			double d2 = p2.AreaXY();

			// A NaN area sorts the first argument ahead of the second.
			if (double.IsNaN(d1)) return int.MinValue;
			if (double.IsNaN(d2)) return int.MaxValue;

			// The order is by descending area. The difference is truncated, so areas less than 1
			// apart compare as equal.
			double result = d2 - d1;

			if (result < -2147483648.0) return int.MinValue;
			if (result > 2147483647.0) return int.MaxValue;

			return (int)result;
		}

    }
}
