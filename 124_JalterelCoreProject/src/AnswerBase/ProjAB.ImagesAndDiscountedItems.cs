/*
 * Answers report questions for a project by walking a chain of question/answer filter pairs,
 * writing the value into the shared _answer field and returning an ABStatus. Each method first
 * checks filter.Next. When it is null, the current QuestionID picks a leaf value. Otherwise the
 * nested pair's question ID picks a deeper method, so a path such as group, then item, narrows
 * step by step. Images come from _reportImages, either by ID or by position, and the chosen
 * document is handed to GetValueFromImage. Corrosion, custom item, discount, inspection, appraisal
 * and age-group values are read from _corrosionMitInfo, _estData, DiscountedAmounts and
 * _projAmounts. NotHandled marks an unknown question or path, NotFound a missing entry, and
 * WildcardNotSupported an all-answers filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.AnswerBase
{
    /// <summary>
    /// Project
    /// </summary>
    // Jalterel.Core.Project.dll
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        /// <summary>
        /// Fea 18695 We have some estimates that are missing the pictures from the report.
        /// This was caused by the ordering of how we dealt with the mismatched movement of pictures between sketches in an estimate.
        /// So we have two methods, GetValueFromRoofImage and GetValueFromAllImages, that interrogate for images are attempting to 
        /// use slightly different collections. Both collections should be the same, but during this bug fix cycle we are 
        /// betting we hit a case that causes these two collections to be different. This will allow us to shim to whichever
        /// collection makes most sense given we are seeing the bottoming out of pictures in the report from running jetrun prod
        /// on these bad files. Based on development in FEA 16021 in July 2015 the project images document is the contract for
        /// listing images whereas the sketch image docs are derived to link back to the sketches to allow the user to work on
        /// the server attachment file, so we are slightly biased towards using the ProjImage documents, and leaving the
        /// sketch backreferences for another day.
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        ABStatus GetValueFromRoofImage(ABSymbolTree3Doc.ABPair filter)
        {
            // COUNT is answered before the filter answer is read, so a count question needs no
            // valid image ID. The count comes from AerialRoofImageIDs, while the lookup below
            // searches ProjImages.
            if (QuestionID == ABID.COUNT)
            {
                _answer = AerialRoofImageIDs.Count; // Count of legacy/Sketch3D images
                return ABStatus.OK;
            }

            // Here the filter answer is an image ID, not a position in a list.
            int roofImageId = filter.Answer.GetInt();

            IProjImageDoc imageDoc = _reportImages.ProjImages.GetById(roofImageId);

            // An ID with no matching document gives NotHandled, not the NotFound that the
            // position-based lookup uses.
            if (imageDoc == null)
            {
                return ABStatus.NotHandled;
            }
            // Every other question about the found image is answered by the shared per-image
            // method.
            return GetValueFromImage(imageDoc);
        }

        /// <summary>
        /// Get image from specific list of type "all" images.
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        private ABStatus GetValueFromAllImage(ABSymbolTree3Doc.ABPair filter)
        {
            // Position-based lookup: the filter answer indexes the report's cached image list, not
            // an image ID.
            return GetValueFromImages(filter, _reportImages.CachedImages);
        }

        /// <summary>
        /// Generic method to get images
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="imageList"></param>
        /// <returns></returns>
        private ABStatus GetValueFromImages<T>(ABSymbolTree3Doc.ABPair filter, List<T> imageList) where T : IImageDoc
        {
            // The filter answer is a zero-based position in imageList.
            int imagePosition = filter.Answer.GetInt();

            // Only the upper bound is checked here. For example, with 3 images, position 3 gives
            // NotFound and positions 0 to 2 are read.
            if (imagePosition >= imageList.Count)
            {
                return ABStatus.NotFound;
            }

            // A null entry in the list is reported as NotFound rather than passed on.
            var image = imageList[imagePosition];
            if (image == null)
            {
                return ABStatus.NotFound;
            }

            // The concrete image kind is chosen by type pattern. A document that is neither a
            // project image nor an item image gives NotHandled.
            if (image is IProjImageDoc ipImage)
            {
                return GetValueFromImage(ipImage);
            }
            else if (image is IItemImageDoc iiImage)
            {
                return GetValueFromImage(iiImage);
            }
            else
            {
                return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Get the answer for a single image.
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        private ABStatus GetValueFromImage(IImageDoc image)
        {
            if (image == null)
            {
                return ABStatus.NotFound;
            }

            // The status starts as NotHandled. An unmatched question, or an IMAGE question for an
            // image of neither kind, therefore reaches the IMAGE_IS_GENERIC check after the
            // switch.
            ABStatus status = ABStatus.NotHandled;

            switch (QuestionID)
            {
                case ABID.TYPE:
                    // For an item image projImage is null, and that null is what the grouping-path
                    // lookup receives.
                    IProjImageDoc projImage = image as IProjImageDoc;
                    string imageType;
                    // The delimiter is appended only when a non-empty grouping path is found, so
                    // the image's own type text follows it. Otherwise the prefix stays empty.
                    if (_reportImages.GetImageGroupingPath(projImage, out imageType) && !string.IsNullOrEmpty(imageType))
                    {
                        // Prefix description with concatenated parent & child descriptions
                        imageType = imageType + GROUPING_HIERARCHY_DESC_DELIMITER;
                    }
                    else
                    {
                        imageType = "";
                    }
                    // Append IProjImageDoc IImageDoc.Type to Grouping hierarchy
                    string type;
                    if (projImage != null)
                    {
                        // Worked example: ImageNumber 3 with Type "Roof" gives "3-Roof".
                        // ImageNumber 0 with "Roof" gives "Roof". ImageNumber 3 with an empty Type
                        // gives "3". With grouping path "A", the answer is "A", then the
                        // delimiter, then "3-Roof".
                        type = (projImage.ImageNumber > 0
                            ? projImage.ImageNumber.ToString()
                            : "");
                        // The hyphen is added only when both the number text and the Type are
                        // non-empty, so the text never starts or ends with a stray "-".
                        type += (!string.IsNullOrEmpty(type) && !string.IsNullOrEmpty(projImage.Type))
                            ? "-" + projImage.Type
                            : projImage.Type;
                    }
                    else
                    {
                        // A non-project image uses only its Type, with no number. Its grouping
                        // prefix comes from the lookup above, which was given a null project
                        // image.
                        type = image.Type;
                    }
                    _answer = imageType + type;
                    status = ABStatus.OK;
                    break;

                case ABID.DESC:
                    // Descriptions are stored as RTF with tokens. Tokens are turned into text
                    // first, then the RTF is reduced to plain text. Any auto-note for a project
                    // image is appended directly, with no separator.
                    _answer = RtfParser.PlainTextFromRtf(TokenSerializer.ConvertRtfwTokensToString(image.Desc, null)) + GetAutoNoteForImage(image);
                    status = ABStatus.OK;
                    break;

                case ABID.IMAGE:
                    IProjImageDoc projImageDoc = image as IProjImageDoc;
                    // Project images always end this branch with OK, even when _answer is null.
                    // That happens for generic images and for images without an attachment file
                    // name.
                    if (projImageDoc != null)
                    {
                        // A generic project image reports no picture bytes, only a null answer.
                        if (!(projImageDoc.IsGeneric))
                        {
                            string fileName = image.ImageReference.XssFileName;
                            if (!string.IsNullOrEmpty(fileName))
                            {
                                // The attachment bytes are fetched synchronously, by file name,
                                // from the estimate data.
                                byte[] imageBytes = _estData.GetAttachmentSync(fileName);

                                // Fea 16022 Support for annotated images
                                string fileNameAnnotated = image.AnnotationImageReference.XssFileName;
                                // The annotated variant is used only when the estimate's image
                                // options ask for printed annotations and the annotation file name
                                // is not null. Otherwise the plain image bytes are sent.
                                if (_estData.Estimate.Setting.ImageOpts.PrintAnnotations && fileNameAnnotated != null)
                                {
                                    byte[] annotationBytes = _estData.GetAttachmentSync(fileNameAnnotated);
                                    byte[] annotatedImageBytes = _estData.GetAnnotatedImageBytes(imageBytes, annotationBytes);
                                    // The merged annotated image is marked not to compress, while
                                    // the plain image below is marked to compress.
                                    _answer = new ABLargeObject(ABLargeObjectType.ImageNotToCompress, annotatedImageBytes);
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
                        }
                        else
                        {
                            _answer = null;
                        }
                        status = ABStatus.OK;
                    }
                    else
                    {
                        // Item images get no generic check, no file-name check and no annotation
                        // merge. Their attachment bytes are always returned as compressible.
                        if (image is IItemImageDoc)
                        {
                            string fileName = image.ImageReference.XssFileName;
                            byte[] imageBytes = _estData.GetAttachmentSync(fileName);
                            _answer = new ABLargeObject(ABLargeObjectType.ImageToCompress, imageBytes);
                            status = ABStatus.OK;
                        }
                    }
                    break;

                case ABID.DT_TAKEN:
                    _answer = image.DateTaken;
                    status = ABStatus.OK;
                    break;

                case ABID.TAKEN_BY:
                    _answer = image.TakenBy;
                    status = ABStatus.OK;
                    break;

                case ABID.LATITUDE:
                    _answer = image.Latitude;
                    status = ABStatus.OK;
                    break;

                case ABID.LONGITUDE:
                    _answer = image.Longitude;
                    status = ABStatus.OK;
                    break;
            }

            // IMAGE_IS_GENERIC is checked only when no case above handled the question, and only
            // project images answer it. Any other image keeps NotHandled.
            if (status == ABStatus.NotHandled)
            {
                IProjImageDoc projImageDoc = image as IProjImageDoc;

                if (projImageDoc != null && QuestionID == ABID.IMAGE_IS_GENERIC)
                {
                    _answer = projImageDoc.IsGeneric;
                    status = ABStatus.OK;
                }
            }

            return status;
        }

        private string GetAutoNoteForImage(IImageDoc image)
        {
            // Only project images can carry an auto-note. The null-conditional chain turns a
            // missing estimate or sketch document into null, and the result is then returned as
            // "".
            string autoNote = null;
            var projImageDoc = image as IProjImageDoc;
            if (projImageDoc != null)
                autoNote = _estData?.Estimate?.SketchDocument?.CreateAutoNoteForReports(projImageDoc.ID);

            return autoNote ?? "";
        }

        ABStatus GetValueFromCorrosionMitigation(ABSymbolTree3Doc.ABPair filter)
        {
            // An all-answers filter is refused at the top level, and again at the group and item
            // levels below.
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            // With no nested pair, the question reads the estimate-wide corrosion totals. With a
            // nested pair, the path can narrow to one group.
            ABSymbolTree3Doc.ABPair groupPair = filter.Next;

            if (groupPair == null)
            {
                switch (QuestionID)
                {
                    case ABID.CORROSION_AMT:
                        _answer = _corrosionMitInfo.CorrosionCost;
                        return ABStatus.OK;

                    case ABID.CLEANING_AMT:
                        _answer = _corrosionMitInfo.CleaningCost;
                        return ABStatus.OK;

                    case ABID.REPLACEMENT_COST:
                        _answer = _corrosionMitInfo.ReplacementCost;
                        return ABStatus.OK;

                    case ABID.TOTAL:
                        _answer = _corrosionMitInfo.TotalCost;
                        return ABStatus.OK;

                    case ABID.REPLACEMENT_VALUE:
                        _answer = _corrosionMitInfo.ReplacementValue;
                        return ABStatus.OK;

                    case ABID.MITIGATION_BENEFIT:
                        _answer = _corrosionMitInfo.MitigationBenefit;
                        return ABStatus.OK;
                }

                return ABStatus.NotHandled;
            }
            else if (groupPair.Question.QuestionID == 106)
            {
                // Only a nested question whose ID is 106 leads to a group lookup. Any other nested
                // question gives NotHandled.
                return GetValueFromCorrosionMitigationGrouping(groupPair);
            }

            return ABStatus.NotHandled;
        }

        ABStatus GetValueFromCorrosionMitigationGrouping(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            CorrosionMitigationGrp group;
            // The filter answer is the group's index. GetNthGroup must succeed and the group must
            // be non-null, or the answer is NotFound.
            int groupIndex = filter.Answer.GetInt();

            if (!_corrosionMitInfo.GetNthGroup(groupIndex, out group) || group == null)
            {
                return ABStatus.NotFound;
            }

            ABSymbolTree3Doc.ABPair itemPair = filter.Next;

            // With no further pair, the question reads this group's totals. Otherwise a nested
            // question whose ID is 123 narrows to one item of the group.
            if (itemPair == null)
            {
                switch (QuestionID)
                {
                    case ABID.DESC:
                        _answer = group.Description;
                        return ABStatus.OK;

                    case ABID.CORROSION_AMT:
                        _answer = group.CorrosionCost;
                        return ABStatus.OK;

                    case ABID.CLEANING_AMT:
                        _answer = group.CleaningCost;
                        return ABStatus.OK;

                    case ABID.REPLACEMENT_COST:
                        _answer = group.ReplacementCost;
                        return ABStatus.OK;

                    case ABID.TOTAL:
                        _answer = group.TotalCost;
                        return ABStatus.OK;

                    case ABID.REPLACEMENT_VALUE:
                        _answer = group.ReplacementValue;
                        return ABStatus.OK;

                    case ABID.MITIGATION_BENEFIT:
                        _answer = group.MitigationBenefit;
                        return ABStatus.OK;
                }

                return ABStatus.NotHandled;
            }
            else if (itemPair.Question.QuestionID == 123)
            {
                // The resolved group is passed along so that the item index is looked up within
                // that group only.
                return GetValueFromCorrosionMitigationItem(itemPair, group);
            }

            return ABStatus.NotHandled;
        }

        ABStatus GetValueFromCorrosionMitigationItem(ABSymbolTree3Doc.ABPair filter, CorrosionMitigationGrp grp)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            CorrosionMitigationItm item;
            int itemIndex = filter.Answer.GetInt();

            // The item index counts within the group. A failed lookup gives NotFound. Any pair
            // after the item gives NotHandled, because items have no deeper levels.
            if (!grp.GetNthItem(itemIndex, out item))
            {
                return ABStatus.NotFound;
            }
            else if (filter.Next != null)
            {
                return ABStatus.NotHandled;
            }

            // Item answers use the item's extended amounts. For example, REPLACEMENT_COST reads
            // ReplacementExtendedAmt and REPLACEMENT_VALUE reads ReplacementExtendedValue.
            switch (QuestionID)
            {
                case ABID.CAT:
                    _answer = item.Category;
                    return ABStatus.OK;

                case ABID.SEL:
                    _answer = item.Selector;
                    return ABStatus.OK;

                case ABID.DESC:
                    _answer = item.Description;
                    return ABStatus.OK;

                case ABID.CORROSION_AMT:
                    _answer = item.CorrosionExtendedAmt;
                    return ABStatus.OK;

                case ABID.CLEANING_AMT:
                    _answer = item.CleaningExtendedAmt;
                    return ABStatus.OK;

                case ABID.TOTAL:
                    _answer = item.TotalAmount;
                    return ABStatus.OK;

                case ABID.REPLACEMENT_VALUE:
                    _answer = item.ReplacementExtendedValue;
                    return ABStatus.OK;

                case ABID.REPLACEMENT_COST:
                    _answer = item.ReplacementExtendedAmt;
                    return ABStatus.OK;

                case ABID.MITIGATION_BENEFIT:
                    _answer = item.MitigationBenefit;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        ABStatus GetValueFrom48HrInspection(ABSymbolTree3Doc.ABPair filter, IForty8HrInspection doc)
        {
            // The caller passes in the inspection document, which is dereferenced for every
            // question handled below. Only leaf questions are answered, so any nested pair gives
            // NotHandled.
            if (filter.Next != null)
            {
                return ABStatus.NotHandled;
            }

            switch (QuestionID)
            {
                case ABID.DT_DISPATCHED:
                    _answer = doc.DateTimeEmCrewDispatched;
                    return ABStatus.OK;

                case ABID.SERVICES:
                    _answer = doc.EmergencyServices;
                    return ABStatus.OK;

                case ABID.CAUSE_LOSS:
                    _answer = doc.CauseOfDamage;
                    return ABStatus.OK;

                case ABID.BUILDING:
                    _answer = doc.StructuralDamage;
                    return ABStatus.OK;

                case ABID.CONTENTS:
                    _answer = doc.ContentsDamage;
                    return ABStatus.OK;

                case ABID.PRE_EXISTING:
                    _answer = doc.PreExistingDamage;
                    return ABStatus.OK;

                case ABID.QUANTUM:
                    _answer = doc.Quantum;
                    return ABStatus.OK;

                case ABID.COMMENTS:
                    _answer = doc.AdditionalComments;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        ABStatus GetValueFromCustomItems(ABSymbolTree3Doc.ABPair filter)
        {
            // A nested pair routes by its question ID to the contact or custom-item methods.
            // Without one, the question reads estimate-level custom item fields.
            ABSymbolTree3Doc.ABPair nested = filter.Next;
            if (nested != null)
            {
                switch ((ABID)nested.Question.QuestionID)
                {
                    case ABID.CONTACT:
                        return GetValueFromCustomItemsContact(nested);

                    case ABID.CUSTOM_ITEM:
                        return GetValueFromCustomItemsItem(nested);
                }

                return ABStatus.NotHandled;
            }

            switch (QuestionID)
            {
                case ABID.BARCODE:
                    // TransactionID is read through .Length, so a null ID is not turned into an
                    // empty answer here.
                    string transactionId = _estData.Estimate.XNetInfo.TransactionID;
                    // The "TELDAFEN" prefix is added only to a non-empty transaction ID, so an empty ID
                    // stays empty.
                    if (transactionId.Length > 0)
                    {
                        transactionId = "TELDAFEN" + transactionId;
                    }
                    _answer = transactionId;
                    return ABStatus.OK;

                case ABID.CAT:
                    _answer = _estData.Estimate.CustomItems.CatCode;
                    return ABStatus.OK;

                case ABID.SAME_DAY:
                    _answer = _estData.Estimate.CustomItems.Express;
                    return ABStatus.OK;

                case ABID.DATE:
                    _answer = _estData.Estimate.CustomItems.TodaysDate;
                    return ABStatus.OK;

                case ABID.D_LOSS:
                    _answer = _estData.Estimate.CustomItems.DateOfLoss;
                    return ABStatus.OK;

                case ABID.COMMERCIAL:
                    // The answer is true only when the location type equals Commercial. Every
                    // other location type gives false.
                    _answer = _estData.Estimate.CustomItems.LocationType == LANNERALocationType.Commercial;
                    return ABStatus.OK;

                case ABID.INV_INSURANCE:
                    _answer = _estData.Estimate.CustomItems.InvoiceToInsurance;
                    return ABStatus.OK;

                case ABID.THIRD_PARTY_CLAIMANT:
                    _answer = _estData.Estimate.CustomItems.InvoiceToThirdParty;
                    return ABStatus.OK;

                case ABID.CLAIM_NUM:
                    _answer = _estData.Estimate.CustomItems.ClaimNumber;
                    return ABStatus.OK;

                case ABID.CLAIM:
                    // A missing claim type falls back to Other before its description is looked up
                    // with the profile code from the general data provider.
                    _answer = (_estData.Estimate.CustomItems.ClaimType ?? LANNERAClaimType.Other).GetDescription(_estData.GetGeneralDataProvider().GetProfileCode());
                    return ABStatus.OK;

                case ABID.COMPLETED_BY:
                    // A missing CompletedBy becomes the enum's default value. OtherCompletedBy is
                    // passed to the description lookup along with it.
                    _answer = _estData.Estimate.CustomItems.CompletedBy.GetValueOrDefault().GetDescription(_estData.Estimate.CustomItems.OtherCompletedBy);
                    return ABStatus.OK;

                case ABID.INSURED:
                    _answer = _estData.Estimate.CustomItems.InsuredName;
                    return ABStatus.OK;

                case ABID.CITY_STATE_ZIP:
                    _answer = _estData.Estimate.CustomItems.GetCityStateZip();
                    return ABStatus.OK;

                case ABID.INSURANCE:
                    _answer = _estData.Estimate.CustomItems.InsuranceCompany;
                    return ABStatus.OK;

                case ABID.OFFICE:
                    _answer = _estData.Estimate.CustomItems.ClaimOffice;
                    return ABStatus.OK;

                case ABID.ITEM_COUNT:
                    // ITEM_COUNT gives the number of custom items. A CUSTOM_ITEM index is valid
                    // from 0 to this count minus 1.
                    _answer = _estData.Estimate.CustomItems.Items.Count;
                    return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }

        ABStatus GetValueFromCustomItemsContact(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Next != null)
            {
                return ABStatus.NotHandled;
            }

            // The contact is chosen by the filter's answer ID, not its question ID. The current
            // QuestionID then picks which field of that contact is read.
            switch ((ABID)filter.Answer.AnswerID)
            {
                case ABID.ADJUSTER:
                    return GetValueFromCustomItemsContactAdjuster();

                case ABID.THIRD_PARTY_CLAIMANT:
                    return GetValueFromCustomItemsContact3rdParty();
            }

            return ABStatus.NotHandled;
        }

        ABStatus GetValueFromCustomItemsContactAdjuster()
        {
            switch (QuestionID)
            {
                case ABID.NAME:
                    _answer = _estData.Estimate.CustomItems.Adjuster;
                    return ABStatus.OK;

                case ABID.PHONE:
                    _answer = _estData.Estimate.CustomItems.AdjusterPhone;
                    return ABStatus.OK;

                case ABID.FAX:
                    _answer = _estData.Estimate.CustomItems.AdjusterFax;
                    return ABStatus.OK;

                case ABID.EMAIL:
                    _answer = _estData.Estimate.CustomItems.AdjusterEmail;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        ABStatus GetValueFromCustomItemsContact3rdParty()
        {
            switch (QuestionID)
            {
                // Only the third-party contact answers COMPANY. The adjuster method has no such
                // case and returns NotHandled for it.
                case ABID.COMPANY:
                    _answer = _estData.Estimate.CustomItems.ThirdPartyCompany;
                    return ABStatus.OK;

                case ABID.NAME:
                    _answer = _estData.Estimate.CustomItems.ThirdParty;
                    return ABStatus.OK;

                case ABID.PHONE:
                    _answer = _estData.Estimate.CustomItems.ThirdPartyPhone;
                    return ABStatus.OK;

                case ABID.FAX:
                    _answer = _estData.Estimate.CustomItems.ThirdPartyFax;
                    return ABStatus.OK;

                case ABID.EMAIL:
                    _answer = _estData.Estimate.CustomItems.ThirdPartyEmail;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        ABStatus GetValueFromCustomItemsItem(ABSymbolTree3Doc.ABPair filter)
        {
            ABStatus status;
            // CheckFilter decides whether this filter can be answered. When it returns false, its
            // own status is returned unchanged.
            if (!CheckFilter(filter,
                true, false, out status))
            {
                return status;
            }

            int customItemIndex = filter.Answer.GetInt();

            // A negative index is rejected explicitly. ElementAtOrDefault returns null past the
            // end, so with 2 items, index 2 gives NotFound before the indexer below is reached.
            if (customItemIndex < 0 || _estData.Estimate.CustomItems.Items.ElementAtOrDefault(customItemIndex) == null)
            {
                return ABStatus.NotFound;
            }

            ICustomItemDoc customItem = _estData.Estimate.CustomItems.Items[customItemIndex];

            switch (QuestionID)
            {
                case ABID.LANNERA_ID:
                    _answer = customItem.LanneraID;
                    return ABStatus.OK;

                case ABID.TYPE:
                    // TYPE answers with the sample type's numeric enum value, while TYPE_TEXT
                    // answers with its description.
                    _answer = (int)customItem.SampleType;
                    return ABStatus.OK;

                case ABID.TYPE_TEXT:
                    _answer = MiscStrings.GetSampleTypeDesc(customItem.SampleType);
                    return ABStatus.OK;

                case ABID.COLOR:
                    // An empty color is reported as a single space instead of an empty string.
                    _answer = (customItem.Color.Length > 0 ? customItem.Color : " ");
                    return ABStatus.OK;

                case ABID.AREA:
                    string strPerUnit = customItem.Unit;
                    // The area is formatted with two decimals and group separators in the current
                    // culture, then a space and the display unit. For example, 1234.5 becomes
                    // "1,234.50" followed by the unit in an en-US culture.
                    _answer = customItem.AreaOfLoss.ToString("N2") + " " + Translator.UnitCodeToDisplay(strPerUnit, EstData.Estimate.EmbeddedPL.NonEnglishBased);
                    return ABStatus.OK;

                case ABID.LABOR:
                    strPerUnit = customItem.Unit;
                    // strPerUnit was declared in the AREA case. All switch sections share one
                    // scope, so this case assigns it without declaring it again. The rate is shown
                    // as currency with two decimals, followed by the per-unit text.
                    _answer = customItem.LaborRate.ToString("C2") + " " + RS.PROJAB_PER_UNIT(Translator.UnitCodeToDisplay(strPerUnit, EstData.Estimate.EmbeddedPL.NonEnglishBased));
                    return ABStatus.OK;

                case ABID.ASBESTOS:
                    _answer = customItem.AsbestosTest;
                    return ABStatus.OK;

                case ABID.ROOMS:
                    _answer = customItem.Room;
                    return ABStatus.OK;

                case ABID.COMMENTS:
                    _answer = customItem.Note;
                    return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }

        ABStatus GetValueFromDiscountedItems(ABSymbolTree3Doc.ABPair filter)
        {
            ABSymbolTree3Doc.ABPair nested = filter.Next;

            // Discounted items always need a sub-question. A bare filter gives NotHandled.
            if (nested == null)
            {
                return ABStatus.NotHandled;
            }

            switch ((ABID)nested.Question.QuestionID)
            {
                case ABID.ITEM:
                    return GetValueFromDiscountedItem(nested);

                case ABID.ITEM_TOTAL:
                    // Aggregate totals pass true, so their discounted figure is rounded to two
                    // places. Per-item prices below pass false.
                    return GetValueFromNormalAndDiscounted(nested, DiscountedAmounts.ItemTotal, true);

                case ABID.SALES_TAX:
                    return GetValueFromDiscountedItemsSalesTax(nested);

                case ABID.ADDONS:
                    return GetValueFromNormalAndDiscounted(nested, DiscountedAmounts.OandPTotal, true);

                case ABID.TOTAL:
                    // TOTAL asks DiscountedAmounts.GetTotals() for its amounts at the time of each
                    // call.
                    return GetValueFromNormalAndDiscounted(nested, DiscountedAmounts.GetTotals(), true);
            }

            return ABStatus.NotHandled;
        }

        ABStatus GetValueFromDiscountedItem(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            int discountedItemIndex = filter.Answer.GetInt();
            DiscountedItemInfo dii;
            // GetItemByIndex must succeed or the answer is NotFound. The nested pair is examined
            // only after the item is found.
            if (!DiscountedAmounts.GetItemByIndex(discountedItemIndex, out dii))
            {
                return ABStatus.NotFound;
            }

            ABSymbolTree3Doc.ABPair nested = filter.Next;

            if (nested != null)
            {
                switch ((ABID)nested.Question.QuestionID)
                {
                    case ABID.UNIT_PRICE:
                        return GetValueFromNormalAndDiscounted(nested, dii.UnitPrice, false);

                    case ABID.COST_BREAKDOWN:
                        // Both the normal and the discounted unit price info are passed, so each
                        // cost component can report either value or the difference between them.
                        return GetValueFromDiscountedItemCostBreakdown(nested, dii.UnitPriceInfo, dii.DiscountedUnitPriceInfo);

                    case ABID.EXT_PRICE:
                        return GetValueFromNormalAndDiscounted(nested, dii.ExtendedPrice, false);
                }

                return ABStatus.NotHandled;
            }

            switch (QuestionID)
            {
                case ABID.CAT:
                    string cat = dii.CategoryCode;
                    // A null category code is answered as null rather than being sent to the
                    // translator.
                    _answer = (cat != null) ? Translator.CatCodeToDisplay(cat, EstData.Estimate.EmbeddedPL.NonEnglishBased) : cat;
                    return ABStatus.OK;

                case ABID.SEL:
                    _answer = Translator.SelCodeToDisplay(dii.CategoryCode, dii.SelectorCode, EstData.Estimate.EmbeddedPL.NonEnglishBased);
                    return ABStatus.OK;

                case ABID.ACT:
                    _answer = Translator.ActCodeToDisplay(dii.ActivityCode);
                    return ABStatus.OK;

                case ABID.DESC:
                    // A null description stays null. Otherwise it is translated, with the category
                    // and selector codes passed along.
                    _answer = (dii.Description != null)
                            ? Translator.ItemDescToDisplay(dii.CategoryCode, dii.SelectorCode, dii.Description, EstData.Estimate.EmbeddedPL.NonEnglishBased)
                            : null;
                    return ABStatus.OK;

                case ABID.UNIT:
                    string strPerUnit = dii.Unit;
                    _answer = Translator.UnitCodeToDisplay(strPerUnit, EstData.Estimate.EmbeddedPL.NonEnglishBased);
                    return ABStatus.OK;

                case ABID.IS_2ND_OF_RR:
                    _answer = dii.Is2ndPartOfRemoveAndReplace;
                    return ABStatus.OK;

                case ABID.QTY:
                    _answer = dii.Quantity;
                    return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }

        ABStatus GetValueFromDiscountedItemCostBreakdown(ABSymbolTree3Doc.ABPair filter, VariationUnitPriceInfo normal, VariationUnitPriceInfo discounted)
        {
            if (filter.Next != null)
            {
                return ABStatus.NotHandled;
            }

            // The filter's answer ID picks normal, discounted or discount, while QuestionID picks
            // the cost component. For example, LABOR with DISCOUNT gives normal.Labor minus
            // discounted.Labor.
            ABID costType = (ABID)filter.AnswerID;

            switch (QuestionID)
            {
                case ABID.LABOR:
                    return GetValueFromDiscountedItemCostBreakdown(costType, normal.Labor, discounted.Labor);

                case ABID.LAB_BASE:
                    return GetValueFromDiscountedItemCostBreakdown(costType, normal.LaborBase, discounted.LaborBase);

                case ABID.LAB_BURDEN:
                    return GetValueFromDiscountedItemCostBreakdown(costType, normal.LaborBurden, discounted.LaborBurden);

                case ABID.LAB_OVERHEAD:
                    return GetValueFromDiscountedItemCostBreakdown(costType, normal.LaborMarkup, discounted.LaborMarkup);

                case ABID.MATERIAL:
                    return GetValueFromDiscountedItemCostBreakdown(costType, normal.Material, discounted.Material);

                case ABID.CONT_SUPPLY:
                    return GetValueFromDiscountedItemCostBreakdown(costType, normal.ContractorSuppliedMaterial, discounted.ContractorSuppliedMaterial);

                case ABID.NON_CONT_SUPPLY:
                    return GetValueFromDiscountedItemCostBreakdown(costType, normal.NonContractorSuppliedMaterial, discounted.NonContractorSuppliedMaterial);

                case ABID.EQUIPMENT:
                    return GetValueFromDiscountedItemCostBreakdown(costType, normal.Equipment, discounted.Equipment);

                case ABID.SOFTCOSTS:
                    return GetValueFromDiscountedItemCostBreakdown(costType, normal.SoftCosts, discounted.SoftCosts);

                case ABID.MKT_CONDITIONS:
                    return GetValueFromDiscountedItemCostBreakdown(costType, normal.MarketConditions, discounted.MarketConditions);

                case ABID.HO_ADJUSTMENTS:
                    return GetValueFromDiscountedItemCostBreakdown(costType, normal.HomeOwnerAdjustments, discounted.HomeOwnerAdjustments);

                default:
                    break;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Worked example: normal 100.0 and discounted 85.0 give 15.0 for DISCOUNT. No rounding is
        /// applied at this level.
        /// </summary>
        ABStatus GetValueFromDiscountedItemCostBreakdown(ABID question, double normal, double discounted)
        {
            switch (question)
            {
                case ABID.NORMAL:
                    _answer = normal;
                    return ABStatus.OK;

                case ABID.DISCOUNTED:
                    _answer = discounted;
                    return ABStatus.OK;

                case ABID.DISCOUNT:
                    _answer = normal - discounted;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        ABStatus GetValueFromNormalAndDiscounted(ABSymbolTree3Doc.ABPair filter,
            NormalAndDiscounted normalAndDiscounted, bool roundPiecesBeforeCalcDiscount)
        {
            if (filter.Next != null)
            {
                return ABStatus.NotHandled;
            }

            // A null amounts object answers 0.0 with OK for any question, even one the switch
            // below would not handle.
            if (normalAndDiscounted == null)
            {
                _answer = 0.0;
                return ABStatus.OK;
            }

            switch (QuestionID)
            {
                case ABID.NORMAL:
                    _answer = normalAndDiscounted.Normal;
                    return ABStatus.OK;

                // The rounding flag affects only DISCOUNTED. NORMAL and DISCOUNT are returned as
                // the object holds them.
                case ABID.DISCOUNTED:
                    // Aggregate totals pass true, so the discounted figure is rounded to two
                    // places; per-item unit and extended prices pass false and report the raw
                    // discounted value.
                    _answer = roundPiecesBeforeCalcDiscount ? SysMath.Round(normalAndDiscounted.Discounted, 2) : normalAndDiscounted.Discounted;
                    return ABStatus.OK;

                case ABID.DISCOUNT:
                    _answer = normalAndDiscounted.Discount;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        ABStatus GetValueFromDiscountedItemsSalesTax(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Next != null)
            {
                return ABStatus.NotHandled;
            }

            int taxIndex = filter.Answer.GetInt();

            // DESC needs the tax index to exist in the estimate's sales tax list, or the answer is
            // NotFound. Any other question is answered from the discounted totals for that tax
            // index.
            if (QuestionID == ABID.DESC)
            {
                ISalesTaxDoc salesTaxDoc = _estData.Estimate.Prm.SalesTaxes.Items.ElementAtOrDefault(taxIndex);
                if (salesTaxDoc == null)
                {
                    return ABStatus.NotFound;
                }

                _answer = Translator.SalesTaxDescToDisplay(salesTaxDoc.Type, _estData.Estimate.EmbeddedPL.NonEnglishBased);
                return ABStatus.OK;
            }
            else
            {
                // filter.Next was already found to be null, so the callee's own nested-pair check
                // passes. Totals for a tax are rounded like the other aggregates.
                return GetValueFromNormalAndDiscounted(filter, DiscountedAmounts.GetTotalForTax(taxIndex), true);
            }
        }

        ABStatus GetValueFromAppraisalForm(IAppraisalFormDoc appraisalFormDoc, ABSymbolTree3Doc.ABPair filter)
        {
            // Enum-valued form fields are shown through ToDisplay, while reference, cause and
            // notes are returned as stored.
            if (filter.Next != null)
            {
                return ABStatus.NotHandled;
            }
            switch (QuestionID)
            {
                case ABID.REFERENCE:
                    _answer = appraisalFormDoc.Reference;
                    return ABStatus.OK;
                case ABID.ASBESTOS:
                    _answer = appraisalFormDoc.TestForAsbestosRequired.ToDisplay();
                    return ABStatus.OK;
                case ABID.INSPECT_TYPE:
                    _answer = appraisalFormDoc.InspectionType.ToDisplay();
                    return ABStatus.OK;
                case ABID.CAUSE:
                    _answer = appraisalFormDoc.CauseOfDamage;
                    return ABStatus.OK;
                case ABID.NOTES:
                    _answer = appraisalFormDoc.Notes;
                    return ABStatus.OK;
                case ABID.SETTLEMENT:
                    _answer = appraisalFormDoc.MethodOfSettlement.ToDisplay();
                    return ABStatus.OK;
                case ABID.VALID:
                    _answer = appraisalFormDoc.ClaimValidity.ToDisplay();
                    return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }

        ABStatus GetValueFromItemsByAge(ABSymbolTree3Doc.ABPair ageGroupPair)
        {
            ABStatus status = ABStatus.NotHandled;
            ABSymbolTree3Doc.ABPair nextPair = ageGroupPair.Next;

            if (nextPair != null)
            {
                // A nested pair whose answer is "?" falls through to NotHandled. Any other answer
                // is passed on as an item lookup, with null as its second argument.
                if (nextPair.Answer.GetString() != "?")
                {
                    return GetValueFromItem(nextPair, null);
                }
            }
            else
            {
                switch (QuestionID)
                {
                    case ABID.DESC:
                        // The age group pair's answer is cast to int and used as the group's index
                        // in _projAmounts.ItemAgeGroups.
                        status = GetAgeGroupDescription((int)ageGroupPair.Answer.Answer);
                        break;

                    case ABID.RCV:
                        status = GetAgeGroupRCV((int)ageGroupPair.Answer.Answer);
                        break;

                    case ABID.ACV:
                        status = GetAgeGroupACV((int)ageGroupPair.Answer.Answer);
                        break;
                }
            }
            return status;
        }

        ABStatus GetAgeGroupDescription(int ageGroupIndex)
        {
            ABStatus status = ABStatus.NotFound;
            // The index must lie from 0 to Count minus 1. For example, with 4 groups, index 4
            // gives NotFound and leaves _answer unchanged.
            if (ageGroupIndex > -1 && ageGroupIndex < _projAmounts.ItemAgeGroups.Count)
            {
                status = ABStatus.OK;
                _answer = _projAmounts.ItemAgeGroups[ageGroupIndex].Description;
            }
            return status;
        }

        ABStatus GetAgeGroupRCV(int ageGroupIndex)
        {
            ABStatus status = ABStatus.NotFound;
            if (ageGroupIndex > -1 && ageGroupIndex < _projAmounts.ItemAgeGroups.Count)
            {
                status = ABStatus.OK;
                // The RCV figure comes from the group's own GetRCV method. This method only checks
                // the index and passes the result on.
                _answer = _projAmounts.ItemAgeGroups[ageGroupIndex].GetRCV();
            }
            return status;
        }

        ABStatus GetAgeGroupACV(int ageGroupIndex)
        {
            ABStatus status = ABStatus.NotFound;
            if (ageGroupIndex > -1 && ageGroupIndex < _projAmounts.ItemAgeGroups.Count)
            {
                status = ABStatus.OK;
                // The ACV figure comes from the group's GetACV method, with the same bounds check
                // as the description and RCV methods.
                _answer = _projAmounts.ItemAgeGroups[ageGroupIndex].GetACV();
            }
            return status;
        }
    }
}
