/*
 * Finds and orders roof wireframe faces, and spreads a slope change from one face across the faces
 * joined to it. Edge-to-face lookups and groups of connected faces are cached on the
 * RoofWireFrame, and each lookup returns a fresh list that callers may change. SetSlope resets the
 * plane equations of the start face's hip/valley group and sets the start face from its
 * orientation, which fills a shared map of locked points. It then walks outward: a face joined by
 * flat perimeter edges is set at once, and every other unset neighbour goes into an AdjacentFaces
 * work list that is drained after the first walk. Nested helper classes hold a face's centroid for
 * sorting and the queued adjacent connections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
	/// <summary>
	/// A list of RoofWireFace. Most lookups take the RoofWireFrame that owns the points and lines,
	/// because the faces store only IDs.
	/// </summary>
	[Serializable]
	public class RoofWireFaces : List<RoofWireFace>
	{
		//--------------------------------------------------------------------------------
		public RoofWireFaces() : base()
		{
		}

		//--------------------------------------------------------------------------------
		public RoofWireFaces(int capacity) : base(capacity)
		{
		}

		//--------------------------------------------------------------------------------
		public RoofWireFaces(IEnumerable<RoofWireFace> collection) : base(collection)
		{
		}

		//--------------------------------------------------------------------------------
		public RoofWireFaces FindFacesByEdge(RoofWireFrame rwf, RoofWireLine line)
		{
			// The frame's edge cache is checked first, so WireArea scans this list only the first
			// time an edge is asked for.
			RoofWireFaces faces = rwf.FindFacesByEdge(line);

            if (faces != null)
            {
                // The caller gets a new list and not the cached one, so removing items from the
                // result, as FindAdjacentSameHeightCandidates does, leaves the cache unchanged.
                return new RoofWireFaces(faces);
            }

            faces = new RoofWireFaces();

			// On a cache miss, the faces of this list that use the edge are gathered and stored on
			// the frame, so later calls for the same line skip this scan even when they are made
			// on a different RoofWireFaces list.
			WireArea.FindFacesByEdge(this, rwf, line, faces);

			rwf.AddFacesByEdge(line, faces);

			return new RoofWireFaces(faces);
		}

		//--------------------------------------------------------------------------------
		/// <summary>
		/// e.g. both the hip and eve lines the pts of a face
		/// </summary>
		//--------------------------------------------------------------------------------
		public RoofWireFaces FindFacesByPoints(SktIDs ptIDs)
		{
			RoofWireFaces faces = new RoofWireFaces();

			// Matching by point IDs is left entirely to WireArea, and the result goes into a new
			// list that is not cached.
			WireArea.FindFacesByPoints(this, ptIDs, faces);

			return faces;
		}

		//--------------------------------------------------------------------------------
		/// <summary>
		/// e.g. both the hip and eve lines the pts of a face
		/// </summary>
		//--------------------------------------------------------------------------------
		public RoofWireFaces FindFaceByPoints(SktIDs ptIDs)
		{
			RoofWireFaces faces = new RoofWireFaces();

			// This works like FindFacesByPoints but calls WireArea.FindFaceByPoints instead. It
			// also returns a list and not a single face.
			WireArea.FindFaceByPoints(this, ptIDs, faces);

			return faces;
		}

		//--------------------------------------------------------------------------------
		public void FixupIDs(Fixup<SktID> fixup)
		{
			// Passes the ID fixup to every face, so the point IDs the faces hold stay in line with
			// the remapped IDs.
			foreach (RoofWireFace face in this)
			{
				face.FixupIDs(fixup);
			}
		}

		//--------------------------------------------------------------------------------
		public void RemoveByID(SktID id)
		{
			RoofWireFace removeFace = null;

			// Only the first face with a matching ID is removed, and nothing happens when no face
			// matches. The face is found before Remove is called, so the list is never changed
			// during the foreach.
			foreach (RoofWireFace face in this)
			{
				if (face.ID == id)
				{
					removeFace = face;

					break;
				}
			}

			if (removeFace != null)
			{
				Remove(removeFace);
			}
		}

		//--------------------------------------------------------------------------------
		public void AddUnique(RoofWireFace uniqueFace)
		{
			// A null face is ignored. A face whose ID is already present is skipped, even if it is
			// a different object.
			if (uniqueFace == null)
			{
				return;
			}

			SktID id = uniqueFace.ID;
			
			if (Exists(x => x.ID == id))
			{
				return;
			}

			Add(uniqueFace);
		}

        //--------------------------------------------------------------------------------
        public static ObjectsContainer CreateFacesFromLines(RoofWireFrame rwf)
        {
            // The faces are created in a new temporary container from the frame's manager, not in
            // any RoofWireFaces list, and the container is returned to the caller.
            ObjectsContainer ocn = rwf.Manager.CreateTempContainer();

			// Each SktIDs in ptIdsFaces is one closed loop of point IDs made from the frame's
			// lines, and the loop below turns each one into a new face.
			rwf.CreatePolysFromLines(out List<SktIDs> ptIdsFaces, -1);
            
            foreach (SktIDs ptIDs in ptIdsFaces)
            {
                RoofWireFace face = ocn.CreateObject<RoofWireFace>(TypeID.RoofWireFace);
                
                face.SetPoints(ptIDs);
            }

            return ocn;
        }

        //--------------------------------------------------------------------------------
        public static void SetDefaultOrientation(RoofWireFrame rwf, 
                                                 RoofWireFaces allFaces, 
                                                 RoofWireFaces facesToSet)
        {
            // A null facesToSet does nothing. allFaces is passed on so that each face can compute
            // its orientation against the whole roof.
            if (facesToSet == null)
            {
                return;
            }

            foreach (RoofWireFace face in facesToSet)
            {
                face.CalcDefaultOrientationFirstPass(rwf, allFaces);
            }

            // The second pass starts only after every face has finished the first pass, so a
            // face's second pass can use first-pass results from all of the faces.
            foreach (RoofWireFace face in facesToSet)
            {
                face.CalcDefaultOrientationSecondPass(rwf, allFaces);
            }
        }

        //--------------------------------------------------------------------------------
        /// <summary>
        /// sorts passed in faces by distance of each face area centroid from overall centroid of the faces
        /// </summary>
        /// <param name="rwf"></param>
        //--------------------------------------------------------------------------------
		public void SortByCentroid(RoofWireFrame rwf)
		{
			// The faces end up sorted in ascending order of (centroid distance from the
			// area-weighted centroid of all faces) ÷ (face area). A large face near the middle
			// therefore comes first. For example, face A at distance 2 with area 10 scores 0.2,
			// face B at distance 1 with area 2 scores 0.5, so A sorts before B.
			double xc = 0.0;
			double yc = 0.0;
			double totalArea = 0.0;

            List<FaceCentroid> faceCentroids = new List<FaceCentroid>();

            foreach (RoofWireFace face in this)
            {
                Polygon poly = rwf.GetPolygon(face.PointIDs);

                // A polygon needs at least three points to have an area and a centroid. Faces
                // below that are not put in faceCentroids, so they are absent from the list after
                // the rebuild below.
                if (poly.Count > 2)
                {
                    PointD cen = poly.GetCentroidXY();
                    double area = poly.AreaXY();

                    xc += cen.X * area;
                    yc += cen.Y * area;
                    totalArea += area;

                    FaceCentroid faceCentroid = new FaceCentroid(face, cen, area);

                    faceCentroids.Add(faceCentroid);
                }
            }

            // This is the area-weighted mean of the face centroids, the sums of cen·area divided
            // by the total area, at zero height.
            PointD centroid = new PointD(xc / totalArea, yc / totalArea, 0);

            faceCentroids.Sort((FaceCentroid face1, FaceCentroid face2) =>
                {
                    return (face1.DistanceToPointWeighted(centroid).CompareTo(face2.DistanceToPointWeighted(centroid)));
                });

            // The list is cleared and refilled in sorted order, so the face objects stay the same
            // and only their order changes.
            Clear();

            foreach (FaceCentroid faceCentroid in faceCentroids)
            {
                this.Add(faceCentroid.Face);
            }
        }

        //--------------------------------------------------------------------------------
        private class FaceCentroid
        {
            /// <summary>
            /// Pairs a face with its XY centroid and area, so each sort comparison does not rebuild
            /// the polygon.
            /// </summary>
            public readonly RoofWireFace Face;
            public PointD Centroid;
            public readonly double Area;
            
            public FaceCentroid(RoofWireFace face, PointD centroid, double area)
            { 
                Face = face;
                Centroid = centroid;
                Area = area;
            }

            public double DistanceToPoint(PointD pt)
            {
                return Centroid.Distance2D(pt);
            }

            public double DistanceToPointWeighted(PointD pt)
            {
                // Dividing by the area makes larger faces score lower. A face with area 5 at
                // distance 10 scores 2.
                return DistanceToPoint(pt) / Area;
            }
        }

		//--------------------------------------------------------------------------------
		/// <summary>
		/// Sets faces with slope to edge of a face
		/// </summary>
		/// <param name="rwf"></param>
		/// <param name="startFace"></param>
		/// <param name="slope"></param>
		/// <param name="affectedFaces"></param>
		/// <param name="slopePt"></param>
		/// <returns></returns>
		//--------------------------------------------------------------------------------
		public bool SetSlope(RoofWireFrame rwf, 
                             RoofWireFace startFace, 
                             double slope, 
                             List<RoofWireFace> affectedFaces, 
                             PointD? slopePt)
		{
			// This overload uses useRidges = true and slopeSetter = false. With those values the
			// start face is left out of the plane reset below, and its base height is restored
			// only for a RoofWireFrame2.
			return (SetSlope(rwf, 
                             startFace, 
                             slope, 
                             affectedFaces, 
                             slopePt, 
                             true, 
                             false));
		}

		//--------------------------------------------------------------------------------
		/// <summary>
		/// Sets faces with slope to edge of a face
		/// </summary>
		/// <param name="rwf"></param>
		/// <param name="startFace"></param>
		/// <param name="slope"></param>
		/// <param name="affectedFaces"></param>
		/// <param name="slopePt"></param>
		/// <param name="useRidges"></param>
		/// <param name="slopeSetter"></param>
		/// <returns></returns>
		//--------------------------------------------------------------------------------
		public bool SetSlope(RoofWireFrame rwf, 
                             RoofWireFace startFace, 
                             double slope, 
                             List<RoofWireFace> affectedFaces, 
                             PointD? slopePt, 
                             bool useRidges, 
                             bool slopeSetter)
		{
			// The start face must belong to this list. Otherwise nothing is changed and false is
			// returned, and affectedFaces is not touched.
			if ((startFace == null) ||
			    (!Contains(startFace)))
			{
				return (false);
			}

            // connect faces together
			List<RoofWireFace> faceConn = new List<RoofWireFace>();
            
			// firstConnOnly is false, so this collects the whole group of faces reachable through
			// non-perpendicular hips and valleys, and it may come from the frame's cache.
			GetConnectingFaces(rwf, startFace, faceConn, null, false);

			// The base height is read before the slope is applied, so it can be put back
			// afterwards.
			double prevBaseHeight = startFace.GetBaseHeight();

			// With useRidges, the start face keeps its current plane, and only the other faces of
			// the group are reset. Without useRidges, the start face is reset too if the walk
			// reached it.
			if (useRidges &&
				(faceConn.Contains(startFace)))
			{
				faceConn.Remove(startFace);
			}

			foreach (RoofWireFace wireFace in faceConn)
			{
				// Each face in the connected group gets a new PlaneEq before any slope is set.
				wireFace.FacePlaneEq = new PlaneEq();
			}
            
			// The locked-point map is keyed by point ID and lists faces per point. The start face
			// fills it here, and every later SetSetSlopeFromLockedPts call reads from it, so all
			// faces set in this call share the same locked heights.
			Dictionary<SktID, List<RoofWireFace>> lockedPts = new Dictionary<SktID, List<RoofWireFace>>();

			startFace.SetSetSlopeFromOrient(rwf, slope, slopePt, lockedPts, useRidges);

            // keeps the base height of the start face so faces connected by hips or valleys
            // only get their slope set
			if (rwf is RoofWireFrame2 ||
       !useRidges && slopeSetter)
			{
				// The saved base height is applied as an absolute value, with a flag for whether
				// it was zero or positive. This keeps the start face at its old height, so only
				// the slope changes.
				startFace.SetBaseHeight(Math.Abs(prevBaseHeight), SktMathExt.GE0(prevBaseHeight));
			}

			affectedFaces.Add(startFace);
			// The start face is flagged and listed first in affectedFaces, before the propagation
			// adds the faces it sets.
			startFace.IsAlgorithmStartFace = true;
			
			AdjacentFaces facesWithAdjacentUnsetFaces = new AdjacentFaces();
           
			// The last argument tells whether the start face came out flat (its SKU slope is zero
			// after setting). That value is passed unchanged to every later face.
			SetSlopeForAdjacentFacesAtSameHeight(rwf, 
                                                 startFace, 
                                                 lockedPts, 
                                                 affectedFaces, 
                                                 facesWithAdjacentUnsetFaces, 
                                                 SktMathExt.EQ0(startFace.FacePlaneEq.GetSlopeSKU()));

			return (true);
		}

		//--------------------------------------------------------------------------------
		public void ClearPropertyLocks(PropID id)
		{
			// Unlocks the given property on every face in the list.
			foreach (RoofWireFace face in this)
			{
				face.SetPropertyLocked(id, false);
			}
		}

		//--------------------------------------------------------------------------------
		private void SetSlopeForAdjacentFacesAtSameHeight(RoofWireFrame rwf, 
			                                              RoofWireFace startFace, 
			                                              Dictionary<SktID, List<RoofWireFace>> lockedPts, 
			                                              List<RoofWireFace> facesSet, 
			                                              AdjacentFaces facesWithAdjUnsetFaces, 
			                                              bool initialFaceIsFlat)
		{
			// set faces connected by ridges, hips or valleys to edge of startFace
			SetSlopeAdjacentFacesHeightStart(rwf, startFace, lockedPts, facesSet, facesWithAdjUnsetFaces, initialFaceIsFlat);

			// find faces which have at least one adjacent unset face, set slope for the unset one(s)
			for (int n = 0; n < facesWithAdjUnsetFaces.Count; n++)
			{
				// The loop bound reads Count on every pass. Connections that the nested
				// SetSlopeAdjacentFacesHeightStart calls append while the loop runs are therefore
				// processed in this same loop, so it works as a growing work list.
				AdjacentFace adjFace = facesWithAdjUnsetFaces[n];

                // attempt to order faces that get set closest first, so we get the first one set proper,
                // might be better to see if any adj faces can already be set and set them first
                adjFace.SortAdjacentFaces(rwf);

                // The sort puts longer shared edges first, with hip ridges weighted up, so the
                // neighbour sharing the largest boundary with the set face is tried first.
                for (int i = 0; i < adjFace.Count; i++)
				{
					RoofWireFace adjUnsetFace = adjFace[i];

					// A neighbour may have been set through another connection since it was
					// queued, so it is checked again here. The indexer also returns null for an
					// index past the end.
					if ((adjUnsetFace != null) &&
						(!adjUnsetFace.IsSlopeSet))
					{
							if (adjUnsetFace.SetSetSlopeFromLockedPts(rwf, adjFace.Face, lockedPts, initialFaceIsFlat))
							{
									facesSet.Add(adjUnsetFace);

								// A face that was set becomes a new origin, so its own
								// flat-connected neighbours are set and its other unset neighbours
								// are queued.
								SetSlopeAdjacentFacesHeightStart(rwf, adjUnsetFace, lockedPts, facesSet, facesWithAdjUnsetFaces, initialFaceIsFlat);
							}
					}
				}
			}
		}

		//--------------------------------------------------------------------------------
		private void SetSlopeAdjacentFacesHeightStart(RoofWireFrame rwf, 
			                                          RoofWireFace startFace, 
			                                          Dictionary<SktID, List<RoofWireFace>> lockedPts, 
			                                          List<RoofWireFace> facesSet, 
			                                          AdjacentFaces facesWithAdjUnsetFaces, 
			                                          bool initialFaceIsFlat)
        {
			// Each edge of the face is tested as a hip or valley. A successful candidate is set
			// through the flat-edge chain, and any other unset face found next to the face is
			// queued for the work-list loop.
			RoofWireLines workLines = rwf.FindFaceEdges(startFace);

			List<RoofWireFace> midFoundFaces = new List<RoofWireFace>();

			foreach (RoofWireLine line in workLines)
			{
				SktID adjPtID;
				RoofWireFace adjFace;

				// When the candidate test fails, it can still return adjFace, because adjFace is
				// assigned before the endpoint checks reject the edge. That face is then queued in
				// the else branch.
				if (FindAdjacentSameHeightCandidates(rwf, 
                                                     startFace, 
                                                     workLines, 
                                                     line, 
                                                     out adjFace, 
                                                     out adjPtID))
				{
					if (!adjFace.IsSlopeSet)
					{
						SetSlopeAdjFacesSameHeightRecursive(rwf, 
                                                            startFace, 
                                                            adjPtID, 
                                                            adjFace, 
                                                            line, 
                                                            lockedPts, 
                                                            midFoundFaces, 
                                                            facesWithAdjUnsetFaces, 
                                                            initialFaceIsFlat);
					}
				}
				else if ((adjFace != null) &&
				         (!adjFace.IsSlopeSet))
				{
					facesWithAdjUnsetFaces.AddFaceConnection(startFace, adjFace, line);
				}
			}

			// The faces set through the chains are added to the result first, and only then does
			// each one start its own pass. This breadth step is what lets the set region grow
			// beyond the first face's edges.
			facesSet.AddRange(midFoundFaces);

			foreach (RoofWireFace face in midFoundFaces)
			{
				SetSlopeAdjacentFacesHeightStart(rwf, face, lockedPts, facesSet, facesWithAdjUnsetFaces, initialFaceIsFlat);
			}
		}

		//--------------------------------------------------------------------------------
		private bool FindAdjacentSameHeightCandidates(RoofWireFrame rwf, 
			                                          RoofWireFace startFace, 
			                                          RoofWireLines edges, 
			                                          RoofWireLine edge, 
			                                          out RoofWireFace adjFace, 
			                                          out SktID adjPt)
		{
			// Both outputs get defaults, so every early return leaves them defined. adjFace stays
			// null unless a non-perpendicular hip or valley with another face is found.
			adjPt = 0;
			adjFace = null;

			// look for ridges, hips or valleys
			List<RoofWireFace> edgeFaces = FindFacesByEdge(rwf, edge);

			// The start face is taken out of the copy, so only the faces on the other side of the
			// edge remain.
			edgeFaces.Remove(startFace);

			if (edgeFaces.Count == 0)
			{
				return (false);
			}

			// ridges, hips and valleys with vector not perpendicular to startFace vector
			if ((edge.LineType == RoofWireLineType.HipRidge) ||
				(edge.LineType == RoofWireLineType.Valley))
			{
					// A hip or valley at a right angle to the start face's orientation is not
					// used.
					if (!edge.GetLine().GetVectorXY().IsRightAngleTo(startFace.Orientation))
					{
						// edge of two connected faces should have only one edge between them
						if (edges.GetLinesByPt(edge.Pt0Id).GetLinesByType(RoofWireLineType.Edge).Count == 1)
						{
							// An endpoint qualifies when the start face has exactly one Edge-type
							// line there, meaning the hip or valley meets a single perimeter edge
							// at that point.
							adjPt = edge.Pt0Id;
						}

						if (edges.GetLinesByPt(edge.Pt1Id).GetLinesByType(RoofWireLineType.Edge).Count == 1)
						{
							if (IDMethods.IsValid(adjPt))
							{
								// When both endpoints qualify, the one whose projection onto a ray
								// along the start face's orientation comes first is kept. Pt0 is
								// kept on a tie.
								PointD startPt = rwf.GetPointXY(edge.Pt0Id);
								
								PointD endPt = rwf.GetPointXY(edge.Pt1Id);

								// try to get pt so slope gets set so build without interior overhang happens before interior overhang
								LineSeg segTest = new LineSeg(startPt, startFace.Orientation, 152400);

								if (segTest.SnapTXY(startPt) > segTest.SnapTXY(endPt))
								{
									adjPt = edge.Pt1Id;
								}
							}
							else
							{
								adjPt = edge.Pt1Id;
							}
						}

						// Only the first face across the line is used.
						adjFace = edgeFaces[0];
					}
			}

			if (!IDMethods.IsValid(adjPt))
			{
				return (false);
			}

			// At the chosen point, after the hip or valley itself is removed, the start face must
			// have exactly one line left, and that line must not be an edge of adjFace. This means
			// the two faces touch only along the hip or valley at that corner.
			RoofWireLines adjLines = edges.GetLinesByPt(adjPt);

			adjLines.Remove(edge);
			
			if (adjLines.Count == 1)
			{
				if (rwf.FindFaceEdges(adjFace).Contains(adjLines[0]))
				{
					return (false);
				}
			}
			else
			{
				return (false);
			}

			return (true);
		}

		//--------------------------------------------------------------------------------
		private void SetSlopeAdjFacesSameHeightRecursive(RoofWireFrame rwf, 
                                                         RoofWireFace prevFace, 
			                                             SktID startPt, 
			                                             RoofWireFace face, 
			                                             RoofWireLine edge, 
			                                             Dictionary<SktID, List<RoofWireFace>> lockedPts, 
			                                             List<RoofWireFace> setFaces, 
			                                             AdjacentFaces facesWithAdjUnsetFaces, 
			                                             bool initialFaceIsFlat)
		{
			bool hasConnectedEdge;
			RoofWireFace nextAdjFace;
			RoofWireLine nextAdjLine;
			SktID nextPt;

			// When this is true, the face hangs off prevFace through a chain of edges
			// perpendicular to its orientation, and it can be set from the locked points right
			// away.
			bool flatEdge = FaceHasFlatPerimEdge(rwf, 
                                                 face, 
                                                 startPt, 
                                                 out hasConnectedEdge, 
                                                 out nextAdjFace, 
                                                 out nextPt, 
                                                 out nextAdjLine);

			if (!flatEdge)
			{
				// An edge at the start point that does not touch prevFace also counts as flat,
				// even when the chain walk failed.
				if (hasConnectedEdge &&
					(nextAdjLine != null))
				{
					// faces not connected to the previous face by a hip or valley
					List<RoofWireFace> adjFaces = FindFacesByEdge(rwf, nextAdjLine);

					if (!adjFaces.Contains(prevFace))
					{	
						flatEdge = true;
					}
				}
			}

            if (!flatEdge)
			{
				// A face that cannot be reached through a flat edge is queued against prevFace and
				// handled later by the work-list loop.
				facesWithAdjUnsetFaces.AddFaceConnection(prevFace, face, edge);
			}
			else 
			{
				// The face is counted only if its slope could be set from the locked points.
				// Otherwise nothing below runs, and the face is neither queued nor recursed into.
				if (face.SetSetSlopeFromLockedPts(rwf, prevFace, lockedPts, initialFaceIsFlat))
				{					
					setFaces.Add(face);

					if ((nextAdjFace != null) &&
						(!setFaces.Contains(nextAdjFace)) &&
						!nextAdjFace.IsSlopeSet)
					{
						// The walk goes on along the hip or valley found past the flat chain.
						// setFaces and IsSlopeSet are checked first, so a face already set is not
						// entered twice.
						SetSlopeAdjFacesSameHeightRecursive(rwf, 
                                                            face, 
                                                            nextPt, 
                                                            nextAdjFace, 
                                                            nextAdjLine, 
                                                            lockedPts, 
                                                            setFaces, 
                                                            facesWithAdjUnsetFaces, 
                                                            initialFaceIsFlat);
					}

					RoofWireFaces adjFaces = new RoofWireFaces();

					List<RoofWireLine> connectingLines = new List<RoofWireLine>();

					// Because firstConnOnly is true, connectingLines[i] is the line that joins
					// face to adjFaces[i]. The two lists are appended in step, which the loop
					// below depends on.
					GetConnectingFaces(rwf, face, adjFaces, connectingLines, true);

					for (int i = 0; i < adjFaces.Count; i++)
					{
						RoofWireFace adjFace = adjFaces[i];
								
						if (!setFaces.Contains(adjFace))
						{
							facesWithAdjUnsetFaces.AddFaceConnection(face, adjFace, connectingLines[i]);			
						}
					}
				}
			}
		}

		//--------------------------------------------------------------------------------
		/// <summary>
        /// Follows the chained flat edges of a face from the start point and finds the point,
        /// line and face beyond them
		/// </summary>
		//--------------------------------------------------------------------------------
		public bool FaceHasFlatPerimEdge(RoofWireFrame rwf, 
			                             RoofWireFace face, 
			                             SktID startPt, 
			                             out bool hasConnectedEdge, 
			                             out RoofWireFace nextAdjFace, 
			                             out SktID nextPt, 
			                             out RoofWireLine nextAdjLine)
		{
			hasConnectedEdge = false;
			nextAdjFace = null;
			nextAdjLine = null;
			nextPt = 0;

			RoofWireLines edges = rwf.FindFaceEdges(face);

			RoofWireLines edgesAtPt1 = edges.GetLinesByPt(startPt).GetLinesByType(RoofWireLineType.Edge);

			// The walk starts only when the face has exactly one perimeter edge at startPt.
			if (edgesAtPt1.Count != 1)
			{
				return (false);
			}

			nextAdjLine = edgesAtPt1[0];

			hasConnectedEdge = true;

			RoofWireLine edgeAtPt = edgesAtPt1[0];

			RoofWireLine flatEdge = null;

            // this finds chained edges until the edge is not flat and edge is not blocked
			SktID edgeAtPtPt = startPt;

			// The walk follows perimeter edges that are perpendicular to the face orientation,
			// which makes them level along the slope. At each end point the next edge is taken
			// only when exactly one other perimeter edge meets there. The walk stops at a branch,
			// a dead end or a sloped edge.
			while (edgeAtPt != null)
			{
				// edge with flat vector
				bool flatVec = edgeAtPt.GetLine().GetVectorXY().IsRightAngleTo(face.Orientation);

				if (flatVec)
				{
					// found a flat edges, find edges at other point
					flatEdge = edgeAtPt;
		
					// edgeAtPtPt ends at the far point of the last flat edge. Everything after the
					// loop works from that point.
					edgeAtPtPt = edgeAtPt.GetOppPtID(edgeAtPtPt);
				    
                    edgesAtPt1 = edges.GetLinesByPt(edgeAtPtPt).GetLinesByType(RoofWireLineType.Edge);
					edgesAtPt1.Remove(edgeAtPt);

					// if exactly one edge, it is or may not be flat
					edgeAtPt = (edgesAtPt1.Count == 1) ? edgesAtPt1[0] : null;
				}
				else
				{
					edgeAtPt = null;
				}
			}

			// The walk returns false when the first edge was already sloped.
			if (flatEdge == null)
			{
				return (false);
			}

			// The face's lines at the far point are taken without the flat edge. Exactly one must
			// remain, or false is returned.
			RoofWireLines allLinesAtFlatPt = edges.GetLinesByPt(edgeAtPtPt);

			allLinesAtFlatPt.Remove(flatEdge);

			// if there is more than one line, more than simple edge point connection, return false
			// unless this is a hip ridge or valley line with only one face on the other side
			if (allLinesAtFlatPt.Count == 1)
			{
				RoofWireLine lineAtFlatPt = allLinesAtFlatPt[0];

				if ((lineAtFlatPt.LineType == RoofWireLineType.HipRidge) ||
					(lineAtFlatPt.LineType == RoofWireLineType.Valley))
				{
					// The faces on each side of the single line are looked up across every face of
					// the frame, not only this list. A following face is reported only when
					// exactly two faces share the line.
					RoofWireFaces allFaces = new RoofWireFaces(rwf.GetFaces());
					
					if (allFaces.Any())
					{
						RoofWireFaces facesSidesOfAllLinesAtFlatPt = allFaces.FindFacesByEdge(rwf, lineAtFlatPt);

						if (facesSidesOfAllLinesAtFlatPt.Count == 2)
						{
							// The current face is removed by ID. With two faces on the line, the
							// one left is the neighbour beyond the chain.
							facesSidesOfAllLinesAtFlatPt.RemoveByID(face.ID);

							nextAdjFace = facesSidesOfAllLinesAtFlatPt[0];

							nextAdjLine = lineAtFlatPt;
						}
					}
				}

				// True is returned whenever exactly one line remains, even if it is not a hip or
				// valley. In that case nextAdjFace stays null and nextAdjLine stays the first
				// edge.
				nextPt = edgeAtPtPt;

				return (true);
			}
			else
			{
				return (false);
			}
		}

		//--------------------------------------------------------------------------------
		public void GetConnectingFaces(RoofWireFrame rwf, 
			                           RoofWireFace startFace, 
			                           List<RoofWireFace> connectingFaces, 
			                           List<RoofWireLine> connectingLines, 
			                           bool firstConnOnly)
		{
			// A null frame or start face leaves connectingFaces unchanged.
			if ((rwf == null) ||
			    (startFace == null))
			{
				return;
			}

			if (!firstConnOnly)
			{
				SktID startFaceID = startFace.ID;

				// For a full-group lookup, a cached group stored under the start face's ID is
				// appended as it is. No walk is done and connectingLines is not filled.
				var connectingFacesManager = rwf.GetConnectingFaces();

				foreach (KeyValuePair<SktID, List<RoofWireFace>> connectingFace in connectingFacesManager)
				{
					if (connectingFace.Key == startFaceID)
					{
						connectingFaces.AddRange(connectingFace.Value);

						return;
					}
				}
			}

			// The single-level mode skips the cache entirely, because its result depends on the
			// face it started from.
			GetConnectingFacesRecursive(rwf, startFace, connectingFaces, connectingLines, firstConnOnly);

			if (!firstConnOnly)
			{
				// The whole group is stored under every member's ID, so a later lookup from any
				// face in the group hits the cache.
				foreach (RoofWireFace face in connectingFaces)
				{
					rwf.AddConnectingFaces(face.ID, connectingFaces);
				}
			}
		}

		//--------------------------------------------------------------------------------
		private void GetConnectingFacesRecursive(RoofWireFrame rwf, 
			                                     RoofWireFace startFace, 
			                                     List<RoofWireFace> connectingFaces, 
			                                     List<RoofWireLine> connectingLines, 
			                                     bool firstConnOnly)
		{
			// Only hips and valleys that are not at a right angle to the current face's
			// orientation connect faces. Each new face is added once and then walked depth-first.
			RoofWireLines lines = rwf.FindFaceEdges(startFace);

			foreach (RoofWireLine line in lines)
			{
				if ((line.LineType == RoofWireLineType.HipRidge) ||
					(line.LineType == RoofWireLineType.Valley))
				{
					if (!line.GetLine().GetVectorXY().IsRightAngleTo(startFace.Orientation))
					{
						RoofWireFaces facesOfLine = FindFacesByEdge(rwf, line);

						foreach (RoofWireFace face in facesOfLine)
						{
							if ((face != startFace) &&
								(!connectingFaces.Contains(face)))
							{
								connectingFaces.Add(face);

								// Lines are recorded only at the first level, because the
								// recursive call passes null. In single-level mode each recorded
								// line matches the face added with it.
								if (connectingLines != null)
								{
									connectingLines.Add(line);
								}

								if (!firstConnOnly)
								{
									GetConnectingFacesRecursive(rwf, face, connectingFaces, null, false);
								}
							}
						}
					}
				}
			}
		}		
	
		//--------------------------------------------------------------------------------
		public void GetAllConnectingFaces(RoofWireFrame rwf, 
			                              RoofWireFace startFace, 
			                              List<RoofWireFace> connectingFaces)
		{
			// Unlike GetConnectingFacesRecursive, this walk also follows plain ridges and ignores
			// orientation. It always recurses and uses no cache. The start face itself is added to
			// connectingFaces if a neighbour leads back to it.
			RoofWireLines lines = rwf.FindFaceEdges(startFace);

			foreach (RoofWireLine line in lines)
			{
				if ((line.LineType == RoofWireLineType.HipRidge) ||
					(line.LineType == RoofWireLineType.Valley) ||
					(line.LineType == RoofWireLineType.Ridge))
				{
					RoofWireFaces facesOfLine = FindFacesByEdge(rwf, line);

					foreach (RoofWireFace face in facesOfLine)
					{
						if ((face != startFace) &&
							(!connectingFaces.Contains(face)))
						{
							connectingFaces.Add(face);

							GetAllConnectingFaces(rwf, face, connectingFaces);
						}
					}
				}
			}
		}		

		//--------------------------------------------------------------------------------
		private class AdjacentFaces : List<AdjacentFace>
		{
			/// <summary>
			/// Holds one entry for each already-set face. Each entry lists the unset neighbours
			/// found next to that face.
			/// </summary>
			public AdjacentFaces() : base()
			{
			}

			public AdjacentFaces(int capacity) : base(capacity)
			{
			}

			public AdjacentFaces(IEnumerable<AdjacentFace> collection) :
			  base(collection)
			{
			}

			public void AddFaceConnection(RoofWireFace setFace, RoofWireFace adjUnSetFace, RoofWireLine connectingLine)
            {
				// Connections are grouped under the set face's ID, and an entry is created on
				// first use. The same neighbour and line can be added more than once.
				AdjacentFace adjFace = Find(setFace.ID);

            	if (adjFace == null)
				{
					adjFace = new AdjacentFace(setFace);

					Add(adjFace);
				}

				adjFace.AddAdjacentAndSetFace(adjUnSetFace, connectingLine);
            }

			/// <summary>
			/// Linear search by ID. Returns null when no entry matches.
			/// </summary>
			public AdjacentFace Find(SktID id)
			{
				foreach (AdjacentFace face in this)
				{
					if (face.Face.ID == id)
					{
						return (face);
					}
				}

				return (null);
			}
		}

        //--------------------------------------------------------------------------------
		private class AdjacentFace
		{
			/// <summary>
			/// The face whose slope is set, with the unset faces queued next to it.
			/// </summary>
			public readonly RoofWireFace Face;

			private readonly List<AdjacentConnection> _adjFaces = new List<AdjacentConnection>();

			public AdjacentFace(RoofWireFace face)
			{
				Face = face;
			}

			public void AddAdjacentAndSetFace(RoofWireFace face, RoofWireLine sharedEdge)
			{
				AdjacentConnection conn = new AdjacentConnection();

				conn.AdjacentFace = face;
				conn.ConnectingEdge = sharedEdge;

				_adjFaces.Add(conn);
			}

            public void SortAdjacentFaces(RoofWireFrame rwf)
            {
                if (_adjFaces != null && _adjFaces.Count > 0)
                {
                    // The comparison is reversed, giving descending order by sort factor.
                    this._adjFaces.Sort((AdjacentConnection conn1, AdjacentConnection conn2) =>
                    {
                        // sorting so first adjacent connection is longest edge
                        return conn2.ConnectingEdgeSortFactor(rwf).CompareTo(conn1.ConnectingEdgeSortFactor(rwf));
                    });
                }
            }

			public int Count 
			{
				get
				{
					if (_adjFaces == null)
					{
						return (0);
					}
					else
					{
						return (_adjFaces.Count);
					}
				}
			}

			public RoofWireFace this[int index]
			{
				get
				{
					// An index at or past Count gives null instead of an exception.
					if (_adjFaces == null ||
						index >= _adjFaces.Count)
                    {
						return (null);
                    }

                    return (_adjFaces[index].AdjacentFace);
				}
			}

			private class AdjacentConnection
			{
				/// <summary>
				/// One queued neighbour and the line it shares with the set face. The line's length
				/// decides its order in the sort.
				/// </summary>
				public RoofWireFace AdjacentFace;
				public RoofWireLine ConnectingEdge;

                public double ConnectingEdgeSortFactor(RoofWireFrame rwf)
                {
                    double length = rwf.GetLineSeg(ConnectingEdge).GetLengthXY();

                    // A hip ridge counts as 1.3 times its XY length. A 10-unit hip ridge scores 13
                    // and sorts ahead of a 12-unit line of another type.
                    if (ConnectingEdge.LineType == RoofWireLineType.HipRidge)
                    {
                        length *= 1.3;
                    }

                    return (length);
                }
			}
		}
    }
}
