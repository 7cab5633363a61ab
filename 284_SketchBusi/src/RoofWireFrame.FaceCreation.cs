using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi {
	public partial class RoofWireFrame : Base {
		#region Methods
		#region Project
		public void ProjectDormers(RoofWireFaces faces, bool firstInitalize) {

			// Sort by precedence - largest face area comes first.
			faces.Sort(WireArea.ComparePrecedenceByAreaLargest);

			System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, RoofWireLine> completedLines = new System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, RoofWireLine>();
			for (int i = 0; i < faces.Count; i++) {
				RoofWireFace face0 = faces[i];
				// Only a face that already has a slope can be the source plane for the faces after
				// it.
				if (!face0.IsSlopeSet) {
					continue;
				}

				Sketch.Sys.PlaneEq planeEq0 = face0.FacePlaneEq;
				Sketch.Sys.PointD orient0 = face0.Orientation.RotateXY90();
				Sketch.Sys.Polygon poly0 = GetPolygon(faces[i].PointIDs);
				for (int j = i + 1; j < faces.Count; j++) {
					RoofWireFace face1 = faces[j];

					bool faceHeightLocked = face1.IsPropertyLocked(PropID.WireFaceHeight);
					bool slopeLocked = face1.IsPropertyLocked(PropID.SlopeSingle);
					// A face with both height and slope locked cannot change, so it is skipped.
					if (faceHeightLocked && slopeLocked) {
						continue;
					}
					Sketch.Sys.PlaneEq planeEq1 = face1.FacePlaneEq; // Could be set later if processing a Dormer nonlocked slope
					Sketch.Sys.PointD orient1 = face1.Orientation.RotateXY90();

					RoofWireLines lines = FindFaceEdges(face1);
					RoofWireLines valleys = lines.GetLinesByType(RoofWireLineType.Valley);

					RoofWireLines ridges = null; // don't assign until you have to.

					foreach (RoofWireLine line in valleys) {
						Sketch.Sys.PointD p0 = GetPoint(line.Pt0Id).PointXY;
						Sketch.Sys.PointD p1 = GetPoint(line.Pt1Id).PointXY;
						if (IsDormer(this,face0,poly0,face1,line,p0,p1)) {
							if (ridges == null) {
								ridges = lines.GetLinesByType(RoofWireLineType.HipRidge);
							}
							bool firstInitDone = true;
							p0 = p0.ProjectZToPlane(ref planeEq0);
							p1 = p1.ProjectZToPlane(ref planeEq0);
							// The valley's direction on the main plane is taken from its higher
							// end down to its lower end, so the derived dormer plane slopes
							// downward.
							Sketch.Sys.PointD proj0 = p0.Z > p1.Z ? Sketch.Sys.PointD.Vector(p0, p1) : Sketch.Sys.PointD.Vector(p1, p0);
							if (!slopeLocked) {
								// A valley running within one degree of the main face's level
								// direction cannot define a tilt for the dormer. On the first pass
								// with no hip ridges, the dormer instead gets half the main face's
								// slope. For example, a main slope of 8 gives the dormer 4.
								if (proj0.IsParallelXY(orient0, Sketch.Sys.Angle.ToTurnDegrees(1))) {
									if (firstInitalize && !ridges.Any()) { // Our first time initializing - this is a Dormer connected to a Hip that has one valley line - need to bring in hips to find the vector
										firstInitDone = false;
										Sketch.Sys.PointD p2;
										GetPoint(line.Pt0Id, face0, out p2);
										System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, System.Collections.Generic.List<RoofWireFace>> affectedFaces = new System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, System.Collections.Generic.List<RoofWireFace>>();
										face1.SetSetSlopeFromOrient(this, planeEq0.GetSlopeSKU() * 0.5, p2, affectedFaces);
										planeEq1 = face1.FacePlaneEq;
									}
								} else {
									Sketch.Sys.PlaneEq projEq = new Sketch.Sys.PlaneEq(p0, proj0.Normalize(), orient1);
									double slope = projEq.GetSlopeSKU();
									// A NaN, positive infinity or zero slope means the valley and
									// the dormer's orientation did not form a usable plane, so the
									// current plane is kept.
									bool slopeValid = !(double.IsNaN(slope) || double.IsPositiveInfinity(slope) || Sketch.Interface.Extras.SktMathExt.EQ0(slope));
									if (slopeValid) {
										// Set valley dormer
										face1.FacePlaneEq = projEq; // force a set of the FacePlaneEq -----
										planeEq1 = projEq;
									}
								}
							}

							if (!faceHeightLocked) {
								// The height is reset only when the valley's start point on the
								// main face is not already on the dormer's plane. It is skipped
								// after the half-slope case above, which has already placed the
								// face.
								if (firstInitDone && !Sketch.Interface.Extras.SktMathExt.EQ(p0.Z, p0.ProjectZToPlane(ref planeEq1).Z)) {
									// Only setting one point, so reset slopes that were set from this face.
									System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, System.Collections.Generic.List<RoofWireFace>> affectedFaces = new System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, System.Collections.Generic.List<RoofWireFace>>();
									face1.SetSetSlopeFromOrient(this, planeEq1.GetSlopeSKU(), p0, affectedFaces);
									planeEq1 = face1.FacePlaneEq;
								}
							}
							// Hip faces joined to this dormer are updated even when the dormer's
							// own slope and height were left as they were.
							ProjectConnectedDormerHipFace(faces, face1, ridges, completedLines);
						}
					}
				}
			}
		}

		private static bool IsDormer(RoofWireFrame rwf, RoofWireFace face0, Sketch.Sys.Polygon poly0, RoofWireFace face1, RoofWireLine valley, Sketch.Sys.PointD p0, Sketch.Sys.PointD p1) {
			// For RoofWireFrame2, a valley counts as a dormer edge only when it belongs to a hole
			// in the larger face. Otherwise either valley end lying inside or on the larger face's
			// outline is enough.
			if (rwf is RoofWireFrame2) {
				System.Collections.Generic.IEnumerable<RoofWireHole> holes = face0.ChildrenOfType<RoofWireHole>();
				if (!holes.Any()) {
					return false;
				}	// Roof with holes and dormers? Really?

				RoofWireLines holeVs = new RoofWireLines();	// Gather all valleys first so a linear search can be done.
				foreach (RoofWireHole h in holes) {
					RoofWireLines lines = rwf.FindFaceEdges(h);
					if (lines == null) {
						continue;
					}

					RoofWireLines hv = lines.GetLinesByType(RoofWireLineType.Valley);
					if (hv != null) {
						holeVs.AddRange(hv);
					}
				}

				foreach (RoofWireLine tv in holeVs) {
					if (tv == valley) {
						return true;
					}
				}
				return false;
			} else {
				if (poly0.IsPtInside(p0, true)) { // On the roof or an edge
					return true;
				} else {
					return poly0.IsPtInside(p1, true);
				}
			}
		}

		/// <summary>
		/// For each startFace Hip, an affected Hip, or Dormer with a Hip - Set the slope if it is a Dormer face
		/// </summary>
		/// <param name="faces">
		/// The faces on the roof
		/// </param>
		/// <param name="startFace">
		/// A face we just started the process on. Typically this is a gable dormer, but there are other conditions that cause recursion on Hips
		/// </param>
		/// <param name="hipLines">
		/// The previously calculated set of Hips on startFace
		/// </param>
		/// <param name="completedLines">
		/// To bail out of the recursion loop - cycle detection oversight?
		/// </param>
		public void ProjectConnectedDormerHipFace(RoofWireFaces faces, RoofWireFace startFace, RoofWireLines hipLines, System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, RoofWireLine> completedLines) {
			// Check if face is a Dormer face with vectors that connects to a hip line on a complete roof. This will recursively call to walk the hip faces.
			if (startFace.IsSlopeSet && hipLines != null) {
				foreach (RoofWireLine hipLine in hipLines) {
					// A hip line is handled once per call chain. Without this, two hip faces that
					// share a line would recurse into each other without end.
					if (completedLines.ContainsKey(hipLine.ID)) {
						continue;
					}

					completedLines.Add(hipLine.ID, hipLine);

					// Process Hip faces connected to a gable Dormer
					foreach (RoofWireFace face1 in faces.FindFacesByEdge(this, hipLine)) {
						if (face1.ID != startFace.ID) {
							if (!face1.IsPropertyLocked(PropID.SlopeSingle)) {
								Sketch.Sys.PointD p0 = GetPoint(hipLine.Pt0Id).PointXY;
								Sketch.Sys.PointD p1 = GetPoint(hipLine.Pt1Id).PointXY;
								Sketch.Sys.PlaneEq startPlaneEq = startFace.FacePlaneEq;
								p0 = p0.ProjectZToPlane(ref startPlaneEq);
								startPlaneEq = startFace.FacePlaneEq;
								p1 = p1.ProjectZToPlane(ref startPlaneEq);
								Sketch.Sys.PointD p2 = p0.Z > p1.Z ? Sketch.Sys.PointD.Vector(p0, p1) : Sketch.Sys.PointD.Vector(p1, p0);

								Sketch.Sys.PlaneEq planeEq = new Sketch.Sys.PlaneEq(p0, p2, face1.Orientation.RotateXY90());
								// A zero slope from the projected hip means the hip line is level
								// on the start face. If the start face itself slopes, the hip face
								// gets half its slope through the hip's first point. If the start
								// face is flat, the flat plane is copied.
								if (Sketch.Interface.Extras.SktMathExt.EQ0(planeEq.GetSlopeSKU())) {
									// Test if the start face is flat and not a connected ridge.
									if (startFace.FacePlaneEq.GetSlopeSKU() != 0) {
										Sketch.Sys.PointD p2old;
										GetPoint(hipLine.Pt0Id, startFace, out p2old);
										System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, System.Collections.Generic.List<RoofWireFace>> affectedFaces = new System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, System.Collections.Generic.List<RoofWireFace>>();
										face1.SetSetSlopeFromOrient(this, startFace.FacePlaneEq.GetSlopeSKU() * 0.5, p2old, affectedFaces);
									} else {
										face1.FacePlaneEq = planeEq;
									}
								} else {
									face1.FacePlaneEq = planeEq; // force a set of the FacePlaneEq -----
								}
							}

							// Recurse in case there are more connected faces.
							RoofWireLines lines = FindFaceEdges(face1);
							RoofWireLines hlines = lines.GetLinesByType(RoofWireLineType.HipRidge);
							ProjectConnectedDormerHipFace(faces, face1, hlines, completedLines);
						}
					}
				}
			}
		}

		public void ProjectSingleFace(RoofWireFaces faces) {
			for (int fi = 0; fi < faces.Count; fi++) { // Loop through every face
				RoofWireFace face = faces[fi];

				if (!face.IsSlopeSet || face.IsPropertyLocked(PropID.WireFaceHeight)) {
					continue;
				}

				RoofWireLines lines = FindFaceEdges(face); // Gather the edges

				RoofWireLines ridges = lines.GetLinesByType(RoofWireLineType.Ridge);
				RoofWireLines valleys = lines.GetLinesByType(RoofWireLineType.Valley);
				RoofWireLines hiprLines = lines.GetLinesByType(RoofWireLineType.HipRidge);

				// Ridge segments that overlap exactly are merged, so one ridge split into pieces
				// still counts as a single ridge below.
				if (ridges.Count > 1) {
					for (int r = 0; r < ridges.Count; r++) {
						Sketch.Sys.LineSeg lineseg0 = ridges[r].GetLine();
						for (int r2 = r + 1; r2 < ridges.Count; r2++) {
							Sketch.Sys.LineSeg lineseg1 = ridges[r2].GetLine();
							if (lineseg0.CoalesceExactSegments(lineseg1, true, out _)) {
								ridges.RemoveAt(r2);
								r2--;
							}
						}
					}
				}

				// Only a face with exactly one ridge or exactly one valley, and no hip ridges, is
				// raised to the height of the single neighbour across that line.
				if ((ridges.Count == 1 && valleys.Count == 0) || (valleys.Count == 1 && ridges.Count == 0)) {
					if (hiprLines.Count == 0) {
						RoofWireLine ridge = ridges.Count == 1 ? ridges[0] : valleys[0]; // the ridge
						RoofWireFaces connectedFaces = faces.FindFacesByEdge(this, ridge);


						connectedFaces.Remove(face);
						if (connectedFaces.Count == 1) {
							// A valley neighbour that is not parallel to this face, within one
							// degree, is treated as a connected dormer and left alone.
							if ((valleys.Count == 1 && !connectedFaces[0].Orientation.IsParallelXY(face.Orientation, Sketch.Sys.Angle.Turn.Deg1_0)) == false) { // connected dormer, ignore
								Sketch.Sys.PointD p0 = GetPoint(ridge.Pt0Id).PointXY;
								Sketch.Sys.PlaneEq connectedPlaneEq = connectedFaces[0].FacePlaneEq;
								p0 = p0.ProjectZToPlane(ref connectedPlaneEq);
								System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, System.Collections.Generic.List<RoofWireFace>> affectedFaces = new System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, System.Collections.Generic.List<RoofWireFace>>();
								face.SetSetSlopeFromOrient(this, face.FacePlaneEq.GetSlopeSKU(), p0, affectedFaces);
							}
						}
					}
				}
			}
		}

		public void ProjectConnectedFacesToRidge(RoofWireFaces faces, System.Collections.Generic.List<RoofWireFace> affectedFaces, RoofWireLine ridge, RoofWireFace startFace, RoofWireFace connectedFace, bool useRidges) {
			Sketch.Sys.PointD p0 = GetPoint(ridge.Pt0Id).PointXY;
			Sketch.Sys.PlaneEq startPlaneEq = startFace.FacePlaneEq;
			p0 = p0.ProjectZToPlane(ref startPlaneEq);
			// With useRidges the connected face keeps its own slope and is only moved to the start
			// face's height at the ridge. Otherwise it takes the start face's slope.
			double slope = useRidges ? connectedFace.FacePlaneEq.GetSlopeSKU() : startFace.FacePlaneEq.GetSlopeSKU();

			faces.SetSlope(this, connectedFace, slope, affectedFaces, p0, true, true);
		}

		public void ProjectAllEdgesFace(RoofWireFaces faces) {
			for (int fi = 0; fi < faces.Count; fi++) { // Loop through every face
				RoofWireFace face = faces[fi];

				if (face.IsPropertyLocked(PropID.WireFaceHeight)) {
					continue;
				}

				RoofWireLines lines = FindFaceEdges(face); // Gather the edges
				RoofWireLines edges = lines.GetLinesByType(RoofWireLineType.Edge);

				// A face bounded only by plain edges takes its height from a neighbour across one
				// of those edges.
				if (lines.Count == edges.Count) { // There are only edges on this face - happens with flat roofs and mistressed guides
					System.Collections.Generic.List<ProjectedFace> projFaces = new System.Collections.Generic.List<ProjectedFace>();
					foreach (RoofWireLine edge in edges) {
						RoofWireFaces connectedFaces = faces.FindFacesByEdge(this, edge);
						connectedFaces.Remove(face);
						if (connectedFaces.Count == 1) {
							ProjectedFace pf = new ProjectedFace(connectedFaces[0], edge);
							if (!projFaces.Contains(pf)) {
								projFaces.Add(pf);
							}
						}
					}

					if (projFaces.Count > 0) {
						Sketch.Sys.PointD p0;
						RoofWireFace projFace = projFaces[0].Face;
						RoofWireLine projLine = projFaces[0].ProjectLine;
						p0 = GetPoint(projLine.Pt0Id).PointXY;
						Sketch.Sys.PlaneEq projPlaneEq = projFace.FacePlaneEq;
						p0 = p0.ProjectZToPlane(ref projPlaneEq);
						// When only some edges have a neighbour, the face is treated as a flat
						// part that sits lower, and it is dropped 1524 units below the neighbour's
						// edge point.
						if (projFaces.Count != edges.Count) { // A flat part of the roof that needs to drop down - doesn't work with completely flat roofs
							p0 = p0.AddZ(-1524d);
						}
						// A zero orientation is replaced with the +Y direction so that
						// SetSetSlopeFromOrient has a direction to work from.
						if (face.Orientation.IsZero()) {
							face.Orientation = new Sketch.Sys.PointD(0, 1, 0);
						}
						System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, System.Collections.Generic.List<RoofWireFace>> affectedFaces = new System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, System.Collections.Generic.List<RoofWireFace>>();
						face.SetSetSlopeFromOrient(this, face.FacePlaneEq.GetSlopeSKU(), p0, affectedFaces);
					}
				}
			}
		}

		#endregion

		#region Create Polys
		private void CleanUpOrphans() {
			var orphans = new SktIDs();
			foreach (RoofWireLine line in GetRoofWireLines(-1)) {
				// A line with a missing end point, or a point with no lines, is collected here so
				// that polygon walking never looks up a point with no entry in the point-to-line
				// map.
				if (GetPoint(line.Pt0Id) == null || GetPoint(line.Pt1Id) == null) {
					orphans.Add(line.ID);
				}
			}

			foreach (RoofWirePoint pt in GetPoints(-1)) {
				RoofWireLines edges = FindEdges(pt.ID);
				if (edges == null || edges.Count == 0) {
					orphans.Add(pt.ID);
				}
			}

			DeleteByIDs(orphans);
		}

		public bool CreatePolysFromLines(out System.Collections.Generic.List<SktIDs> polys, int wireAreaID) {
			return CreatePolysFromLines(out polys, wireAreaID, null, null);
		}

		public bool CreatePolysFromLines(out System.Collections.Generic.List<SktIDs> polys,
			   int wireAreaID,
			   System.Collections.Generic.IEnumerable<RoofWireLine> lines,
			   System.Collections.Generic.IEnumerable<RoofWirePoint> points) {
			polys = new System.Collections.Generic.List<SktIDs>();
			if (lines == null) {
				lines = this.GetRoofWireLines(wireAreaID);
			}
			if (points == null) {
				points = ChildrenOfType<RoofWirePoint>();
			}
			System.Collections.Generic.Dictionary<SktID, RoofWireLines> ptLines = RoofWireFrame.GetPtLines(lines);
			foreach (RoofWirePoint point in points) {
				RoofWireLines connectedLines;
				if (ptLines.TryGetValue(point.ID, out connectedLines)) {
					if (connectedLines.Count > 1) {
						foreach (RoofWireLine line in connectedLines) {
							// Each connected line is walked twice, once per turning direction, so
							// a line shared by two faces can close both of them; duplicates that
							// this produces are removed in CleanupPolys.
							for (long cw = 0; cw < 2; cw++) {
								var pointIDs = new Sketch.Sys.SktIDs();
								pointIDs.Add(point.ID);
								if (this.WalkTheLine(point.ID, line, ptLines, cw == 0, pointIDs)) {
									polys.Add(pointIDs);
								}
							}
						}
					}
				}
			}
			CleanupPolys(polys);

			return (this.ValidatePolys(polys)); // true == all points are used in the polys.
		}
		private static int NumSharedPoints(Sketch.Sys.SktIDs ids0, Sketch.Sys.SktIDs ids1) {
			int shareCount = 0;
			foreach (Sketch.CoreEnumerations.SktID id in ids0) {
				shareCount += ids1.Contains(id) ? 1 : 0;
			}
			return shareCount;
		}
		private void CleanupPolys(System.Collections.Generic.List<SktIDs> polys) {
			for (int i = 0; i < polys.Count; i++) {//for each poly
				Sketch.Sys.SktIDs iPoly = polys[i];
				// A loop with fewer than three points encloses no area, so it is dropped.
				if (iPoly.Count < 3) {
					polys.RemoveAt(i);
					i--;
					continue;
				}
				for (int j = i + 1; j < polys.Count; j++) { // for every other poly
					Sketch.Sys.SktIDs jPoly = polys[j];
					// Two polys count as duplicates when they have the same size and every point
					// of one is in the other, so the same loop found from another start point or
					// in the reverse direction is kept once.
					if (iPoly.Count == jPoly.Count && NumSharedPoints(iPoly, jPoly) == jPoly.Count) {
						polys.RemoveAt(j);
						j--;
					}
				}
			}

			// Ensure all shared points are valid
			Sketch.Sys.Polygons polygons = new Sketch.Sys.Polygons();
			System.Collections.Generic.List<Sketch.Sys.SktIDs> myRemovePolys = new System.Collections.Generic.List<Sketch.Sys.SktIDs>();
			for (int i = 0; i < polys.Count; i++) {
				Sketch.Sys.Polygon poly = GetPolygon(polys[i]);
				polygons.Add(poly);
			}

			// If two polys share two or more points and a side midpoint of one lies inside or on
			// the other, the outer one covers the inner one and is removed. Removal is deferred so
			// that the indexes into polygons stay in step with polys during the scan.
			for (int i = 0; i < polys.Count; i++) {//for each poly
				Sketch.Sys.SktIDs iPoly = polys[i];
				Sketch.Sys.Polygon iPolygon = polygons[i];
				for (int j = 0; j < polys.Count; j++) { // for every other poly
					Sketch.Sys.SktIDs jPoly = polys[j];
					if (i != j) {
						if (NumSharedPoints(iPoly, jPoly) >= 2) {
							Sketch.Sys.Polygon jPolygon = polygons[j];
							for (int k = 0; k < jPolygon.Count; k++) {
								Sketch.Sys.PointD jidx = jPolygon.GetSideMidPoint(k);
								if (iPolygon.IsPtInside(jidx, true)) {
									if (!myRemovePolys.Contains(iPoly))
										myRemovePolys.Add(iPoly);
								}
							}
						}
					}
				}
			}

			foreach (Sketch.Sys.SktIDs poly in myRemovePolys) {
				polys.Remove(poly);
			}
		}
		private bool ValidatePolys(System.Collections.Generic.List<SktIDs> polys) { // Are all points used in the polys?
			System.Collections.Generic.Dictionary<SktID, int> ptPolyRef = new System.Collections.Generic.Dictionary<SktID, int>();
			foreach (SktIDs pointIDs in polys) {
				foreach (SktID index in pointIDs) {
					int i;
					if (ptPolyRef.TryGetValue(index, out i)) {
						ptPolyRef[index] = ++i;
					} else {
						ptPolyRef.Add(index, 1);
					}
				}
			}
			// The result is true only when every point of the frame appears in at least one poly.
			// The counts per point are tallied but only the number of distinct points is compared.
			return ptPolyRef.Count == PointCount;
		}

		#region Walk the Line

		/// <summary>
		/// Builds a dictionary of lines that is connected to the point. The key is the point id.
		/// </summary>
		/// <param name="lines"></param>
		/// <returns></returns>
		public static System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, RoofWireLines> GetPtLines(System.Collections.Generic.IEnumerable<RoofWireLine> lines) {
			System.Collections.Generic.Dictionary<SktID, RoofWireLines> ptLines = new System.Collections.Generic.Dictionary<SktID, RoofWireLines>();

			foreach (RoofWireLine line in lines) {
				for (int i = 0; i < 2; i++) {
					SktID index = i == 0 ? line.Pt0Id : line.Pt1Id;
					RoofWireLines connectedLines;
					if (!ptLines.TryGetValue(index, out connectedLines)) {
						connectedLines = new RoofWireLines();
						ptLines.Add(index, connectedLines);
					}
					connectedLines.Add(line);
				}
			}
			return ptLines;
		}

		/// <summary>
		/// Recursive walk the line to construct the closed polygon.
		/// </summary>
		/// <returns>
		/// returns true when it has walked all the points and finds the begin ID in the new edges
		/// </returns>
		private bool WalkTheLine(Sketch.CoreEnumerations.SktID startPtIdx, RoofWireLine startLine, System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, RoofWireLines> ptLines, bool cw, Sketch.Sys.SktIDs facePts) {
			// which point connects on the line
			Sketch.CoreEnumerations.SktID idx = startLine.Pt0Id == startPtIdx ? startLine.Pt1Id : startLine.Pt0Id;

			// Reaching the first point closes the loop. Reaching any other point already in the
			// list means a loop that does not pass through the start, so the walk fails rather
			// than produce a figure-eight.
			if (idx == facePts[0]) {
				return true; // found a closed set
			} else if (facePts.Contains(idx)) {
				return false;
			}

			RoofWireLines connectedLines = new RoofWireLines();
			connectedLines.AddRange(ptLines[idx]);

			// The arriving line must be in the point's list; if it is not, the map does not match
			// the line, and the walk stops instead of looping back along it.
			if (!connectedLines.Remove(startLine)) {
				return false;
			}

			if (connectedLines.Count == 1) { // Only one connected line, found it.
				facePts.Add(idx);
				return this.WalkTheLine(idx, connectedLines[0], ptLines, cw, facePts);
			} else if (connectedLines.Count > 1) {	// Split. Select the traversal direction based on the angle between them.
				Sketch.Sys.PointD compPt = GetPointXY(idx);    // point to calculate the angle from.
				Sketch.Sys.PointD startPt = GetPointXY(startPtIdx); // point to calculate the angle to.
				int idealIdx = -1; // the index that is the best fit.
				double distAngle = 360.0; // the best idx fit dist, starts as the largest value
				for (int i = 0; i < connectedLines.Count; i++) {
					RoofWireLine myLine = connectedLines[i];
					Sketch.CoreEnumerations.SktID pt0Idx = myLine.Pt0Id == idx ? myLine.Pt1Id : myLine.Pt0Id; // find the point on the line
					Sketch.Sys.PointD lineIdx = GetPointXY(pt0Idx); // the point we are checking on the line
					// At a fork the next line is the one with the smallest angular distance from
					// the incoming direction, turning one way when cw is true and the other way
					// when it is false. This keeps the walk on the edge of one region.
					double dist = compPt.AngularDistanceXY(startPt, lineIdx, !cw);
					if (idealIdx < 0 || distAngle > dist) {
						idealIdx = i; // the index that has the smallest angle.
						distAngle = dist;
					}
				}
				if (idealIdx < 0) {
					return false;
				}

				facePts.Add(idx);
				return this.WalkTheLine(idx, connectedLines[idealIdx], ptLines, cw, facePts);
			}

			return false;
		}

		#endregion

		#endregion

		public bool CreateWireAreasFromLines(int wireAreaID) {
			System.Collections.Generic.List<WireArea> oldAreas = new System.Collections.Generic.List<WireArea>();
			foreach (WireArea wa in this.ChildrenOfExactType<WireArea>()) {
				if (wireAreaID <= 0 || wa.AreaID == wireAreaID)
					oldAreas.Add(wa);
			}

			ObjectsContainer resultContainer = Manager.CreateTempContainer();
			System.Collections.Generic.List<WireArea> newFaces = new System.Collections.Generic.List<WireArea>();

			// Orphans are removed before the walk because WalkTheLine indexes ptLines directly and
			// would fail on a point that has no lines.
			CleanUpOrphans();
			bool result = CreatePolysFromLines(out var polys, wireAreaID);
			foreach (SktIDs pointPattern in polys) {
				WireArea newFace = resultContainer.CreateObject<WireArea>();
				newFace.AreaID = wireAreaID;
				newFace.SetPoints(pointPattern);
				newFaces.Add(newFace);
			}

			// Old areas that still match a new point set are kept and their matching new
			// duplicates are dropped, so only new loops are moved under the frame.
			if (oldAreas.Count > 0) {
				this.CleanUpRemovedAreas<WireArea>(oldAreas, newFaces);
			}

			foreach (WireArea area in newFaces) {
				area.MoveUnder(this);
				area.UpdateLabelPosition();
			}

			return result;
		}

		#region Create Faces

		// Set Face.FacePlaneEq will set the face height and the height of the points connected to the face, which might not actually be a valid plane due to
		// multiple faces. Faces have to be done in two passes. First set all heights to CreatePlaneEq3 from the FacePoints. Next, set Face.FacePlaneEq based
		// on precedence from CreatePlaneEq3 info.
		public void CreateFaces() {
			CreateFaces(DimDefs.DefaultRoofSlope);
		}

		public void CreateFaces(double initialSlope) {
			System.Collections.Generic.List<RoofWireFace> oldFaces = new System.Collections.Generic.List<RoofWireFace>(this.GetFaces());
			CleanUpOrphans();
			ObjectsContainer resultContainer = RoofWireFaces.CreateFacesFromLines(this);
			RoofWireFaces newFaces = new RoofWireFaces();
			foreach (RoofWireFace roofFace in resultContainer.GetTopElements<RoofWireFace>()) {
				newFaces.Add(roofFace);
			}
			if (oldFaces.Any()) {
				this.CleanUpRemovedAreas<RoofWireFace>(oldFaces, newFaces);
			}

			foreach (RoofWireFace roofFace in newFaces) {
				roofFace.MoveUnder(this);
			}
			ClearCache();
			RoofWireFaces allFaces = new RoofWireFaces(this.GetFaces());
			RoofWireFaces.SetDefaultOrientation(this, allFaces, newFaces);
			if (allFaces.Count > 0) {
				allFaces.SortByCentroid(this);
				// The slope state is cached only once. Later rebuilds reuse it, so user locks
				// survive the faces being recreated.
				if (_cachedSlopeState == null) {
					CacheSlopeState(allFaces);
				}

				// Clear the FacePlaneEq on unlocked faces
				foreach (RoofWireFace face in allFaces) {
					SlopeState state;
					bool cachedState = _cachedSlopeState.TryGetValue(face.ID, out state);
					if (!cachedState) {
						face.FacePlaneEq = new Sketch.Sys.PlaneEq();
					} else {
						// Only faces whose cached state is UserLock or UserLockConnected keep
						// their plane. Faces with no cached state are always cleared.
						if (state != SlopeState.UserLock && state != SlopeState.UserLockConnected) {
							face.FacePlaneEq = new Sketch.Sys.PlaneEq();
						}
					}
				}

				// Set the initial slope on faces without errors
				foreach (RoofWireFace face in allFaces) {
					// Faces given a slope as part of an earlier face's same-slope group already
					// have IsSlopeSet, so each group is seeded once.
					if (face.FaceError == FaceErrorType.None && !face.IsSlopeSet) {
						this.SetInitialSlope(allFaces, face, initialSlope);
					}
				}

				this.PostPropertyChange(allFaces);
			}
		}

		/// <summary>
		/// Deletes roof faces that are missing from the new set.
		/// </summary>
		/// <param name="oldFaces"></param>
		/// <param name="newFaces">List returned is just removed in this function</param>
		public void CleanUpRemovedAreas<T>(System.Collections.Generic.List<T> oldFaces, System.Collections.Generic.List<T> newFaces)
		   where T : WireArea {
			// Both loops run backwards because they remove items from the list they walk. The
			// second loop runs after the first, so it compares only against old faces that
			// survived.
			for (int i = oldFaces.Count - 1; i >= 0; i--) {
				T oldRoofFace = oldFaces[i];
				System.Collections.Generic.List<T> faces = new System.Collections.Generic.List<T>();
				WireArea.FindFacesByPoints(newFaces, oldRoofFace.PointIDs, faces);
				if (faces.Count == 0) { // no new roof faces match
					this.DeleteByID(oldFaces[i].ID);
					oldFaces.RemoveAt(i);
				}
			}
			for (int i = newFaces.Count - 1; i >= 0; i--) {
				T newRoofFace = newFaces[i];
				System.Collections.Generic.List<T> faces = new System.Collections.Generic.List<T>();
				WireArea.FindFacesByPoints(oldFaces, newRoofFace.PointIDs, faces);
				if (faces.Count > 0) { // this is an old roof face that was recalculated
					newFaces.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Simply check if there are faces recorded for the wireframe, and if they are accurate. Does not check slopes.
		/// </summary>
		public bool HasMissingFaces() {
			int roofFaceCount = this.GetFaces().Count();
			if (roofFaceCount == 0)
				return true;

			ObjectsContainer resultContainer = RoofWireFaces.CreateFacesFromLines(this);
			if (roofFaceCount != resultContainer.Count) {
				return true;
			}
			return false;
		}
		#endregion
		#region Set Slope
		/// <summary>
		/// Sets the face info for all faces using the same slope as a starting point.
		/// </summary>
		public void SetInitialSlope(RoofWireFaces newFaces, RoofWireFace startFace, double initialSlope) {
			// The first call fills sameSlopeFaces, which the next two calls then use. Flat ridges
			// are handled before valleys.
			System.Collections.Generic.List<RoofWireFace> sameSlopeFaces = new System.Collections.Generic.List<RoofWireFace>();
			newFaces.SetSlope(this, startFace, initialSlope, sameSlopeFaces, null);
			this.SetSlopeConnectingFlatRidges(newFaces, sameSlopeFaces);
			this.SetSlopeConnectingValleys(newFaces, sameSlopeFaces);
		}

		#endregion
		#endregion

		#region Cached Lookups

		public System.Collections.Generic.IEnumerable<RoofWireFace> GetFaces() {
			return this.ChildrenOfType<RoofWireFace>();
		}
		public System.Collections.Generic.IEnumerable<WireArea> GetWireAreas() {
			return this.ChildrenOfExactType<WireArea>();
		}

		#endregion
	}
}
