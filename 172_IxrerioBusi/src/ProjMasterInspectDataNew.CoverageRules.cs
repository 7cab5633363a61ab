/*
 * Runs a set of estimate inspection rules over coverage, deductible, tax, policy, waste, vendor
 * invoice and date data read from _estData, and each rule method appends at most one Violation to
 * the caller's list. Most rules first call ShouldRun with their rule name and the rules list. When
 * it returns false they still go on if doNotShow came back true, and they pass the override
 * strings and flags it returned into SetViolation. Every violation built here is first stored in
 * the shared TempViolation field, so each rule overwrites the previous value and the field holds
 * only the latest one. The public helpers CheckValidPolicyLimit and
 * CheckDeductibleIsLowerThanPolicyLimit return the booleans the coverage rules test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Core.Busi;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using System.Collections.ObjectModel;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.InspRes;

namespace Ixrerio.Busi
{

    public partial class ProjMasterInspectDataNew
    {
        #region[Ixrerio Deductible Misc]

        /// <summary>
        /// Unlike the other rules, this one takes its switches and override text from the caller
        /// instead of ShouldRun. It raises rule 515 or 516 when the estimate is an assignment, the
        /// profile company code appears in the fee schedule profile doc's VendorSchedules, and
        /// every vendor invoice still has a required screen not viewed since LastInProgressDate.
        /// </summary>
        public void CheckVendorInvoices([NotNull] GroupingDoc grp, List<string> rules, bool runVendorInvoices2, bool runVendorInvoices3, string helpStringOverride1,
          string helpStringOverride2, string descStringOverride1, string descStringOverride2, bool doNotShow1, bool doNotShow2,[NotNull] List<Violation> violations, bool hideBypassField1, bool hideBypassField2)
        {
            string clientTLCode = _estData.XNetInfo.ProfileCompanyCode;

            // && binds tighter than ||, so this returns when both switches are off, or when the
            // company code matches either of the two listed forms regardless of the switches.
            if (!runVendorInvoices2 && !runVendorInvoices3 || (clientTLCode == "1613021" || clientTLCode == "001613021"))
            {
                return;
            }

            VendorScheduleInfoDoc doc = new VendorScheduleInfoDoc();

            XactDoc insStrDoc;
            // Without this profile document there is no vendor schedule list to match against, so
            // the rule cannot apply.
            if (!(_estData.Xm8State.Xm8Tables.ProfileData.Get(ProfileDataTypes.AdjusterFeeScheduleInfo, out insStrDoc)))
            {
                return;
            }

            // The VendorSchedules lookup below reads from doc, which is filled from the fetched
            // profile document here.
            doc.CloneReferenceFrom(insStrDoc);
            bool isWindHail = TypeOfLoss.CodeIsWindHail(_estData.Adm.CoverageLossInfo.TOLCode);
            // This starting value is also the result when there are no vendor invoices: GetFirst
            // fails, the loop is skipped, and an assignment with a listed company code still
            // produces a violation.
            bool shouldShowViolation = _estData.Info.IsAsgn && doc.VendorSchedules.Contains(clientTLCode);
            VendorInvoiceDoc doc1;
            if (shouldShowViolation && _estData.VendorInvoices.GetFirst(out doc1))
            {
                do
                {
                    // Each flag is true when that screen's LastViewedDate is later than
                    // _estData.LastInProgressDate.
                    bool dialogBitSetToday = doc1.LastViewedDate > _estData.LastInProgressDate;
                    bool claimSummaryScreenBitSetToday = doc1.ClaimSummary.LastViewedDate > _estData.LastInProgressDate;
                    bool roofScreenBitSetToday = doc1.Roofs.LastViewedDate > _estData.LastInProgressDate;
                    // Wind/hail losses also require the roof screen, so for them an invoice counts
                    // as unfinished if any of three screens is unviewed rather than two.
                    if (isWindHail)
                    {
                        // The &= keeps the flag true only while each invoice has at least one
                        // unviewed screen. Once an invoice has all its screens viewed, the flag
                        // turns false and the loop stops. Example: invoice one lacks a roof view
                        // and invoice two has all three viewed, so the result is false and nothing
                        // is raised.
                        shouldShowViolation &= !dialogBitSetToday || !claimSummaryScreenBitSetToday || !roofScreenBitSetToday;
                    }
                    else
                    {
                        shouldShowViolation &= !dialogBitSetToday || !claimSummaryScreenBitSetToday;
                    }
                      
                } while (shouldShowViolation && _estData.VendorInvoices.GetNext(ref doc1));
            }

            if (!shouldShowViolation) return;
            // A wind/hail loss with runVendorInvoices2 set returns after rule 515. Without that
            // switch it falls through and can still get rule 516 if runVendorInvoices3 is set.
            if (isWindHail)
            {
                if (runVendorInvoices2)
                {
                    TempViolation = SetViolation(grp, Inspect_Vendor_Invoices_1, 515, 0.0, "", ViolationEditor.VendorInvoice,
                        helpStringOverride1, descStringOverride1, doNotShow1, hideBypassField1);
                    violations.Add(TempViolation);
                    return;
                }
            }
            if (runVendorInvoices3)
            {
                TempViolation = SetViolation(grp, Inspect_Vendor_Invoices_2, 516, 0.0, "", ViolationEditor.VendorInvoice,
                    helpStringOverride2, descStringOverride2, doNotShow2, hideBypassField2);
                violations.Add(TempViolation);
            }
        }

        /// <summary>
        /// Raises rule 517 when no coverage has a deductible above zero. An empty coverage list
        /// leaves deductiblesNotSet true, so it also raises the violation.
        /// </summary>
        public void InspectDeductibles([NotNull] GroupingDoc grp, List<string> rules, [NotNull] List<Violation> violations)
        {

            if (!ShouldRun(Inspect_Check_Deductibles, rules, out var helpOverrideString,
                                        out var descOverrideString, out var doNotShow, out var hideBypassField))
            {
                if (!doNotShow)
                    return;
            }


            bool deductiblesNotSet = true;

            var cLossInfo = _estData.Adm.CoverageLossInfo;
            CoveragesDoc covDoc = cLossInfo.Coverages;

            if (covDoc.GetFirst(false, out CoverageDoc doc1))
            {
                do
                {
                    // A deductible counts as set only when the comparison against zero reports it
                    // greater; zero and negative values are treated as not set, and the first
                    // positive one ends the scan.
                    if (SysMath.CompareDoubles(doc1.Deductible, 0) > 0)
                    {
                        deductiblesNotSet = false;
                        break;
                    }
                } while (covDoc.GetNext(false, ref doc1));
            }
            if (deductiblesNotSet)
            {
                TempViolation = SetViolation(grp, Inspect_Check_Deductibles, 517, 0.0, "", ViolationEditor.CheckDeductibles,
                    helpOverrideString, descOverrideString, doNotShow, hideBypassField);
                violations.Add(TempViolation);
            }
        }


        #endregion

        /// <summary>
        /// Raises rule 520 when the pricing jurisdiction is empty. The rule is skipped for
        /// read-only status or when custom taxes are in use.
        /// </summary>
        private void InspectTaxJurisdiction([NotNull] GroupingDoc grp, List<string> rules,
                                     [NotNull] List<Violation> violations)
        {

            if (!ShouldRun(Inspect_ValidTaxJurisdiction, rules, out var helpOverrideString,
                                        out var descOverrideString, out var doNotShow, out var hideBypassField))
            {
                if (!doNotShow)
                    return;
            }

            if (_estData.IsReadOnlyStatus() || _estData.Prm.IsCustomTaxes)
            {
                return;
            }

            string jur = _estData.Prm.Jurisdiction;

            // Any non-empty jurisdiction passes; its value is not checked further.
            if (jur.Length > 0)
            {
                return;
            }
            TempViolation = SetViolation(grp, Inspect_ValidTaxJurisdiction, 520, 0.0, "", ViolationEditor.ParamPricingCard,
                helpOverrideString, descOverrideString, doNotShow, hideBypassField);
            violations.Add(TempViolation);
        }

        private void InspectEcsDownload([NotNull] GroupingDoc grp, List<string> rules,
                                        [NotNull] List<Violation> violations)
        {

            if (!ShouldRun(Inspect_Ecs_Download, rules, out var helpOverrideString,
                                        out var descOverrideString, out var doNotShow, out var hideBypassField))
            {
                if (!doNotShow)
                    return;
            }
            // Only CompanyTypeEnum.CC estimates are checked. The rule fails on a missing
            // transaction ID, on missing both sender and system IDs, or on a checkpoint price list
            // with no stamp. Example: SenderID empty but SystemID set passes the middle test.
            if (_estData.Xm8State.CompanyType == CompanyTypeEnum.CC)
            {
                if (_estData.XNetInfo.TransactionID.Length == 0 ||
                    (_estData.XNetInfo.SenderID.Length == 0 && _estData.Info.SystemID.Length == 0) ||
                    (_estData.Prm.CheckPointPriceList.Length != 0 && _estData.Info.Stamp.Length == 0))
                {
                    TempViolation = SetViolation(grp, Inspect_Ecs_Download, 522, 0.0, "", ViolationEditor.EcsDownload,
                        helpOverrideString, descOverrideString, doNotShow, hideBypassField);
                    violations.Add(TempViolation);

                }
            }

        }

        private void InspectPolicyType([NotNull] GroupingDoc grp, List<string> rules,
                                       [NotNull] List<Violation> violations)
        {
            // This return comes before ShouldRun, so FEMA flood projects never evaluate this rule,
            // even when doNotShow would be set.
            if (_estData.Info.ProjType == ProjectType.FemaFlood)
            {
                return;
            }

            if (!ShouldRun(Inspect_ValidPolicyType, rules, out var helpOverrideString,
                                        out var descOverrideString, out var doNotShow, out var hideBypassField))
            {
                if (!doNotShow)
                    return;
            }
            string policyType = _estData.Prm.PolicyType;

            // Only an empty policy type fails; the text itself is not validated.
            if (policyType.Length < 1)
            {
                TempViolation = SetViolation(grp, Inspect_ValidPolicyType, 521, 0.0, "", ViolationEditor.ParamReportCard,
                    helpOverrideString, descOverrideString, doNotShow, hideBypassField);
                violations.Add(TempViolation);

            }
        }

        /// <summary>
        /// Raises rule 523 once when any coverage has an empty Name. It runs only when
        /// EarthquakeWithRisk is available and PropertyPolicy is not.
        /// </summary>
        private void InspectCoverageName([NotNull] GroupingDoc grp, List<string> rules,
                                         [NotNull] List<Violation> violations)
        {
            if (!ShouldRun(Inspect_Coverage_Name, rules, out var helpOverrideString,
                                        out var descOverrideString, out var doNotShow, out var hideBypassField))
            {
                if (!doNotShow)
                    return;
            }
            var cLossInfo = _estData.Adm.CoverageLossInfo;

            CoveragesDoc covDoc = cLossInfo.Coverages;

            if (covDoc.Count == 0)
            {
                return;
            }

            IXm8State state = _estData.Xm8State;
            if (((state.IsAvailable(AvailableEnum.EarthquakeWithRisk)) && (!state.IsAvailable(AvailableEnum.PropertyPolicy))))
            {
                CoverageDoc doc;
                if (covDoc.GetFirst(false, out doc))
                {
                    do
                    {
                        // Inside a do-while, continue jumps to the loop condition, so GetNext
                        // still advances to the next coverage. The first unnamed coverage adds the
                        // single violation and breaks.
                        if (doc.Name.Length != 0)
                        {
                            continue;
                        }
                        TempViolation = SetViolation(grp, Inspect_Coverage_Name, 523, 0.0, "", ViolationEditor.Coverage,
                            helpOverrideString, descOverrideString, doNotShow, hideBypassField);
                        violations.Add(TempViolation);
                        break;
                    } while (covDoc.GetNext(false, ref doc));
                }
            }

        }

        /// <summary>
        /// Applies only to FEMA flood projects, behind the same availability gate as
        /// InspectCoverageName. It checks the first structural and first contents coverage for a
        /// zero or absent deductible or limit, and raises rule 528 only when such an incomplete
        /// coverage is actually used by a sum item.
        /// </summary>
        private void InspectPolicyLimitAndDeductible([NotNull] GroupingDoc grp, List<string> rules,
                                                 [NotNull] List<Violation> violations)
        {
            if (_estData.Info.ProjType != ProjectType.FemaFlood)
            {
                return;
            }
            if (!ShouldRun(Inspect_Fema_Flood_Policy_Limit_And_Deductible, rules, out var helpOverrideString,
                                        out var descOverrideString, out var doNotShow, out var hideBypassField))
            {
                if (!doNotShow)
                    return;
            }
            var cLossInfo = _estData.Adm.CoverageLossInfo;

            CoveragesDoc covDoc = cLossInfo.Coverages;

            if (covDoc.Count == 0)
            {
                return;
            }

            IXm8State state = _estData.Xm8State;
            if (!state.IsAvailable(AvailableEnum.EarthquakeWithRisk) || state.IsAvailable(AvailableEnum.PropertyPolicy))
            {
                return;
            }

            var structuralCov = covDoc.GetFirstStructural();
            var contentCov = covDoc.GetFirstContents();

            // A side counts as missing if its coverage is absent or if either its deductible or
            // its policy limit is zero; one zero value is enough.
            bool structuralLimitDeductibleMissing = structuralCov == null || SysMath.IsZero(structuralCov.Deductible) || SysMath.IsZero(structuralCov.PolicyLimit);
            bool contentsLimitDeductibleMissing = contentCov == null || SysMath.IsZero(contentCov.Deductible) || SysMath.IsZero(contentCov.PolicyLimit);
            // return if both are specified
            if (!structuralLimitDeductibleMissing && !contentsLimitDeductibleMissing)
            {
                return;
            }

            // -1 stands in for an absent coverage in the ID comparisons below.
            int structCoverageId = structuralCov != null ? structuralCov.ID : -1;
            int contCoverageId = contentCov != null ? contentCov.ID : -1;
            bool structuralCoverageHasShare = false;
            bool contentCoverageHasShare = false;
            var sumItems = _estData.SumItems;
            // A sum item links to a side either directly through CoverageID, or through its own
            // coverage's SharedDeductibleRefID or SharedLimitRefID pointing at that side. The
            // breaks stop the scan once every side that is missing is known to be linked. Example:
            // structural missing, contents complete, so the first structural link ends the loop.
            foreach (SumItemDoc sumItem in sumItems)
            {
                var sumItemCoverageId = sumItem.CoverageID;
                if (sumItemCoverageId == structCoverageId)
                {
                    structuralCoverageHasShare = true;
                    if (!contentsLimitDeductibleMissing)
                    {
                        // we don't need to check contents share
                        break;
                    }
                    if (contentCoverageHasShare)
                    {
                        break;
                    }
                    continue;
                }
                if (sumItemCoverageId == contCoverageId)
                {
                    contentCoverageHasShare = true;
                    if (!structuralLimitDeductibleMissing)
                    {

                        break;
                    }
                    if (structuralCoverageHasShare)
                    {
                        break;
                    }
                    continue;
                }

                CoverageDoc itemCov;
                // A sum item whose coverage ID cannot be resolved is skipped, not treated as a
                // link.
                if (!_estData.Get(sumItemCoverageId, out itemCov))
                {
                    continue;
                }
                if (itemCov.SharedDeductibleRefID == structCoverageId || itemCov.SharedLimitRefID == structCoverageId)
                {
                    structuralCoverageHasShare = true;
                    if (!contentsLimitDeductibleMissing)
                    {

                        break;
                    }
                    if (contentCoverageHasShare)
                    {
                        break;
                    }
                    continue;
                }
                if (itemCov.SharedDeductibleRefID == contCoverageId || itemCov.SharedLimitRefID == contCoverageId)
                {
                    contentCoverageHasShare = true;
                    if (!structuralLimitDeductibleMissing)
                    {

                        break;
                    }
                    if (structuralCoverageHasShare)
                    {
                        break;
                    }
                }
            }

            // Traced outcomes: both sides missing and both linked gives "BP"; only structural
            // missing and linked gives "B"; only contents missing and linked gives "P". A missing
            // side with no linked sum item raises nothing.
            string ruleRelatedString = null;
            if (structuralCoverageHasShare && structuralLimitDeductibleMissing && contentCoverageHasShare &&
                contentsLimitDeductibleMissing)
            {
                ruleRelatedString = "BP";
            }
            else if (structuralCoverageHasShare && structuralLimitDeductibleMissing)
            {
                ruleRelatedString = "B";
            }
            else if (contentCoverageHasShare)
            {
                if (contentsLimitDeductibleMissing)
                {
                    ruleRelatedString = "P";
                }
            }
            if (string.IsNullOrEmpty(ruleRelatedString))
            {
                return;
            }
            TempViolation = SetViolation(grp, Inspect_Fema_Flood_Policy_Limit_And_Deductible, 528, 0.0, "", ViolationEditor.FemaFloodCoverage,
                            helpOverrideString, descOverrideString, doNotShow, hideBypassField);
            // The B/P code travels with the violation so its consumers can tell which coverage is
            // incomplete.
            TempViolation.RuleRelatedString = ruleRelatedString;
            violations.Add(TempViolation);
        }

        /// <summary>
        /// Flags estimate items for a FEMA flood project, using a lookup table chosen by the rule's
        /// RuleRelatedString setting. Read-only estimates, other project types and an empty setting
        /// produce nothing.
        /// </summary>
        public void InspectFemaFloodBasementItems([NotNull] GroupingDoc grp, List<string> rules, [NotNull] List<Violation> violations)
        {
            if (_estData.IsReadOnly() || _estData.Info.ProjType != ProjectType.FemaFlood)
            {
                return;
            }
            if (!ShouldRun(Inspect_Fema_Flood_Basement_Items, rules, out var helpOverrideString,
                                        out var descOverrideString, out var doNotShow, out var hideBypassField))
            {
                if (!doNotShow)
                    return;
            }

            var femaBasementCategory = InspectionSettings.GetStringValue(Inspect_Fema_Flood_Basement_Items, InspSettingsEnum.RuleRelatedString);
            if (string.IsNullOrEmpty(femaBasementCategory))
            {
                return;
            }
            var lookupTable = GetFemaBasementLookupTable(femaBasementCategory);

            // The violation is only added when at least one estimate item is flagged as a basement
            // item.
            bool hasBasementItems = false;
            // The violation is built before the scan so that matching item IDs can be attached to
            // it directly.
            TempViolation = SetViolation(grp, Inspect_Fema_Flood_Basement_Items, 530, 0.0, "", ViolationEditor.LinPad,
                            helpOverrideString, descOverrideString, doNotShow, hideBypassField);

            // An item is recorded when the lookup table's ItemIsAllowedInBasement returns true for
            // its Cat and Sel pair.
            foreach (var estItem in EstimateItemList.Where(item => lookupTable.ItemIsAllowedInBasement(item.Cat, item.Sel)))
            {
                TempViolation.AddOffendingItem(estItem.Id);
                hasBasementItems = true;
            }
            if (hasBasementItems)
                violations.Add(TempViolation);

        }

        /// <summary>
        /// Raises rule 524 once, at the first coverage whose sublimits fail CheckValidPolicyLimit.
        /// </summary>
        private void InspectCoverageSublimitValue([NotNull] GroupingDoc grp, List<string> rules, [NotNull] List<Violation> violations)
        {
            if (!ShouldRun(Inspect_Coverage_Sublimit_Value, rules, out var helpOverrideString,
                                        out var descOverrideString, out var doNotShow, out var hideBypassField))
            {
                if (!doNotShow)
                    return;
            }
            var cLossInfo = _estData.Adm.CoverageLossInfo;

            CoveragesDoc covDoc = cLossInfo.Coverages;

            if (covDoc.Count == 0)
            {
                return;
            }

            // This is the same coverage collection as covDoc, read again through the same path.
            CoveragesDoc coveragesDoc = _estData.Adm.CoverageLossInfo.Coverages;

            CoverageDoc coverageDoc;
            coveragesDoc.GetFirst(false, out coverageDoc);
            // The loop relies on GetNext leaving coverageDoc null after the last coverage. An
            // empty collection never reaches here because of the Count check above.
            while (coverageDoc != null)
            {
                if (!CheckValidPolicyLimit(coverageDoc))
                {

                    TempViolation = SetViolation(grp, Inspect_Coverage_Sublimit_Value, 524, 0.0, "", ViolationEditor.Coverage,
                        helpOverrideString, descOverrideString, doNotShow, hideBypassField);


                    violations.Add(TempViolation);
                    break;
                }
                coveragesDoc.GetNext(false, ref coverageDoc);
            }
        }

        /// <summary>
        /// Returns false when any sublimit's AggregateAmount is strictly greater than the limit
        /// from _estData.GetPolicyLimit. Example: limit 10000, sublimit 10000 is valid; a sublimit
        /// of 10000.01 is not. No sublimits returns true.
        /// </summary>
        public bool CheckValidPolicyLimit([NotNull] CoverageDoc cDoc)
        {
            double initialPolicyLimit = _estData.GetPolicyLimit(cDoc);
            SubLimitDoc doc;
            cDoc.SubLimits.GetFirst(out doc);
            while (doc != null)
            {
                if (doc.AggregateAmount > initialPolicyLimit)
                {
                    return false;
                }
                cDoc.SubLimits.GetNext(ref doc);
            }
            return true;
        }


        private void InspectDeductibleGreaterThanPolicyLimit([NotNull] GroupingDoc grp, List<string> rules, [NotNull] List<Violation> violations)
        {
            if (!ShouldRun(Inspect_Deductible_Greater_Than_Policy_Limit, rules, out var helpOverrideString,
                                        out var descOverrideString, out var doNotShow, out var hideBypassField))
            {
                if (!doNotShow)
                    return;
            }
            var cLossInfo = _estData.Adm.CoverageLossInfo;

            CoveragesDoc covDoc = cLossInfo.Coverages;

            if (covDoc.Count == 0)
            {
                return;
            }

            // All of the comparison logic lives in CheckDeductibleIsLowerThanPolicyLimit; this
            // method only wraps it as rule 529.
            if (!CheckDeductibleIsLowerThanPolicyLimit())
            {
                TempViolation = SetViolation(grp, Inspect_Deductible_Greater_Than_Policy_Limit, 529, 0.0, "", ViolationEditor.Coverage,
                    helpOverrideString, descOverrideString, doNotShow, hideBypassField);
                violations.Add(TempViolation);
            }

        }
        /// <summary>
        /// Returns true when deductibles are within policy limits; HailExempt availability passes
        /// unconditionally. IDs of 0 are dropped, and IDs that GetByID cannot resolve become null
        /// entries in the array.
        /// </summary>
        public bool CheckDeductibleIsLowerThanPolicyLimit()
        {
            if (((ICoreState)_estData.Xm8State).IsAvailable(AvailableEnum.HailExempt))
            {
                return true;
            }
            var cLossInfo = _estData.Adm.CoverageLossInfo;

            var coverages = cLossInfo.Coverages.AllCoveragesIDLIst.Where(id => id != 0).Select(id =>
            {
                CoverageDoc doc;
                return cLossInfo.Coverages.GetByID(id, out doc) ? doc : null;
            }).ToArray();

            // In apply-across-all mode the first coverage's deductible is compared with the sum of
            // all policy limits. Example: limits 100000 and 50000 with a first deductible of 2000
            // gives 150000 > 2000, so the check passes. A total of zero also passes.
            if (cLossInfo.ApplyDeductibleAcrossAllCoveragesUI)
            {
                double deductible;
                var structuralCoverage = coverages.FirstOrDefault();
                deductible = structuralCoverage != null ? structuralCoverage.Deductible : 0;
                var policyLimitSum = coverages.Sum(doc => doc.PolicyLimit);
                if (SysMath.DoubleEQ(policyLimitSum, 0))
                {
                    return true;
                }
                return policyLimitSum > deductible;
            }
            // Otherwise every coverage with a nonzero limit needs a deductible strictly below that
            // limit. Example: limit 5000 and deductible 5000 fails, and a zero limit is ignored.
            return !coverages.Where(doc => !SysMath.DoubleEQ(doc.PolicyLimit, 0) && doc.Deductible >= doc.PolicyLimit).Any();
        }

        /// <summary>
        /// Raises rule 518 for roof-creation CC estimates outside Xact contents online, unless the
        /// last recorded O&amp;P choice already fits the estimate.
        /// </summary>
        private void InspectGeneralContractorOP([NotNull] GroupingDoc grp, List<string> rules, [NotNull] List<Violation> violations)
        {
            if (!_estData.Xm8State.IsAvailable(AvailableEnum.IsRoofCreationCC))
                return;

            if (_estData.Xm8State.IsXactContentsOnline)
                return;

            if (!ShouldRun(Inspect_General_Contractor_OP, rules, out var helpOverrideString,
                                       out var descOverrideString, out var doNotShow, out var hideBypassField))
            {
                if (!doNotShow)
                    return;
            }

            // With nonzero add-ons, choosing to waive no O&P or to waive O&P only suppresses the
            // rule. With all add-ons zero, only choosing to include no O&P suppresses it.
            bool isAddons = !_estData.IsAddonsAllZero();

            if (isAddons)
            {
                if (_estData.Prm.LastNoOPAction == NoOPAction.DoNotWaiveAnyOP || _estData.Prm.LastNoOPAction == NoOPAction.DoNotWaiveOPOnly)
                    return;
            }
            else //if no addons
            {
                if (_estData.Prm.LastNoOPAction == NoOPAction.DoNotIncludeAnyOP)
                    return;
            }

            TempViolation = SetViolation(grp, Inspect_General_Contractor_OP, 518, 0.0, "", ViolationEditor.GCOPWarning,
                helpOverrideString, descOverrideString, doNotShow, hideBypassField);
            violations.Add(TempViolation);
        }
        /// <summary>
        /// Builds rule 145 from waste summary items, using the rule's Maximum setting as the
        /// override waste. When auto-allocation is enabled, it tries to apply the waste itself and
        /// reports nothing if that succeeds.
        /// </summary>
        public void InspectCheckWaste([NotNull] GroupingDoc grp, List<string> rules, [NotNull] List<Violation> violations)
        {
            if (!ShouldRun(Inspect_Master_Waste, rules, out var helpOverrideString,
                                        out var descOverrideString, out var doNotShow, out var hideBypassField))
            {
                if (!doNotShow)
                    return;
            }

            double overrideWaste = InspectionSettings.GetDoubleValue(Inspect_Master_Waste, InspSettingsEnum.Maximum);

            WasteMasterData wasteMasterData = new WasteMasterData(_estData);
            ObservableCollection<WasteXpertItem> items = wasteMasterData.ProcessSummaryItems(overrideWaste);

            if (items.Count == 0)
            {
                return;
            }

            TempViolation = SetViolation(grp, Inspect_Master_Waste, 145, 0.0, "", ViolationEditor.WasteMaster,
                  helpOverrideString, descOverrideString, doNotShow, hideBypassField);

            // This is only true if user is allowed to override min waste limits at estimate level
            bool isSettingEnabled = InspectionSettings.GetBoolValue(Inspect_Master_Waste, InspSettingsEnum.overrideWasteLimit);
            bool isAllocateWasteSettingEnabled = InspectionSettings.GetBoolValue(Inspect_Master_Waste, InspSettingsEnum.AutoAllocateWasteEnterprise);

            foreach (WasteXpertItem item in items)
            {
                bool estimatedWasteSameAsClaims = SysMath.CompareDoubles(item.Waste, item.OldWaste) == 0;
                // An item is kept when it is invalid, when Waste differs from OldWaste, or when
                // the override-limit setting is on, auto-allocation is off, and the override waste
                // is nonzero or equals the item's waste. Example: override 0 with item waste 0 is
                // kept under that third test.
                if (!item.IsValid || !estimatedWasteSameAsClaims || (isSettingEnabled && !isAllocateWasteSettingEnabled &&
                    (SysMath.CompareDoubles(overrideWaste, 0) != 0 || SysMath.CompareDoubles(overrideWaste, item.Waste) == 0)))
                {
                    TempViolation.WasteXpertItems.Add(item);
                }
            }


            // If no item qualifies, the violation is dropped even though TempViolation already
            // holds it.
            if (TempViolation.WasteXpertItems.Count == 0)
            {
                return;
            }

            if (isAllocateWasteSettingEnabled)
            {
                // The processed collection is emptied and replaced by the kept items, so
                // AddWasteToItems works only on items that qualified above.
                items.Clear();
                items = TempViolation.WasteXpertItems;
                if (wasteMasterData.AddWasteToItems(items))
                {
                    // After a successful allocation the kept list is cleared and the item lists
                    // are rebuilt with SetItemLists, so no violation is reported. A failed
                    // allocation falls through and adds the violation.
                    TempViolation.WasteXpertItems.Clear();
                    SetItemLists();

                    return;
                }

            }

            violations.Add(TempViolation);
        }

        /// <summary>
        /// Raises rule 526 when CoverageLimitInfo reports the totals over limit. It is skipped when
        /// the coverages do not apply limits.
        /// </summary>
        public void InspectCheckCoverageLimits([NotNull] GroupingDoc grp, List<string> rules, [NotNull] List<Violation> violations)
        {
            if (!ShouldRun(Inspect_Coverage_Limit_Overage, rules, out var helpOverrideString,
                                        out var descOverrideString, out var doNotShow, out var hideBypassField))
            {
                if (!doNotShow)
                    return;
            }

            if (!_estData.Adm.CoverageLossInfo.Coverages.ApplyLimits)
            {
                return;
            }

            ProjAmounts ra;
            // Subclass, tax, depreciation, non-recoverable and ADUP totals are excluded before the
            // limit comparison.
            ProjAccumUtils.CalculateProjAmounts(_estData, (ProjAmountsIgnore.SubClassTotals | ProjAmountsIgnore.Taxes |
                ProjAmountsIgnore.DepreciationTotals | ProjAmountsIgnore.NonRecoverableTotals | ProjAmountsIgnore.ADUPTotals), out ra);

            var lastGrandTotal = ra.ReportTots.NetClaimWithRecoverableTotal;

            // As a side effect, the net claim total is stored on the estimate unless the estimate
            // is read-only.
            if (!_estData.IsReadOnly())
            {
                _estData.LastCalculatedGrandTotal = lastGrandTotal;
            }

            CoverageLimitInfo cli = new CoverageLimitInfo(_estData);
            cli.SetCoverageLimitInfo(ra);
            var overLimit = cli.OverLimit;
            if (!overLimit)
                return;

            TempViolation = SetViolation(grp, Inspect_Coverage_Limit_Overage, 526, 0.0, "", ViolationEditor.CoverageLimit,
                                       helpOverrideString, descOverrideString, doNotShow, hideBypassField);

            // The computed limit info is attached so the coverage limit editor can show the
            // figures behind the overage.
            TempViolation.CovLimitInfo = cli;


            violations.Add(TempViolation);
        }

        /// <summary>
        /// Raises rule 527 with the upgrade items that ProjAmounts reports as worth less than their
        /// originals. Read-only estimates and those without the enhancements indicator are skipped.
        /// </summary>
        public void InspectCheckUpgradeItems([NotNull] GroupingDoc grp, List<string> rules, [NotNull] List<Violation> violations)
        {
            if (_estData.IsReadOnly())
                return;

            if (!_estData.Xm8State.IsAvailable(AvailableEnum.IsEnhancementsIndicator))
                return;



            if (!ShouldRun(Inspect_Upgrade_Items, rules, out var helpOverrideString,
                                        out var descOverrideString, out var doNotShow, out var hideBypassField))
            {
                if (!doNotShow)
                    return;
            }


            ProjAmounts projAmounts;

            // This is the same exclusion mask used by InspectCheckCoverageLimits, so both rules
            // compute totals the same way.
            const ProjAmountsIgnore Ignore = ProjAmountsIgnore.SubClassTotals | ProjAmountsIgnore.Taxes |
                ProjAmountsIgnore.DepreciationTotals | ProjAmountsIgnore.NonRecoverableTotals | ProjAmountsIgnore.ADUPTotals;

            ProjAccumUtils.CalculateProjAmounts(_estData, Ignore, out projAmounts);

            StringBuilder tooltipString;
            IDRefList offendingItems;

            if (!projAmounts.UpgradeItemsLessThanOriginalItemsExist(out tooltipString, out offendingItems))
                return;


            TempViolation = SetViolation(grp, Inspect_Upgrade_Items, 527, 0.0, "", ViolationEditor.LinPad,
                 helpOverrideString, descOverrideString, doNotShow, hideBypassField);



            TempViolation.OffendingItems.AddRange(offendingItems);
            // The tooltip text built by the totals check is carried on the violation as
            // MiscStorage.
            TempViolation.MiscStorage = tooltipString.ToString();
            violations.Add(TempViolation);
        }

        public void InspectConfirmPtChangeReason([NotNull] GroupingDoc grp, List<string> rules, [NotNull] List<Violation> violations)
        {

            if (!ShouldRun(Inspect_Check_Deductibles, rules, out var helpOverrideString,
                                        out var descOverrideString, out var doNotShow, out var hideBypassField))
            {
                if (!doNotShow)
                    return;
            }


        }

        public bool InspectCheckOP()
        {
            if (_estData.IsReadOnlyStatus())
                return true;
            return true;
        }

        /// <summary>
        /// Rule name, number and codes come from the caller. Items are scanned only when the type
        /// of loss and profile pass the theft or burglary test on codes.TolCodes, or when
        /// ruleNumber is 1005.
        /// </summary>
        private void InspectContentsSublimit([NotNull] GroupingDoc grp, string ruleName, int ruleNumber,
                                             [NotNull] ContentsSublimitsCodes codes, string helpStringOverride, string descStringOverride,
                                             bool doNotShow, List<Violation> violations, bool hideBypassField)
        {
            bool violate = false;
            List<EstItem> offendingItems = new List<EstItem>();

            if (TypeOfLossAndProfileAreTheftOrBurglary(codes.TolCodes) || ruleNumber == 1005)
            {
                // An item offends when the loss info is not commercial CP, the item is contents,
                // it has no sublimit, and its Cat and Sel pair matches the rule's CatSelCodes.
                foreach (EstItem item in EstimateItemList.Where(item => !_estData.Adm.CoverageLossInfo.IsCommercialCP() && item.IsContents && !item.HasSublimit && 
                    CatSelIsInAuditRule(item.Cat, item.Sel, codes.CatSelCodes, true)))
                {
                    offendingItems.Add(item);
                    violate = true;
                }
            }
            // TempViolation is assigned on every call, but it is added to the list only when an
            // offending item was found.
            TempViolation = SetViolation(grp, ruleName, ruleNumber, 0.0, "", ViolationEditor.ContentsSublimt,
                helpStringOverride, descStringOverride, doNotShow, hideBypassField);

            if (violate)
            {
                TempViolation.AddOffendingItems(offendingItems);
                violations.Add(TempViolation);
            }
        }

        /// <summary>
        /// Raises rule 146 unless both the contacted and inspected dates are set and each compares
        /// at or below the configured DateTime setting. An absent setting disables the rule.
        /// </summary>
        private void InspectInspectionAndContactedTime([NotNull] GroupingDoc grp, List<string> rules,
                                                     List<Violation> violations)
        {
            if (!ShouldRun(Inspect_TimeInspected_TimeContacted, rules, out var helpOverrideString,
                                        out var descOverrideString, out var doNotShow, out var hideBypassField))
            {
                if (!doNotShow)
                    return;
            }

            XWDateTime timeInspectedAfterWhichViolationIsRaised = InspectionSettings.GetDateTimeValue(Inspect_TimeInspected_TimeContacted, InspSettingsEnum.DateTime);

            if (timeInspectedAfterWhichViolationIsRaised == null)
            {
                return;
            }

            // A null date on either side fails the whole condition, so a missing contacted or
            // inspected date always produces the violation.
            if (_estData.Adm.DateContacted != null && CompareTime(timeInspectedAfterWhichViolationIsRaised, _estData.Adm.DateContacted) >= 0 &&
                _estData.Adm.DateInspected != null && CompareTime(timeInspectedAfterWhichViolationIsRaised, _estData.Adm.DateInspected) >= 0)
            {
                return;
            }

            TempViolation = SetViolation(grp, Inspect_TimeInspected_TimeContacted, 146, 0.0, "", ViolationEditor.LinPad,
                       helpOverrideString, descOverrideString, doNotShow, hideBypassField);

            // The configured date travels with the violation as RuleRelatedDateTime.
            TempViolation.RuleRelatedDateTime = timeInspectedAfterWhichViolationIsRaised;

            violations.Add(TempViolation);
        }
    }
}
