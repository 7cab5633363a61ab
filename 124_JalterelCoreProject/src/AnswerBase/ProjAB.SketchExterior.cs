/*
 * Answers answer-base questions about sketch data by walking a chain of ABSymbolTree3Doc.ABPair
 * filters. The data covers roof totals, sketch documents, structures, levels, roof groups,
 * flooring materials and cuts, and the exterior-opening and property-summary tables. Each method
 * reads the current pair's answer as an index or identifier. With no Next pair, it answers the
 * top-level QuestionID; otherwise it passes Next, with the indexes gathered so far, to a deeper
 * method picked by Next's question ID. Values go into the shared _answer field, and the returned
 * ABStatus reports the outcome. Level and roof-group queries read _cachedSktLevelRoofInfo,
 * refreshed by UpdateLevelRoofInfoIfNeeded, and flooring and wall queries call
 * UpdateTakeoffIfNeeded before reading takeoff data.
 */
using System;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Pricelist;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Locations;
using Jalterel.Core.ResourceStrings.Report;

namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        /// <summary>
        /// Answers roof report questions in two ways. With a child pair, it returns either the
        /// overhead aerial image or the exterior sketch image. With no child, it sums one roof
        /// measure over every level of the proposed structure in every sketch document. This method
        /// does not check the type of the filter's own answer, unlike most of the methods below.
        /// </summary>
        private ABStatus GetValueFromSketchDocRoofRpt(ABSymbolTree3Doc.ABPair filter)
        {
            var next = filter.Next;

            // A child pair means the request is for an image, so the child's question ID picks the
            // image and the top-level QuestionID is not consulted here.
            if (next != null)
            {
                switch ((ABID) next.Question.QuestionID)
                {
                    case ABID.OVERHEAD:
                        // The overhead image needs both the project image document and a
                        // successful GetRoofOverheadImage lookup against the estimate's aerial
                        // images; if either is missing, the result is NotHandled and _answer is
                        // left untouched.
                        var projImagesDoc = _reportImages.ProjImages;
                        if (projImagesDoc != null &&
                            GetRoofOverheadImage(projImagesDoc, _estData.Estimate.Info.AerialImages, out var image))
                        {
                            return GetValueFromImage(image);
                        }

                        return ABStatus.NotHandled;
                    case ABID.EXTERIOR:
                        // Passes the whole sketch document and this filter to the shared image
                        // helper with fixed position arguments, so no page, item or document index
                        // is taken from the filter here.
                        return GetValueFromSketchImage(_estData.Estimate.SketchDocument, filter, ABID.EXTERIOR, -1, -1, 0);
                }

                return ABStatus.NotHandled;
            }

            // With no child pair, the top-level QuestionID picks the roof measure. Every case
            // below walks all documents and levels in the same way and differs only in the field
            // it reads.
            switch ((ABID) QuestionID)
            {
                case ABID.PERIMETER:
                {
                    // Documents without a proposed structure are skipped rather than failing, so a
                    // project with no proposed structures answers 0 with status OK.
                    double totalLength = 0;
                    for (int docIdx = 0; docIdx < _estData.Estimate.SketchDocument.DocCount; docIdx++)
                    {
                        var sketchProposedStructure =
                            _estData.GetSketchProposedStructure(docIdx);

                        if (sketchProposedStructure == null)
                            continue;

                        foreach (var proposedLevel in sketchProposedStructure.GetLevels())
                        {
                            // Example: document 0 has levels with perimeters 120 and 40, and
                            // document 1 has one level with 80; the answer is 240.
                            totalLength += proposedLevel.GetRoofAnnotationInfo().PerimeterTotal;
                        }
                    }

                    _answer = totalLength;
                    return ABStatus.OK;
                }
                case ABID.R:
                {
                    // Same accumulation as PERIMETER, summing each level's ridge length.
                    double totalLength = 0;
                    for (int docIdx = 0; docIdx < _estData.Estimate.SketchDocument.DocCount; docIdx++)
                    {
                        var sketchProposedStructure =
                            _estData.GetSketchProposedStructure(docIdx);

                        if (sketchProposedStructure == null)
                            continue;

                        foreach (var proposedLevel in sketchProposedStructure.GetLevels())
                        {
                            totalLength += proposedLevel.GetRoofAnnotationInfo().RidgeLengthTotal;
                        }
                    }

                    _answer = totalLength;
                    return ABStatus.OK;
                }
                case ABID.HIP:
                {
                    // Same accumulation, summing each level's hip length.
                    double totalLength = 0;
                    for (int docIdx = 0; docIdx < _estData.Estimate.SketchDocument.DocCount; docIdx++)
                    {
                        var sketchProposedStructure =
                            _estData.GetSketchProposedStructure(docIdx);

                        if (sketchProposedStructure == null)
                            continue;

                        foreach (var proposedLevel in sketchProposedStructure.GetLevels())
                        {
                            totalLength += proposedLevel.GetRoofAnnotationInfo().HipLengthTotal;
                        }
                    }

                    _answer = totalLength;
                    return ABStatus.OK;
                }
                case ABID.VALLEYS:
                {
                    // Same accumulation, summing each level's valley total.
                    double totalLength = 0;
                    for (int docIdx = 0; docIdx < _estData.Estimate.SketchDocument.DocCount; docIdx++)
                    {
                        var sketchProposedStructure =
                            _estData.GetSketchProposedStructure(docIdx);

                        if (sketchProposedStructure == null)
                            continue;

                        foreach (var proposedLevel in sketchProposedStructure.GetLevels())
                        {
                            totalLength += proposedLevel.GetRoofAnnotationInfo().ValleyTotal;
                        }
                    }

                    _answer = totalLength;
                    return ABStatus.OK;
                }
                case ABID.ROOF_FACE_AREA:
                {
                    // Same accumulation, summing each level's roof face area.
                    double totalArea = 0;
                    for (int docIdx = 0; docIdx < _estData.Estimate.SketchDocument.DocCount; docIdx++)
                    {
                        var sketchProposedStructure =
                            _estData.GetSketchProposedStructure(docIdx);

                        if (sketchProposedStructure == null)
                            continue;

                        foreach (var proposedLevel in sketchProposedStructure.GetLevels())
                        {
                            totalArea += proposedLevel.GetRoofAnnotationInfo().AreaTotal;
                        }
                    }

                    _answer = totalArea;
                    return ABStatus.OK;
                }
                case ABID.SQUARES:
                {
                    // Same accumulation, summing each level's squares total.
                    double totalSquares = 0;
                    for (int docIdx = 0; docIdx < _estData.Estimate.SketchDocument.DocCount; docIdx++)
                    {
                        var sketchProposedStructure =
                            _estData.GetSketchProposedStructure(docIdx);

                        if (sketchProposedStructure == null)
                            continue;

                        foreach (var proposedLevel in sketchProposedStructure.GetLevels())
                        {
                            totalSquares += proposedLevel.GetRoofAnnotationInfo().SquaresTotal;
                        }
                    }

                    _answer = totalSquares;
                    return ABStatus.OK;
                }
                // Slope is averaged rather than summed, and only over levels whose average slope
                // is nonzero, so flat or unroofed levels do not pull the average down.
                case ABID.SLOPE:
                {
                    var numLevels = 0;
                    double totalSlope = 0;
                    for (int docIdx = 0; docIdx < _estData.Estimate.SketchDocument.DocCount; docIdx++)
                    {
                        var sketchProposedStructure =
                            _estData.GetSketchProposedStructure(docIdx);

                        if (sketchProposedStructure == null)
                            continue;

                        foreach (var proposedLevel in sketchProposedStructure.GetLevels())
                        {
                            var level = proposedLevel.GetRoofAnnotationInfo().AverageSlope;
                            // Example: level slopes 4, 0 and 6 give totalSlope 10 and numLevels 2,
                            // so the answer is 5; the zero level is left out of both the sum and
                            // the count.
                            if (!SysMath.DoubleEQ(level, 0))
                            {
                                totalSlope += level;
                                numLevels++;
                            }
                        }
                    }

                    // If every level's slope was zero or no level exists, numLevels stays 0 and
                    // the answer is 0.0 instead of a division by zero.
                    _answer = numLevels > 0 ? totalSlope / numLevels : 0.0;
                    return ABStatus.OK;
                }
            } //switch

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Entry point for a single sketch document. The filter's answer must be one int, the
        /// document index, which every deeper sketch method receives as docIdx.
        /// </summary>
        private ABStatus GetValueFromSketchDocs(ABSymbolTree3Doc.ABPair filter)
        {
            // A wildcard (all answers) cannot be resolved to one document, so it is rejected
            // before the answer type is checked.
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (!(filter.Answer.Answer is int))
                return (ABStatus.InvalidAnswerType);

            var docIdx = filter.Answer.GetInt();
            var next = filter.Next;

            if (next == null)
            {
                switch ((ABID) QuestionID)
                {
                    // The takeoff is refreshed first so the flooring material count reflects the
                    // current sketch; the answer is true when the document has at least one
                    // flooring material.
                    case ABID.HAS_FLOORING_DIAGRAMS:
                        UpdateTakeoffIfNeeded();
                        _answer = _estData.Estimate.SketchDocument.GetFlooringMaterialCount(docIdx) > 0;
                        return ABStatus.OK;
                    case ABID.USING_EXISTINGPROPOSED:
                        _answer = _estData.Estimate.SketchDocument.UsingExistingProposed(docIdx);
                        return ABStatus.OK;
                }

                return ABStatus.NotHandled;
            }

            // A child pair narrows the request to a view, a structure or a flooring material
            // within this document; any other child question is NotHandled.
            switch ((ABID) next.Question.QuestionID)
            {
                case ABID.SKETCH_VIEW:
                    return GetValueFromSketchView(next, docIdx);

                case ABID.SKETCH_STRUCTURE:
                    // The structure answer may be "P", "E" or a numeric ID; GetSketchStructID
                    // turns it into one ID and also records it in _sketchStructureID.
                    var structID = GetSketchStructID(next, docIdx);
                    return GetValueFromSketchStructure(next, docIdx, structID);

                case ABID.FLOORING_MATERIAL:
                    // The child's answer is read directly as the material index, without the
                    // wildcard or type checks applied to the document index.
                    return GetValueFromSketchFlooringMaterial(next, docIdx, next.Answer.GetInt());
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Exterior sketch images by page. The filter's int answer is the page number, and only the
        /// IMAGE question is answered; everything else is NotHandled.
        /// </summary>
        private ABStatus GetValueFromSketchExterior(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (!(filter.Answer.Answer is int))
                return (ABStatus.InvalidAnswerType);

            var pageNum = filter.Answer.GetInt();
            var next = filter.Next;

            switch ((ABID) QuestionID)
            {
                case ABID.IMAGE:
                    return GetValueFromSketchImage(_estData.Estimate.SketchDocument, filter, ABID.EXTERIOR, pageNum, -1, -1);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Reads a property-information attribute by index from sketch document 0. Only a pair with
        /// no child is answered, and the attribute lookup must succeed before any question is
        /// considered.
        /// </summary>
        private ABStatus GetValueFromPISummary(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (!(filter.Answer.Answer is int))
                return (ABStatus.InvalidAnswerType);

            var attIdx = filter.Answer.GetInt();

            if (filter.Next == null)
            {
                // If the attribute index is not found, the result is NotFound even for questions
                // this method would not handle.
                if (!_estData.Estimate.SketchDocument.GetPropertyAttribute(0, attIdx, out var attName,
                    out var attValue, out var attOther))
                {
                    return ABStatus.NotFound;
                }

                // A single lookup yields name, value and other, and QuestionID picks which of the
                // three becomes the answer.
                switch ((ABID) QuestionID)
                {
                    case ABID.NAME:
                        _answer = attName;
                        return ABStatus.OK;

                    case ABID.VALUE:
                        _answer = attValue;
                        return ABStatus.OK;

                    case ABID.OTHER:
                        _answer = attOther;
                        return ABStatus.OK;
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Turns a structure answer into a numeric structure ID. "P" selects the document's
        /// proposed structure and "E" its existing one, both matched case-insensitively; any other
        /// answer is read as a long.
        /// </summary>
        private long GetSketchStructID(ABSymbolTree3Doc.ABPair next, int docIdx)
        {
            var structID = 0L;

            // Example: an answer of "p" matches here, and if document 0 has a proposed structure
            // with ID 7, the result is 7.
            if (next.Answer.Answer is string &&
                string.Compare(next.Answer.GetString(), "P", StringComparison.OrdinalIgnoreCase) == 0)
            {
                var pStruct = _estData.GetSketchProposedStructure(docIdx);
                // If the requested proposed or existing structure is absent, structID stays 0,
                // which is then passed on like any other ID.
                if (pStruct != null)
                    structID = (long) pStruct.ID;
            }
            else if (next.Answer.Answer is string &&
                     string.Compare(next.Answer.GetString(), "E", StringComparison.OrdinalIgnoreCase) == 0)
            {
                var eStruct = _estData.GetSketchExistingStructure(docIdx);

                if (eStruct != null)
                    structID = (long) eStruct.ID;
            }
            else
            {
                structID = next.Answer.GetLong();
            }

            // The resolved ID is stored in shared state as a side effect, so callers must call
            // this before code that reads _sketchStructureID.
            _sketchStructureID = structID;

            return structID;
        }
        /// <summary>
        /// Property summary tables. The filter's int answer is passed to the row method as its
        /// sectionID, and only a ROW child is handled.
        /// </summary>
        private ABStatus GetValueFromPropertySummary(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (!(filter.Answer.Answer is int))
                return (ABStatus.InvalidAnswerType);

            var docIdx = filter.Answer.GetInt();
            var next = filter.Next;

            if (next != null)
            {
                switch ((ABID) next.Question.QuestionID)
                {
                    case ABID.ROW:
                        return GetValueFromPropertySummaryRow(next, docIdx);
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Exterior opening tables and images. The int answer is the page number, used by the BLOCK
        /// path.
        /// </summary>
        private ABStatus GetValueFromSketchExteriorOpening(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (!(filter.Answer.Answer is int))
                return (ABStatus.InvalidAnswerType);

            var pageNum = filter.Answer.GetInt();
            var next = filter.Next;

            if (next != null)
            {
                switch ((ABID) next.Question.QuestionID)
                {
                    case ABID.BLOCK:
                        // A BLOCK child descends to block, then row, then column, carrying the
                        // page number all the way down.
                        return GetValueFromSketchExteriorOpeningBlock(next, pageNum);
                }
            }

            // With no child, or a child other than BLOCK, the request becomes an image lookup. Its
            // item argument is _abEnum.ItemNum, not the page number parsed above.
            return GetValueFromSketchImage(_estData.Estimate.SketchDocument, filter, ABID.EXTERIOR_OPENING,
                _abEnum.ItemNum, -1, 0);
        }

        /// <summary>
        /// Reads the block ID from this pair's int answer and passes page and block on to the row
        /// level; only a ROW child is handled.
        /// </summary>
        private ABStatus GetValueFromSketchExteriorOpeningBlock(ABSymbolTree3Doc.ABPair filter, int pageNum)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (!(filter.Answer.Answer is int))
                return (ABStatus.InvalidAnswerType);

            var next = filter.Next;
            var blockID = filter.Answer.GetInt();
            if (next != null)
            {
                switch ((ABID) next.Question.QuestionID)
                {
                    case ABID.ROW:
                        return GetValueFromSketchExteriorOpeningBlockRow(next, pageNum, blockID);
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Row level of the exterior opening table. The row ID comes from this pair's int answer; a
        /// further child means a specific column is wanted.
        /// </summary>
        private ABStatus GetValueFromSketchExteriorOpeningBlockRow(ABSymbolTree3Doc.ABPair filter, int pageNum,
            int blockID)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (!(filter.Answer.Answer is int))
                return (ABStatus.InvalidAnswerType);


            var next = filter.Next;
            var rowID = filter.Answer.GetInt();

            // The row pair itself, not its child, is passed on: the column method re-checks the
            // row answer and reads the column index from filter.Next.
            if (next != null)
                return GetvalueFromSketchExteriorOpeningBlockRowColumn(filter, pageNum, blockID, rowID);
            switch ((ABID) QuestionID)
            {
                case ABID.OTHER:
                    // Gives an even/odd flag for the row, for example row 4 gives true and row 3
                    // gives false.
                    _answer = ((rowID % 2) == 0); //Even Numbers
                    return ABStatus.OK;

                case ABID.TOTAL:
                    // Without a column, TOTAL reads column 0 and answers with the boolean out
                    // value only; the string value and the lookup's return value are ignored.
                    _estData.Estimate.SketchDocument.GetPIExtWallInfo(pageNum, blockID, rowID, 0, out var total,
                        out var other);
                    _answer = other;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Row level of the property summary table, built the same way as the exterior opening row
        /// but reading from GetPISummaryInfo with a section ID instead of page and block.
        /// </summary>
        private ABStatus GetValueFromPropertySummaryRow(ABSymbolTree3Doc.ABPair filter, int sectionID)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (!(filter.Answer.Answer is int))
                return (ABStatus.InvalidAnswerType);


            var next = filter.Next;
            var rowID = filter.Answer.GetInt();

            // As with the exterior opening rows, the row pair is passed on, and the column is read
            // from its Next.
            if (next != null)
                return GetValueFromPropertySummaryRowColumn(filter, sectionID, rowID);

            switch ((ABID) QuestionID)
            {
                case ABID.OTHER:
                    _answer = ((rowID % 2) == 0); //Even Numbers
                    return ABStatus.OK;

                case ABID.TOTAL:

                    // Column 0 is read and only the boolean out value is used; a failed lookup
                    // still returns OK with whatever the out value holds.
                    _estData.Estimate.SketchDocument.GetPISummaryInfo(sectionID, rowID, 0, out var addVal,
                        out var other);
                    _answer = other;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Column level of the property summary table. The int check applies to this pair's answer,
        /// which is the row; the column index comes from the child pair.
        /// </summary>
        private ABStatus GetValueFromPropertySummaryRowColumn(ABSymbolTree3Doc.ABPair filter, int sectionID, int rowID)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (!(filter.Answer.Answer is int))
                return (ABStatus.InvalidAnswerType);

            var next = filter.Next;

            if (next != null)
            {
                // The column index is read without a wildcard or type check on the child answer.
                var colID = next.Answer.GetInt();
                string val;
                Boolean other;
                var ret = _estData.Estimate.SketchDocument.GetPISummaryInfo(sectionID, rowID, colID, out val,
                    out other);

                // Unlike the row-level TOTAL, a failed lookup here gives NotFound. TOTAL answers
                // with the boolean out value and VALUE with the string.
                switch ((ABID) QuestionID)
                {
                    case ABID.TOTAL:
                        if (ret)
                        {
                            _answer = other;
                            return ABStatus.OK;
                        }

                        return ABStatus.NotFound;
                    case ABID.VALUE:
                        if (ret)
                        {
                            _answer = val;
                            return ABStatus.OK;
                        }

                        return ABStatus.NotFound;
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Column level of the exterior opening table, the same as the property summary column but
        /// reading GetPIExtWallInfo with page and block. A question other than TOTAL or VALUE gives
        /// NotHandled.
        /// </summary>
        private ABStatus GetvalueFromSketchExteriorOpeningBlockRowColumn(ABSymbolTree3Doc.ABPair filter, int pageNum,
            int blockID, int rowID)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (!(filter.Answer.Answer is int))
                return (ABStatus.InvalidAnswerType);

            var next = filter.Next;
            if (next != null)
            {
                // The column index comes from the child pair, while filter still holds the row
                // answer checked above.
                var colID = next.Answer.GetInt();
                string Value;
                Boolean other;
                var ret = _estData.Estimate.SketchDocument.GetPIExtWallInfo(pageNum, blockID, rowID, colID,
                    out Value, out other);

                switch ((ABID) QuestionID)
                {
                    case ABID.TOTAL:
                        if (ret)
                        {
                            _answer = other;
                            return ABStatus.OK;
                        }

                        return ABStatus.NotFound;
                    case ABID.VALUE:
                        if (ret)
                        {
                            _answer = Value;
                            return ABStatus.OK;
                        }

                        return ABStatus.NotFound;
                    default:
                        return ABStatus.NotHandled;
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Questions about one flooring material in a document. With no child it gives an image or
        /// a takeoff value; a child selects cuts or pages for the material.
        /// </summary>
        private ABStatus GetValueFromSketchFlooringMaterial(ABSymbolTree3Doc.ABPair filter, int docIdx, int matIdx)
        {
            var next = filter.Next;

            if (next == null)
            {
                switch ((ABID) QuestionID)
                {
                    // The image request is handled before the takeoff refresh, so asking for an
                    // image does not refresh the takeoff.
                    case ABID.IMAGE:
                        return GetValueFromSketchImage(_estData.Estimate.SketchDocument, filter, ABID.FLOORING_MATERIAL,
                            matIdx, -1, docIdx);
                }

                // Every remaining question reads takeoff results, so they are refreshed once here
                // before the switch.
                UpdateTakeoffIfNeeded();

                switch ((ABID) QuestionID)
                {
                    case ABID.MATERIAL:
                        _answer = _estData.Estimate.SketchDocument.GetFlooringMaterialCode(docIdx, matIdx);
                        return ABStatus.OK;

                    case ABID.SQ_FEET:
                        _answer = _estData.Estimate.SketchDocument.GetFlooringMaterialSqFeet(docIdx, matIdx);
                        return ABStatus.OK;

                    case ABID.SQ_YARDS:
                        _answer = _estData.Estimate.SketchDocument.GetFlooringMaterialSqYardsOrMeters(docIdx, matIdx);

                        return ABStatus.OK;

                    case ABID.WASTE:
                        // The stored waste rate is a fraction scaled to a percentage: a rate of
                        // 0.15 answers 15.0.
                        _answer = _estData.Estimate.SketchDocument.GetFlooringMaterialWasteRate(docIdx, matIdx) * 100.0;
                        return ABStatus.OK;

                    case ABID.SIZE:
                        _answer = _estData.Estimate.SketchDocument.GetFlooringMaterialRollSize(docIdx, matIdx);
                        return ABStatus.OK;

                    case ABID.NUM_CUTS:
                        _answer = _estData.Estimate.SketchDocument.GetFlooringMaterialCutCount(docIdx, matIdx);
                        return ABStatus.OK;
                }

                return ABStatus.NotHandled;
            }

            // With a child present, the top-level question is not answered here; the child's
            // question ID picks cuts or pages.
            switch ((ABID) next.Question.QuestionID)
            {
                case ABID.MATERIAL_CUTS:
                    return GetValueFromSketchMaterialCuts(next, docIdx, matIdx);
                case ABID.FLOORING_MATERIAL_PAGES:
                    // The child's int answer is the page number, passed to the pages helper along
                    // with the material and document indexes.
                    var pageNum = next.Answer.GetInt();
                    return GetValueFromSketchFlooringMaterialPages(_estData.Estimate.SketchDocument, next,
                        ABID.FLOORING_MATERIAL_PAGES, matIdx, pageNum, docIdx);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Reads one cut of a flooring material, indexed by this pair's int answer. A further child
        /// pair returns OK without assigning _answer.
        /// </summary>
        private ABStatus GetValueFromSketchMaterialCuts(ABSymbolTree3Doc.ABPair filter, int docIdx, int matIdx)
        {
            if (filter.Next != null)
                return ABStatus.OK;

            UpdateTakeoffIfNeeded();

            var cutIdx = filter.Answer.GetInt();
            // Each getter receives val by reference, and val starts as an empty string before it
            // is read into _answer.
            var val = "";

            // The question picks the cut's letter, its dimensions or the room it belongs to.
            switch ((ABID) QuestionID)
            {
                case ABID.CUT_IDX:
                    _estData.Estimate.SketchDocument.GetFlooringMaterialCutLetter(docIdx, matIdx, cutIdx, ref val);
                    _answer = val;
                    return ABStatus.OK;
                case ABID.DIMENSIONS:
                    _estData.Estimate.SketchDocument.GetFlooringMaterialCutDimensions(docIdx, matIdx, cutIdx, ref val);
                    _answer = val;
                    return ABStatus.OK;
                case ABID.ROOM:
                    _estData.Estimate.SketchDocument.GetFlooringMaterialCutRoom(docIdx, matIdx, cutIdx, ref val);
                    _answer = val;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Questions about one structure in a document. The structure ID must exist in that
        /// document before anything else, or the result is NotFound.
        /// </summary>
        private ABStatus GetValueFromSketchStructure(ABSymbolTree3Doc.ABPair filter, int docIdx, long structID)
        {
            if (!_estData.SketchHasStructID(docIdx, structID))
                return ABStatus.NotFound;

            var next = filter.Next;
            if (next == null)
            {
                var fullQID = (ABID) QuestionID;

                switch (fullQID)
                {
                    case ABID.SKETCH_STRUCTNAME:
                            // The local "structure" declared in this case is in scope for the
                            // whole switch, which is why the IS_PROPOSED case assigns it without a
                            // new declaration.
                            var structure = _estData.Estimate.SketchDocument.GetStructureByID(docIdx, (SktID) structID);
                        if (structure != null)
                        {
                            var fullName = structure.Name;
                            // The raw structure name is passed through Translator.GrpDescToDisplay
                            // before it becomes the answer.
                            _answer = Translator.GrpDescToDisplay(fullName);
                            return ABStatus.OK;
                        }

                        return ABStatus.NotFound;

                    case ABID.IS_PROPOSED:
                        structure = _estData.Estimate.SketchDocument.GetStructureByID(docIdx, (SktID) structID);
						if (structure != null)
						{
							// The answer is true only for a Proposed structure type; any other
							// type gives false.
							_answer = structure.StructureType == StructureType.Proposed;
							return ABStatus.OK;
						}

						return ABStatus.NotFound;
				}
            }
            else
            {
                // Only a SKETCH_LEVEL child is followed, using the child's answer as a long level
                // ID; any other child falls through to NotHandled.
                if (next.Question.QuestionID == (short) ABID.SKETCH_LEVEL)
                {
                    var levelID = next.Answer.GetLong();
                    return GetValueFromSketchLevel(next, docIdx, structID, levelID);
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Questions about one level in a structure. The level must exist, and the cached roof info
        /// is refreshed for it before any question or child is handled.
        /// </summary>
        private ABStatus GetValueFromSketchLevel(ABSymbolTree3Doc.ABPair filter, int docIdx, long structID, long levelID)
        {
            if (!_estData.SketchHasLevelID(docIdx, structID, levelID))
                return ABStatus.NotFound;

            // This call fills _cachedSktLevelRoofInfo for this level, which the roof cases below
            // read; each of those cases also calls it again before reading.
            UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);

            var next = filter.Next;
            if (next == null)
            {
                switch ((ABID) QuestionID)
                {
                    case ABID.SKETCH_LVL_NAME:
                        var levelName = _estData.GetSketchLevelName(docIdx, structID, levelID);
                        // With more than one sketch document, the level name is prefixed with the
                        // document name and the grouping delimiter so equal level names in
                        // different documents stay distinct; a single document gives the bare
                        // level name.
                        if (_estData.Estimate.SketchDocument.DocCount > 1)
                            levelName = _estData.Estimate.SketchDocument.GetName(docIdx) +
                                        GROUPING_HIERARCHY_DESC_DELIMITER + levelName;
                        _answer = levelName;
                        return ABStatus.OK;

                    // Level bounds are not answered here and give NotHandled.
                    case ABID.SKETCH_LVL_BOUNDS:
                        return ABStatus.NotHandled;

                    case ABID.HAS_WALL_IMAGES:
                        // The takeoff is refreshed first so the wall count reflects the current
                        // sketch; the answer is true when the level has at least one wall.
                        UpdateTakeoffIfNeeded();
                        _answer = _estData.GetSketchLevel(docIdx, structID, levelID).GetWallCount() > 0;
                        return ABStatus.OK;

                    case ABID.IS_EMPTY:
                        // A level that cannot be fetched is reported as empty (true) rather than
                        // as NotFound.
                        var level = _estData.GetSketchLevel(docIdx, structID, levelID);
                        if (level != null)
                        {
                            _answer = level.IsEmpty();
                            return ABStatus.OK;
                        }

                        _answer = true;
                        return ABStatus.OK;

                    case ABID.IMAGE:
                        return GetValueFromSketchImage(_estData.Estimate.SketchDocument, filter, ABID.SKETCH_LEVEL,
                            levelID, -1, docIdx);

                    case ABID.ROOF_FACE_AREA:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID); 
                        _answer = _cachedSktLevelRoofInfo.AreaTotal;
                        return ABStatus.OK;

                    case ABID.SQUARES:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.SquaresTotal;
                        return ABStatus.OK;

                    case ABID.PERIMETER:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.PerimeterTotal;
                        return ABStatus.OK;

                    case ABID.R:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.RidgeLengthTotal;
                        return ABStatus.OK;

                    case ABID.HIP:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.HipLengthTotal;
                        return ABStatus.OK;

                    case ABID.VALLEYS:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.ValleyTotal;
                        return ABStatus.OK;

                    case ABID.SLOPE:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.AverageSlope;
                        return ABStatus.OK;

                    // The face count is the number of entries in the cached Faces collection.
                    case ABID.ROOF_FACE_COUNT:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.Faces.Count;
                        return ABStatus.OK;

                    case ABID.ROOF_EAVE:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.EaveTotal;
                        return ABStatus.OK;
                    case ABID.ROOF_RAKE:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
						_answer = _cachedSktLevelRoofInfo.RakeTotal;
                        return ABStatus.OK;
                }

                return ABStatus.NotHandled;
            }
            else
            {
                // A child pair selects a wall, a roof face, a roof report, a roof group or waste
                // figures for this level.
                switch ((ABID) next.Question.QuestionID)
                {
                    case ABID.SKETCH_WALL:
                        // The wall ID is the child's int answer.
                        var wallID = next.Answer.GetInt();
                        return GetValueFromSketchWall(next, docIdx, structID, levelID, wallID);
                    case ABID.ROOF_FACE:
                        return GetValueFromSketchRoofFace(next, docIdx, structID, levelID);

                    case ABID.ROOF_RPT:
                        return GetValueFromSketchRoofRpt(next, docIdx, levelID);
                    case ABID.ROOF:
                        //get answer from specific roof face grouping
                        return GetValueFromSketchLevelRoof(next, docIdx, structID, levelID, next.Answer.GetInt());
                    case ABID.WASTE:
                        // Level-wide waste figures pass -1 in place of a roof group index, while
                        // the ROOF child route passes a real group index.
                        return GetValueFromSketchAreaWaste(next, docIdx, structID, levelID, -1);
                    case ABID.WASTE_TOTAL:
                        return GetValueFromSketchAreaWasteTotal(next, docIdx, structID, levelID, -1);
                }
            }

            // A child whose question matches none of the cases above gets the level image instead
            // of NotHandled.
            return GetValueFromSketchImage(_estData.Estimate.SketchDocument, filter, ABID.SKETCH_LEVEL, levelID, -1, docIdx);
        }

        /// <summary>
        /// Questions about one roof group on a level. roofGroupIdx indexes the cached roof info's
        /// RoofGroups, so the measures mirror the level-wide ones but are limited to that group,
        /// with cornice returns and strip added.
        /// </summary>
        private ABStatus GetValueFromSketchLevelRoof(ABSymbolTree3Doc.ABPair filter, int docIdx, long structID,
            long levelID, long roofGroupIdx)
        {
            // Only the level ID is checked here; roofGroupIdx is used directly as an index into
            // RoofGroups.
            if (!_estData.SketchHasLevelID(docIdx, structID, levelID))
                return ABStatus.NotFound;

            
            var next = filter.Next;
            if (next == null)
            {
                switch ((ABID)QuestionID)
                {
                    case ABID.IMAGE:
                        // The image answer is the whole level's image, with the same arguments as
                        // in the level method; the roof group does not change it.
                        return GetValueFromSketchImage(_estData.Estimate.SketchDocument, filter, ABID.SKETCH_LEVEL, levelID, -1, docIdx);

                    case ABID.ROOF_FACE_AREA:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        // Each measure refreshes the level's cached roof info first, then reads
                        // the selected group from RoofGroups.
                        _answer = _cachedSktLevelRoofInfo.RoofGroups[roofGroupIdx].AreaTotal;
                        return ABStatus.OK;

                    case ABID.SQUARES:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.RoofGroups[roofGroupIdx].SquaresTotal;
                        return ABStatus.OK;

                    case ABID.PERIMETER:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID),docIdx,structID);
                        _answer = _cachedSktLevelRoofInfo.RoofGroups[roofGroupIdx].PerimeterTotal;
                        return ABStatus.OK;

                    case ABID.R:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.RoofGroups[roofGroupIdx].RidgeLengthTotal;
                        return ABStatus.OK;

                    case ABID.HIP:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.RoofGroups[roofGroupIdx].HipLengthTotal;
                        return ABStatus.OK;

                    case ABID.VALLEYS:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.RoofGroups[roofGroupIdx].ValleyTotal;
                        return ABStatus.OK;


                    case ABID.SLOPE:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.RoofGroups[roofGroupIdx].AverageSlope;
                        return ABStatus.OK;

                    case ABID.ROOF_FACE_COUNT:
                        UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                        _answer = _cachedSktLevelRoofInfo.RoofGroups[roofGroupIdx].Faces.Count;
                        return ABStatus.OK;

                        case ABID.ROOF_RAKE:
                            UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                            _answer = _cachedSktLevelRoofInfo.RoofGroups[roofGroupIdx].RakeTotal;
                            return ABStatus.OK;
                        case ABID.CORNICE_RETURNS:
                            UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                            _answer = _cachedSktLevelRoofInfo.RoofGroups[roofGroupIdx].CorniceReturns;
                            return ABStatus.OK;

                        case ABID.CORNICE_STRIP:
                            UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
                            _answer = _cachedSktLevelRoofInfo.RoofGroups[roofGroupIdx].CorniceStrip;
                            return ABStatus.OK;
                            
                        }

                return ABStatus.NotHandled;
            }
            else
            {
                // Child requests for waste, waste totals, slope area and roof reports are passed
                // the roof group index so they work on this group only.
                switch ((ABID)next.Question.QuestionID)
                {

                    case ABID.WASTE:
                        return GetValueFromSketchAreaWaste(next, docIdx, structID, levelID, roofGroupIdx);
                    case ABID.WASTE_TOTAL:
                        return GetValueFromSketchAreaWasteTotal(next, docIdx, structID, levelID, roofGroupIdx);
                    case ABID.SLOPE_AREA:
                        return GetValueFromSketchSlopeArea(next, docIdx, structID, levelID, roofGroupIdx);
                    case ABID.ROOF_RPT:
                        {
                            return GetValueFromSketchLevelRoofRoofRpt(next, docIdx, structID, levelID, roofGroupIdx);
                        }
                }
            }

            // A child question not listed above returns OK without assigning _answer, unlike the
            // level method, which falls back to an image.
            return ABStatus.OK;
        }
    } //class
} //namespace
