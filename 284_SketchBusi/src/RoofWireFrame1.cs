using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Sketch.Interface.Extras;

namespace Sketch.Busi {
	//  ----  ----  ----  ----   ----  ----  ----  ----   ----  ----  ----  ----  

	public partial class RoofWireFrame : Base {
#if false // repeats the constant (RoofWireFrame.cs) and fields (RoofWireFrame.Correspondence.cs, which initialises them)
		#region Constants

		/// <summary>
		/// A point is moved only when the computed intersection lies within this XY distance of
		/// where it already sits. Farther results are left alone so that a distant intersection
		/// never drags a point.
		/// </summary>
		internal const double ADJUST_TOLERANCE = 3048;

		#endregion
		#region Fields

		private readonly Dictionary<SktID, Overhang> _lowerOverhangs;
		private readonly Dictionary<SktID, Dictionary<SktID, double>> _upperOverhangs;
		private readonly Dictionary<SktID, List<LineCache>> _contourLines;

		private Dictionary<SktID, RoofWireLines> _faceEdges;
		private RoofWireLines _linesCache;

		#endregion
#endif

		//  ----  ----  ----  ----   ----  ----  ----  ----   ----  ----  ----  ----  

		public RoofWireLines FindEdges(SktID ptId) {
			RoofWireLines result = new RoofWireLines();
			foreach (RoofWireLine line in ChildrenOfType<RoofWireLine>()) {
				if ((line.Pt1Id == ptId) || (line.Pt0Id == ptId)) {
					result.Add(line);
				}
			}
			return result;
		}

		public RoofWireFaces FindFaces(SktID ptID) {
			RoofWireFaces result = new RoofWireFaces();
			foreach (RoofWireFace face in GetFaces()) {
				if (face.PointIDs.Contains(ptID)) {
					result.Add(face);
				}
			}
			return result;
		}

		public List<WireArea> FindWireAreas(SktID ptID) {
			List<WireArea> result = new List<WireArea>();
			foreach (RoofWireFace face in GetFaces()) {
				if (face.PointIDs.Contains(ptID)) {
					result.Add(face);
				}
				foreach (var hole in face.ChildrenOfType<RoofWireHole>()) {
					if (hole.PointIDs.Contains(ptID)) {
						result.Add(hole);
					}
				}
			}
			return result;
		}

		public RoofWireFaces FindFaces(SktID pt0ID, SktID pt1ID) {
			RoofWireFaces result = new RoofWireFaces();
			foreach (RoofWireFace face in GetFaces()) {
				//n> Reasonably safe assumption up to a certain point.
				SktIDs pointIDs = face.PointIDs;
				int count = pointIDs.Count;
				if (count >= 3) {
					SktID prevPointID = pointIDs[count - 1];
					for (int i = 0; i < count; i++) {
						SktID currPointID = pointIDs[i];
						// The walk starts with the last point as the previous one, so the closing
						// side from last to first is tested too. The pair may appear in either
						// order.
						if ((currPointID == pt0ID && prevPointID == pt1ID) 
							|| (currPointID == pt1ID && prevPointID == pt0ID)) {
							result.Add(face);
						}
						prevPointID = currPointID;
					}
				}
			}
			//n> If we found more than 2 faces then the corniceEnds and corniceStrips will be taken
			//n> Remove them if we have two points match between them
			if (result.Count > 2) {
				// Walking backwards keeps the indexes of the faces not yet visited valid while
				// RemoveAt shifts the list.
				for (int i = result.Count - 1; i >= 0; i--) {
					RoofWireFace face = result[i];
					if (face.PrimitiveType == PrimTypeEnum.CorniceEnd 
						|| face.PrimitiveType == PrimTypeEnum.CorniceStrip) {
						result.RemoveAt(i);
					}
				}
			}

			return result;
		}

		public RoofWireLines WireLines {
			get {
				// A null or empty cache is rebuilt from the children. A non-empty one is reused as
				// is. Each call hands out a new collection, so callers adding to or removing from
				// it leave the cache unchanged.
				if (_linesCache != null && _linesCache.Count > 0) {
					return new RoofWireLines(_linesCache);
				}
				_linesCache = new RoofWireLines(ChildrenOfType<RoofWireLine>());
				return new RoofWireLines(_linesCache);
			}
		}

		public RoofWireLines FindFaceEdges(WireArea face) {
			if (face == null) return null;
			RoofWireLines result;
			// Results are cached per area ID. A cached face returns at once, without the FaceIDs
			// tagging below.
			if (_faceEdges.TryGetValue(face.ID, out result)) {
				return new RoofWireLines(result);
			}
			var points = face.PointIDs;
			result = new RoofWireLines();

			RoofWireFace roofWireFace = face as RoofWireFace;

			//n> Find the lines that are named by two consecutive points of the face 
			for (int i = 0; i < points.Count; i++) {
				SktID point0 = points[i];
				SktID point1 = points[i.Next(points.Count)];

				// Only the first line joining each pair of consecutive points is taken. A pair
				// with no joining line adds nothing, so the result can have fewer entries than the
				// face has points.
				foreach (RoofWireLine line in WireLines) {
					if ((line.Pt1Id == point0 && line.Pt0Id == point1)
						|| (line.Pt1Id == point1 && line.Pt0Id == point0)) {
						//nb> It should only be RoofWireFaces with the same ID here
						if (roofWireFace != null && !line.FaceIDs.Contains(roofWireFace.FaceID)) {
							line.FaceIDs.Add(roofWireFace.FaceID);
						}
						result.Add(line);
						break;
					}
				}
			}
			if (!_faceEdges.ContainsKey(face.ID)) {
				_faceEdges.Add(face.ID, result);
			}
			return new RoofWireLines(result);
		}

		public Polygon GetPolygon(SktIDs ptIds) {
			return GetPolygon(this, ptIds, false);
		}
		public Polygon GetPolygon(RoofWireFace face) {
			Polygon result = new Polygon();
			foreach (SktID id in face.PointIDs) {
				PointD p;
				if (GetPoint(id, face, out p)) {
					result.AddPoint(p);
				}
			}
			return result;
		}


		//c> This function is intended for finding which faces neighbor on a ridge or valley of the given face
		private static List<RIFace> FindRIAdjacentFaces(RIFace riFace, List<RIFace> faces) {
			List<RIFace> result = new List<RIFace>();

			List<string> lines = riFace.GetLines();
			foreach (string line in lines) {
				RILineSeg lineSeg;
				if (riFace.AllLines.TryGetValue(line, out lineSeg)) {
					foreach (RIFace face in faces) {
						if (!ReferenceEquals(riFace, face) && face.GetLines().Contains(line)) {
							//c> When a shared line is found check that it is a ridge or valley
							if (lineSeg.LineType == RILineType.Ridge || lineSeg.LineType == RILineType.Valley) {
								if (!result.Contains(face)) {
									result.Add(face);
								}
							}
						}
					}
				}
			}
			// This returns null rather than an empty list when no neighbour is found, so callers
			// must test for null.
			return result.Count > 0 ? result : null;
		}

		public static Polygon GetPolygon(RoofWireFrame rwf, SktIDs ptIds, bool projectOnto2D) {
			Polygon result = new Polygon();
			if (ptIds != null) {
				foreach (SktID id in ptIds) {
					PointD p = rwf.GetPointXY(id);
					if (projectOnto2D) {
						p = p.ProjectXY();
					}
					result.AddPoint(p);
				}
			}
			return result;
		}

		public double GetLowestZ(SktID ptID) {
			// If no face gives this point a non-zero Z, the result stays at double.MaxValue.
			double result = double.MaxValue;
			RoofWireFaces faces = FindFaces(ptID);
			foreach (RoofWireFace face in faces) {
				PointD p;
				GetPoint(ptID, face, out p);
				// A Z of zero is treated as unset and never counts as the lowest.
				if (p.Z.EQ0())
					continue;
				result = p.Z < result ? p.Z : result;
			}
			return result;
		}

		public double GetHighestZ(SktID faceID, SktID ptID) {
			// This returns int.MinValue as a double when nothing qualifies.
			double result = int.MinValue * 1.0;
			RoofWireFaces faces = FindFaces(ptID);
			foreach (RoofWireFace face in faces) {
				// An invalid faceID means every face holding the point is considered.
				if (face.ID == faceID || !faceID.IsValid()) {
					PointD p;
					GetPoint(ptID, face, out p);
					if (p.Z.EQ0())
						continue;
					result = p.Z > result ? p.Z : result;
				}
			}
			return result;
		}

		public RoofWireLines GetConnectingLines(RoofWireLine mainLine) {
			RoofWireLines result = new RoofWireLines();
			SktID pt0ID = mainLine.Pt0Id;
			SktID pt1ID = mainLine.Pt1Id;
			foreach (RoofWireLine wl in ChildrenOfType<RoofWireLine>()) {
				if (ReferenceEquals(wl, mainLine))
					continue;
				if (wl.Pt0Id == pt0ID || wl.Pt1Id == pt0ID || wl.Pt0Id == pt1ID || wl.Pt1Id == pt1ID) {
					result.Add(wl);
				}
			}
			return result;
		}

		public static bool LinePlaneIntersection(LineSeg line, PointD ptOnPlane, PlaneEq eq, out PointD intersectPt) {
			// get d value
			intersectPt = PointD.Origin;

			PointD lp = line.P0;
			PointD n = new PointD(eq.A, eq.B, eq.C);
			PointD m = line.GetNonNormalizedVector();
			double t = 0;
			double mDotN = m.DotProduct(n);
			// When the segment direction is perpendicular to the plane normal, the segment runs
			// parallel to the plane and there is no single crossing.
			if (Math.Abs(mDotN).LT0()) {
				// there is no intersection insofar as I know
				return false;
			}
			PointD vpl = PointD.Vector(lp, ptOnPlane);
			double vplDotN = vpl.DotProduct(n);
			// t is measured along the unnormalised segment vector, so 0 is P0 and 1 is P1. For
			// example, with P0 (0,0,0), m (10,0,0) and the plane x = 4, t is 4/10 = 0.4 and the
			// point is (4,0,0).
			t = vplDotN / mDotN;
			// Only crossings within the segment itself count, which is why callers extend their
			// lines first.
			if (!t.Range0_1()) {
				// line intersection occurs outside of the normalized range
				return false;
			}
			intersectPt = lp + m * t;

			return true;
		}
		private void AdjustValleyIntersections(RoofWireFaces allFaces) {
			if (allFaces == null) return;
			foreach (RoofWireLine valleyLine in GetRoofWireLines(-1, RoofWireLineType.Valley)) {
				for (int i = 0; i < 2; i++) {
					SktID pointID = i == 0 ? valleyLine.Pt0Id : valleyLine.Pt1Id;
					RoofWirePoint rwp = GetPoint(pointID);
					RoofWireLines rwLines = GetRoofWireLines(pointID);
					RoofWireFaces rwFaces = allFaces.FindFacesByEdge(this, valleyLine);
					// When the two faces of the valley face the same way in XY within one degree,
					// break leaves the end loop. Neither remaining end of this valley is then
					// adjusted.
					if (rwFaces.Count == 2) {
						if (rwFaces[0].Orientation.IsParallelXY(rwFaces[1].Orientation, Angle.Turn.Deg1_0)) 
							break;
					}
					// The valley itself is taken out so the check below sees only the other lines
					// meeting at this point. The point must join exactly one Edge line.
					rwLines.Remove(valleyLine);
					if (rwFaces.Count == 2 && rwLines.Count == 1 && rwLines[0].LineType == RoofWireLineType.Edge) {
						RoofWireLine edgeLine = rwLines[0];
						PointD p0;
						GetPoint(edgeLine.Pt0Id, rwFaces[0], out p0);
						PointD p1;
						GetPoint(edgeLine.Pt1Id, rwFaces[0], out p1);
						// The edge is stretched far both ways so that the segment-only test in
						// LinePlaneIntersection still finds the crossing with the neighbour plane.
						LineSeg longLine = LineSeg.CreateExtended(p0, p1, 1.524e6, LineSeg.ExtendDirection.Both); 	//n> Big number
						PointD interPt1;
						GetPoint(edgeLine.Pt0Id, rwFaces[1], out interPt1);
						PointD intPt0;
						if (LinePlaneIntersection(longLine, interPt1, rwFaces[1].FacePlaneEq, out intPt0)) {
							//n> These are XY distances, no Z possible yet, not reliable
							double dist = intPt0.Distance2D(rwp.PointXY);
							if (dist.LT(ADJUST_TOLERANCE)) {
								rwp.SetPointXY(intPt0.NoZ());
							}
						}
					}
				}
			}
		}

		private void AdjustRidgeIntersections(RoofWireFaces allFaces) {
			if (allFaces == null) return;
			foreach (RoofWireLine ridgeLine in GetRoofWireLines(-1, RoofWireLineType.Ridge)) {
				List<RoofWireFace> rwFaces = allFaces.FindFacesByEdge(this, ridgeLine);
				if (rwFaces.Count == 2) {
					RoofWireFace rwf0 = rwFaces[0];
					RoofWireFace rwf1 = rwFaces[1];
					if (rwf0.IsSlopeSet && rwf1.IsSlopeSet) {
						//s> Find out where NOT to adjust
						PlaneEq peq0 = rwf0.FacePlaneEq;
						//c> Getting the line intersection of the 2 faces
						PointD lineVector, lineOrigin;
						// The line where the two face planes meet is where the ridge should lie.
						// The ends are snapped or intersected against it below.
						peq0.CalcIntersection(rwf1.FacePlaneEq, out lineVector, out lineOrigin);

						//c> Saving these points because we may need them later to recalc after the adjustment
						PointD linePt3D = lineOrigin + lineVector;
						LineSeg longLine = LineSeg.CreateExtended(lineOrigin, linePt3D, 1.524e8, LineSeg.ExtendDirection.Both);

						RoofWireFaces faces0 = allFaces.FindFacesByPoints(new SktIDs() { ridgeLine.Pt0Id });
						RoofWireFaces faces1 = allFaces.FindFacesByPoints(new SktIDs() { ridgeLine.Pt1Id });

						//n> This can give a wrong result if the hip ridge points are not at zero height, we need to project onto XY plane
						RoofWirePoint p0 = GetPoint(ridgeLine.Pt0Id);
						RoofWirePoint p1 = GetPoint(ridgeLine.Pt1Id);

						/// Rule 1: 
						/// Section about hip-ridge adjustment, not including 
						/// regular ridge adjustment which comes before this.
						/// 
						/// Restrictions: The intersection of lines in the XY
						/// plane is beyond the extent of the current ridge

						// 1. Only run this routine if 3 connecting faces 
						// 2. 1 Face is the base ridge line
						// 3. 2 Faces are newly created hip-ridge faces.
						PointD pz0 = p0.PointXY;
						PointD pz1 = p1.PointXY;

						// This loop runs 2 times
						for (int i = 0; i < 2; i++) {

							//n> This is the point and faces at the given end of the current ridge
							RoofWireFaces rwfNew = i == 0 ? faces0 : faces1;
							RoofWirePoint edgePt = i == 0 ? p0 : p1;

							bool isHipRidgePoint = GetRoofWireLines(edgePt.ID).HasType(RoofWireLineType.HipRidge);
							// This branch applies only to an end shared by exactly three faces
							// that also has a HipRidge line. Here the end is moved onto the
							// crossing of the ridge line with each face that does not hold the
							// ridge. continue skips the plain snapping below.
							if (rwfNew.Count == 3 && isHipRidgePoint) {
								foreach (RoofWireFace rwf in rwfNew) {
									//s> Exclude the faces connected to the ridge itself
									if (!rwFaces.Contains(rwf)) {
										//s> Projecting the checking hip-ridge points onto hip plane
										PointD hipPoint = edgePt.PointXY;
										peq0 = rwf.FacePlaneEq;
										PointD p = hipPoint.ProjectZToPlane(ref peq0);
										//c> Finding intersection between hip rafter and newly created one
										PointD intPt0;
										if (LinePlaneIntersection(longLine, p, rwf.FacePlaneEq, out intPt0)) {
											//s> These are XY distances, no Z possible yet, not reliable
											double dist = intPt0.Distance2D(edgePt.PointXY);
											if (dist.LT(ADJUST_TOLERANCE)) {
												edgePt.SetPointXY(intPt0.NoZ());
											}
										}
									}
								}
								continue;
							}
							// This section is for regular ridge line adjustments
							if (!isHipRidgePoint) {
								//n> This should discover other regular edge lines beside the two, but they won't be perpendicular to the current line.
								//n> The first time we test the assumption that they are perpendicular to this line.
								PointD edgePoint = edgePt.PointXY;
								// At an end without a hip ridge, the point is snapped onto the
								// plane intersection line in XY, subject to the tolerance.
								PointD snapPoint = longLine.SnapPointXY(edgePoint, 1e-06);
								//s> These are XY distances, no Z possible yet, not reliable
								double dist = snapPoint.Distance2D(edgePt.PointXY);
								if (dist.LT(ADJUST_TOLERANCE)) {
									edgePt.SetPointXY(snapPoint.NoZ());
								}
							}

						}

						/// Rule 2: 
						/// Section for handling problems with vectors not 
						/// being identical after adjustment

						// Rule 2. If the vectors for the current ridge and faceRidgeAdjustment line 
						// are no identical don't adjust it. Revert to original points.
						PointD vectorNormalizedXY = PointD.NormalizedVectorXY(pz0, pz1);
						PointD p0new = p0.PointXY;
						PointD p1new = p1.PointXY;
						// If moving the ends changed the ridge direction in XY, both ends go back
						// to their original spots. This also undoes a move of only one end.
						if (vectorNormalizedXY != PointD.NormalizedVectorXY(p0new, p1new)) {
							p0.SetPointXY(pz0);
							p1.SetPointXY(pz1);
						}

					}
				}
			}
		}

		private void CalcContourLines(RoofWireFace rwf, double startZ, double endZ) {
			if (!rwf.IsSlopeSet) {
				return;
			}
			List<LineCache> lines = new List<LineCache>();
			Polygon roofPolygon = GetPolygon(rwf);
			Polygons holes = new Polygons();
			foreach (RoofWireHole hole in rwf.ChildrenOfType<RoofWireHole>()) {
				holes.Add(GetPolygon(hole.PointIDs));
			}
			//n> Line sepration
			double sep = 4572;
			for (double z = startZ + sep; z < endZ; z += sep) {
				//n> This should be temporary
				PlaneEq waterPlaneEq = new PlaneEq(0, 0, -1, z);
				PointD vector, point;
				if (rwf.FacePlaneEq.CalcIntersection(waterPlaneEq, out vector, out point)) {
					List<LineSeg> intersectXY = LineSeg.IntersectAndSubsXY(vector, point, roofPolygon, holes, false);
					foreach (LineSeg line in intersectXY) {
						LineCache contLine = new LineCache();
						contLine.Line = line;
						lines.Add(contLine);
					}
				}
			}
			_contourLines[rwf.ID] = lines;
		}

		private void CalcAreaFillLines(WireArea wa) {
			Polygon polygon = wa.GetPoly();
			if (polygon.Count < 3) {
				return;
			}
			List<LineCache> lines = new List<LineCache>();
			BoundingCube bbox = polygon.GetBoundingCube();
			PointD lowerLeft = bbox.Lo;

			// Fill lines run at 45 degrees in XY. The base line is turned 90 degrees from the step
			// direction and starts at the lower-left bounding corner.
			PointD slope = new PointD(1, 1, 0).NormalizeXY();
			LineSeg baseLine = new LineSeg(lowerLeft, slope.RotateXY90(), 1.524e7);
			baseLine = baseLine.ExtendLarge(LineSeg.ExtendDirection.End0);

			slope *= 1524;

			double diag = bbox.DiagonalLengthXY;
			double mag = slope.Magnitude;

			int count = 0;
			LineSegs intersection = new LineSegs();
			// Each pass moves the line 1524 along the diagonal until the travel reaches the XY
			// diagonal of the box. For example, a diagonal of 5000 gives four passes, because the
			// checks are 0, 1524, 3048 and 4572.
			while (count * mag < diag) {
				count++;
				baseLine = baseLine.Translate(slope);
				if (baseLine.IntersectsXY(polygon, intersection, true, false)) {
					foreach (LineSeg segment in intersection) {
						LineCache contLine = new LineCache();
						contLine.Line = segment;
						contLine.WireAreaID = wa.AreaID;
						lines.Add(contLine);
					}
					// The intersection list is reused, so it is cleared after each hit to keep
					// segments from earlier passes out.
					intersection.Clear();
				}
			}

			_contourLines[wa.ID] = lines;
		}

		private void CalcOverhangs(RoofWireFaces allFaces) {
			_lowerOverhangs.Clear();
			_upperOverhangs.Clear();

			if (allFaces == null) {
				return;
			}

			foreach (RoofWireLine edgeLine in GetRoofWireLines(-1, RoofWireLineType.Edge)) {
				//s> The edge line could be used for up to four faces (i.e. trough roof with 3 end lines each, middle one uses twice)
				//s> Na, this is not true we don't use the center line
				RoofWireFaces rwFaces = allFaces.FindFacesByEdge(this, edgeLine);
				// Edge lines that no face uses get no overhang.
				if (rwFaces.Count == 0) continue;

				RoofWireFace lowerFace = FindFace(rwFaces, edgeLine, false);
				RoofWireFace upperFace = FindFace(rwFaces, edgeLine, true);

				//s> Calculating the lower face overhang
				if (rwFaces.Count == 2 && !ReferenceEquals(lowerFace, upperFace) && (lowerFace != null && upperFace != null)) {
					int edgeIndex = GetPolygonEdgeIndex(lowerFace, edgeLine);
					var lowerPoly = lowerFace.GetPoly();
					var upperPoly = upperFace.GetPoly();
					var lowerPlaneEq = lowerFace.IsSlopeSet ? lowerFace.FacePlaneEq : new PlaneEq(0, 0, -1, 0);
					var higherPlaneEq = upperFace.IsSlopeSet ? upperFace.FacePlaneEq : new PlaneEq(0, 0, -1, 0);

					Overhang lowerOverhang;
					if (!_lowerOverhangs.TryGetValue(lowerFace.ID, out lowerOverhang)) {
						lowerOverhang = new Overhang() {
							OriginalPolygon = new Polygon(lowerPoly),
							LowerPlaneEq = lowerPlaneEq
						};
						_lowerOverhangs.Add(lowerFace.ID, lowerOverhang);
					}

					// Each side of the lower polygon keeps only its first recorded upper face.
					if (!lowerOverhang.OverhangEdges.ContainsKey(edgeIndex)) {
						OverhangEdge higherEdge = new OverhangEdge() {
							LowerPolygon = new Polygon(lowerPoly),
							UpperPolygon = new Polygon(upperPoly),
							LowerPlaneEq = lowerPlaneEq,
							UpperPlaneEq = higherPlaneEq
						};
						lowerOverhang.OverhangEdges.Add(edgeIndex, higherEdge);
					}
				}

				//s> Calculating the upper face overhang
				if (upperFace != null) {
					//s> Managing overhang per face
					Dictionary<SktID, double> faceOverhang;
					if (!_upperOverhangs.TryGetValue(upperFace.ID, out faceOverhang)) {
						faceOverhang = new Dictionary<SktID, double>();
						_upperOverhangs.Add(upperFace.ID, faceOverhang);
					}
					//s> Managing overhang per line
					double edgeOverhang;
					if (!faceOverhang.TryGetValue(edgeLine.ID, out edgeOverhang)) {
						if (upperFace.IsSlopeSet) {
							LineSeg l = edgeLine.GetLine();
							PlaneEq plane = upperFace.FacePlaneEq;

							l = l.ProjectZToPlane(plane);

							// After projection onto the upper plane, an edge whose ends differ in
							// Z by more than 127 slopes and gets the rake overhang. A level edge
							// gets the eave overhang.
							edgeOverhang = !l.P0.Z.EQ(l.P1.Z, 127) ? DimDefs.DefaultRakeOverhang : DimDefs.DefaultEaveOverhang;
							faceOverhang.Add(edgeLine.ID, edgeOverhang);
						}
					}
				}
			}

			//s> Calculating the overhang lines for each face
			foreach (KeyValuePair<SktID, Overhang> kv in _lowerOverhangs) {
				Overhang overhang = kv.Value;
				Polygon origPoly = kv.Value.OriginalPolygon;
				Polygon polygon = new Polygon();
				for (int j = 0; j < origPoly.Count; j++) {
					//s> Go through side of each polygon
					var line = GetOverhangEdge(overhang, j, 127);
					// j - 1 wraps through CircIndex, so side 0 pairs with the last side.
					var prevLine = GetOverhangEdge(overhang, j - 1, 127);

					var intPtH = line.ExtendLarge();
					var intPtPH = prevLine.ExtendLarge();

					PointD intPt0 = prevLine.P1;
					PointD intPt1;
					uint intSide;
					bool endPoints;
					// s> This will determine if this line intersects with the previous line
					if (!intPtH.IntersectsXY(intPtPH, out intSide, out endPoints, out intPt1) || SideIntersectsPoly(origPoly, intPt0, intPt1)) {
						intPt0 = intPt0.ProjectZToPlane(ref overhang.LowerPlaneEq);
						AddPointToOverhangPoly(overhang, intPt0, polygon, j);
						intPt1 = line.P0;
					}

					intPt1 = intPt1.ProjectZToPlane(ref overhang.LowerPlaneEq);
					AddPointToOverhangPoly(overhang, intPt1, polygon, j);
				}

				polygon.CoalesceColinearSidesXY();
				if (polygon.Count >= 3) {
					List<SubPolygon> subPolys = new List<SubPolygon>();
					bool isSimple;
					// Overlapping offset sides can make the outline cross itself. The pieces are
					// flattened to Z 0, merged, and one piece is chosen. Without a single clear
					// choice, the coalesced outline is kept as built.
					if (polygon.FixSelfIntersectXY(subPolys, out isSimple)) {
						Polygon validPoly = null;
						List<Polygon> polys = new List<Polygon>();
						foreach (SubPolygon subPoly in subPolys) {
							subPoly.SetZs(0);
							polys.Add(subPoly);
						}
						BusiCore.UnionPolys(polys, 0.0001, true, false, null);
						bool foundSolution = false;
						// just return the found poly
						if (polys.Count == 2) {
							if (polys[0].IsPolyInsidePoly(polys[1])) {
								validPoly = polys[0];
								foundSolution = true;
							} else if (polys[1].IsPolyInsidePoly(polys[0])) {
								validPoly = polys[1];
								foundSolution = true;
							}
						} else if (polys.Count == 1) {
							validPoly = polys[0];
							foundSolution = true;
						}
						if (polys.Count > 1 && !foundSolution) {
							for (int i = 0; i < polys.Count; i++) {
								// Pieces that miss the original face are dropped. i-- rechecks the
								// index that RemoveAt shifted into.
								if (!polys[i].IntersectXY(origPoly)) {
									polys.RemoveAt(i);
									i--;
								}
							}
							//n> This is a lame hack.. no idea if this will properly be the poly i want
							if (polys.Count == 1) {
								validPoly = polys[0];
							}
						}

						// project onto the lower plane eq
						if (validPoly != null) {
							validPoly.ProjectZToPlane(overhang.LowerPlaneEq);
							polygon = validPoly;
						}

					}
					kv.Value.OverhangPolygon = new Polygon(polygon);
				}
			}
		}

		private void AddPointToOverhangPoly(Overhang oh, PointD intPt0, Polygon newPoly, int index) {
			var origPoly = oh.OriginalPolygon;
			var line = GetOverhangEdge(oh, index, 127);
			var prevLine = GetOverhangEdge(oh, index - 1, 127);
			var intPtHInf = line.ExtendLarge();
			var intPtPHInf = prevLine.ExtendLarge();
			bool usedHighEdge = false;

			//s> This is checking for an intersection with a clerestory line and if the edge is actually a clerestory line
			foreach (KeyValuePair<int, OverhangEdge> kv in oh.OverhangEdges) {
				var higherEdge = kv.Value;
				PointD intPtH = intPt0;
				intPtH = intPtH.ProjectZToPlane(ref higherEdge.UpperPlaneEq);
				Polygons lowerInts = new Polygons();
				Polygons upperInts = new Polygons();
				// A step is considered only where the upper plane lies below this corner at the
				// same XY.
				if (intPtH.Z.LT(intPt0.Z)) {
					if (higherEdge.UpperPolygon.LineIntersectXY(intPtHInf, lowerInts, upperInts) ||
						higherEdge.UpperPolygon.LineIntersectXY(intPtPHInf, lowerInts, upperInts)) {
						// has a clerestory intersectiton
						PointD top, bot;
						higherEdge.UpperPlaneEq.CalcIntersection(higherEdge.LowerPlaneEq, out top, out bot);
						LineSeg longLine = new LineSeg(bot, top, 10000).ExtendLarge();
						PointD p0, p1;
						bool i0 = longLine.IntersectsXY(intPtHInf, out uint side, out bool inter, out p0);
						bool i1 = longLine.IntersectsXY(intPtPHInf, out side, out inter, out p1);
						if (i0 && i1) {
							p0 = p0.ProjectZToPlane(ref higherEdge.LowerPlaneEq);
							p1 = p1.ProjectZToPlane(ref higherEdge.LowerPlaneEq);
							// The two points of the plane crossing are added only for the side
							// this upper edge belongs to, and only within one eave overhang of it.
							// Otherwise the plain corner is added below.
							if (kv.Key == origPoly.CircIndex(index) && line.DistanceXY(p1).LE(DimDefs.DefaultEaveOverhang)) {
								newPoly.AddPoint(p1);
								newPoly.AddPoint(p0);
								usedHighEdge = true;
							} else if (kv.Key == origPoly.CircIndex(index - 1) && prevLine.DistanceXY(p0).LE(DimDefs.DefaultEaveOverhang)) {
								newPoly.AddPoint(p1);
								newPoly.AddPoint(p0);
								usedHighEdge = true;
							}
						}
					}
				}
			}
			if (!usedHighEdge) {
				newPoly.AddPoint(intPt0);
			}

		}

		private bool SideIntersectsPoly(Polygon p, PointD p0, PointD p1) {
			LineSeg line = new LineSeg(p0, p1);
			for (int ii = 0; ii < p.Count; ii++) {
				bool endPoints;
				PointD ptNearest;
				uint side;
				// Only crossings reported with side 0 count as cutting the polygon.
				if (p.GetSide(ii).IntersectsXY(line, out side, out endPoints, out ptNearest) && side == 0) {
					return true;
				}
			}
			return false;
		}

		public Polygon GetFaceOverhangPolygon(SktID faceID) {
			if (_lowerOverhangs == null) {
				return null;
			}
			return _lowerOverhangs.ContainsKey(faceID) ? _lowerOverhangs[faceID].OverhangPolygon : null;

		}

		private LineSeg GetOverhangEdge(Overhang oh, int index, double eps) {
			int offsetedIndex = oh.OriginalPolygon.CircIndex(index);
			LineSeg line = oh.OriginalPolygon.GetSide(offsetedIndex);
			PointD p0 = line.P0;
			PointD p1 = line.P1;
			OverhangEdge uneh;
			// Only sides recorded with an upper face are pushed out. The others stay on the
			// original polygon.
			if (oh.OverhangEdges.TryGetValue(offsetedIndex, out uneh)) {
				p0 = p0.ProjectZToPlane(ref uneh.UpperPlaneEq);
				p1 = p1.ProjectZToPlane(ref uneh.UpperPlaneEq);
				PointD vector = line.GetVectorXY();

				// The turn direction follows the polygon winding so that the side always moves to
				// the same side of the outline.
				PointD rot1 = vector.RotateXY(oh.OriginalPolygon.IsCCWXY() ? Angle.Turn.Neg90_0 : Angle.Turn.Deg90_0);
				double overhang = !p0.Z.EQ(p1.Z, eps) ? DimDefs.DefaultRakeOverhang : DimDefs.DefaultEaveOverhang;
				line = line.Translate(rot1 * overhang);
			}

			return line;
		}

		private static int GetPolygonEdgeIndex(RoofWireFace face, RoofWireLine edge) {
			SktIDs pointIDs = face.PointIDs;
			int m0Index = pointIDs.IndexOf(edge.Pt0Id).Circ(pointIDs.Count);
			int m1Index = pointIDs.IndexOf(edge.Pt1Id).Circ(pointIDs.Count);

			// The closing side between the last point and the first takes the last index, matching
			// GetSide numbering. For four points, ends at indexes 0 and 3 give side 3. Other sides
			// take the smaller index.
			if (m0Index == 0 && m1Index == (pointIDs.Count - 1)) {
				return m1Index;
			}
			if (m1Index == 0 && m0Index == (pointIDs.Count - 1)) {
				return m0Index;
			}
			return (m0Index < m1Index ? m0Index : m1Index);
		}

		private bool IsHighest(double p0z, double p1z, double highest, double lowest, double eps) {
			double greater = (p0z.GT(p1z)) ? p0z : p1z;
			double lesser = (p0z.LT(p1z)) ? p0z : p1z;
			// This is true when the pair of Z values sits at or above the highest bound without
			// falling below the lowest, all compared within eps.
			return ((greater.GT(highest, eps) || (greater.GE(highest, eps) && lesser.GE(lowest, eps)))
						   && !(lesser.LT(lowest, eps))
						   && !(greater.LE(highest, eps) && lesser.LE(lowest, eps)));
		}

		private bool IsLowest(double p0z, double p1z, double highest, double lowest, double eps) {
			double greater = (p0z.GT(p1z)) ? p0z : p1z;
			double lesser = (p0z.LT(p1z)) ? p0z : p1z;
			return ((lesser.LT(lowest, eps)
						 || (greater.LE(highest, eps) && lesser.LE(lowest, eps)))
						 && !(greater.GT(highest, eps))
						 && !(greater.GE(highest, eps) && lesser.GE(lowest, eps)));
		}
	}
}
