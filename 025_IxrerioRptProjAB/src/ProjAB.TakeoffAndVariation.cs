/*
 * Answers report questions for a sketch-based estimate by walking a chain of ABPair filters and
 * writing the result into the shared _answer field, and also draws sketch, takeoff and dimension
 * images into iText PDF content. Each GetValueFrom method takes the filter it was handed, looks at
 * filter.Next to choose a deeper handler, and when the chain ends it switches on the current
 * QuestionID. Every branch returns ABStatus: OK after _answer has been set, NotHandled for a
 * question or filter shape it does not recognise, or InvalidAnswer or WildcardNotSupported when
 * the filter's index or answer is unusable. Takeoff answers read _takeoff, print-setting answers
 * read _estData.Setting, and variation answers read _variationAmounts, with one difference also
 * using _projAmounts.
 */
using System;
using System.Text;
using Core.Data;
using Core.Data.ThirdPartyApps;
using Core.Rpt.Data;
using Core.Sys;
using Core.Sys.Drawing;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.ProjAB;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Sketch.Interface;
using Rectangle = System.Drawing.Rectangle;using Core.Busi;
namespace Ixrerio.Rpt.ProjAB {
    public partial class ProjAB : AnswerBase, IEstDataAB {

        /// <summary>
        /// Adds an image to the PDF byte content which is fetched by the reporting engine.
        /// Params:
        ///   recHeight = height of the rectangle for the image
        ///   recWidth = width of the rectangle for the image
        ///   recX = x position on page (in points) of report rect with origin at bottom left of page
        ///   recY = y position on page (in points) of report rect with origin at bottom left of page
        ///   docIdx = a document index.
        ///   imageType = a ABid describing what type of image to fetch from the sketch application or the PDF
        ///   pageIdx = a sketch page isndex
        ///   itemID = a specific sketch itemID
        ///   structID = a specific sketch structID
        ///   sketchFlags = flags passed through to version of sketch that can take them
        ///   dc = the "over" direct content, itext data dec.  Report images should tile properly only in this PdfContentByte
        ///   dcu = the "under" direct content, itext data dec.  Report images will not logically tile  be reliable if they span cells in this PdfContentByte
        /// </summary>
        public void GetValueFromSketchImage(double recHeight, double recWidth, double recX, double recY, int docIdx, int imageType, int pageIdx, long itemID, long structID, uint sketchFlags, PdfContentByte dc, PdfContentByte dcu) {
            // Picks the drawing target: a single structure level when a structure is given,
            // otherwise the whole sketch document.
            IDocumentObject sketchPage;
            // The long structID is compared as a double against -1, which stands for "no
            // structure"; grouping images always skip this branch and use the whole sketch
            // document, even when a structID is given.
            if (SysMath.CompareDoubles(structID, -1) != 0 && imageType != (int)ABID.ABID_SKETCH_GROUPING) {
                // if structID is set to something besides "no structure" then we're going to want to put on the structure, not the sketch overall
                IDocumentObject structure = _estData.GetSketchLevel(docIdx, structID, pageIdx);
                sketchPage = structure;
            }
            else {
                sketchPage = _estData.SketchDocument;
            }
            // The rectangle is built from report coordinates with the origin at the bottom left of
            // the page, as described above, and it is only used if a target exists.
            SketchRect rect = new SketchRect(recX, recY, recWidth, recHeight);
            // With no sketch document or level, nothing is drawn and nothing is reported back;
            // this also covers the dimension-image case, even though that case never reads
            // sketchPage.
            if (sketchPage == null)
                return;
            // imageType is cast straight to ABID, so any value that is not listed below draws
            // nothing.
            switch ((ABID)imageType) {
                // The document-level cases cast sketchPage to IDocument; if a structure level was
                // picked and that object is not an IDocument, the cast throws
                // InvalidCastException.
                case ABID.SKETCH_VIEW:
                    ((IDocument)sketchPage).GetViewPrintPDF(docIdx, rect, (SktID)itemID, sketchFlags, dc, dcu);
                    break;
                case ABID.SKETCH_LEVEL:
                    ((IDocument)sketchPage).GetLevelPrintPDF(docIdx, rect, (SktID)itemID, sketchFlags, true, dc,
                        dcu);
                    break;
                // Wall images need an ILevel, so this case only works when structID chose a
                // structure level. The takeoff is brought up to date before drawing, and checked()
                // throws OverflowException when itemID does not fit in an int.
                case ABID.SKETCH_WALL:
                    UpdateTakeoffIfNeeded();
                    ((ILevel)sketchPage).GetWallPrintPDF(rect, checked((int)itemID), sketchFlags, dc,
                        dcu);
                    break;
                // Both flooring ids share one path: the takeoff is refreshed first, then the page
                // is drawn with a fixed NUM_FEET_PER_PAGE and the sketch page index.
                case ABID.ABID_SKETCH_FLOORING:
                case ABID.ABID_SKETCH_FLOORING_PAGE:
                    UpdateTakeoffIfNeeded();
                    // This tests the report's QuestionID, not imageType. When the question being
                    // answered is ABID_SKETCH_FLOORING, the call only refreshes the takeoff and
                    // draws nothing; any other question draws the flooring page.
                    if (QuestionID != ABID.ABID_SKETCH_FLOORING) {
                        ((IDocument)sketchPage).GetFlooringPagePrintPDF(docIdx, rect, checked((int)itemID), pageIdx,
                            NUM_FEET_PER_PAGE, dc, dcu);
                    }
                    break;
                // Roof and framing call the same roof report method and differ only in their three
                // boolean flags: roof passes false, true, false and framing passes true, false,
                // false.
                case ABID.ABID_SKETCH_ROOF:
                    /// Per case 153999, need to limit print of roof report to 2 feet per segment for all report instances
                    ((IDocument)sketchPage).GetRoofReportPDF(docIdx, rect, 2, (SktID)itemID, null, pageIdx, false, true, false, dc, dcu);
                    break;
                case ABID.ABID_SKETCH_FRAMING:
                    /// Per case 153999, need to limit print of roof report to 2 feet per segment for all report instances
                    ((IDocument)sketchPage).GetRoofReportPDF(docIdx, rect, 2, (SktID)itemID, null, pageIdx, true, false, false, dc, dcu);
                    break;
                // Grouping passes the rectangle before docIdx, which is the reverse of the other
                // document calls.
                case ABID.ABID_SKETCH_GROUPING:
                    ((IDocument)sketchPage).GetSketchGroupingPDF(rect, docIdx, pageIdx, sketchFlags, dc,
                        dcu);
                    break;
                // In this case docIdx is not a document index; it is reused as a SubroomTypeEnum
                // value that selects an embedded dimension picture.
                case ABID.ABID_DIMENSION_IMAGE_TEST:
                    // get correct image based on docIdx (SubroomTypeEnum)
                    byte[] img = GetDimensionSubroomArray((SubroomTypeEnum)docIdx);
                    // When no picture bytes come back, nothing is added to the page.
                    if (img != null) {
                        // The transform matrix (width, 0, 0, height, x, y) scales the image to
                        // recWidth by recHeight and puts its lower-left corner at recX, recY. Only
                        // the "over" content dc is drawn on, and dcu is not used here.
                        dc.AddImage(Image.GetInstance(img), (float)recWidth, 0, 0, (float)recHeight,
                            (float)recX, (float)recY);
                    }
                    break;
            }
        }

        /// <summary>
        /// Maps a subroom shape to its embedded dimension picture bytes. Each case returns its own
        /// DimImages member, and both Box and any unlisted shape return BoxDimControl.
        /// </summary>
        private static byte[] GetDimensionSubroomArray(SubroomTypeEnum shape) {
            switch (shape) {
                case SubroomTypeEnum.BayWindow:
                    return DimImages.BayWinControl;

                case SubroomTypeEnum.Box:
                    return DimImages.BoxDimControl;

                case SubroomTypeEnum.IntersectingCubes:
                    return DimImages.IsectCuDimControl;

                case SubroomTypeEnum.NoDormer:
                    return DimImages.CircleDimControl;

                case SubroomTypeEnum.Clerestory:
                    return DimImages.ClerestoryDimControl;

                case SubroomTypeEnum.Dormer:
                    return DimImages.DormerDimControl;

                case SubroomTypeEnum.Elevation:
                    return DimImages.ElevationDimControl;

                case SubroomTypeEnum.GabledWindow:
                    return DimImages.GaRoBoDimControl;

                case SubroomTypeEnum.Gabled:
                    return DimImages.HiRoBoDimControl;

                case SubroomTypeEnum.Peaked:
                    return DimImages.PeakDimControl;

                case SubroomTypeEnum.LSlopedCeiling:
                    return DimImages.SlCeilDimControl;

                case SubroomTypeEnum.Stairway:
                    return DimImages.StairwayDimControl;

                case SubroomTypeEnum.Trapezoid:
                    return DimImages.TrapDimControl;

                case SubroomTypeEnum.Tray:
                    return DimImages.TrayDimControl;

                case SubroomTypeEnum.Triangle:
                    return DimImages.TriDimControl;

                case SubroomTypeEnum.LShaped:
                    return DimImages.LShapedRoom;

                // Any enum value without its own case, including values added to SubroomTypeEnum
                // later, falls back to the box picture, so this method itself never returns a
                // different image for an unknown shape.
                default:
                    return DimImages.BoxDimControl;
            }
        }

        /// <summary>
        /// A takeoff question must continue with a template category list filter; any other next
        /// filter, or none at all, gives NotHandled. The category answer becomes the division
        /// string that GetValueFromTakeoffComponent checks.
        /// </summary>
        private ABStatus GetValueFromSketchTakeOff([NotNull] ABPair filter, TakeOff takeOffType) {
            ABPair nextFilter = filter.Next;
            if (nextFilter == null)
                return ABStatus.NotHandled;
            if ((ABID)nextFilter.Question.QuestionID == ABID.ABID_Q_TEMPLATE_CATEGORY_LIST) {
                // A wildcard category answer is turned into "*" so that it passes the division
                // check below; otherwise the category answer's string is passed on as it is.
                return !nextFilter.Answer.AllAnswers 
                    ? GetValueFromTakeoffComponent(nextFilter, takeOffType, nextFilter.Answer.GetString()) 
                    : GetValueFromTakeoffComponent(nextFilter, takeOffType, "*");
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Only the divisions "*", "E", "M" and "L" are accepted. For example, a category answer of
        /// "X" gives NotHandled at once and is never used to look up components.
        /// </summary>
        private ABStatus GetValueFromTakeoffComponent([NotNull] ABPair filter, TakeOff type, string div) {
            if (div != "*" && div != "E" && div != "M" && div != "L")
                return ABStatus.NotHandled;

            // continue with the filter
            ABPair nextFilter = filter.Next;

            // handle the category query and/or return when structure not supported
            if (nextFilter == null) {
                // With no further filter, only the BOM count question is answered, and only when
                // CheckTakeoffCompGeneration approves this takeoff type and division. The count is
                // the size of _takeoff.Components; if the check fails, the result is NotHandled,
                // not zero.
                if (QuestionID == ABID.ABID_Q_RPT_BOM_COUNT && CheckTakeoffCompGeneration(type, div)) {
                    _answer = _takeoff.Components.Count;
                    return ABStatus.OK;
                }
                return ABStatus.NotHandled;
            }

            // Per-component questions need a BOM component list filter next; its answer is the
            // index into _takeoff.Components.
            if ((ABID)nextFilter.Question.QuestionID != ABID.ABID_Q_RPT_BOM_CMP_LIST)
                return ABStatus.NotHandled;

            // The index comes straight from the filter's answer, and this method does no wildcard
            // or range check of its own before indexing.
            int i = nextFilter.Answer.GetInt();
            TakeoffComponent component = _takeoff.Components[i];

            // Only description, quantity and unit are read from a component; any question that
            // reaches here with another id gives NotHandled.
            switch (QuestionID) {
                case ABID.DESC:
                    _answer = component._desc;
                    return ABStatus.OK;
                case ABID.QTY:
                    _answer = component._qty;
                    return ABStatus.OK;
                case ABID.UNIT:
                    _answer = component._unit;
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Print settings are leaf questions: any filter after this one gives NotHandled. Each id
        /// copies one option from _estData.Setting into _answer, mostly sketch print options
        /// (SktOpts).
        /// </summary>
        private ABStatus GetValueFromPrintSettings([NotNull] ABPair filter) {
            ABPair nextFilter = filter.Next;
            if (nextFilter != null) {
                return ABStatus.NotHandled;
            }

            switch (QuestionID) {
                case ABID.PRINT_EXISTING:
                    _answer = _estData.Setting.SktOpts.PrintExistLevImgs;
                    break;
                case ABID.PRINT_PROPOSED:
                    _answer = _estData.Setting.SktOpts.PrintProposedLevImgs;
                    break;
                case ABID.PRINT_WALL_FRAMING:
                    _answer = _estData.Setting.SktOpts.PrintWFImgs;
                    break;
                case ABID.PRINT_ROLL_CUT:
                    _answer = _estData.Setting.SktOpts.PrintCarpetRollCut;
                    break;
                case ABID.PRINT_WITHOUT_DIMENSIONS:
                    _answer = _estData.Setting.SktOpts.PrintWithoutDimensions;
                    break;
                case ABID.TAKEOFF_FRAMING_FLOOR:
                    _answer = _estData.Setting.SktOpts.PrintFloorFramingTakeoff;
                    break;
                case ABID.TAKEOFF_MASONRY:
                    _answer = _estData.Setting.SktOpts.PrintFtgsFoundationTakeoff;
                    break;
                case ABID.TAKEOFF_FRAMING_ROOF:
                    _answer = _estData.Setting.SktOpts.PrintRoofFramingTakeoff;
                    break;
                case ABID.TAKEOFF_FRAMING_WALL:
                    _answer = _estData.Setting.SktOpts.PrintWallFramingTakeoff;
                    break;
                // TAG is answered from the print filters' sort-by-tag-name option, not from a
                // sketch option.
                case ABID.TAG:
                    _answer = _estData.Setting.PrintFilters.SortByTagName;
                    break;
                case ABID.TAKEOFF_FLOORING:
                    _answer = _estData.Setting.SktOpts.PrintFlooringTakeoff;
                    break;
                case ABID.TAKEOFF_DECK:
                    _answer = _estData.Setting.SktOpts.PrintDeckFramingTakeoff;
                    break;
                case ABID.TAKEOFF_STAIRCASE:
                    _answer = _estData.Setting.SktOpts.PrintStaircaseFramingTakeoff;
                    break;
                // When no tag filter is selected the answer is an empty string, not null, so a
                // report field prints blank; otherwise the tag filters are described through the
                // estimate's translator.
                case ABID.ABID_Q_RPT_PRNSET_PRT_APPLIED_TAG_FILTERS:
                    _answer = _estData.Setting.PrintFilters.FilterSelected
                        ? _estData.Setting.PrintFilters.TagFilters.GetDescriptiveText(_estData.Translator)
                        : string.Empty;
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Variation questions with no further filter read summary figures from _variationAmounts;
        /// with a further filter, the next question id routes to an item, base service charge,
        /// total or labor-minimum handler, which receives that next filter.
        /// </summary>
        private ABStatus GetValueFromVariation([NotNull] ABPair filter) {
            ABPair nextFilter = filter.Next;
            if (nextFilter == null) {
                // handle values with no filters
                switch (QuestionID) {
                    case ABID.PL_SUBTOTAL:
                        _answer = _variationAmounts.PriceListSubtotal;
                        return ABStatus.OK;
                    case ABID.BSC_DIFFERENCE_COUNT:
                        _answer = _variationAmounts.NumberOfBSCDifferences;
                        return ABStatus.OK;
                    // Difference between the report subtotal and the price-list subtotal; for
                    // example, a report subtotal of 1200 and a price-list subtotal of 1000 give
                    // 200, and a negative result means the report total is lower.
                    case ABID.SUBTOTAL_DIFF:
                        _answer = _projAmounts.ReportTots.SubtotalTotal - _variationAmounts.PriceListSubtotal;
                        return ABStatus.OK;
                    case ABID.SUBTOTAL:
                        _answer = _variationAmounts.EstimateSubtotal;
                        return ABStatus.OK;
                    // The "TOTAL" count and amount questions are answered with
                    // VariationTypeEnum.Replacement, while ADD, MIL and REM use Addition,
                    // MandatoryInterior and Removal.
                    case ABID.ABID_Q_RPT_VA_VARIATION_COUNT_TOTAL:
                        _answer = _variationAmounts.GetNumberOfVariations(VariationTypeEnum.Replacement);
                        return ABStatus.OK;
                    case ABID.ABID_Q_RPT_VA_VARIATION_COUNT_ADD:
                        _answer = _variationAmounts.GetNumberOfVariations(VariationTypeEnum.Addition);
                        return ABStatus.OK;
                    case ABID.ABID_Q_RPT_VA_VARIATION_COUNT_MIL:
                        _answer = _variationAmounts.GetNumberOfVariations(VariationTypeEnum.MandatoryInterior);
                        return ABStatus.OK;
                    case ABID.ABID_Q_RPT_VA_VARIATION_COUNT_REM:
                        _answer = _variationAmounts.GetNumberOfVariations(VariationTypeEnum.Removal);
                        return ABStatus.OK;
                    case ABID.ABID_Q_RPT_VA_AMOUNT_TOTAL:
                        _answer = _variationAmounts.GetVariationTotal(VariationTypeEnum.Replacement);
                        return ABStatus.OK;
                    case ABID.ABID_Q_RPT_VA_AMOUNT_ADD:
                        _answer = _variationAmounts.GetVariationTotal(VariationTypeEnum.Addition);
                        return ABStatus.OK;
                    case ABID.ABID_Q_RPT_VA_AMOUNT_MIL:
                        _answer = _variationAmounts.GetVariationTotal(VariationTypeEnum.MandatoryInterior);
                        return ABStatus.OK;
                    case ABID.ABID_Q_RPT_VA_AMOUNT_REM:
                        _answer = _variationAmounts.GetVariationTotal(VariationTypeEnum.Removal);
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }
            // handle subquestion lists
            switch ((ABID)nextFilter.Question.QuestionID) {
                case ABID.ITEM:
                    return GetValueFromVariationItem(nextFilter);
                case ABID.BSC:
                    return GetValueFromVariationBSC(nextFilter);
                case ABID.TOTAL:
                    return GetValueFromVariationTotal(nextFilter);
                case ABID.LAB_MINS:
                    return GetValueFromVariationLaborMinimum(nextFilter);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Resolves one variation usage item from the filter's index, then either passes it on to a
        /// nested unit-price, difference or note handler or answers a per-item question directly. A
        /// wildcard index is refused with WildcardNotSupported, because a single value is needed.
        /// </summary>
        private ABStatus GetValueFromVariationItem([NotNull] ABPair filter) {
            // make sure that the filter has a value;
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;
            int i = filter.Answer.GetInt();

            // Only the upper bound is checked: an index equal to or beyond Items.Count leaves
            // usageItem null, and that null, or a null entry in the list, gives InvalidAnswer.
            VariationUsageItem usageItem = null;
            // if i is >= usageItems.Count set usageItem to null.  
            if (i < _variationAmounts.Items.Count)
                usageItem = _variationAmounts.Items[i];

            if (usageItem == null)
                return ABStatus.InvalidAnswer;

            // continue with the filter
            ABPair nextFilter = filter.Next;
            // A nested filter takes priority: when one exists, the per-item questions below are
            // never reached, even if QuestionID matches one of them.
            if (nextFilter != null) {
                switch ((ABID)nextFilter.Question.QuestionID) {
                    case ABID.UNIT_PRICE:
                        // UNIT_PRICE and PL_UNIT_PRICE share one handler and differ only in which
                        // price breakdown is handed over: the estimate's own or the price list's.
                        return GetValueFromVariationItemUnitPriceInfo(nextFilter, usageItem.UnitPriceInfo);
                    case ABID.PL_UNIT_PRICE:
                        return GetValueFromVariationItemUnitPriceInfo(nextFilter, usageItem.PriceListUnitPriceInfo);
                    case ABID.UNIT_PRICE_DIFF:
                        return GetValueFromVariationItemUnitPriceDiff(nextFilter, usageItem);
                    case ABID.NOTE:
                        return GetValueFromVariationItemNote(nextFilter, usageItem);
                    default:
                        return ABStatus.NotHandled;
                }
            }
            switch (QuestionID) {
                case ABID.ABID_Q_RPT_DES_CAT:
                    // Null category codes and descriptions give a null answer rather than being
                    // passed to the translator; the selector, activity and unit translations are
                    // called without such a guard.
                    _answer = usageItem.CategoryCode == null ? null : Translator.CatCodeToDisplay(usageItem.CategoryCode);
                    break;
                case ABID.ACT:
                    _answer = Translator.ActCodeToDisplay(usageItem.ActivityCode);
                    break;
                case ABID.ABID_Q_RPT_CLASIFICATION_SELECTOR:
                    _answer = Translator.SelCodeToDisplay(usageItem.CategoryCode, usageItem.SelectorCode);
                    break;
                case ABID.ABID_Q_RPT_DES_DESC:
                    _answer = usageItem.Description == null ? null : Translator.ItemDescToDisplay(usageItem.CategoryCode, usageItem.SelectorCode, usageItem.Description);
                    break;
                case ABID.TYPE:
                    // The type is reported as the enum member name, not translated.
                    _answer = usageItem.VariationType.ToString();
                    break;
                case ABID.ABID_Q_RPT_DES_UNIT:
                    string unit = usageItem.Unit;
                    _answer = Translator.UnitCodeToDisplay(unit);
                    break;
                case ABID.UNIT_PRICE:
                    _answer = usageItem.UnitPrice;
                    break;
                case ABID.EXT_PRICE:
                    _answer = usageItem.ExtendedPrice;
                    break;
                case ABID.ABID_Q_RPT_PRICE_LIST_DES_DESC:
                    _answer = usageItem.PriceListDescription == null ? null : Translator.ItemDescToDisplay(usageItem.CategoryCode, usageItem.SelectorCode, usageItem.PriceListDescription);
                    break;
                case ABID.ABID_Q_RPT_PRICE_LIST_DES_UNIT:
                    string plUnit = usageItem.PriceListUnit;
                    _answer = Translator.UnitCodeToDisplay(plUnit);
                    break;
                case ABID.PL_UNIT_PRICE:
                    _answer = usageItem.PriceListUnitPrice;
                    break;
                case ABID.PL_EXT_PRICE:
                    _answer = usageItem.PriceListExtendedPrice;
                    break;
                case ABID.ITEM_COUNT:
                    _answer = usageItem.Count;
                    break;
                case ABID.QTY:
                    _answer = usageItem.Quantity;
                    break;
                // Estimate extended price minus price-list extended price; for example, 150 minus
                // 120 gives 30, and a negative value means the estimate is cheaper than the price
                // list.
                case ABID.EXT_PRICE_DIFF:
                    _answer = usageItem.ExtendedPrice - usageItem.PriceListExtendedPrice;
                    break;
                case ABID.EXISTS_IN_PL:
                    _answer = usageItem.ExistsInPriceList;
                    break;
                case ABID.IS_MIL:
                    _answer = usageItem.IsMIL;
                    break;
                case ABID.SAME_AS_PL:
                    _answer = usageItem.SameAsPriceList;
                    break;
                case ABID.SAME_DESC_AS_PL:
                    _answer = usageItem.SameDescriptionAsPriceList;
                    break;
                case ABID.ROUNDING_DIFF:
                    _answer = usageItem.RoundingIssue();
                    break;
                case ABID.PL_ROUNDING_DIFF:
                    _answer = usageItem.PLRoundingIssue();
                    break;
                case ABID.IS_2ND_OF_RR:
                    _answer = usageItem.Is2ndPartOfRemoveAndReplace;
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Leaf handler that reads one component of a unit-price breakdown. It is used for both the
        /// estimate's and the price list's breakdown, so the same question ids return either side
        /// depending on the filter that led here.
        /// </summary>
        private ABStatus GetValueFromVariationItemUnitPriceInfo([NotNull] ABPair filter, [NotNull] VariationUnitPriceInfo unitPriceInfo) {
            // continue with the filter
            ABPair nextFilter = filter.Next;
            if (nextFilter != null) {
                return ABStatus.NotHandled;
            }

            switch (QuestionID) {
                case ABID.LABOR:
                    _answer = unitPriceInfo.Labor;
                    break;
                case ABID.EQUIPMENT:
                    _answer = unitPriceInfo.Equipment;
                    break;
                case ABID.MATERIAL:
                    _answer = unitPriceInfo.Material;
                    break;
                case ABID.LAB_BASE:
                    _answer = unitPriceInfo.LaborBase;
                    break;
                case ABID.LAB_BURDEN:
                    _answer = unitPriceInfo.LaborBurden;
                    break;
                // The labor overhead question is answered from the LaborMarkup field.
                case ABID.LAB_OVERHEAD:
                    _answer = unitPriceInfo.LaborMarkup;
                    break;
                case ABID.CONT_SUPPLY:
                    _answer = unitPriceInfo.ContractorSuppliedMaterial;
                    break;
                case ABID.NON_CONT_SUPPLY:
                    _answer = unitPriceInfo.NonContractorSuppliedMaterial;
                    break;
                case ABID.SOFTCOSTS:
                    _answer = unitPriceInfo.SoftCosts;
                    break;
                case ABID.MKT_CONDITIONS:
                    _answer = unitPriceInfo.MarketConditions;
                    break;
                case ABID.HO_ADJUSTMENTS:
                    _answer = unitPriceInfo.HomeOwnerAdjustments;
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Returns estimate minus price list for one unit-price component of the item; for example,
        /// estimate labor 45 and price-list labor 40 give 5.
        /// </summary>
        private ABStatus GetValueFromVariationItemUnitPriceDiff([NotNull] ABPair filter, [NotNull] VariationUsageItem usageItem) {
            // continue with the filter
            ABPair nextFilter = filter.Next;
            if (nextFilter != null) {
                return ABStatus.NotHandled;
            }

            VariationUnitPriceInfo variation = usageItem.UnitPriceInfo;
            VariationUnitPriceInfo priceList = usageItem.PriceListUnitPriceInfo;
            switch (QuestionID) {
                case ABID.LABOR:
                    _answer = variation.Labor - priceList.Labor;
                    break;
                case ABID.EQUIPMENT:
                    _answer = variation.Equipment - priceList.Equipment;
                    break;
                case ABID.MATERIAL:
                    _answer = variation.Material - priceList.Material;
                    break;
                case ABID.LAB_BASE:
                    _answer = variation.LaborBase - priceList.LaborBase;
                    break;
                case ABID.LAB_BURDEN:
                    _answer = variation.LaborBurden - priceList.LaborBurden;
                    break;
                case ABID.LAB_OVERHEAD:
                    _answer = variation.LaborMarkup - priceList.LaborMarkup;
                    break;
                case ABID.CONT_SUPPLY:
                    _answer = variation.ContractorSuppliedMaterial - priceList.ContractorSuppliedMaterial;
                    break;
                case ABID.NON_CONT_SUPPLY:
                    _answer = variation.NonContractorSuppliedMaterial - priceList.NonContractorSuppliedMaterial;
                    break;
                case ABID.MKT_CONDITIONS:
                    _answer = variation.MarketConditions - priceList.MarketConditions;
                    break;
                // Soft costs and homeowner adjustments are read by the unit-price info handler but
                // have no case here, so asking for their difference gives NotHandled.
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Returns one classification note of a variation item, picked by this filter's own answer
        /// as an index into usageItem.Notes. Only the notes-list question is answered here.
        /// </summary>
        private ABStatus GetValueFromVariationItemNote([NotNull] ABPair filter, [NotNull] VariationUsageItem usageItem) {
            // continue with the filter
            ABPair nextFilter = filter.Next;
            if (nextFilter != null) {
                return ABStatus.NotHandled;
            }

            if (QuestionID != ABID.ABID_Q_RPT_VA_CLASI_NOTES_LIST) {
                return ABStatus.NotHandled;
            }

            // The answer must be a boxed int; a wildcard or any other answer type gives
            // InvalidAnswer before GetInt is called.
            if (!(filter.Answer.Answer is int))
                return ABStatus.InvalidAnswer;

            int i = filter.Answer.GetInt();

            // Only the upper bound is checked. An index past the end of the notes or a null note
            // gives InvalidAnswer, but an empty string is returned as a valid note.
            if (i < usageItem.Notes.Count) { 
                string text = usageItem.Notes[i];
                if (text != null) {
                    _answer = text;
                    return ABStatus.OK;
                }
            }
            return ABStatus.InvalidAnswer;
        }

        private ABStatus GetValueFromVariationBSC([NotNull] ABPair filter) {
            // CheckFilter validates the filter and, on failure, sets the status that is returned;
            // unlike the item handler, the reason for a rejected filter comes from CheckFilter.
            ABStatus status;
            // make sure that the filter has a valid value
            if (!CheckFilter(filter, true, false, out status))
                return status;
            int i = filter.Answer.GetInt();

            VariationBSCItem bscItem = null;
            // Only the upper bound is checked: an index at or beyond BaseServiceCharges.Count, or
            // a null entry, gives InvalidAnswer.
            if (i < _variationAmounts.BaseServiceCharges.Count)
                bscItem = _variationAmounts.BaseServiceCharges[i];

            if (bscItem == null)
                return ABStatus.InvalidAnswer;

            // Any filter after the BSC index is not examined here; the charge is answered purely
            // from QuestionID.
            switch (QuestionID) {
                // Base service charge codes and descriptions are translated as components of type
                // "L".
                case ABID.ABID_Q_RPT_VA_BSC_CODE:
                    _answer = Translator.CmpCodeToDisplay("L", bscItem.Code);
                    break;
                case ABID.ABID_Q_RPT_VA_BSC_DESC:
                    _answer = Translator.CmpDescToDisplay("L", bscItem.Code, bscItem.Description);
                    break;
                case ABID.ABID_Q_RPT_DES_UNIT:
                    string bscUnit = bscItem.Unit;
                    _answer = Translator.UnitCodeToDisplay(bscUnit);
                    break;
                case ABID.UNIT_PRICE:
                    _answer = bscItem.UnitPrice;
                    break;
                case ABID.PL_UNIT_PRICE:
                    _answer = bscItem.PriceListUnitPrice;
                    break;
                case ABID.EXT_PRICE:
                    _answer = bscItem.ExtendedPrice;
                    break;
                case ABID.PL_EXT_PRICE:
                    _answer = bscItem.PriceListExtendedPrice;
                    break;
                // Estimate extended price minus price-list extended price for the charge; for
                // example, 80 minus 95 gives -15.
                case ABID.EXT_PRICE_DIFF:
                    _answer = bscItem.ExtendedPrice - bscItem.PriceListExtendedPrice;
                    break;
                case ABID.ROUNDING_DIFF:
                    _answer = bscItem.RoundingIssue();
                    break;
                case ABID.PL_ROUNDING_DIFF:
                    _answer = bscItem.PLRoundingIssue();
                    break;
                case ABID.BSC_QTY:
                    _answer = bscItem.Quantity;
                    break;
                case ABID.PL_BSC_QTY:
                    _answer = bscItem.PriceListQuantity;
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }
    }
}
