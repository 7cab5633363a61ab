/*
 * Answers estimate questions about sketch images, roof figures, material takeoffs, print settings
 * and price-list variations by walking a linked chain of ABPair filters. Each GetValueFrom method
 * reads the pair it is given and either its Next pair or the class's requested QuestionID, then
 * either stores a value in _answer and returns OK, or returns NotFound, NotHandled or
 * InvalidAnswer. Image questions draw nothing at this point: they pack sizes, flags and IDs into a
 * SketchCallbackParams answer, and the public GetValueFromSketchImage overload later takes
 * matching values back and writes the PDF content. Roof questions call UpdateLevelRoofInfoIfNeeded
 * before reading the shared _cachedSktLevelRoofInfo, so that call must stay ahead of every read of
 * the cache.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using System;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist.Calculations;
using ResxDimImages = Jalterel.Core.ResourceStrings.Data.ResxFiles.DimImages;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.Extensions;

namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        /// <summary>
        /// Reads optional print width, height and flags from the pairs after filter. The walk
        /// starts at filter.Next, so the filter pair itself is never read as a setting. Defaults
        /// are 100 by 100 with no flags. Each matching pair overwrites the value, so if a question
        /// appears twice the later pair wins. A flags answer that does not parse as an unsigned
        /// integer, such as text, a negative number or an empty string, is ignored and the earlier
        /// value stays.
        /// </summary>
        public static void GetSketchImagePrintInfo(ABPair filter, out int sketchPrintWidth, out int sketchPrintHeight, out uint sketchPrintFlags)
        {
            sketchPrintWidth = 100;
            sketchPrintHeight = 100;
            sketchPrintFlags = 0;

            for (var next = filter.Next; next != null; next = next.Next)
            {
                switch ((ABID)next.Question.QuestionID)
                {
                    case ABID.SKETCH_PRINT_WIDTH:
                        sketchPrintWidth = next.Answer.GetInt();
                        break;
                    case ABID.SKETCH_PRINT_HEIGHT:
                        sketchPrintHeight = next.Answer.GetInt();
                        break;
                    case ABID.SKETCH_PRINT_FLAGS:
                        uint flags;
                        if (uint.TryParse(next.Answer.GetString(), out flags))
                            sketchPrintFlags = flags;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Answers a roof report reached through a structure, level and roof group. Only AREA or
        /// PERIMETER is accepted as the next pair, and any other question gives NotHandled.
        /// </summary>
        private ABStatus GetValueFromSketchLevelRoofRoofRpt(ABPair filter, int docIdx, long structID, long levelID, long roofGroupIdx)
        {
            var next = filter.Next;
            if (next == null)
                return ABStatus.NotFound;
            ABID questionID = (ABID)next.Question.QuestionID;
            if (questionID == ABID.AREA || questionID == ABID.PERIMETER)
            {
                // Uses the seven-argument overload, so roofGroupIdx arrives as the roof group with
                // page -1. GetValueFromSketchRoofRpt instead sends its index as the page. The next
                // pair is passed on, so print settings are read from the pairs after it.
                return GetValueFromSketchImage(_estData.Estimate.SketchDocument, next, (ABID)next.Question.QuestionID, levelID, roofGroupIdx, -1, docIdx);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Process a filter to a SketchCallback
        /// </summary>
        /// <param name="filter">QuestionAnswer filter</param>
        private ABStatus GetValueFromSketchWall(ABPair filter, int docIdx, long structID, long levelID, int wallID)
        {
            // A missing level, or a wallID equal to or above the wall count, gives NotFound. With
            // 3 walls, IDs 0 to 2 pass this check.
            ILevel sketchWalls = _estData.GetSketchLevel(docIdx, structID, levelID);
            if ((sketchWalls == null) || (wallID >= sketchWalls.GetWallCount()))
                return ABStatus.NotFound;

            // QuestionID is the question being asked, not the filter's question, so a wall filter
            // answers only an image request.
            if (QuestionID == ABID.IMAGE)
            {
                // The wall ID goes in as itemID with page -1. GetValueFromSketchImage then puts
                // the level's own ID in the page slot, and the renderer uses that slot to look the
                // level up again.
                return GetValueFromSketchImage(sketchWalls, filter, ABID.SKETCH_WALL, wallID, -1, docIdx);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Process a filter to a Sketch roof face
        /// </summary>
        /// <param name="filter">QuestionAnswer filter</param>
        private ABStatus GetValueFromSketchRoofFace(ABPair filter, int docIdx, long structID, long levelID)
        {
            // A roof face must be the last pair in the chain, and any further pair is left to
            // other handlers.
            if (filter.Next != null)
                return ABStatus.NotHandled;

            // The filter's answer is the face ID. It is cast to SktFaceID below to look the face
            // up in the cached level roof info.
            int faceID = filter.Answer.GetInt();

            ILevel sketchWalls = _estData.GetSketchLevel(docIdx, structID, levelID);
            UpdateLevelRoofInfoIfNeeded(sketchWalls, docIdx, structID);
            if (sketchWalls == null)
                return ABStatus.NotFound;

            // This lookup reads the cache that was just refreshed, and a face ID that is not in
            // its Faces gives NotFound.
            RoofAnnotationFaceInfo faceInfo;
            if (!((IAnnotationGroup)_cachedSktLevelRoofInfo).Faces.TryGetValue((SktFaceID)faceID, out faceInfo))
                return ABStatus.NotFound;

            // Each case copies one property of the found face, so NAME returns the face label
            // rather than the view or level name.
            switch (QuestionID)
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
        /// Process a filter to a SketchView
        /// </summary>
        /// <param name="filter">QuestionAnswer filter</param>
        private ABStatus GetValueFromSketchView(ABPair filter, int docIdx)
        {
            // A null or empty view name gives InvalidAnswer before any question is checked, even
            // for NAME.
            string viewName = filter.Answer.GetString();
            if (string.IsNullOrEmpty(viewName))
                return ABStatus.InvalidAnswer;

            switch (QuestionID)
            {
                case ABID.NAME:
                    _answer = viewName;
                    return ABStatus.OK;
                case ABID.IMAGE:
                    // The name is resolved to a view ID through the estimate data. That ID travels
                    // as itemID with page -1, and the renderer casts it to SktID for
                    // GetViewPrintPDF.
                    var viewID = _estData.GetSketchViewByName(docIdx, viewName);
                    return GetValueFromSketchImage(_estData.Estimate.SketchDocument, filter, ABID.SKETCH_VIEW, viewID, -1, docIdx);
            }
            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromSketchRoofRpt(ABPair filter, int docIdx, long levelID)
        {

            // The answer is read as an int, so the calls below bind to the six-argument overload
            // and the value fills the pageIdx slot.
            int roofGroupIdx = filter.Answer.GetInt();

            var next = filter.Next;
            // Without a following AREA or PERIMETER pair there is nothing to draw.
            if (next == null)
                return ABStatus.NotHandled;
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.AREA:
                    // At level scope the ROOF_RPT answer is a report page index, so it goes in
                    // as the page, with no roof group.
                    return GetValueFromSketchImage(_estData.Estimate.SketchDocument, next, ABID.AREA, levelID, roofGroupIdx, docIdx);
                case ABID.PERIMETER:
                    // PERIMETER uses the same argument mapping as AREA. Only the image type
                    // differs, and the renderer uses it to choose the report flags.
                    return GetValueFromSketchImage(_estData.Estimate.SketchDocument, next, ABID.PERIMETER, levelID, roofGroupIdx, docIdx);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Answers slope figures for one slope of a roof group. All three questions refresh the
        /// cache, pick the group by roofGroupIdx and call GetSlopeArea with the slope ID. They
        /// differ only in the second argument (1 for area, 2 for squares, 0 for heading) and all
        /// pass 4 as the third. Unlike the waste methods, -1 is not treated here as the whole
        /// level.
        /// </summary>
        private ABStatus GetValueFromSketchSlopeArea(ABPair filter, int docIdx, long structID, long levelID, long roofGroupIdx)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;

            // The filter's answer is the slope ID inside the chosen roof group.
            int slopeID = filter.Answer.GetInt();

            switch (QuestionID)
            {
                case ABID.ROOF_FACE_AREA:
                    UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                    double area;
                    var slopeArea = ((IAnnotationGroup)_cachedSktLevelRoofInfo.RoofGroups[roofGroupIdx]).GetSlopeArea(slopeID, 1, 4, out area);
                    // The out value becomes the answer even when GetSlopeArea returns false. In
                    // that case the status is NotFound, so callers must check the status before
                    // using _answer.
                    _answer = area;
                    return (slopeArea ? ABStatus.OK : ABStatus.NotFound);
                case ABID.SQUARES:
                    UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                    double squares;
                    var slopeArea2 = ((IAnnotationGroup)_cachedSktLevelRoofInfo.RoofGroups[roofGroupIdx]).GetSlopeArea(slopeID, 2, 4, out squares);
                    _answer = squares;
                    return (slopeArea2 ? ABStatus.OK : ABStatus.NotFound);
                case ABID.HEADING:
                    UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                    double angle;
                    var slopeArea3 = ((IAnnotationGroup)_cachedSktLevelRoofInfo.RoofGroups[roofGroupIdx]).GetSlopeArea(slopeID, 0, 4, out angle);
                    _answer = angle;
                    return (slopeArea3 ? ABStatus.OK : ABStatus.NotFound);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Gives only the waste part of a roof total. The answer percentage is turned into a rate,
        /// and the answer is the total times that rate. For example, an AreaTotal of 200 with a
        /// rate of 0.1 gives 20.
        /// </summary>
        private ABStatus GetValueFromSketchAreaWaste(ABPair filter, int docIdx, long structID, long levelID, long roofGroupIdx)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;

            double wasteRate = Calculate.PercentToRate(filter.Answer.GetInt());
            switch (QuestionID)
            {
                case ABID.ROOF_FACE_AREA:
                    UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                    // A roofGroupIdx of -1 selects the totals for the whole level, and any other
                    // value selects that roof group's totals.
                    double area = roofGroupIdx == -1 ? _cachedSktLevelRoofInfo.AreaTotal : _cachedSktLevelRoofInfo.RoofGroups[roofGroupIdx].AreaTotal;
                    _answer = area * wasteRate;
                    return ABStatus.OK;
                case ABID.SQUARES:
                    UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                    double squares = roofGroupIdx == -1 ? _cachedSktLevelRoofInfo.SquaresTotal : _cachedSktLevelRoofInfo.RoofGroups[roofGroupIdx].SquaresTotal;
                    _answer = squares * wasteRate;
                    return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Gives a roof total plus its waste: total times rate, plus the total. For example, an
        /// AreaTotal of 200 with a rate of 0.1 gives 20 + 200 = 220, while
        /// GetValueFromSketchAreaWaste gives 20 for the same input.
        /// </summary>
        private ABStatus GetValueFromSketchAreaWasteTotal(ABPair filter, int docIdx, long structID, long levelID, long roofGroupIdx)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;

            double wasteRate = Calculate.PercentToRate(filter.Answer.GetInt());
            switch (QuestionID)
            {
                case ABID.ROOF_FACE_AREA:
                    UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                    double area = roofGroupIdx == -1 ? _cachedSktLevelRoofInfo.AreaTotal : _cachedSktLevelRoofInfo.RoofGroups[roofGroupIdx].AreaTotal;
                    _answer = area * wasteRate + area;
                    return ABStatus.OK;
                case ABID.SQUARES:
                    UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                    double squares = roofGroupIdx == -1 ? _cachedSktLevelRoofInfo.SquaresTotal : _cachedSktLevelRoofInfo.RoofGroups[roofGroupIdx].SquaresTotal;
                    // SQUARES follows the same rule on SquaresTotal. For example, 2 squares at a
                    // rate of 0.1 gives 2.2.
                    _answer = squares * wasteRate + squares;
                    return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }
        /// <summary>
        /// IMAGE is passed straight to the image builder. DISPLAY_ENLARGED_FLOORING_MATERIAL reads
        /// the enlarged-cut setting for docIdx from the estimate's sketch document, not from the
        /// sketchDocument argument.
        /// </summary>
        private ABStatus GetValueFromSketchFlooringMaterialPages(IDocument sketchDocument, ABPair filter, ABID imageType, long itemID, int pageIdx, int docIdx)
        {
            switch (QuestionID)
            {
                case ABID.IMAGE:
                    return GetValueFromSketchImage(sketchDocument, filter, imageType, itemID, pageIdx, docIdx);
                case ABID.DISPLAY_ENLARGED_FLOORING_MATERIAL:
                    _answer = _estData.Estimate.SketchDocument.GetFlooringMaterialUseEnlargedCutDisplay(docIdx);
                    return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }
        /// <summary>
        /// Overload for images that have no roof group. It supplies -1 for the group so that
        /// pageIdx keeps its meaning.
        /// </summary>
        private ABStatus GetValueFromSketchImage(IDocumentObject docObj, ABPair filter, ABID imageType, long itemID, int pageIdx, int docIdx)
        {
            return GetValueFromSketchImage(docObj, filter, imageType, itemID, -1, pageIdx, docIdx);
        }

        private ABStatus GetValueFromSketchImage(IDocumentObject docObj, ABPair filter, ABID imageType, long itemID, long roofGroupIdx, int pageIdx, int docIdx)
        {
            // A null document object gives NotFound before any print settings are read.
            if (docObj == null)
                return ABStatus.NotFound;

            int pwidth, pheight;
            uint pflags;

            // Size and flags come from the pairs after filter. They are read before the question
            // check, but only an IMAGE question uses them.
            GetSketchImagePrintInfo(filter, out pwidth, out pheight, out pflags);
            if (QuestionID == ABID.IMAGE)
            {
                // Only wall, roof area and roof perimeter images carry the current
                // _sketchStructureID. Every other type carries -1, which the renderer reads as
                // "use the whole sketch document".
                var structID = imageType == ABID.SKETCH_WALL || imageType == ABID.AREA || imageType == ABID.PERIMETER ? _sketchStructureID : -1;
                if (imageType == ABID.SKETCH_WALL)
                {
                    // For walls docObj is the ILevel, so the page slot now holds the level ID. The
                    // renderer passes pageIdx to GetSketchLevel to find that level again.
                    pageIdx = (int)docObj.ID;
                }
                // The answer is the parameter object, not an image. Height comes before width
                // here, and itemID is passed twice.
                _answer = new SketchCallbackParams(pheight, pwidth, docIdx, (int)imageType, pageIdx, itemID, structID, pflags, false, itemID, roofGroupIdx);
                return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Draws one sketch image into the PDF target rectangle at recX, recY with size recWidth by
        /// recHeight. It uses the values that were packed into SketchCallbackParams. imageType is
        /// an ABID value passed as int and chooses the drawing call. dc and dcu go through to the
        /// sketch document calls, and dcu is bundled with baseFont only for the level and subroom
        /// cases.
        /// </summary>
        public void GetValueFromSketchImage(double recHeight, double recWidth, double recX, double recY, int docIdx, int imageType, int pageIdx, long itemID, long structID, long levelID, long roofGroupID, uint sketchFlags, object dc, object dcu, object baseFont = null)
        {
            // When structID is not -1 (compared as doubles) and imageType is not 193, the drawing
            // source is the level found by docIdx, structID and pageIdx. Otherwise it is the whole
            // sketch document.
            IDocumentObject docObj = (SysMath.CompareDoubles(structID, -1) != 0 && imageType != 193) ? (IDocumentObject)_estData.GetSketchLevel(docIdx, structID, pageIdx) : (IDocumentObject)_estData.Estimate.SketchDocument;

            SketchRect rect = new SketchRect(recX, recY, recWidth, recHeight);

            // If no document object was found, drawing stops for every image type except 1573 and
            // 27, which go on without it.
            if ((docObj == null) && (imageType != 1573) && (imageType != 27))
                return;

            // By default the drawing context is dcu on its own. Only the level and subroom cases
            // replace it.
            var context = dcu;
            switch ((ABID)imageType)
            {
                case ABID.SKETCH_VIEW:
                    ((IDocument)docObj).GetViewPrintPDF(docIdx, rect, (SktID)itemID, sketchFlags, dc, dcu);
                    break;
                case ABID.SKETCH_LEVEL:
                    {
                        var document = docObj as IDocument;
                        // If docObj is not an IDocument, or docIdx is not below DocCount, nothing
                        // is drawn and no error is raised.
                        if (document == null || docIdx >= document.DocCount)
                            break;

                        // A supplied base font is bundled with dcu in a two-element array, and
                        // that array is passed in place of dcu.
                        if (baseFont != null)
                            context = new[] { dcu, baseFont };

                        document.GetLevelPrintPDF(docIdx, rect, (SktID)itemID, sketchFlags, true, dc, context);
                    }
                    break;
                case ABID.SKETCH_WALL:
                    {
                        // The takeoff is refreshed before the wall is drawn, so the wall image
                        // matches current takeoff data.
                        UpdateTakeoffIfNeeded();
                        var sktLevel = docObj as ILevel;
                        sktLevel.GetWallPrintPDF(rect, (int)itemID, sketchFlags, dc, dcu);
                    }
                    break;
                case ABID.FLOORING_MATERIAL:
                case ABID.FLOORING_MATERIAL_PAGES:
                    {
                        UpdateTakeoffIfNeeded();
                        var document = docObj as IDocument;
                        // Both flooring cases come here; imageType chooses between the footing
                        // plan and the paged drawing.
                        if ((ABID)imageType == ABID.FLOORING_MATERIAL)
                        {
                            document.GetFlooringMatFtgPlanPrintPDF(docIdx, rect, (int)itemID, dc, dcu);
                        }
                        else
                        {
                            // The paged drawing needs the feet-per-page scale for this docIdx,
                            // which is passed along with the page index.
                            var feetPerPage = document.GetNumFeetPerPage(docIdx, true);
                            document.GetFlooringPagePrintPDF(docIdx, rect, (int)itemID, pageIdx, feetPerPage, dc, dcu);
                        }
                    }
                    break;
                case ABID.PERIMETER:
                    {
                        // Refreshes the roof cache and then looks up the roof group. If
                        // roofGroupID is not a key, a null group is passed to the report call.
                        // levelID is cast to SktID, and itemID carries the report page index set
                        // by the roof report handlers. The perimeter and area cases differ only in
                        // the two flags after itemID.
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        RoofGroupAnnotationInfo roofGroupInfo = null;
                        if (_cachedSktLevelRoofInfo.RoofGroups.ContainsKey(roofGroupID))
                            roofGroupInfo = _cachedSktLevelRoofInfo.RoofGroups[roofGroupID];
                        _estData.Estimate.SketchDocument.GetRoofReportPDF(docIdx, rect, 2, (SktID)levelID, roofGroupInfo, (int)itemID, false, true, false, dc, dcu);
                    }
                    break;
                case ABID.AREA:
                    {
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        RoofGroupAnnotationInfo roofGroupInfo = null;
                        if (_cachedSktLevelRoofInfo.RoofGroups.ContainsKey(roofGroupID))
                            roofGroupInfo = _cachedSktLevelRoofInfo.RoofGroups[roofGroupID];
                        // The area report swaps the two flags used by the perimeter case: true,
                        // false here instead of false, true.
                        _estData.Estimate.SketchDocument.GetRoofReportPDF(docIdx, rect, 2, (SktID)levelID, roofGroupInfo, (int)itemID, true, false, false, dc, dcu);
                    }
                    break;
                case ABID.SUBROOM:
                    // Uses the same base-font bundling as the level case.
                    if (baseFont != null)
                        context = new[] { dcu, baseFont };
                    ((IDocument)docObj).GetSketchGroupingPDF(rect, docIdx, pageIdx, sketchFlags, dc, context);
                    break;
                case ABID.DIMENSIONS:
                    // Here docIdx is read as a SubroomTypeEnum shape, not as a document index. The
                    // image comes from GetDimensionSubroomArray, which falls back to the box
                    // image.
                    var image = GetDimensionSubroomArray((SubroomTypeEnum)docIdx);
                    if (image != null)
                    {
                        // The image bytes are placed using recWidth, recHeight, recX and recY,
                        // converted to float.
                        _estData.Estimate.SketchDocument.AddImageToPDF(dc, dcu,
                            image, (float)recWidth, 0, 0, (float)recHeight, (float)recX, (float)recY);
                    }
                    break;
                case ABID.EXTERIOR:
                    // An itemID above -1 selects one additional exterior image by index. Otherwise
                    // the report page drawn by PIReportPage2PDF is used.
                    if (itemID > -1)
                        ((IDocument)docObj).GetExteriorAddlImgsPrintPDF(rect, dc, dcu, (int)itemID);
                    else
                        ((IDocument)docObj).PIReportPage2PDF(rect, dc, dcu);
                    break;
                case ABID.EXTERIOR_OPENING:
                    {
                        uint areaMarkerId; // matching area marker ID
                        ((IDocument)docObj).PIExtWallReportPDF(rect, out areaMarkerId, (uint)itemID, dc, dcu);
                    }
                    break;
            }
        }

        /// <summary>
        /// Maps a subroom shape to the image bytes decoded from its base64 resource string. Any
        /// shape not listed gets the box image. Convert.FromBase64String builds a new array on
        /// every call.
        /// </summary>
        private static byte[] GetDimensionSubroomArray(SubroomTypeEnum shape)
        {
            switch (shape)
            {
                case SubroomTypeEnum.BayWindow:
                    return Convert.FromBase64String(ResxDimImages.BayWinControl);
                case SubroomTypeEnum.Box:
                    return Convert.FromBase64String(ResxDimImages.BoxDimControl);
                case SubroomTypeEnum.IntersectingCubes:
                    return Convert.FromBase64String(ResxDimImages.IsectCuDimControl);
                case SubroomTypeEnum.Circle:
                    return Convert.FromBase64String(ResxDimImages.CircleDimControl);
                case SubroomTypeEnum.Clerestory:
                    return Convert.FromBase64String(ResxDimImages.ClerestoryDimControl);
                case SubroomTypeEnum.Dormer:
                    return Convert.FromBase64String(ResxDimImages.DormerDimControl);
                case SubroomTypeEnum.Elevation:
                    return Convert.FromBase64String(ResxDimImages.ElevationDimControl);
                case SubroomTypeEnum.GableRoofBox:
                    return Convert.FromBase64String(ResxDimImages.GaRoBoDimControl);
                case SubroomTypeEnum.HipRoofBox:
                    return Convert.FromBase64String(ResxDimImages.HiRoBoDimControl);
                case SubroomTypeEnum.Peaked:
                    return Convert.FromBase64String(ResxDimImages.PeakDimControl);
                case SubroomTypeEnum.SlopedCeiling:
                    return Convert.FromBase64String(ResxDimImages.SlCeilDimControl);
                case SubroomTypeEnum.Stairway:
                    return Convert.FromBase64String(ResxDimImages.StairwayDimControl);
                case SubroomTypeEnum.Trapezoid:
                    return Convert.FromBase64String(ResxDimImages.TrapDimControl);
                case SubroomTypeEnum.Tray:
                    return Convert.FromBase64String(ResxDimImages.TrayDimControl);
                case SubroomTypeEnum.Triangle:
                    return Convert.FromBase64String(ResxDimImages.TriDimControl);
                case SubroomTypeEnum.LShaped:
                    return Convert.FromBase64String(ResxDimImages.LShapedRoom);
                default:
                    return Convert.FromBase64String(ResxDimImages.BoxDimControl);
            }
        }

        /// <summary>
        /// A takeoff filter must be followed by a DIV pair. A DIV answer marked as all answers
        /// becomes "*", and any other answer is passed on as its string.
        /// </summary>
        private ABStatus GetValueFromSketchTakeOff(ABPair filter, TakeOff takeOffType)
        {
            var next = filter.Next;
            if (next == null)
                return ABStatus.NotHandled;
            if (next.Question.QuestionID == (int)ABID.DIV)
            {
                if (next.Answer.AllAnswers)
                {
                    return GetValueFromTakeoffComponent(next, takeOffType, "*");
                }
                else
                {
                    return GetValueFromTakeoffComponent(next, takeOffType, next.Answer.GetString());
                }
            }
            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromTakeoffComponent(ABPair filter, TakeOff type, string div)
        {
            // Only "*", "E", "M" and "L" are accepted as the division, and any other value gives
            // NotHandled.
            if (div != "*" && div != "E" && div != "M" && div != "L")
            {
                return ABStatus.NotHandled;
            }

            var next = filter.Next;
            if (next == null)
            {
                // With no further pair, only ITEM_COUNT is answered. The && order means
                // _takeoff.Components is counted only after CheckTakeoffCompGeneration returns
                // true for this type and division.
                if (QuestionID == ABID.ITEM_COUNT && CheckTakeoffCompGeneration(type, div))
                {
                    _answer = _takeoff.Components.Count;
                    return ABStatus.OK;
                }
                return ABStatus.NotHandled;
            }

            // A further pair must be ROW_ID. Its integer answer indexes _takeoff.Components
            // directly.
            if (next.Question.QuestionID != (int)ABID.ROW_ID)
                return ABStatus.NotHandled;

            int itemIdx = next.Answer.GetInt();
            var fComp = _takeoff.Components[itemIdx];
            // DESC, QTY and UNIT each copy one field of the chosen component. Other questions give
            // NotHandled.
            switch (QuestionID)
            {
                case ABID.DESC:
                    _answer = fComp._desc;
                    break;
                case ABID.QTY:
                    _answer = fComp._qty;
                    break;
                case ABID.UNIT:
                    _answer = fComp._unit;
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Reads attributes of EstimatePrintSettings, used when running an estimate report.
        /// </summary>
        /// <param name="filter">QuestionAnswer filter</param>
        private ABStatus GetValueFromPrintSettings(ABPair filter)
        {
            // Print settings are always the last pair in the chain.
            if (filter.Next != null)
                return ABStatus.NotHandled;

            switch (QuestionID)
            {
                case ABID.PRINT_EXISTING:
                    _answer = _estData.Estimate.Setting.SktOpts.PrintExistLevImgs;
                    break;
                case ABID.PRINT_PROPOSED:
                    _answer = _estData.Estimate.Setting.SktOpts.PrintProposedLevImgs;
                    break;
                case ABID.PRINT_WALL_FRAMING:
                    _answer = _estData.Estimate.Setting.SktOpts.PrintWFImgs;
                    break;
                case ABID.PRINT_ROLL_CUT:
                    _answer = _estData.Estimate.Setting.SktOpts.PrintCarpetRollCut;
                    break;
                case ABID.PRINT_WITHOUT_DIMENSIONS:
                    _answer = _estData.Estimate.Setting.SktOpts.PrintWithoutDimensions;
                    break;
                case ABID.TAKEOFF_FRAMING_FLOOR:
                    _answer = _estData.Estimate.Setting.SktOpts.PrintFloorFramingTakeoff;
                    break;
                case ABID.TAKEOFF_FLOORING:
                    _answer = _estData.Estimate.Setting.SktOpts.PrintFlooringTakeoff;
                    break;
                case ABID.TAKEOFF_MASONRY:
                    _answer = _estData.Estimate.Setting.SktOpts.PrintFtgsFoundationTakeoff;
                    break;
                case ABID.TAKEOFF_FRAMING_ROOF:
                    _answer = _estData.Estimate.Setting.SktOpts.PrintRoofFramingTakeoff;
                    break;
                case ABID.TAKEOFF_FRAMING_WALL:
                    _answer = _estData.Estimate.Setting.SktOpts.PrintWallFramingTakeoff;
                    break;
                case ABID.TAKEOFF_STAIRCASE:
                    _answer = _estData.Estimate.Setting.SktOpts.PrintStaircaseFramingTakeoff;
                    break;
                case ABID.TAKEOFF_DECK:
                    _answer = _estData.Estimate.Setting.SktOpts.PrintDeckFramingTakeoff;
                    break;
                case ABID.FILTER:
                    // When a print filter is selected, FILTER returns the tag filters' descriptive
                    // text, built with the general data provider's translator. Otherwise it
                    // returns an empty string.
                    _answer = _estData.Estimate.Setting.PrintFilters.FilterSelected ? _estData.Estimate.Setting.PrintFilters.TagFilters.GetDescriptiveText(_estData.GetGeneralDataProvider().GetTranslator()) : "";
                    break;
                case ABID.TAG:
                    _answer = _estData.Estimate.Setting.PrintFilters.SortByTagName;
                    break;
                default:
                    return ABStatus.NotHandled;

            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Gets a property of the estimate Variation.
        /// </summary>
        /// <param name="filter">QuestionAnswer filter</param>
        private ABStatus GetValueFromVariation(ABPair filter)
        {
            var nextFilter = filter.Next;

            // With no further pair, the question is answered from the totals and counts in
            // _variationAmounts.
            if (nextFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.SUBTOTAL:
                        _answer = _variationAmounts.EstimateSubtotal;
                        break;
                    case ABID.PL_SUBTOTAL:
                        _answer = _variationAmounts.PriceListSubtotal;
                        break;
                    case ABID.BSC_DIFFERENCE_COUNT:
                        _answer = _variationAmounts.NumberOfBSCDifferences;
                        break;
                    case ABID.SUBTOTAL_DIFF:
                        // The difference uses the report subtotal from _projAmounts. For example,
                        // 1200 against a price-list subtotal of 1000 gives 200, and the result is
                        // negative when the price list is higher.
                        _answer = _projAmounts.ReportTots.SubtotalTotal - _variationAmounts.PriceListSubtotal;
                        break;
                    case ABID.BASIC:
                        _answer = _variationAmounts.GetNumberOfVariations(VariationTypeEnum.Basic);
                        break;
                    case ABID.NFCP:
                        _answer = _variationAmounts.GetNumberOfVariations(VariationTypeEnum.NFCP);
                        break;
                    case ABID.ZERO_PL_ITEM:
                        _answer = _variationAmounts.GetNumberOfVariations(VariationTypeEnum.ItemZeroInPL);
                        break;
                    case ABID.NOT_IN_PL:
                        _answer = _variationAmounts.GetNumberOfVariations(VariationTypeEnum.NotInPL);
                        break;
                    case ABID.BASIC_VAR_TOTAL:
                        _answer = _variationAmounts.GetVariationTotal(VariationTypeEnum.Basic);
                        break;
                    case ABID.NFCP_VAR_TOTAL:
                        _answer = _variationAmounts.GetVariationTotal(VariationTypeEnum.NFCP);
                        break;
                    case ABID.ZERO_PL_VAR_TOTAL:
                        _answer = _variationAmounts.GetVariationTotal(VariationTypeEnum.ItemZeroInPL);
                        break;
                    case ABID.NOT_IN_PL_VAR_TOTAL:
                        _answer = _variationAmounts.GetVariationTotal(VariationTypeEnum.NotInPL);
                        break;
                    default:
                        return ABStatus.NotHandled;
                }

                return ABStatus.OK;
            }

            // Otherwise the next pair's question picks a handler for items, BSC, totals or labor
            // minimums, and that handler receives the next pair. Any other question gives
            // NotHandled.
            switch ((ABID)nextFilter.Question.QuestionID)
            {
                case ABID.ITEM:
                    return GetValueFromVariationItem(nextFilter);
                case ABID.BSC:
                    return GetValueFromVariationBSC(nextFilter);
                case ABID.TOTAL:
                    return GetValueFromVariationTotal(nextFilter);
                case ABID.LAB_MINS:
                    return GetValueFromVariationLaborMinimum(nextFilter);
            }

            return ABStatus.NotHandled;
        }
    }
}
