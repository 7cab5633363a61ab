using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Utils;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    /// <summary>
    /// Used in imports from GAS
    /// </summary>
    public static partial class RoofImport
    {
        /// <summary>
        /// Merges every existing pif into the main one. Missing files and files without the
        /// property node are skipped without notice. The result is saved to combinedPifPath and the
        /// main file is left alone. Returns null when the main file or its property node is
        /// missing.
        /// </summary>
        public static ISketchXMLDocument CombinePifs(string[] pifPaths, string mainPifPath, string combinedPifPath)
        {
            if (pifPaths == null || mainPifPath == null) return null;
            if (!File.Exists(mainPifPath)) return null;//main pif does not exist

            ISketchXMLDocument mainDoc = new SketchXMLDocument(mainPifPath);
            ISketchXMLElement targetEle = mainDoc.SelectSingleNode(TAG_PROPERTY);
            if (targetEle == null) return null;

            CombinePif combinePif = new CombinePif();
            // The main file is read with mainRoof true, so its ids set the starting maxima; sub
            // files are read with false and never raise them.
            RoofImport.ReadPifElements(targetEle, combinePif, true);

            //read sub elements
            for (int i = 0; i < pifPaths.Length; i++)
            {
                string subPifPath = pifPaths[i];
                if (!File.Exists(subPifPath)) continue;
                ISketchXMLElement sourceEle = new SketchXMLDocument(subPifPath).SelectSingleNode(TAG_PROPERTY);
                if (sourceEle == null) continue;

                CombinePif subPif = new CombinePif();
                RoofImport.ReadPifElements(sourceEle, subPif, false);
                // Renumbering must come before writing, so the sub XML is rewritten with ids that
                // cannot collide with those already merged.
                RoofImport.UniquifyPifElements(combinePif, subPif);
                sourceEle = RoofImport.WritePifElements(sourceEle, subPif);
                targetEle = RoofImport.AppendPifElements(targetEle, sourceEle);
            }

            mainDoc.Save(combinedPifPath);
            return mainDoc;
        }

        /// <summary>
        /// Same pif is known, rif differs.
        /// </summary>
        /// <param name="multiBldDescrs">This is the designator at which the buildings can be uniquely distinguished,
        /// i.e. the structure designator</param>
        public static ISketchXMLDocument CombineSeparatedRifs(string[] rifPaths, string[] multiBldDescrs, string mainRifPath)
        {
            if (rifPaths == null || mainRifPath == null) return null;
            if (!File.Exists(mainRifPath)) return null;//main rif does not exist

            ISketchXMLDocument firstDoc = new SketchXMLDocument(mainRifPath);
            ISketchXMLElement firstEle = firstDoc.SelectSingleNode(TAG_SKETCH_IMPORT);
            if (firstEle == null) return null;

            ISketchXMLElement firstStruct = firstEle.GetFirstChildByName(TAG_STRUCTURES);
            if (firstStruct == null) return null;
            int structCount = firstStruct.ChildNodesCount;

            //First assign ids to roof of the main building
            ISketchXMLElement targetRoof = firstStruct.GetFirstChildByName(TAG_ROOF);
            // Roofs get a numeric suffix only when the structures node has more than one child;
            // with one child every roof is "Roof_" plus the descriptor. The count covers all
            // children, not only roofs.
            int index = 1;
            while (targetRoof != null)
            {
                string roofId = "Roof_" + multiBldDescrs[0];
                if (structCount > 1) roofId = roofId + "_" + (index++);
                targetRoof.SetAttributeValue(ATTR_ID, roofId);

                targetRoof = targetRoof.GetNextSibByTag(TAG_ROOF);
            }

            //append the subsequent roofs to the main
            for (int i = 0; i < rifPaths.Length; i++)
            {
                string subRifPath = rifPaths[i];
                // The descriptor is read before the existence check, so a skipped file still uses
                // up its slot and the later files stay aligned.
                string multiBldDescr = multiBldDescrs[i+1];
                if (!File.Exists(subRifPath)) continue;

                ISketchXMLElement sourceEle = new SketchXMLDocument(subRifPath).SelectSingleNode(TAG_SKETCH_IMPORT);
                if (sourceEle == null) continue;

                ISketchXMLElement sourceStruct = sourceEle.GetFirstChildByName(TAG_STRUCTURES);
                if (sourceStruct == null) continue;

                ISketchXMLElement sourceRoof = sourceStruct.GetFirstChildByName(TAG_ROOF);
                structCount = sourceStruct.ChildNodesCount;
                index = 1;
                while (sourceRoof != null)
                {
                    //XML node of firstStruct will be polluted here, but I don't care.
                    ISketchXMLElement move = firstStruct.AppendChildFromOtherDoc(sourceRoof);//deep copy
                    string roofId = "Roof_" + multiBldDescr;
                    if (structCount > 1) roofId = roofId + "_" + (index++);
                    // Suffix numbering starts again at 1 for each sub file, so two files sharing a
                    // descriptor produce the same roof ids.
                    move.SetAttributeValue(ATTR_ID, roofId);

                    sourceRoof = sourceRoof.GetNextSibByTag(TAG_ROOF);
                }
            }

            // The combined result overwrites the main rif file itself.
            firstDoc.Save(mainRifPath);
            return firstDoc;
        }

        /// <summary>
        ///  Assumes each input rif has no sub structs inside the roof of the first structure
        ///  The result ids for the roof etc. is preserved, only the ids of to-be-added sub elements might be altered
        /// </summary>
        public static ISketchXMLDocument CombineRegularRifs(string[] rifPaths, string mainRifPath)
        {
            if (rifPaths == null || mainRifPath == null) return null;
            if (!File.Exists(mainRifPath)) return null;//main rif does not exist

            ISketchXMLDocument mainDoc = new SketchXMLDocument(mainRifPath);
            ISketchXMLElement targetEle = mainDoc.SelectSingleNode(TAG_SKETCH_IMPORT);
            if (targetEle == null) return null;

            ISketchXMLElement targetStruct = targetEle.GetFirstChildByName(TAG_STRUCTURES);
            if (targetStruct == null) return null;

            CombineRif combineRif = new CombineRif();

            //Read main roof
            ISketchXMLElement targetRoof = targetStruct.GetFirstChildByName(TAG_ROOF);
            // A main file without a roof passes null here, and the read returns at once, leaving
            // all maxima at their defaults.
            RoofImport.ReadRifElements(targetRoof, combineRif, true);

            //read sub roofs
            for (int i = 0; i < rifPaths.Length; i++)
            {
                string subRifPath = rifPaths[i];
                if (!File.Exists(subRifPath)) continue;
                ISketchXMLElement sourceEle = new SketchXMLDocument(subRifPath).SelectSingleNode(TAG_SKETCH_IMPORT);
                if (sourceEle == null) continue;

                ISketchXMLElement sourceStruct = sourceEle.GetFirstChildByName(TAG_STRUCTURES);
                if (sourceStruct == null) continue;

                ISketchXMLElement subRoof = sourceStruct.GetFirstChildByName(TAG_ROOF);
                while (subRoof != null)//the polling does not account for multi roof, besides, the rif of subroof will be polluted.
                {
                    CombineRif subRif = new CombineRif();
                    RoofImport.ReadRifElements(subRoof, subRif, false);
                    RoofImport.UniquifyRifElements(combineRif, subRif);

                    // Each sub roof is renumbered against the running maxima before it is
                    // appended, so later sub roofs keep counting after earlier ones.
                    subRoof = RoofImport.WriteRifElements(subRoof, subRif);
                    targetRoof = RoofImport.AppendRifElements(targetRoof, subRoof);

                    // The next roof is looked up from the element returned by the write, so that
                    // element must still sit in the sub document.
                    subRoof = subRoof.GetNextSibByTag(TAG_ROOF);
                }
            }

            // The combined result overwrites the main rif file itself.
            mainDoc.Save(mainRifPath);
            return mainDoc;
        }


        private static void UniquifyRifElements(CombineRif mainRif, CombineRif subRif)
        {
            if (mainRif == null || subRif == null) return;

            //POINTS
            // Read all points and update their ids
            //Point ref needs to be updated
            Dictionary<string, string> movePointMap = new Dictionary<string, string>(); //key = new id, value = old id for reference updating
            foreach (KeyValuePair<string, CombinePoint> d in subRif.Points)
            {
                CombinePoint pStruct = d.Value;
                string id = pStruct.ID;//unique within each building, but might collide with main's ids
                // New point ids continue from the highest numeric suffix read from the main file,
                // so with MaxPoint 12 the first sub point becomes "C13", the next "C14", and
                // MaxPoint keeps counting across every later sub file.
                string newId = "C" + (++mainRif.MaxPoint);
                pStruct.ID = newId;
                CombinePoint ps = new CombinePoint(newId);//Not storing path because no path references.

                movePointMap.Add(newId, id);

                //no need to update struct point ref, because struct does not exist in subRif

                //update all the path id references within the main doc's lines (this is every reference)
                foreach (KeyValuePair<string, CombineLine> d2 in subRif.Lines)
                {
                    CombineLine lStruct = d2.Value;
                    // The Changed flags keep a slot from being renamed twice: once old "C3" became
                    // "C7", a later sub point whose old id is "C7" must not hit that slot again.
                    RoofImport.ReplacePathIds(id, newId, lStruct.Points, lStruct.Changed);
                }
                // Only a bare point is added to the main map; it serves the uniqueness of later
                // sub ids, not as a copy of the sub point.
                mainRif.Points.Add(newId, ps);
            }

            //LINES
            // Read all lines and update their ids
            //Line ref needs to be updated
            Dictionary<string, string> moveLineMap = new Dictionary<string, string>(); //key = new id, value = old id for reference updating
            foreach (KeyValuePair<string, CombineLine> d in subRif.Lines)
            {
                CombineLine lStruct = d.Value;
                string id = lStruct.ID;
                string newId = "L" + (++mainRif.MaxLine);
                lStruct.ID = newId;
                moveLineMap.Add(newId, id);

                //update all the path id references within the main doc's polygons (this is every reference)
                foreach (KeyValuePair<string, CombinePolygon> d2 in subRif.Polygons)
                {
                    CombinePolygon pgStruct = d2.Value;
                    RoofImport.ReplacePathIds(id, newId, pgStruct.Lines, pgStruct.Changed);
                }
                // Lines must be renumbered after points, because the copy stored in the main map
                // takes the path as it stands now, which already holds the new point ids.
                CombineLine ls = new CombineLine(newId, lStruct.GetPath());
                mainRif.Lines.Add(newId, ls);
            }

            //POLYGONS
            // Read all polygons and update their ids. No need to update path id references (everything has been updated)
            foreach (KeyValuePair<string, CombinePolygon> d in subRif.Polygons)
            {
                CombinePolygon pgStruct = d.Value;
                //no need to update the path id reference
                pgStruct.ID = "P" + (++mainRif.MaxPoly);

                CombinePolygon pg = new CombinePolygon(pgStruct.ID, pgStruct.GetPath());
                mainRif.Polygons.Add(pgStruct.ID, pg);
            }

            //FACES
            //Need to update designators.
            string moveStructId = "";
            string newStructId = "";
            foreach (KeyValuePair<string, CombineFace> d in subRif.Faces)
            {
                CombineFace fStruct = d.Value;
                string newId = "F" + (++mainRif.MaxFace);

                fStruct.ID = newId;
                // Every sub face takes the next designator after the running maximum, so
                // designators stay ordered across all merged buildings whatever the sub file held.
                mainRif.MaxDesignator = FaceDesignator.GetNextDesignator(mainRif.MaxDesignator);
                fStruct.Designator = mainRif.MaxDesignator;

                //important: if one face is connected with sub structs via the designator, 
                //we should only need to update the struct map once. Subsequent faces on the same struct should have same ids.
                if (moveStructId != fStruct.StructID)
                {
                    //Since we are accumulating on the designator, might as well increment on the ids
                    mainRif.MaxStruct++;
                    moveStructId = fStruct.StructID;
                    newStructId = RoofImport.STRUCT_PREFIX + mainRif.MaxStruct;
                }
                // A face whose StructID equals the initial empty string keeps the empty new struct
                // id, because no new struct is allocated for it.
                fStruct.StructID = newStructId;

                CombineFace fs = new CombineFace(fStruct.ID, fStruct.Designator, fStruct.StructID);
                mainRif.Faces.Add(fStruct.ID, fs);
            }
        }


        /// <summary>
        /// This should be shared among both cases
        /// </summary>
        /// <param name="origIdStates">this will indicate whether the changes have been made already in the ids array</param>
        private static void ReplacePathIds(string origId, string newId, string[] ids, List<bool> origIdStates)
        {
            if (origId == null || newId == null || ids == null || origIdStates == null) return;
            for (int i = 0; i < ids.Length; i++)
            {
                // Changed must be at least as long as ids, otherwise the index lookup throws.
                if (origIdStates[i]) continue;
                string subId = ids[i];
                if (subId == origId)
                {
                    origIdStates[i] = true;
                    ids[i] = newId;
                    // Only the first unchanged match in each path is replaced, so a path that
                    // lists the same id twice keeps the second occurrence under the old id.
                    return;//guaranteed no duplicate ids in any polygon...
                }
            }
        }

        private static void UniquifyPifElements(CombinePif mainPif, CombinePif subPif)
        {
            if (mainPif == null || subPif == null) return;

            //POINTS
            // Read all points and update their ids
            //Point ref needs to be updated
            Dictionary<string, string> movePointMap = new Dictionary<string, string>(); //key = new id, value = old id for reference updating
            foreach (KeyValuePair<string, CombinePoint> d in subPif.Points)
            {
                CombinePoint pStruct = d.Value;
                string id = pStruct.ID;//unique within each building, but might collide with main's ids
                string newId = "C" + (++mainPif.MaxPoint);
                pStruct.ID = newId;
                CombinePoint ps = new CombinePoint(newId);//Not storing path because no path references.

                movePointMap.Add(newId, id);

                //update struct point ref
                //each struct corresponds to a unique point id anyway
                foreach (KeyValuePair<string, CombineStruct> d2 in subPif.Structs)
                {
                    CombineStruct sStruct = d2.Value;
                    if (sStruct.PointRef == id && !sStruct.PointRefUpdated)
                    {
                        sStruct.PointRef = newId;
                        sStruct.PointRefUpdated = true;
                    }
                }

                //update element point ref
                foreach (KeyValuePair<string, CombineElement> d2 in subPif.Elements)
                {
                    CombineElement eStruct = d2.Value;
                    if (eStruct.PointRef == id && !eStruct.PointRefUpdated)
                    {
                        eStruct.PointRef = newId;
                        eStruct.PointRefUpdated = true;
                    }
                }

                //update terrain location ref point ref
                if (subPif.LocationRefPoint == id && !subPif.LocationRefPtUpdated)
                {
                    subPif.LocationRefPoint = newId;
                    subPif.LocationRefPtUpdated = true;
                }

                //update all the path id references within the main doc's lines (this is every reference)
                foreach (KeyValuePair<string, CombineLine> d2 in subPif.Lines)
                {
                    CombineLine lStruct = d2.Value;
                    RoofImport.ReplacePathIds(id, newId, lStruct.Points, lStruct.Changed);
                }
                mainPif.Points.Add(newId, ps);
            }

            //LINES
            // Read all lines and update their ids
            //Line ref needs to be updated
            Dictionary<string, string> moveLineMap = new Dictionary<string, string>(); //key = new id, value = old id for reference updating
            foreach (KeyValuePair<string, CombineLine> d in subPif.Lines)
            {
                CombineLine lStruct = d.Value;
                string id = lStruct.ID;
                string newId = "L" + (++mainPif.MaxLine);
                lStruct.ID = newId;
                moveLineMap.Add(newId, id);


                //update all the path id references within the main doc's polygons (this is every reference)
                foreach (KeyValuePair<string, CombinePolygon> d2 in subPif.Polygons)
                {
                    CombinePolygon pgStruct = d2.Value;
                    RoofImport.ReplacePathIds(id, newId, pgStruct.Lines, pgStruct.Changed);
                }

                //update all element line ref
                foreach (KeyValuePair<string, CombineElement> d2 in subPif.Elements)
                {
                    CombineElement eStruct = d2.Value;
                    if (eStruct.LineRef == id && !eStruct.LineRefUpdated)
                    {
                        eStruct.LineRef = newId;
                        eStruct.LineRefUpdated = true;
                    }
                }


                CombineLine ls = new CombineLine(newId, lStruct.GetPath());
                mainPif.Lines.Add(newId, ls);
            }

            //POLYGONS
            // Read all polygons and update their ids. No need to update path id references (everything has been updated)
            foreach (KeyValuePair<string, CombinePolygon> d in subPif.Polygons)
            {
                CombinePolygon pgStruct = d.Value;
                //no need to update the path id reference
                pgStruct.ID = "P" + (++mainPif.MaxPoly);

                CombinePolygon pg = new CombinePolygon(pgStruct.ID, pgStruct.GetPath());
                mainPif.Polygons.Add(pgStruct.ID, pg);
            }

            //FACES
            //Need to update designators.
            Dictionary<string, string> moveFaceMap = new Dictionary<string, string>();
            foreach (KeyValuePair<string, CombineFace> d in subPif.Faces)
            {
                CombineFace fStruct = d.Value;
                // The lookup key is OrigID, not ID, so element and prim references that still hold
                // the file's own face id are matched even after the ID is overwritten.
                string id = fStruct.OrigID;
                string newId = "F" + (++mainPif.MaxFace);
                fStruct.ID = newId;
                mainPif.MaxDesignator = FaceDesignator.GetNextDesignator(mainPif.MaxDesignator);
                fStruct.Designator = mainPif.MaxDesignator;
                moveFaceMap.Add(newId, id);

                //update element objectRef
                foreach (KeyValuePair<string, CombineElement> d2 in subPif.Elements)
                {
                    CombineElement eStruct = d2.Value;
                    // ObjectRef is shared by faces, structs and walls; the Updated flag stops a
                    // ref already moved to a new face id from being matched again as a struct or
                    // wall id later.
                    if (eStruct.ObjectRef == id && !eStruct.ObjectRefUpdated)
                    {
                        eStruct.ObjectRef = newId;
                        eStruct.ObjectRefUpdated = true;
                    }
                }

                //update prim faces
                foreach (KeyValuePair<string, CombinePrim> d2 in subPif.Prims)
                {
                    CombinePrim pStruct = d2.Value;
                    RoofImport.ReplacePathIds(id, newId, pStruct.Faces, pStruct.Changed);
                }

                CombineFace fs = new CombineFace(newId, fStruct.Designator, fStruct.StructID);
                mainPif.Faces.Add(newId, fs);
            }

            //ROOFS
            foreach (KeyValuePair<string, CombineRoof> d in subPif.Roofs)
            {
                CombineRoof rStruct = d.Value;
                rStruct.ID = RoofImport.ROOF_PREFIX + (++mainPif.MaxRoof);

                CombineRoof rs = new CombineRoof(rStruct.ID);
                mainPif.Roofs.Add(rStruct.ID, rs);
            }

            //STRUCTS
            Dictionary<string, string> moveStructMap = new Dictionary<string, string>();
            foreach (KeyValuePair<string, CombineStruct> d in subPif.Structs)
            {
                CombineStruct sStruct = d.Value;
                // Structs are renumbered after points, so the PointRef copied below already holds
                // the new point id.
                string id = sStruct.OrigID;
                string newId = RoofImport.STRUCT_PREFIX + (++mainPif.MaxStruct);
                sStruct.ID = newId;
                moveStructMap.Add(newId, id);


                //update element struct ref
                foreach (KeyValuePair<string, CombineElement> d2 in subPif.Elements)
                {
                    CombineElement eStruct = d2.Value;
                    if (eStruct.ObjectRef == id && !eStruct.ObjectRefUpdated)
                    {
                        eStruct.ObjectRef = newId;
                        eStruct.ObjectRefUpdated = true;
                    }
                }

                //Structs don't have face ref (in the pif), so no changes are needed.
                CombineStruct ss = new CombineStruct(newId, sStruct.PointRef);
                mainPif.Structs.Add(newId, ss);
            }

            //WALLS
            Dictionary<string, string> moveWallMap = new Dictionary<string, string>();
            foreach (KeyValuePair<string, CombineWall> d in subPif.Walls)
            {
                CombineWall wStruct = d.Value;
                string id = wStruct.OrigID;
                string newId = RoofImport.WALL_PREFIX + (++mainPif.MaxWall);
                wStruct.ID = newId;
                moveWallMap.Add(newId, id);

                //update element wall ref
                foreach (KeyValuePair<string, CombineElement> d2 in subPif.Elements)
                {
                    CombineElement eStruct = d2.Value;
                    if (eStruct.ObjectRef == id && !eStruct.ObjectRefUpdated)
                    {
                        eStruct.ObjectRef = newId;
                        eStruct.ObjectRefUpdated = true;
                    }
                }

                //Walls don't have face ref, so no changes are needed.
                CombineWall ws = new CombineWall(newId);
                mainPif.Walls.Add(newId, ws);
            }


            //ELEMENTS
            //update all element object ref and point/line refs to their respective memory
            foreach (KeyValuePair<string, CombineElement> d in subPif.Elements)
            {
                CombineElement eStruct = d.Value;

                // Elements are renumbered last because their object, point and line refs were all
                // rewritten in the earlier passes.
                eStruct.ID = "E" + (++mainPif.MaxElement);

                //manipulate the struct and src id, but this was carried out previously

                CombineElement es = new CombineElement(eStruct.ID, eStruct.ObjectRef,
                    eStruct.PointRef, eStruct.LineRef);
                mainPif.Elements.Add(eStruct.ID, es);
            }

            //Other structs not handled yet: Transform, Building, TerrainModel.
            //Prims
            foreach (KeyValuePair<string, CombinePrim> d in subPif.Prims)
            {
                CombinePrim pStruct = d.Value;
                //no need to update the face id reference
                pStruct.ID = RoofImport.PRIM_PREFIX + (++mainPif.MaxPrim);

                CombinePrim pn = new CombinePrim(pStruct.ID, pStruct.GetPath());
                mainPif.Prims.Add(pStruct.ID, pn);
            }
        }


        /// <summary>
        /// Only ids past the "F" and struct prefix lengths are parsed; a suffix that is not a
        /// number leaves tmp at 0 and so never raises a maximum.
        /// </summary>
        private static void GetMaxFaceParams(CombineFace face, ref int maxId, ref string maxDesignator, ref int maxStruct)
        {
            int tmp;
            if (face.ID != null)
            {
                // An id shorter than the prefix makes Substring throw.
                int.TryParse(face.ID.Substring("F".Length), out tmp);
                if (tmp > maxId) maxId = tmp;
            }

            if (face.StructID != null)
            {
                int.TryParse(face.StructID.Substring(RoofImport.STRUCT_PREFIX.Length), out tmp);
                if (tmp > maxStruct) maxStruct = tmp;
            }

            if (face.Designator != null)
            {
                // The designator is kept as the largest one by FaceDesignator order, not by string
                // order.
                if (FaceDesignator.CompareDesignator(face.Designator, maxDesignator) > 0) maxDesignator = face.Designator;
            }
        }

        private static void GetMaxId(string id, ref int maxId)
        {
            if (string.IsNullOrEmpty(id)) return;

            // The prefix is taken from a fixed list; an id matching none keeps its full text,
            // which then parses only if it is all digits.
            int index = GetPrefixLength(id);

            int tmp;
            // A failed parse sets tmp to 0, so an unparsable id never lowers or raises the
            // maximum.
            int.TryParse(id.Substring(index), out tmp);
            if (tmp > maxId) maxId = tmp;
        }

        private static int GetPrefixLength(string id)
        {
            if (string.IsNullOrEmpty(id)) return 0;

            if (id.StartsWith("L")) return "L".Length;
            else if (id.StartsWith("C")) return "C".Length;
            else if (id.StartsWith(RoofImport.PRIM_PREFIX)) return RoofImport.PRIM_PREFIX.Length;
            else if (id.StartsWith("P")) return "P".Length;
            else if (id.StartsWith("E")) return "E".Length;
            else if (id.StartsWith(RoofImport.WALL_PREFIX)) return RoofImport.WALL_PREFIX.Length;
            else if (id.StartsWith(RoofImport.STRUCT_PREFIX)) return RoofImport.STRUCT_PREFIX.Length;
            else if (id.StartsWith(RoofImport.ROOF_PREFIX)) return RoofImport.ROOF_PREFIX.Length;
            else if (id.StartsWith("F")) return "F".Length;

            return 0;
        }

        private static void ReadStructElement(ISketchXMLElement structEle, CombinePif pif, bool mainRoof)
        {
            if (structEle == null || pif == null) return;

            string structId = structEle.GetAttributeValue(ATTR_ID);
            string structPointRef = structEle.GetAttributeValue(ATTR_POINT_REF);
            CombineStruct structSt = new CombineStruct(structId, structPointRef);
            // Dictionary.Add throws on a repeated id or a null id, so each struct id must be
            // unique and present.
            pif.Structs.Add(structId, structSt);

            if (mainRoof)
            {
                int max = pif.MaxStruct;
                GetMaxId(structId, ref max);
                pif.MaxStruct = max;
            }
        }
        private static void ReadRoofElement(ISketchXMLElement roofEle, CombinePif pif, bool mainRoof)
        {
            if (roofEle == null || pif == null) return;

            string roofId = roofEle.GetAttributeValue(ATTR_ID);
            CombineRoof roofSt = new CombineRoof(roofId);
            pif.Roofs.Add(roofId, roofSt);

            if (mainRoof)
            {
                int max = pif.MaxRoof;
                GetMaxId(roofId, ref max);
                pif.MaxRoof = max;
            }

            //no point being an id in the pif(pntProps).
            //Also no ids in the structure, points are accessed via the struct's ref
        }
        private static void ReadFaceElement(ISketchXMLElement faceEle, CombinePif pif, bool mainRoof)
        {
            if (faceEle == null || pif == null) return;

            string faceId = faceEle.GetAttributeValue(ATTR_ID);
            string faceDesignator = faceEle.GetAttributeValue(ATTR_DESIGNATOR);
            CombineFace faceSt = new CombineFace(faceId, faceDesignator, null);
            pif.Faces.Add(faceId, faceSt);

            if (mainRoof)
            {
                int maxId = pif.MaxFace;
                string maxDes = pif.MaxDesignator;
                // maxStruct is a throwaway here: struct maxima in a pif come from struct elements,
                // not faces, and the face is built with a null StructID anyway.
                int maxStruct = 0;
                GetMaxFaceParams(faceSt, ref maxId, ref maxDes, ref maxStruct);
                pif.MaxFace = maxId;
                pif.MaxDesignator = maxDes;
            }
        }


        private static void ReadPolygonElement(ISketchXMLElement polyEle, CombineRif rif, bool mainRoof)
        {
            if (polyEle == null || rif == null) return;

            string polyId = polyEle.GetAttributeValue(ATTR_ID);
            // A polygon without an id is skipped, so it is neither renumbered nor counted in the
            // maximum.
            if (polyId == null) return;

            string linePath = polyEle.GetAttributeValue(ATTR_PATH);
            CombinePolygon poly = new CombinePolygon(polyId, linePath);
            rif.Polygons.Add(polyId, poly);

            if (mainRoof)
            {
                int max = rif.MaxPoly;
                GetMaxId(polyId, ref max);
                rif.MaxPoly = max;
            }
        }

        private static void ReadPrimElement(ISketchXMLElement primEle, CombinePif pif, bool mainRoof)
        {
            if (primEle == null || pif == null) return;

            string primId = primEle.GetAttributeValue(ATTR_ID);
            string facePath = primEle.GetAttributeValue(ATTR_FACES);

            CombinePrim prim = new CombinePrim(primId, facePath);
            // Prims with a repeated id keep the first one read; a null id would still make the
            // lookup throw.
            if (!pif.Prims.ContainsKey(primId)) pif.Prims.Add(primId, prim);

            if (mainRoof)
            {
                int max = pif.MaxPrim;
                GetMaxId(primId, ref max);
                pif.MaxPrim = max;
            }
        }
        private static void ReadWallElement(ISketchXMLElement wallEle, CombinePif pif, bool mainRoof)
        {
            if (wallEle == null || pif == null) return;

            string wallId = wallEle.GetAttributeValue(ATTR_ID);
            CombineWall wallSt = new CombineWall(wallId);
            pif.Walls.Add(wallId, wallSt);

            if (mainRoof)
            {
                int max = pif.MaxWall;
                GetMaxId(wallId, ref max);
                pif.MaxWall = max;
            }
        }
        private static void ReadElementElement(ISketchXMLElement eleEle, CombinePif pif, bool mainRoof)
        {
            if (eleEle == null || pif == null) return;

            string elementId = eleEle.GetAttributeValue(ATTR_ID);
            string elementObjRef = eleEle.GetAttributeValue(ATTR_OBJECT_REF);
            string elementLineRef = eleEle.GetAttributeValue(ATTR_LINE_REF);
            string elementPointRef = eleEle.GetAttributeValue(ATTR_POINT_REF);
            CombineElement eleSt = new CombineElement(elementId, elementObjRef, elementPointRef, elementLineRef);
            // A repeated element id throws here, unlike prims.
            pif.Elements.Add(elementId, eleSt);

            if (mainRoof)
            {
                int max = pif.MaxElement;
                GetMaxId(elementId, ref max);
                pif.MaxElement = max;
            }
        }



        private static void ReadLineElement(ISketchXMLElement lineEle, CombineRif rif, bool mainRoof)
        {
            if (lineEle == null || rif == null) return;

            string lineId = lineEle.GetAttributeValue(ATTR_ID);
            string linePath = lineEle.GetAttributeValue(ATTR_PATH);
            CombineLine line = new CombineLine(lineId, linePath);
            // A repeated line id throws here; lines do not skip duplicates.
            rif.Lines.Add(lineId, line);

            if (mainRoof)
            {
                int max = rif.MaxLine;
                GetMaxId(lineId, ref max);
                rif.MaxLine = max;
            }
        }
        private static void ReadPointElement(ISketchXMLElement pointEle, CombineRif rif, bool mainRoof)
        {
            if (pointEle == null || rif == null) return;

            string pointId = pointEle.GetAttributeValue(ATTR_ID);
            CombinePoint point = new CombinePoint(pointId);
            rif.Points.Add(pointId, point);

            if (mainRoof)
            {
                int max = rif.MaxPoint;
                GetMaxId(pointId, ref max);
                rif.MaxPoint = max;
            }
        }
    }
}
