/*
 * Merges roof and project XML trees in three passes: read, write back, then append. The read
 * functions walk a pif or rif tree and pass each structure, roof, face, polygon, primitive, wall,
 * element, line and point to a per-kind reader that records it in a CombinePif or CombineRif,
 * carrying the mainRoof flag through. The write functions walk the same tree shape again, look
 * each node up by the id currently on it, and copy back the id plus any path, designator or
 * reference values held by the matching combined object. The append functions add the sub
 * document's faces, lines, points, structures and elements into the matching containers of the
 * main document. A required container that is missing makes the read, write or append throw.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using System;

namespace Sketch.Busi
{
  public static partial class RoofImport
  {
    #region combine rif files

    /// <summary>
    /// Walks a pif tree in a fixed order: each structure with its roof faces, primitives and
    /// exterior walls, then the top-level elements, lines, points and location. Every record goes
    /// to its Read*Element helper with the same mainRoof flag. Structures, elements, lines and
    /// points containers are required. A missing one throws only after the earlier sections have
    /// been recorded, so a failed call can leave pif partly filled. Null input returns without
    /// touching pif.
    /// </summary>
    private static void ReadPifElements(ISketchXMLElement pifEle, CombinePif pif, bool mainRoof)
    {
      if (pifEle == null || pif == null)
        return;
      ISketchXMLElement structsEle = pifEle.GetFirstChildByName(TAG_STRUCTURES);
      if (structsEle != null)
      {
        // Structures are stepped through by tag with GetNextSibByTag, so other kinds of children
        // under the structures container are not visited here.
        ISketchXMLElement structEle = structsEle.GetFirstChildByName(TAG_STRUCTURE);
        while (structEle != null)
        {
          ReadStructElement(structEle, pif, mainRoof);
          ISketchXMLElement roofEle = structEle.GetFirstChildByName(TAG_ROOF);
          if (roofEle != null)
          {
            ReadRoofElement(roofEle, pif, mainRoof);
            ISketchXMLElement facesEle = roofEle.GetFirstChildByName(TAG_FACES);
            if (facesEle != null)
            {
              ISketchXMLElement faceEle2 = facesEle.GetFirstChildByName(TAG_FACE);
              while (faceEle2 != null)
              {
                ReadFaceElement(faceEle2, pif, mainRoof);
                // Only the first polygon child of a pif face is read, and its holes are not
                // walked. Top-level element polygons further down do have their holes read.
                ISketchXMLElement polyEle = faceEle2.GetFirstChildByName(TAG_POLYGON);
                if (polyEle != null)
                  ReadPolygonElement(polyEle, pif, mainRoof);
                faceEle2 = faceEle2.GetNextSibByTag(TAG_FACE);
              }
            }
            ISketchXMLElement primsEle = roofEle.GetFirstChildByName(TAG_PRIMITIVES);
            if (primsEle != null)
            {
              // Every child of the primitives container goes to ReadPrimElement whatever its tag,
              // because primitives are not filtered by name. Only null children are skipped.
              foreach(ISketchXMLElement child in primsEle.ChildNodes)
              {
                if (child != null)
                  ReadPrimElement(child, pif, mainRoof);
              }
            }
          }
          ISketchXMLElement outerEle = structEle.GetFirstChildByName(TAG_EXTERIOR);
          if (outerEle != null)
          {
            ISketchXMLElement wallsEle = outerEle.GetFirstChildByName(TAG_WALLS);
            if (wallsEle != null)
            {
              ISketchXMLElement wallEle2 = wallsEle.GetFirstChildByName(TAG_WALL);
              while (wallEle2 != null)
              {
                ReadWallElement(wallEle2, pif, mainRoof);
                // Each wall's first polygon is read, then every element nested under the wall
                // together with that element's first polygon.
                ISketchXMLElement polyEle = wallEle2.GetFirstChildByName(TAG_POLYGON);
                if (polyEle != null)
                  ReadPolygonElement(polyEle, pif, mainRoof);
                ISketchXMLElement elesEle = wallEle2.GetFirstChildByName(TAG_ELEMENTS);
                if (elesEle != null)
                {
                  ISketchXMLElement eleEle2 = elesEle.GetFirstChildByName(TAG_ELEMENT);
                  while (eleEle2 != null)
                  {
                    ReadElementElement(eleEle2, pif, mainRoof);
                    // polyEle is reused for the nested element's polygon. The wall's own polygon
                    // has already been recorded, so overwriting the variable loses nothing.
                    polyEle = eleEle2.GetFirstChildByName(TAG_POLYGON);
                    if (polyEle != null)
                      ReadPolygonElement(polyEle, pif, mainRoof);
                    eleEle2 = eleEle2.GetNextSibByTag(TAG_ELEMENT);
                  }
                }
                wallEle2 = wallEle2.GetNextSibByTag(TAG_WALL);
              }
            }
          }
          structEle = structEle.GetNextSibByTag(TAG_STRUCTURE);
        }
      }
      else
      {
        // A missing structures container aborts the read before any top-level elements, lines or
        // points are recorded.
        throw new Exception("Invalid pif file, no structures found");
      }
      // Top-level elements are read after all structures. Unlike face and wall polygons, these
      // polygons also have their holes walked, and each hole is recorded like any other polygon.
      ISketchXMLElement elementsEle = pifEle.GetFirstChildByName(TAG_ELEMENTS);
      if (elementsEle != null)
      {
        ISketchXMLElement eleEle = elementsEle.GetFirstChildByName(TAG_ELEMENT);
        while (eleEle != null)
        {
          ReadElementElement(eleEle, pif, mainRoof);
          ISketchXMLElement polyEle = eleEle.GetFirstChildByName(TAG_POLYGON);
          if (polyEle != null)
          {
            ReadPolygonElement(polyEle, pif, mainRoof);
            ISketchXMLElement holesEle = polyEle.GetFirstChildByName(TAG_HOLES);
            if (holesEle != null)
            {
              // polyEle now steps through the hole polygons. The outer polygon was recorded just
              // above.
              polyEle = holesEle.GetFirstChildByName(TAG_POLYGON);
              while (polyEle != null)
              {
                ReadPolygonElement(polyEle, pif, mainRoof);
                polyEle = polyEle.GetNextSibByTag(TAG_POLYGON);
              }
            }
          }
          eleEle = eleEle.GetNextSibByTag(TAG_ELEMENT);
        }
      }
      else
      {
        throw new Exception("Invalid pif file, no elements found");
      }
      ISketchXMLElement linesEle = pifEle.GetFirstChildByName(TAG_LINES);
      if (linesEle != null)
      {
        // Lines are picked by LocalName from all child nodes instead of by sibling search, so
        // children that are not lines are skipped.
        foreach (ISketchXMLElement lineEle in linesEle.ChildNodes)
        {
          if (lineEle.LocalName == TAG_LINE)
            ReadLineElement(lineEle, pif, mainRoof);
        }
      }
      else
      {
        throw new Exception("Invalid pif file, no roof lines found");
      }
      ISketchXMLElement pointsEle = pifEle.GetFirstChildByName(TAG_POINTS);
      if (pointsEle != null)
      {
        ISketchXMLElement pointEle = pointsEle.GetFirstChildByName(TAG_POINT);
        while (pointEle != null)
        {
          ReadPointElement(pointEle, pif, mainRoof);
          pointEle = pointEle.GetNextSibByTag(TAG_POINT);
        }
      }
      else
      {
        throw new Exception("Invalid pif file, no roof points found");
      }
      // The location is optional. Without a location element, LocationRefPoint keeps whatever
      // value pif already had. The write pass puts this value back on the location element.
      ISketchXMLElement locationEle = pifEle.GetFirstChildByName(TAG_LOCATION);
      if (locationEle != null)
      {
        pif.LocationRefPoint = locationEle.GetAttributeValue(ATTR_GEO_REF_POINT);
      }
    }

    /// <summary>
    /// Reads a rif roof tree into rif. Each face becomes a CombineFace keyed by its id attribute,
    /// and every polygon of the face plus each of its holes goes to ReadPolygonElement. The lines
    /// and points sections are read after the faces. Faces, lines and points are all required, and
    /// a missing one throws after earlier sections have already been recorded. For the main roof,
    /// the running maximum face, struct and designator are also updated from every face.
    /// </summary>
    private static void ReadRifElements(ISketchXMLElement roofEle, CombineRif rif, bool mainRoof)
    {
      if (roofEle == null || rif == null)
        return;
      ISketchXMLElement facesEle = roofEle.GetFirstChildByName(TAG_FACES);
      if (facesEle != null)
      {
        ISketchXMLElement faceEle = facesEle.GetFirstChildByName(TAG_FACE);
        while (faceEle != null)
        {
          string idAttr = faceEle.GetAttributeValue(ATTR_ID);
          string designator = faceEle.GetAttributeValue(ATTR_DESIGNATOR);
          string structIDXfer = faceEle.GetAttributeValue(ATTR_STRUCTID_TRANSFER);
          // The face keeps its id, designator and struct-transfer attribute exactly as read.
          // WriteFaceElement later finds it again by the id still on the element.
          CombineFace face = new CombineFace(idAttr, designator, structIDXfer);
          // Faces are keyed by the raw id attribute, so the write pass must see the same id on the
          // element to find this record.
          rif.Faces.Add(idAttr, face);
          // Only faces of the main roof feed MaxFace, MaxStruct and MaxDesignator. Faces of a sub
          // roof are recorded without changing them.
          if (mainRoof)
          {
            // The maxima are copied into locals because properties cannot be passed by ref.
            // GetMaxFaceParams adjusts the locals from this face, and they are stored back, so
            // each face starts from the values the previous face left.
            int maxFace = rif.MaxFace;
            int maxStruct = rif.MaxStruct;
            string maxDesignator = rif.MaxDesignator;
            GetMaxFaceParams(face, ref maxFace, ref maxDesignator, ref maxStruct);
            rif.MaxFace = maxFace;
            rif.MaxStruct = maxStruct;
            rif.MaxDesignator = maxDesignator;
          }
          ISketchXMLElement polyEle = faceEle.GetFirstChildByName(TAG_POLYGON);
          // A rif face may hold several sibling polygons, each with its own holes, and all are
          // read. The write pass updates every polygon of each face and its holes.
          while (polyEle != null)
          {
            ReadPolygonElement(polyEle, rif, mainRoof);
            ISketchXMLElement holesEle = polyEle.GetFirstChildByName(TAG_HOLES);
            if (holesEle != null)
            {
              ISketchXMLElement holeEle = holesEle.GetFirstChildByName(TAG_POLYGON);
              while (holeEle != null)
              {
                ReadPolygonElement(holeEle, rif, mainRoof);
                holeEle = holeEle.GetNextSibByTag(TAG_POLYGON);
              }
            }
            polyEle = polyEle.GetNextSibByTag(TAG_POLYGON);
          }

          faceEle = faceEle.GetNextSibByTag(TAG_FACE);
        }
        // Lines and points are looked up from the faces element with GetNextSibByTag rather than
        // as children of the roof. A missing lines section throws before any point is read.
        ISketchXMLElement linesEle = facesEle.GetNextSibByTag(TAG_LINES);
        if (linesEle != null)
        {
          ISketchXMLElement lineEle = linesEle.GetFirstChildByName(TAG_LINE);
          while (lineEle != null)
          {
            ReadLineElement(lineEle, rif, mainRoof);
            lineEle = lineEle.GetNextSibByTag(TAG_LINE);
          }
        }
        else
        {
          throw new Exception("Invalid rif file, no roof lines found");
        }
        ISketchXMLElement pointsEle = facesEle.GetNextSibByTag(TAG_POINTS);
        if (pointsEle != null)
        {
          ISketchXMLElement pointEle = pointsEle.GetFirstChildByName(TAG_POINT);
          while (pointEle != null)
          {
            ReadPointElement(pointEle, rif, mainRoof);
            pointEle = pointEle.GetNextSibByTag(TAG_POINT);
          }
        }
        else
        {
          throw new Exception("Invalid rif file, no roof points found");
        }


      }
      else
      {
        throw new Exception("Invalid rif file, no roof faces found");
      }

    }

    /// <summary>
    /// Looks the face up by the id now on the element and overwrites id, designator and
    /// struct-transfer attribute with the values held by the recorded CombineFace. A face with no
    /// record, or a null record, is left as read.
    /// </summary>
    private static void WriteFaceElement(ISketchXMLElement faceEle, CombineRif rif)
    {
      if (faceEle == null || rif == null)
        return;

      string idAttr = faceEle.GetAttributeValue(ATTR_ID);
      CombineFace face = null;

      if (rif.Faces.TryGetValue(idAttr, out face) && face != null)
      {
        faceEle.SetAttributeValue(ATTR_ID, face.ID);
        faceEle.SetAttributeValue(ATTR_DESIGNATOR, face.Designator);
        faceEle.SetAttributeValue(ATTR_STRUCTID_TRANSFER, face.StructID);
      }
    }

    /// <summary>
    /// A polygon element without an id attribute is left untouched. Otherwise the recorded polygon
    /// supplies the new id and a path string built by its GetPath.
    /// </summary>
    private static void WritePolygonElement(ISketchXMLElement polyEle, CombineRif rif)
    {
      if (polyEle == null || rif == null)
        return;

      string idAttr = polyEle.GetAttributeValue(ATTR_ID);
      if (idAttr == null)
        return;

      CombinePolygon poly = null;

      if (rif.Polygons.TryGetValue(idAttr, out poly) && poly != null)
      {
        polyEle.SetAttributeValue(ATTR_ID, poly.ID);
        polyEle.SetAttributeValue(ATTR_PATH, poly.GetPath());
      }
    }

    /// <summary>
    /// Uses the same lookup as polygons: a known line gets its recorded id and the path from
    /// GetPath, and an unknown line keeps its attributes.
    /// </summary>
    private static void WriteLineElement(ISketchXMLElement lineEle, CombineRif rif)
    {
      if (lineEle == null || rif == null)
        return;

      string idAttr = lineEle.GetAttributeValue(ATTR_ID);
      CombineLine line = null;

      if (rif.Lines.TryGetValue(idAttr, out line) && line != null)
      {
        lineEle.SetAttributeValue(ATTR_ID, line.ID);
        lineEle.SetAttributeValue(ATTR_PATH, line.GetPath());
      }
    }

    /// <summary>
    /// Only the id is rewritten for a matched point. Points carry no path here.
    /// </summary>
    private static void WritePointElement(ISketchXMLElement pointEle, CombineRif rif)
    {
      if (pointEle == null || rif == null)
        return;

      string idAttr = pointEle.GetAttributeValue(ATTR_ID);
      CombinePoint point = null;

      if (rif.Points.TryGetValue(idAttr, out point) && point != null)
      {
        pointEle.SetAttributeValue(ATTR_ID, point.ID);
      }
    }

    /// <summary>
    /// A matched structure gets both the recorded id and the point reference from CombineStruct.
    /// Without a match, both attributes stay as read.
    /// </summary>
    private static void WriteStructElement(ISketchXMLElement structEle, CombinePif pif)
    {
      if (structEle == null || pif == null)
        return;

      string idAttr = structEle.GetAttributeValue(ATTR_ID);
      CombineStruct struct2 = null;

      if (pif.Structs.TryGetValue(idAttr, out struct2) && struct2 != null)
      {
        structEle.SetAttributeValue(ATTR_ID, struct2.ID);
        structEle.SetAttributeValue(ATTR_POINT_REF, struct2.PointRef);
      }
    }

    /// <summary>
    /// Roofs have only their id replaced when a record is found.
    /// </summary>
    private static void WriteRoofElement(ISketchXMLElement roofEle, CombinePif pif)
    {
      if (roofEle == null || pif == null)
        return;

      string idAttr = roofEle.GetAttributeValue(ATTR_ID);
      CombineRoof roof = null;

      if (pif.Roofs.TryGetValue(idAttr, out roof) && roof != null)
      {
        roofEle.SetAttributeValue(ATTR_ID, roof.ID);
      }
    }

    /// <summary>
    /// Unlike the rif face writer, a pif face gets only its id and designator rewritten. Any
    /// struct-transfer attribute on it stays as read.
    /// </summary>
    private static void WritePifFaceElement(ISketchXMLElement faceEle, CombinePif pif)
    {
      if (faceEle == null || pif == null)
        return;

      string idAttr = faceEle.GetAttributeValue(ATTR_ID);
      CombineFace face = null;

      if (pif.Faces.TryGetValue(idAttr, out face) && face != null)
      {
        faceEle.SetAttributeValue(ATTR_ID, face.ID);
        faceEle.SetAttributeValue(ATTR_DESIGNATOR, face.Designator);
      }
    }

    private static void WriteElemElement(ISketchXMLElement eleEle, CombinePif pif)
    {
      if (eleEle == null || pif == null)
        return;

      string idAttr = eleEle.GetAttributeValue(ATTR_ID);
      CombineElement elem = null;

      if (pif.Elements.TryGetValue(idAttr, out elem) && elem != null)
      {
        eleEle.SetAttributeValue(ATTR_ID, elem.ID);
        // Reference attributes are rewritten only when the element already carries a non-empty
        // value, so a reference the source element lacks is never added. For example, an element
        // with an object reference and no line reference gets its object reference replaced and
        // still has no line reference afterwards.
        if (!string.IsNullOrEmpty(eleEle.GetAttributeValue(ATTR_OBJECT_REF)))
          eleEle.SetAttributeValue(ATTR_OBJECT_REF, elem.ObjectRef);
        if (!string.IsNullOrEmpty(eleEle.GetAttributeValue(ATTR_POINT_REF)))
          eleEle.SetAttributeValue(ATTR_POINT_REF, elem.PointRef);
        if (!string.IsNullOrEmpty(eleEle.GetAttributeValue(ATTR_LINE_REF)))
          eleEle.SetAttributeValue(ATTR_LINE_REF, elem.LineRef);
      }
    }

    /// <summary>
    /// The primitive's faces attribute is replaced with the recorded primitive's GetPath result,
    /// alongside the new id.
    /// </summary>
    private static void WritePrimElement(ISketchXMLElement primEle, CombinePif pif)
    {
      if (primEle == null || pif == null)
        return;

      string idAttr = primEle.GetAttributeValue(ATTR_ID);
      CombinePrim prim = null;

      if (pif.Prims.TryGetValue(idAttr, out prim) && prim != null)
      {
        primEle.SetAttributeValue(ATTR_ID, prim.ID);
        primEle.SetAttributeValue(ATTR_FACES, prim.GetPath());
      }
    }

    /// <summary>
    /// Walls have only their id replaced when a record is found.
    /// </summary>
    private static void WriteWallElement(ISketchXMLElement wallEle, CombinePif pif)
    {
      if (wallEle == null || pif == null)
        return;

      string idAttr = wallEle.GetAttributeValue(ATTR_ID);
      CombineWall wall = null;

      if (pif.Walls.TryGetValue(idAttr, out wall) && wall != null)
      {
        wallEle.SetAttributeValue(ATTR_ID, wall.ID);
      }
    }

    #endregion

    #region write rif files

    /// <summary>
    /// Writes recorded rif values back over the tree shape that ReadRifElements walked: faces with
    /// every polygon and hole, then lines, then points. Each is looked up by the id currently on
    /// its element. Faces, lines and points containers are required; a missing one throws, and
    /// sections already written stay changed. The same roofEle that was passed in is returned, also
    /// when roofEle or rif is null.
    /// </summary>
    private static ISketchXMLElement WriteRifElements(ISketchXMLElement roofEle, CombineRif rif)
    {
      if (roofEle == null || rif == null)
        return roofEle;
      ISketchXMLElement facesEle = roofEle.GetFirstChildByName(TAG_FACES);
      if (facesEle != null)
      {
        ISketchXMLElement faceEle = facesEle.GetFirstChildByName(TAG_FACE);
        while (faceEle != null)
        {
          WriteFaceElement(faceEle, rif);
          ISketchXMLElement polyEle = faceEle.GetFirstChildByName(TAG_POLYGON);
          // Every sibling polygon of a face is written, with each polygon's holes written right
          // after it, matching how ReadRifElements recorded them.
          while (polyEle != null)
          {
            ISketchXMLElement holesEle = polyEle.GetFirstChildByName(TAG_HOLES);
            WritePolygonElement(polyEle, rif);
            if (holesEle != null)
            {
              ISketchXMLElement holeEle = holesEle.GetFirstChildByName(TAG_POLYGON);
              while (holeEle != null)
              {
                WritePolygonElement(holeEle, rif);
                holeEle = holeEle.GetNextSibByTag(TAG_POLYGON);
              }
            }
            polyEle = polyEle.GetNextSibByTag(TAG_POLYGON);
          }
          faceEle = faceEle.GetNextSibByTag(TAG_FACE);
        }
      }
      else
      {
        throw new Exception("Invalid rif file, no roof faces found");
      }
      // Here, lines and points are taken as direct children of the roof element.
      ISketchXMLElement linesEle = roofEle.GetFirstChildByName(TAG_LINES);
      if (linesEle != null)
      {
        ISketchXMLElement lineEle = linesEle.GetFirstChildByName(TAG_LINE);
        while (lineEle != null)
        {
          WriteLineElement(lineEle, rif);
          lineEle = lineEle.GetNextSibByTag(TAG_LINE);
        }
      }
      else
      {
        throw new Exception("Invalid rif file, no roof lines found");
      }
      ISketchXMLElement pointsEle = roofEle.GetFirstChildByName(TAG_POINTS);
      if (pointsEle != null)
      {
        ISketchXMLElement pointEle = pointsEle.GetFirstChildByName(TAG_POINT);
        while (pointEle != null)
        {
          WritePointElement(pointEle, rif);
          pointEle = pointEle.GetNextSibByTag(TAG_POINT);
        }
      }
      else
      {
        throw new Exception("Invalid rif file, no roof points found");
      }

      return roofEle;
    }

    /// <summary>
    /// Writes recorded pif values back over the tree shape that ReadPifElements walked, in the same
    /// order and with the same required sections. Polygons, lines and points go through the
    /// rif-typed writers, which receive the pif object, so their lookups use the polygon, line and
    /// point tables reached through it. Null input returns null, unlike WriteRifElements, which
    /// returns its element.
    /// </summary>
    private static ISketchXMLElement WritePifElements(ISketchXMLElement pifEle, CombinePif pif)
    {
      if (pifEle == null || pif == null)
        return null;
      ISketchXMLElement structsEle = pifEle.GetFirstChildByName(TAG_STRUCTURES);
      if (structsEle != null)
      {
        ISketchXMLElement structEle = structsEle.GetFirstChildByName(TAG_STRUCTURE);
        while (structEle != null)
        {
          WriteStructElement(structEle, pif);
          ISketchXMLElement roofEle = structEle.GetFirstChildByName(TAG_ROOF);
          if (roofEle != null)
          {
            WriteRoofElement(roofEle, pif);
            ISketchXMLElement facesEle = roofEle.GetFirstChildByName(TAG_FACES);
            if (facesEle != null)
            {
              ISketchXMLElement faceEle2 = facesEle.GetFirstChildByName(TAG_FACE);
              while (faceEle2 != null)
              {
                WritePifFaceElement(faceEle2, pif);
                // As in the read pass, only the first polygon of each face is written, and its
                // holes are not visited.
                ISketchXMLElement polyEle = faceEle2.GetFirstChildByName(TAG_POLYGON);
                if (polyEle != null)
                  WritePolygonElement(polyEle, pif);
                faceEle2 = faceEle2.GetNextSibByTag(TAG_FACE);
              }
            }
            ISketchXMLElement primsEle = roofEle.GetFirstChildByName(TAG_PRIMITIVES);
            if (primsEle != null)
            {
              // Every non-null child of primitives is written whatever its tag, matching the read
              // pass.
              foreach (ISketchXMLElement child in primsEle.ChildNodes)
              {
                if (child != null)
                  WritePrimElement(child, pif);
              }
            }
          }
          ISketchXMLElement outerEle = structEle.GetFirstChildByName(TAG_EXTERIOR);
          if (outerEle != null)
          {
            ISketchXMLElement wallsEle = outerEle.GetFirstChildByName(TAG_WALLS);
            if (wallsEle != null)
            {
              ISketchXMLElement wallEle2 = wallsEle.GetFirstChildByName(TAG_WALL);
              while (wallEle2 != null)
              {
                WriteWallElement(wallEle2, pif);
                // Each wall's first polygon is written, then every nested element and that
                // element's first polygon, in the same order the read pass used.
                ISketchXMLElement polyEle = wallEle2.GetFirstChildByName(TAG_POLYGON);
                if (polyEle != null)
                  WritePolygonElement(polyEle, pif);
                ISketchXMLElement elesEle = wallEle2.GetFirstChildByName(TAG_ELEMENTS);
                if (elesEle != null)
                {
                  ISketchXMLElement eleEle2 = elesEle.GetFirstChildByName(TAG_ELEMENT);
                  while (eleEle2 != null)
                  {
                    WriteElemElement(eleEle2, pif);
                    polyEle = eleEle2.GetFirstChildByName(TAG_POLYGON);
                    if (polyEle != null)
                      WritePolygonElement(polyEle, pif);
                    eleEle2 = eleEle2.GetNextSibByTag(TAG_ELEMENT);
                  }
                }
                wallEle2 = wallEle2.GetNextSibByTag(TAG_WALL);
              }
            }
          }
          structEle = structEle.GetNextSibByTag(TAG_STRUCTURE);
        }
      }
      else
      {
        throw new Exception("Invalid pif file, no structures found");
      }
      ISketchXMLElement elementsEle = pifEle.GetFirstChildByName(TAG_ELEMENTS);
      if (elementsEle != null)
      {
        ISketchXMLElement eleEle = elementsEle.GetFirstChildByName(TAG_ELEMENT);
        while (eleEle != null)
        {
          WriteElemElement(eleEle, pif);
          ISketchXMLElement polyEle = eleEle.GetFirstChildByName(TAG_POLYGON);
          if (polyEle != null)
          {
            WritePolygonElement(polyEle, pif);
            // Hole polygons of top-level elements are written after the outer polygon, in the same
            // order they were read.
            ISketchXMLElement holesEle = polyEle.GetFirstChildByName(TAG_HOLES);
            if (holesEle != null)
            {
              polyEle = holesEle.GetFirstChildByName(TAG_POLYGON);
              while (polyEle != null)
              {
                WritePolygonElement(polyEle, pif);
                polyEle = polyEle.GetNextSibByTag(TAG_POLYGON);
              }
            }
          }
          eleEle = eleEle.GetNextSibByTag(TAG_ELEMENT);
        }
      }
      else
      {
        throw new Exception("Invalid pif file, no elements found");
      }
      ISketchXMLElement linesEle = pifEle.GetFirstChildByName(TAG_LINES);
      if (linesEle != null)
      {
        // Lines are found here by sibling search on the line tag. The read pass instead filtered
        // all child nodes by LocalName.
        ISketchXMLElement lineEle = linesEle.GetFirstChildByName(TAG_LINE);
        while (lineEle != null)
        {
          WriteLineElement(lineEle, pif);
          lineEle = lineEle.GetNextSibByTag(TAG_LINE);
        }
      }
      else
      {
        throw new Exception("Invalid pif file, no roof lines found");
      }
      ISketchXMLElement pointsEle = pifEle.GetFirstChildByName(TAG_POINTS);
      if (pointsEle != null)
      {
        ISketchXMLElement pointEle = pointsEle.GetFirstChildByName(TAG_POINT);
        while (pointEle != null)
        {
          WritePointElement(pointEle, pif);
          pointEle = pointEle.GetNextSibByTag(TAG_POINT);
        }
      }
      else
      {
        throw new Exception("Invalid pif file, no roof points found");
      }
      ISketchXMLElement locationEle = pifEle.GetFirstChildByName(TAG_LOCATION);
      if (locationEle != null)
      {
        // The location reference point is written back only when a location element exists.
        // pif.LocationRefPoint is written as it stands, without a check.
        locationEle.SetAttributeValue(ATTR_GEO_REF_POINT, pif.LocationRefPoint);
      }

      return pifEle;
    }

    #endregion

    #region append (combine) rif files

    /// <summary>
    /// Appends the sub roof's faces, lines and points to the matching containers of the main roof,
    /// one section after another. Both trees must have every container, or an exception is thrown,
    /// and sections handled before the throw stay appended. Ids are not changed here. The result is
    /// mainRoof itself, returned unchanged when either input is null.
    /// </summary>
    private static ISketchXMLElement AppendRifElements(ISketchXMLElement mainRoof, ISketchXMLElement subRoof)
    {
      if (mainRoof == null || subRoof == null)
        return mainRoof;
      ISketchXMLElement facesEle = mainRoof.GetFirstChildByName(TAG_FACES);
      if (facesEle != null)
      {
        ISketchXMLElement subFacesEle = subRoof.GetFirstChildByName(TAG_FACES);
        if (subFacesEle != null)
        {
          ISketchXMLElement faceEle = subFacesEle.GetFirstChildByName(TAG_FACE);
          while (faceEle != null)
          {
            // The sub roof's face goes under the main faces container through
            // AppendChildFromOtherDoc, since the two elements belong to different documents.
            facesEle.AppendChildFromOtherDoc(faceEle);
            faceEle = faceEle.GetNextSibByTag(TAG_FACE);
          }
        }
        else
			{
				throw new Exception("Invalid Rif file, no roof faces found");
			}
      }
      else
      {
        throw new Exception("Invalid Rif file, no roof faces found");
      }
      // Lines are appended in the same way as faces, and both documents must have a lines
      // container.
      ISketchXMLElement linesEle = mainRoof.GetFirstChildByName(TAG_LINES);
      if (linesEle != null)
      {
        ISketchXMLElement subLinesEle = subRoof.GetFirstChildByName(TAG_LINES);
        if (subLinesEle != null)
        {
          ISketchXMLElement lineEle = subLinesEle.GetFirstChildByName(TAG_LINE);
          while (lineEle != null)
          {
            linesEle.AppendChildFromOtherDoc(lineEle);
            lineEle = lineEle.GetNextSibByTag(TAG_LINE);
          }
        }
        else
			{
				throw new Exception("Invalid Rif file, no roof lines found");
			}
      }
      else
      {
        throw new Exception("Invalid Rif file, no roof lines found");
      }
      // Points are appended last, with the same rule that both documents need the container.
      ISketchXMLElement pointsEle = mainRoof.GetFirstChildByName(TAG_POINTS);
      if (pointsEle != null)
      {
        ISketchXMLElement subPointsEle = subRoof.GetFirstChildByName(TAG_POINTS);
        if (subPointsEle != null)
        {
          ISketchXMLElement pointEle = subPointsEle.GetFirstChildByName(TAG_POINT);
          while (pointEle != null)
          {
            pointsEle.AppendChildFromOtherDoc(pointEle);
            pointEle = pointEle.GetNextSibByTag(TAG_POINT);
          }
        }
        else
			{
				throw new Exception("Invalid Rif file, no roof points found");
			}
      }
      else
      {
        throw new Exception("Invalid Rif file, no roof points found");
      }

      return mainRoof;
    }

    /// <summary>
    /// Merges a sub pif into the main pif. Sub structures go in front of the main summary element
    /// and the structure summaries are combined. Then sub elements, lines and points are appended,
    /// and finally attributes and property summaries are merged. Each Combine helper returns the
    /// element to keep using, and mainRoof is reassigned from it. The main tree needs structures,
    /// elements, lines and points; the sub tree needs structures, lines and points, and a sub tree
    /// without elements just adds none.
    /// </summary>
    private static ISketchXMLElement AppendPifElements(ISketchXMLElement mainRoof, ISketchXMLElement subRoof)
    {
      if (mainRoof == null || subRoof == null)
        return mainRoof;
      ISketchXMLElement structsEle = mainRoof.GetFirstChildByName(TAG_STRUCTURES);
      if (structsEle != null)
      {
        ISketchXMLElement subStructsEle = subRoof.GetFirstChildByName(TAG_STRUCTURES);
        if (subStructsEle != null)
        {
          // The summary element is found once, before any insertion, and each sub structure is
          // inserted in front of it, so all appended structures end up ahead of the summary.
          ISketchXMLElement summaryEle = structsEle.GetFirstChildByName(TAG_SUMMARY);
          ISketchXMLElement structEle = subStructsEle.GetFirstChildByName(TAG_STRUCTURE);
          while (structEle != null)
          {
            structsEle.InsertBefore(structEle, summaryEle);
            structEle = structEle.GetNextSibByTag(TAG_STRUCTURE);
          }
        }
        else
        {
          throw new Exception("Invalid Pif file, no structures found");
        }
        // The summaries are combined only after the sub structures are in place. mainRoof is
        // replaced by the returned element before the elements section is searched, so later
        // lookups run on that element.
        mainRoof = CombineStructSummary(mainRoof, subRoof);
      }
      else
      {
        throw new Exception("Invalid Pif file, no structures found");
      }
      ISketchXMLElement elementsEle = mainRoof.GetFirstChildByName(TAG_ELEMENTS);
      if (elementsEle != null)
      {
        ISketchXMLElement subElementsEle = subRoof.GetFirstChildByName(TAG_ELEMENTS);
        // A sub pif without an elements container is accepted and simply adds no elements, unlike
        // the structures, lines and points sections, which throw.
        if (subElementsEle != null)
        {
          ISketchXMLElement eleEle2 = subElementsEle.GetFirstChildByName(TAG_ELEMENT);
          while (eleEle2 != null)
          {
            elementsEle.AppendChildFromOtherDoc(eleEle2);
            eleEle2 = eleEle2.GetNextSibByTag(TAG_ELEMENT);
          }
        }
      }
      else
      {
        throw new Exception("Invalid pif file, no elements found");
      }
      ISketchXMLElement linesEle = mainRoof.GetFirstChildByName(TAG_LINES);
      if (linesEle != null)
      {
        ISketchXMLElement subLinesEle = subRoof.GetFirstChildByName(TAG_LINES);
        if (subLinesEle != null)
        {
          ISketchXMLElement lineEle = subLinesEle.GetFirstChildByName(TAG_LINE);
          while (lineEle != null)
          {
            linesEle.AppendChildFromOtherDoc(lineEle);
            lineEle = lineEle.GetNextSibByTag(TAG_LINE);
          }
        }
        else
        {
          throw new Exception("Invalid Pif file, no roof lines found");
        }
      }
      else
      {
        throw new Exception("Invalid Pif file, no roof lines found");
      }
      ISketchXMLElement pointsEle = mainRoof.GetFirstChildByName(TAG_POINTS);
      if (pointsEle != null)
      {
        ISketchXMLElement subPointsEle = subRoof.GetFirstChildByName(TAG_POINTS);
        if (subPointsEle != null)
        {
          ISketchXMLElement pointEle = subPointsEle.GetFirstChildByName(TAG_POINT);
          while (pointEle != null)
          {
            pointsEle.AppendChildFromOtherDoc(pointEle);
            pointEle = pointEle.GetNextSibByTag(TAG_POINT);
          }
        }
        else
        {
          throw new Exception("Invalid Pif file, no roof points found");
        }
      }
      else
      {
        throw new Exception("Invalid Pif file, no roof points found");
      }
      // Attributes and then the property summary are merged last, after all child sections have
      // been appended. Each call's returned element is the one passed to the next and finally
      // returned.
      mainRoof = CombineAttributes(mainRoof, subRoof);
      mainRoof = CombinePropSummary(mainRoof, subRoof);
      return mainRoof;
    }

    #endregion
  }
}
