/*
 * Groups two gable faces (A and B) and up to two hip end faces (C and D) into one roof primitive
 * around a ridge line. SetGable or SetHipNoRidge sets the gables and ridge first; AddHipEnd and
 * AddPotentialHip then test candidate end faces against that ridge. CreateBaseUnionPoly builds
 * UnionPoly, the XY union of the faces, which FPPoly, the bounds and the extend logic all read.
 * Extending to bounds runs in two calls sharing the MergePolys field: ExtendToBoundsCalcMergePolys
 * collects candidate pieces, then ExtendToBoundsApplyMergePolys validates them, unions them into
 * UnionPoly and checks the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sketch.Sys;

using Sketch.Interface.Extras;
using Sketch.CoreInterface;

using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
	/// <summary>
	/// Holds the faces, ridge and hip lines in public fields; UnionPoly comes from the base class
	/// and must be built by CreateBaseUnionPoly before any bounds or extend method runs.
	/// </summary>
	public class RIPrimGableHip :RIPrimBase, IRIPrimClass
	{
        /// <summary>
        /// Always reports GableHip, whether or not any hip end is set.
        /// </summary>
        public PrimClassEnum PrimClass { get { return PrimClassEnum.GableHip; } }
        #region IRoofPrimitiveClass members

        /// <summary>
        /// Returns the live UnionPoly object, so ExtendToBoundMergePolys changing UnionPoly in
        /// place also changes what callers of FPPoly see.
        /// </summary>
        public Polygon FPPoly
		{
			get { return UnionPoly; }
		}

        // needed for IRoofPrimitiveClass interface
        public bool DontExtendRoofWalls
        {
            // True as soon as any one of the four faces is flagged, checked in the order A, B, C,
            // D; null faces are skipped, so a primitive with no faces set returns false.
            get
            {
                if (GableFaceA != null && GableFaceA.DontExtendRoofWalls)
                    return true;

                if (GableFaceB != null && GableFaceB.DontExtendRoofWalls)
                    return true;

                if (HipEndC != null && HipEndC.DontExtendRoofWalls)
                    return true;

                if (HipEndD != null && HipEndD.DontExtendRoofWalls)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Each face's area is measured in that face's own plane, so the total is the sloped roof
        /// area rather than the XY footprint; null faces add nothing and an empty primitive yields
        /// 0.
        /// </summary>
        public double FaceArea
        {
            get
            {
                double totalArea = 0;

                PlaneEq planeEq;
                if (GableFaceA != null)
                {
                    planeEq = GableFaceA.PlaneEq;
                    totalArea += GableFaceA.Poly.Area(planeEq);
                }

                if (GableFaceB != null)
                {
                    planeEq = GableFaceB.PlaneEq;
                    totalArea += GableFaceB.Poly.Area(planeEq);
                }

                if (HipEndC != null)
                {
                    planeEq = HipEndC.PlaneEq;
                    totalArea += HipEndC.Poly.Area(planeEq);
                }

                if (HipEndD != null)
                {
                    planeEq = HipEndD.PlaneEq;
                    totalArea += HipEndD.Poly.Area(planeEq);
                }

                return totalArea;
            }
        }

        /// <summary>
        /// Decides whether the whole linked group of combine candidates must be dropped, and if so
        /// clears every reachable candidate list, not just this one.
        /// </summary>
        public void CleanUpCombineCandidates(RIPrimitives badConns)
        {
            bool del = false;
            // When this primitive itself is bad, the candidate scan is skipped because the
            // following foreach is the body of the else branch.
            if (badConns.Contains(this))
                del = true;
            else

            // if the dontExtendWall flag isn't the same for all the candidates, delete this entire list of candidates
            foreach (RIPrimGableHip candidate in CombineCandidates)
            {
                // A primitive may list itself among its candidates; that entry is ignored here and
                // in ClearCombineCandidates.
                if (candidate == this)
                    continue;

                // Any candidate other than this one forces deletion if its wall flag differs, if
                // either side has a hip end, or if it is listed as bad. So a hip primitive that
                // has even one other candidate always loses the whole group.
                if (candidate.DontExtendRoofWalls != this.DontExtendRoofWalls ||
                    this.IsHip || candidate.IsHip ||
                    badConns.Contains(candidate))
                {
                    del = true;
                    break;
                }
            }

            // A fresh visited list is passed so the recursive clear starts with nothing marked as
            // done.
            if (del)
            {
                List<RIPrimGableHip> alreadyCleared = new List<RIPrimGableHip>();
                ClearCombineCandidates(alreadyCleared);
            }
        }

        /// <summary>
        /// Walks the candidate graph depth first and empties every list reachable from here;
        /// alreadyCleared is the visited set that stops endless recursion on mutual links such as A
        /// listing B while B lists A.
        /// </summary>
        public void ClearCombineCandidates(List<RIPrimGableHip> alreadyCleared)
        {
            alreadyCleared.Add(this);

            foreach (RIPrimGableHip candidate in CombineCandidates)
            {
                // The visited check uses List.Contains, so each step costs time linear in the
                // number already cleared.
                if (candidate == this || alreadyCleared.Contains(candidate))
                    continue;

                candidate.ClearCombineCandidates(alreadyCleared);
            }

            // The own list is emptied only after the recursion, since the foreach above is still
            // enumerating it and clearing it earlier would end the walk.
            this.CombineCandidates.Clear();
        }
        #endregion

        /// <summary>
        /// The two faces are assigned even when false is returned. With checkLineType set, only
        /// shared lines of type Ridge count; with it unset, a null filter is passed to
        /// FindCommonLines.
        /// </summary>
        public bool SetGable(RIFace gableFaceA, RIFace gableFaceB, bool checkLineType)
		{
			this.GableFaceA = gableFaceA;
			this.GableFaceB = gableFaceB;

            RILineType[] inclLineTypes = null;
            if (checkLineType)
                inclLineTypes = new RILineType[] { RILineType.Ridge };

            RILineSegs commonLines = gableFaceA.FindCommonLines(gableFaceB, inclLineTypes);
			// Exactly one shared line is required; zero, two or more shared lines, or a null
			// result, reject the pair.
			if (commonLines == null || commonLines.Count != 1)
				return false;

			this.RidgeLine = commonLines[0];
			return true;
		}

		/// <summary>
		/// Sets a primitive with all four faces but a ridge that has no length: all faces must peak
		/// at the same Z as face A's highest point along its slope direction.
		/// </summary>
		public bool SetHipNoRidge(RIFace sideA, RIFace sideB, RIFace hip1, RIFace hip2)
		{
			GableFaceA = sideA;
			GableFaceB = sideB;

			HipEndC = hip1;
			HipEndD = hip2;

			PointD faceAPt, pt;
            PlaneEq planeEq = sideA.PlaneEq;
            // The XY vector of face A's plane gives the direction along which GetMinMaxPoints
            // ranks the points; maxI is taken as the ridge-side point.
            PointD planeEqVecXY = planeEq.GetVectorXY();
            
            int minI, maxI;
			// The two 1e-6 values are the tolerances passed to GetMinMaxPoints.
			sideA.Poly.GetMinMaxPoints(planeEqVecXY, out minI, out maxI, 1e-6, 1e-6);
			faceAPt = sideA.Poly.GetPoint(maxI);
			
			// check that the face A and B are at the highest Z
			if (!faceAPt.Z.EQ(sideB.Poly.GetMaxZ()))
				return false;

			// check that the ride faces are at the highest Z
			if (!faceAPt.Z.EQ(hip1.Poly.GetMaxZ()))
				return false;

			if (!faceAPt.Z.EQ(hip2.Poly.GetMaxZ()))
				return false;

			// pt is the same point as faceAPt, so RidgeLine starts and ends at one point; the
			// ridge length is zero after this call.
			pt = faceAPt;

			RidgeLine = new RILineSeg(faceAPt, pt, RILineType.Ridge);

			return true;
		}

        /// <summary>
        /// Records hipFace in PotentialHips without making it an end; GableFaceA and GableFaceB
        /// must already be set since both are dereferenced.
        /// </summary>
        public bool AddPotentialHip(RIFace hipFace)
        {
            RILineType[] lineTypes = new RILineType[] { RILineType.Ridge };
            // Only Ridge-typed shared lines count, and the Count of each result is read directly,
            // so FindCommonLines must return a list here.
            RILineSegs linesA = GableFaceA.FindCommonLines(hipFace, lineTypes);
            RILineSegs linesB = GableFaceB.FindCommonLines(hipFace, lineTypes);

            RILineSeg hipLine;
            // The face must share exactly one ridge-typed line with one gable and none with the
            // other; one line with each gable, or none at all, returns false.
            if (linesA.Count == 1 && linesB.Count == 0)
                hipLine = linesA[0];
            else if (linesB.Count == 1 && linesA.Count == 0)
                hipLine = linesB[0];
            else
                return false;

            PointD ridgePt, faceCPt;
            ridgePt = hipLine.P0;
            faceCPt = hipLine.P1;
            PointD ridgePtAdj, ridgePtOpp;
            
            // Only the true or false result is used here; the two returned ridge points are
            // discarded.
            if (!HipLineConnectsToRidge(ridgePt, faceCPt, out ridgePtAdj, out ridgePtOpp))
                return false;

            PotentialHips.Add(hipFace);
            return true;
        }

		/// <summary>
		/// Fills hip end C first, then D; a third call returns false once both are set. The
		/// matching HipLines fields are reset to null when the shared lines fail ValidHipLines.
		/// </summary>
		public bool AddHipEnd(RIFace hipFace, bool isDutch, bool checkLineTypes)
		{
            RILineType[] inclLineTypes = null;
            if (checkLineTypes)
                inclLineTypes = new RILineType[] { RILineType.Ridge };

            // Each hip end must share exactly one line with each gable; those lines are kept in
            // HipLinesAC and HipLinesBC for ExtendFaces to use later.
            if (HipEndC == null)
			{
                HipLinesAC = GableFaceA.FindCommonLines(hipFace, inclLineTypes);
                HipLinesBC = GableFaceB.FindCommonLines(hipFace, inclLineTypes);

				if (!ValidHipLines(HipLinesAC, HipLinesBC, isDutch))
				{
					HipLinesAC = null;
					HipLinesBC = null;
					return false;
				}

				// For a Dutch end the gable height must also be accepted before the face is
				// stored; on that failure HipEndC stays null.
				if (isDutch && !SetDutchGableHeight(hipFace))
					return false;

				DutchHipC = isDutch;
				HipEndC = hipFace;
			}
			else if (HipEndD == null)
			{
                HipLinesAD = GableFaceA.FindCommonLines(hipFace, inclLineTypes);
                HipLinesBD = GableFaceB.FindCommonLines(hipFace, inclLineTypes);

				if (!ValidHipLines(HipLinesAD, HipLinesBD, isDutch))
				{
					HipLinesAD = null;
					HipLinesBD = null;
					return false;
				}

				if (isDutch && !SetDutchGableHeight(hipFace))
					return false;

				DutchHipD = isDutch;
				HipEndD = hipFace;
			}
			else
				return false;

			return true;
		}

		/// <summary>
		/// Measures how far hipFace's peak sits below the top of the ridge and requires every Dutch
		/// end on this primitive to agree within the 762 tolerance passed to EQ. Example: ridge
		/// ends at Z 5000 and 4800, hip peak at 4000, so the height is 5000 minus 4000, giving
		/// 1000; a second end with height 1500 is compared against that 1000.
		/// </summary>
		public bool SetDutchGableHeight(RIFace hipFace)
		{
			// get the ridge line highest points
			double ridgeZ = Math.Max(RidgeLine.P0.Z, RidgeLine.P1.Z);

			// get the dutch hip end peak
			double gableHeight = ridgeZ - hipFace.Poly.GetMaxZ();

			// if the peak is below the eaves, we aren't a dutch gable, but a just regular hip
			if (gableHeight <= 0)
				return false;

			// make sure that the height is the same as all the other dutch hips, if already set
			if (DutchHipGableHeight > 0 && !DutchHipGableHeight.EQ(gableHeight, 762d))
				return false;

			// DutchHipGableHeight stays 0 until the first accepted Dutch end, and the check above
			// treats 0 as not yet set.
			DutchHipGableHeight = gableHeight;
			return true;
		}

        /// <summary>
        /// Only hip primitives are split; a plain gable returns an empty list. The returned faces
        /// are the new pieces produced by the SplitFace calls.
        /// </summary>
        public List<RIFace> SplitOffOutLiers()
        {
            List<RIFace> newFaces = new List<RIFace>();
            if (IsHip)
            {
                // must call this function befor the 'split' calls is made to the faces
                LineSeg baseA = GableFaceA.GetBaseLine();
                LineSeg baseB = GableFaceB.GetBaseLine();

                // i equals 0 selects end C and i equals 1 selects end D, so both ends go through
                // the same four splits when present.
                for (int i = 0; i < 2; i++)
                {
                    RIFace hipFace = i == 0 ? HipEndC : HipEndD;
                    if (hipFace != null)
                    {
                        LineSeg baseHip = hipFace.GetBaseLine();
                        // Each gable is cut by the hip's base line and the hip is cut by each
                        // gable's base line, all with the same 1.161288e+06 value passed to
                        // SplitFace.
                        newFaces.AddRange(SplitFace(baseHip, GableFaceA, 1.161288e+06));
                        newFaces.AddRange(SplitFace(baseHip, GableFaceB, 1.161288e+06));

                        newFaces.AddRange(SplitFace(baseA, hipFace, 1.161288e+06));
                        newFaces.AddRange(SplitFace(baseB, hipFace, 1.161288e+06));
                    }
                }
            }
            return newFaces;
        }

        /// <summary>
        /// Unions B, then C and D when present, onto a copy of A. Any step that fails returns false
        /// and leaves UnionPoly untouched; with trial true, UnionPoly is never written, so the call
        /// only tests whether the union would succeed.
        /// </summary>
        public bool CreateBaseUnionPoly(bool trial)
        {
            Polygon fpPolyUnion = new Polygon(GableFaceA.Poly);
            Polygon unionFPA = new Polygon();
            // unionFPA is replaced by BaseUnionPolys on every call through its out parameter, so
            // each Set copies the newest union into the running polygon.
            if (BaseUnionPolys(GableFaceB.Poly, fpPolyUnion, out unionFPA))
                fpPolyUnion.Set(unionFPA);
            else
                return false;

            if (HipEndC != null)
            {
                if (BaseUnionPolys(HipEndC.Poly, fpPolyUnion, out unionFPA))
                    fpPolyUnion.Set(unionFPA);
                else
                    return false;
            }

            if (HipEndD != null)
            {
                if (BaseUnionPolys(HipEndD.Poly, fpPolyUnion, out unionFPA))
                    fpPolyUnion.Set(unionFPA);
                else
                    return false;
            }

            // The stored footprint is flattened to Z 0 and colinear sides within 127 are merged,
            // so later XY comparisons work on a planar outline.
            if (!trial)
            {
                UnionPoly = fpPolyUnion;
                UnionPoly.SetZs(0);
                UnionPoly.CoalesceColinearSidesXYDistanceMethod(true, 127d);
            }
            return true;
        }

        /// <summary>
        /// Combines the points of UnionPoly with those of every combine candidate's UnionPoly and
        /// returns an oriented bounding polygon aligned to face A's slope direction. Each
        /// candidate's UnionPoly must already be set.
        /// </summary>
        public Polygon GetBoundsPolyWithCombineCandidates()
        {
            Polygon fpUnion = new Polygon();
            fpUnion.Set(UnionPoly);
            foreach (RIPrimGableHip combineCandidate in CombineCandidates)
                fpUnion.AddPoints(combineCandidate.UnionPoly);

            // Orienting by GableFaceA's plane vector keeps the bounds square to the ridge, not to
            // the XY axes.
            return fpUnion.GetBoundsOriented(GableFaceA.PlaneEq.GetVectorXY());
        }

        /// <summary>
        /// Succeeds only when the XY union area equals the sum of both areas within 1.161288e+06,
        /// so the two polygons must touch but barely overlap. Example: A 50e6 and B 40e6 with a
        /// union of 89.5e6 gives a difference of 0.5e6, which is accepted; a union of 85e6 is
        /// rejected.
        /// </summary>
        static private bool BaseUnionPolys(Polygon A, Polygon B, out Polygon unionPoly)
        {
            unionPoly = new Polygon();
            if (A == null || B == null)
                return false;

            // The static switch picks the union routine; as initialised it is false, so UnionXY
            // runs.
            if (_USENEWPOLYGONUNION)
            {
                Polygons unionedPolys = PolygonsEpsilon.UnionAllPolysXY(new List<Polygon>() { A, B }, 0.0001);
                if (unionedPolys.Count > 0)
                    unionPoly = unionedPolys[0];
            }
            else
                A.UnionXY(B, unionPoly, 0.0001);

            // If no union was produced, unionPoly stays empty with area 0 and this test fails
            // unless both inputs are tiny.
            if (unionPoly.AreaXY().EQ(A.AreaXY() + B.AreaXY(), 1.161288e+06))
                return true;

            return false;
        }

        /// <summary>
        /// A candidate extension piece: a Polygon copy that also records which face it came from,
        /// whether it covers flat eaves, its overhang list, and an optional SpecificFace that
        /// limits which gable it may be checked against.
        /// </summary>
        private class MergePoly : Polygon
        {
            public RIFace UpperFace;
            public bool IncludesFlatEaves;
            public List<OverlapInfo> Overhangs;
            public RIFace SpecificFace;

            public MergePoly(Polygon init, RIFace upperFace, bool includesFlatEaves, List<OverlapInfo> overhangs)
                : base(init)
            {
                this.UpperFace = upperFace;
                this.IncludesFlatEaves = includesFlatEaves;
                this.Overhangs = overhangs;
            }
        }

        /// <summary>
        /// Written by ExtendToBoundsCalcMergePolys and consumed by ExtendToBoundsApplyMergePolys;
        /// null until the first Calc call.
        /// </summary>
        List<MergePoly> MergePolys;

        /// <summary>
        /// Phase one of extending: when the oriented bounds are larger than UnionPoly, gathers
        /// pieces of connected primitives' faces and loose faces that lie inside the bounds.
        /// Returns whether any piece was gathered and leaves the list empty otherwise.
        /// </summary>
        public bool ExtendToBoundsCalcMergePolys(RIPrimitives conns, List<RIFace> faces)
        {
            bool extended = false;
            MergePolys = new List<MergePoly>();
            Polygon boundsPoly = GetBoundsPolyWithCombineCandidates();
            // When the bounds are no larger than the footprint, nothing is gathered;
            // SktMath.DoubleGT applies the library's own tolerance to this comparison.
            if (SktMath.DoubleGT(boundsPoly.AreaXY(), this.UnionPoly.AreaXY()))
            {
                // first go through each of the faces in this primitive and anything adjacent to the primitive
                foreach (RIPrimGableHip conn in conns)
                {
                    // The foreach casts every element of conns to RIPrimGableHip, so conns must
                    // hold only that type. This primitive and any primitive flagged not to extend
                    // walls are skipped.
                    if (conn == this || conn.DontExtendRoofWalls)
                        continue;

                    List<OverlapInfo> connOverlaps = conn.AllOverlaps;

                    // side A
                    if (ExtendToBounds(boundsPoly, conn.GableFaceA, connOverlaps, MergePolys))
                        extended = true;

                    // side B
                    if (ExtendToBounds(boundsPoly, conn.GableFaceB, connOverlaps, MergePolys))
                        extended = true;

                    // hip C
                    if (ExtendToBounds(boundsPoly, conn.HipEndC, connOverlaps, MergePolys))
                        extended = true;

                    // hip D
                    if (ExtendToBounds(boundsPoly, conn.HipEndD, connOverlaps, MergePolys))
                        extended = true;
                }

                // Loose faces use their own Overlaps list, while faces of primitives use the
                // combined overlaps of their whole primitive.
                foreach (RIFace face in faces)
                {
                    if (!face.DontExtendRoofWalls &&
                        ExtendToBounds(boundsPoly, face, face.Overlaps, MergePolys))
                        extended = true;
                }
            }

            // Clearing on failure means a later Apply call sees an empty list and returns false.
            if (!extended)
                MergePolys.Clear();

            return extended;
        }

        /// <summary>
        /// Phase two: trims MergePolys to the parts that fall on this primitive's extended faces,
        /// adds the footprint, and merges them into UnionPoly. Returns false when nothing survives
        /// or when the merge is rejected.
        /// </summary>
        public bool ExtendToBoundsApplyMergePolys()
        {
            if (MergePolys != null && MergePolys.Count > 0)
            {
                Polygon boundsPoly = GetBoundsPolyWithCombineCandidates();

                // this will reduce the MergePoly list down so that the polys are on the bound poly
                if (!ExtendToBoundsValidate(boundsPoly, MergePolys))
                    return false;

                // if after the validation we have no more to merge - we are done!
                if (MergePolys.Count == 0)
                    return false;

                // A clockwise, Z-0 copy of the footprint matches the orientation that
                // ExtendToBoundsAddPoly gives to each merge piece before the union.
                Polygon orthogFPPoly = new Polygon(this.UnionPoly);
                if (!orthogFPPoly.IsCWXY())
                    orthogFPPoly.Reverse();

                orthogFPPoly.SetZs(0);

                List<Polygon> mergePolys = new List<Polygon>();
                foreach (MergePoly poly in MergePolys)
                    mergePolys.Add(poly);

                // The footprint copy goes last, so the merge pieces come first in the list;
                // UnionPoly itself is passed as fpPoly and is the object changed on success.
                mergePolys.Add(orthogFPPoly);
                return ExtendToBoundMergePolys(mergePolys, boundsPoly, this.UnionPoly);
            }

            return false;
        }

        /// <summary>
        /// Callback handed to BusiCore.UnionPolys that decides whether the union may close over the
        /// given holes. Small holes with at most four points that some face of this primitive
        /// accepts count as zero area; the summed remaining area must stay below 232257.6.
        /// </summary>
        private bool AllowExtendOverHole(Polygons holes)
        {
            if (holes != null)
            {
                // need to clarify what the holes list is suppose to be, polys? - there was a time where each poly was a separate
                // hole, so when extending over a hole of a particular shape/size, we would test it by shape and size.
                // Now we are passing all the holes in one poly list - so, sum up all the areas together
                // for a crappy check to approximate if there is more than V of hole
                double sumHoleArea = 0;
                foreach(Polygon hole in holes)
                {
                    double holeArea = hole.AreaXY();
                    // Example: a 4-point hole of area 5e6 that face A accepts adds 0; two rejected
                    // holes of 100000 and 200000 sum to 300000, which reaches the limit, so
                    // extending is refused.
                    if (holeArea < 6.967728e+06 && hole.Count <= 4)
                        if (AllowExtendOverHole(GableFaceA, hole) ||
                            AllowExtendOverHole(GableFaceB, hole) ||
                            AllowExtendOverHole(HipEndC, hole) ||
                            AllowExtendOverHole(HipEndD, hole))
                            holeArea = 0;

                    sumHoleArea += holeArea;
                }

                // allow extending over V of hole
                if (sumHoleArea >= 232257.6)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Tests one face against one hole: it collects face lines that lie on hole sides and notes
        /// whether any is a valley, and whether a hole side runs along this ridge through a ridge
        /// endpoint. A hole side that reaches a combine candidate's ridge endpoint allows the hole
        /// at once.
        /// </summary>
        private bool AllowExtendOverHole(RIFace face, Polygon holePoly)
        {
            if (face == null)
                return false;

            List<RILineSeg> foundRidges = new List<RILineSeg>();

            bool coplanarToValley = false;
            bool onRidgeLine = false;
            PointD ep0 = this.RidgeLine.P0;
            PointD ep1 = this.RidgeLine.P1;

            // foundLineIDs is rebuilt for every hole side, so the same face line can be counted
            // again for another side and foundRidges can grow past the number of face lines.
            for (int i = 0; i < holePoly.Count; i++)
            {
                // for the line on the hole polygon
                LineSeg holeSide = holePoly.GetSide(i);

                // track the line indexes of the face that are colinear to the hole poly line
                List<string> foundLineIDs = new List<string>();

                // for the lines on the face primitive
                foreach (string lineID in face.Poly.Lines)
                {
                    // Skips a line ID that repeats within the face's line list while checking one
                    // hole side.
                    if (foundLineIDs.Contains(lineID))
                        continue;

                    foundLineIDs.Add(lineID);

                    RILineSeg faceLine;
                    LineSeg faceOverlap;
                    // A line ID with no entry in AllLines is treated the same as a line that does
                    // not lie on the hole side.
                    if (!face.AllLines.TryGetValue(lineID, out faceLine) ||
                        !faceLine.IsSegOnSegXY(holeSide, 1, true, 127d, false, out faceOverlap))
                        // face line is not colinear to hole side
                        continue;

                    // Despite the list's name, any face line that lies on a hole side is added
                    // here, whatever its type.
                    foundRidges.Add(faceLine);

                    if (!coplanarToValley)
                        coplanarToValley = faceLine.LineType == RILineType.Valley;
                }

                // see if the hole side is colinear to any of the ridge lines (this covers the
                // case where the hole side is colinear to resolved ridge lines with different heights)
                if (holeSide.IsColinearPerpDistXY(this.RidgeLine, 1))
                {
                    // ep0 and ep1 are reassigned inside the candidate loop below, so after one
                    // pass over candidates, later hole sides test the last candidate's ridge
                    // endpoints in this check rather than this primitive's own.
                    if (holeSide.IsPtOnSegXY(ep0, 127d) ||
                        holeSide.IsPtOnSegXY(ep1, 127d))
                        onRidgeLine = true;

                    // Any candidate whose ridge endpoint lies on the hole side, within 127, allows
                    // the hole immediately without the counts below.
                    if (this.CombineCandidates != null && this.CombineCandidates.Count > 0)
                    {
                        foreach (RIPrimGableHip candidate in this.CombineCandidates)
                        {
                            ep0 = candidate.RidgeLine.P0;
                            ep1 = candidate.RidgeLine.P1;

                            if (holeSide.IsPtOnSegXY(ep0, 127d) ||
                                holeSide.IsPtOnSegXY(ep1, 127d))
                                return true;
                        }
                    }
                }
            }

            // allow extending over any hole with 
            //      more than one ridge side is colinear to the hole and
            //      at least one is a valley
            // OR
            //      the hole side is colinear to a ridge line
            if ((foundRidges.Count >= 1 && onRidgeLine == true) ||
                (foundRidges.Count == 2 && coplanarToValley == true))
                return true;

            // Example: one matched face line plus a hole side through this ridge's endpoint
            // passes; exactly two matched lines with a valley among them passes; three matched
            // lines with no ridge contact fail.
            return false;
        }

        /// <summary>
        /// Unions the pieces, adds small areas under the eaves, tidies the outline, and then
        /// accepts it only if it is not smaller than fpPoly, adds fewer than six points, grows by a
        /// bounded amount, and passes the structure check. On success fpPoly is overwritten in
        /// place.
        /// </summary>
        private bool ExtendToBoundMergePolys(List<Polygon> polys, Polygon boundsPoly, Polygon fpPoly)
        {
            Polygon unionedPoly = null;
            // ExtendToBoundsUnion also rewrites polys in place, so after this call polys holds the
            // union results rather than the original pieces.
            if (!ExtendToBoundsUnion(polys, fpPoly, out unionedPoly))
                return false;

            if (unionedPoly != null)
            {
                AddInUnderEaves(boundsPoly, unionedPoly);

                // the offset method that computes the faces has a side effect that collapses coplanar sides, that is not in this method.
                // later in the offset method the same sides are coalesced that it removes from a union resulting from this method
                // leaving too many points that are unnecessary and cause the ExtendRoofTrim method to error.
                unionedPoly.CoalesceColinearSidesXYDistanceMethod(true, 127d);
                unionedPoly.CoalesceColinearSidesXY();

                // Rejects the result when it is smaller than the current footprint by more than
                // the 2.322576e+06 tolerance.
                if (!unionedPoly.AreaXY().LT(fpPoly.AreaXY(), 2.322576e+06))
                {
                    // Limits outline growth; for example, a footprint with 8 points may grow to at
                    // most 13 points.
                    if (unionedPoly.Count - UnionPoly.Count < 6)
                    {
                        // if unioned poly is bigger and smaller than 3 times unioned poly or the area difference is less than the fuz area, ok
                        double fpPolyArea = UnionPoly.AreaXY();
                        double unionedPolyArea = unionedPoly.AreaXY();
                        // Example: footprint area 10e6 and union 20e6 give a gain of 10e6, which
                        // exceeds 2.322576e+06, and 20e6 is below 30e6, so the merge passes. A
                        // result with fewer points in polys[0] than the footprint passes
                        // regardless of area.
                        if ((unionedPolyArea - fpPolyArea > 2.322576e+06 && unionedPolyArea < 3 * fpPolyArea) ||
                             polys[0].Count < UnionPoly.Count)
                        {
                            // The structure check runs on the candidate outline before it replaces
                            // the footprint, so a failed check leaves UnionPoly unchanged.
                            if (CheckFPPolyUnderStruct(unionedPoly))
                            {
                                fpPoly.Set(unionedPoly);
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Runs BusiCore.UnionPolys over polys, which changes the list in place, and picks the one
        /// result that relates to fpPoly. False when nothing merged, when more than one or no
        /// result passes the containment test, or when the chosen result equals fpPoly in XY.
        /// </summary>
        private bool ExtendToBoundsUnion(List<Polygon>polys, Polygon fpPoly, out Polygon unionedPoly)
        {
            unionedPoly = null;
            int count = polys.Count;

            // The 6d value is the tolerance passed to UnionPolys, and AllowExtendOverHole decides
            // which holes may be closed over.
            BusiCore.UnionPolys(polys, 6d, false, false, new BusiCore.AllowHoles(AllowExtendOverHole));
            if (polys.Count >= count)
                return false;

            // With several results left, exactly one must pass IsPolyInsidePoly against fpPoly; a
            // second match makes the choice ambiguous and returns false.
            if (polys.Count > 1)
            {
                foreach (Polygon poly in polys)
                {
                    if (poly.IsPolyInsidePoly(fpPoly,
                        0.0001, 0.0001, false, true))
                    {
                        if (unionedPoly != null)
                            return false;

                        unionedPoly = poly;
                    }
                }

                // A result equal to fpPoly within 0.0001 means nothing was actually added.
                if (unionedPoly == null || unionedPoly.EqualsXY(fpPoly, 0.0001))
                    return false;
            }
            else if (polys.Count == 1)
                unionedPoly = polys[0];

            return unionedPoly != null;
        }

        /// <summary>
        /// Finds pieces of the bounds not covered by the extended outline, keeps those under
        /// 3.483864e+06 in area, and unions them into extendedPoly in place. Returns true only when
        /// that union succeeds.
        /// </summary>
        private bool AddInUnderEaves(Polygon boundsPoly, Polygon extendedPoly)
        {
            // gets areas under eaves
            Polygons eaves = new Polygons();
            Polygons overlap = new Polygons();
            Polygons rest = new Polygons();
            // Only the first output collection of IntersectXY is used as the eave areas; overlap
            // and rest are filled but not read.
            if (boundsPoly.IntersectXY(extendedPoly, eaves, overlap, rest))
            {
                // ignore overly large under eaves
                if (eaves.Count > 0)
                {
                    Polygons polys = new Polygons();
                    foreach (Polygon eave in eaves)
                    {
                        // Larger uncovered pieces are left out, so a big gap between the outline
                        // and the bounds is never filled here.
                        if (eave.AreaXY() < 3.483864e+06)
                            polys.Add(eave);
                    }

                    if (polys.Count > 0)
                    {
                        // add in valid eaves
                        Polygon polyToUnion = new Polygon(extendedPoly);
                        // A copy of the outline joins the union so that extendedPoly itself can
                        // serve as the reference for the containment test.
                        polys.Add(polyToUnion);
                        Polygon unionedPoly;
                        if (ExtendToBoundsUnion(polys, extendedPoly, out unionedPoly))
                        {
                            extendedPoly.Set(unionedPoly);
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks that an offset of the proposed footprint, using per-edge distances from
        /// third-party overlaps on every face, neither self-intersects nor reports failed tail
        /// trimming.
        /// </summary>
        private bool CheckFPPolyUnderStruct(Polygon fpPoly)
        {
            List<RIFace> faces = this.GetFaces();

            List<OverlapInfo> overlaps = new List<OverlapInfo>();
            foreach (RIFace breakFace in faces)
                overlaps.AddRange(breakFace.Overlaps);

            // The returned bot flag is not read here.
            Dictionary<int, double> offsets = StdRoof2.Get3rdPartyEdgeOffsets(fpPoly, overlaps, out bool bot);
            int ptCount = fpPoly.Count;
            double[] distances = new double[ptCount];
            // Offsets keyed outside the point range are ignored, and points with no entry keep a
            // distance of 0.
            foreach (System.Collections.Generic.KeyValuePair<int, double> kvp in offsets)
            {
                if (kvp.Key >= ptCount || kvp.Key < 0)
                    continue;

                distances[kvp.Key] = kvp.Value;
            }

            // The candidate fails when the offset polygon crosses itself or when trimTails comes
            // back false.
            if (Polygon.CalcOffsetPoly(fpPoly, distances, out bool trimTails).SelfIntersect() || !trimTails)
                return false;

            return true;
        }

        /// <summary>
        /// Adds up to two merge pieces for one face: when the face shares lines with gable A or B
        /// but is not that gable, the whole uncut face poly tagged with that gable; in every case,
        /// the face poly minus its overlaps with no tag. A null face adds nothing.
        /// </summary>
        private bool ExtendToBounds(Polygon boundsPoly, RIFace face,
            List<OverlapInfo> overlaps, List<MergePoly> mergePolys)
        {
            bool extended = false;
            if (face != null)
            {
                Polygon polyNoOverlaps;
                List<OverlapInfo> overhangs = null;

                // define the building footprint using origional face poly (uncut by overlaps)
                // if the face share a line with this primitive use the primitive's plane eq when checking for overhang.
                RIFace specificFace = null;
                // Gable A is checked first, so a face sharing lines with both gables is tagged
                // only with A.
                if (face != this.GableFaceA && RIFace.AreSharedFaces(face, this.GableFaceA))
                    specificFace = this.GableFaceA;
                else if (face != this.GableFaceB && RIFace.AreSharedFaces(face, this.GableFaceB))
                    specificFace = this.GableFaceB;

                if (specificFace != null)
                {
                    polyNoOverlaps = new Polygon(face.Poly);
                    if (ExtendToBoundsAddPoly(polyNoOverlaps, boundsPoly,
                        face, specificFace, false, null, mergePolys))
                        extended = true;
                }

                overhangs = null;
                // overhangs is null at this point, so PolyMinusOverlap is given no overhang list.
                polyNoOverlaps = RIFace.PolyMinusOverlap(face.Poly, overlaps, false, face, overhangs);
                if (ExtendToBoundsAddPoly(polyNoOverlaps, boundsPoly, face, null, false, null, mergePolys))
                    extended = true;
            }

            return extended;
        }

        /// <summary>
        /// Clips facePoly to the bounds and adds each clipped piece that is not already covered by
        /// UnionPoly to mergePolys. Returns true whenever there was an intersection, even if every
        /// piece was skipped.
        /// </summary>
        private bool ExtendToBoundsAddPoly(Polygon facePoly, Polygon boundsPoly, RIFace face, RIFace specificFace,
            bool includesFlatEaves, List<OverlapInfo>overhangs, List<MergePoly> mergePolys)
        {
            Polygons intersectPolys = new Polygons();
            bool haveIntersections = boundsPoly.IntersectXY(facePoly, intersectPolys);
            if (!haveIntersections)
            {
                // if no intersection, but the bound poly is totally enclosed by the facePoly
                // we need to grow this facePoly to cover the whole boundsPoly.  This addresses
                // the case of the face being smaller than the home boundsPoly
                if (boundsPoly.IsPolyInsidePoly(facePoly,
                    0.001, 0.001, false, true))
                {
                    intersectPolys.Clear();

                    Polygon poly = new Polygon(facePoly);
                    intersectPolys.Add(poly);
                    haveIntersections = true;
                }
            }

            if (haveIntersections)
            {
                foreach (Polygon polyIntersect in intersectPolys)
                {
                    // Pieces that pass UnionPoly's IsPolyInsidePoly test are already part of the
                    // footprint and add nothing.
                    if (!this.UnionPoly.IsPolyInsidePoly(polyIntersect,
                        0.001, 0.001, false, true))
                    {
                        // make poly CW
                        if (!polyIntersect.IsCWXY())
                            polyIntersect.Reverse();

                        if (AddUniquePolyXY(polyIntersect, face, specificFace, includesFlatEaves, overhangs, mergePolys))
                        {
                            // AddUniquePolyXY appends at the end, so the last list entry is the
                            // piece just added; it is trimmed and then lifted onto the source
                            // face's plane.
                            Polygon addedPoly = mergePolys[mergePolys.Count - 1];
                            // remove the overlapping tails
                            addedPoly.TrimTails();

                            // because we extend at these grades to the edge of the union of both poly'a this poly must be
                            // made coincident to the plane we are extending to.
                            PlaneEq planEq = face.PlaneEq;
                            addedPoly.ProjectZToPlane(planEq);
                        }
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares the new piece against each existing entry and can return false without adding
        /// it when an entry with the same SpecificFace passes the point comparison. Otherwise it
        /// wraps the piece in a MergePoly and appends it as the last entry.
        /// </summary>
        private static bool AddUniquePolyXY(Polygon newPoly, RIFace face, RIFace specificFace,
            bool includesFlatEaves, List<OverlapInfo>overhangs, List<MergePoly> polys)
        {
            foreach (MergePoly poly in polys)
            {
                PointD testPt = poly.P0;
                int ptIndex = newPoly.FindPointXY(testPt, 0);

                bool pointsAreTheSame = false;
                for (int i = 1; i < newPoly.Count; i++)
                {
                    if (!newPoly[i].IsEqualByDistanceXY(poly.CircGetPoint(ptIndex + i)))
                    {
                        pointsAreTheSame = true;
                        break;
                    }
                }

                if (!pointsAreTheSame && poly.SpecificFace == specificFace)
                    return false;
            }

            // SpecificFace is set after construction because the MergePoly constructor does not
            // take it.
            MergePoly mergePoly = new MergePoly(newPoly, face, includesFlatEaves, overhangs);
            mergePoly.SpecificFace = specificFace;
            polys.Add(mergePoly);
            return true;
        }

        /// <summary>
        /// Replaces each merge piece with its parts that lie on this primitive's extended faces and
        /// pass the above-face test; pieces with no such parts are dropped. Returns false only when
        /// the extended faces cannot be built.
        /// </summary>
        private bool ExtendToBoundsValidate(Polygon boundsPoly, List<MergePoly> mergePolys)
        {
            Polygon extendedA;
            Polygon extendedB;
            Polygon extendedC;
            Polygon extendedD;

            if (!ExtendFaces(boundsPoly, out extendedA, out extendedB, out extendedC, out extendedD))
                return false;

            // for each original merge poly, see if the overlap with the extended faces.
            for (int j = mergePolys.Count - 1; j >= 0; j--)
            {
                // Walking j from the end lets RemoveAt and InsertRange at j replace one entry with
                // several without shifting the entries still to be visited.
                MergePoly mergePoly = mergePolys[j];
                List<MergePoly> newMergPolys = new List<MergePoly>();

                // side A
                ExtendToBoundsValidPolys(GableFaceA, extendedA, mergePoly, newMergPolys);

                // side B
                ExtendToBoundsValidPolys(GableFaceB, extendedB, mergePoly, newMergPolys);

                // hip C
                if (extendedC != null)
                    ExtendToBoundsValidPolys(HipEndC, extendedC, mergePoly, newMergPolys);

                // hip D
                if (extendedD != null)
                    ExtendToBoundsValidPolys(HipEndD, extendedD, mergePoly, newMergPolys);

                // The original piece is always removed; its valid parts, if any, go back at the
                // same index.
                mergePolys.RemoveAt(j);
                if (newMergPolys.Count > 0)
                    mergePolys.InsertRange(j, newMergPolys);
            }

            return true;
        }

        /// <summary>
        /// Adds to newMergePolys the parts of mergePoly that fall on one extended face, splitting
        /// them along the line where face and UpperFace meet when the two are adjacent. Each part
        /// is kept only if it sits above face, and for flat-eave pieces only if supported by an
        /// overhang.
        /// </summary>
        private static void ExtendToBoundsValidPolys(RIFace face, Polygon extendedFace,
            MergePoly mergePoly, List<MergePoly> newMergePolys)
        {
            // A piece tagged for one gable is never checked against the other faces.
            if (mergePoly.SpecificFace != null && mergePoly.SpecificFace != face)
                return;

            Polygons facePolys = new Polygons();
            // When there is no intersection, the whole piece is used if it passes the containment
            // test against the extended face; otherwise nothing is added.
            if (!extendedFace.IntersectXY(mergePoly, facePolys, 0.001))
            {
                if (extendedFace.IsPolyInsidePoly(mergePoly,
                    0.001, 0.001, false, true))
                {
                    Polygon poly = new Polygon(mergePoly);
                    facePolys.Add(poly);
                }
                else
                    return;
            }

            foreach (Polygon facePoly in facePolys)
            {
                PointD p0, p1;

                Polygons subFacePolys = new Polygons();
                Polygons region0 = new Polygons();
                Polygons region1 = new Polygons();

                // Splitting at the plane intersection lets each side be tested for lying above the
                // face on its own; if the planes give no line or the cut fails, the part is kept
                // whole.
                if (face.IsAdjacentFace(mergePoly.UpperFace))
                {
                    // split poly along the ridge
                    PlaneEq my = face.PlaneEq;
                    if (my.CalcIntersection(mergePoly.UpperFace.PlaneEq, out p0, out p1) &&
                        facePoly.LineIntersectXY(p1, p0, region0, region1))
                    {
                        subFacePolys.AddRange(region0);
                        subFacePolys.AddRange(region1);
                    }
                    else
                        subFacePolys.Add(facePoly);
                }
                else
                    subFacePolys.Add(facePoly);

                foreach (Polygon subFacePoly in subFacePolys)
                {
                    if (RIPolygon.IsMergePolyAbove(subFacePoly, face, mergePoly.UpperFace, true))
                    {
                        // when extending to the bounds, if the original poly was a 3rd party support, if the extended
                        // poly includes area over the 3rd party support as well as the overhang, make wood under it
                        // where it should be extended to

                        bool extend = true;

                        // if the merge orginal 3rd party poly has an overhang and it is going to be extended to cover a
                        // lower area, make sure the extension has wood under it
                        if (mergePoly.IncludesFlatEaves)
                        {
                            extend = false;
                            // lowestElevation ends as the highest of the lower endpoint Zs of all
                            // matching overhang edges, because the first match always sets it and
                            // each later match replaces it only with a higher value.
                            double lowestElevation = 0;
                            foreach (OverlapInfo overlap in mergePoly.Overhangs)
                            {
                                // reference to the last face so we can project from it - can only project from
                                // the single plane of the last face even if the poly & overhang were built from 2 faces
                                if (overlap.OverlapPoly.IntersectXY(subFacePoly) ||
                                    overlap.OverlapPoly.IsPolyInsidePoly(subFacePoly, 0.001,
                                    0.001, false, true) ||
                                    subFacePoly.IsPolyInsidePoly(overlap.OverlapPoly, 0.001,
                                    0.001, false, true))
                                {
                                    // PlaneEq is taken by ref, so it is read from UpperFace again
                                    // before the second projection.
                                    PlaneEq upperPlaneEq = mergePoly.UpperFace.PlaneEq;
                                    PointD p0a = overlap.Edge.LineAB.P0.ProjectZToPlane(ref upperPlaneEq);
                                    upperPlaneEq = mergePoly.UpperFace.PlaneEq;
                                    PointD p1a = overlap.Edge.LineAB.P1.ProjectZToPlane(ref upperPlaneEq);
                                    double low = (p0a.Z < p1a.Z ? p0a.Z : p1a.Z);
                                    if (!extend || low > lowestElevation)
                                        lowestElevation = low;

                                    extend = true;
                                }
                            }

                            // Every point of the part, projected onto face's plane, must reach
                            // lowestElevation within 254, or the part is dropped.
                            if (extend)
                            {
                                Polygon projPoly = new Polygon(subFacePoly);
                                projPoly.ProjectZToPlane(face.PlaneEq);
                                for (int i = 0; i < projPoly.Count; i++)
                                {
                                    if (!projPoly[i].Z.GE(lowestElevation, 254d))
                                    {
                                        extend = false;
                                        break;
                                    }
                                }
                            }
                        }

                        if (extend)
                            newMergePolys.Add(new MergePoly(subFacePoly, mergePoly.UpperFace,
                                mergePoly.IncludesFlatEaves, mergePoly.Overhangs));
                    }
                }
            }
        }

        /// <summary>
        /// Cuts the bounds into the areas each face would cover if extended: first the two sides of
        /// the ridge for gables A and B, then each hip end is carved out of those halves along its
        /// hip lines. The extended hip outputs stay null when the matching end is absent.
        /// </summary>
        private bool ExtendFaces(Polygon boundsPoly, out Polygon extendedA, out Polygon extendedB, out Polygon extendedC, out Polygon extendedD)
        {
            // all should be null - not all get set though
            extendedC = extendedD = null;

            // RidgeLine must cut the bounds into exactly two parts; the zero-length ridge left by
            // SetHipNoRidge cannot divide them.
            if (!FindExtendedFaces(this.RidgeLine, boundsPoly, GableFaceA.Poly, GableFaceB.Poly, out extendedA, out extendedB))
                return false;

            if (HipEndC != null)
                if (!ExtendedHipFaces(ref extendedA, ref extendedB, HipEndC, HipLinesAC, HipLinesBC, out extendedC))
                    return false;

            if (HipEndD != null)
                if (!ExtendedHipFaces(ref extendedA, ref extendedB, HipEndD, HipLinesAD, HipLinesBD, out extendedD))
                    return false;

            return true;
        }

        /// <summary>
        /// Splits each gable half along its shared line with the hip face, and the hip parts from
        /// both sides are unioned into one extended hip face. The gable halves are replaced by
        /// their trimmed parts only when every step succeeds. hipLinesA and hipLinesB must each
        /// hold at least one line, since element 0 is read.
        /// </summary>
        private bool ExtendedHipFaces(ref Polygon extendedA, ref Polygon extendedB, RIFace hipFace,
            RILineSegs hipLinesA, RILineSegs hipLinesB, out Polygon extendedHip)
        {
            // get the extended hip faces
            Polygon extendedHipA;
            if (!FindExtendedFaces(hipLinesA[0], extendedA, GableFaceA.Poly, hipFace.Poly, out extendedHipA, out extendedHip))
                return false;

            Polygon extendedHipB;
            Polygon tmpHipB;
            if (!FindExtendedFaces(hipLinesB[0], extendedB, GableFaceB.Poly, hipFace.Poly, out extendedHipB, out tmpHipB))
                return false;

            // union the hip end extended from side A with the hip end extended from side B
            Polygon unionPoly = new Polygon();
            // If the two hip parts cannot be unioned, extendedA and extendedB keep their values
            // from before the call.
            if (!extendedHip.UnionXY(tmpHipB, unionPoly, 0.0001))
                return false;

            // set new hip faces
            extendedA = extendedHipA;
            extendedB = extendedHipB;
            extendedHip = unionPoly;

            return true;
        }

        /// <summary>
        /// Cuts boundsPoly with the line and gives each side to whichever of polyA or polyB lies on
        /// that side. The cut must give exactly one polygon per side, and the two inputs must lie
        /// on opposite sides.
        /// </summary>
        private static bool FindExtendedFaces(RILineSeg ridgeLine, Polygon boundsPoly,
            Polygon polyA, Polygon polyB, out Polygon extendedA, out Polygon extendedB)
        {
            extendedA = extendedB = null;

            Polygons leftPolys = new Polygons();
            Polygons rightPolys = new Polygons();
            // A bounds polygon that the line does not cross, or that splits into several pieces on
            // one side, is rejected.
            if (!boundsPoly.LineIntersectXY(ridgeLine, leftPolys, rightPolys) ||
                leftPolys.Count != 1 || rightPolys.Count != 1)
                return false;

            int sideA, sideB, sideLeft, sideRight;
            if (!ridgeLine.PolyOnSide(polyA, out sideA) ||
                !ridgeLine.PolyOnSide(polyB, out sideB) ||
                !ridgeLine.PolyOnSide(leftPolys[0], out sideLeft) ||
                !ridgeLine.PolyOnSide(rightPolys[0], out sideRight))
                return false;

            // both sides should be on opposite sides
            if (sideLeft == sideRight || sideA == sideB)
                return false;

            // Example: if the left part and polyA share a side value, the left part becomes
            // extendedA and the right part extendedB; otherwise the two are swapped.
            extendedA = sideLeft == sideA ? leftPolys[0] : rightPolys[0];
            extendedB = sideLeft == sideA ? rightPolys[0] : leftPolys[0];

            return true;
        }

        /// <summary>
        /// Requires exactly one shared line with each gable. Dutch ends use ValidDutchHipLines;
        /// other ends need the ridge and both hip lines to be at least 127 long in XY, both hip
        /// lines to meet at the same ridge endpoint, and their far ends to lie on opposite sides of
        /// the ridge.
        /// </summary>
        public bool ValidHipLines(RILineSegs hipLinesA, RILineSegs hipLinesB, bool dutch)
		{
			if (hipLinesA.Count != 1 || hipLinesB.Count != 1)
				return false;

			if (dutch)
				return ValidDutchHipLines(hipLinesA, hipLinesB);

			// all lines must be bigger than 5 inches
			if (RidgeLine.GetLengthXY() < 127d ||
				hipLinesA[0].GetLengthXY() < 127d ||
				hipLinesB[0].GetLengthXY() < 127d)
				return false;

			// make sure the two gable sides side connect with the ridge to form a hip
			PointD ptA0;
			// ptA0 and ptA1 become the far ends of the two hip lines, away from the ridge.
			PointD ptA1;
            PointD ptB0 = hipLinesA[0].P0;
            PointD ptB1 = hipLinesA[0].P1;
            PointD ptC0 = hipLinesB[0].P0;
            PointD ptC1 = hipLinesB[0].P1;

            PointD ridgePt;
            // Hip line A fixes which ridge endpoint is used; hip line B must touch that same
            // endpoint within 127, or the pair is rejected.
            if (!HipLineConnectsToRidge(ptB0, ptB1, out ridgePt, out ptA0))
				return false;

            if (ptC0.IsEqual(ridgePt, 127d))
                ptA1 = ptC1;
            else if (ptC1.IsEqual(ridgePt, 127d))
                ptA1 = ptC0;
            else
                return false;

			// the two remaining points must be on opposite sides of the ridge line
			if (RidgeLine.PointOnSideXY(ptA1) == RidgeLine.PointOnSideXY(ptA0))
				return false;

			// make sure the new hip is in between the ridge line
			double tRidgePt = RidgeLine.SnapTXY(ridgePt);
			double tA0 = RidgeLine.SnapTXY(ptA0);
			double tA1 = RidgeLine.SnapTXY(ptA1);
			// When the ridge point sits at t 0, both far ends must have smaller t; otherwise both
			// must have larger t. Example: tRidgePt 0 with tA0 -0.2 and tA1 -0.3 passes.
			if (tRidgePt.EQ0())
				return (tRidgePt > tA0 && tRidgePt > tA1);
			else
                return (tRidgePt < tA0 && tRidgePt < tA1);
        }

        /// <summary>
        /// Checks the hip ends against the ridge ends in a fixed order (hip start to ridge start,
        /// hip start to ridge end, hip end to ridge start, hip end to ridge end), each within 127.
        /// The first match sets adjRidgePt to that ridge end and oppPt to the other hip end.
        /// Example: hip end at ridge start gives adjRidgePt as the ridge start and oppPt as the hip
        /// start.
        /// </summary>
        public bool HipLineConnectsToRidge(PointD hipPt0, PointD hipPt1, out PointD adjRidgePt, out PointD oppPt)
        {
            PointD ridgePt0 = RidgeLine.P0;
            PointD ridgePt1 = RidgeLine.P1;

            // a hip must intersect the ridge line
            if (hipPt0.IsEqual(ridgePt0, 127d))
            {
                adjRidgePt = ridgePt0;
                oppPt = hipPt1;
            }
            else if (hipPt0.IsEqual(ridgePt1, 127d))
            {
                adjRidgePt = ridgePt1;
                oppPt = hipPt1;
            }
            else if (hipPt1.IsEqual(ridgePt0, 127d))
            {
                adjRidgePt = ridgePt0;
                oppPt = hipPt0;
            }
            else if (hipPt1.IsEqual(ridgePt1, 127d))
            {
                adjRidgePt = ridgePt1;
                oppPt = hipPt0;
            }
            else
            {
                adjRidgePt = PointD.Origin;
                oppPt = PointD.Origin;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each hip line's ends are ranked by position along the ridge: inside it (0), past its end
        /// (1) or before its start (-1). A line is rejected when both ends fall inside the ridge,
        /// or when its ends lie past opposite ends of the ridge.
        /// </summary>
        public bool ValidDutchHipLines(RILineSegs hipLinesA, RILineSegs hipLinesB)
		{
            PointD ptA0 = hipLinesA[0].P0;
            PointD ptA1 = hipLinesA[0].P1;

            PointD ptB0 = hipLinesB[0].P0;
            PointD ptB1 = hipLinesB[0].P1;

			// get the t positions of the hip lines, make sure only one point is online and other points
			// aren't past this other point
			double tA0 = this.RidgeLine.SnapTXY(ptA0);
			double tA1 = this.RidgeLine.SnapTXY(ptA1);

			// get if the HipA line is outside ridges
			int tA0Pos = GetTPosition(tA0, false);
			int tA1Pos = GetTPosition(tA1, false);

			// Example: positions 0 and 1 pass, 1 and 1 pass, 0 and 0 fail, and 1 and -1 fail.
			if ((tA0Pos == 0 && tA1Pos == 0) ||
				(tA0Pos != 0 && tA1Pos != 0 && tA0Pos != tA1Pos))
				return false;

			double tB0 = this.RidgeLine.SnapTXY(ptB0);
			double tB1 = this.RidgeLine.SnapTXY(ptB1);

			int tB0Pos = GetTPosition(tB0, false);
			int tB1Pos = GetTPosition(tB1, false);

			if ((tB0Pos == 0 && tB1Pos == 0) ||
				(tB0Pos != 0 && tB1Pos != 0 && tB0Pos != tB1Pos))
				return false;

			return true;
		}

		/// <summary>
		/// Maps a ridge parameter to 0 when it is on the segment, 1 when beyond the end and -1
		/// otherwise. With endPtIsOnline true, the endpoints count as on the segment through
		/// Range0_1; with it false, only strictly interior values do. Example: 0.5 gives 0, 1.5
		/// gives 1, -0.5 gives -1.
		/// </summary>
		public static int GetTPosition(double tVal, bool endPtIsOnline)
		{
			if (endPtIsOnline && tVal.Range0_1())
				return 0;

			if (!endPtIsOnline && tVal.GT0() && tVal.LT1())
				return 0;

			if (tVal.GT0())
				return 1;

			return -1;
		}

		/// <summary>
		/// Matches this primitive against stored data. gablesMatch is true when both gable names
		/// are in data.Faces. Gable data matches only a primitive with no hip ends; hip data needs
		/// the same number of ends and every end name present.
		/// </summary>
		public bool CompareToData(RIPrimData data, out bool gablesMatch)
		{
			gablesMatch = false;

			if (this.GableFaceA == null || this.GableFaceB == null)
				return false;

			if (data.Faces.Contains(this.GableFaceA.Name) &&
				data.Faces.Contains(this.GableFaceB.Name))
				gablesMatch = true;

			// if the data and primitive are gable - make sure faces and all ends match exactly
			if (data.PrimType == PrimTypeEnum.Gable && gablesMatch && !this.IsHip)
				return true;

			// if they do not match - check if the dat is dutch, if it matches there or not (just checks gables currently)
			if (data.PrimType == PrimTypeEnum.Hip && gablesMatch)
			{
				// Example: C set and D null count as one end, so data.Ends must have exactly one
				// entry and it must contain C's name.
				int dataEnds = (this.HipEndC == null ? 0 : 1) + (this.HipEndD == null ? 0 : 1);
				if (dataEnds != data.Ends.Count)
					return false;

				if (this.HipEndC != null && !data.Ends.Contains(this.HipEndC.Name) ||
					this.HipEndD != null && !data.Ends.Contains(this.HipEndD.Name))
					return false;

				return true;
			}

			return false;
		}

		/// <summary>
		/// Matches by name; isHip is true only when the match is end C or D. Gables are checked
		/// first, so a name shared by a gable and an end reports the gable.
		/// </summary>
		public bool HasFace(string faceID, out bool isHip)
		{
			isHip = false;

			if (this.GableFaceA != null && this.GableFaceA.Name == faceID)
				return true;

			if (this.GableFaceB != null && this.GableFaceB.Name == faceID)
				return true;

			if (this.HipEndC != null && this.HipEndC.Name == faceID)
			{
				isHip = true;
				return true;
			}

			if (this.HipEndD != null && this.HipEndD.Name == faceID)
			{
				isHip = true;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Same as the name overload but compares object references, so a different face object
		/// with the same name does not match.
		/// </summary>
		public bool HasFace(RIFace face, out bool isHip)
		{
			isHip = false;

			if (this.GableFaceA == face)
				return true;

			if (this.GableFaceB == face)
				return true;

			if (this.HipEndC == face)
			{
				isHip = true;
				return true;
			}

			if (this.HipEndD == face)
			{
				isHip = true;
				return true;
			}

			return false;
		}

		/// <summary>
		/// A primitive is a hip once either end is set; SetHipNoRidge always makes it one.
		/// </summary>
		public bool IsHip
		{
			get { return HipEndC != null || HipEndD != null; }
		}

		/// <summary>
		/// Lists the faces in the order A, B, C, D and skips null ones, so the result holds between
		/// zero and four faces.
		/// </summary>
		public List<RIFace> GetFaces()
		{
			List<RIFace> faces = new List<RIFace>();

			if (GableFaceA != null)
				faces.Add(GableFaceA);

			if (GableFaceB != null)
				faces.Add(GableFaceB);

			if (HipEndC != null)
				faces.Add(HipEndC);

			if (HipEndD != null)
				faces.Add(HipEndD);

			return faces;
		}

        /// <summary>
        /// Builds a new list on each read, so adding to the result does not change any face's
        /// Overlaps.
        /// </summary>
        public List<OverlapInfo> AllOverlaps
        {
            get
            {
                List<OverlapInfo> overlaps = new List<OverlapInfo>();
                if (this.GableFaceA != null)
                    overlaps.AddRange(this.GableFaceA.Overlaps);

                if (this.GableFaceB != null)
                    overlaps.AddRange(this.GableFaceB.Overlaps);

                if (this.HipEndC != null)
                    overlaps.AddRange(this.HipEndC.Overlaps);

                if (this.HipEndD != null)
                    overlaps.AddRange(this.HipEndD.Overlaps);

                return overlaps;
            }
        }

        /// <summary>
        /// Runs each face's overlap search against this primitive's UnionPoly, so
        /// CreateBaseUnionPoly should have set it first; null faces are skipped.
        /// </summary>
        public void FindOverlap(RIPrimitives conns, List<RIFace> faces, bool dontFind_UseLineOffset)
        {
            FindOverlap(this.GableFaceA, conns, faces, dontFind_UseLineOffset);
            FindOverlap(this.GableFaceB, conns, faces, dontFind_UseLineOffset);
            FindOverlap(this.HipEndC, conns, faces, dontFind_UseLineOffset);
            FindOverlap(this.HipEndD, conns, faces, dontFind_UseLineOffset);
        }

        private void FindOverlap(RIFace face, RIPrimitives conns, List<RIFace> faces, bool dontFind_UseLineOffset)
        {
            if (face == null)
                return;

            face.FindOverlap(conns, faces, this.UnionPoly, dontFind_UseLineOffset);
        }

        /// <summary>
        /// Compares every ordered pair of distinct faces, so each face is cleaned against every
        /// other; removals from earlier pairs affect what later pairs compare against.
        /// </summary>
        public void CleanupOverlap()
        {
            List<RIFace> faces = GetFaces();
            foreach (RIFace face in faces)
                foreach (RIFace findFace in faces)
                    if (findFace != face)
                        CleanupFace(face, findFace);
        }

        /// <summary>
        /// Removes an overlap from faceToClean when a compare overlap that is not flagged
        /// DontExtendWalls has an OffsetAreaPoly that passes IsPolyInsidePoly against it; at most
        /// one removal happens per overlap.
        /// </summary>
        static private void CleanupFace(RIFace faceToClean, RIFace faceToCompare)
        {
            // Walking from the end keeps RemoveAt from shifting overlaps not yet checked.
            for (int i = faceToClean.Overlaps.Count - 1; i >= 0; i--)
            {
                OverlapInfo overlapInfo = faceToClean.Overlaps[i];
                foreach (OverlapInfo overlapToCompare in faceToCompare.Overlaps)
                {
                    if (overlapToCompare.DontExtendWalls)
                        continue;

                    if (overlapToCompare.OffsetAreaPoly != null &&
                        overlapInfo.OverlapPoly != null &&
                        overlapToCompare.OffsetAreaPoly.IsPolyInsidePoly(overlapInfo.OverlapPoly,
                        0.001, 0.001, false, true))
                    {
                        faceToClean.Overlaps.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the slope direction of whichever gable has more splits; on a tie, gable A is used
        /// and wasA is true.
        /// </summary>
        public PointD GetOrientation(out bool wasA)
        {
            if (this.GableFaceB.SplitCount > this.GableFaceA.SplitCount)
            {
                wasA = false;
                return GableFaceB.PlaneEq.GetVectorXY();
            }

            wasA = true;
            return GableFaceA.PlaneEq.GetVectorXY();
        }
        #region fields

        /// <summary>
        /// The two slopes that meet at RidgeLine; most methods dereference both without checking
        /// for null.
        /// </summary>
        public RIFace GableFaceA;
        public RIFace GableFaceB;
        /// <summary>
        /// Hip ends filled in order by AddHipEnd; either may be null, and IsHip reflects whether
        /// any is set.
        /// </summary>
        public RIFace HipEndC;
        public RIFace HipEndD;
        /// <summary>
        /// Set by SetGable from the single shared ridge line, or as a zero-length segment by
        /// SetHipNoRidge.
        /// </summary>
        public RILineSeg RidgeLine;
        /// <summary>
        /// Shared lines between each gable and each hip end, set by AddHipEnd; ExtendedHipFaces
        /// reads element 0 of the pair for each present end.
        /// </summary>
        public RILineSegs HipLinesAC;
        public RILineSegs HipLinesAD;
        public RILineSegs HipLinesBC;
        public RILineSegs HipLinesBD;
        /// <summary>
        /// Whether end C or D was added as a Dutch end; set only after the end passes validation.
        /// </summary>
        public bool DutchHipC;
        public bool DutchHipD;
        /// <summary>
        /// Common gable height for Dutch ends; 0 means no Dutch end has been accepted yet.
        /// </summary>
        public double DutchHipGableHeight;

        /// <summary>
        /// Links to other primitives that may be combined with this one; the links can be mutual
        /// and may include this primitive itself, which the walking methods skip.
        /// </summary>
        public List<RIPrimGableHip> CombineCandidates = new List<RIPrimGableHip>();

        /// <summary>
        /// Faces that passed AddPotentialHip; a face added twice is listed twice.
        /// </summary>
        public List<RIFace> PotentialHips = new List<RIFace>();

        /// <summary>
        /// Collects every primitive reachable through candidate links into allCands. A primitive
        /// with an empty candidate list returns before adding itself, so it is left out even when
        /// another primitive links to it. Example: A links to B and B links to nothing, so only A
        /// is collected.
        /// </summary>
        public void GetAllConnectedCombineCandidates(List<RIPrimGableHip> allCands)
        {
            if (CombineCandidates == null || CombineCandidates.Count == 0)
                return;

            if (!allCands.Contains(this))
                allCands.Add(this);
            else
                return;

            foreach (RIPrimGableHip hip in CombineCandidates)
                hip.GetAllConnectedCombineCandidates(allCands);
        }
        #endregion

        #region static
        /// <summary>
        /// Shared by all instances; selects the union routine in BaseUnionPolys, and with false the
        /// Polygon.UnionXY path runs.
        /// </summary>
        static bool _USENEWPOLYGONUNION = false;

        #endregion
    }
}
