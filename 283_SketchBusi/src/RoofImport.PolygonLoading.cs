/*
 * Reads roof geometry from a sketch XML roof element and turns it into import objects and sketch
 * entities. GetPoints scales point coordinates, GetLines joins pairs of those points into named
 * segments, and LoadPolygon chains segment names from a path attribute into ordered clockwise
 * polygons with holes and texture maps. GetFaces and GetObstructions build face and obstruction
 * polygons from those, and GetFaces links faces that share lines. InitObstructionFromPoly builds a
 * sector with vertices and walls on a level, and ProcessPolygonContainer sorts polygon sides into
 * shared, typed line containers. Points must be loaded before lines, and lines before polygons,
 * because each step looks up names in the previous step's dictionary; LoadPolygon also records
 * each polygon on its segments, and GetLineTotals reads that record.
 */
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Utils;
using Sketch.Data.Res.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Sketch.Busi
{
   public static partial class RoofImport
   {
      /// <summary>
      /// Turns each side of one face polygon, and then of its holes, into a LineContainer that is
      /// shared through lineContainers, so a side met again from a neighbouring polygon reuses the
      /// same container. The caller's lineIndex counter runs across every call and keeps line ids
      /// unique.
      /// </summary>
      private static void ProcessPolygonContainer(StdRoof2s roofs, FaceContainer faceContainer, PolygonContainer polygonContainer, List<PointContainer> pointContainers,
         List<LineContainer> lineContainers, ref int lineIndex, double epsilon)
      {
         // Side Z values are projected onto the face plane before the sides are read, so the flat
         // test below compares heights on the face itself.
         Polygon polygon = GetExportPolygon(roofs, pointContainers, faceContainer.Face.eq, polygonContainer.Polygon, epsilon);
         polygon.ProjectZToPlane(faceContainer.Face.eq);

         for (int sub = 0; sub < polygon.Count; sub++)
         {
            polygon.GetSide(sub, out PointD p0, out PointD p1);
            PointContainer p0Container = FindPoint(pointContainers, p0, epsilon, true);
            PointContainer p1Container = FindPoint(pointContainers, p1, epsilon, true);
            // When both ends of a side resolve to the same point container within epsilon, the
            // side has no length and no line is made for it.
            if (p0Container.id != p1Container.id)
            {
               // These aren't complete pointers at this time...we need to fill in the appropriate info...
               LineContainer lineContainer = FindLine(lineContainers, p0Container, p1Container, 0.01);
               // A new side gets an id, a type and links on both ends. A side that is already
               // known only gains a link to this polygon.
               if (lineContainer == null)
               { // less this line has already encountered...
                  LineSeg iline = new LineSeg(p0, p1);
                  // A side counts as flat when its ends' Z values agree within 6.0 model units;
                  // this decides the subtype in each case below.
                  bool flat = SktMathExt.EQ(p0.Z, p1.Z, 6.0);
                  lineContainer = new LineContainer();
                  // The id uses the counter before it is incremented. For example, with lineIndex
                  // at 5 the id is "L5" and the counter moves on to 6.
                  lineContainer.id = "L" + (lineIndex++);
                  lineContainer.Line = iline;


                  int aligned = 0;
                  // The first roof that returns a nonzero type decides the line type. Every call
                  // writes the overhang, so the overhang comes from the last roof that was tried.
                  foreach (StdRoof2 roof in (List<StdRoof2>)roofs)
                  {
                     aligned = roof.GetLineType(iline, faceContainer.Face.eq, out lineContainer.overhang);
                     if (aligned != 0)
                        break;
                  }

                  // The codes map as 1 ridge, 2 valley, 3 flashing edge and 4 eave or rake edge. A
                  // code of 0, which means no roof matched, or any other value leaves both type
                  // and subtype empty.
                  switch (aligned)
                  {
                     case (1):   // ridge
                        {
                           lineContainer.type = "RIDGE";
                           lineContainer.subtype = flat ? "FLAT" : "HIP";

                           break;
                        }
                     case (2):   // valley
                        {
                           lineContainer.type = "VALLEY";
                           lineContainer.subtype = "";
                           break;
                        }
                     case (3):   // flashing
                        {
                           lineContainer.type = "EDGE";
                           lineContainer.subtype = (flat ? "FLASH" : "STEPFLASH");
                           break;
                        }
                     case (4):   // edge-eave, or -rake
                        {
                           lineContainer.type = "EDGE";
                           lineContainer.subtype = (flat ? "EAVE" : "RAKE");
                           break;
                        }
                     default:   // no line type
                        {
                           lineContainer.type = "";
                           lineContainer.subtype = "";
                           break;
                        }
                  }


                  // The links run both ways, from point to line id and from line to point
                  // containers, so either side can be reached from the other.
                  p0Container.LineIDs.Add(lineContainer.id);
                  p1Container.LineIDs.Add(lineContainer.id);

                  lineContainer.points.Add(p0Container);
                  lineContainer.points.Add(p1Container);
                  lineContainers.Add(lineContainer);
                  polygonContainer.lines.Add(lineContainer);
                  lineContainer.polys.Add(polygonContainer);
               }
               else
               {
                  // The point containers already hold this line's id from when it was created, so
                  // only the polygon link is added here.
                  polygonContainer.lines.Add(lineContainer);
                  lineContainer.polys.Add(polygonContainer);
               }
            }
         }

         // Holes use the same face plane, the same lists and the same counter, so a hole side that
         // lies on an existing line reuses that line.
         foreach (PolygonContainer subPolygon in polygonContainer.holes)
         {
            ProcessPolygonContainer(roofs, faceContainer, subPolygon, pointContainers, lineContainers, ref lineIndex, epsilon);
         }
      }

      /// <summary>
      /// Collects the polygons of every element whose type attribute equals OBSTRUCTIONTYPE and
      /// gives each polygon that element's type and color. When no such element exists, the
      /// returned list is empty.
      /// </summary>
      private static List<RIPolygon> GetObstructions(ISketchXMLElement roofElem, Dictionary<string, RILineSeg> allLines)
      {
         List<RIPolygon> foundPolys = new List<RIPolygon>();
         ISketchXMLElement elements = roofElem.GetFirstChildByName(TAG_ELEMENTS);
         if (elements != null)
         {
            for (ISketchXMLElement element = elements.GetFirstChildByName(TAG_ELEMENT);
                 element != null;
                 element = element.NextSibling)
            {
               string type = element.GetAttributeValue(ATTR_TYPE);

               if (!string.IsNullOrWhiteSpace(type) && type == OBSTRUCTIONTYPE)
               {
                  // Get the color for this element. If we don't have one, use the default.
                  int color;
                  string colorAttr = element.GetAttributeValue(ATTR_COLOR);
                  if (colorAttr != null)
                  {
                     color = SysCore.ParseColor(colorAttr);
                     // A transparent color and a missing color attribute both fall back to the
                     // same opaque gray, so obstructions stay visible.
                     if (color == SysCore.STDCOLOR_TRANSPARENT)
                     {
                        color = Color.GetColorFromArgb(255, 182, 182, 182);
                     }
                  }
                  else
                  {
                     color = Color.GetColorFromArgb(255, 182, 182, 182);
                  }

                  // get each child polygon element
                  for (ISketchXMLElement child = element.GetFirstChildByName(TAG_POLYGON);
                     child != null;
                     child = child.NextSibling)
                  {
                     // The loop starts at the first polygon child but walks every later sibling,
                     // so this check skips siblings with other tags.
                     if (child.LocalName == TAG_POLYGON)
                     {
                        string path = child.GetAttributeValue(ATTR_PATH);

                        RIPolygon poly = LoadPolygon(child, allLines, path);
                        // Polygons with fewer than three points cannot enclose an area and are
                        // dropped.
                        if (poly.Count >= 3)
                        {
                           poly.Type = type;
                           poly.Color = color;
                           foundPolys.Add(poly);
                        }
                     }
                  }
               }
            }
         }
         return foundPolys;
      }

      /// <summary>
      /// Builds a Sector on the level from an obstruction polygon. It adds one floor vertex per
      /// polygon point and one wall per edge, gives the sector a unique code and name, and sets its
      /// slope, base height and group number. A positive height makes the sector a reference object
      /// of that height.
      /// </summary>
      private static void InitObstructionFromPoly(Document doc, RIPolygon poly, Level pNewLevel, Namespace ns, double height)
      {
         Polygon ply = poly;
         // The polygon is put into clockwise order in XY before any vertex is built, so both the
         // vertices and the walls follow that order.
         if (ply.IsCCWXY()) ply.Reverse(); // Need them CW.
         int color = poly.Color;

         Sector pGable = pNewLevel.AddChildObject<Sector>();
         pGable.InitializeFromUserPrefs(doc, false);

         pGable.ShowLabel = false;
         pGable.PiType = poly.Type;
         pGable.SetRefAreaColor(color);

         double floorElev = pNewLevel.FloorElev;

         // Usually, I think, we're dealing with obstructions. Otherwise we ARE dealing with gable shapes which we're going to have to change the way
         // we import anyway.
         int len = Namespace.Validator.MaxLength - 3;
         // The type name is cut to at most MaxLength - 3 characters, and "1" is appended as a seed
         // for the uniqueness suffix.
         string gableName = poly.Type;
         string bname = gableName;
         while (gableName.Length > len)
         {
            gableName = gableName.Substring(0, gableName.Length - 1);
         }
         gableName += "1";
         string gableCode = gableName;
         // The namespace may replace the code with a unique one. The code is then added to ns, so
         // later sectors and walls in the same namespace do not reuse it.
         gableCode = Dimensioned.GetValidCodeFromName(pNewLevel.Host, gableCode, ns);
         ns.Add(gableCode);
         pGable.Code = gableCode;
         // The suffix is read from the position of the appended "1", so the code must keep the cut
         // prefix. For example, with type "Chimney" the seed is "Chimney1". A returned code
         // "Chimney3" gives the suffix "3" and the name "Chimney3", and the name is rebuilt from
         // the full, uncut type.
         string code = gableCode.Substring(gableName.Length - 1);
         gableName = bname + code;
         pGable.Name = gableName;

         double elevate = 0;

         Polygon gpoly = new Polygon(ply);
         // The first point's Z becomes the sector's top elevation, and every point of the copy is
         // set to it.
         PointD pgreq = gpoly.P1;
         gpoly.DeflateXY(elevate * 0.5);
         gpoly.SetZs(pgreq.Z);

         // The base height is the distance from the level's floor up to that first point.
         double gHeight = pgreq.Z - floorElev;

         int count = ply.Count;

         // The slope is taken from the original polygon, not from the flattened copy, so a sloped
         // obstruction keeps its pitch.
         PlaneEq eq = ply.CalcPlaneEquation(false);
         if (!eq.IsFlat)
         {
            pGable.SetSlope(eq.GetSlopeInches(), eq.GetVectorXY());
         }

         LevelVerts verts = new LevelVerts();
         Polygon interiorPoly = new Polygon();
         // The vertices sit at floor elevation. The interior polygon uses floorElev + gHeight,
         // which equals the first point's Z, so it lies flat at the top.
         for (int i = 0; i < count; i++)
         {
            LevelVertex pVer0 = pNewLevel.AddChildObject<LevelVertex>();
            pVer0.InitializeFromUserPrefs(doc, false);
            Sys.PointD p = gpoly.GetPoint(i);
            Sys.PointD gp = p.SetZ(floorElev + gHeight);
            pVer0.Point = gp.SetZ(floorElev);
            verts.Add(pVer0);
            interiorPoly.AddPoint(gp);
         }

         pGable.SetInteriorPolygon(interiorPoly);

         // Now make walls from the verts.
         for (int i = 0; i < count; i++)
         {
            // Each edge joins vertex i to vertex (i + 1) % count, so the last wall closes the loop
            // back to vertex 0. For example, with 4 vertices the walls are 0-1, 1-2, 2-3 and 3-0.
            SectorWall pWall1 = pNewLevel.AddChildObject<SectorWall>();
            pWall1.InitializeFromUserPrefs(doc, false);

            pWall1.Bearing = false;
            pWall1.SetThickness(elevate, true);
            pWall1.SetRoomID(0, pGable.ID);
            InitSectorWall(pWall1, verts[i], verts[(i + 1) % count], doc, height);

            pWall1.ExtendExtSurfaceDown = false;
            string wallCode = pWall1.Code;
            // Wall codes are made unique against the same namespace as the sector code and then
            // registered, so each wall's code and name stay distinct.
            ns.Uniquify(ref wallCode);
            pWall1.Code = wallCode;
            pWall1.Name = wallCode;
            ns.Add(wallCode);
            pGable.AddWallID(pWall1.ID);
         }

         if (height > 0)
         {
            pGable.IsRefObject = true;


            // SetRefObjectDefaults can reset the name and code, so both are saved first and
            // restored after it.
            gableName = pGable.Name;
            gableCode = pGable.Code;
            pGable.SetRefObjectDefaults();
            pGable.Name = gableName;
            pGable.Code = gableCode;
            pGable.Height = height;
         }

         pGable.BaseHeight = gHeight;

         // The level is used as a Group here, to give the sector its containing group id and a
         // per-group abbreviation number.
         Group group = pNewLevel as Group;
         pGable.ContainGroupID = group.ID;
         int num = group.GetUniqueNumber(TypeID.Sector, pGable.ID);
         pGable.AbbrevNum = num;
      }

      /// <summary>
      /// Ties one wall to its two end vertices in both directions and sets its ends. It then raises
      /// the wall's center polygon from the first vertex's Z up by height.
      /// </summary>
      private static void InitSectorWall(SectorWall pWall, LevelVertex pVert0, LevelVertex pVert1, Document doc, double height)
      {
         pVert0.AddWallID(pWall.ID);
         pVert1.AddWallID(pWall.ID);
         pWall.SetVertexIDs(pVert0.ID, pVert1.ID);
         PointD pt = pVert0.Point;
         pWall.SetEnd(pVert0.ID, pt);
         pt = pVert1.Point;
         pWall.SetEnd(pVert1.ID, pt);

         // The wall is initialized from preferences only after its vertex ids and ends are set.
         pWall.InitializeFromUserPrefs(doc, false);
         GeomD wp = pWall.CenterPoly;
         wp.SetZs(pVert0.Z);
         // All Z values start at the first vertex's Z. Points at index 2 and 3 are then raised by
         // height, so a height of 0 leaves the polygon flat.
         wp.AddZToPoint(2, height);
         wp.AddZToPoint(3, height);
         pWall.SetTempDisplay(false);
      }

      /// <summary>
      /// Does the same as the full overload but does not build the name index.
      /// </summary>
      private static List<RIFace> GetFaces(Document sktDoc, ISketchXMLElement roofElem,
        Dictionary<string, RILineSeg> allLines, out bool hadTesselatedFaces)
      {
         return GetFaces(sktDoc, roofElem, allLines, out hadTesselatedFaces, null);
      }
      /// <summary>
      /// Builds one RIFace per face element, or several when a face holds more than one distinct
      /// polygon, and then links every pair of faces that share a line. When byname is given, it
      /// maps each face name to all the RIFaces made from that face. Face names must then be
      /// unique, because Dictionary.Add throws on a duplicate key.
      /// </summary>
      private static List<RIFace> GetFaces(Document sktDoc, ISketchXMLElement roofElem,
        Dictionary<string, RILineSeg> allLines, out bool hadTesselatedFaces,
        Dictionary<string, List<RIFace>> byname)
      {
         hadTesselatedFaces = false;
         List<RIFace> faces = new List<RIFace>();

         // The Faces node wraps the factory-specific material data.
         ISketchXMLElement facesElement = roofElem.GetFirstChildByName(TAG_FACES);
         if (facesElement == null)
         {
            return faces;
         }

         // These faces-level values are the defaults for each face. A missing attribute becomes an
         // empty string rather than null.
         string facesMaterial = facesElement.GetAttributeValue(ATTR_MATERIAL) ?? "";
         string facesMaterialCode = facesElement.GetAttributeValue(ATTR_MATERIAL_CODE) ?? "";
         string facesAdditionalData = facesElement.GetAttributeValue(ATTR_ADD_DATA) ?? "";

         for (ISketchXMLElement face = facesElement.GetFirstChildByName(TAG_FACE);
                   face != null;
                   face = face.NextSibling)
         {
            // save us from polygons with duplicate outline paths...need to eliminate.
            // Since the obstructions have no lines, we get duplicates where the
            // same outline specification is found in multiple faces.
            var face2 = new RIFace();
            face2.AllLines = allLines;
            face2.FaceId = face.GetAttributeValue(ATTR_ID);
            string tmp = face.GetAttributeValue(ATTR_DESIGNATOR);
            // A face with no designator is named by its id.
            if (string.IsNullOrEmpty(tmp))
            {
               tmp = face2.FaceId;
            }
            face2.Name = tmp;

            List<string> pathsFound = new List<string>();

            ISketchXMLElement firstPolygonElement = face.GetFirstChildByName(TAG_POLYGON);
            string areaAttr = firstPolygonElement?.GetAttributeValue(ATTR_AREA);
            // The area is parsed with the invariant culture, so "12.5" always reads as twelve and
            // a half. When the attribute is missing or does not parse, PrecalcArea keeps its
            // default.
            if (areaAttr != null && double.TryParse(areaAttr, NumberStyles.Any, CultureInfo.InvariantCulture, out double arearesult))
            {
               face2.PrecalcArea = arearesult;
            }

            // Per-product data comes from the faces node. Override the faces node material data if a polygon
            // has its own material information as well.
            face2.PIMaterial = face.GetAttributeValue(ATTR_MATERIAL) ?? facesMaterial;
            // An attribute on the face element overrides the faces-level default only when the
            // attribute is present. An empty attribute still overrides it.
            face2.PIItemCode = face.GetAttributeValue(ATTR_MATERIAL_CODE) ?? facesMaterialCode;
            face2.PIAdditionalData = face.GetAttributeValue(ATTR_ADD_DATA) ?? facesAdditionalData;

            RIPolygons polys = new RIPolygons();

            // Catch any holes.
            for (ISketchXMLElement polyNode = firstPolygonElement; polyNode != null; polyNode = polyNode.NextSibling)
            {
               if (polyNode.LocalName == TAG_POLYGON)
               {
                  var polygon = polyNode.GetAttributeValue(ATTR_PATH);
                  // Polygons are compared by their path string. A repeated outline within one face
                  // is loaded only once, so the same segments are not registered twice for that
                  // face.
                  if (pathsFound.Contains(polygon))
                  {
                     continue;
                  }
                  pathsFound.Add(polygon);

                  RIPolygon poly = LoadPolygon(polyNode, allLines, polygon);
                  if (poly.Count >= 3)
                  {
                     polys.Add(poly);
                  }
               }
            }
            // A face with no valid polygon is not added. A face with one polygon keeps that
            // polygon directly.
            if (polys.Count == 1)
            {
               face2.Poly.CopyFrom(polys[0]);
               faces.Add(face2);
               if (byname != null) byname.Add(face2.Name, new List<RIFace> { face2 });
            }
            else if (polys.Count > 0)
            { // There are more than 1...
              // Indicates that it's a tesselated surface (multiple polys).
              // Since for some frickin reason we cannot have more than one
              // polygon with the same TGRORoof parent, we have to convert it
              // into multiple RIFace objects.  We use the first one as
              // the real face object and then create multiple (two or
              // more) other new RIFaces identical to the original original one
              // except with its polygon member replaced with the new sub-
              // polygon. The original one gets added to the list last,
              // so then subsequent faces to it are connected via adjacency.
              hadTesselatedFaces = true;
               // CoalescePolys works on the first face object and returns any extra faces. The
               // first face is added ahead of the extras, and all of them are listed under the
               // same name.
               List<RIFace> others = face2.CoalescePolys(polys);
               faces.Add(face2);
               if (others != null && others.Count > 0)
               {
                  faces.AddRange(others);
               }

               if (byname != null)
               {
                  List<RIFace> lst = new List<RIFace>();
                  lst.Add(face2);
                  if (others != null && others.Count > 0)
                  {
                     lst.AddRange(others);
                  }
                  byname.Add(face2.Name, lst);
               }
            }
         }

         // Now setup the adjacency list within each face...
         int adjCount = 0;
         // Each pair is visited twice, once in each order. The IsAdjacentFace checks stop a face
         // from being listed twice as adjacent to the same neighbour.
         foreach (var face in faces)
         {
            foreach (RIFace face2 in faces)
            {
               if (face2 == face)
                  continue;
               // Find out if any lines are awligned.
               int awlCount = RoofImportJiggle.FindCommonLines(face.GetLines(), face2.GetLines()).Count;
               if (awlCount > 0)
               {
                  if (awlCount != 1)
                     ++adjCount;
                  // Register each with another...
                  if (!face.IsAdjacentFace(face2))
                     face.AdjacentFaces.Add(face2);
                  // Adjacency is recorded on both faces, so either face can find the other.
                  if (!face2.IsAdjacentFace(face))
                     face2.AdjacentFaces.Add(face);
               }
            }
         }
         return faces;
      }

      /// <summary>
      /// Sums segment lengths by type into separate totals and converts each total to feet at the
      /// end. Edge subtypes other than those listed below, and lines of any other type, are left
      /// out.
      /// </summary>
      private static void GetLineTotals(Dictionary<string, RILineSeg> lines, out double perim, out double flash,
        out double ridge, out double hip, out double valley, out double transRidge, out double transValley)
      {
         perim = 0.0;
         flash = 0.0;
         ridge = 0.0;
         hip = 0.0;
         valley = 0.0;
         transRidge = 0.0;
         transValley = 0.0;
         foreach (var g in lines)
         {
            RILineSeg line = g.Value;
            if (line != null)
            {
               if (line.LineType == RILineType.Edge)
               {
                  // An eave counts toward the perimeter only when fewer than two polygons use it.
                  // An eave shared by two polygons lies inside the roof. Rake, parapet and fascia
                  // edges always count.
                  if ((line.LineSubType == RILineSubType.Eave && line.Polys.Count < 2) || line.LineSubType ==
                      RILineSubType.Rake || line.LineSubType == RILineSubType.Parapet ||
                      line.LineSubType == RILineSubType.FasciaAgate)
                  {
                     perim += line.GetLength();
                  }
                  else if (line.LineSubType == RILineSubType.Flash || line.LineSubType ==
                      RILineSubType.StepFlash)
                  {
                     flash += line.GetLength();
                  }
               } // ridge...
               else if (line.LineType == RILineType.Ridge)
               {
                  // There are 1524 units per foot, or 127 per inch, so 6 * 127 = 762 units is a
                  // tolerance of 6 inches. A ridge-type eave whose ends differ by less than that
                  // counts as ridge; otherwise it counts as hip.
                  if ((line.LineSubType == RILineSubType.Eave && line.P0.Z.EQ(line.P1.Z, 6 * 127.0)) || line.LineSubType == RILineSubType.Step)
                  {
                     ridge += line.GetLength();
                  }
                  else if (line.LineSubType == RILineSubType.Eave || line.LineSubType == RILineSubType.Hip)
                  {
                     hip += line.GetLength();
                  }
                  else if (line.LineSubType == RILineSubType.Transition)
                  {
                     // In portal mode, transition ridges and valleys are merged into the ridge and
                     // valley totals. Otherwise they are reported on their own.
                     if (SysCore.IsPortalMode)
                     {
                        ridge += line.GetLength();
                     }
                     else
                     {
                        transRidge += line.GetLength();
                     }
                  }
               } // valleys...
               else if (line.LineType == RILineType.Valley)
               {
                  if (line.LineSubType == RILineSubType.Transition)
                  {
                     if (SysCore.IsPortalMode)
                     {
                        valley += line.GetLength();
                     }
                     else
                     {
                        transValley += line.GetLength();
                     }
                  }
                  else
                  {
                     valley += line.GetLength();
                  }
               }
            }
         }
         // For example, a segment of 3048 units adds 2.0 feet to its total.
         const double unitsPerFoot = 1524.0;
         perim /= unitsPerFoot;
         flash /= unitsPerFoot;
         ridge /= unitsPerFoot;
         hip /= unitsPerFoot;
         valley /= unitsPerFoot;
         transRidge /= unitsPerFoot;
         transValley /= unitsPerFoot;
      }

      /// <summary>
      /// Reads one RIPrimData per child of the primitives element. Each holds a shape kind, an id,
      /// and the face and end names split from their comma lists.
      /// </summary>
      private static List<RIPrimData> GetPrimitiveData(ISketchXMLElement roofElem)
      {
         List<RIPrimData> primData = new List<RIPrimData>();

         ISketchXMLElement primitivesElement = roofElem.GetFirstChildByName(TAG_PRIMITIVES);
         if (primitivesElement == null)
         {
            return primData;
         }

         for (ISketchXMLElement primNode = primitivesElement.FirstChild;
               primNode != null;
               primNode = primNode.NextSibling)
         {
            string name = primNode.Name;
            RIPrimData newData = new RIPrimData();
            // A child whose element name matches none of the cases keeps the default PrimType but
            // is still added to the list.
            switch (name)
            {
               case (SHED):
                  {
                     newData.PrimType = PrimTypeEnum.Shed;
                     break;
                  }
               case (GABLE):
                  {
                     newData.PrimType = PrimTypeEnum.Gable;
                     break;
                  }
               case (HIP):
                  {
                     newData.PrimType = PrimTypeEnum.Hip;
                     break;
                  }
               case (DUTCH):
                  {
                     newData.PrimType = PrimTypeEnum.Dutch;
                     break;
                  }
               case (GAMBREL):
                  {
                     newData.PrimType = PrimTypeEnum.Gambrel;
                     break;
                  }
               case (BARREL):
                  {
                     newData.PrimType = PrimTypeEnum.Barrel;
                     break;
                  }
               case (TURRET):
                  {
                     newData.PrimType = PrimTypeEnum.Turret;
                     break;
                  }
               case (CORNICE_STRIP):
                  {
                     newData.PrimType = PrimTypeEnum.CorniceStrip;
                     break;
                  }
               case (CORNICE_END):
                  {
                     newData.PrimType = PrimTypeEnum.CorniceEnd;
                     break;
                  }
               default:
                  {
                     break;
                  }
            }
            newData.Name = primNode.GetAttributeValue(ATTR_ID);

            string attr = primNode.GetAttributeValue(ATTR_FACES);
            if (attr != null)
            {
               // The lists are split on commas with no trimming, so "a, b" yields "a" and " b".
               newData.Faces.AddRange(attr.Split(','));
            }

            attr = primNode.GetAttributeValue(ATTR_ENDS);
            if (attr != null)
            {
               newData.Ends.AddRange(attr.Split(','));
            }

            primData.Add(newData);

         }

         return primData;
      }

      /// <summary>
      /// Builds a polygon by walking the segment names in polyAsStr and adding each segment's far
      /// endpoint along with its point name. It registers the polygon on every named segment it
      /// uses, puts the polygon in clockwise order, and recursively loads any hole polygons.
      /// </summary>
      private static RIPolygon LoadPolygon(ISketchXMLElement polyEle, IDictionary<string, RILineSeg> lines, string polyAsStr)
      {
         RIPolygon poly = new RIPolygon();
         poly.Name = polyEle.GetAttributeValue(ATTR_ID);
         if (poly.Name is null)
            poly.Name = "";
         if (polyEle.GetDoubleAttribute(ATTR_AREA, out double val))
         {
            poly.ReportedArea = val;
         }
         if (polyEle.GetDoubleAttribute(ATTR_SLOPE, out val))
         {
            poly.ReportedSlope = val;
         }
         if (polyEle.GetDoubleAttribute(ATTR_ORIENTATION, out val))
         {
            // Orientation is read in degrees and stored in radians.
            poly.ReportedOrient = Angle.DegToRad(val);
         }
         LoadPolygonTextureMap(poly, polyEle);

         string[] pathNames = polyAsStr.Split(',');
         // Every path name is kept, including the last, even though the loop below does not walk
         // the last one.
         poly.Lines.AddRange(pathNames);

         // The last segment is left out of the walk because it closes the loop back to the first
         // point, which is already in the polygon. Names that are not in the dictionary are
         // skipped.
         for (int ii = 0; ii < pathNames.Length - 1; ii++)
         {
            string name = pathNames[ii];
            if (lines.ContainsKey(name))
            {
               RILineSeg iline = lines[name];
               iline.Polys.Add(poly);

               PointD ip0 = iline.P0;
               PointD ip1 = iline.P1;
               string nip0 = iline.P0Name;
               string nip1 = iline.P1Name;

               if (ii == 0)
               {
                  string firstName = pathNames[ii + 1];
                  if (lines.ContainsKey(firstName))
                  {
                     LineSeg nextline = (LineSeg)lines[firstName];
                     PointD nextP0 = nextline.P0;
                     PointD nextP1 = nextline.P1;
                     // The first segment is oriented so that it ends where the second segment
                     // touches it. For example, with A from p1 to p2 and B from p2 to p3, A's P0
                     // (p1) does not touch B, so p1 and then p2 are added. If the second name is
                     // unknown, nothing is added here.
                     if (ip0 == nextP0 || ip0 == nextP1)
                     {
                        poly.AddPoint(ip1);
                        poly.AddPoint(ip0);
                        poly.pointids.Add(nip1);
                        poly.pointids.Add(nip0);
                     }
                     else
                     {
                        poly.AddPoint(ip0);
                        poly.AddPoint(ip1);
                        poly.pointids.Add(nip0);
                        poly.pointids.Add(nip1);
                     }
                  }
               }
               else
               {
                  // If the segment starts at the current last point, its other end is added;
                  // otherwise its start is added. Continuing the example, B's P0 equals p2, so p3
                  // is added, giving p1, p2, p3.
                  PointD lastPoint = poly.LastPoint;
                  if (ip0 == lastPoint)
                  {
                     poly.AddPoint(ip1);
                     poly.pointids.Add(nip1);
                  }
                  else
                  {
                     poly.AddPoint(ip0);
                     poly.pointids.Add(nip0);
                  }
               }
            }
         }
         // The closing segment is only linked to the polygon, so line totals and adjacency still
         // see it.
         string lastName = pathNames[pathNames.Length - 1];
         if (lines.ContainsKey(lastName))
         {
            RILineSeg iline = lines[lastName];
            iline?.Polys.Add(poly);
         }

         // The winding is normalized after the walk, because the path order in the file can run
         // either way.
         if (poly.IsCCWXY())
         {
            poly.Reverse(); // need clockwise 
         }
         poly.SelfIntersect(0.001);
         // Holes are loaded through the same segment dictionary, so their segments record the hole
         // polygon. Holes are not filtered by point count.
         ISketchXMLElement holesElement = polyEle.GetFirstChildByName(TAG_HOLES);
         if (holesElement != null)
         {
            for (ISketchXMLElement child = holesElement.GetFirstChildByName(TAG_POLYGON);
                  child != null; 
                  child = child.NextSibling)
            {
               var polygon = child.GetAttributeValue(ATTR_PATH);
               RIPolygon child2 = LoadPolygon(child, lines, polygon);
               poly.holes.Add(child2);
            }
         }

         return poly;
      }

      /// <summary>
      /// The polygon's own image and map attributes fill the main texture map, and image-map
      /// children add further maps.
      /// </summary>
      private static void LoadPolygonTextureMap(RIPolygon poly, ISketchXMLElement polyEle)
      {
         RIPolygon.TextureMap map = LoadPolygonTextureMapData(polyEle);
         if (map != null)
         {
            poly.MainTextureMap.TextureImageId = map.TextureImageId;
            poly.MainTextureMap.TextureCoordVertNames = map.TextureCoordVertNames;
            poly.MainTextureMap.TextureCoordUV = map.TextureCoordUV;
         }

         // The walk starts at the first image-map child and continues over every later sibling.
         // Any sibling without image or map data returns null and is skipped.
         for (ISketchXMLElement child = polyEle.GetFirstChildByName(TAG_IMAGE_MAP);
               child != null;
               child = child.NextSibling)
         {
            RIPolygon.TextureMap map2 = LoadPolygonTextureMapData(child);
            if (map2 != null)
            {
               poly.OtherTextureMaps.Add(map2);
            }
         }
      }



      /// <summary>
      /// Parses a comma list of name,u,v triples into vertex names and UV points with Z set to 0.
      /// Returns null when the image id or the map data is missing or empty, or when there is no
      /// complete triple.
      /// </summary>
      private static RIPolygon.TextureMap LoadPolygonTextureMapData(ISketchXMLElement element)
      {
         string imageId = element.GetAttributeValue(ATTR_IMAGE);
         if (string.IsNullOrEmpty(imageId))
         {
            return null;
         }
         string mapData = element.GetAttributeValue(ATTR_MAP);
         if (string.IsNullOrEmpty(mapData))
         {
            return null;
         }

         List<string> vertNames = new List<string>();
         List<PointD> uvs = new List<PointD>();

         string[] pieces = mapData.Split(new char[] { ',' });
         // Integer division drops a trailing incomplete triple. For example, "P1,0.5,1,P2,0" gives
         // 5 pieces, so count is 1 and only P1 is read. "P1,0.5" gives a count of 0.
         int count = pieces.Length / 3; // 3 pieces per map: point, U, and V
         if (count == 0)
         {
            return null;
         }

         for (int i = 0; i < count; i++)
         {
            int offset = i * 3;
            string pointName = pieces[offset];
            string uStr = pieces[offset + 1];
            string vStr = pieces[offset + 2];

            // The values are parsed with US English culture, so a decimal point is expected. A
            // value that is not a number throws FormatException.
            double u = double.Parse(uStr, SktSysLang.CULTURE_INFO_ENGLISH_US);
            double v = double.Parse(vStr, SktSysLang.CULTURE_INFO_ENGLISH_US);
            PointD uv = new PointD(u, v, 0.0);
            vertNames.Add(pointName);
            uvs.Add(uv);
         }

         return new RIPolygon.TextureMap
         {
            TextureImageId = imageId,
            TextureCoordVertNames = vertNames,
            TextureCoordUV = uvs
         };
      }

      /// <summary>
      /// Load the TAG_LINES list of Line descriptors.
      /// </summary>
      /// <param name="sktDoc"></param>
      /// <param name="roofElem"></param>
      /// <param name="points"></param>
      /// <returns></returns>
      private static Dictionary<string, RILineSeg> GetLines(
         Document sktDoc,
         ISketchXMLElement roofElem,
         IDictionary<string, RIPoint> points)
      {
         // Any number of lines elements under the roof are scanned. Each child needs an id and a
         // path of exactly two names, both present in points, or it is skipped. A repeated id
         // throws on Dictionary.Add.
         Dictionary<string, RILineSeg> lines = new Dictionary<string, RILineSeg>();
         for (ISketchXMLElement element = roofElem.FirstChild;
              element != null;
              element = element.NextSibling)
         {
            if (element.LocalName == TAG_LINES)
            {
               for (ISketchXMLElement child = element.FirstChild;
                    child != null;
                    child = child.NextSibling)
               {
                  string name = child.GetAttributeValue(ATTR_ID);
                  string p = child.GetAttributeValue(ATTR_PATH);
                  var pts = p.Split(',');

                  if (pts.Length == 2 && name != null && points.TryGetValue(pts[0], out RIPoint ep0) && points.TryGetValue(pts[1], out RIPoint ep1))
                  {
                     string type = child.GetAttributeValue(ATTR_TYPE);
                     string subType = child.GetAttributeValue(ATTR_SUBTYPE);
                     string subType2 = child.GetAttributeValue(ATTR_SUBTYPE2);
                     RILineSeg line = new RILineSeg(ep0.Point, ep1.Point, type, subType, subType2, pts[0], pts[1]);
                     line.Name = name;
                     lines.Add(name, line);

                     // The overhang is scaled by the same 1524 factor used for the point
                     // coordinates and stored under an empty-string key.
                     if (child.GetDoubleAttribute("overhang", out double oh))
                        line.Offset.Add("", oh * 1524.0);
                  }
               }
            }
         }
         return lines;
      }

      /// <summary>
      /// Reads every points element under the roof into a dictionary keyed by point id. A repeated
      /// id throws on Dictionary.Add.
      /// </summary>
      private static Dictionary<string, RIPoint> GetPoints(ISketchXMLElement roofElem)
      {
         Dictionary<string, RIPoint> points = new Dictionary<string, RIPoint>();
         for (ISketchXMLElement element = roofElem.FirstChild;
              element != null;
              element = element.NextSibling)
         {
            if (element.LocalName == TAG_POINTS)
            {
               // Just a list of each point...Is the order important?
               for (ISketchXMLElement child = element.FirstChild;
                     child != null;
                     child = child.NextSibling)
               {
                  string buf = child.GetAttributeValue(ATTR_DATA);
                  string pointName = child.GetAttributeValue(ATTR_ID);  // Add for roof sketching
                  if (buf != null && pointName != null)
                  {
                     // A point needs exactly three fields that all parse. Otherwise it is skipped
                     // without error.
                     string[] fields = buf.Split(',');
                     if (fields.Length == 3)
                     {
                        if (SktConvert.StringToDouble(fields[0], out double val0) &&
                           SktConvert.StringToDouble(fields[1], out double val1) &&
                           SktConvert.StringToDouble(fields[2], out double val2))
                        {
                           // Each coordinate is scaled by 1524, the factor GetLineTotals divides
                           // by to report feet. For example, "10,0,8" becomes (15240, 0, 12192).
                           PointD t = new PointD(val0 * 1524.0, val1 * 1524.0, val2 * 1524.0);
                           RIPoint rit = new RIPoint(pointName, t);

                           string ce = child.GetAttributeValue(ATTR_CORNICE);
                           int e = 0;
                           // The cornice-ends value is set only when the attribute is present and
                           // parses as an integer.
                           if (ce != null && SktConvert.StringToInt(ce, out e))
                              rit.CorniceEnds = e;

                           points.Add(pointName, rit);
                        }
                     }
                  }
               }
            }
         }
         return points;
      }

      // Sort by highest level, then by furthest out on the ridge.
      private static int CompareConnRidgeHeight(RIPrimGableHip conn1, RIPrimGableHip conn2)
      {
         // The two ridges are first compared by the higher end of each. When those heights agree
         // within 127 units (one inch at 127 units per inch), the tie is broken by where the
         // ridges lie relative to each other.
         if (conn1 == conn2) return 0;

         double zval1 = Math.Max(conn1.RidgeLine.P0.Z, conn1.RidgeLine.P1.Z);
         double zval2 = Math.Max(conn2.RidgeLine.P0.Z, conn2.RidgeLine.P1.Z);

         if (zval1.EQ(zval2, 127.0))
         {
            // Sort by how far out on the ridge line it is.
            // Since we're dealing with flat lines, use the "XY" function...
            PointD thisp0 = conn2.RidgeLine.P0;
            PointD thisp1 = conn2.RidgeLine.P1;

            // These are the positions of conn2's endpoints along conn1's ridge, where EQ0 and EQ1
            // test for conn1's two ends.
            double t0 = conn1.RidgeLine.SnapTXY(thisp0);
            double t1 = conn1.RidgeLine.SnapTXY(thisp1);
            // When conn2's ends fall on opposite ends of conn1, the ridges share their end
            // positions. The order then comes from comparing the distance of conn2's P0 from the
            // origin with that of a conn1 endpoint that lies apart from both of conn2's endpoints
            // in XY.
            if ((t0.EQ1() && t1.EQ0()) || (t0.EQ0() && t1.EQ1()))
            {
               // Sort them out by distance of their 2D points from the origin.
               PointD t0p = conn1.RidgeLine.P0;
               if (!t0p.IsEqualByDistanceXY(thisp0) && !t0p.IsEqualByDistanceXY(thisp1))
               {
                  // Then we know the first t0 we found corresponds across.
                  return SktMath.CompareDoubles(thisp0.Distance2D(PointD.Origin), t0p.Distance2D(PointD.Origin));
               }
               PointD t1p = conn1.RidgeLine.P1;
               if (!t1p.IsEqualByDistanceXY(thisp0) && !t1p.IsEqualByDistanceXY(thisp1))
               {
                  return SktMath.CompareDoubles(thisp0.Distance2D(PointD.Origin), t1p.Distance2D(PointD.Origin));
               }
            }
            // Use their raw term1 positions to sort out...
            // First one is the one with the "least" of the two.
            PointD p0 = conn1.RidgeLine.P0;
            PointD p1 = conn1.RidgeLine.P1;

            // As a fallback, conn1's endpoints are placed on conn2's ridge as well. For each
            // ridge, CompareDoubles sets 0 against the smaller of its two positions, and the two
            // results are then compared with each other.
            double tt0 = conn2.RidgeLine.SnapTXY(p0);
            double tt1 = conn2.RidgeLine.SnapTXY(p1);

            int comp1 = SktMath.CompareDoubles(0.0, Math.Min(t0, t1));
            int comp2 = SktMath.CompareDoubles(0.0, Math.Min(tt0, tt1));

            return SktMath.CompareDoubles(comp1, comp2);


         }
         // When the heights differ by more than the tolerance, the order is decided by the higher
         // end of each ridge alone.
         return SktMath.CompareDoubles(zval1, zval2);
      }
   }
}
