/*
 * Checks a level's object tree for broken links and duplicates, and answers occlusion queries
 * against polygons projected into images. Standard makes one checker and, for each object from the
 * level's AllChildren, recurses through descendants. IDs are checked against one dictionary shared
 * for the whole run, and names and codes against fresh sets for each group subtree. Type-specific
 * checks then confirm that walls, rooms, vertices and roof wireframes refer to each other in both
 * directions, with every finding going through SendWarning or SendError. ImageGeometryProjection
 * stores per-image, per-model polygons; Occlude subtracts other models lying in front of a target,
 * and IsOccluded tests a point against the same map.
 */
namespace Sketch.Busi {
	public partial class Level : Group, IHasGroup, ICanHostShape, IHasPolygon {
		public partial class CorruptionCheck {
			/// <summary>
			/// Public message lists, created empty for each checker; the checks in this class
			/// report only through SendWarning and SendError.
			/// </summary>
			public System.Collections.Generic.List<string> Log = new System.Collections.Generic.List<string>();
			public System.Collections.Generic.List<string> Warnings = new System.Collections.Generic.List<string>();

			/// <summary>
			/// Returns the checker so the caller can read its lists after every object has been
			/// visited; a level whose AllChildren yields nothing gives a checker with no findings
			/// from these checks.
			/// </summary>
			public static Level.CorruptionCheck Standard(Level lvl) {
				Level.CorruptionCheck Checker = new Level.CorruptionCheck();
				// Shared across the whole loop, so an ID reused anywhere in the level is caught,
				// not only within one subtree; it maps each first-seen ID to that object's UIName
				// for the error text.
				System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, string> knownIds = new System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, string>();
				foreach(Base obj in lvl.AllChildren()) {
					Checker.RecursivelyVerifyNoDuplicateID(obj, knownIds);
					// Name and code sets are rebuilt for each group, so uniqueness is enforced
					// only within one group's subtree; two separate groups may reuse a code
					// without an error.
					if(obj.IsA(TypeID.Group)) {
						Namespace names = new Namespace();
						Namespace codes = new Namespace();
						Checker.RecursivelyVerifyNoDuplicateNamesOrCodes(obj, names, codes);
					}
					// Runs for every object, not only groups, and recurses into that object's
					// descendants.
					Checker.RecursivelyVerifyNameAndCodeMatch(obj);
					// RefPoint, RefLine and every other type get no extra checks; a listed type
					// that is not an instance of the class it is cast to would throw
					// InvalidCastException.
					switch(obj.SketchType) {
						case TypeID.Wall:
						case TypeID.SectorWall:
						case TypeID.RoofWall:
						case TypeID.StaircaseWall:
							Checker.VerifyGenericWall((WallBase)obj);
							break;
						case TypeID.Room:
						case TypeID.Staircase:
						case TypeID.Sector:
						case TypeID.Deck:
							Checker.VerifyGenericRoom((Room)obj);
							break;
						case TypeID.LevelVertex:
							Checker.VerifyGenericVertex((LevelVertex)obj);
							break;
						case TypeID.RoofWireFrameGroup:
							Checker.VerifyGenericRoofWireFrame2((RoofWireFrameGroup)obj);
							break;
						case TypeID.RefPoint:
						case TypeID.RefLine:
						default:
							break;
					}
				}
				return Checker;
			}

			/// <summary>
			/// Depth-first walk that records each Dimensioned object's Name and Code in the shared
			/// sets; a repeated name is only a warning, while a repeated code is an error. The
			/// first holder of a value is never reported, only later ones, so codes A, B, A give
			/// one error on the third object.
			/// </summary>
			private void RecursivelyVerifyNoDuplicateNamesOrCodes(Base obj, Namespace names, Namespace codes) {
				Dimensioned dim = obj as Dimensioned;
				if(dim != null) {
					if(names.Contains(dim.Name)) {
						SendWarning("Duplicate Name found: " + dim.Name + " - This is not a problem per say, but it can indicate that there MIGHT be an issue since we tend to keep them similar if not the same");
					} else {
						names.Add(dim.Name);
					}
					if(codes.Contains(dim.Code)) {
						SendError("Duplicate Code found: " + dim.Code);
					} else {
						codes.Add(dim.Code);
					}
				}
				foreach(Base child in obj.AllChildren()) {
					RecursivelyVerifyNoDuplicateNamesOrCodes(child, names, codes);
				}

			}
			/// <summary>
			/// Compares with CurrentCultureIgnoreCase, so "Kitchen" and "KITCHEN" pass while
			/// "Kitchen" and "Kitchen2" warn; objects that are not Dimensioned are skipped, but
			/// their children are still visited.
			/// </summary>
			private void RecursivelyVerifyNameAndCodeMatch(Base obj) {
				Dimensioned dim = obj as Dimensioned;
				if((dim != null) && !dim.Name.Equals(dim.Code, System.StringComparison.CurrentCultureIgnoreCase)) {
					SendWarning(string.Format("For ID: {0}, Name: {1} doesn't match Code: {2}. This is normal if the user made the change, otherwise it MIGHT signal a problem with how we are uniquifying.", dim.ID, dim.Name, dim.Code));
				}
				foreach(Base child in obj.AllChildren()) {
					RecursivelyVerifyNameAndCodeMatch(child);
				}
			}

			private void RecursivelyVerifyNoDuplicateID(Base obj, System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, string> ids) {
				VerifyNoDuplicateID(obj, ids);
				foreach(Base child in obj.AllChildren()) {
					RecursivelyVerifyNoDuplicateID(child, ids);
				}
			}

			/// <summary>
			/// The first object seen with an ID keeps the entry; each later one is reported
			/// together with the first holder's UIName, and the stored name is not overwritten.
			/// </summary>
			private void VerifyNoDuplicateID(Base obj, System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, string> ids) {
				Sketch.CoreEnumerations.SktID id = obj.ID;
				if(ids.ContainsKey(id)) {
					SendError("Duplicate ID found. Base[" + Sketch.CoreEnumerations.IDMethods.ConvertToString(id) + "](" + obj.UIName + ") and Base[" + id + "](" + ids[id] + ")");
				} else {
					ids[id] = obj.UIName;
				}
			}

			/// <summary>
			/// The Disp overloads format an object for messages and accept null, so a message can
			/// still be built when a link is missing.
			/// </summary>
			private static string Disp(Room r) {
				if(r == null) {
					return "Room NULL;";
				}
				return "Room[" + r.ID + "](" + r.Code + ");";
			}

			private static string Disp(WallBase w) {
				if(w == null) {
					return "Wall NULL;";
				}
				return "Wall[" + w.ID + "](" + w.Code + ");";
			}

			private static string Disp(LevelVertex lvlVertex) {
				if(lvlVertex == null) {
					return "LevelVertex NULL;";
				}
				return "LevelVertex[" + lvlVertex.ID + "];";
			}


			/// <summary>
			/// Generic fallback that shows UIName instead of Code.
			/// </summary>
			private static string DispBase(Base obj) {
				if(obj == null) {
					return "Object NULL;";
				}
				return "Base[" + obj.ID + "](" + obj.UIName + ");";
			}

			/// <summary>
			/// Both vertex slots are required and each vertex must list this wall back; the two
			/// room slots may be null, but a room that is set must include this wall's ID in its
			/// wall list.
			/// </summary>
			public void VerifyGenericWall(WallBase w) {
				LevelVertex v0 = w.GetVertex(0);
				if(v0 != null) {
					// GetVertexWalls may itself log errors, such as an orphaned vertex or a
					// dangling wall ID, before this back-link test runs.
					WallBases verts = GetVertexWalls(v0);
					if(!verts.Contains(w)) {
						SendError("Wall links to vertex that does not links back.  " + Disp(w) + " " + Disp(v0));
					}
				} else {
					SendError("Wall missing vertex index 0. " + Disp(w));
				}

				LevelVertex v1 = w.GetVertex(1);
				if(v1 != null) {
					WallBases verts = GetVertexWalls(v1);
					if(!verts.Contains(w)) {
						SendError("Wall links to a vertex that does not link back. " + Disp(w) + " " + Disp(v1));
					}
				} else {
					SendError("Wall missing vertex index 1. " + Disp(w));
				}

				Room r0 = w.GetRoom(0);
				if(r0 != null) {
					// Starts from an empty ID set that GetWallIDs fills from the room.
					Sketch.Sys.SktIDs wallIDs = new Sketch.Sys.SktIDs(new Sketch.CoreEnumerations.SktID[0]);
					r0.GetWallIDs(wallIDs);
					if(!wallIDs.Contains(w.ID)) {
						SendError("Wall links to a room that does not link back.  " + Disp(w) + " " + Disp(r0));
					}
				}
				Room r1 = w.GetRoom(1);
				if(r1 != null) {
					Sketch.Sys.SktIDs wallIDs = new Sketch.Sys.SktIDs(new Sketch.CoreEnumerations.SktID[0]);
					r1.GetWallIDs(wallIDs);
					if(!wallIDs.Contains(w.ID)) {
						SendError("Wall links to a room that does not link back.  " + Disp(w) + " " + Disp(r1));
					}
				}
			}

			/// <summary>
			/// Three passes: resolve the room's wall IDs, confirm each resolved wall names this
			/// room on side 0 or 1, then test every pair of walls for overlapping center lines.
			/// </summary>
			public void VerifyGenericRoom(Room r) {
				Sketch.Sys.SktIDs wallIds = new Sketch.Sys.SktIDs(new Sketch.CoreEnumerations.SktID[0]);
				r.GetWallIDs(wallIds);
				WallBases walls = new WallBases();
				foreach(Sketch.CoreEnumerations.SktID wID in wallIds) {
					// IDs that don't resolve are reported and left out of walls, so the later
					// passes see only existing walls.
					WallBase wall = r.GetByID<WallBase>(wID);
					if(wall == null) {
						SendError("The room references a wall that doesn't exist. " + Disp(r) + " Wall[" + wID + "]");
					} else {
						walls.Add(wall);
					}
				}
				int num = walls.Count;
				for(int i = 0; i < num; i++) {
					WallBase w = walls[i];
					Room r0 = w.GetRoom(0);
					Room r1 = w.GetRoom(1);
					// Sides are matched by ID rather than by reference, so a different Room
					// instance with the same ID still counts as a back-link.
					if(r0 != null && r0.ID == r.ID) {
						// pass
					} else if(r1 != null && r1.ID == r.ID) {
						//pass
					} else {
						SendError("Room refers to wall that does not refer to the room.  " + Disp(r) + " " + Disp(w));
					}
				}
				// j starts at i + 1, so each unordered pair is tested once and reported at most
				// once; 4 walls give 6 comparisons.
				for(int i = 0; i < num; i++) {
					Sketch.Sys.LineSeg ls0 = walls[i].GetCenterLine();
					for(int j = i + 1; j < num; j++) {
						Sketch.Sys.LineSeg ls1 = walls[j].GetCenterLine();
						if(ls0.IsSegOnSegXY(ls1)) {
							SendError("Room contains overlapping walls. " + Disp(r) + " " + Disp(walls[i]) + " " + Disp(walls[j]));
						}
					}
				}
			}

			/// <summary>
			/// A vertex must have at least one wall; each of its walls must list the vertex ID and
			/// have one base-line end point equal to the vertex's Point, compared with PointD's !=
			/// operator.
			/// </summary>
			public void VerifyGenericVertex(LevelVertex v) {
				WallBases walls = GetVertexWalls(v);
				// A disconnected vertex gets an empty list from GetVertexWalls, so it is reported
				// both as orphaned and as having no walls.
				if(walls.Count == 0) {
					SendError("Level Vertex does not have any walls. " + Disp(v));
				}
				foreach(WallBase w in walls) {
					if(!w.HasVertexID(v.ID)) {
						SendError("Level Vertex links to a wall that does not link back. " + Disp(v) + " " + Disp(w));
					}
					if((w.GetBaseLineEndPoint(0) != v.Point) && (w.GetBaseLineEndPoint(1) != v.Point)) {
						SendError("Level Vertex links to a wall that is not physically attached to it. " + Disp(v) + " " + Disp(w));
					}
				}
			}

			/// <summary>
			/// Resolves the vertex's wall IDs to wall objects, logging any ID that no longer
			/// resolves and leaving it out; a disconnected vertex logs one error and yields an
			/// empty list without its IDs being read.
			/// </summary>
			private WallBases GetVertexWalls(LevelVertex v) {
				WallBases bases = new WallBases();
				if(v.Disconnected) {
					SendError("Level vertex has been orphaned by the level");
					return bases;
				}
				// The cast requires GetWallIDs to return a List of SktID at runtime; any other
				// collection type throws InvalidCastException.
				foreach(Sketch.CoreEnumerations.SktID wID in ((System.Collections.Generic.List<Sketch.CoreEnumerations.SktID>)v.GetWallIDs())) {
					WallBase wall = v.GetByID<WallBase>(wID);
					if(wall == null) {
						SendError("Level vertex points to a wall that no longer exists. " + Disp(v));
					} else {
						bases.Add(wall);
					}
				}
				return bases;
			}

			/// <summary>
			/// Runs in stages where a missing piece ends the check: no RWF2, no faces, no lines or
			/// no points each log one error and return, so the later correspondence checks never
			/// see empty inputs.
			/// </summary>
			public void VerifyGenericRoofWireFrame2(RoofWireFrameGroup rwfg) {
				RoofWireFrame2 rwf = rwfg.RWF2;
				if(rwf == null) {
					SendError(rwfg.Name + " contains a null RoofWireFrame2.");
					return;
				}

				System.Collections.Generic.IEnumerable<RoofWireFace> faces = rwf.ChildrenOfType<RoofWireFace>();
				if(!System.Linq.Enumerable.Any(faces)) {
					SendError(rwfg.Name + " does not have any faces.");
					return;
				}
				CheckForEmptyRoofWireFaces(faces);

				// verify duplicate FaceIDs
				var faceIDs = new System.Collections.Generic.HashSet<Sketch.CoreEnumerations.SktFaceID>();
				// The first face with a FaceID is kept; each repeat is reported, so three faces
				// sharing an ID give two errors.
				foreach(RoofWireFace face in faces) {
					if(!faceIDs.Contains(face.FaceID)) {
						faceIDs.Add(face.FaceID);
					} else {
						SendError(rwfg.Name + " contains a duplicate FaceID [" + Sketch.CoreEnumerations.IDMethods.ConvertToString(face.FaceID) + "]");
					}
				}

				System.Collections.Generic.IEnumerable<RoofWireLine> lines = rwf.GetChildLines();
				if(!System.Linq.Enumerable.Any(lines)) {
					SendError(rwfg.Name + " does not have any RoofWireLines.");
					return;
				}

				System.Collections.Generic.IEnumerable<RoofWirePoint> points = rwf.ChildrenOfType<RoofWirePoint>();
				if(!System.Linq.Enumerable.Any(points)) {
					SendError(rwfg.Name + " does not have any RoofWirePoints.");
					return;
				}
				// Both correspondence checks take the same points sequence, so a point must be an
				// RWF2 child to satisfy either a line reference or a face reference.
				CheckRoofWireLinePointCorrespondence(lines, points);
				
				CheckFacePointCorrespondence(rwfg, points);
			}

			/// <summary>
			/// The 3D and 2D polygons are tested independently, so one face can produce two errors.
			/// </summary>
			private void CheckForEmptyRoofWireFaces(System.Collections.Generic.IEnumerable<RoofWireFace> faces) {
				foreach(RoofWireFace face in faces) {
					if(face.Polygon3D().Count == 0) {
						string msg = string.Format("Face {0} has a null or empty 3D polygon.", Sketch.CoreEnumerations.IDMethods.ConvertToString(face.FaceID));
						SendError(msg);
					}
					if(face.Polygon2D.Count == 0) {
						string msg = string.Format("Face {0} has a null or empty 2D polygon.", Sketch.CoreEnumerations.IDMethods.ConvertToString(face.FaceID));
						SendError(msg);
					}
				}
			}

			/// <summary>
			/// Builds the set of point IDs while reporting repeats, then requires both endpoints of
			/// every line to be in that set; a line missing both endpoints gives two errors.
			/// </summary>
			private void CheckRoofWireLinePointCorrespondence(System.Collections.Generic.IEnumerable<RoofWireLine> lines, System.Collections.Generic.IEnumerable<RoofWirePoint> points) {
				var pointIDs = new System.Collections.Generic.HashSet<Sketch.CoreEnumerations.SktID>();
				foreach(RoofWirePoint point in points) {
					if(!pointIDs.Contains(point.ID)) {
						pointIDs.Add(point.ID);
					} else {
						SendError("Point ID [" + point.ID + "] is a duplicate.");
					}
				}
				foreach(RoofWireLine rwl in lines) {
					if(!pointIDs.Contains(rwl.Pt0Id)) {
						SendError("RoofWireLine ID [" + rwl.ID + "] Pt0Id references RoofWirePoint ID [" + rwl.Pt0Id + "] but that point does not exist.");
					}
					if(!pointIDs.Contains(rwl.Pt1Id)) {
						SendError("RoofWireLine ID [" + rwl.ID + "] Pt1Id references RoofWirePoint ID [" + rwl.Pt1Id + "] but that point does not exist.");
					}
				}
			}

			/// <summary>
			/// Faces here come from the group's GetFaces, not from the RWF2 children used earlier.
			/// Repeated point IDs are not reported again, because HashSet.Add ignores them. A face
			/// with no point IDs is reported, and every ID it lists must name an existing point.
			/// </summary>
			private void CheckFacePointCorrespondence(RoofWireFrameGroup rwfg, System.Collections.Generic.IEnumerable<RoofWirePoint> points) {
				System.Collections.Generic.IEnumerable<RoofWireFace> faces = rwfg.GetFaces();
				var pointIDs = new System.Collections.Generic.HashSet<Sketch.CoreEnumerations.SktID>();
				foreach(RoofWirePoint point in points) {
					pointIDs.Add(point.ID);
				}
				foreach(RoofWireFace face in faces) {
					System.Collections.Generic.List<Sketch.CoreEnumerations.SktID> ptIDs = face.PointIDs;
					if(ptIDs.Count == 0) {
						SendError("Face [F" + Sketch.CoreEnumerations.IDMethods.ConvertToString(face.FaceID) + "] does not have any RoofWirePoints.");
					}
					foreach(Sketch.CoreEnumerations.SktID ptID in ptIDs) {
						if(!pointIDs.Contains(ptID)) {
							SendError("Face [F" + Sketch.CoreEnumerations.IDMethods.ConvertToString(face.FaceID) + "] references point ID [" + Sketch.CoreEnumerations.IDMethods.ConvertToString(ptID) + "] but that point doesn't exist.");
						}
					}
				}
			}
		}

		/// <summary>
		/// Render cache entries grouped by a string key and then by object ID; the dictionary
		/// reference is readonly, but its contents can be changed.
		/// </summary>
		public class ImageInspectionDrawingCache {
			public readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, System.Collections.Generic.List<IRenderImageInspectionCache>>> RenderCache = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, System.Collections.Generic.List<IRenderImageInspectionCache>>>();
		}
		/// <summary>
		/// Serializable map from image name to model ID to that model's polygons, with queries that
		/// treat the other models' polygons as occluders.
		/// </summary>
		[System.Serializable]
		public class ImageGeometryProjection {
			public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, System.Collections.Generic.List<Sketch.Sys.Polygon>>> Map = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, System.Collections.Generic.List<Sketch.Sys.Polygon>>>();

			/// <summary>
			/// Passing 0 as modelID means only an entry keyed 0 is skipped as the target.
			/// </summary>
			public double NonOccludedArea(System.Collections.Generic.List<Sketch.Sys.Polygon> imageNormalizedPolys, string imageName) {
				return NonOccludedArea(imageNormalizedPolys, imageName, 0);
			}
			/// <summary>
			/// Visible area is the summed XY area of the pieces Occlude leaves, minus the summed
			/// area of the holes it reports; a 10-unit piece containing a 2-unit hole counts as 8.
			/// Null or empty input gives 0.
			/// </summary>
			public double NonOccludedArea(System.Collections.Generic.List<Sketch.Sys.Polygon> imageNormalizedPolys, string imageName, Sketch.CoreEnumerations.SktID modelID) {
				System.Collections.Generic.List<Sketch.Sys.Polygon> answerHoles = new System.Collections.Generic.List<Sketch.Sys.Polygon>();
				System.Collections.Generic.List<Sketch.Sys.Polygon> occluded = Occlude(imageNormalizedPolys, answerHoles, imageName, modelID);
				double holeArea = 0;
				foreach(Sketch.Sys.Polygon hole in answerHoles) {
					holeArea += hole.AreaXY();
				}
				double TotalOccludedArea = 0;
				foreach(Sketch.Sys.Polygon p in occluded) {
					TotalOccludedArea += p.AreaXY();
				}
				return TotalOccludedArea - holeArea;
			}

			public System.Collections.Generic.List<Sketch.Sys.Polygon> Occlude(System.Collections.Generic.List<Sketch.Sys.Polygon> imageNormalizedPolys, System.Collections.Generic.List<Sketch.Sys.Polygon> answerHoles, string imageName) {
				return Occlude(imageNormalizedPolys, answerHoles, imageName, 0);
			}
			public System.Collections.Generic.List<Sketch.Sys.Polygon> Occlude(System.Collections.Generic.List<Sketch.Sys.Polygon> imageNormalizedPolys, System.Collections.Generic.List<Sketch.Sys.Polygon> answerHoles, string imageName, Sketch.CoreEnumerations.SktID modelID) {
				// Null, empty or null-first input yields a new empty list; an image with no Map
				// entry returns the input list itself, with nothing removed.
				if(imageNormalizedPolys == null || imageNormalizedPolys.Count < 1 || imageNormalizedPolys[0] == null) {
					return new System.Collections.Generic.List<Sketch.Sys.Polygon>();
				}

				System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, System.Collections.Generic.List<Sketch.Sys.Polygon>> polygonsByGroup;
				if(!Map.TryGetValue(imageName, out polygonsByGroup)) {
					return imageNormalizedPolys;
				}

				// The plane of the first polygon alone stands for the whole target, flipped when C
				// is negative so that its positive side is fixed the same way on every call.
				Sketch.Sys.PlaneEq Poly0Eq = imageNormalizedPolys[0].CalcPlaneEquation();
				if(Poly0Eq.C < 0) {
					Poly0Eq = Poly0Eq.Negate2();
				}
				// Bounding box of all target polygons; a model whose box does not overlap it in XY
				// is skipped before any plane test.
				Sketch.Sys.BoundingCube bcA = new Sketch.Sys.BoundingCube(new Polygons(imageNormalizedPolys));

				System.Collections.Generic.List<Sketch.Sys.Polygon> occluderPolygons = new System.Collections.Generic.List<Sketch.Sys.Polygon>();
				foreach(System.Collections.Generic.KeyValuePair<Sketch.CoreEnumerations.SktID, System.Collections.Generic.List<Sketch.Sys.Polygon>> idPolyPair in polygonsByGroup) {
					if(idPolyPair.Key == modelID) {
						continue;
					}
					Sketch.Sys.BoundingCube bcOccluder = new Sketch.Sys.BoundingCube(new Polygons(idPolyPair.Value));
					if(!bcOccluder.OverlapsXY(ref bcA)) {
						continue;
					}
					// A model is an occluder when the sum of plane evaluations over all its
					// vertices is positive, meaning it lies mostly on the target plane's positive
					// side. Values 2 and 3 sum to 5 and occlude, while -1 and 0.5 sum to -0.5 and
					// don't; a sum of exactly 0 is skipped.
					double sumOfEval = 0;
					int countOfValues = 0;
					foreach(Sketch.Sys.Polygon poly in idPolyPair.Value) {
						foreach(Sketch.Sys.PointD pt in poly) {
							double eval = Poly0Eq.Eval(pt);
							sumOfEval += eval;
							countOfValues += 1;
						}
					}
					if(countOfValues < 1) {
						continue;
					}
					if(sumOfEval <= 0) {
						continue;
					}
					occluderPolygons.AddRange(idPolyPair.Value);
				}

				// Subtracts all occluders from the target in XY with a 1e-8 tolerance; holes in
				// the result are written into answerHoles rather than returned.
				return Sketch.Sys.PolygonsEpsilon.AminusBXY(imageNormalizedPolys, occluderPolygons, answerHoles, 1.0E-08);
			}

			public bool IsOccluded(Sketch.Sys.PointD imageNormalizedPoint, string imageName) {
				return IsOccluded(imageNormalizedPoint, imageName, 0);
			}
			/// <summary>
			/// Unlike Occlude, the plane comes from each other model's first polygon and the query
			/// point is evaluated against it. A negative value puts the point on that plane's
			/// negative side, and only then is the point tested against that model's polygons. The
			/// first containing polygon returns true; an unknown image returns false.
			/// </summary>
			public bool IsOccluded(Sketch.Sys.PointD imageNormalizedPoint, string imageName, Sketch.CoreEnumerations.SktID modelID) {
				System.Collections.Generic.Dictionary<Sketch.CoreEnumerations.SktID, System.Collections.Generic.List<Sketch.Sys.Polygon>> polygonsByGroup;
				if(!Map.TryGetValue(imageName, out polygonsByGroup)) {
					return false;
				}
				foreach(System.Collections.Generic.KeyValuePair<Sketch.CoreEnumerations.SktID, System.Collections.Generic.List<Sketch.Sys.Polygon>> idPolyPair in polygonsByGroup) {
					if(idPolyPair.Key == modelID) {
						continue;
					}
					Sketch.Sys.PlaneEq Poly0Eq = idPolyPair.Value[0].CalcPlaneEquation();
					if(Poly0Eq.C < 0) {
						Poly0Eq = Poly0Eq.Negate2();
					}
					double mult = Poly0Eq.Eval(imageNormalizedPoint);
					if(mult >= 0) {
						// not occluded by polygon, or shouldn't draw if we did
					} else {
						foreach(Sketch.Sys.Polygon poly in idPolyPair.Value) {
							if(poly.IsPtInside(imageNormalizedPoint)) {
								return true;
							}
						}
					}
				}
				return false;
			}
		}

	}
}
