/*
 * Applies one-time upgrades to a loaded project document, mostly guarded by converted tags. For
 * each guarded step, ConvertedTagExists is checked, the step runs, and SetConvertedTag records it,
 * so the step runs once per document across loads. VersionIndependentConversions runs a fixed
 * sequence of these steps plus several that run on every call, and returns false only when
 * valuation conversion fails. DoConversionsRequiringParams fills values from caller-supplied
 * parameters in the same tag-guarded way. The private helpers walk the sketch element tree and the
 * grouping elements under the DOM head, retagging, rewriting or removing elements and attributes
 * in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Core.Data.SollaTro;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Doc that represents the project document (DTD/files/projdoc.dtd)
    /// </summary>
    public partial class ProjectDoc : XactDoc
    {
        #region Methods
        /// <summary>
        /// Do the version independent portion of the conversion.
        /// </summary>
        /// <param name="conversionParams">The project document conversion parameters.</param>
        public void DoConversionsRequiringParams([NotNull] ProjectDocConversionParams conversionParams)
        {
            // The profile code is copied only when the document has none and the parameters supply
            // one, so an existing code is never overwritten.
            var infoDoc = Info;
            if (infoDoc.ProfileCode.Length == 0 && conversionParams.ProfileCode.Length != 0)
            {
                infoDoc.ProfileCode = conversionParams.ProfileCode;
            }

            // The tag is set even when the tracker is not generated, so a tracker generated later
            // will not receive this value from this step.
            if (!ConvertedTagExists(CONVERT_TAG_PAY_ACT_REP_COST))
            {
                if (PaymentTracker.Generated)
                {
                    PaymentTracker.PayActRepCost = conversionParams.AvailPayActualRepCost;
                }
                SetConvertedTag(CONVERT_TAG_PAY_ACT_REP_COST, true);
            }

            if (!ConvertedTagExists(CONVERT_TAG_SET_MAX_DEPR_PERCENT))
            {
                // Only a maximum depreciation percent that compares equal to zero is replaced, so
                // a document with its own value keeps it; the tag is set either way.
                if (SysMath.CompareDoubles(Prm.MaxDepPercent, 0) == 0)
                {
                    Prm.MaxDepPercent = conversionParams.DepreciationMax;
                }
                SetConvertedTag(CONVERT_TAG_SET_MAX_DEPR_PERCENT, true);
            }

            if (!ConvertedTagExists(CONVERT_TAG_ACCUM_REMOVAL_WITH_CAT))
            {
                // Unlike the two steps above, this overwrites the document's setting
                // unconditionally, but only on the first run.
                Setting.AccumulateRemovalWithCategory = conversionParams.AvailAccumRemovalWithCat;
                SetConvertedTag(CONVERT_TAG_ACCUM_REMOVAL_WITH_CAT, true);
            }
            // Not tag-guarded: this runs on every call with the supplied roofing replacement info.
            Adm.CoverageLossInfo.FixRoofDamageTypeIfNeeded(conversionParams.AvailRoofingReplacementInfo);
        }

        /// <summary>
        /// Do the version independent portion of the conversion.
        /// This may access external data
        /// </summary>
        /// <returns>true on success, false otherwise</returns>
        protected bool VersionIndependentConversions()
        {
            // Runs first and on every call, before any tag-guarded step.
            FixupPrimarySettings();

            // If a step throws, its SetConvertedTag is never reached, so that step runs again on
            // the next load; steps that already completed stay tagged.
            if (!ConvertedTagExists(CONVERT_TAG_SKETCH_ITEMS_REMOVAL))
            {
                ConvertOldSketchItems();
                SetConvertedTag(CONVERT_TAG_SKETCH_ITEMS_REMOVAL, true);
            }

            if (!ConvertedTagExists(CONVERT_TAG_INSURED_AT_PREMISE))
            {
                ConvertInsuredAtPremise();
                SetConvertedTag(CONVERT_TAG_INSURED_AT_PREMISE, true);
            }

            if (!ConvertedTagExists(CONVERT_TAG_AGE_ATTRIBUTE))
            {
                ConvertAgeDepreciation();
                SetConvertedTag(CONVERT_TAG_AGE_ATTRIBUTE, true);
            }

            if (!ConvertedTagExists(CONVERT_TAG_SKETCH_CEILINGS))
            {
                ConvertSketchCeilings();
                SetConvertedTag(CONVERT_TAG_SKETCH_CEILINGS, true);
            }

            if (!ConvertedTagExists(CONVERT_TAG_NEGATIVE_DEFFERRED_PAYMENTS))
            {
                ConvertNegDefPayments();
                SetConvertedTag(CONVERT_TAG_NEGATIVE_DEFFERRED_PAYMENTS, true);
            }

            if (!ConvertedTagExists(CONVERT_TAG_SKETCH_GROUPING_CODE_CONVERSION))
            {
                ConvertInvalidGroupingCodes();
                SetConvertedTag(CONVERT_TAG_SKETCH_GROUPING_CODE_CONVERSION, true);
            }

            if (!ConvertedTagExists(CONVERT_TAG_REMOVE_GROUPING_ICON_CACHE))
            {
                RemoveGroupingIconCacheAttrs();
                SetConvertedTag(CONVERT_TAG_REMOVE_GROUPING_ICON_CACHE, true);
            }

            // The tag here is a literal rather than a constant; the check and the set must use the
            // same text, or this step would rerun on every load.
            if (!ConvertedTagExists("MilItems"))
            {
                ConvertMILItems();
                SetConvertedTag("MilItems", true);
            }

            if (!ConvertedTagExists(CONVERT_TAG_PERMITS_AND_FEES))
            {
                ConvertPermitOrFeeToPermitsAndFees();
                SetConvertedTag(CONVERT_TAG_PERMITS_AND_FEES, true);
            }

            if (!ConvertedTagExists(CONVERT_TAG_VI_CLAIM_SUMMARY_AUTO_UPDATE))
            {
                ConvertVIClaimSummaryAutoUpdate();
                SetConvertedTag(CONVERT_TAG_VI_CLAIM_SUMMARY_AUTO_UPDATE, true);
            }

            if (!ConvertedTagExists(CONVERT_TAG_PAY_OPTION))
            {
                ConvertPaymentOptions();
                SetConvertedTag(CONVERT_TAG_PAY_OPTION, true);
            }

            if (!ConvertedTagExists(CONVERT_TAG_PERMIT_COVERAGE))
            {
                ConvertPermitOrFeeCoverage();
                SetConvertedTag(CONVERT_TAG_PERMIT_COVERAGE, true);
            }

            if (!ConvertedTagExists(CONVERT_TAG_DEPREC_OPTIONS_4441))
            {
                ConvertDeprecOptions();
                SetConvertedTag(CONVERT_TAG_DEPREC_OPTIONS_4441, true);
            }

            if (!ConvertedTagExists(CONVERT_TAG_MULT_MORT_5528))
            {
                ConvertMortgage();
                SetConvertedTag(CONVERT_TAG_MULT_MORT_5528, true);
            }

            if (!ConvertedTagExists(CONVERT_TAG_ATTACHMENT_XNET_ID))
            {
                FixMissingAttachmentDocID();
                SetConvertedTag(CONVERT_TAG_ATTACHMENT_XNET_ID, true);
            }

            if (!ConvertedTagExists(CONVERT_TAG_DEDUCTBLE_ACROSS_ALL_TO_SHARED_REFID))
            {
                ConvertDeductibleAcrossAllCoverages();
                SetConvertedTag(CONVERT_TAG_DEDUCTBLE_ACROSS_ALL_TO_SHARED_REFID, true);
            }

            if (!ConvertedTagExists(CONVERT_TAG_PRELIM_RPT_CONTENTS))
            {
                ConvertPrelimRptContents();
                SetConvertedTag(CONVERT_TAG_PRELIM_RPT_CONTENTS, true);
            }

            if (!ConvertedTagExists(CONVERT_TAG_XV_ROOF_STRUCT))
            {
                ConvertXvRoofStruct();
                SetConvertedTag(CONVERT_TAG_XV_ROOF_STRUCT, true);
            }

            // These calls and the claimant, coverage and cash-settled steps below are not
            // tag-guarded, so they run on every load and must leave already converted data
            // unchanged.
            ConvertTimeReported();
            ConvertTimeOfLoss();

            var claimDoc = ClaimInfo;
            ConvertClaimantIfNeeded(claimDoc);
            // Convert Valuation tab.
            AddCoverageIfNeeded();
            ConvertCashSettled();
            // The collaboration project is updated only when the document has one.
            if (HasCollabProject)
            {
                CollabProject.UpdateToCurrentVersion();                
            }
            // This is the only failure path. Returning here skips every later step, while all the
            // earlier steps have already been applied and tagged.
            if (!ConvertValuationIfNeeded())
            {
                return false;
            }

            if (!ConvertedTagExists(CONVERT_TAG_LINE_NUMBERS))
            {
                ConvertLineNumbers();
                SetConvertedTag(CONVERT_TAG_LINE_NUMBERS, true);
            }
            // Runs on every call and is not tagged. For example, a PCA name of length 3 sets
            // "Homeowner Extra", and a length of 1 or 2 sets "Homeowner". An empty name leaves
            // PolicyType unchanged.
            int nLen = Prm.OldPCA.Name.Length;
            if (nLen > 0)
            {
                // A Homeowner with an HO-7 & HO-8 existing combo used to show no values, 
                // should now show a value, we need to distinguish between HO7 & HO8 based on length of PCA name
                Prm.PolicyType = (nLen > 2) ? "Homeowner Extra" : "Homeowner";
            }


            if (!ConvertedTagExists(CONVERT_TAG_PAYMENT_TRACKER_TAX_DOLLAR_TO_RATE))
            {
                if (PaymentTracker.Generated)
                {
                    PaymentTracker.ConvertTaxDollarsToRate();
                }
                SetConvertedTag(CONVERT_TAG_PAYMENT_TRACKER_TAX_DOLLAR_TO_RATE, true);
            }

            var infoDoc = Info;
            // A valuation project that has an Xactnet address but no assignment code gets "WEB";
            // an existing assignment code is kept.
            if (infoDoc.ProjType == ProjectType.Valuation &&
                infoDoc.XactnetAddr.Length != 0 &&
                infoDoc.AsgnCode.Length == 0)
            {
                infoDoc.AsgnCode = "WEB";
            }
            
            ConvertIsCommercialtoPolicyTypeEnum();

            return true;
        }

        /// <summary>
        /// Adds the coverage if needed.
        /// </summary>
        private void AddCoverageIfNeeded()
        {
            // Ensures the coverage list holds at least one entry. When the count is zero or less,
            // a single coverage of type Varies is added; otherwise nothing changes.
            if (Adm.CoverageLossInfo.CovCount <= 0)
            {
                var newCVG = new CoverageDoc
                                 {
                                     Type = CovBaseType.Varies
                                 };
                Adm.CoverageLossInfo.Coverages.AddCoverage(null, newCVG);
            }
        }

        /// <summary>
        /// Fixup Primary Settings
        /// This function deals with the situation where the primary settings cannot
        /// be determined from the data (and thus are blank.)
        ///
        /// This fixes the primary settings to default to the prem settings. This often
        /// works (ex only One claimant per file, no coverages)
        /// </summary>
        private void FixupPrimarySettings()
        {
            // Delegates entirely to the contacts collection.
            Contacts.FixupPrimarySettings();
        }

        /// <summary>
        /// Converts the sketch ceilings.
        /// </summary>
        private void ConvertSketchCeilings()
        {
            // Visits only a fixed depth of the tree: sketch, then levels, then sections, then
            // structures, then rooms. Items nested at any other depth are not examined.
            var sketchElement = SketchElement;
            if (sketchElement == null)
            {
                return;
            }

            for (Element levels = sketchElement.FirstChild; levels != null; levels = levels.NextSib)
            {
                for (Element sections = levels.FirstChild; sections != null; sections = sections.NextSib)
                {
                    for (Element structures = sections.FirstChild; structures != null; structures = structures.NextSib)
                    {
                        for (Element rooms = structures.FirstChild; rooms != null; rooms = rooms.NextSib)
                        {
                            if (rooms.Tag != TAG_NAME_SKETCHROOM)
                            {
                                continue;
                            }

                            for (Element items = rooms.FirstChild; items != null; items = items.NextSib)
                            {
                                if ((items.Tag != TAG_NAME_STDROOF) && (items.Tag != TAG_NAME_SHEDROOF))
                                {
                                    continue;
                                }

                                // A standard roof becomes a peaked ceiling and a shed roof becomes
                                // a sloped ceiling; every other item in the room is skipped.
                                items.Tag = ((items.Tag == TAG_NAME_STDROOF)
                                    ? TAG_NAME_SKETCHPEAKEDCEILING
                                    : TAG_NAME_SKETCHSLOPEDCEILING);

                                // The old roof children are discarded after the retag, so the new
                                // ceiling element starts empty.
                                items.RemoveAllChildren();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts the payment deferred amounts less than zero to be zero.
        /// </summary>
        private void ConvertNegDefPayments()
        {
            // With no generated tracker there are no payments to fix, although the caller still
            // sets the tag.
            if (!PaymentTracker.Generated)
            {
                return;
            }

            PTPaymentDoc payment;
            // Walks every distribution of every payment using the GetFirst/GetNext cursor pattern.
            // A deferred amount of -12.5 becomes 0, while 0 and positive amounts are untouched.
            if (PaymentTracker.Payments.GetFirst(out payment))
            {
                do
                {
                    PTPaymentDistDoc dist;
                    if (payment.PTPaymentDists.GetFirst(out dist))
                    {
                        do
                        {
                            if (SysMath.CompareDoubles(dist.Deferred, 0) < 0)
                            {
                                dist.Deferred = 0;
                            }
                        } while (payment.PTPaymentDists.GetNext(ref dist));
                    }
                } while (PaymentTracker.Payments.GetNext(ref payment));
            }
        }

        /// <summary>
        /// Converts payment options if needed.
        /// </summary>
        private void ConvertPaymentOptions()
        {
            // Only profile "6F" is converted; for any other profile nothing changes, yet the
            // caller still sets the tag.
            if (Info.ProfileCode != "6F")
            {
                return;
            }
            // The selected text must be read before the options are removed on the next line.
            // Onsite payment becomes true only for an exact "Manual Check" match.
            Adm.IsOnsitePayment = (ClaimInfo.LossRecap.PaymentOptions.SelectedText == @"Manual Check");
            ClaimInfo.LossRecap.RemovePaymentOptions();
        }

        /// <summary>
        /// Converts to the new grouping code format for all the grouping items.
        /// </summary>
        public void ConvertInvalidGroupingCodes()
        {
            // Starts from the first group element under the head. The recursive overload then
            // handles that group and the groups nested inside it.
            var headEle = GetDOM().HeadElement;
            var grpEle = headEle.GetFirstChildByTag(ATTR_GROUP);
            //Null if no violations
            if (grpEle != null)
            {
                ConvertInvalidGroupingCodes(grpEle);
            }
        }

        /// <summary>
        /// Converts to the new grouping code format for the specified grouping item including its subgroups.
        /// </summary>
        /// <param name="grpEle">The grouping element.</param>
        private static void ConvertInvalidGroupingCodes([NotNull] Element grpEle)
        {
            // Depth-first: the element itself is converted before each of its child groups, in
            // sibling order.
            ConvertInvalidGroupingCode(grpEle);

            var subGrpEle = grpEle.GetFirstChildByTag(ATTR_GROUP);
            while (subGrpEle != null)
            {
                ConvertInvalidGroupingCodes(subGrpEle);
                subGrpEle = subGrpEle.GetNextSibByTag(ATTR_GROUP);
            }
        }

        /// <summary>
        /// Converts to the new grouping code format for the specified grouping item.
        /// </summary>
        /// <param name="grpEle">The grouping element.</param>
        private static void ConvertInvalidGroupingCode([NotNull] Element grpEle)
        {
            // Elements without a code attribute are left as they are. When the description is
            // missing, it is set to the original, unconverted code. For example, code "Main
            // Room/A" becomes "Main_Room_A" with description "Main Room/A".
            string code = grpEle.GetAttributeValue(ATTR_CODE);
            if (code != null)
            {
                var fixCode = ConvertInvalidGroupingCode(code);
                grpEle.WriteAttribute(ATTR_CODE, fixCode);

                string desc = grpEle.GetAttributeValue(ATTR_DESC);
                if (desc == null)
                {
                    desc = code;
                    grpEle.WriteAttribute(ATTR_DESC, desc);
                }
            }
        }

        /// <summary>
        /// Converts to the new grouping code format for codeName.
        /// </summary>
        /// <param name="codeName">The string to convert.</param>
        /// <returns></returns>
        [NotNull]
        public static string ConvertInvalidGroupingCode([NotNull] string codeName)
        {
            // Reads at most the first 12 input characters. Letters, ASCII digits and underscores
            // are kept, spaces and slashes become underscores, and everything else is dropped, so
            // the result can be shorter than 12 or empty. For example, "Kitchen & Bath 2" is cut
            // to "Kitchen & Ba" and yields "Kitchen__Ba".
            string tempname = "";
            for (int i = 0; i < codeName.Length && i < 12; i++)
            {
                // The class covers ASCII digits, underscore, and lowercase, uppercase, titlecase
                // and other letters. Modifier letters and non-ASCII digits therefore fall through
                // to being dropped.
                Regex regex = new Regex(@"[0-9\p{Ll}\p{Lu}\p{Lt}\p{Lo}_]"); //Puts letters and numbers in the category

                if (regex.IsMatch(((char)codeName[i]).ToString()))
                {
                    tempname += ((char)codeName[i]);
                }
                else if (codeName[i] == ' ' || codeName[i] == '/')
                {
                    tempname += ("_");
                }
            }
            return tempname;
        }

        /// <summary>
        /// Removes the vestigial grouping icon cache attribues.
        /// </summary>
        public void RemoveGroupingIconCacheAttrs()
        {
            var headEle = GetDOM().HeadElement;
            var grpEle = headEle.GetFirstChildByTag(ATTR_GROUP);
            //Null if no violations
            if (grpEle != null)
            {
                RemoveGroupingIconCacheAttrs(grpEle);
            }
        }
        /// <summary>
        /// Removes vestigial grouping icon cache attribues from the specified grouping item including its subgroups.
        /// </summary>
        /// <param name="grpEle">The grouping element.</param>
        private static void RemoveGroupingIconCacheAttrs([NotNull] Element grpEle)
        {
            RemoveGroupingIconCacheAttr(grpEle);
            var subGrpEle = grpEle.GetFirstChildByTag(ATTR_GROUP);
            while (subGrpEle != null)
            {
                RemoveGroupingIconCacheAttrs(subGrpEle);
                subGrpEle = subGrpEle.GetNextSibByTag(ATTR_GROUP);
            }
        }

        /// <summary>
        /// Removes the vestigial grouping icon cache attribues for a grouping element.
        /// </summary>
        /// <param name="grpEle">The grouping element.</param>
        private static void RemoveGroupingIconCacheAttr([NotNull] Element grpEle)
        {
            // The attribute is removed only when present; no other grouping attribute is touched.
            var isrm = grpEle.GetAttributeValue(GroupingDoc.ATTR_ISROOM);
            if (isrm != null)
            {
                grpEle.RemoveAttribute(GroupingDoc.ATTR_ISROOM);
            }
        }

        /// <summary>
        /// Gets the sketch id.
        /// </summary>
        /// <param name="sketchObj">The sketch obj.</param>
        /// <returns></returns>
        private static int GetSketchID([NotNull] Element sketchObj)
        {
            // Returns -1 as the "no ID" value when the ID is missing, is three characters or
            // fewer, or when the text after its first three characters does not parse as an
            // integer. For example, an ID whose remainder is "42" yields 42.
            var xidval = sketchObj.GetIDValue();
            if (String.IsNullOrEmpty(xidval) || xidval.Length <= 3)
            {
                return -1;
            }

            xidval = xidval.Substring(3);
            int nval;
            return !SysConvert.StringToInt(xidval, out nval) ? -1 : nval;
        }

        /// <summary>
        /// Converts the old sketch items.
        /// </summary>
        public void ConvertOldSketchItems()
        {
            // Walks children, sections and then their children, acting only on sketch-level
            // elements. For each level it maps IDs to the level and its direct sketch-group
            // children, then hands that map to the recursive conversion.
            var sketchElement = SketchElement;
            if (sketchElement == null)
            {
                return;
            }

            for (Element levels = sketchElement.FirstChild; levels != null; levels = levels.NextSib)
            {
                for (Element sections = levels.FirstChild; sections != null; sections = sections.NextSib)
                {
                    for (Element level = sections.FirstChild; level != null; level = level.NextSib)
                    {
                        if (level.Tag == TAG_NAME_SKETCHLEVEL)
                        {
                            // A new map is made per level, so IDs resolve only within that level;
                            // 7 is just the initial capacity.
                            var lookUp = new Dictionary<int, Element>(7);
                            var sketchLevelID = GetSketchID(level);
                            // Elements whose ID cannot be parsed get -1 and are left out of the
                            // map.
                            if (sketchLevelID != -1)
                            {
                                lookUp.Add(sketchLevelID, level);
                            }

                            for (Element groupsStructures = level.FirstChild;
                                groupsStructures != null;
                                groupsStructures = groupsStructures.NextSib)
                            {
                                if (!ConvertSketchItems_IsSketchGroup(groupsStructures.Tag))
                                {
                                    continue;
                                }

                                sketchLevelID = GetSketchID(groupsStructures);
                                if (sketchLevelID != -1)
                                {
                                    // Dictionary.Add throws when two elements in the same level
                                    // yield the same ID. That would stop the conversion before its
                                    // tag is set.
                                    lookUp.Add(sketchLevelID, groupsStructures);
                                }
                            }

                            // The level is passed both as the element to walk and as the second
                            // argument, together with the per-level ID map.
                            RecursiveConvertOldSketchItems(level, level, lookUp);
                        }
                    }
                }
            }
        }
        #endregion Methods
    }
}
