/*
 * Answers report questions about sketch documents by walking a chain of ABPair filters. Each
 * pair's Answer selects a document index, structure, level, material, wall, face or page, and its
 * Next pair narrows the query further, while this.QuestionID names the value wanted at the end of
 * the chain. The methods hand the remaining chain down in the order document, structure, level,
 * then wall, face, roof report or waste. Each one stores its result in _answer and returns an
 * ABStatus. Two pieces of state are shared: _sketchStructureID, set while resolving a structure
 * and read later when building wall images, and _cachedSktLevelRoofInfo, which is refreshed
 * through UpdateLevelRoofInfoIfNeeded before any read. Image questions do not render anything;
 * their print parameters are packed into a string answer.
 */
using Core.Data;
using Core.Rpt.Data;
using Core.Sys;
using Sketch.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Rpt.ProjAB
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        /// <summary>
        /// Picks the overhead roof image for a project, returning false with a null doc when there
        /// is none. An image counts only if its lower-cased Type equals "overhead" and it is not
        /// excluded from reports. When aerial images are given, candidates are scanned from last to
        /// first, and the first one whose group's aerial image has ProviderID "1001" wins.
        /// Otherwise the last candidate in list order is used. Example: with candidates A, B and C,
        /// if C's group has another provider and B's group has "1001", B is returned; if no group
        /// matches, C is returned.
        /// </summary>
        internal static bool GetRoofOverheadImage([NotNull] ProjImagesDoc images, [CanBeNull] AerialImagesDoc aerialImages, [CanBeNull] out ProjImageDoc doc)
        {
            // Collects the qualifying images first so that the later aerial-provider pass can
            // choose among them, and fall back to the last one if it finds nothing.
            List<ProjImageDoc> overheadImages = new List<ProjImageDoc>();
            if (images.GetFirst(out doc))
            {
                // The out parameter doc doubles as the iteration cursor: GetFirst seeds it and
                // GetNext advances it by ref.
                do
                {
                    if (doc != null)
                    {
                        string type = doc.Type.ToLower();

                        if (type.CompareTo(@"overhead") == 0 && doc.ExcludeFromReports == false)
                        {
                            overheadImages.Add(doc);
                        }
                    }
                } while (images.GetNext(ref doc));
            }

            if (overheadImages.Count > 0)
            {
                if ((aerialImages != null))
                {
                    // Walks backwards so that later overhead images take priority over earlier
                    // ones when several belong to groups with a matching provider.
                    for (int i = overheadImages.Count - 1; i >= 0; i--)
                    {
                        foreach (AerialImageDoc aerialImage in aerialImages)
                        {
                            if (overheadImages[i].GroupID == aerialImage.GroupID)
                            {
                                // Only the provider of the first aerial image sharing this group
                                // is checked; the break below moves on to the next overhead image
                                // whether or not it matched.
                                if (aerialImage.ProviderID == @"1001")
                                {
                                    doc = overheadImages[i];
                                    return true;
                                }

                                break;
                            }
                        }
                    }
                }

                // No provider match, or no aerial images at all, so the last qualifying overhead
                // image is used.
                doc = overheadImages[overheadImages.Count - 1];
                return true;
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// Handles roof totals across every sketch document, summing over all levels of each
        /// document's proposed structure. When the filter has a qualifier, the only case handled is
        /// the overhead roof image. Any other qualifier, or any other question, returns NotHandled.
        /// </summary>
        private ABStatus GetValueFromSketchDocRoofRpt([NotNull] ABPair filter)
        {
            ABPair next = filter.Next;
            if (next != null)
            {
                switch (next.Question.QuestionID)
                {
                    // Succeeds only if the project has image records and a qualifying overhead
                    // image; the chosen image is then answered through GetValueFromImage.
                    case (int)ABID.RoofOverheadImage:
                        Ixrerio.Data.ProjDoc.ProjImagesDoc proj_images;

                        ProjImageDoc doc;
                        // See if this project has a overhead roof image, and if so, return it.
                        if (GetProjImages(out proj_images) && proj_images != null && GetRoofOverheadImage(proj_images, _estData.Info.AerialImages, out doc) && doc != null)
                            return GetValueFromImage(doc);
                        else
                            return ABStatus.NotHandled;
                }
                return ABStatus.NotHandled;
            }
            // simple (no detail or extra info needed)
            switch ((ABID)this.QuestionID)
            {
                // Each total case below repeats the same loop. Documents without a proposed
                // structure are skipped, and the value is summed from every level's roof
                // annotation info, so a project with no proposed structures answers 0.
                case ABID.PERIMETER:
                    Double perimSum = 0;
                    for (int i = 0; i < _estData.SketchDocument.DocCount; ++i)
                    {
                        IStructure proposed = _estData.GetSketchProposedStructure(i);
                        if (proposed == null)
                            continue;

                        List<ILevel> levels = proposed.GetLevels();
                        foreach (var level in levels)
                        {
                            perimSum += level.GetRoofAnnotationInfo().PerimeterTotal;
                        }
                    }

                    _answer = perimSum;

                    break;
                case ABID.R:
                    Double ridgeSum = 0;
                    for (int i = 0; i < _estData.SketchDocument.DocCount; ++i)
                    {
                        IStructure proposed = _estData.GetSketchProposedStructure(i);
                        if (proposed == null)
                            continue;

                        List<ILevel> levels = proposed.GetLevels();
                        foreach (var level in levels)
                        {
                            ridgeSum += level.GetRoofAnnotationInfo().RidgeLengthTotal;
                        }
                    }

                    _answer = ridgeSum;

                    break;
                case ABID.HIP:
                    Double hipSum = 0;
                    for (int i = 0; i < _estData.SketchDocument.DocCount; ++i)
                    {
                        IStructure proposed = _estData.GetSketchProposedStructure(i);
                        if (proposed == null)
                            continue;

                        List<ILevel> levels = proposed.GetLevels();
                        foreach (var level in levels)
                        {
                            hipSum += level.GetRoofAnnotationInfo().HipLengthTotal;
                        }
                    }

                    _answer = hipSum;

                    break;
                case ABID.VALLEYS:
                    Double valleySum = 0;
                    for (int i = 0; i < _estData.SketchDocument.DocCount; ++i)
                    {
                        IStructure proposed = _estData.GetSketchProposedStructure(i);
                        if (proposed == null)
                            continue;

                        List<ILevel> levels = proposed.GetLevels();
                        foreach (var level in levels)
                        {
                            valleySum += level.GetRoofAnnotationInfo().ValleyTotal;
                        }
                    }

                    _answer = valleySum;

                    break;
                case ABID.ROOF_FACE_AREA:
                    Double areaSum = 0;
                    for (int i = 0; i < _estData.SketchDocument.DocCount; ++i)
                    {
                        IStructure proposed = _estData.GetSketchProposedStructure(i);
                        if (proposed == null)
                            continue;

                        List<ILevel> levels = proposed.GetLevels();
                        foreach (var level in levels)
                        {
                            areaSum += level.GetRoofAnnotationInfo().AreaTotal;
                        }
                    }

                    _answer = areaSum;

                    break;
                case ABID.SQUARES:
                    Double squaresSum = 0;
                    for (int i = 0; i < _estData.SketchDocument.DocCount; ++i)
                    {
                        IStructure proposed = _estData.GetSketchProposedStructure(i);
                        if (proposed == null)
                            continue;

                        List<ILevel> levels = proposed.GetLevels();
                        foreach (var level in levels)
                        {
                            squaresSum += level.GetRoofAnnotationInfo().SquaresTotal;
                        }
                    }

                    _answer = squaresSum;

                    break;
                // Averages only levels whose average slope is not zero. Example: level slopes 4, 0
                // and 6 give (4 + 6) / 2 = 5. If every level is zero, or there are no levels, the
                // answer is 0.0 and no division takes place.
                case ABID.SketchDocRoofAvgSlope:
                    Double slope = 0, slopeCnt = 0;
                    for (int i = 0; i < _estData.SketchDocument.DocCount; ++i)
                    {
                        IStructure proposed = _estData.GetSketchProposedStructure(i);
                        if (proposed == null)
                            continue;

                        List<ILevel> levels = proposed.GetLevels();
                        foreach (var level in levels)
                        {
                            Double levelSlope = level.GetRoofAnnotationInfo().AverageSlope;
                            if (Core.Sys.SysMath.DoubleEQ(levelSlope, 0) == false)
                            {
                                slope += levelSlope;
                                slopeCnt++;
                            }
                        }
                    }

                    _answer = slopeCnt > 0 ? (slope / slopeCnt) : 0.0;
                    break;

                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// Entry point for per-document sketch questions. The filter's Answer must be a single int,
        /// which is the document index; wildcard answers and answers of any other type are
        /// rejected. With no further qualifier, document-level questions are answered here.
        /// Otherwise the view, structure or flooring-material qualifier is passed on with the
        /// document index.
        /// </summary>
        private ABStatus GetValueFromSketchDocs([NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;
            if (!(filter.Answer.Answer is int))
                return ABStatus.WildcardNotSupported;

            int docIdx = filter.Answer.GetInt();

            ABPair next = filter.Next;
            if (next == null)
            {
                // simple (no detail or extra info needed)
                switch ((ABID)this.QuestionID)
                {
                    case ABID.HAS_FLOORING_DIAGRAMS:
                        // The takeoff is updated before the flooring material count is read, as
                        // every flooring question in this file does before reading takeoff values.
                        UpdateTakeoffIfNeeded();
                        _answer = (_estData.SketchDocument.GetFlooringMaterialCount(docIdx) > 0);
                        break;
                    case ABID.SketchDocUsingExistingProposed:
                        _answer = _estData.SketchDocument.UsingExistingProposed(docIdx);
                        break;
                    default:
                        return ABStatus.NotHandled;
                }
                return ABStatus.OK;
            }

            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.SKETCH_VIEW:
                    return GetValueFromSketchView(next, docIdx);

                case ABID.SKETCH_STRUCTURE:                  // structure/level qualifier
                    // The structure ID is resolved and remembered before descending, because wall
                    // images later read _sketchStructureID.
                    long structID = GetSketchStructID(next, docIdx);
                    return GetValueFromSketchStructure(next, docIdx, structID);

                case ABID.FLOORING_MATERIAL:
                    // could have two be two qualifiers for material within a sketch document (by matIdx) e.x. UsingMatCuts(Doc(N).FirstFlooringMat)
                    return GetValueFromSketchFlooringMaterial(next, docIdx, next.Answer.GetInt());
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Turns the structure qualifier into an ID. "P" or "E", matched case-insensitively,
        /// selects the document's proposed or existing structure, and any other answer is read as a
        /// numeric ID. Example: "p" yields the proposed structure's ID, or 0 when the document has
        /// none. The result is also stored in _sketchStructureID for wall image requests further
        /// down the chain.
        /// </summary>
        private long GetSketchStructID([NotNull] ABPair next, int docIdx)
        {
            long result = 0;

            if ((next.Answer.Answer is string) && (0 == String.Compare(next.Answer.GetString(), "P", true)))
            {
                IStructure proposed = _estData.GetSketchProposedStructure(docIdx);

                if (proposed != null)
                    result = (long)proposed.ID;
            }
            else if ((next.Answer.Answer is string) && (0 == String.Compare(next.Answer.GetString(), "E", true)))
            {
                IStructure existing = _estData.GetSketchExistingStructure(docIdx);

                if (existing != null)
                    result = (long)existing.ID;
            }
            else
                result = next.Answer.GetLong();

            _sketchStructureID = result;
            return result;
        }

        /// <summary>
        /// Answers questions about one flooring material, identified by document and material
        /// index. It dispatches further to material cuts or floor-plan pages when a qualifier
        /// follows.
        /// </summary>
        private ABStatus GetValueFromSketchFlooringMaterial([NotNull] ABPair filter, int docIdx, int matIdx)
        {
            ABPair next = filter.Next;
            if (next == null)
            {
                // UsingSketches/SketchDocuments(Doc(a)).FlooringMatByIndex(n).Image
                if ((ABID)this.QuestionID == ABID.IMAGE)
                    return GetValueFromSketchImage(_estData.SketchDocument, filter, ABID.FLOORING_MATERIAL, matIdx, -1, docIdx);

                // simple (no detail or extra info needed)
                UpdateTakeoffIfNeeded();
                switch ((ABID)this.QuestionID)
                {
                    case ABID.MATERIAL:
                        _answer = (_estData.SketchDocument.GetFlooringMaterialCode(docIdx, matIdx));
                        break;
                    case ABID.SQ_FEET:
                        _answer = _estData.SketchDocument.GetFlooringMaterialSqFeet(docIdx, matIdx);
                        break;
                    case ABID.SketchFlooringMatWasteRate:
                        // The stored waste rate is reported as a percentage, so a stored 0.15
                        // becomes 15.
                        _answer = _estData.SketchDocument.GetFlooringMaterialWasteRate(docIdx, matIdx) * 100;
                        break;
                    case ABID.SIZE:
                        _answer = _estData.SketchDocument.GetFlooringMaterialRollSize(docIdx, matIdx);
                        break;
                    case ABID.SketchFlooringMatCutCount:
                        _answer = _estData.SketchDocument.GetFlooringMaterialCutCount(docIdx, matIdx);
                        break;
                    case ABID.SQ_YARDS:
                        _answer = _estData.SketchDocument.GetFlooringMaterialSqYardsOrMeters(docIdx, matIdx);
                        break;
                    default:
                        return ABStatus.NotHandled;
                }
                return ABStatus.OK;
            }

            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.MATERIAL_CUTS: // material cut qualifier
                    return GetValueFromSketchMaterialCuts(next, docIdx, matIdx);
                case ABID.SketchFlooringMatFloorPlan:
                    // The floor-plan qualifier's Answer gives the page index passed to the image
                    // encoder.
                    int pageIdx = next.Answer.GetInt();
                    return GetValueFromSketchImage(_estData.SketchDocument, next, ABID.SketchFlooringMatFloorPlan, matIdx, pageIdx, docIdx);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Answers questions about one cut of a flooring material; the filter's Answer is the cut
        /// index. The string-valued getters fill answerStr through ref, and that string becomes the
        /// answer.
        /// </summary>
        private ABStatus GetValueFromSketchMaterialCuts([NotNull] ABPair filter, int docIdx, int matIdx)
        {
            ABPair next = filter.Next;
            if (next != null)
                return ABStatus.OK;

            UpdateTakeoffIfNeeded();
            int cutIdx = filter.Answer.GetInt();
            string answerStr = "";
            switch ((ABID)this.QuestionID)
            {
                case ABID.CUT_IDX:
                    _estData.SketchDocument.GetFlooringMaterialCutLetter(docIdx, matIdx, cutIdx, ref answerStr);
                    _answer = answerStr;
                    break;
                case ABID.DIMENSIONS:
                    _estData.SketchDocument.GetFlooringMaterialCutDimensions(docIdx, matIdx, cutIdx, ref answerStr);
                    _answer = answerStr;
                    break;
                case ABID.ROOM:
                    _estData.SketchDocument.GetFlooringMaterialCutRoom(docIdx, matIdx, cutIdx, ref answerStr);
                    _answer = answerStr;
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// The structure must exist in the document, or no answer is given. At the leaf, its
        /// display name or whether it is a roof is reported, and a level qualifier is passed on
        /// with the level ID taken from its Answer.
        /// </summary>
        private ABStatus GetValueFromSketchStructure([NotNull] ABPair filter, int docIdx, long structID)
        {
            if (!_estData.SketchHasStructID(docIdx, structID))
                return ABStatus.NoAnswer;
            ABPair next = filter.Next;
            if (next == null)
            {
                switch ((ABID)this.QuestionID)
                {
                    case ABID.SKETCH_STRUCTNAME:
                        IStructure structure = _estData.SketchDocument.GetStructureByID(docIdx, (SktID)structID);
                        if (structure != null)
                        {
                            string grpDesc = structure.Name;
                            // The structure name is passed through Translator.GrpDescToDisplay
                            // rather than returned raw.
                            _answer = Translator.GrpDescToDisplay(grpDesc);
                            return ABStatus.OK;
                        }
                        return ABStatus.NoAnswer;

                    case ABID.IsRoof:
                        IStructure skt_struct = _estData.SketchDocument.GetStructureByID(docIdx, (SktID)structID);
                        if (skt_struct != null)
                        {
                            // True only when the structure type is exactly Roof.
                            _answer = skt_struct.StructureType == StructureType.Roof;
                            return ABStatus.OK;
                        }
                        return ABStatus.NoAnswer;

                    default:
                        return ABStatus.NotHandled;
                }
            }
            else if (next.Question.QuestionID == (int)ABID.SketchLevelInfo)
            {
                long levelID = next.Answer.GetLong();
                return GetValueFromSketchLevel(next, docIdx, structID, levelID);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Answers level-scoped questions once the level is confirmed to exist in the given
        /// document and structure. Roof values are read from _cachedSktLevelRoofInfo after
        /// UpdateLevelRoofInfoIfNeeded refreshes it for this level, so each case must call the
        /// update before reading the cache. Qualifiers select a wall, roof face, roof report page
        /// or waste figures. Any other qualifier falls back to an image of the level.
        /// </summary>
        private ABStatus GetValueFromSketchLevel([NotNull] ABPair filter, int docIdx, long structID, long levelID)
        {
            if (!_estData.SketchHasLevelID(docIdx, structID, levelID))
                return ABStatus.NoAnswer;
            ABPair next = filter.Next;
            if (next == null)
            {
                switch ((ABID)this.QuestionID)
                {
                    case ABID.SKETCH_LVL_NAME:
                        string levelName = _estData.GetSketchLevelName(docIdx, structID, levelID);
                        // The document name is added only when there are several documents, so
                        // that level names stay unambiguous. Example: with two documents, a level
                        // "Main" in document "Garage" becomes "Garage", the delimiter, then
                        // "Main".
                        if (_estData.SketchDocument.DocCount > 1)
                            levelName = _estData.SketchDocument.GetName(docIdx) + GROUPING_HIERARCHY_DESC_DELIMITER + levelName;
                        _answer = levelName;
                        break;

                    case ABID.HAS_WALL_IMAGES:
                        UpdateTakeoffIfNeeded();
                        _answer = _estData.GetSketchLevel(docIdx, structID, levelID).GetWallCount() > 0;
                        break;

                    case ABID.IS_EMPTY:
                        ILevel lvl = _estData.GetSketchLevel(docIdx, structID, levelID);
                        if (lvl != null)
                        {
                            _answer = lvl.IsEmpty();
                        }
                        else
                        {
                            // A level that cannot be fetched is reported as empty.
                            _answer = true;
                        }
                        break;

                    case ABID.IMAGE:
                        // The level image uses the level ID as the item ID and no page index.
                        return GetValueFromSketchImage(_estData.SketchDocument, filter, ABID.SketchLevelInfo, levelID, -1, docIdx);

                    case ABID.ROOF_FACE_AREA:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.AreaTotal;
                        break;
                    case ABID.SQUARES:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.SquaresTotal;
                        break;

                    case ABID.PERIMETER:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.PerimeterTotal;
                        break;
                    case ABID.SLOPE:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.AverageSlope;
                        break;
                    case ABID.ROOF_FACE_COUNT:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        // The face count comes from the same cached roof info that
                        // GetValueFromSketchRoofFace indexes into.
                        _answer = _cachedSktLevelRoofInfo.Faces.Count;
                        break;
                    case ABID.R:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.RidgeLengthTotal;
                        break;
                    case ABID.HIP:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.HipLengthTotal;
                        break;
                    case ABID.VALLEYS:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.ValleyTotal;
                        break;
                    case ABID.ROOF_EAVE:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.EaveTotal;
                        break;
                    case ABID.SketchLevelRoofRakeTotal:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.RakeTotal;
                        break;

                    default:
                        return ABStatus.NotHandled;
                }
                return ABStatus.OK;
            }
            // else
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.SKETCH_WALL:
                    int wallID = next.Answer.GetInt();
                    return GetValueFromSketchWall(next, docIdx, structID, levelID, wallID);

                case ABID.ROOF_FACE:
                    return GetValueFromSketchRoofFace(next, docIdx, structID, levelID);

                case ABID.ROOF_RPT:
                    return GetValueFromSketchRoofRpt(next, docIdx, levelID);

                case ABID.WASTE:
                    return GetValueFromSketchAreaWaste(next, docIdx, structID, levelID);

                case ABID.SketchLevelAreaWasteTotal:
                    return GetValueFromSketchAreaWasteTotal(next, docIdx, structID, levelID);

                default:
                    // An unrecognised qualifier still yields a level image. The level pair itself
                    // is passed on, so the print width, height and flags are read from every pair
                    // after it.
                    return GetValueFromSketchImage(_estData.SketchDocument, filter, ABID.SketchLevelInfo, levelID, -1, docIdx);
            }
        }

        /// <summary>
        /// Only image questions are answered for a wall. The wall ID must be below the level's wall
        /// count, and the level object itself is handed to the image encoder so that its ID can
        /// stand in for the page index.
        /// </summary>
        private ABStatus GetValueFromSketchWall([NotNull] ABPair filter, int docIdx, long structID, long levelID, int wallID)
        {
            ILevel level = _estData.GetSketchLevel(docIdx, structID, levelID);
            if (level == null || wallID >= level.GetWallCount())
                return ABStatus.NoAnswer;

            switch ((ABID)this.QuestionID)
            {
                case ABID.IMAGE:
                    return GetValueFromSketchImage(level, filter, ABID.SKETCH_WALL, wallID, -1, docIdx);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Answers a question about one roof face, selected by the filter's Answer as an index into
        /// the cached face collection. The index is checked against the face count before the
        /// lookup. The face is then taken by position, in the order the Faces collection enumerates
        /// its values.
        /// </summary>
        private ABStatus GetValueFromSketchRoofFace([NotNull] ABPair filter, int docIdx, long structID, long levelID)
        {
            ABPair next = filter.Next;
            if (next != null)
                return ABStatus.NotHandled;

            int faceIndex = filter.Answer.GetInt();

            ILevel sketchLevel = _estData.GetSketchLevel(docIdx, structID, levelID);
            // The cache is refreshed before it is checked, so the face count below reflects this
            // level.
            UpdateLevelRoofInfoIfNeeded(sketchLevel, docIdx, structID);

            if (sketchLevel == null || faceIndex >= _cachedSktLevelRoofInfo.Faces.Count)
                return ABStatus.NoAnswer;

            RoofAnnotationFaceInfo faceInfo;
            if ((faceInfo = _cachedSktLevelRoofInfo.Faces.Values.ElementAtOrDefault(faceIndex)) == null)
                return ABStatus.NoAnswer;

            switch ((ABID)this.QuestionID)
            {
                case ABID.NAME:
                    _answer = faceInfo.Face;
                    break;
                case ABID.AREA:
                    _answer = faceInfo.Area;
                    break;
                case ABID.SQUARES:
                    _answer = faceInfo.Squares;
                    break;
                case ABID.SLOPE:
                    _answer = faceInfo.Slope;
                    break;
                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// A view is named by the filter's string Answer; an empty or null name means the filter is
        /// incomplete. For image questions the view is looked up by name in the document, and the
        /// result is used as the item ID.
        /// </summary>
        private ABStatus GetValueFromSketchView([NotNull] ABPair filter, int docIdx)
        {
            string viewName = filter.Answer.GetString();
            if (string.IsNullOrEmpty(viewName))
                return ABStatus.IncompleteFilter;

            switch ((ABID)this.QuestionID)
            {
                case ABID.SketchViewName:
                    _answer = viewName;
                    break;
                case ABID.IMAGE:
                    return GetValueFromSketchImage(_estData.SketchDocument, filter, ABID.SKETCH_VIEW, _estData.GetSketchViewByName(docIdx, viewName), -1, docIdx);
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// The roof report qualifier's Answer is a page index, and the pair after it must be AREA
        /// or PERIMETER. That ID is passed on as the image type, together with the level ID and
        /// page.
        /// </summary>
        private ABStatus GetValueFromSketchRoofRpt([NotNull] ABPair filter, int docIdx, long levelID)
        {
            int pageIdx = filter.Answer.GetInt();
            ABPair next = filter.Next;

            if (next == null)
                return ABStatus.NotHandled;

            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.AREA:
                    return GetValueFromSketchImage(_estData.SketchDocument, next, ABID.AREA, levelID, pageIdx, docIdx);

                case ABID.PERIMETER:
                    return GetValueFromSketchImage(_estData.SketchDocument, next, ABID.PERIMETER, levelID, pageIdx, docIdx);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Returns only the waste portion of the level's roof area or squares, not the total with
        /// waste. The rate comes from Calculate.PercentToRate applied to the filter's integer
        /// Answer. Example: with a rate of 0.1, an area of 2000 gives 200.
        /// </summary>
        private ABStatus GetValueFromSketchAreaWaste([NotNull] ABPair filter, int docIdx, long structID, long levelID)
        {
            ABPair next = filter.Next;
            if (next != null)
                return ABStatus.NotHandled;

            Double result = 0;
            switch ((ABID)this.QuestionID)
            {
                case ABID.ROOF_FACE_AREA: // add wastage amount, not total =
                    UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                    result = _cachedSktLevelRoofInfo.AreaTotal;

                    double wasteRate = Calculate.PercentToRate(filter.Answer.GetInt());
                    result *= wasteRate;
                    break;

                case ABID.SQUARES:	// convert wastage amount to squares to show
                    UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                    result = _cachedSktLevelRoofInfo.SquaresTotal;

                    double wasteRateSq = Calculate.PercentToRate(filter.Answer.GetInt());
                    result *= wasteRateSq;
                    break;

                default:
                    return ABStatus.NotHandled;
            }

            _answer = result;
            return ABStatus.OK;
        }

        /// <summary>
        /// Same as GetValueFromSketchAreaWaste, but the base amount is added back to give the total
        /// with waste. Example: with a rate of 0.1, an area of 2000 gives 2000 * 0.1 + 2000 = 2200.
        /// </summary>
        private ABStatus GetValueFromSketchAreaWasteTotal([NotNull] ABPair filter, int docIdx, long structID, long levelID)
        {
            ABPair next = filter.Next;
            if (next != null)
                return ABStatus.NotHandled;

            Double result = 0;
            switch ((ABID)this.QuestionID)
            {
                case ABID.ROOF_FACE_AREA:
                    UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                    result = _cachedSktLevelRoofInfo.AreaTotal;

                    double wasteRate = Calculate.PercentToRate(filter.Answer.GetInt());
                    result = (result * wasteRate) + result;
                    break;

                case ABID.SQUARES:
                    UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                    result = _cachedSktLevelRoofInfo.SquaresTotal;

                    double wasteRateSq = Calculate.PercentToRate(filter.Answer.GetInt());
                    result = (result * wasteRateSq) + result;
                    break;

                default:
                    return ABStatus.NotHandled;
            }

            _answer = result;
            return ABStatus.OK;
        }

        /// <summary>
        /// Reads image print settings from every pair after the filter, starting from defaults of
        /// 100 by 100 and no flags. A later pair of the same kind overrides an earlier one. Flags
        /// are given as a string, and a value that does not parse as an unsigned integer leaves the
        /// current flags unchanged. Example: pairs setting width 300 and flags "x" give 300 by 100
        /// with flags 0.
        /// </summary>
        internal static void GetSketchImagePrintInfo([NotNull] ABPair filter, out int sketchPrintWidth, out int sketchPrintHeight, out uint sketchPrintFlags)
        {
            sketchPrintWidth = 100;
            sketchPrintHeight = 100;
            sketchPrintFlags = 0;

            for (ABPair p = filter.Next; p != null; p = p.Next)
            {
                switch ((ABID)p.Question.QuestionID)
                {
                    case ABID.SKETCH_PRINT_WIDTH:
                        sketchPrintWidth = p.Answer.GetInt();
                        break;
                    case ABID.SKETCH_PRINT_HEIGHT:
                        sketchPrintHeight = p.Answer.GetInt();
                        break;
                    case ABID.SKETCH_PRINT_FLAGS:
                        uint printFlags;
                        if (uint.TryParse(p.Answer.GetString(), out printFlags))
                            sketchPrintFlags = printFlags;
                        break;
                }
            }
        }

        /// <summary>
        /// Packs the parameters of an image request into a string answer for IMAGE questions; any
        /// other question is not handled. The meaning of itemID depends on the caller: a level ID,
        /// material index, wall ID or looked-up view. pageIdx is -1 when there is no page, and a
        /// null document object gives no answer.
        /// </summary>
        private ABStatus GetValueFromSketchImage(IDocumentObject docObj, [NotNull] ABPair filter, ABID imageType, long itemID, int pageIdx, int docIdx)
        {
            if (docObj == null)
                return ABStatus.NoAnswer;

            // these are filled out from filter
            int sketchPrintWidth;
            int sketchPrintHeight;
            uint sketchPrintFlags;
            // The print settings are read from the pairs after the filter that was passed in, so
            // callers choose where in the chain the settings start.
            GetSketchImagePrintInfo(filter, out sketchPrintWidth, out sketchPrintHeight, out sketchPrintFlags);

            switch ((ABID)this.QuestionID)
            {
                case ABID.IMAGE:
                    // Only wall images carry the structure ID remembered by GetSketchStructID, and
                    // they replace the page index with the owning level's ID. All other image
                    // types send -1 as the structure ID.
                    long structID = imageType == ABID.SKETCH_WALL ? _sketchStructureID : -1;
                    if ((int)imageType == (int)ABID.SKETCH_WALL)
                        pageIdx = (int)docObj.ID;

                    // we convert the relevant args into a string answer; these will have to be decoded by the report type print processors...

                    _answer = SketchCallbackParams.ConvertToString(sketchPrintHeight, sketchPrintWidth, docIdx, (int)imageType, pageIdx, itemID, structID, sketchPrintFlags, false);
                    break;

                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }
    }
}
