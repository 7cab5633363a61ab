/*
 * Imports a property description read from XML into a sketch document's exterior level.
 * ReadProperty and its Read helpers parse the point and line tables first. From these they build
 * Surface records for walls, wall sections, elements and their polygons, all stored by id in one
 * shared dictionary. When asked, the source points are rotated beforehand so that the dominant
 * line direction lines up with the axes. ImportPiData moves every surface polygon with one
 * positioning transform and hands the same transform to RoofImport to build roof wire frames. Only
 * after that does CreateObjectsFromSurfaces create walls, openings, reference objects, sectors and
 * material shapes, attaching some of them to the roof faces just built and keeping their names
 * distinct through one Namespace seeded with the level's existing names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;
using Sketch.Data.Res.Extras;

namespace Sketch.Busi
{
	public static partial class PiDataImport
	{
		/// <summary>
		/// Gap passed to GetPositioningTransform: a building it moves starts this far to the right
		/// of the highest X of everything already on the level.
		/// </summary>
		public const double PLACEMENT_SPACING = 7620d;
		public const double PLACMENT_MAX_X = 1.524e+06;

		//metadata
		private enum WindowType { RECTANGLE, OCTAGON, ROUND, ROUND_ARCH, FLAT_ARCH, ANGLE_TOP, TRIANGLE_TOP, };
		/// <summary>
		/// ReadElement matches an element's upper-cased type attribute against these names, and
		/// CreateObjectsFromSurfaces picks the builder from the value. WALL is the first value, so
		/// a Surface whose type is never set counts as a wall.
		/// </summary>
		private enum SurfaceType { WALL, MAIN_ENTRANCE, WINDOW, GARAGE_DOOR, ADDITIONAL_ENTRANCE, HOLE, REF_POINT, REF_LINE, REF_AREA, REF_BLOCK, WALLSECTION, OTHER, }
		/// <summary>
		/// One parsed polygon or point with its attributes, kept until CreateObjectsFromSurfaces
		/// turns it into a sketch object. Its Polygon starts in file coordinates as scaled by
		/// ParsePoint, and ImportPiData translates it in place before any object is built.
		/// </summary>
		private class Surface
		{
			public GeomD Polygon;
			public string Id;

			public SurfaceType Type;
			/// <summary>
			/// What the surface belongs to. For a wall it is the wall's own id; for an element it
			/// is the object reference, else the line reference, else the parent's id; a hole takes
			/// its parent's owner. Walls are registered under this key, and openings, wall sections
			/// and reference objects look their host up by it.
			/// </summary>
			public string OwnerId;
			public string Material;
			public string MaterialCode;
			public string AdditionalData;
			public string PIType;
			public string DisplayName;

			/// <summary>
			/// Set only for reference blocks; InitSectorFromPoly uses it as the height of the
			/// block's sector walls.
			/// </summary>
			public double BlockHeight;
			public WindowType WindowStyle;
			public int Color;

			public bool HideLabel;

			public string ElementType;

			public string CustomGroupName;

			public string TextureImageId;
			/// <summary>
			/// Point ids from the polygon's map attribute, in the same order as TextureCoordUV;
			/// ReadWalls resolves them into Verts index by index.
			/// </summary>
			public List<string> TextureCoordVertNames;
			public List<PointD> Verts;
			public List<PointD> TextureCoordUV;

			/// <summary>
			/// Null when the polygon has no parsable orientation attribute; InitWall stores 90
			/// minus this value as the wall's outside orientation.
			/// </summary>
			public double? Orientation;

			/// <summary>
			/// Finds the two ends of the footprint along the polygon's longest edge and gives them
			/// the polygon's lowest and highest Z. Walls and openings use the pair as their base
			/// line and its Z difference as their height. Returns false, with both points at the
			/// origin, when the polygon is empty.
			/// </summary>
			public bool GetBottomPoints(out PointD lowPoint, out PointD hiPoint)
			{
				hiPoint = lowPoint = PointD.Origin;
				bool result = false;

				if (Polygon.Count > 0)
				{
					double floorElev = Polygon[0].Z;
					double ceilElev = Polygon[0].Z;

					PointD lastPoint = Polygon[0];
					PointD longestLine = Polygon[0];
					PointD centroid = PointD.Origin;
					double maxLength = 0;

					PointD vec;

					//find longest line, and get the min and max z-coord of polygon
					foreach (PointD point in Polygon)
					{
						floorElev = Math.Min(floorElev, point.Z);
						ceilElev = Math.Max(ceilElev, point.Z);

						vec = lastPoint - point;
						double length = vec.MagnitudeXY;

						if (length > maxLength)
						{
							maxLength = length;

							// centroid holds the direction of the longest edge and longestLine its
							// end vertex; a tie keeps the first edge found, since the test is
							// strictly greater.
							centroid = lastPoint - point;
							longestLine = point;
						}

						lastPoint = point;
					}

					//project polygon onto longest line, determine min and max points
					int minPt = -1;
					int maxPt = -1;
					double minPos = Double.MaxValue;
					double maxPos = Double.MinValue;

					// Each vertex is projected onto that XY direction, measured from the edge's
					// end vertex. Example: for (0,0,0),(100,0,0),(100,0,50),(0,0,50) the direction
					// is (-100,0) from (100,0,0), so the projections are 10000, 0, 0, 10000. The
					// high point becomes (0,0,50) and the low point (100,0,0).
					centroid = centroid.ProjectXY();

					for (int i = 0; i < Polygon.Count(); i++)
					{
						double dotProd = centroid.DotProduct((Polygon[i] - longestLine));

						if (minPos > dotProd)
						{
							minPos = dotProd;
							minPt = i;
						}

						if (maxPos < dotProd)
						{
							maxPos = dotProd;
							maxPt = i;
						}
					}

					// Strict comparisons keep the first vertex reaching each extreme. If all
					// vertices share one XY point, every projection is zero and both ends come
					// from the first vertex.
					PointD point1 = Polygon[maxPt];
					hiPoint = point1.SetZ(ceilElev);

					PointD point2 = Polygon[minPt];
					lowPoint = point2.SetZ(floorElev);
					result = true;
				}

				return result;
			}

		}

		/// <summary>
		/// A roof face read by ReadRoof: its polygon built from line ids, and those ids, which
		/// GetGutterOffsetDirection searches to find the face that owns a gutter's line.
		/// </summary>
		private class Roof
		{
			public Polygon Polygon { get; private set; }
			public IReadOnlyList<string> LineIDs { get; private set; }

			public Roof(Polygon polygon, IReadOnlyList<string> lineIDs)
			{
				Polygon = polygon;
				LineIDs = lineIDs;
			}
		}

		/// <summary>
		/// Returns the exterior level's ID, creating that level when the document has none; with no
		/// root element nothing else happens. Otherwise the surfaces are read and placed, the roof
		/// wire frame is built, and then the objects are created. Finally the level is marked as
		/// imported under importID. alignToGrid only reaches ReadProperty, where it decides whether
		/// the source points are rotated.
		/// </summary>
		public static SktID ImportPiData(Document sketchDocument, ISketchXMLDocument piDocument, int importID, bool alignToGrid)
		{
			Level extLevel = sketchDocument.GetExteriorLevel();

			if (extLevel == null)
				extLevel = Level.AddExteriorLevel(sketchDocument);

			if (piDocument.DocumentElement == null)
				return extLevel.ID;

			//list of polygons
			Dictionary<string, Surface> surfaceList = new Dictionary<string, Surface>();

			// reading the document
			ISketchXMLElement property = piDocument.DocumentElement;

			//Dictionary to hold the faceIds coming from the wire frame import function so that the blocks and polys can get attached after everything is imported
			Dictionary<string, SktFaceID> faceIdMap = new Dictionary<string, SktFaceID>();
			if (property != null)
			{
				double vNorth = 0.0; //north vector rotation in degrees

				//Read in Property
				List<string> mainStructureIds;
				ReadProperty(property, sketchDocument, surfaceList, out vNorth, out mainStructureIds, out bool allowImageInspectionElevationsMode, alignToGrid);

				//Set Allow Image Inspection Elevations Mode
				sketchDocument.AllowImageInspectionElevationsMode = allowImageInspectionElevationsMode;
				// The north value becomes the compass rotation as 360 minus it, so a north value
				// of 30 gives 330.
				sketchDocument.CompassRotation = 360.0 - vNorth;  //Change because PI Rotates while Sketch Orbits

				//translate these data so in a reasonable place on the sketch object layer's layout pane
				List<GeomD> pieList = new List<GeomD>();
				// Stays 0 unless a MAIN_ENTRANCE surface exists. The loop keeps the smaller value
				// at each step, so it ends with the entrance's lowest Z, and the negation moves
				// that bottom to Z 0. With several main entrances, the last one visited decides.
				double minZ = 0;
				foreach (KeyValuePair<string, Surface> pair in surfaceList)
				{
					pieList.Add(pair.Value.Polygon);

					if (pair.Value.Type == SurfaceType.MAIN_ENTRANCE)
					{
						GeomD entrancePoly = pair.Value.Polygon;
						double maxZ = entrancePoly[0].Z;

						for (int i = 1; i < entrancePoly.Count; i++)
							maxZ = maxZ < entrancePoly[i].Z ? maxZ : entrancePoly[i].Z;

						minZ = maxZ * -1;
					}
				}

				// A null transform, when there are no polygons or nothing moves, leaves surfaces
				// where they are. The same value goes to the roof import so roofs and surfaces
				// stay aligned.
				Transform positioningTransform = GetPositioningTransform(extLevel, pieList, minZ, PLACEMENT_SPACING); //place the building

				if (positioningTransform != null)
				{
					foreach (KeyValuePair<string, Surface> pair in surfaceList)
					{
						pair.Value.Polygon.Transform(positioningTransform);
					}
				}

				//NOW read in the structures; last so that geometry can be created and used as placement surfaces
				ISketchXMLDocument newDocument = piDocument;
				// A root carrying the property tag is first converted by RoofImport into the form
				// its wire-frame importer reads; other roots are passed as they are.
				if (piDocument.DocumentElement.LocalName == RoofImport.TAG_PROPERTY)
				{
					RoofImport.ConvertPIFToRIF(piDocument, out newDocument, false, false, false);
				}
				// Roofs are built before CreateObjectsFromSurfaces so that faceIdMap can map file
				// ids to the new roof faces that reference points, lines and areas attach to.
				RoofImport.ImportRoofAsWireFrame(sketchDocument, newDocument, positioningTransform, out faceIdMap, false);
				// Needs the roof wire frame groups created just above, since it flags those whose
				// owner ids include a main structure id.
				SetMainStructure(sketchDocument, mainStructureIds);
			}

			CreateObjectsFromSurfaces(sketchDocument, extLevel, surfaceList, faceIdMap);

			// The level is flagged and surfaces updated only after every wall, opening and
			// attached object exists.
			extLevel.IsPiImported = true;
			extLevel.ImportID = importID;
			extLevel.UpdateSurfaces(true, true);

			return extLevel.ID;
		}

		/// <summary>
		/// Rotates every surface polygon in place with a rotation built from the normalized XY
		/// direction of the bottom line of the surface owned by wallAlignId, then returns the
		/// matrix. With several matches, the last in dictionary order is used. Returns null for an
		/// empty list. When nothing matches, the bottom points fail, or the direction's Y is zero,
		/// nothing rotates and the matrix is returned as constructed.
		/// </summary>
		private static Mat4 GetAlignmentTransform(string wallAlignId, Dictionary<string, Surface> surfaceList)
		{
			if (surfaceList.Count == 0)
				return null;

			Mat4 alignMatrix;
			Surface wallAlignSurface;

			alignMatrix = new Mat4();
			wallAlignSurface = null;

			foreach (KeyValuePair<string, Surface> pair in surfaceList)
				if (pair.Value.OwnerId == wallAlignId)
					wallAlignSurface = pair.Value;

			if (wallAlignSurface != null && wallAlignSurface.GetBottomPoints(out PointD p1, out PointD p2))
			{
				PointD lineVec = PointD.NormalizedVectorXY(p1, p2);

				if (lineVec.Y != 0)
				{
					alignMatrix.RotateXY(lineVec.X, -lineVec.Y);

					foreach (KeyValuePair<string, Surface> pair in surfaceList)
						pair.Value.Polygon.Transform(alignMatrix);
				}
			}

			return alignMatrix;
		}

		/// <summary>
		/// Turns each parsed surface into sketch objects on the level. Seeding the namespace with
		/// the level's existing names and codes makes new ones unique against them as well as
		/// against each other.
		/// </summary>
		private static void CreateObjectsFromSurfaces(Document sketchDocument, Level pNewLev, Dictionary<string, Surface> surfaceList,
			Dictionary<string, SktFaceID> faceIdMap)
		{
			Namespace ns = new Namespace();
			pNewLev.GetDimensionedNamesAndCodes(ns, ns, null);

			if (surfaceList.Count > 0)
			{
				const double verticalEpsilon = 0.5;
				Dictionary<string, ExteriorSurface> walls = new Dictionary<string, ExteriorSurface>();
				Dictionary<string, List<WallOpening>> waitingPolys = new Dictionary<string, List<WallOpening>>();

				bool windowGrid = sketchDocument.DocPrefs.WindowDisplayGrid;

				// OrderBy puts walls first and keeps dictionary order otherwise, so a wall is in
				// the walls map before its openings, sections and reference lines look it up.
				// Openings whose wall is still missing wait in waitingPolys for InitWall.
				foreach (KeyValuePair<string, Surface> pair in surfaceList.OrderBy(p => p.Value.Type != SurfaceType.WALL))
				{
					Surface surface = pair.Value;

					GeomD geomdPoly = surface.Polygon;
					int polySize = geomdPoly.Count;

					// Empty polygons are skipped, for example reference lines whose two point ids
					// could not be resolved.
					if (polySize == 0)
						continue;

					// tempPoly holds the same points raised by the level's floor elevation, and
					// polyBottom their lowest Z; builders receive both the raw and the raised
					// geometry.
					Polygon tempPoly = new Polygon(polySize);
					double polyBottom = double.MaxValue;

					//convert main entrance to level elevation
					for (int i = 0; i < polySize; i++)
					{
						PointD temp = geomdPoly[i].AddZ(pNewLev.FloorElev);
						polyBottom = Math.Min(polyBottom, temp.Z);
						tempPoly.AddPoint(temp);
					}

					switch (surface.Type)
					{
						case SurfaceType.WALL:
							InitWall(surface, pNewLev, geomdPoly, tempPoly, walls, waitingPolys, ns);
							break;

						case SurfaceType.REF_POINT:
							InitRefPoint(surface, pNewLev, ns, faceIdMap);
							break;

						case SurfaceType.REF_LINE:
							InitRefLine(sketchDocument, tempPoly, pNewLev, ns, surface, faceIdMap, walls);
							break;

						case SurfaceType.REF_AREA:
							// Reference areas become sectors with walls 127 high, while reference
							// blocks use the height read from the file.
							InitSectorFromPoly(sketchDocument, tempPoly, pNewLev, ns, surface, faceIdMap, 127d);
							break;

						case SurfaceType.REF_BLOCK:
							InitSectorFromPoly(sketchDocument, tempPoly, pNewLev, ns, surface, faceIdMap, surface.BlockHeight);
							break;

						case SurfaceType.MAIN_ENTRANCE:
						case SurfaceType.WINDOW:
						case SurfaceType.GARAGE_DOOR:
						case SurfaceType.ADDITIONAL_ENTRANCE:
						case SurfaceType.HOLE:
							InitOpening(surface, pNewLev, geomdPoly, tempPoly, walls, waitingPolys, ns, windowGrid, polyBottom, verticalEpsilon);
							break;
						case SurfaceType.WALLSECTION:
							InitVertMaterialShapeFromPoly(sketchDocument, tempPoly, pNewLev, ns, surface, walls);
							break;

						case SurfaceType.OTHER:
							// Implies a surface of unknown type
							InitVertSectorFromPoly(sketchDocument, tempPoly, pNewLev, ns, surface, walls);
							break;

						default:
							break;
					}
				}
			}

			// With the item script, every exterior surface still lacking a material shape gets a
			// default one.
			if (sketchDocument.HasValbenixItemScript())
			{
				Level extLevel = sketchDocument.GetExteriorLevel();

				if (extLevel != null)
					CreateMaterialShapeDefaults(extLevel, ns);
			}
		}

		/// <summary>
		/// Adds a material shape of element type MATERIAL to each exterior surface that no existing
		/// shape refers to, using the surface's edited polygon and orientation vector. Existing
		/// shapes are listed once before the loop, and the surface list is copied, so shapes added
		/// here do not change what is iterated.
		/// </summary>
		private static void CreateMaterialShapeDefaults(Level extLevel, Namespace ns)
		{
			if (extLevel == null)
				return;

			var matShapes = new List<MaterialShape>(extLevel.ChildrenOfType<MaterialShape>());

			foreach (ExteriorSurface extSurf in extLevel.GetExteriorSurfaces().ToList())
			{
				if (!ExtSurfaceHasMaterialShape(extSurf, matShapes))
				{
					Polygon poly = new Polygon(extSurf.ManualEditPoly.EditedPoly);
					PointD surfNormal = extSurf.GetOrientationVector();

					AddMaterialShape(extLevel, ns, extSurf.ID, surfNormal, poly, "MATERIAL", null);
				}
			}
		}

		/// <summary>
		/// Linear search by surface ID; returns true at the first shape that refers to the surface.
		/// </summary>
		private static bool ExtSurfaceHasMaterialShape(ExteriorSurface extSurf, List<MaterialShape> matShapes)
		{
			foreach (MaterialShape ms in matShapes)
			{
				if (ms.SurfaceID == extSurf.ID)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Flags each roof wire frame group on the exterior level whose owner id list holds any of
		/// the given ids. Groups are never unflagged here, and nothing happens without an exterior
		/// level.
		/// </summary>
		private static void SetMainStructure(Document sketchDoc, List<string> mainStructureIds)
		{
			Level lv = sketchDoc.GetExteriorLevel();
			if (lv is null)
				return;
			foreach (RoofWireFrameGroup group in lv.GetRoofWireFrameGroups())
			{
				if (group.structureOwnerIds is not null)
				{
					foreach (string structureId in mainStructureIds)
					{
						if (group.structureOwnerIds.Contains(structureId))
						{
							group.MainStructure = true;
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Builds an exterior surface from a wall surface, using GetBottomPoints for the base line
		/// and height; an empty polygon creates nothing. The points keep raw Z while the elevation
		/// adds the level floor. Example: floor 1000 and a polygon spanning Z 0 to 2400 give height
		/// 2400 at elevation 1000, with the raised tempPoly as the outline.
		/// </summary>
		private static void InitWall(Surface surface, Level pNewLev, GeomD poly, Polygon tempPoly, Dictionary<string, ExteriorSurface> walls, Dictionary<string, List<WallOpening>> waitingPolys, Namespace ns)
		{
			//take first two points and length z
			if (surface.GetBottomPoints(out PointD bottomPoint1, out PointD bottomPoint2))
			{
				double height = bottomPoint2.Z - bottomPoint1.Z;
				double pTrueElev = pNewLev.FloorElev + bottomPoint1.Z;

				ExteriorSurface pNewWall = pNewLev.AddChildObject<ExteriorSurface>();
				pNewWall.InitializeFromUserPrefs(pNewLev.Document, false);

				pNewWall.PIMaterial = surface.Material;
				pNewWall.PIItemCode = surface.MaterialCode;
				pNewWall.PIAdditionalData = surface.AdditionalData;

				if (poly != null)
					pNewWall.Construct(bottomPoint1, bottomPoint2, pTrueElev, height, tempPoly);
				else
					pNewWall.Construct(bottomPoint1, bottomPoint2, pTrueElev, height);

				// Custom texture data is created when an image, UVs or vertices exist. The
				// vertices are copied and raised by the floor elevation like tempPoly, while the
				// UVs are copied unchanged.
				if (!string.IsNullOrEmpty(surface.TextureImageId) || surface.TextureCoordUV != null || surface.Verts != null)
				{
					pNewWall.CustomTexStuff = new RenderBase3d.CustomTexStuff();

					if (!string.IsNullOrEmpty(surface.TextureImageId))
						pNewWall.CustomTexStuff.ImageID = surface.TextureImageId;

					if (surface.TextureCoordUV != null)
						pNewWall.CustomTexStuff.TexCoords = new List<PointD>(surface.TextureCoordUV);

					if (surface.Verts != null)
					{
						List<PointD> newLis = new List<PointD>(surface.Verts);
						for (int i = 0; i < newLis.Count; i++)
						{
							PointD pD = newLis[i];
							newLis[i] = pD.AddZ(pNewLev.FloorElev);
						}

						pNewWall.CustomTexStuff.Verts = newLis;
					}
				}

				if (surface.Orientation != null)
				{
					// Converted as 90 minus the file value: 30 gives 60, and 120 gives -30, which
					// is stored without wrapping.
					double surfaceOrientation = 90.0 - surface.Orientation.Value;
					pNewWall.OrientationOfOutside = surfaceOrientation;
				}

				// A later wall with the same OwnerId replaces this entry, so openings looked up
				// afterwards go to the later wall.
				walls[surface.OwnerId] = pNewWall;

				string wallName = pNewWall.Name;
				// The name is made unique against the namespace, and the code derived from it is
				// added, so later objects avoid that code.
				ns.Uniquify(ref wallName);
				string code = Dimensioned.GetValidCodeFromName(pNewLev.Host, wallName, ns);
				ns.Add(code);

				pNewWall.Rename(wallName);
				pNewWall.ReCode(code);

				if (!string.IsNullOrEmpty(surface.CustomGroupName))
					pNewWall.SetCustomGroup(surface.CustomGroupName, false);
				else
					CustomReportGroup.AddToDefaultCustomGroupIfNeeded(pNewLev, pNewWall);

				List<WallOpening> newOps = new List<WallOpening>();

				// Openings read before their wall existed are attached and named here in the same
				// way; the owner's entry is then set to null rather than removed.
				if (waitingPolys.TryGetValue(surface.OwnerId, out newOps))
				{
					foreach (WallOpening opening in newOps)
					{
						pNewWall.AddOpening(opening);

						string openingName = opening.Name;
						ns.Uniquify(ref openingName);
						string newCode = Dimensioned.GetValidCodeFromName(pNewLev.Host, openingName, ns);
						ns.Add(newCode);

						opening.Rename(openingName);
						opening.ReCode(newCode);
					}

					waitingPolys[surface.OwnerId] = null;
				}
			}
		}

		/// <summary>
		/// Creates a ground reference point from a one-point surface; other point counts are
		/// ignored. BaseHeight keeps the raw Z while Position and the label are raised by the floor
		/// elevation.
		/// </summary>
		private static void InitRefPoint(Surface surface, Level pNewLev, Namespace ns, Dictionary<string, SktFaceID> faceIdMap)
		{
			const int CODE_SUFFIX_LENGTH = 3;

			// Leaves CODE_SUFFIX_LENGTH characters of room for a suffix the code generator may
			// append to the cut material text.
			int maxMatcodeLength = Namespace.Validator.MaxLength - CODE_SUFFIX_LENGTH;

			if (surface.Polygon.Count == 1)
			{
				RefPoint refPoint = pNewLev.AddChildObject<RefPoint>();
				refPoint.InitializeFromUserPrefs(pNewLev.Document, false);

				refPoint.PIElementType = surface.ElementType;
				refPoint.PIElementClass = "GROUND";

				PointD refPos = surface.Polygon[0];
				refPoint.BaseHeight = refPos.Z;
				refPos = refPos.AddZ(pNewLev.FloorElev);
				refPoint.Position = refPos;
				refPoint.GetLabel().Position = refPos;

				refPoint.PIMaterial = surface.Material;
				refPoint.PIItemCode = surface.MaterialCode;
				refPoint.PIAdditionalData = surface.AdditionalData;
				refPoint.PIType = surface.PIType;

				string firstCode = surface.Material;
				string origMaterialCode = firstCode;

				while (firstCode.Length > maxMatcodeLength)
					firstCode = firstCode.Substring(0, firstCode.Length - 1);

				string item = firstCode;
				ns.Uniquify(ref item);

				item = Dimensioned.GetValidCodeFromName(pNewLev.Host, firstCode, ns);
				ns.Add(item);

				refPoint.ReCode(item);
				// The suffix is whatever the generated code has beyond the cut material text, and
				// the point is named with the full material plus that suffix. If the code came
				// back as the cut text followed by 2, the name is the uncut material followed by
				// 2.
				string suffix = "";
				if (item.Length > firstCode.Length)
				{
					suffix = item.Substring(firstCode.Length);
				}

				firstCode = origMaterialCode + suffix;
				refPoint.Rename(firstCode);

				// A surface owned by a mapped roof face is reclassed ROOF and moved under the wire
				// frame group holding that face; the class changes even when no group holds it.
				if (surface.OwnerId != null && faceIdMap != null && faceIdMap.ContainsKey(surface.OwnerId))
				{
					refPoint.PIElementClass = "ROOF";

					SktFaceID frmFcId = faceIdMap[surface.OwnerId];
					bool found = false;

					foreach (RoofWireFrameGroup group in pNewLev.GetRoofWireFrameGroups())
					{
						foreach (RoofWireFace face in group.RWF2.ChildrenOfType<RoofWireFace>())
						{
							if (face.FaceID == frmFcId)
							{
								refPoint.ContainGroupID = group.ID;
								refPoint.MoveUnder(group);
								found = true;
								break;
							}
							else if (found)
							{
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Turns a wall section into a material shape on its owning wall, found by OwnerId among
		/// the walls built so far. Any null input, or a missing wall, creates nothing.
		/// </summary>
		private static void InitVertMaterialShapeFromPoly(Document doc, Polygon poly, Level pNewLevel, Namespace ns, Surface surface,
			Dictionary<string, ExteriorSurface> walls)
		{
			if (surface is null ||
				surface.OwnerId is null ||
				poly is null ||
				doc is null ||
				ns is null ||
				pNewLevel is null ||
				walls is null)
			{
				return;
			}

			Polygon wallPoly = poly;

			walls.TryGetValue(surface.OwnerId, out ExteriorSurface pWall);

			if (pWall == null)
				return;

			PointD surfNormal = pWall.GetOrientationVector();

			AddMaterialShape(pNewLevel, ns, pWall.ID, surfNormal, wallPoly, surface.ElementType, surface);
		}

		/// <summary>
		/// Creates a material shape on the surface with surfaceID and names it from MATERIAL, made
		/// unique. When the polygon's normal points against the surface normal, poly is reversed in
		/// place so both face the same side. A zero surface normal leaves the winding as given.
		/// </summary>
		private static void AddMaterialShape(Level level, Namespace ns, SktID surfaceID, PointD surfaceNormal,
			Polygon poly, string elementType, Surface surface)
		{
			if (!surfaceNormal.IsZero())
			{
				PointD polyNormal = poly.GetSurfaceNormal();
				if (polyNormal.DotProduct(surfaceNormal) < 0)
					poly.Reverse();
			}

			MaterialShape matShape = MaterialShape.CreateNewMaterialShape(level, poly, surfaceID);
			matShape.InitializeFromUserPrefs(level.Document, false);
			matShape.ShowLabel = false;

			matShape.PIElementType = elementType;
			matShape.PIElementClass = "STRUCTURAL";

			if (surface != null) // if this is coming from the PIF
			{
				matShape.PIAdditionalData = surface.AdditionalData;
				matShape.PIMaterial = surface.Material;
				matShape.PIItemCode = surface.MaterialCode;

				// Only the material text Soffit selects the soffit type; Foundation and any other
				// text select foundation.
				switch (surface.Material)
				{
					case "Foundation":
						matShape.TypeOfMaterial = MaterialShape.MaterialType.Foundation;
						break;
					case "Soffit":
						matShape.TypeOfMaterial = MaterialShape.MaterialType.Soffit;
						break;
					default:
						matShape.TypeOfMaterial = MaterialShape.MaterialType.Foundation;
						break;
				}
			}
			else  // this is coming from Valbenix Item Scripts
			{
				// Without a parsed surface, as for the item script defaults, additional data comes
				// from the exterior surface when the level finds it.
				ExteriorSurface surf = level.GetByID<ExteriorSurface>(surfaceID);
				if (surf != null)
				{
					matShape.PIAdditionalData = surf.PIAdditionalData;
				}
			}

			// Both code and name go into the namespace, so the next MATERIAL name is made unique
			// against this one.
			string name = "MATERIAL";
			ns.Uniquify(ref name);

			string code = matShape.GetValidCodeFromName(name);
			ns.Add(code);
			ns.Add(name);

			matShape.Code = code;
			matShape.Name = name;
		}

		/// <summary>
		/// Builds a sector, with its own level vertices and sector walls, for a surface of
		/// unrecognised type on a wall. Any null input returns early. The owning wall must already
		/// be in walls, because the lookup near the end uses the indexer.
		/// </summary>
		private static void InitVertSectorFromPoly(Document doc, Polygon poly, Level pNewLevel, Namespace ns, Surface surface,
			Dictionary<string, ExteriorSurface> walls)
		{
			if (surface is null ||
				surface.OwnerId is null ||
				poly is null ||
				doc is null ||
				ns is null ||
				pNewLevel is null ||
				walls is null)
			{
				return;
			}

			Polygon wallPoly = poly;

			poly.GetLocalAxis(out PointD origin, out PointD heading);
			// Offset the polygon against its surface normal
			PointD descentDir = poly.GetSurfaceNormal() * -127;
			wallPoly.Translate(descentDir);

			Sector sector = pNewLevel.AddChildObject<Sector>();
			sector.InitializeFromUserPrefs(doc, false);
			sector.ShowLabel = false;

			if (sector.HasSlope)
			{
				double minZ = ((Room)sector).InteriorPolygon.GetMinZ();
				wallPoly.SetZs(minZ);
			}

			// The material, or Other when absent, becomes a valid code that serves as both name
			// and code, and that value is added to the namespace.
			string name = surface.Material ?? "Other";

			name = Dimensioned.GetValidCodeFromName(pNewLevel.Host, name, ns);

			//make new name
			ns.Add(name);
			sector.Name = sector.Code = name;

			LevelVerts newLevVertexes = new LevelVerts();

			foreach (PointD point in wallPoly)
			{
				LevelVertex newLevVert = pNewLevel.AddChildObject<LevelVertex>();
				newLevVert.InitializeFromUserPrefs(doc, false);

				newLevVert.Point = point;

				newLevVertexes.Add(newLevVert);
			}

			int pointsCount = wallPoly.Count;

			// One sector wall joins each level vertex to the next, giving as many walls as points.
			for (int i = 0; i < pointsCount; i++)
			{
				SectorWall newWall = pNewLevel.AddChildObject<SectorWall>();
				newWall.InitializeFromUserPrefs(doc, false);
				newWall.SetRoomID(0, sector.ID);
				PlaceSector3D.InitWall(sector, newWall, newLevVertexes[i], newLevVertexes[i.Next(pointsCount)], true);
				sector.AddWallID(newWall.ID);
			}

			int uniqueNum = pNewLevel.GetUniqueNumber(TypeID.Sector, sector.ID);
			sector.AbbrevNum = uniqueNum;

			sector.ContainExteriorSurfaceID = walls[surface.OwnerId].ID;
			sector.ContainGroupID = pNewLevel.ID;
			sector.PIElementType = surface.ElementType;
			sector.PIElementClass = "STRUCTURAL";
		}

		/// <summary>
		/// Creates a reference line between the polygon's first two points and places it by the
		/// first match, in this order: a roof face mapped through faceIdMap, the wall registered
		/// under OwnerId, a roof wire line whose import name equals OwnerId, or the level as a
		/// ground line. Nothing is made when the document or level is null or the polygon check
		/// fails.
		/// </summary>
		private static void InitRefLine(Document doc, Polygon poly, Level pNewLevel, Namespace ns, Surface surface, Dictionary<string, SktFaceID> faceIdMap, Dictionary<string, ExteriorSurface> walls)
		{
			if (doc is null || Polygon.NullOrEmpty(poly, 2) || pNewLevel is null)
			{
				return;
			}

			const int codeSuffixLength = 3;             // new code (always will be 3 digits at the end)

			int maxMatcodeLength = Namespace.Validator.MaxLength - codeSuffixLength;

			// Each path below ends with exactly one MoveUnder call, which places this temporary
			// line.
			RefLine refLine = doc.Manager.CreateTempObject<RefLine>();
			refLine.InitializeFromUserPrefs(doc, false);

			RefLineGeom rlGeom = refLine.GetLine();
			rlGeom.AddControlPoint(poly.P0);
			rlGeom.AddControlPoint(poly.P1);
			refLine.PIElementType = surface.ElementType;

			if (refLine.IsRainGutter)
			{
				refLine.Width = RefLine.DefaultGutterWidth;
				refLine.LineColor = RefLine.DefaultGutterColor;
				refLine.ForceDims = true;
			}

			bool isCopiedAndPasted = false;

			if (surface.OwnerId != null && faceIdMap != null && faceIdMap.ContainsKey(surface.OwnerId))
			{
				refLine.PIElementClass = "ROOF";

				if (faceIdMap.TryGetValue(surface.OwnerId, out SktFaceID frmFcId))
				{
					foreach (RoofWireFrameGroup group in pNewLevel.GetRoofWireFrameGroups())
					{
						foreach (RoofWireFace face in group.RWF2.ChildrenOfType<RoofWireFace>())
						{
							if (face.FaceID == frmFcId)
							{
								refLine.AttachedToFace = true;
								refLine.AttachedToObjId = face.ID;
								refLine.MoveUnder(group);

								isCopiedAndPasted = true;
								break;
							}
						}

						if (isCopiedAndPasted)
						{
							break;
						}
					}
				}
			}

			// Roof wire lines are searched by import name only when OwnerId names no built wall.
			if (!isCopiedAndPasted && surface.OwnerId != null)
			{
				if (walls is not null && walls.ContainsKey(surface.OwnerId))
				{
					walls.TryGetValue(surface.OwnerId, out ExteriorSurface exSrf);

					if (exSrf != null)
					{
						refLine.PIElementClass = "STRUCTURAL";
						refLine.MoveUnder(exSrf);
						isCopiedAndPasted = true;
					}
				}
				else
				{
					foreach (RoofWireFrameGroup group in pNewLevel.GetRoofWireFrameGroups())
					{
						foreach (RoofWireLine line in group.RWF2.GetChildLines())
						{
							if (line.ImportName == surface.OwnerId)
							{
								refLine.PIElementClass = "ROOF";
								refLine.AttachedToObjId = line.ID;
								refLine.MoveUnder(group);
								isCopiedAndPasted = true;
								break;
							}
						}

						if (isCopiedAndPasted)
						{
							break;
						}
					}
				}
			}

			if (!isCopiedAndPasted)
			{
				refLine.MoveUnder(pNewLevel);
				refLine.PIElementClass = "GROUND";
			}

			// Code and name follow the same cut, generate and suffix steps as in InitRefPoint.
			string firstCode = surface.Material;
			string origMaterialCode = firstCode;

			while (firstCode.Length > maxMatcodeLength)
				firstCode = firstCode.Substring(0, firstCode.Length - 1);

			string item = firstCode;
			ns.Uniquify(ref item);

			item = Dimensioned.GetValidCodeFromName(pNewLevel.Host, firstCode, ns);
			ns.Add(item);

			refLine.ReCode(item);
			string suffix = "";
			if (item.Length > firstCode.Length)
			{
				suffix = item.Substring(firstCode.Length);
			}

			firstCode = origMaterialCode + suffix;
			refLine.Rename(firstCode);
		}

		// Converts a polygon to a Sector (sketch object layer)
		private static void InitSectorFromPoly(Document doc, Polygon poly, Level pNewLevel, Namespace ns, Surface surface,
			Dictionary<string, SktFaceID> faceIdMap, double height)
		{
			// Uncertain areas are ignored
			if (surface.Material == "UNCERTAIN_AREA")
				return;

			// Polygons that are counter-clockwise in XY are reversed, so sector outlines are built
			// clockwise.
			if (poly.IsCCWXY())
				poly.Reverse();

			Sector sector = pNewLevel.AddChildObject<Sector>();
			sector.InitializeFromUserPrefs(doc, false);
			sector.ShowLabel = !surface.HideLabel;
			sector.PIElementClass = "GROUND";

			double extFloor = pNewLevel.FloorElev;
			const int CODE_SUFFIX_LENGTH = 3;
			int maxMatcodeLength = Namespace.Validator.MaxLength - CODE_SUFFIX_LENGTH;

			string firstCode = surface.Material ?? "Other";
			string origMaterialCode = firstCode;

			while (firstCode.Length > maxMatcodeLength)
				firstCode = firstCode.Substring(0, firstCode.Length - 1);

			// A trailing 1 is appended before the code is generated, and the suffix is taken from
			// that position. Example: DECK becomes DECK1. A returned code DECK1 gives suffix 1,
			// and DECK2 gives suffix 2; the sector is then named DECK plus that suffix.
			firstCode += "1";
			string item = firstCode;

			//code is not nessecary unique, but sector name is
			item = Dimensioned.GetValidCodeFromName(pNewLevel.Host, item, ns);
			ns.Add(item);

			sector.Code = item;

			string suffix = item.Substring(firstCode.Length - 1);

			firstCode = origMaterialCode + suffix;

			sector.Name = firstCode;

			double wallThick = 0.0;

			//delta for the top quad to be inside of the bottom quad
			Polygon tempPoly = new Polygon(poly);

			// The copy is flattened to the polygon's lowest Z. floorPlaneEl is that Z above the
			// level floor, which equals the raw file Z because the caller raised the polygon by
			// the floor.
			double minZ = tempPoly.GetMinZ();
			tempPoly.DeflateXY(wallThick * 0.5); //paper theory
			tempPoly.SetZs(minZ); //and fat.

			double floorPlaneEl = minZ - extFloor;
			int pNumPts = poly.Count;

			//calc slope
			PlaneEq pPlaneEq = poly.CalcPlaneEquation();
			if (!pPlaneEq.IsFlat)
				sector.SetSlope(pPlaneEq.GetSlopeInches(), pPlaneEq.GetVectorXY());

			//make walls and stuff
			LevelVerts newLevVertexes = new LevelVerts();

			Polygon newBasePoly = new Polygon();
			// Each level vertex sits at the floor elevation, while the interior polygon keeps the
			// polygon's lowest Z.
			foreach (PointD point in tempPoly)
			{
				//Make a levelVert for each point
				LevelVertex newLevVert = pNewLevel.AddChildObject<LevelVertex>();
				newLevVert.InitializeFromUserPrefs(doc, false);

				PointD pt = point.SetZ(extFloor + floorPlaneEl);
				newLevVert.Point = pt.SetZ(extFloor);

				newLevVertexes.Add(newLevVert);
				newBasePoly.AddPoint(pt);
			}

			sector.SetInteriorPolygon(newBasePoly);

			pNewLevel.Manager.CreateTempContainer();
			// Walls join vertex i to i+1, wrapping to 0 after the last, with zero thickness and no
			// bearing. Each wall's code is made unique and also used as its name.
			for (int i = 0; i < pNumPts; i++)
			{
				SectorWall newWall = pNewLevel.AddChildObject<SectorWall>();
				newWall.InitializeFromUserPrefs(doc, false);
				newWall.Bearing = false;
				newWall.SetThickness(wallThick, true);
				newWall.SetRoomID(0, sector.ID);

				InitSectorWall(newWall, newLevVertexes[i], newLevVertexes[(i + 1) % pNumPts], doc, height);
				newWall.ExtendExtSurfaceDown = false;

				string openingName = newWall.Code;
				ns.Uniquify(ref openingName);

				newWall.Code = openingName;
				newWall.Name = openingName;
				ns.Add(openingName);

				sector.AddWallID(newWall.ID);
			}

			// A positive height makes the sector a reference object, and name and code are saved
			// around SetRefObjectDefaults so its defaults do not replace them. Reference areas
			// always take this path with 127; reference blocks take it only when their parsed
			// height is positive.
			if (height > 0)
			{
				sector.IsRefObject = true;
				string sectorName = sector.Name;
				string scrollName = sector.Code;
				sector.SetRefObjectDefaults();
				sector.Name = sectorName;
				sector.Code = scrollName;
				sector.Height = height;

			}
			sector.BaseHeight = floorPlaneEl;
			sector.SetRefAreaColor(surface.Color);
			Group containingGroup = pNewLevel;

			sector.ContainGroupID = containingGroup.ID;
			int uniqueNum = containingGroup.GetUniqueNumber(TypeID.Sector, sector.ID);
			// A sector owned by a mapped roof face is reclassed ROOF, contained by the wire frame
			// group holding that face and numbered within that group. Its base height becomes 0
			// instead of floorPlaneEl.
			if (surface.OwnerId != null && faceIdMap != null && faceIdMap.ContainsKey(surface.OwnerId))
			{
				sector.PIElementClass = "ROOF";
				SktFaceID tagFaceId = faceIdMap[surface.OwnerId];
				sector.ContainWireFace = tagFaceId;

				foreach (RoofWireFrameGroup group in pNewLevel.GetRoofWireFrameGroups())
				{
					foreach (RoofWireFace face in group.RWF2.ChildrenOfType<RoofWireFace>())
					{
						if (face.FaceID == tagFaceId)
						{
							//Set container group
							sector.ContainGroupID = group.ID;
							uniqueNum = group.GetUniqueNumber(TypeID.Sector, sector.ID);
							sector.BaseHeight = 0;
						}
					}
				}
			}

			sector.AbbrevNum = uniqueNum;

			sector.PIMaterial = surface.Material;
			sector.PIItemCode = surface.MaterialCode;
			sector.PIAdditionalData = surface.AdditionalData;
			sector.PIElementType = surface.ElementType;
			if (sector.PIElementType == "SKYLIGHT" || sector.PIElementType == "ROOFINGPANEL")
			{
				sector.ShowLabel = false;
			}
		}

		/// <summary>
		/// Links a sector wall and its two level vertices in both directions and places the wall's
		/// ends at the vertex points. Its center polygon becomes a vertical face: all points take
		/// the first vertex's Z, then points 2 and 3 are raised by height. With Z 0 and height 127,
		/// the top edge sits at 127.
		/// </summary>
		private static void InitSectorWall(SectorWall pWall, LevelVertex pVert0, LevelVertex pVert1,
			Document doc, double height)
		{
			//Hook up the ID's bay the verts to the wall and the wall to the verts
			pVert0.AddWallID(pWall.ID);
			pVert1.AddWallID(pWall.ID);

			pWall.SetVertexIDs(pVert0.ID, pVert1.ID);

			//muy important: this decides where the wall will be drawn and modifieds are stored
			PointD point = pVert0.Point;
			pWall.SetEnd(pVert0.ID, point);
			point = pVert1.Point;
			pWall.SetEnd(pVert1.ID, point);

			pWall.InitializeFromUserPrefs(doc, false);

			GeomD centerPoly = (GeomD)pWall.CenterPoly;

			//center poly top and bottom z component are the same in creation... convert center poly to have a top poly
			centerPoly.SetZs(pVert0.Z);

			//just for making the poly
			centerPoly.AddZToPoint(2, height);
			centerPoly.AddZToPoint(3, height);

			pWall.SetTempDisplay(false);
		}

		/// <summary>
		/// Creates a wall opening from an entrance, window, garage door or hole surface. It is
		/// attached to the wall registered under OwnerId, or queued in waitingPolys when that wall
		/// is not built yet. Its outline is an upright quad between the two ends from
		/// GetBottomPoints, starting at polyBottom and spanning the polygon's full height.
		/// </summary>
		private static void InitOpening(Surface surface, Level pNewLev, GeomD poly, Polygon tempPoly,
			Dictionary<string, ExteriorSurface> walls, Dictionary<string, List<WallOpening>> waitingPolys, Namespace ns,
			bool windowGrid, double polyBottom, double verticalEpsilon)
		{
			WallOpening opening = pNewLev.Manager.CreateTempObject<WallOpening>();

			switch (surface.Type)
			{
				case SurfaceType.MAIN_ENTRANCE:
				case SurfaceType.ADDITIONAL_ENTRANCE:
					opening.OpeningType = WOPTypeID.SKT_WOP_DOOR;
					break;
				case SurfaceType.WINDOW:
					opening.OpeningType = WOPTypeID.SKT_WOP_WINDOW;
					break;
				case SurfaceType.GARAGE_DOOR:
					opening.OpeningType = WOPTypeID.SKT_WOP_DOOR;
					break;
				case SurfaceType.HOLE:
					opening.OpeningType = WOPTypeID.SKT_WOP_STANDARD;
					break;
			}

			opening.InitializeFromUserPrefs(pNewLev.Document, false);

			//vertical lines
			surface.GetBottomPoints(out PointD tempBot, out PointD tempTop);
			// elevation here is the opening's height, the polygon's Z span. Both raw ends are
			// dropped to polyBottom, the lowest raised Z, so the quad sits at level elevation.
			double elevation = tempTop.Z - tempBot.Z;

			// new opening has all the info needed for the eewall opening.
			PointD bottomPoint1 = tempBot.SetZ(polyBottom);
			PointD bottomPoint2 = tempTop.SetZ(polyBottom);
			PointD topPoint2 = bottomPoint2.AddZ(elevation);
			PointD topPoint1 = bottomPoint1.AddZ(elevation);
			Polygon poly2 = new Polygon(bottomPoint1, bottomPoint2, topPoint2, topPoint1);

			// fix the orientation of opening if crazy
			if (poly2.AreNormalsOppositeAndValid(tempPoly))
				poly2.SetAsQuad(bottomPoint2, bottomPoint1, topPoint1, topPoint2);

			opening.SetCenterPoly(poly2);

			opening.PIMaterial = surface.Material;
			opening.PIItemCode = surface.MaterialCode;
			opening.PIAdditionalData = surface.AdditionalData;
			opening.PIDisplayName = surface.DisplayName;
			opening.PIElementType = surface.ElementType;
			opening.PIElementClass = "STRUCTURAL";
			//has to aline with poly verts (since it does later in geoCon)

			switch (surface.Type)
			{
				case SurfaceType.MAIN_ENTRANCE:
				case SurfaceType.ADDITIONAL_ENTRANCE:
					if (surface.Type == SurfaceType.MAIN_ENTRANCE)
						opening.IsMainDoor = true;

					// An entrance wider than the double door width for the document's unit system
					// becomes a double door.
					DimDefs dimdefs = DimDefs.GetDimDef(pNewLev.Manager.IsMetric);
					if (opening.Width > dimdefs.DoubleDoorWidth)
						opening.DoubleDoor = true;

					break;

				case SurfaceType.WINDOW:
					opening.WindowGrid = windowGrid;

					switch (surface.WindowStyle)
					{
						case WindowType.TRIANGLE_TOP:
							opening.Shape = WOPShapeID.SKT_WSH_TRIANGLE;
							// Side A starts at half the opening height. For polygons of more than
							// three points, each consecutive pair sharing XY within
							// verticalEpsilon is a vertical edge, and the last such edge sets the
							// height as its Z span. A three-point polygon gives 0.
							double shape1Height = elevation * 0.5;
							if (tempPoly.Count > 3)
							{
								PointD point1 = tempPoly[0];
								//loops through polygon by setting comparing Z value to point 1, 
								// if current point is at same height as point 1, set shapeheight to z distance between two
								for (int temppoly = 1; temppoly < tempPoly.Count; temppoly++)
								{
									if (tempPoly[temppoly].IsEqualByDistanceXY(point1, verticalEpsilon))
									{
										shape1Height = Math.Abs(tempPoly[temppoly].Z - point1.Z);
									}
									point1 = tempPoly[temppoly];
								}
							}
							else
							{
								shape1Height = 0;
							}
							opening.SetSide_A_Height(shape1Height);
							break;
						case WindowType.ANGLE_TOP:
							opening.Shape = WOPShapeID.SKT_WSH_TRAPEZOID;
							double shapeASideHeight = elevation * 0.5;
							double shapeBSideHeight = elevation;

							// The vertex matching the quad's first corner within verticalEpsilon
							// anchors the walk, and the vertex two steps on is the diagonal
							// corner. The two neighbours go to B1 and B2 depending on whether the
							// normals oppose. A vertical pair sets each side height from its Z
							// difference; otherwise the defaults of half and full height remain.
							if (tempPoly.Count > 3)
							{
								PointD temp = poly2[0];
								int pointIndex = -1;
								for (int tempIndex = 0; tempIndex < tempPoly.Count; tempIndex++)
								{
									if (temp.IsEqual(tempPoly[tempIndex], verticalEpsilon))
									{
										pointIndex = tempIndex;
										break;
									}
								}

								if (pointIndex >= 0)
								{
									PointD refPoint = tempPoly[pointIndex];
									PointD A1 = tempPoly[(pointIndex + 2) % tempPoly.Count];
									PointD B1, B2;
									if (poly2.AreNormalsOppositeAndValid(tempPoly))
									{
										B1 = tempPoly[(pointIndex + 1) % tempPoly.Count];
										B2 = tempPoly[(pointIndex + 3) % tempPoly.Count];

									}
									else
									{
										B1 = tempPoly[(pointIndex + 3) % tempPoly.Count];
										B2 = tempPoly[(pointIndex + 1) % tempPoly.Count];
									}

									if (A1.IsEqualByDistanceXY(B2, verticalEpsilon))
									{
										shapeASideHeight = A1.Z - B2.Z;
									}
									if (B1.IsEqualByDistanceXY(refPoint, verticalEpsilon))
									{
										shapeBSideHeight = B1.Z - refPoint.Z;
									}
								}
							}
							else if (tempPoly.Count == 3)
							{
								// A three-point polygon becomes a custom shape from the raw,
								// unraised points, and the side heights below are still set.
								opening.Shape = WOPShapeID.SKT_WSH_CUSTOM;
								opening.SetCustomPoly(poly);
							}

							//The rectangular top has to be set before the angle top is set, otherwise we get a null exception in Die.
							opening.SetSide_A_Height(shapeASideHeight);
							opening.SetSide_B_Height(shapeBSideHeight);
							break;
						case WindowType.FLAT_ARCH:
							opening.Shape = WOPShapeID.SKT_WSH_FLAT_ARCH;
							break;
						case WindowType.ROUND_ARCH:
							opening.Shape = WOPShapeID.SKT_WSH_ROUND_ARCH;
							break;
						case WindowType.ROUND:
							opening.Shape = WOPShapeID.SKT_WSH_ROUND;
							break;
						case WindowType.OCTAGON:
							opening.Shape = WOPShapeID.SKT_WSH_OCTAGON;
							break;
						case WindowType.RECTANGLE:
						default:
							opening.Shape = WOPShapeID.SKT_WSH_RECT;
							break;
					}

					break;

				case SurfaceType.GARAGE_DOOR:
					opening.DoorType = DoorTypeID.SKT_DT_OVERHEAD;
					break;
				case SurfaceType.HOLE:
					// Holes use a custom shape from the raw polygon, which is not raised by the
					// floor elevation.
					opening.Shape = WOPShapeID.SKT_WSH_CUSTOM;
					opening.SetCustomPoly(poly);
					break;
			}

			// Openings attached now are named and coded here; queued ones are named in InitWall
			// when their wall appears. An owner's queue is created on first use.
			if (walls.TryGetValue(surface.OwnerId, out ExteriorSurface wall))
			{
				string openingName = opening.Name;
				ns.Uniquify(ref openingName);

				string code = Dimensioned.GetValidCodeFromName(pNewLev.Host, openingName, ns);
				ns.Add(code);

				opening.Rename(openingName);
				opening.Code = code;

				wall.AddOpening(opening);
			}
			else
			{
				List<WallOpening> wop;

				//saved in a list to be added later
				if (waitingPolys.TryGetValue(surface.OwnerId, out wop))
					wop.Add(opening);
				else
				{
					wop = new List<WallOpening>();
					wop.Add(opening);
					waitingPolys[surface.OwnerId] = wop;
				}
			}
		}

		//change the exterior surface polygon to its original polyb -- since pnew calls changed it (since it is nested shared)
		//ffor the Level class for exporting as PIF
		/// <summary>
		/// Where the imported building goes on the level, by the rule RoofImport.GetPositioningTransform
		/// uses for roof faces: polygons lying farther than RoofImport.PLACMENT_MAX_X from the origin
		/// (coordinates of the source file) are moved in XY to sit spacing right of what the level
		/// already holds, bottom edges level, or at the origin on an empty level; nearer ones keep
		/// their XY place. minZ (the negated lowest Z of the main entrance) is added to Z. Null
		/// when there are no polygons or nothing moves. Assumed, as no version holds it.
		/// </summary>
		private static Transform GetPositioningTransform(Level level, List<GeomD> polys, double minZ, double spacing)
		{
			BoundingCube polysBox = BoundingCube.Empty;
			foreach (GeomD poly in polys)
			{
				if (poly != null && poly.Count > 0)
					polysBox = polysBox + poly.GetBoundingCube();
			}
			if (level == null || polysBox.IsEmpty())
				return null;

			PointD offset = new PointD(0.0, 0.0, minZ);
			if (Math.Abs(polysBox.LoX) > RoofImport.PLACMENT_MAX_X || Math.Abs(polysBox.HiX) > RoofImport.PLACMENT_MAX_X ||
				Math.Abs(polysBox.LoY) > RoofImport.PLACMENT_MAX_X || Math.Abs(polysBox.HiY) > RoofImport.PLACMENT_MAX_X)
			{
				BoundingCube levelBox = BoundingCube.Empty;
				foreach (Base child in level.AllChildren())
				{
					BoundingCube childBox = child.GetBoundingCube();
					if (!childBox.IsEmpty())
						levelBox = levelBox + childBox;
				}
				PointD target = levelBox.IsEmpty()
					? PointD.Origin
					: new PointD(levelBox.HiX + spacing, levelBox.LoY, 0.0);
				// Example: level content ending at X 10000 and starting at Y 0, spacing 7620, and
				// polygons from X 2e6 and Y 3e6 give an offset of (17620 − 2e6, −3e6, minZ).
				offset = new PointD(target.X - polysBox.LoX, target.Y - polysBox.LoY, minZ);
			}
			if (offset.X == 0.0 && offset.Y == 0.0 && offset.Z == 0.0)
				return null;

			Transform transform = new Transform();
			transform.Translate(offset);
			return transform;
		}

		/// <summary>
		/// Collects the polygons of every roof wall found recursively under pLevel and merges
		/// colinear sides in each. It then builds exterior surfaces for them on the level with
		/// newLevelID, and returns early when pLevel does not find that level.
		/// </summary>
		public static void ConvertStandardRoofWallsToExteriorSurfaces(Level pLevel, SktID newLevelID)
		{
			Level newLevel = pLevel.GetByID<Level>(newLevelID);
			if (newLevel == null)
				return;

			Dictionary<SktID, Polygons> walls = new Dictionary<SktID, Polygons>();

			foreach (RoofWall wall in pLevel.AllRecursive<RoofWall>())
			{
				Polygons wallsPolys = new Polygons(wall.GetPolys());

				foreach (Polygon p in wallsPolys)
					p.CoalesceColinearSides();

				walls[wall.ID] = wallsPolys;
			}

			MakeExteriorSurfacesFromRoofWalls(newLevel, walls);
		}

		/// <summary>
		/// A throwaway Surface wraps each polygon so GetBottomPoints supplies the base line, while
		/// elevation and height come from the polygon's bounding box. The namespace starts empty,
		/// so names are made unique only among the surfaces created here.
		/// </summary>
		private static void MakeExteriorSurfacesFromRoofWalls(Level pNewLev, Dictionary<SktID, Polygons> walls)
		{
			Namespace ns = new Namespace();

			ExteriorSurfaces surfCreated = new ExteriorSurfaces();

			//fake surface for calculating bottom points

			foreach (KeyValuePair<SktID, Polygons> pair in walls)
			{
				if (pair.Value != null)
				{
					//go through roofwall.Polygon
					foreach (Polygon poly in pair.Value)
					{
						// only polygons with at least three points make a surface
						if (poly != null && poly.Count >= 3)
						{
							if (ExteriorSurface.CreateNewSurface(out ExteriorSurface newWall, pNewLev.Document))
							{
								Surface newSurface = new Surface();
								newSurface.Polygon = poly;

								newSurface.GetBottomPoints(out PointD bottomPoint1, out PointD bottomPoint2);

								BoundingCube bbox = poly.GetBoundingCube();

								double elev = bbox.Lo.Z;
								double height = bbox.Hi.Z - bbox.Lo.Z;

								newWall.Construct(bottomPoint1, bottomPoint2, elev, height, poly);

								string wallName = newWall.Name;
								ns.Uniquify(ref wallName);
								string code = Dimensioned.GetValidCodeFromName(pNewLev.Host, wallName, ns);

								ns.Add(code);
								newWall.Rename(wallName);
								newWall.ReCode(code);

								surfCreated.Add(newWall);
							}
						}
					}
				}
			}

			// Snap records are built in a second pass, after every surface from this call exists.
			foreach (ExteriorSurface es in surfCreated)
			{
				es.BuildSharedSnapRecordIDs();
			}
		}

		/// <summary>
		/// Returns the signed offset of the property's dominant line bearing from the nearest of 0,
		/// 90, 180 and 270. Only ridge, eave, rake and wall lines with positive horizontal length
		/// count. Bearings rounded to five decimals are grouped, a bearing and its opposite sharing
		/// one group. The group with the greatest total length wins, and the bearing of its longest
		/// line is used.
		/// </summary>
		private static double CalcOrthoRotation(ISketchXMLElement property)
		{
			ISketchXMLElement points = property.FindChildElement(RoofImport.TAG_POINTS);
			ISketchXMLElement lines = property.FindChildElement(RoofImport.TAG_LINES);

			var ptsDict = new Dictionary<string, PointD>();
			var lineDict = new Dictionary<string, List<PointD>>();

			if (points != null)
				ptsDict = ReadPoints(points);

			if (lines != null)
				lineDict = ReadLines(lines, ptsDict);

			var bearingCounts = new Dictionary<double, List<(double bearing, double distance)>>();

			//	sums the total length of the lines' horizontal components
			for (var line = lines?.FirstChild; line != null; line = line.NextSibling)
			{
				var type = line.GetAttributeValue(RoofImport.ATTR_TYPE);
				if (type == "RIDGE" || type == "EAVE" || type == "RAKE" || type == RoofImport.TAG_WALL)
				{
					var id = line.GetAttributeValue(RoofImport.ATTR_ID);

					if (lineDict.TryGetValue(id, out List<PointD> geom))
					{
						var pnt1 = geom[0];
						var pnt2 = geom[1];
						var dist = pnt1.Distance2D(pnt2);

						if (dist.LE(0))
							continue;

						var bearing = Angle.CalcBearing(pnt1, pnt2);
						var rounded = Math.Round(bearing, 5);

						// A new group is keyed by the opposite of its first bearing: a line of
						// bearing 30 opens group 210, and later lines of 30 or 210 both land in
						// it.
						if (!bearingCounts.ContainsKey(rounded))
						{
							var opBear = Angle.GetOppositeAngle(rounded);
							opBear = Math.Round(opBear, 5);

							if (bearingCounts.ContainsKey(opBear))
								bearingCounts[opBear].Add((bearing, dist));
							else
							{
								var temp = new List<(double b, double d)>();
								temp.Add((bearing, dist));
								bearingCounts[opBear] = temp;
							}
						}
						else
						{
							bearingCounts[rounded].Add((bearing, dist));
						}
					}
				}
			}

			double theBestBearing = 0;
			double maxBearingSum = 0;

			//	finds the bearing with the biggest sum
			foreach (var bearing in bearingCounts)
			{
				double totalSum = 0;
				double max = 0;
				double foundBearing = 0;

				foreach (var distBear in bearing.Value)
				{
					totalSum += distBear.distance;

					if (distBear.distance > max)
					{
						max = distBear.distance;
						foundBearing = distBear.bearing;
					}
				}

				// Strictly greater, so a tie keeps the group met first.
				if (totalSum > maxBearingSum)
				{
					maxBearingSum = totalSum;
					theBestBearing = foundBearing;
				}
			}

			// Example: best bearing 93 gives candidates 93, -87, 3 and -177, so 3 is returned.
			// With no counted lines, the bearing stays 0 and 0 is returned.
			var i = theBestBearing - 0;
			var j = theBestBearing - 180;
			var k = theBestBearing - 90;
			var l = theBestBearing - 270;

			var bestOubString = i;
			if (Math.Abs(j) < Math.Abs(bestOubString)) { bestOubString = j; }
			if (Math.Abs(k) < Math.Abs(bestOubString)) { bestOubString = k; }
			if (Math.Abs(l) < Math.Abs(bestOubString)) { bestOubString = l; }

			return bestOubString;
		}

		/// <summary>
		/// Rotates every parsable point by rotationRequired degrees about the XY centre of their
		/// bounding box and writes the result back into each point's data attribute with eight
		/// decimals. It then shifts every polygon orientation under propertyElem by the opposite
		/// angle. ReadPoints later reads the rotated text. Both walks stop at the first child that
		/// is not a point, and points that fail to parse keep their text.
		/// </summary>
		private static void OrthoRectify(ISketchXMLElement propertyElem, ISketchXMLElement pointsElem, double rotationRequired, Document sktDoc)
		{
			var pointList = new GeomD();

			var child = pointsElem.FirstChild;
			while (child != null && child.LocalName == RoofImport.TAG_POINT)
			{
				var pnt = ParsePoint(child, out string pointId);

				if (!pnt.IsError())
					pointList.AddPoint(pnt);

				child = child.NextSibling;
			}

			var center = pointList.GetBoundingCubeCenter();
			center = center.NoZ();

			var trans = new Transform();
			trans.TranslateXY(-center);
			trans.RotateXY(Angle.Turn.InDegrees(rotationRequired));
			trans.Translate(center);
			var mat = trans.Matrix;

			child = pointsElem.FirstChild;
			var isMetric = sktDoc.GetIsMetric();

			while (child != null && child.LocalName == RoofImport.TAG_POINT)
			{
				var pnt = ParsePoint(child, out _);
				if (!pnt.IsError())
				{
					pnt = mat.Transform(pnt);
					double x, y, z;

					// Dividing by 1524 reverses the scale that ParsePoint applies. Both branches
					// use that factor, since ParsePoint applies it regardless of units.
					if (!isMetric)
					{
						x = pnt.X / 1524.0;
						y = pnt.Y / 1524.0;
						z = pnt.Z / 1524.0;
					}
					else
					{
						x = pnt.X / 1524.0;
						y = pnt.Y / 1524.0;
						z = pnt.Z / 1524.0;
					}

					child.SetAttributeValue(RoofImport.ATTR_DATA, x.ToString("f8") + "," + y.ToString("f8") + "," + z.ToString("f8"));
				}

				child = child.NextSibling;
			}

			var bearingRotation = -rotationRequired;

			UpdatePolygonOrientations(propertyElem, bearingRotation);
		}

		//	just recursively searches for the polygon element
		private static void UpdatePolygonOrientations(ISketchXMLElement node, double bearingRotation)
		{
			while (node != null)
			{
				//	update the orientation
				if (node.LocalName == RoofImport.TAG_POLYGON)
				{
					if (double.TryParse(node.GetAttributeValue(RoofImport.ATTR_ORIENTATION), out double orientation))
					{
						orientation += bearingRotation;
						if (orientation > 360.0)
							orientation -= 360.0;
						else if (orientation < 0.0)
							orientation += 360.0;

						node.SetAttributeValue(RoofImport.ATTR_ORIENTATION, orientation.ToString("f1"));
					}
				}

				//	recurse first child
				UpdatePolygonOrientations(node.FirstChild, bearingRotation);

				node = node.NextSibling;
			}
		}

		/// <summary>
		/// Fills surfaceList and returns the north value, main structure ids and the image
		/// inspection flag, which is set when its attribute equals 1. With alignToGrid, points are
		/// rotated before being read, so every table and surface uses rotated coordinates.
		/// Structures are read before the top-level children, whose free-standing elements use the
		/// point, line and roof tables filled by then.
		/// </summary>
		private static void ReadProperty(ISketchXMLElement property, Document sktDoc, Dictionary<string, Surface> surfaceList,
			out double northVec, out List<string> mainStructureIds, out bool allowImageInspExtMode, bool alignToGrid)
		{
			allowImageInspExtMode = property.GetAttributeValue(RoofImport.ATTR_ALLOW_IMG_INSP_EXT_MODE) == "1";
			northVec = 0;

			ISketchXMLElement child = property.FirstChild;
			ISketchXMLElement points = property.FindChildElement(RoofImport.TAG_POINTS);
			ISketchXMLElement lines = property.FindChildElement(RoofImport.TAG_LINES);
			ISketchXMLElement structures = property.FindChildElement(RoofImport.TAG_STRUCTURES);

			var ptsDict = new Dictionary<string, PointD>();
			var lineDict = new Dictionary<string, List<PointD>>();
			var roofDict = new Dictionary<string, Roof>();

			double rotationRequired = 0;

			if (points != null)
			{
				if (alignToGrid)
				{
					rotationRequired = CalcOrthoRotation(property);

					// A zero rotation leaves the file untouched. child is the property's first
					// child, so orientations across the whole property are shifted.
					if (!rotationRequired.EQ(0))
						OrthoRectify(child, points, rotationRequired, sktDoc);
				}

				ptsDict = ReadPoints(points);
			}

			if (lines != null)
				lineDict = ReadLines(lines, ptsDict);

			mainStructureIds = new List<string>();

			if (structures != null)
				ReadStructures(structures, sktDoc, ptsDict, lineDict, surfaceList, roofDict, mainStructureIds);

			bool mainStruct = false;

			for (; child != null; child = child.NextSibling)
			{
				if (child.LocalName == RoofImport.TAG_LOCATION)
				{
					ReadLocation(child, sktDoc);
				}
				else if (child.LocalName == RoofImport.TAG_ELEMENTS)
				{
					ReadElements(child, sktDoc, true, ptsDict, lineDict, surfaceList, roofDict, out bool mainStructInner);
				}
				else if (child.LocalName == RoofImport.TAG_ATTRIBUTES)
				{
					// Read in the north vector
					string extraId = "";
					// The applied rotation is the negated alignment rotation, so north turns with
					// the rotated points; a main building id joins the structure ids.
					ReadAttributes(child, out northVec, out extraId, -rotationRequired);
					mainStruct = true;

					if (!string.IsNullOrEmpty(extraId))
						mainStructureIds.Add(extraId);
				}
				else if (child.LocalName == RoofImport.TAG_METADATA)
				{
					// Read in metadata attribute
					string customGroup = child.GetAttributeValue(RoofImport.ATTR_CUSTOMGROUPS);
					sktDoc.IsCustomReportGroupsDisabled = customGroup == "disabled";
				}
			}

			// Without an attributes child, north is the negated alignment rotation kept in range,
			// or 0 when nothing was rotated.
			if (!mainStruct)
				northVec = Angle.KeepInRange(-rotationRequired);

			RoofImport.ReadValbenixItemsFields(property, sktDoc);
		}

		//	Reads the structures: exterior walls and roof faces
		private static void ReadStructures(ISketchXMLElement structures, Document sktDoc, Dictionary<string, PointD> pointList, Dictionary<string, List<PointD>> lineList,
			Dictionary<string, Surface> surfaceList, Dictionary<string, Roof> roofList, List<string> mainStructureIds)
		{
			for (var structChild = structures.FirstChild; structChild != null; structChild = structChild.NextSibling)
			{
				if (structChild.LocalName == RoofImport.TAG_STRUCTURE)
				{
					for (var structClass = structChild.FirstChild; structClass != null; structClass = structClass.NextSibling)
					{
						// A structure whose exterior holds a main entrance element, directly or on
						// a wall, adds its id to mainStructureIds; roof children fill roofList.
						if (structClass.LocalName == RoofImport.TAG_EXTERIOR)
						{
							ReadExterior(structClass, sktDoc, pointList, lineList, surfaceList, out bool mainStructureInner);

							if (mainStructureInner)
							{
								string id = structChild.GetAttributeValue(RoofImport.ATTR_ID);
								if (id != null)
									mainStructureIds.Add(id);
							}
						}
						else if (structClass.LocalName == RoofImport.TAG_ROOF)
						{
							ReadRoof(structClass, lineList, roofList);
						}
					}
				}
			}
		}

		/// <summary>
		/// For each face under a faces child whose polygon has a path, builds a Roof from the
		/// comma-separated line ids and stores it under the face id. Faces without an id are
		/// dropped, a later face with the same id replaces the earlier one, and null arguments make
		/// it do nothing.
		/// </summary>
		private static void ReadRoof(ISketchXMLElement structureChild, Dictionary<string, List<PointD>> lineList, Dictionary<string, Roof> roofList)
		{
			if (structureChild is not null &&
				lineList is not null &&
				roofList is not null)
			{
				foreach (var faces in structureChild.ChildNodes.Where(x => x.LocalName == RoofImport.TAG_FACES))
				{
					foreach (var face in faces.ChildNodes)
					{
						var poly = face.GetFirstChildByName(RoofImport.TAG_POLYGON);

						if (poly is not null)
						{
							string roofLine = poly.GetAttributeValue(RoofImport.ATTR_PATH);

							if (roofLine is not null)
							{
								var lineIds = roofLine.Split(',');
								var iRoof = new Roof(CreatePolygon(lineIds, lineList), lineIds);
								var faceId = face.GetAttributeValue(RoofImport.ATTR_ID);

								if (faceId is not null)
								{
									roofList[faceId] = iRoof;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// It makes a polygon from a set of ids that represent its lines. This is ugly.. since it does not account for
		/// non-closed polygon when it is a hole or the id's are not in drawing order.
		/// </summary>
		/// <param name="lineIds"></param>
		/// <param name="lineList"></param>
		/// <returns></returns>
		private static Polygon CreatePolygon(IEnumerable<string> lineIds, Dictionary<string, List<PointD>> lineList)
		{
			//	we find the syncing edge of the first two lines, and we use that edge as the seed for the polygon order
			//	  NOTE: This doesn't account for polygons needing to be CW or CCW, currently has no order preference in the polygon
			//	  craft the polygon from the line list.
			List<PointD> testPointList = new List<PointD>();
			if (lineIds is not null && lineList is not null && lineIds.Count() > 1)
			{
				bool linesExist = lineList.ContainsKey(lineIds.ElementAt(0)) && lineList.ContainsKey(lineIds.ElementAt(1));
				if (linesExist)
				{
					List<PointD> line1 = lineList[lineIds.ElementAt(0)];
					List<PointD> line2 = lineList[lineIds.ElementAt(1)];
					// The seed is whichever end of the first line also belongs to the second.
					// Example: lines (A,B), (B,C), (C,A) seed B, then add C and A from the second
					// line on, giving B, C, A. Without a shared end, or without either of the
					// first two lines, the polygon is empty.
					if (line2.Contains(line1[0]))
					{
						testPointList.Add(line1[0]);
					}
					else if (line2.Contains(line1[1]))
					{
						testPointList.Add(line1[1]);
					}
					else
					{
						// Something went wrong in our logic.
						linesExist = false;
					}
					if (linesExist)
					{
						foreach (string line in lineIds.Skip(1))
						{
							if (lineList.ContainsKey(line))
							{
								foreach (PointD testPt in lineList[line])
								{
									if (!testPointList.Contains(testPt))
										testPointList.Add(testPt);
								}
							}
						}
					}
				}
			}

			return new Polygon(testPointList);
		}

		/// <summary>
		/// Reads only the first walls child of an exterior and reports whether any of its walls
		/// held a main entrance element; with no walls child the result is false.
		/// </summary>
		private static void ReadExterior(ISketchXMLElement exterior, Document sktDoc, Dictionary<string, PointD> pointList, Dictionary<string, List<PointD>> lineList,
			Dictionary<string, Surface> surfaceList, out bool isMainStructure)
		{
			ISketchXMLElement exteriorChildren = exterior.FirstChild;
			bool doneReadWalls = false;

			bool allMainStruct = false;

			while (exteriorChildren != null && !doneReadWalls)
			{
				if (exteriorChildren.LocalName == RoofImport.TAG_WALLS)
				{
					ReadWalls(exteriorChildren, sktDoc, pointList, lineList, surfaceList, out bool mainStructure);
					allMainStruct |= mainStructure;
					doneReadWalls = true;
				}

				exteriorChildren = exteriorChildren.NextSibling;
			}

			isMainStructure = allMainStruct;
		}

		/// <summary>
		/// Takes the north attribute's value, shifted by appliedRotation and kept in range, and the
		/// object reference of the mainBuildingCentroid attribute. An unparsable value counts as 0
		/// before the shift. With several north attributes the last wins. Without one the result is
		/// appliedRotation unchanged.
		/// </summary>
		private static void ReadAttributes(ISketchXMLElement attributes, out double northVec, out string mainBuildingID, double appliedRotation = 0.0)
		{
			ISketchXMLElement attOrMeta = attributes.FirstChild;
			northVec = 0.0;
			mainBuildingID = "";

			bool foundVec = false;

			while (attOrMeta != null)
			{
				if (attOrMeta.LocalName == RoofImport.TAG_ATTRIBUTE)
				{
					// Handle a particular attribute
					var name = attOrMeta.GetAttributeValue(RoofImport.ATTR_NAME);
					if (name == RoofImport.NORTH_VEC)
					{
						foundVec = true;
						double.TryParse(attOrMeta.GetAttributeValue(RoofImport.ATTR_VALUE), out northVec);
						northVec = Angle.KeepInRange(northVec + appliedRotation);
					}

					if (name == "mainBuildingCentroid")
						mainBuildingID = attOrMeta.GetAttributeValue(RoofImport.ATTR_OBJECT_REF);
				}

				attOrMeta = attOrMeta.NextSibling;
			}

			if (!foundVec)
				northVec = appliedRotation;
		}

		//	reads a location node, containing a lon-lat-elevation element, and a utm zone element
		private static void ReadLocation(ISketchXMLElement location, Document sktDoc)
		{
			var lonStr = location.GetAttributeValue("lon");
			var latStr = location.GetAttributeValue("lat");
			var elevStr = location.GetAttributeValue("elevation");
			var utmZoneStr = location.GetAttributeValue("utmZone");

			double.TryParse(lonStr, NumberStyles.Any, SktSysLang.CULTURE_INFO_ENGLISH_US, out double lon);
			double.TryParse(latStr, NumberStyles.Any, SktSysLang.CULTURE_INFO_ENGLISH_US, out double lat);
			double.TryParse(elevStr, NumberStyles.Any, SktSysLang.CULTURE_INFO_ENGLISH_US, out double elev);
			int.TryParse(utmZoneStr, NumberStyles.Any, SktSysLang.CULTURE_INFO_ENGLISH_US, out int utmZone);

			sktDoc.GeoLocation = new PointD(lon, lat, elev);
			sktDoc.UTMzone = utmZone;
		}

		/// <summary>
		/// Turns each wall child into a WALL surface, stopping at the first child that is not a
		/// wall. Material, code and additional data fall back to the walls element's values, with
		/// material defaulting to UNKNOWN. A wall reaches surfaceList only through its polygon,
		/// keyed by the polygon id or else the wall id. Only the first elements child and the first
		/// wall sections child are read, while every single element child is read.
		/// </summary>
		private static void ReadWalls(ISketchXMLElement walls, Document sktDoc, Dictionary<string, PointD> pointList, Dictionary<string, List<PointD>> lineList,
			Dictionary<string, Surface> surfaceList, out bool isMainStructure)
		{
			string material = walls.GetAttributeValue(RoofImport.ATTR_MATERIAL) ?? "UNKNOWN";
			string additionalData = walls.GetAttributeValue(RoofImport.ATTR_ADD_DATA) ?? "";
			string materialCode = walls.GetAttributeValue(RoofImport.ATTR_MATERIAL_CODE);

			ISketchXMLElement wall = walls.FirstChild;
			bool allMainStruct = false;

			while (wall != null && wall.LocalName == RoofImport.TAG_WALL)
			{
				Surface wallObj = new Surface();

				wallObj.Type = SurfaceType.WALL;
				wallObj.Material = wall.GetAttributeValue(RoofImport.ATTR_MATERIAL) ?? material;   //fall back to parent
				wallObj.MaterialCode = wall.GetAttributeValue(RoofImport.ATTR_MATERIAL_CODE) ?? materialCode;
				wallObj.AdditionalData = wall.GetAttributeValue(RoofImport.ATTR_ADD_DATA) ?? additionalData;
				wallObj.DisplayName = wall.GetAttributeValue(RoofImport.ATTR_DISPLAY_NAME);

				wallObj.OwnerId = wall.GetAttributeValue(RoofImport.ATTR_ID);

				ISketchXMLElement wallChild = wall.FirstChild;

				bool foundElements = false;
				bool foundWallSections = false;

				while (wallChild != null)
				{
					if (wallChild.LocalName == RoofImport.TAG_ELEMENTS && !foundElements)
					{
						foundElements = true;
						ReadElements(wallChild, sktDoc, false, pointList, lineList, surfaceList, null, out bool mainStructure);
						allMainStruct |= mainStructure;
					}
					else if (wallChild.LocalName == RoofImport.TAG_WALLSECITONS && !foundWallSections)
					{
						foundWallSections = true;
						ReadWallSections(wallChild, sktDoc, pointList, lineList, surfaceList);
					}
					else if (wallChild.LocalName == RoofImport.TAG_POLYGON)
					{
						ReadPolygon(wallChild, wallObj, lineList, surfaceList);
						// Texture point names are resolved in the same order as the UVs; an
						// unknown name gives the origin so indexes stay aligned.
						if (wallObj.TextureCoordVertNames != null)
						{
							List<PointD> pts = new List<PointD>();
							for (int i = 0; i < wallObj.TextureCoordVertNames.Count; i++)
							{
								string name = wallObj.TextureCoordVertNames[i];
								PointD pnt;
								if (pointList.TryGetValue(name, out pnt))
								{
									pts.Add(pnt);
								}
								else
								{
									pts.Add(PointD.Origin);
								}
							}
							wallObj.Verts = pts;
						}
					}
					else if (wallChild.LocalName == RoofImport.TAG_ELEMENT)
					{
						ReadElement(wallChild, sktDoc, false, pointList, lineList, surfaceList, null, out bool mainStructInner);
						allMainStruct |= mainStructInner;
					}
					else if (wallChild.LocalName == RoofImport.TAG_ELEVATION)
					{
						// Names the custom report group that InitWall puts the wall in.
						wallObj.CustomGroupName = wallChild.GetAttributeValue(RoofImport.ATTR_GROUP);
					}

					wallChild = wallChild.NextSibling;
				}

				wall = wall.NextSibling;
			}

			isMainStructure = allMainStruct;
		}

		/// <summary>
		/// Reads consecutive element children, stopping at the first other child, and reports
		/// whether any of them was a main entrance.
		/// </summary>
		private static void ReadElements(ISketchXMLElement elements, Document sktDoc, bool freeStanding, Dictionary<string, PointD> pointList, Dictionary<string, List<PointD>> lineList,
			Dictionary<string, Surface> surfaceList, Dictionary<string, Roof> roofList, out bool isMainStructure)
		{
			//	This could be a wall section poly, interiorpoly "holes", or a point ref surface
			ISketchXMLElement element = elements.FirstChild;
			bool allMainStruct = false;

			while (element != null && element.LocalName == RoofImport.TAG_ELEMENT)
			{
				ReadElement(element, sktDoc, freeStanding, pointList, lineList, surfaceList, roofList, out bool mainStructInner);
				allMainStruct |= mainStructInner;
				element = element.NextSibling;
			}

			isMainStructure = allMainStruct;
		}

		/// <summary>
		/// Builds a Surface from one element and adds it to surfaceList, directly or through
		/// ReadPolygon. Elements flagged import true, and elements without an id, are skipped. A
		/// type matching a SurfaceType sets it, with MAIN_ENTRANCE reported as main structure. An
		/// unknown type on a wall becomes OTHER with the type as material. Free-standing elements
		/// become reference points, lines, blocks or areas depending on the references they carry.
		/// </summary>
		private static void ReadElement(ISketchXMLElement element, Document sktDoc, bool freeStanding, Dictionary<string, PointD> pointList, Dictionary<string, List<PointD>> lineList,
			Dictionary<string, Surface> surfaceList, Dictionary<string, Roof> roofList, out bool isMainStructure)
		{
			isMainStructure = false;

			string import = element.GetAttributeValue(RoofImport.ATTR_IMPORT);
			if (import != null && import == "true")
				return;

			var surfaceObj = new Surface();

			string type = element.GetAttributeValue(RoofImport.ATTR_TYPE).ToUpper();

			// On a failed parse surfType holds WALL, the enum's first value, so the window branch
			// below is not taken.
			if (Enum.TryParse(type, out SurfaceType surfType))
			{
				if (surfType == SurfaceType.MAIN_ENTRANCE)
					isMainStructure = true;

				surfaceObj.Type = surfType;
			}
			else if (!freeStanding)
			{
				surfaceObj.Type = SurfaceType.OTHER;
				surfaceObj.Material = type;
			}

			//	we can't just cast it, since it's not 1:1
			surfaceObj.AdditionalData = element.GetAttributeValue(RoofImport.ATTR_ADD_DATA);

			surfaceObj.ElementType = type?.ToUpper();

			if (surfType == SurfaceType.WINDOW)
			{
				//I will also want to handle stuff like WIDTH
				string shape = element.GetAttributeValue(RoofImport.ATTR_SHAPE);

				WindowType windType;

				if (shape != null)
				{
					//	this is what we do through python, capitalize the strings for the enums' station
					shape = shape.ToUpper();
					//	then attempt to get the enum value related to the proto-enum string
					if (!Enum.TryParse(shape, out windType))
						windType = WindowType.RECTANGLE;
				}
				else
				{
					windType = WindowType.RECTANGLE;
				}

				surfaceObj.WindowStyle = windType;
			}

			// A missing or transparent color gives the sector surface fill color from the drawing
			// properties.
			string colString = element.GetAttributeValue(RoofImport.ATTR_COLOR);

			if (colString != null)
			{
				surfaceObj.Color = SysCore.ParseColor(colString);

				if (surfaceObj.Color == SysCore.STDCOLOR_TRANSPARENT)
					surfaceObj.Color = DrawProps.GetDrawProp(DrawingProps.SECTOR_SURFACE).FillColor;
			}
			else
			{
				surfaceObj.Color = DrawProps.GetDrawProp(DrawingProps.SECTOR_SURFACE).FillColor;
			}

			string hideLabel = element.GetAttributeValue(RoofImport.ATTR_HIDE_LABEL);
			if (hideLabel != null)
			{
				bool.TryParse(hideLabel, out bool hl);
				surfaceObj.HideLabel = hl;
			}

			string id = element.GetAttributeValue(RoofImport.ATTR_ID);
			string roofRef = element.GetAttributeValue(RoofImport.ATTR_OBJECT_REF);
			string lineRef = element.GetAttributeValue(RoofImport.ATTR_LINE_REF);

			if (id == null)
				return;

			// The owner is the object reference if present, else a non-empty line reference, else
			// the parent node's id.
			if (roofRef != null)
			{
				surfaceObj.OwnerId = roofRef;
			}
			else
			{
				string parentRoofRef = element.ParentNode.GetAttributeValue(RoofImport.ATTR_ID);

				if (!string.IsNullOrEmpty(lineRef))
					surfaceObj.OwnerId = lineRef;
				else
					surfaceObj.OwnerId = parentRoofRef;
			}

			bool complexSurface = true;

			//hole - no more than an attempt to be a path or roof wall in the python
			//roof wall - same thing

			//a structure attached to the level might have hole references with no parent structure attached, or ids that do
			//not exist in the file system when using piExport
			//if a building is attached to the external level, it will get a code and geometry...
			if (freeStanding)
			{
				string pointRef = element.GetAttributeValue(RoofImport.ATTR_POINT_REF);
				string refLineRef = element.GetAttributeValue(RoofImport.ATTR_LINE_REF);
				string refBlockHeight = element.GetAttributeValue(RoofImport.ATTR_REF_HEIGHT);
				string refAreaRoofRef = element.GetAttributeValue(RoofImport.ATTR_OBJECT_REF);
				string refPath = element.GetAttributeValue(RoofImport.ATTR_PATH);

				// A known point makes a one-point REF_POINT stored under the element id; an
				// unknown point leaves the surface out. In both cases no polygon child is read.
				if (pointRef != null)
				{
					if (pointList.TryGetValue(pointRef, out PointD pnt))
					{
						GeomD poly = new GeomD(1);
						poly[0] = pnt;

						surfaceObj.Polygon = poly;
						surfaceObj.Id = id;
						surfaceObj.Type = SurfaceType.REF_POINT;
						surfaceObj.Material = type;

						if (!surfaceList.ContainsKey(id))
							surfaceList.Add(id, surfaceObj);
					}

					complexSurface = false;
				}
				else if ((refLineRef != null || refAreaRoofRef != null) && refPath != null)
				{
					complexSurface = false;
					string[] pointIds = refPath.Split(',');

					if (pointIds.Length == 2
						&& pointList.TryGetValue(pointIds[0], out PointD pnt1)
						&& pointList.TryGetValue(pointIds[1], out PointD pnt2))
					{
						Polygon poly = new Polygon(2);

						// The comparison ignores case, as type was upper-cased. The offset is the
						// negated XY plane vector of the roof face whose line ids include the line
						// reference. Only its part perpendicular to the line is kept, normalized
						// and scaled to 1143, and both ends move by it.
						if (type != null && type.Equals("rainGutter", StringComparison.OrdinalIgnoreCase))
						{
							// Gutters sit outside the roof edge: offset the line away from the roof, perpendicular to the line
							PointD gutterDir = GetGutterOffsetDirection(refLineRef, roofList.Values);
							PointD lineVector = PointD.NormalizedVectorXY(pnt1, pnt2);

							gutterDir = PointD.ProjectAontoBPerp(gutterDir, lineVector).NormalizeXY();
							gutterDir *= 1143d;   // 9 inches

							pnt1 = pnt1 + gutterDir;
							pnt2 = pnt2 + gutterDir;
						}

						poly.AddPoint(pnt1);
						poly.AddPoint(pnt2);

						surfaceObj.Polygon = poly;
					}
					else
					{
						surfaceObj.Polygon = new Polygon();
					}

					surfaceObj.Id = id;
					surfaceObj.Type = SurfaceType.REF_LINE;
					surfaceObj.Material = type;

					if (!surfaceList.ContainsKey(id))
						surfaceList.Add(id, surfaceObj);
				}
				else if (refBlockHeight != null)
				{
					// Blocks and areas are not added here; they reach surfaceList through their
					// polygon children below, keyed by polygon id or element id. A height that
					// fails to parse gives 0.
					double.TryParse(refBlockHeight, out double height);
					surfaceObj.BlockHeight = height;

					surfaceObj.Type = SurfaceType.REF_BLOCK;
					surfaceObj.Material = type;
				}
				else
				{
					surfaceObj.Type = SurfaceType.REF_AREA;
					surfaceObj.Material = type;
				}
			}

			if (complexSurface)
			{
				for (ISketchXMLElement child = element.FirstChild; child != null; child = child.NextSibling)
				{
					if (child.LocalName == RoofImport.TAG_POLYGON)
						ReadPolygon(child, surfaceObj, lineList, surfaceList);
				}
			}

			// Code and display name are set only when present, and PIType copies whatever material
			// the surface ended up with.
			string material = element.GetAttributeValue(RoofImport.ATTR_MATERIAL_CODE);
			string displayName = element.GetAttributeValue(RoofImport.ATTR_DISPLAY_NAME);

			if (material != null)
				surfaceObj.MaterialCode = material;
			if (displayName != null)
				surfaceObj.DisplayName = displayName;

			surfaceObj.PIType = surfaceObj.Material;
			surfaceObj.AdditionalData = element.GetAttributeValue(RoofImport.ATTR_ADD_DATA);
		}

		/// <summary>
		/// Reads consecutive wall section children, stopping at the first other child.
		/// </summary>
		private static void ReadWallSections(ISketchXMLElement sections, Document sktDoc, Dictionary<string, PointD> pointList,
			Dictionary<string, List<PointD>> lineList, Dictionary<string, Surface> surfaceList)
		{
			ISketchXMLElement section = sections.FirstChild;

			while (section != null && section.LocalName == RoofImport.TAG_WALLSECITON)
			{
				ReadWallSection(section, sktDoc, pointList, lineList, surfaceList);
				section = section.NextSibling;
			}
		}

		/// <summary>
		/// Builds a WALLSECTION surface owned by the wall in its object reference; sections flagged
		/// import true, or lacking an id or reference, are skipped. The surface reaches surfaceList
		/// only through its polygon children. The material assigned at the end changes the stored
		/// object, replacing any material the polygon set.
		/// </summary>
		private static void ReadWallSection(ISketchXMLElement section, Document sktDoc, Dictionary<string, PointD> pointList, Dictionary<string, List<PointD>> lineList,
			Dictionary<string, Surface> surfaceList)
		{
			string import = section.GetAttributeValue(RoofImport.ATTR_IMPORT);
			if (import != null && import == "true")
				return;

			var surfaceObj = new Surface();
			surfaceObj.AdditionalData = section.GetAttributeValue(RoofImport.ATTR_ADD_DATA);
			surfaceObj.ElementType = "MATERIAL";
			surfaceObj.Type = SurfaceType.WALLSECTION;

			if (section.GetAttributeValue(RoofImport.ATTR_ID) == null)
				return;

			string wallId = section.GetAttributeValue(RoofImport.ATTR_OBJECT_REF);
			if (wallId != null)
			{
				surfaceObj.OwnerId = wallId;
			}
			else
			{
				return;
			}

			for (ISketchXMLElement child = section.FirstChild; child != null; child = child.NextSibling)
			{
				if (child.LocalName == RoofImport.TAG_POLYGON)
					ReadPolygon(child, surfaceObj, lineList, surfaceList);
			}

			string material = section.GetAttributeValue(RoofImport.ATTR_MATERIAL_CODE);
			string displayName = section.GetAttributeValue(RoofImport.ATTR_DISPLAY_NAME);

			if (material != null)
				surfaceObj.MaterialCode = material;
			if (displayName != null)
				surfaceObj.DisplayName = displayName;

			surfaceObj.AdditionalData = section.GetAttributeValue(RoofImport.ATTR_ADD_DATA);
			surfaceObj.Material = section.GetAttributeValue(RoofImport.ATTR_MATERIAL);
		}

		//	we do this front loaded to avoid rendundant calculation each gutter that uses the same roof line
		private static PointD GetGutterOffsetDirection(string lRef, ICollection<Roof> roofList)
		{
			foreach (var roofPair in roofList)
			{
				if (roofPair.LineIDs.Contains(lRef))
				{
					var planeEq = roofPair.Polygon.CalcPlaneEquation();
					return -planeEq.GetVectorXY();
				}
			}
			return PointD.Origin;
		}

		/// <summary>
		/// Maps point ids to parsed points. A point that fails to parse is skipped, a repeated id
		/// keeps the first point, and reading stops at the first child that is not a point.
		/// </summary>
		private static Dictionary<string, PointD> ReadPoints(ISketchXMLElement points)
		{
			Dictionary<string, PointD> dict = new Dictionary<string, PointD>();
			ISketchXMLElement point = points.FirstChild;

			while (point != null && point.LocalName == RoofImport.TAG_POINT)
			{
				PointD pnt = ParsePoint(point, out string pointId);

				if (!pnt.IsError() && !dict.ContainsKey(pointId))
					dict.Add(pointId, pnt);

				point = point.NextSibling;
			}

			return dict;
		}

		/// <summary>
		/// Returns PointD.Error unless the point has an id and a data attribute of exactly three
		/// comma-separated numbers. Each coordinate is multiplied by 1524, so data 1,2,0.5 gives
		/// (1524, 3048, 762).
		/// </summary>
		private static PointD ParsePoint(ISketchXMLElement pointTag, out string id)
		{
			id = pointTag.GetAttributeValue(RoofImport.ATTR_ID);

			var dataString = pointTag.GetAttributeValue(RoofImport.ATTR_DATA);
			if (dataString != null && id != null)
			{
				var values = dataString.Split(',');

				if (values.Length == 3
					&& SktConvert.StringToDouble(values[0], out double PPX)
					&& SktConvert.StringToDouble(values[1], out double PPY)
					&& SktConvert.StringToDouble(values[2], out double PPZ))
				{
					return new PointD(PPX * 1524d, PPY * 1524d, PPZ * 1524d);
				}
			}

			return PointD.Error;
		}

		/// <summary>
		/// Maps line ids to their two end points, taken from a path of exactly two known point ids.
		/// Other lines are skipped, a repeated id keeps the first, and reading stops at the first
		/// child that is not a line.
		/// </summary>
		private static Dictionary<string, List<PointD>> ReadLines(ISketchXMLElement lines, Dictionary<string, PointD> pointList)
		{
			Dictionary<string, List<PointD>> dict = new Dictionary<string, List<PointD>>();

			ISketchXMLElement line = lines.FirstChild;

			while (line != null && line.LocalName == RoofImport.TAG_LINE)
			{
				var lineId = line.GetAttributeValue(RoofImport.ATTR_ID);
				var dataString = line.GetAttributeValue(RoofImport.ATTR_PATH);

				var pointIds = dataString.Split(',');

				if (pointIds.Length == 2
					&& lineId != null
					&& pointList.TryGetValue(pointIds[0], out PointD pnt1)
					&& pointList.TryGetValue(pointIds[1], out PointD pnt2))
				{
					List<PointD> twoPnt = new List<PointD>();
					twoPnt.Add(pnt1);
					twoPnt.Add(pnt2);

					if (!dict.ContainsKey(lineId))
						dict.Add(lineId, twoPnt);
				}

				line = line.NextSibling;
			}

			return dict;
		}

		/// <summary>
		/// Fills polyShape's polygon from a comma-separated path of line ids and adds polyShape to
		/// surfaceList under the polygon id, or else its parent's id. It then copies material,
		/// texture and orientation attributes onto it. Each hole polygon becomes a separate HOLE
		/// surface with its parent's owner, read by this same method.
		/// </summary>
		private static void ReadPolygon(ISketchXMLElement poly, Surface polyShape, Dictionary<string, List<PointD>> lineList, Dictionary<string, Surface> surfaceList)
		{
			if (polyShape == null)
				return;

			for (ISketchXMLElement child = poly.FirstChild; child != null; child = child.NextSibling)
			{
				if (child.LocalName == RoofImport.TAG_HOLES)
				{
					for (var hole = child.FirstChild; hole != null && hole.LocalName == RoofImport.TAG_POLYGON; hole = hole.NextSibling)
					{
						var subPoly = new Surface();
						subPoly.Type = SurfaceType.HOLE;
						subPoly.OwnerId = polyShape.OwnerId;

						//	read the polygon
						ReadPolygon(hole, subPoly, lineList, surfaceList);
					}
				}
			}

			var polyId = poly.GetAttributeValue(RoofImport.ATTR_ID);

			if (polyId == null)
				polyId = poly.ParentNode.GetAttributeValue(RoofImport.ATTR_ID);

			var path = poly.GetAttributeValue(RoofImport.ATTR_PATH);
			var lineIds = path.Split(new char[] { ',' });

			if (lineIds.Length != 0 && polyId != null)
			{
				List<PointD> addedPoints = new List<PointD>();

				polyShape.Id = polyId;

				//first two points consider looping polygon
				if (lineList.TryGetValue(lineIds[0], out List<PointD> line) && lineList.TryGetValue(lineIds[1], out List<PointD> neighbor))
				{
					if (line[0] == neighbor[0] || line[0] == neighbor[1])
					{
						//....Valbenix does this because the pitch planes widen going outwards... (rotate the plane back...), pretty clever
						addedPoints.Add(line[1]);
						addedPoints.Add(line[0]);
					}
					else
					{
						addedPoints.Add(line[0]);
						addedPoints.Add(line[1]);
					}
				}

				for (int lineNum = 1; lineNum < lineIds.Length - 1; lineNum++)
				{
					if (lineList.TryGetValue(lineIds[lineNum], out line))
					{
						// A middle line sharing no end with the last point added is skipped.
						if (addedPoints.Last() == line[0])
						{
							addedPoints.Add(line[1]);
						}
						else if (addedPoints.Last() == line[1])
						{
							addedPoints.Add(line[0]);
						}
					}
				}

				GeomD polygon = new GeomD(addedPoints.Count);
				polyShape.Polygon = polygon;

				for (int i = 0; i < addedPoints.Count; i++)
					polygon[i] = addedPoints[i];

				// A repeated id keeps the surface stored first; the attributes below are still
				// applied to polyShape.
				if (!surfaceList.ContainsKey(polyId))
					surfaceList.Add(polyId, polyShape);
			}

			var material = poly.GetAttributeValue(RoofImport.ATTR_MATERIAL);
			var additionalData = poly.GetAttributeValue(RoofImport.ATTR_ADD_DATA);
			var materialCode = poly.GetAttributeValue(RoofImport.ATTR_MATERIAL_CODE);
			var displayName = poly.GetAttributeValue(RoofImport.ATTR_DISPLAY_NAME);

			if (material != null)
				polyShape.Material = material;
			if (materialCode != null)
				polyShape.MaterialCode = materialCode;
			if (additionalData != null)
				polyShape.AdditionalData = additionalData;
			if (displayName != null)
				polyShape.DisplayName = displayName;

			//Texturing....
			var textureImage = poly.GetAttributeValue("image");
			if (!string.IsNullOrEmpty(textureImage))
				polyShape.TextureImageId = textureImage;

			var mapping = poly.GetAttributeValue("map");
			if (!string.IsNullOrEmpty(mapping))
			{
				//mapping example:  vert, float, float = UV for the vert, see LabelAndMats.cs for use
				//v3,0.329237,0.356299,v2,0.673423,0.35235,v1,0.67335,0.309338,v0,0.32725,0.312934

				var strVals = mapping.Split(',');
				// Values come in groups of vertex name, U and V, and leftovers after the last full
				// group are ignored. The example above yields four entries, v3 first.
				var count = strVals.Length / 3;

				if (count > 0)
				{
					List<string> vertNames = new List<string>();
					List<PointD> uvs = new List<PointD>();
					for (int i = 0; i < count; i++)
					{
						int baseIndex = i * 3;

						String vertName = strVals[baseIndex];
						String uStr = strVals[baseIndex + 1];
						String vStr = strVals[baseIndex + 2];

						// Parsing is pinned to en-US, as in ReadLocation.
						double uVal = double.Parse(uStr, NumberStyles.Any, SktSysLang.CULTURE_INFO_ENGLISH_US);
						double vVal = double.Parse(vStr, NumberStyles.Any, SktSysLang.CULTURE_INFO_ENGLISH_US);
						var uv = new PointD(uVal, vVal, 0);
						vertNames.Add(vertName);
						uvs.Add(uv);
					}
					polyShape.TextureCoordVertNames = vertNames;
					polyShape.TextureCoordUV = uvs;
				}
			}

			var orientation = poly.GetAttributeValue(RoofImport.ATTR_ORIENTATION);

			// Kept only when present and parsable; InitWall stores 90 minus this value.
			if (!string.IsNullOrEmpty(orientation) && double.TryParse(orientation, out double orientationVal))
			{
				polyShape.Orientation = orientationVal;
			}
		}
	}
}
