/*
 * Collects the walls that tie for the smallest distance during a wall merge search. AddCandidate
 * keeps a running best squared distance: a clearly closer candidate replaces the whole list, a
 * clearly farther one is rejected, and one within the tolerance joins the list, which is then
 * sorted so that the smallest t-value comes first. RemoveAllCandidates, Initialize and CopyFrom
 * reset or duplicate this state between searches.
 */
using Sketch.CoreEnumerations;
using Sketch.Geometry;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;

namespace Sketch.Busi
{
    /// <summary>
    ///This class contains the information returned from functions:
    ///BracketingIntersection, BracketLagEpsilon, BracketLead, 
    /// for connecting/enlarging walls. The
    /// candidateList contains the list of multiple intersections.
    /// e0T and e1T are the cur and candidate wall's space
    /// values where the intersection occurs
    /// </summary>
    [Serializable]
    public class MergeCandidate {
        public double e0T;
        public double e1T;
        public PointD snap0;
        public PointD snap1;
        public SktID candID;
        public Wall candWall;

        public MergeCandidate() {
            snap0 = PointD.Origin;
            snap1 = PointD.Origin;
        }
    };

    [Serializable]
    public class MergeInfo {
        public SktID e0IntersectID;
        public SktID e1IntersectID;
        public double e0IntersectT;
        public double e1IntersectT;
        public PointD e0Intersect;
        public PointD e1Intersect;
        public double mergeGridSize;
        /// <summary>
        /// Starts at Double.MaxValue so that a realistic first candidate counts as closer. It is
        /// updated only when a strictly closer candidate replaces the list, not when a tie is
        /// appended.
        /// </summary>
        public double distanceSquared;
        public Wall modWall;
        public SktID replaceWallID;
        public SktID candContainerID;
        public List<MergeCandidate>
            candidates; //select first min signed distance to intersection or min t-value.

        public uint flags;

        /// <summary>
        /// Orders candidates by the smaller of their two t-values, ascending. For example, (0.3,
        /// 0.7) gives 0.3 and (0.5, 0.2) gives 0.2, so the second sorts first. Equal minima compare
        /// as 0, and List.Sort is not stable, so their relative order is not kept.
        /// </summary>
        public static int CompareCandidates(MergeCandidate m0, MergeCandidate m1) {
            double distance0 = Math.Min(m0.e0T, m0.e1T);
            double distance1 = Math.Min(m1.e0T, m1.e1T);
            if (distance0 < distance1) {
                return -1;
            }
            if (distance0 > distance1) {
                return 1;
            }
            return 0;
        }
        public MergeInfo() {
            mergeGridSize = 0;
            distanceSquared = Double.MaxValue;
            modWall = null;
            e0IntersectID = (SktID)0;
            e1IntersectID = (SktID)0;
            replaceWallID = (SktID)0;
            flags = 0;
            e0IntersectT = Double.MaxValue;
            e1IntersectT = Double.MaxValue;
            candContainerID = (SktID)0;
            e0Intersect = PointD.Origin;
            e1Intersect = PointD.Origin;

            candidates = new List<MergeCandidate>();
        }

        //'pNewCand' is member of a Container contained by the Container of the Editee's Wall
        public bool AddCandidate(Wall pNewCand,
            double tE0, double tE1, PointD snapE0, PointD snapE1, double distSquared, double eps) {
            // Both distances are compared as square roots, so eps acts as a length tolerance. A
            // candidate that GT reports as farther than the current best under eps is rejected.
            double dist = Math.Sqrt(distSquared);
            double replaceDist = Math.Sqrt(distanceSquared);
            if (dist.GT(replaceDist, eps)) {
                return false;
            }
            // A candidate that is closer beyond the tolerance discards every earlier candidate and
            // the stored intersection IDs. It then becomes the only entry, so no sort is needed.
            if (dist.LT(replaceDist, eps)) {
                RemoveAllCandidates();
                distanceSquared = distSquared;

                MergeCandidate mc = new MergeCandidate();
                mc.e0T = tE0;
                mc.e1T = tE1;
                mc.snap0 = snapE0;
                mc.snap1 = snapE1;
                mc.candID = pNewCand.ID;
                mc.candWall = pNewCand;
                candidates.Add(mc);
                return true;
            }
            // Within eps of the current best: the candidate is added beside the others, and
            // distanceSquared keeps the earlier best value.
            MergeCandidate mcc = new MergeCandidate();
            mcc.e0T = tE0;
            mcc.e1T = tE1;
            mcc.snap0 = snapE0;
            mcc.snap1 = snapE1;
            mcc.candID = pNewCand.ID;
            mcc.candWall = pNewCand;
            candidates.Add(mcc);
            //Sort here to first min t-value between CurWall and Candidate
            candidates.Sort(CompareCandidates);
            return true;
        }

        /// <summary>
        /// Resets the best distance and the three IDs as well as clearing the list. The t-values,
        /// intersection points, flags and candContainerID are left as they are.
        /// </summary>
        public void RemoveAllCandidates() {
            distanceSquared = Double.MaxValue;
            e0IntersectID = (SktID)0;
            e1IntersectID = (SktID)0;
            replaceWallID = (SktID)0;
            candidates.Clear();
        }
        public bool CopyFrom(MergeInfo srcObj) {
            e0IntersectID = srcObj.e0IntersectID;
            e1IntersectID = srcObj.e1IntersectID;
            replaceWallID = srcObj.replaceWallID;
            e0IntersectT = srcObj.e0IntersectT;
            e1IntersectT = srcObj.e1IntersectT;
            e0Intersect = srcObj.e0Intersect;
            e1Intersect = srcObj.e1Intersect;
            mergeGridSize = srcObj.mergeGridSize;
            distanceSquared = srcObj.distanceSquared;
            modWall = srcObj.modWall;
            flags = srcObj.flags;
            candContainerID = srcObj.candContainerID;
            candidates.Clear();
            // Only references are copied, so both MergeInfo objects share the same MergeCandidate
            // instances afterwards.
            candidates.AddRange(srcObj.candidates);
            return true;
        }
        /// <summary>
        /// Unlike RemoveAllCandidates, this also clears mergeGridSize, modWall, flags and both
        /// t-values. candContainerID and the intersection points keep their values.
        /// </summary>
        public void Initialize() {
            mergeGridSize = 0;
            modWall = null;
            flags = 0;
            e0IntersectT = Double.MaxValue;
            e1IntersectT = Double.MaxValue;
            RemoveAllCandidates();
        }
    }
};
