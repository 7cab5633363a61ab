using System.Collections.Generic;
using Sketch;
using Sketch.Sys;

namespace Sketch.Busi
{
    /// <summary>
    /// Intended to position some set of baseobjects onto a level in nearby open area
    /// </summary>
    public partial class AutoPositionObjects
    {
        #region Constants

        /// <summary>
        /// Grid step of 60 inches in millimetres (60 * 25.4 = 1524), so every search cell and
        /// margin is 1524 mm; units throughout are millimetres.
        /// </summary>
        const double stepSize = 60 * 25.4; // 5ft

        /// <summary>
        /// With 1 the row loop stops at the first row that yields an open spot, so the later
        /// pick-the-leftmost pass only ever sees one candidate.
        /// </summary>
        const int maxBestPositionsToConsider = 1;

        /// <summary>
        /// Lets the search run 65 ft (19812 mm) past the level bounds on each axis, so a spot off
        /// the right or bottom edge of existing objects can still be found.
        /// </summary>
        const double overhangAllowed = 65 * 12 * 25.4; //65 feet; 

        #endregion

        #region auto position

        /// <summary>
        /// Attempts to find a free area with no overlapping objects for the Base object
        /// </summary>
        /// <returns>true if translationVectorXY is valid</returns>
        public static bool GetNextOpenPositionTranslationXY(Base baseObj, out PointD translationVectorXY)
        {
            // Wraps the single object so both overloads share one search over a Bases set.
            Bases bases = new Bases();
            bases.Add(baseObj);

            return GetNextOpenPositionTranslationXY(bases, out translationVectorXY);
        }

        public static bool GetNextOpenPositionTranslationXY(Bases baseObjs, out PointD translationVectorXY)
        {
            PointD curLoc;
            PointD nextLoc;
            bool wasNecessary;
            if (!GetNextOpenPosition(baseObjs, out curLoc, out nextLoc, false, out wasNecessary))
            {
                // On failure the out vector is zero so a caller that ignores the return value
                // moves nothing.
                translationVectorXY = PointD.Origin;
                return false;
            }

            // Translation is the vector from the objects' current location to the open spot.
            translationVectorXY = PointD.VectorXY(curLoc, nextLoc);
            return true;
        }

        /// <summary>
        /// Finds an open spot for the objects taken together: curLoc is the low-left corner of
        /// their combined XY bounds, nextLoc that of the open spot. The objects are searched on the
        /// first one's level and are themselves left out of the obstacles. Named by the callers
        /// above; no version held it.
        /// </summary>
        public static bool GetNextOpenPosition(Bases baseObjs, out PointD curLoc, out PointD nextLoc, bool onlyIfNecessary, out bool wasNecessary)
        {
            curLoc = PointD.Origin;
            nextLoc = PointD.Origin;
            wasNecessary = false;
            BoundingCube bounds = BoundingCube.Empty;
            Level level = null;
            if (baseObjs != null)
            {
                foreach (Base baseObj in baseObjs)
                {
                    if (baseObj == null)
                        continue;
                    level = level ?? baseObj.GetLevel();
                    bounds = bounds + baseObj.GetBoundingCube();
                }
            }
            if (level == null || bounds.IsEmpty())
                return false;
            curLoc = bounds.Lo;
            return pvtGetNextOpenPosition(in bounds, level, out nextLoc, onlyIfNecessary, out wasNecessary, baseObjs);
        }

        /// <summary>
        /// The XY bounds of the level's objects (Dimensioned children) other than those to omit,
        /// one cube each, and their union. Named by pvtGetNextOpenPosition; no version held it.
        /// </summary>
        private static void GetLevelBoundingCubes(Level level, out BoundingCube levelBounds, out List<BoundingCube> boundingRects, Bases baseObjsToOmit)
        {
            var omit = new HashSet<Base>();
            if (baseObjsToOmit != null)
            {
                foreach (Base baseObj in baseObjsToOmit)
                    omit.Add(baseObj);
            }
            levelBounds = BoundingCube.Empty;
            boundingRects = new List<BoundingCube>();
            foreach (Dimensioned obj in level.ChildrenOfType<Dimensioned>())
            {
                if (omit.Contains(obj))
                    continue;
                BoundingCube cube = obj.GetBoundingCube();
                if (cube.IsEmpty())
                    continue;
                boundingRects.Add(cube);
                levelBounds = levelBounds + cube;
            }
        }

        public static bool GetNextOpenPosition(Bases baseObjs, out PointD openPosition)
        {
            bool wasNecessary;
            PointD curPosition;
            return GetNextOpenPosition(baseObjs, out curPosition, out openPosition, false, out wasNecessary);
        }

        public static bool GetNextOpenPosition(Polygon polygon, Level level, Bases baseObjsToOmit, out PointD openPosition, bool onlyIfNecessary, out bool wasNecessary)
        {
            BoundingCube polygonCube = polygon.GetBoundingCube();
            // Objects passed to omit are left out of the level's obstacle list, so a polygon does
            // not collide with the objects it stands for.
            return pvtGetNextOpenPosition(in polygonCube, level, out openPosition, onlyIfNecessary, out wasNecessary, baseObjsToOmit);
        }

        /// <summary>
        /// Returns true if an open spot found for placing the bouningRect
        /// </summary>
        /// <param name="onlyIfNecessary">if true, only search for open position if baseobjs are overlapping level objects</param>
        /// <param name="wasNecessary">output param.  truw if the passed baseObjs were overlapping level baseobjects</param>
        private static bool pvtGetNextOpenPosition(in BoundingCube baseObjsBounds, Level level, out PointD openPosition, bool onlyIfNecessary, out bool wasNecessary, Bases baseObjsToOmit = null)
        {
            // Outputs are set before any early return so every path leaves them defined.
            wasNecessary = false;
            openPosition = PointD.Origin;

            if (level is null
                || baseObjsBounds.IsEmpty())
            {                
                return false;
            }

            BoundingCube levelBounds;
            List<BoundingCube> baseObjsBoundingRects;
            GetLevelBoundingCubes(level, out levelBounds, out baseObjsBoundingRects, baseObjsToOmit);

            // An empty level returns the origin as an open spot without searching.
            if (baseObjsBoundingRects.Count == 0
                || levelBounds.IsEmpty())
            {
                //No objects on this level so basically anywhere is a good spot
                openPosition = Sys.PointD.Origin;
                return true;
            }

            // When only checking, success with the unchanged origin means "leave it where it is";
            // callers must read wasNecessary to tell that case apart.
            if (onlyIfNecessary)
            {
                foreach(BoundingCube boundingRect in baseObjsBoundingRects)
                {
                    BoundingCube tmpCube = boundingRect;
                    // Any single XY overlap is enough to require a search, so the loop stops at
                    // the first hit.
                    if (baseObjsBounds.OverlapsXY(ref tmpCube, 0, true))
                    {
                        wasNecessary = true;
                        break;
                    }
                }

                if (!wasNecessary)
                {
                    return true;
                }
            }


            // Both boxes grow by one step so the search keeps a one-step gap around the objects
            // and around the level edge.
            BoundingCube expandedBaseObjsCube = baseObjsBounds.Expand(stepSize, stepSize, 0);
            BoundingCube expandedLevelBounds = levelBounds.Expand(stepSize, stepSize, 0);

            if (pvtGridSearch(in expandedBaseObjsCube, in expandedLevelBounds, baseObjsBoundingRects, ref openPosition))
            {
                //Return openPoint back to original point without expansion.  need to move it origAmt * 2 (hence the """*2""" below)
                openPosition = new PointD(openPosition.X + stepSize, openPosition.Y + stepSize, 0);

                return true;
            }
            else
            {
                //top right : yea. we're going to put it in the top right just below all the other peeps
                if (levelBounds.DeltaX + baseObjsBounds.DeltaX + stepSize < 5 * 12* 25.4)
                {
                    openPosition = new PointD(levelBounds.Hi.X + stepSize, levelBounds.Hi.Y - baseObjsBounds.DeltaY, 0);

                }
                else
                {
                    openPosition = new PointD(levelBounds.Lo.X, levelBounds.Lo.Y - (baseObjsBounds.DeltaY + stepSize), 0);
                }
                return true;
            }
        }

        /// <summary>
        /// Searches the level bounds for an open spot; returns true if one was found
        /// </summary>
        private static bool pvtGridSearch(
            in BoundingCube baseObjsBounds, 
            in BoundingCube levelBounds, 
            List<BoundingCube> boundingRects, 
            ref PointD openPosition)
        {
            // A null obstacle list yields no spot and leaves openPosition unchanged.
            if (boundingRects is null)
            {
                return false;
            }

            // Scan range is the level size less the object size plus the overhang, e.g. a 6000 mm
            // wide level with a 2000 mm object gives 6000 - 2000 + 19812 = 23812 mm.
            double baseObjsWidth = baseObjsBounds.DeltaX,
                    baseObjsHeight = baseObjsBounds.DeltaY,
                    maxTotalWidth = levelBounds.DeltaX - baseObjsWidth + overhangAllowed,
                    maxTotalHeight = levelBounds.DeltaY - baseObjsHeight + overhangAllowed;

            // The +1 includes the step at offset zero; 23812 / 1524 = 15.6 gives 16 horizontal
            // steps.
            int numHoriSteps = (int)(maxTotalWidth / stepSize) + 1,
                numVertSteps = (int)(maxTotalHeight / stepSize) + 1;

            double x, y;

            List<Sys.PointD> bestSpotLowLefts = new List<PointD>();

            for (int vertStepCnt = 0; vertStepCnt < numVertSteps; vertStepCnt++)
            {
                //starting the upper section first and moving down
                y = levelBounds.Hi.Y - (vertStepCnt * stepSize);


                for (int horiStepCnt = 0; horiStepCnt < numHoriSteps; horiStepCnt++)
                {
                    x = levelBounds.Lo.X + (horiStepCnt * stepSize);

                    // Candidate box has its top-left at (x, y) and extends down and right by the
                    // object size.
                    BoundingCube curTopRight = new BoundingCube(new PointD(x, y - baseObjsHeight, 0), new PointD(x + baseObjsWidth, y, 0));

                    bool overlapping = false;
                    int deltaSteps = 0;

                    for (int i = 0; i < boundingRects.Count; i++)
                    {
                        var cube = boundingRects[i];
                        if (cube.OverlapsXY(ref curTopRight, 0, true))
                        {
                            overlapping = true;
                            // Skips ahead past the blocking obstacle's right edge in whole steps;
                            // e.g. an obstacle ending 4000 mm right of x gives 2 extra steps, so
                            // the for-increment lands past it.
                            deltaSteps = (int)((cube.Hi.X - x) / stepSize);
                            break;
                        }
                    }

                    if (!overlapping)
                    {
                        bestSpotLowLefts.Add(curTopRight.Lo);

                        // Only the leftmost free cell of each row is kept, because rows are
                        // scanned left to right.
                        break;//we found our spot for this row, go to next row
                    }

                    if (deltaSteps > 0)
                    {
                        horiStepCnt += deltaSteps;
                    }
                }

                if (bestSpotLowLefts.Count >= maxBestPositionsToConsider)
                {
                    break;
                }
            }


            int bestIndex = -1;
            double deltaToBeat = double.MaxValue;

            // Among candidates the one nearest the level's left edge wins; ties keep the earlier,
            // higher row.
            for (int i = 0; i < bestSpotLowLefts.Count; i++)
            {
                var ptToConsider = bestSpotLowLefts[i];
                double deltaX = ptToConsider.X - levelBounds.Lo.X;

                if (bestIndex < 0 || deltaX < deltaToBeat)
                {
                    bestIndex = i;
                    deltaToBeat = deltaX;
                }
            }

            if (bestIndex < 0)
            {
                openPosition = PointD.Origin;
                return false;
            }

            openPosition = bestSpotLowLefts[bestIndex];

            return true;
        }
        #endregion
    }
}
