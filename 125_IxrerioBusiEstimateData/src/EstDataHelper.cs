/*
 * Resets an estimate's coverage and claim-report settings according to whether the project is a
 * FEMA flood project. For flood projects, ResetFemaDetails first reloads coverages through
 * LoadEstimateCoveragesDefaults from the flood defaults schedule held in global data. It then
 * turns on auto-updating and the inclusion of other structures and contents in the proof of loss
 * and the replacement cost report, and copies the user's last-used merge lists. In every case the
 * billing sheet checks the NFIP fee schedule for flood projects and percent of loss otherwise.
 * LoadEstimateCoveragesDefaults ends by reconciling group deductibles when that feature is
 * available.
 */
using AvailableEnum = Core.Interface.ITables.AvailableEnum;
using ProjectType = Ixrerio.Data.ProjDoc.ProjectType;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.EstimateData
{
    public class EstDataHelper
    {
        /// <summary>
        /// Syncs the FEMA details between all of the sub-context workflows.
        /// </summary>
        /// <param name="estDoc">The estimate document.</param>
        /// <param name="xm8State">The current user/application state.</param>
        /// <param name="isAsgn">True if workflow is called for ASGN.</param>
        public static void ResetFemaDetails(string estCode, [NotNull] EstimateDoc estDoc, [NotNull] IXm8State xm8State, bool isAsgn)
        {
            AdmDoc adm = estDoc.Adm;
            ProjInfoDoc info = estDoc.Info;
            ClaimInfoDoc claimInfo = estDoc.ClaimInfo;
            ProjectSetting setting = estDoc.Setting;

            // Read once, before the coverage reload. The billing-sheet flags at the end follow
            // this captured value.
            var isFemaFlood = info.IsFemaFlood;
            if (isFemaFlood)
            {
                LoadEstimateCoveragesDefaults(estCode, estDoc, xm8State, adm, info, isAsgn);

                // Evaluated after the coverages were replaced from the flood schedule, so it
                // reflects the schedule's coverages and not the earlier ones.
                var addlAmtInsurance = adm.CoverageLossInfo.Coverages.ShouldAddlAmountInsuranceBeCheckedForFema();

                claimInfo.AutoUpdateLossRecap = true;

                claimInfo.AutoUpdateCM = true;
                CombinedProofOfLoss pol = claimInfo.ProofOfLoss;
                pol.ACVProofOfLoss.IncludeOtherStructure = true;
                pol.ACVProofOfLoss.AddlAmtInsurance = addlAmtInsurance;
                ReplacementCostRptDoc rcr = claimInfo.ReplacementCostRpt;
                rcr.IncludeOtherStructures = true;
                rcr.AddlAmountInsurance = addlAmtInsurance;
                rcr.IncludeContents = true;

                // The user's last-used merge lists are copied into the project settings only for
                // flood projects.
                xm8State.UserLastUsed.DocumentMergeLists.CopyTo(setting.MergeLists);
            }

            // This runs for every project, so exactly one of the two billing options ends up
            // checked.
            var billingSheet = claimInfo.BillingSheet;
            billingSheet.PctOfLoss.IsChecked = !isFemaFlood;
            billingSheet.NfipFeeSchedule.IsChecked = isFemaFlood;
        }

        /// <summary>
        /// Loads the estimate coverages defaults.
        /// </summary>
        /// <param name="estDoc">The estimate document.</param>
        /// <param name="xm8State">The current user/application state.</param>
        /// <param name="adm">The ADM document.</param>
        /// <param name="info">The data structure of project information.</param>
        /// <param name="isAsgn">True if workflow is called for ASGN.</param>
        public static void LoadEstimateCoveragesDefaults(string estCode, [NotNull] EstimateDoc estDoc, [NotNull] IXm8State xm8State, [NotNull] AdmDoc adm, [NotNull] ProjInfoDoc info, bool isAsgn)
        {
            var coverages = adm.CoverageLossInfo.Coverages;

            // Under this debug switch a standard project becomes a flood project before the check
            // below, so it takes the flood branch.
            if (DebugMode.TreatStandardAsFemaFlood && info.ProjType == ProjectType.Standard)
            {
                info.ProjType = ProjectType.FemaFlood;
            }

            if (info.IsFemaFlood)
            {

                // If global data returns no cached defaults, the schedule stays as constructed and
                // only its own default contents are used below.
                FloodCoverageDefaultsDoc schedule = new FloodCoverageDefaultsDoc();
                XactDoc xmlCache;
                if (xm8State.CoreTables.GlobalData.Get(GlobalDataType.FloodCoverageDefaults, out xmlCache))
                {
                    if (xmlCache != null)
                    {
                        schedule.CloneReferenceFrom(xmlCache);
                    }
                }

                CoverageDoc buildingCoverage = null;
                CoverageDoc contentCoverage = null;
                // Copies of the first structural and the first contents coverage are taken before
                // every existing coverage is removed, so their limit, deductible and reserve
                // survive the removal.
                if (coverages.Items.Count > 0)
                {
                    var covList = coverages.GetList(false);

                    var building = (CoverageDoc)covList.FirstOrDefault(covDoc => covDoc.Type == CovBaseType.Structural);
                    if (building != null)
                    {
                        buildingCoverage = new CoverageDoc(building);
                    }

                    var content = (CoverageDoc)covList.FirstOrDefault(covDoc => covDoc.Type == CovBaseType.Contents);
                    if (content != null)
                    {
                        contentCoverage = new CoverageDoc(content);
                    }

                    ICoverageDoc existingCov;
                    // Removes one coverage at a time and fetches the list again after each
                    // removal, rather than removing while enumerating a single list.
                    while ((existingCov = coverages.GetList(true).FirstOrDefault()) != null)
                    {
                        coverages.Remove(existingCov);
                    }
                }

                // These flags ensure that only the first structural and the first contents flood
                // coverage whose limit, deductible and reserve are all editable receive the saved
                // values. For example, if the first structural entry has a read-only deductible,
                // it is skipped and the next editable structural entry gets the values. A flag is
                // set even when no saved coverage existed.
                bool foundBuilding = false;
                bool foundContent = false;

                FloodCoveragesDoc floodCoverages = schedule.FloodCoverages;
                FloodCoverageDoc floodCoverage;
                if (floodCoverages.GetFirst(out floodCoverage))
                {
                    do
                    {
                        if (foundBuilding == false && floodCoverage.Type == Ixrerio.Data.CovBaseType.Structural)
                        {
                            if (floodCoverage.PolicyLimitReadOnly == false && floodCoverage.DeductibleReadOnly == false && floodCoverage.ReserveReadOnly == false)
                            {
                                if (buildingCoverage != null)
                                {
                                    floodCoverage.PolicyLimit = buildingCoverage.PolicyLimit;
                                    floodCoverage.Deductible = buildingCoverage.Deductible;
                                    floodCoverage.ReserveAmount = buildingCoverage.ReserveAmount;
                                }

                                foundBuilding = true;
                            }
                        }

                        if (foundContent == false && floodCoverage.Type == Ixrerio.Data.CovBaseType.Contents)
                        {
                            if (floodCoverage.PolicyLimitReadOnly == false && floodCoverage.DeductibleReadOnly == false && floodCoverage.ReserveReadOnly == false)
                            {
                                if (contentCoverage != null)
                                {
                                    floodCoverage.PolicyLimit = contentCoverage.PolicyLimit;
                                    floodCoverage.Deductible = contentCoverage.Deductible;
                                    floodCoverage.ReserveAmount = contentCoverage.ReserveAmount;
                                }

                                foundContent = true;
                            }
                        }

                        // Every schedule coverage is added, whether or not it received saved
                        // values.
                        coverages.AddCoverage(null, floodCoverage);
                    } while (floodCoverages.GetNext(ref floodCoverage));
                }

                // Existing combined coverages are cleared first, so only the schedule's combined
                // coverages remain.
                adm.CoverageLossInfo.CombinedCoverages.RemoveAll();

                CombinedCoveragesDoc combinedCoverages = schedule.CombinedCoverages;
                CombinedCoverageDoc combinedCoverage;
                if (combinedCoverages.GetFirst(out combinedCoverage))
                {
                    do
                    {
                        // Combined coverages are added after any existing ones have been removed.
                        adm.CoverageLossInfo.CombinedCoverages.Add(combinedCoverage);
                    } while (combinedCoverages.GetNext(ref combinedCoverage));
                }

                // Flood projects turn off the deductible-across-all-coverages option. They also
                // raise any policy type that orders below Residential up to Residential.
                adm.CoverageLossInfo.ApplyDeductibleAcrossAllCoveragesUI = false;

                if (adm.CoverageLossInfo.PolicyType < Ixrerio.Data.ProjDoc.CovLossInfoDoc.PolicyTypeEnum.Residential)
                {
                    adm.CoverageLossInfo.PolicyType = Ixrerio.Data.ProjDoc.CovLossInfoDoc.PolicyTypeEnum.Residential;
                }

                coverages.ApplyLimits = true;
            }
            else
            {
                // For an assignment, the non-flood path skips both adding a default coverage loss
                // and the deductible and limit setup. With similar-estimate assignment available,
                // estCode is passed along; otherwise null is passed.
                if (isAsgn == false)
                {
                    if (coverages.Items.Count == 0)
                    {
                        EstData.AddDefaultCoverageLoss(estDoc, xm8State.IsAvailable(AvailableEnum.QA_ASSIGN_SIMILAR_ESTIMATES) ? estCode : null, xm8State);
                    }
                }

                if (isAsgn == false)
                {
                    adm.CoverageLossInfo.ApplyDeductibleAcrossAllCoveragesUI = true;
                    // Shared-deductible mode is tied to the first coverage, and limits follow the
                    // profile's last-used setting.
                    coverages.SetSharedDeductibleRefIDToFirstCoverage();
                    coverages.ApplyLimits = xm8State.ProfileLastUsed.ApplyLimits;
                }
            }
            // Runs after both the flood and non-flood paths.
            ReconcileDeductibleValues(xm8State, adm.CoverageLossInfo.Coverages);
        }

        private static void ReconcileDeductibleValues(IXm8State xm8State, ICoveragesDoc coverages)
        {
            // Each coverage is reconciled only when coverage group deductibles are available;
            // otherwise the values are left as they are.
            if (xm8State.IsAvailable(AvailableEnum.COVERAGE_GROUP_DEDUCTIBLE))
            {
                foreach (ICoverageDoc coverage in coverages.Items)
                {
                    coverage.ReconcileDeductibleValues();
                }
            }
        }
    }
}
