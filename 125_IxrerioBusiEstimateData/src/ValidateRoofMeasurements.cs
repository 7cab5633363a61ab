/*
 * Checks a roof sketch document for structural consistency and reports the first problem it finds
 * as a formatted message. Validate walks STRUCTURES, then each ROOF's POINTS, LINES and FACES in
 * that order, building lookups as it goes: point IDs to coordinate text, line IDs to their
 * comma-separated point paths, and, for each roof, the polygon paths already seen. Polygons
 * resolve their line paths through these lookups, so a roof's POINTS and LINES must be read before
 * its FACES. A single ID set spans the whole document, so IDs must be unique across all roofs and
 * all element kinds.
 */
using System;

namespace Ixrerio.Busi.EstimateData
{
    using Core.Sys;
    using Core.Sys.ScaledXML;
    using System.Collections.Generic;

    internal static class ValidateRoofMeasurements
    {
        /// <summary>
        /// These tags and attribute names are resolved once, when the class is first used.
        /// </summary>
        static readonly XMLTag TAG_STRUCTURES = XMLTagStrings.GetTag("STRUCTURES");
        static readonly XMLTag TAG_ROOF = XMLTagStrings.GetTag("ROOF");
        static readonly XMLTag TAG_FACES =XMLTagStrings.GetTag("FACES");
        static readonly XMLTag TAG_FACE = XMLTagStrings.GetTag("FACE");
        static readonly XMLTag TAG_POLYGON = XMLTagStrings.GetTag("POLYGON");
        static readonly XMLTag TAG_POINTS = XMLTagStrings.GetTag("POINTS");
        static readonly XMLTag TAG_POINT = XMLTagStrings.GetTag("POINT");
        static readonly XMLTag TAG_LINES = XMLTagStrings.GetTag("LINES");
        static readonly XMLTag TAG_LINE = XMLTagStrings.GetTag("LINE");
        static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        static readonly XMLTag ATTR_PATH = XMLTagStrings.GetTag("path");
        static readonly XMLTag ATTR_DATA = XMLTagStrings.GetTag("data");

        /// <summary>
        /// Format strings for the reason text. The placeholders are filled with IDs, coordinates or
        /// counts taken from the element being checked.
        /// </summary>
        const string NO_SKETCH_IMPORT_MSG = "No SKETCH_IMPORT element.";
        const string DUPLICATE_ID_MSG = "Id '{0}' is specified more than once.";
        const string NO_FACES_MSG = "No FACES element in ROOF {0}.";
        const string NO_STRUCTURES_MSG = "No STRUCTURES element.";
        const string NO_POINTS_MSG = "No POINTS element in ROOF {0}.";
        const string DUPLICATE_COORD_MSG = "The coordinate {0} is duplicated.";
        const string NO_LINES_MSG = "No LINES element in ROOF {0}.";
        const string UNABLE_TO_FIND_LINE_MSG = "Unable to find LINE {0} in POLYGON {1} of ROOF {2}, FACE {3}";
        const string UNABLE_TO_FIND_POINT_MSG = "Unable to find POINT {0} in LINE {1} of ROOF {2}, FACE {3}";
        const string POINT_DUPED_IN_POLY_MSG = "POLYGON {0} contains POINT {1} {2} times in ROOF {3}, FACE {4}";
        const string DUPE_POLY_MSG = "POLYGON {0} is a duplicate of POLYGON {1} in ROOF {2}, FACE {3}";
        const string TESSELATION_MSG = "FACE {0} is tesselated.";

        /// <summary>
        /// Returns false if in the document has elements with the roof measurements that are not valid measurements.
        /// </summary>
        public static bool Validate(Document doc, out string reason)
        {
            // Stays empty when the document is valid. Any false return sets it to one message and
            // stops at the first failure.
            reason = "";
            Element sketchMeasurements = doc.HeadElement;
            if (sketchMeasurements == null)
            {
                reason = NO_SKETCH_IMPORT_MSG;
                return false;
            }

            Element structuresEl = sketchMeasurements.GetFirstChildByTag(TAG_STRUCTURES);
            if (structuresEl == null)
            {
                reason = NO_STRUCTURES_MSG;
                return false;
            }

            // Shared by the roofs, points, lines, faces and polygons of every roof, so a point and
            // a face with the same ID also count as duplicates.
            Dictionary<string, string> seenIDs = new Dictionary<string, string>();

            // The walk starts at the first ROOF child and then follows NextSib, visiting every
            // later sibling whatever its tag. The point, line, face and polygon loops work the
            // same way.
            for (Element roofEl = structuresEl.GetFirstChildByTag(TAG_ROOF);
                roofEl != null;
                roofEl = roofEl.NextSib)
            {
                string roofID = roofEl.GetStringAttribute(ATTR_ID);
                if (seenIDs.ContainsKey(roofID)) // All IDs should be unique.
                {
                    reason = String.Format(DUPLICATE_ID_MSG, roofID);
                    return false;
                }
                seenIDs[roofID] = roofID;

                // Points.
                Element pointsEl = roofEl.GetFirstChildByTag(TAG_POINTS);
                if (pointsEl == null)
                {
                    reason = String.Format(NO_POINTS_MSG, roofID);
                    return false;
                }
                // Maps each point ID to its data attribute text. ContainsValue does a linear scan
                // comparing raw strings, so two coordinates are duplicates only if their text
                // matches exactly. This check runs before the ID check.
                Dictionary<string, string> pointIDs = new Dictionary<string, string>();
                for (Element pointEl = pointsEl.GetFirstChildByTag(TAG_POINT);
                    pointEl != null;
                    pointEl = pointEl.NextSib)
                {
                    string pointID = pointEl.GetStringAttribute(ATTR_ID);
                    string pointData = pointEl.GetStringAttribute(ATTR_DATA);                    
                    if (pointIDs.ContainsValue(pointData)) // All points should be unique.
                    {
                        reason = String.Format(DUPLICATE_COORD_MSG, pointData);
                        return false;
                    }
                    if (seenIDs.ContainsKey(pointID)) // All IDs should be unique.
                    {
                        reason = String.Format(DUPLICATE_ID_MSG, pointID);
                        return false;
                    }
                    seenIDs[pointID] = pointID;
                    pointIDs[pointID] = pointData;
                }

                // Lines.
                Element linesEl = roofEl.GetFirstChildByTag(TAG_LINES);
                if (linesEl == null)
                {
                    reason = String.Format(NO_LINES_MSG, roofID);
                    return false;
                }
                // Maps each line ID to its path attribute, a comma-separated list of point IDs
                // that is only resolved later, when a polygon uses the line.
                Dictionary<string, string> lineIDs = new Dictionary<string, string>();
                for (Element lineEl = linesEl.GetFirstChildByTag(TAG_LINE);
                    lineEl != null;
                    lineEl = lineEl.NextSib)
                {
                    string lineID = lineEl.GetStringAttribute(ATTR_ID);
                    if (seenIDs.ContainsKey(lineID)) // All line IDs should be unique.
                    {
                        reason = String.Format(DUPLICATE_ID_MSG, lineID);
                        return false;
                    }
                    seenIDs[lineID] = lineID;

                    lineIDs[lineID] = lineEl.GetStringAttribute(ATTR_PATH);
                }

                Element facesEl = roofEl.GetFirstChildByTag(TAG_FACES);
                if (facesEl == null)
                {
                    reason = String.Format(NO_FACES_MSG, roofID);
                    return false;
                }

                // Faces.
                Dictionary<string, string> facePolyIDs = new Dictionary<string, string>();
                for (Element faceEl = facesEl.GetFirstChildByTag(TAG_FACE);
                    faceEl != null;
                    faceEl = faceEl.NextSib)
                {                    
                    string faceID = faceEl.GetStringAttribute(ATTR_ID);
                    if (seenIDs.ContainsKey(faceID)) // All face IDs should be unique.
                    {
                        reason = String.Format(DUPLICATE_ID_MSG, faceID);
                        return false;
                    }
                    seenIDs[faceID] = faceID;

                    // Counts every polygon in the face. The tessellation check runs only after
                    // each polygon has passed its own checks, so those errors are reported first.
                    // A face with no POLYGON passes.
                    Int32 numPolygons = 0;
                    // No faces can be tesselated.
                    for (Element polygonEl = faceEl.GetFirstChildByTag(TAG_POLYGON);
                        polygonEl != null;
                        polygonEl = polygonEl.NextSib)
                    {
                        ++numPolygons;

                        // Counts each coordinate once per line endpoint, keyed by the data text
                        // rather than the point ID. In a closed triangle with path L1,L2,L3, where
                        // the lines are P1,P2 then P2,P3 then P3,P1, each point counts 2 and
                        // passes. Adding L4 as P1,P3 makes P1 and P3 count 3, and the polygon
                        // fails.
                        Dictionary<string, Int32> pointsUsed = new Dictionary<string, Int32>();

                        string polyIDVal = polygonEl.GetStringAttribute(ATTR_ID);
                        if (seenIDs.ContainsKey(polyIDVal)) // All Polygon IDs should be uqnique.
                        {
                            reason = String.Format(DUPLICATE_ID_MSG, polyIDVal);
                            return false;
                        }
                        seenIDs[polyIDVal] = polyIDVal;

                        // The pieces are not trimmed, so a path like "L1, L2" looks up " L2" and
                        // fails as an unknown line.
                        string polygonID = polygonEl.GetAttributeValue(ATTR_PATH);
                        string[] lines = polygonID.Split(',');
                        for (Int32 i = 0; i < lines.Length; ++i)
                        {
                            string lineID = lines[i];
                            if (lineIDs.ContainsKey(lineID) == false) // All LineIDs in the polygon must exits in the sketch
                            {
                                reason = String.Format(UNABLE_TO_FIND_LINE_MSG, lineID, polyIDVal, roofID, faceID);
                                return false;
                            }
                            string[] points = lineIDs[lineID].Split(',');
                            foreach (string pointID in points)
                            {
                                string pointData;
                                if (pointIDs.TryGetValue(pointID, out pointData) == false) // All PointIDs in the line must exist in the skech.
                                {
                                    reason = String.Format(UNABLE_TO_FIND_POINT_MSG, pointID, lineID, roofID, faceID);
                                    return false;
                                }
                                Int32 pointTimesDuped;
                                if (pointsUsed.TryGetValue(pointData, out pointTimesDuped) == false) // No Polygon can contain more than 2 of the same points in different lines.
                                {
                                    pointsUsed[pointData] = 1;
                                }
                                else
                                {
                                    pointsUsed[pointData] = pointTimesDuped + 1;
                                }
                            }
                        }

                        // Runs after every line of the polygon has been counted. If several points
                        // exceed 2, which one is named depends on dictionary enumeration order.
                        foreach (KeyValuePair<string, Int32> ptDuped in pointsUsed)
                        {
                            if (ptDuped.Value > 2)
                            {
                                reason = String.Format(POINT_DUPED_IN_POLY_MSG, polyIDVal, ptDuped.Key, ptDuped.Value, roofID, faceID);
                                return false;
                            }
                        }

                        // The message names both this polygon and the one first registered with
                        // the same path.
                        if (facePolyIDs.ContainsKey(polygonID)) // No polygons should be duplicated;
                        {
                            reason = String.Format(DUPE_POLY_MSG, polyIDVal, facePolyIDs[polygonID], roofID, faceID);
                            return false;
                        }
                        facePolyIDs[polygonID] = polyIDVal;

                        // LineIDs in the polygon must exist in the sketch.
                        // PointIDs in the line must exist in the sketch.
                        // No Polygons can contain more than 2 of the same point in different lines.
                        // No duplicated polygons can exist in a face.
                        // No polygons should be tesselated.
                    }
                    if (numPolygons > 1)
                    {
                        reason = String.Format(TESSELATION_MSG, faceID);
                        return false;
                    }
                }
            }
            // Also reached when there are no ROOF elements, or when a roof has empty POINTS, LINES
            // and FACES.
            return true;
        }
    }
}
