/*
 * Answers report questions about estimate images, corrosion mitigation costs, the 48-hour
 * inspection document, custom items and discounted items. Each method reads the current QuestionID
 * and a chain of ABPair filters. A caller hands in the filter for one data area. The method checks
 * that filter's answer, picks the matching record by ID or index, and then either passes
 * filter.Next to a deeper method or, at the end of the chain, writes the value into the shared
 * _answer field. Where these methods return OK themselves they have just set _answer, NotFound
 * means a question or filter level does not apply, and most failed lookups give Error.
 */
using System;
using Core.Data;
using Core.Data.Res;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.Res;
using Ixrerio.Busi;
using Ixrerio.Data;
using Core.Sys.Drawing;
using Ixrerio.Busi.PL;
using Ixrerio.Interface.ITables;
using iTextSharp.text.pdf;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ClaimDoc;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.Rpt.ProjAB
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        #region EstData

        #region Image

        /// <summary>
        /// Answers questions about one project image chosen by ID. The filter must be the last in
        /// its chain and name a single image: a wildcard returns WildcardNotSupported and any
        /// deeper filter returns NotFound. A missing project image list or an unknown ID gives
        /// Error here, whereas GetValueFromRoofImage reports the same failure as NotFound.
        /// </summary>
        private ABStatus GetValueFromEstImage([NotNull]ABPair filter)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }
            if (filter.Next != null)
            {
                return ABStatus.NotFound;
            }
            var imageID = filter.Answer.GetInt();
            ProjImagesDoc projImagesCont;
            ProjImageDoc projImage;
            if (!GetProjImages(out projImagesCont) || !projImagesCont.GetFromID(imageID, out projImage))
            {
                return ABStatus.Error;
            }
            // Position belongs to the container rather than the image, so it is answered from
            // projImagesCont before falling through to the per-image questions.
            if (QuestionID == ABID.EstImagePosition)
            {
                _answer = projImagesCont.GetPosition(projImage);
                return ABStatus.OK;
            }
            // Passing a ProjImageDoc resolves to the ImageDoc overload below, not back to the
            // ABPair overload.
            return GetValueFromImage(projImage);
        }

        /// <summary>
        /// Routes an image filter by its question: IMAGE treats the filter answer as an index into
        /// _cachedImages, and ROOF treats it as a project image ID. Wildcards and deeper filters
        /// are rejected first, so both callees can assume a single, final filter.
        /// </summary>
        private ABStatus GetValueFromImage([NotNull]ABPair filter)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }
            if (filter.Next != null)
            {
                return ABStatus.NotFound;
            }
            switch ((ABID)filter.Question.QuestionID)
            {
                case ABID.IMAGE:
                    return GetValueFromAllImage(filter);
                case ABID.ROOF:
                    return GetValueFromRoofImage(filter);
                default:
                    return ABStatus.NotFound;
            }
        }

        private ABStatus GetValueFromRoofImage([NotNull]ABPair filter)
        {
            // QtyPhoto is answered before the filter answer is read, so the count of
            // AerialRoofImageIDs comes back whatever image ID the filter names.
            if (QuestionID == ABID.QtyPhoto)
            {
                _answer = AerialRoofImageIDs.Count;
                return ABStatus.OK;
            }

            // Here the filter answer is an image ID, not a position. A missing list or an unknown
            // ID yields NotFound rather than Error.
            var imageID = filter.Answer.GetInt();
            ProjImagesDoc projImagesCont;
            ProjImageDoc projImage;
            if (!GetProjImages(out projImagesCont) ||
                !projImagesCont.GetFromID(imageID, out projImage))
            {
                return ABStatus.NotFound;
            }
            return GetValueFromImage(projImage);
        }

        private ABStatus GetValueFromAllImage([NotNull]ABPair filter)
        {
            // Here the answer is a position in _cachedImages. Only the upper bound and a null
            // entry are checked before indexing; for example, with three cached images, index 3
            // returns Error.
            var index = filter.Answer.GetInt();

            if(index >= _cachedImages.Count || _cachedImages[index] == null)
            {
                return ABStatus.Error;
            }

            // The cache can hold both project images and item images, and an entry of any other
            // type falls through to NotFound. Both branches reach the ImageDoc overload of
            // GetValueFromImage.
            if (_cachedImages[index] is ProjImageDoc)
            {
                var image = (ProjImageDoc) _cachedImages[index];
                return GetValueFromImage(image);
            }

            if (_cachedImages[index] is ItemImageDoc)
            {
                var image = (ItemImageDoc)_cachedImages[index];
                return GetValueFromImage(image);
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// Fills _answer for one image according to QuestionID, and a null image is Error.
        /// Unmatched questions leave result at NotFound, which lets the IsGeneric check after the
        /// switch run for project images.
        /// </summary>
        private ABStatus GetValueFromImage(ImageDoc image)
        {
            if (image == null)
            {
                return ABStatus.Error;
            }

            ABStatus result = ABStatus.NotFound;
            switch (QuestionID)
            {
                case ABID.TYPE:
                    {
                        // For an ItemImageDoc this cast yields null, which is still handed to
                        // GetImageGroupingPath.
                        var projImage = image as ProjImageDoc;
                        string groupingPath;
                        // The grouping prefix is used only when the lookup succeeds and returns a
                        // non-empty path. For example, a path "Kitchen" gives "Kitchen" +
                        // GROUPING_HIERARCHY_DESC_DELIMITER + image.Type, while a failed lookup or
                        // an empty path gives image.Type alone.
                        var useGrouping = GetImageGroupingPath(projImage, out groupingPath) &&
                                          !string.IsNullOrEmpty(groupingPath);
                        groupingPath = useGrouping ? (groupingPath + GROUPING_HIERARCHY_DESC_DELIMITER) : "";

                        _answer = groupingPath + image.Type;
                        result = ABStatus.OK;
                        break;
                    }
                case ABID.DESC:
                    // The description is stored as RTF that may contain tokens. Tokens are first
                    // turned into text with a null context, then the RTF formatting is stripped so
                    // the answer is plain text.
                    _answer = RtfParser.PlainTextFromRtf(TokenSerializer.ConvertRtfwTokensToString(image.Desc, null));
                    result = ABStatus.OK;
                    break;
                case ABID.IMAGE:
                    {
                        var projImage = image as ProjImageDoc;
                        if (projImage != null)
                        {
                            // A generic project image is answered with a null object but status
                            // OK, so the report gets an empty value rather than a failure.
                            if (!projImage.IsGeneric)
                            {
                                var filename = image.GetImageFile(false);
                                var imageBytes = _estData.GetAttachmentSync(filename);

                                var annotationFilename = image.GetAnnotationImageFile(false);
                                // The annotation layer is merged only when the estimate's image
                                // options ask for printed annotations and the image has an
                                // annotation file. The merged bytes are tagged ImageNotToCompress,
                                // while plain image bytes are tagged ImageToCompress.
                                if (_estData.Setting.ImageOpts.PrintAnnotations && annotationFilename != null)
                                {
                                    var annotationBytes = _estData.GetAttachmentSync(annotationFilename);
                                    var compositeBytes = XImage.GetAnnotatedImageBytes(imageBytes, annotationBytes);
                                    _answer = new ABLargeObject(ABLargeObjectType.ImageNotToCompress, compositeBytes);
                                }
                                else
                                {
                                    _answer = new ABLargeObject(ABLargeObjectType.ImageToCompress, imageBytes);
                                }
                            }
                            else
                            {
                                _answer = null;
                            }
                            result = ABStatus.OK;
                        }
                        else if (image is ItemImageDoc)
                        {
                            // Item images get no generic flag or annotation handling, and their
                            // stored file is returned as compressible image bytes. An ImageDoc
                            // that is neither type leaves result at NotFound.
                            var filename = image.GetImageFile(false);
                            var imageBytes = _estData.GetAttachmentSync(filename);

                            _answer = new ABLargeObject(ABLargeObjectType.ImageToCompress, imageBytes);
                            result = ABStatus.OK;
                        }
                        break;
                    }
                case ABID.LATITUDE:
                    _answer = image.Latitude;
                    result = ABStatus.OK;
                    break;
                case ABID.ImageLng:
                    _answer = image.Longitude;
                    result = ABStatus.OK;
                    break;
                case ABID.DT_TAKEN:
                    _answer = image.DateTaken;
                    result = ABStatus.OK;
                    break;
                case ABID.CreatedBy:
                    _answer = image.TakenBy;
                    result = ABStatus.OK;
                    break;
            }

            // IsGeneric exists only on ProjImageDoc, so it is checked after the shared switch; for
            // an item image the question stays NotFound.
            if (result == ABStatus.NotFound)
            {
                var projImage = image as ProjImageDoc;
                if (projImage != null && QuestionID == ABID.IsGeneric)
                {
                    _answer = projImage.IsGeneric;
                    result = ABStatus.OK;
                }
            }

            return result;
        }

        #endregion Image

        #region Corrosion Mitigation

        /// <summary>
        /// Answers corrosion mitigation questions at three levels: totals for the whole estimate
        /// when this is the last filter, a group chosen by a following GROUP filter, and an item
        /// beneath that group. Wildcards are refused at each level.
        /// </summary>
        private ABStatus GetValueFromCorrosionMitigation([NotNull]ABPair filter)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            var nextQuestionFilter = filter.Next;
            if (nextQuestionFilter == null)
            {
                // With no further filter, the totals come straight from _corrosionMitInfo. Any
                // other question, including DESC, is NotFound at this level.
                switch (QuestionID)
                {
                    case ABID.CorrosionExtendedAll:
                        _answer = _corrosionMitInfo.CorrosionCost;
                        break;
                    case ABID.CleaningExtendedAll:
                        _answer = _corrosionMitInfo.CleaningCost;
                        break;
                    case ABID.ReplacementExtendedAll:
                        _answer = _corrosionMitInfo.ReplacementCost;
                        break;
                    case ABID.TOTAL:
                        _answer = _corrosionMitInfo.TotalCost;
                        break;
                    case ABID.ReplacementValueExtendedAll:
                        _answer = _corrosionMitInfo.ReplacementValue;
                        break;
                    case ABID.CorrosionBenefitAll:
                        _answer = _corrosionMitInfo.MitigationBenefit;
                        break;
                    default:
                        return ABStatus.NotFound;
                }
                return ABStatus.OK;
            }

            // Only a GROUP filter may follow the totals level; any other next filter is NotFound.
            if ((ABID)nextQuestionFilter.Question.QuestionID == ABID.GROUP)
            {
                return GetValueFromCorrosionMitigationGrouping(nextQuestionFilter);
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// Selects the group whose position is the filter answer. A failed lookup or a null group
        /// is Error, so the code below and the item method always get a real group.
        /// </summary>
        private ABStatus GetValueFromCorrosionMitigationGrouping([NotNull]ABPair filter)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            CorrosionMitigationGrp group;
            if (!_corrosionMitInfo.GetNthGroup(filter.Answer.GetInt(), out group) || group == null)
            {
                return ABStatus.Error;
            }

            var nextQuestionFilter = filter.Next;
            if (nextQuestionFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.DESC:
                        _answer = group.Description;
                        break;
                    case ABID.CorrosionExtendedAll:
                        _answer = group.CorrosionCost;
                        break;
                    case ABID.CleaningExtendedAll:
                        _answer = group.CleaningCost;
                        break;
                    case ABID.ReplacementExtendedAll:
                        _answer = group.ReplacementCost;
                        break;
                    case ABID.TOTAL:
                        _answer = group.TotalCost;
                        break;
                    case ABID.ReplacementValueExtendedAll:
                        _answer = group.ReplacementValue;
                        break;
                    case ABID.CorrosionBenefitAll:
                        _answer = group.MitigationBenefit;
                        break;
                    default:
                        return ABStatus.NotFound;
                }
                return ABStatus.OK;
            }

            // Only an ITEM filter may follow a group. The resolved group is passed along so the
            // item lookup stays within it.
            if ((ABID)nextQuestionFilter.Question.QuestionID == ABID.ITEM)
            {
                return GetValueFromCorrosionMitigationItem(nextQuestionFilter, group);
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// Answers questions about the nth item of the given group. An index the group cannot
        /// resolve is Error, and any filter after the item is NotFound.
        /// </summary>
        private ABStatus GetValueFromCorrosionMitigationItem([NotNull]ABPair filter, [NotNull]CorrosionMitigationGrp grp)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            CorrosionMitigationItm item;
            if (!grp.GetNthItem(filter.Answer.GetInt(), out item))
            {
                return ABStatus.Error;
            }

            var nextQuestionFilter = filter.Next;
            if (nextQuestionFilter != null)
            {
                return ABStatus.NotFound;
            }

            switch (QuestionID)
            {
                case ABID.CAT:
                    _answer = item.Category;
                    break;
                case ABID.SEL:
                    _answer = item.Selector;
                    break;
                case ABID.DESC:
                    _answer = item.Description;
                    break;
                case ABID.CorrosionExtendedAll:
                    _answer = item.CorrosionExtendedAmt;
                    break;
                case ABID.CleaningExtendedAll:
                    _answer = item.CleaningExtendedAmt;
                    break;
                case ABID.TOTAL:
                    _answer = item.TotalAmount;
                    break;
                // At item level, ReplacementValueExtendedAll maps to ReplacementExtendedValue
                // while ReplacementExtendedAll maps to ReplacementExtendedAmt. This keeps the same
                // value-versus-cost split used at group and total levels.
                case ABID.ReplacementValueExtendedAll:
                    _answer = item.ReplacementExtendedValue;
                    break;
                case ABID.ReplacementExtendedAll:
                    _answer = item.ReplacementExtendedAmt;
                    break;
                case ABID.CorrosionBenefitAll:
                    _answer = item.MitigationBenefit;
                    break;
                default:
                    return ABStatus.NotFound;
            }

            return ABStatus.OK;
        }

        #endregion Corrosion Mitigation

        #region 48HrInspection Doc

        /// <summary>
        /// Answers questions about the estimate's 48-hour inspection document. Only the end of the
        /// chain is checked; the filter answer is never read, so wildcard and single answers are
        /// treated alike.
        /// </summary>
        private ABStatus GetValueFrom48HrInspection([NotNull]ABPair filter)
        {
            if (filter.Next != null)
            {
                return ABStatus.NotFound;
            }

            switch (QuestionID)
            {
                case ABID._48EM_DispatchTime:
                    _answer = _estData.Forty8HrInspectionDoc.DateTimeEmCrewDispatched;
                    break;
                case ABID._48EM_Service:
                    _answer = _estData.Forty8HrInspectionDoc.EmergencyServices;
                    break;
                case ABID._48Cause:
                    _answer = _estData.Forty8HrInspectionDoc.CauseOfDamage;
                    break;
                case ABID._48Structural:
                    _answer = _estData.Forty8HrInspectionDoc.StructuralDamage;
                    break;
                case ABID._48Contents:
                    _answer = _estData.Forty8HrInspectionDoc.ContentsDamage;
                    break;
                case ABID._48Preexisting:
                    _answer = _estData.Forty8HrInspectionDoc.PreExistingDamage;
                    break;
                case ABID._48Quantum:
                    _answer = _estData.Forty8HrInspectionDoc.Quantum;
                    break;
                case ABID.NOTES:
                    _answer = _estData.Forty8HrInspectionDoc.AdditionalComments;
                    break;
                default:
                    return ABStatus.NotFound;
            }

            return ABStatus.OK;
        }

        #endregion 48HrInspection Doc

        #region CustomItems

        /// <summary>
        /// With a further filter, routes to contact questions or to one custom item. Otherwise it
        /// answers questions about the estimate's custom item set as a whole.
        /// </summary>
        private ABStatus GetValueFromCustomItems([NotNull]ABPair filter)
        {
            var nextQuestionFilter = filter.Next;
            if (nextQuestionFilter != null)
            {
                switch ((ABID)nextQuestionFilter.Question.QuestionID)
                {
                    case ABID.CONTACT:
                        return GetValueFromCustomItemsContact(nextQuestionFilter);
                    case ABID.CUSTOM_ITEM:
                        return GetValueFromCustomItemsItem(nextQuestionFilter);
                    default:
                        return ABStatus.NotFound;
                }
            }

            switch (QuestionID)
            {
                case ABID.BARCODE:
                    {
                        var teldafenID = _estData.XNetInfo.TransactionID;
                        // The prefix is added only to a non-empty ID, so a missing transaction
                        // yields an empty string rather than a bare "TELDAFEN". This assumes
                        // TransactionID is never null.
                        if (teldafenID.Length > 0)
                        {
                            teldafenID = "TELDAFEN" + teldafenID;
                        }
                        _answer = teldafenID;
                        break;
                    }
                case ABID.CAT:
                    _answer = _estData.CustomItems.CatCode;
                    break;
                case ABID.SAME_DAY:
                    _answer = _estData.CustomItems.Express;
                    break;
                case ABID.DATE:
                    _answer = _estData.CustomItems.TodaysDate;
                    break;
                case ABID.D_LOSS:
                    _answer = _estData.CustomItems.DateOfLoss;
                    break;
                case ABID.CustomItemInvoiceType:
                    // The answer is a boolean, true only when the location type is Work, rather
                    // than the location type itself.
                    _answer = (_estData.CustomItems.LocationType == LANNERALocationType.Work);
                    break;
                case ABID.INV_INSURANCE:
                    _answer = _estData.CustomItems.InvoiceToInsurance;
                    break;
                case ABID.THIRD_PARTY_CLAIMANT:
                    _answer = _estData.CustomItems.InvoiceToThirdParty;
                    break;
                case ABID.CLAIM_NUM:
                    _answer = _estData.CustomItems.ClaimNumber;
                    break;
                case ABID.CustomItemClaimType:
                    // The claim type description is looked up using the profile code held in the
                    // estimate's Xm8State.
                    _answer = _estData.CustomItems.GetClaimTypeDesc(_estData.Xm8State.ProfileCode);
                    break;
                case ABID.CustomItemCompletedBy:
                    _answer = _estData.CustomItems.GetCompletedByDesc();
                    break;
                case ABID.INSURED:
                    _answer = _estData.CustomItems.InsuredName;
                    break;
                case ABID.CITY_STATE_ZIP:
                    _answer = _estData.CustomItems.GetCityStateZip();
                    break;
                case ABID.INSURANCE:
                    _answer = _estData.CustomItems.InsuranceCompany;
                    break;
                case ABID.OFFICE:
                    _answer = _estData.CustomItems.ClaimOffice;
                    break;
                case ABID.CustomItemNumberRemaining:
                    // This is the Count of the custom item collection.
                    _answer = _estData.CustomItems.Count;
                    break;
                default:
                    return ABStatus.NotFound;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// The contact is chosen by the filter's answer, not its question. ADJUSTER or
        /// THIRD_PARTY_CLAIMANT picks the contact fields, and any other answer is NotFound.
        /// </summary>
        private ABStatus GetValueFromCustomItemsContact([NotNull]ABPair filter)
        {
            if (filter.Next != null)
            {
                return ABStatus.NotFound; // No more filter after CustomItemContactGrouping
            }
            switch ((ABID) filter.Answer.AnswerID)
            {
                case ABID.ADJUSTER:
                    return GetValueFromCustomItemsContactAdjuster();
                case ABID.THIRD_PARTY_CLAIMANT:
                    return GetValueFromCustomItemsContact3rdParty();
            }
            return ABStatus.NotFound;
        }

        /// <summary>
        /// Adjuster contact fields from the custom items. NAME, PHONE, FAX and EMAIL are supported,
        /// but Description is not.
        /// </summary>
        private ABStatus GetValueFromCustomItemsContactAdjuster()
        {
            switch (QuestionID)
            {
                case ABID.NAME:
                    _answer = _estData.CustomItems.Adjuster;
                    break;
                case ABID.PHONE:
                    _answer = _estData.CustomItems.AdjusterPhone;
                    break;
                case ABID.FAX:
                    _answer = _estData.CustomItems.AdjusterFax;
                    break;
                case ABID.EMAIL:
                    _answer = _estData.CustomItems.AdjusterEmail;
                    break;
                default:
                    return ABStatus.NotFound;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Third-party contact fields. Unlike the adjuster, Description is answered here, with the
        /// third party's company.
        /// </summary>
        private ABStatus GetValueFromCustomItemsContact3rdParty()
        {
            switch (QuestionID)
            {
                case ABID.NAME:
                    _answer = _estData.CustomItems.ThirdParty;
                    break;
                case ABID.PHONE:
                    _answer = _estData.CustomItems.ThirdPartyPhone;
                    break;
                case ABID.Description:
                    _answer = _estData.CustomItems.ThirdPartyCompany;
                    break;
                case ABID.FAX:
                    _answer = _estData.CustomItems.ThirdPartyFax;
                    break;
                case ABID.EMAIL:
                    _answer = _estData.CustomItems.ThirdPartyEmail;
                    break;
                default:
                    return ABStatus.NotFound;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Answers questions about one custom item chosen by index. CheckFilter decides first, and
        /// its status is returned unchanged if it rejects the filter.
        /// </summary>
        private ABStatus GetValueFromCustomItemsItem([NotNull]ABPair filter)
        {
            ABStatus check;
            if (!CheckFilter(filter, true, false, out check))
            {
                return check;
            }

            var index = filter.Answer.GetInt();
            // Negative indexes are Error before indexing. An index past the end reaches Error only
            // if the CustomItems indexer returns null for it.
            if (index < 0 || _estData.CustomItems[index] == null)
            {
                return ABStatus.Error;
            }

            var customItem = _estData.CustomItems[index];

            switch (QuestionID)
            {
                case ABID.TYPE:
                    // TYPE gives the numeric sample type, while TYPE_TEXT gives its description.
                    _answer = (int)customItem.SampleType;
                    break;
                case ABID.TYPE_TEXT:
                    _answer = CustomItemDoc.GetSampleTypeDesc(customItem.SampleType);
                    break;
                case ABID.AreaOfLoss:
                    {
                        var unit = customItem.Unit;
                        // N2 formats with two decimals and group separators in the current
                        // culture. For example, 1234.5 becomes "1,234.50" under en-US, followed by
                        // a space and the unit's display text.
                        _answer = customItem.AreaOfLoss.ToString("N2") + " " +
                                  Translator.UnitCodeToDisplay(unit);
                        break;
                    }
                case ABID.LABOR:
                    {
                        var unit = customItem.Unit;
                        // C2 formats as currency with two decimals; for example, 45 becomes
                        // "$45.00" under en-US. It is followed by the per-unit text built from the
                        // resource string and the unit's display text.
                        _answer = customItem.LaborRate.ToString("C2") + " " +
                                  RS.PROJAB_PER_UNIT(Translator.UnitCodeToDisplay(unit));
                        break;
                    }
                case ABID.ROOM:
                    _answer = customItem.Room;
                    break;
                case ABID.NOTES:
                    _answer = customItem.Note;
                    break;
                case ABID.CustomItemLanneraID:
                    _answer = customItem.LanneraID;
                    break;
                case ABID.COLOR:
                    // An empty color is replaced by a single space, so this answer is never an
                    // empty string.
                    _answer = customItem.Color.Length > 0 ? customItem.Color : " ";
                    break;
                case ABID.CustomItemAsbestosTest:
                    _answer = customItem.AsbestosTest;
                    break;
                default:
                    return ABStatus.NotFound;
            }
            return ABStatus.OK;
        }

        #endregion CustomItems

        #region Discounted Items

        /// <summary>
        /// Discounted items need a further filter. ITEM selects one discounted item, while
        /// ITEM_TOTAL, SALES_TAX, ADDONS and TOTAL answer estimate-wide amounts. With no next
        /// filter, or any other one, the result is NotFound.
        /// </summary>
        private ABStatus GetValueFromDiscountedItems([NotNull]ABPair filter)
        {
            var nextQuestionFilter = filter.Next;
            if (nextQuestionFilter == null)
            {
                return ABStatus.NotFound;
            }
            switch ((ABID)nextQuestionFilter.Question.QuestionID)
            {
                case ABID.ITEM:
                    return GetValueFromDiscountedItem(nextQuestionFilter);
                case ABID.ITEM_TOTAL:
                    // The totals pass true as the last argument, whereas the per-item unit and
                    // extended prices below pass false.
                    return GetValueFromNormalAndDiscounted(nextQuestionFilter, DiscountedAmounts.ItemTotal, true);
                case ABID.SALES_TAX:
                    return GetValueFromDiscountedItemsSalesTax(nextQuestionFilter);
                case ABID.ADDONS:
                    return GetValueFromNormalAndDiscounted(nextQuestionFilter, DiscountedAmounts.OandPTotal, true);
                case ABID.TOTAL:
                    // GetTotals() is called on each TOTAL request rather than read from a stored
                    // value.
                    return GetValueFromNormalAndDiscounted(nextQuestionFilter, DiscountedAmounts.GetTotals(), true);
                default:
                    return ABStatus.NotFound;
            }
        }

        /// <summary>
        /// Answers questions about one discounted item chosen by index. A wildcard is refused, and
        /// an index GetItemByIndex cannot resolve is Error.
        /// </summary>
        private ABStatus GetValueFromDiscountedItem([NotNull]ABPair filter)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            var index = filter.Answer.GetInt();
            DiscountedItemInfo info;
            if (!DiscountedAmounts.GetItemByIndex(index, out info))
            {
                return ABStatus.Error;
            }

            var nextQuestionFilter = filter.Next;
            // A following filter selects a price of the item. UNIT_PRICE and EXT_PRICE go to the
            // shared normal-and-discounted helper, and COST_BREAKDOWN goes to the component
            // breakdown with both the normal and the discounted unit price details.
            if (nextQuestionFilter != null)
            {
                switch ((ABID)nextQuestionFilter.Question.QuestionID)
                {
                    case ABID.UNIT_PRICE:
                        return GetValueFromNormalAndDiscounted(nextQuestionFilter, info.UnitPrice, false);
                    case ABID.COST_BREAKDOWN:
                        return GetValueFromDiscountedItemCostBreakdown(nextQuestionFilter, info.UnitPriceInfo, info.DiscountedUnitPriceInfo);
                    case ABID.EXT_PRICE:
                        return GetValueFromNormalAndDiscounted(nextQuestionFilter, info.ExtendedPrice, false);
                    default:
                        return ABStatus.NotFound;
                }
            }

            switch (QuestionID)
            {
                case ABID.CAT:
                    {
                        var code = info.CategoryCode;
                        // A null category code is answered as null rather than passed to the
                        // translator.
                        _answer = (code == null) ? code : Translator.CatCodeToDisplay(code);
                        break;
                    }
                case ABID.SEL:
                    _answer = Translator.SelCodeToDisplay(info.CategoryCode, info.SelectorCode);
                    break;
                case ABID.ACTIVITY:
                    _answer = Translator.ActCodeToDisplay(info.ActivityCode);
                    break;
                case ABID.DESC:
                    {
                        var desc = info.Description;
                        // A null description is answered as null. Otherwise the display text is
                        // built from the category, selector and description together.
                        _answer = (desc == null)
                            ? null
                            : Translator.ItemDescToDisplay(info.CategoryCode, info.SelectorCode, desc);
                        break;
                    }
                case ABID.UNIT:
                    {
                        var unit = info.Unit;
                        _answer = Translator.UnitCodeToDisplay(unit);
                        break;
                    }
                case ABID.Is2ndPartOfRemoveAndReplace:
                    _answer = info.Is2ndPartOfRemoveAndReplace;
                    break;
                case ABID.QTY:
                    _answer = info.Quantity;
                    break;
                default:
                    return ABStatus.NotFound;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Picks one cost component by QuestionID from both the normal and the discounted unit
        /// price details. It hands the pair on, with this filter's answer ID, to the overload that
        /// takes an ABID. No filter may follow, and a question outside the listed components is
        /// NotFound.
        /// </summary>
        private ABStatus GetValueFromDiscountedItemCostBreakdown([NotNull]ABPair filter, [NotNull]VariationUnitPriceInfo normal, [NotNull]VariationUnitPriceInfo discounted)
        {
            var nextQuestionFilter = filter.Next;
            if (nextQuestionFilter != null)
            {
                return ABStatus.NotFound;
            }
            // The answer of the COST_BREAKDOWN filter, cast to ABID, is passed down unchanged for
            // every component.
            var questionAnswerFilter = (ABID)filter.AnswerID;
            switch (QuestionID)
            {
                case ABID.LABOR:
                    return GetValueFromDiscountedItemCostBreakdown(questionAnswerFilter, normal.Labor, discounted.Labor);
                case ABID.MATERIAL:
                    return GetValueFromDiscountedItemCostBreakdown(questionAnswerFilter, normal.Material, discounted.Material);
                case ABID.EQUIPMENT:
                    return GetValueFromDiscountedItemCostBreakdown(questionAnswerFilter, normal.Equipment, discounted.Equipment);
                case ABID.LAB_BASE:
                    return GetValueFromDiscountedItemCostBreakdown(questionAnswerFilter, normal.LaborBase, discounted.LaborBase);
                case ABID.LAB_BURDEN:
                    return GetValueFromDiscountedItemCostBreakdown(questionAnswerFilter, normal.LaborBurden, discounted.LaborBurden);
                // LAB_OVERHEAD maps to the LaborMarkup fields of both price details.
                case ABID.LAB_OVERHEAD:
                    return GetValueFromDiscountedItemCostBreakdown(questionAnswerFilter, normal.LaborMarkup, discounted.LaborMarkup);
                case ABID.CONT_SUPPLY:
                    return GetValueFromDiscountedItemCostBreakdown(questionAnswerFilter, normal.ContractorSuppliedMaterial, discounted.ContractorSuppliedMaterial);
                case ABID.NON_CONT_SUPPLY:
                    return GetValueFromDiscountedItemCostBreakdown(questionAnswerFilter, normal.NonContractorSuppliedMaterial, discounted.NonContractorSuppliedMaterial);
                case ABID.SOFTCOSTS:
                    return GetValueFromDiscountedItemCostBreakdown(questionAnswerFilter, normal.SoftCosts, discounted.SoftCosts);
                case ABID.MKT_CONDITIONS:
                    return GetValueFromDiscountedItemCostBreakdown(questionAnswerFilter, normal.MarketConditions, discounted.MarketConditions);
                case ABID.HO_ADJUSTMENTS:
                    return GetValueFromDiscountedItemCostBreakdown(questionAnswerFilter, normal.HomeOwnerAdjustments, discounted.HomeOwnerAdjustments);
            }
            return ABStatus.NotFound;
        }

        #endregion Discounted Items

        #endregion EstData
    }
}
