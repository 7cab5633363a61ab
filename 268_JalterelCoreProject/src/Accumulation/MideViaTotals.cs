/*
 * Computes a cash settlement per coverage from the project amounts and a provincial rate set,
 * keeping the larger of two reduced totals. Accumulate clears earlier results, takes rates from
 * the estimate or falls back to the general provider's rates, and looks up the province from the
 * client's Property address. It then sets MissingProvinceCode and, for each coverage, compares a
 * reduction that leaves out plumbing, electrical and HVC labour with a uniform percentage
 * reduction.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;
using System;
using Jalterel.Core.Project.Busi.Rules;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions;

namespace Jalterel.Core.Project.Accumulation
{
    public class MideViaTotals
    {
        /// <summary>
        /// Keyed by coverage ID and replaced with an empty breakdown at the start of each
        /// Accumulate.
        /// </summary>
        BreakdownByIdDoubleVal _cashSettlement;

        public MideViaTotals()
        {
            Empty();
        }

        public bool MissingProvinceCode { get; private set; }

        public void Accumulate(ProjAmounts projAmts)
        {
            Empty();

            ICashSettlementRatesDoc cashSettlementRates = projAmts.EstData.Estimate.Prm.CashSettlementRates;

            // The estimate's own rate list wins whenever it holds at least one entry.
            if (cashSettlementRates.Items.Count == 0)
            {
                cashSettlementRates = projAmts.EstData.GetGeneralDataProvider().GetMideViaRates();
            }

            // provinceCode stays empty when the client has no Property address.
            string provinceCode = string.Empty;ICashSettlementRateDoc rateDoc;

            IAddressDoc addressDoc;

            if (AddressesDocExtensions.Get(projAmts.EstData.Estimate.Contacts.Client.Addresses, "Property", out addressDoc))
            {
                provinceCode = addressDoc.State;
            }

            if (!cashSettlementRates.GetByProvinceCode(provinceCode, out rateDoc)
                || (rateDoc == null))
            {
                // With no match, a newly created rate item is used, so the rate reads below still
                // have an object.
                rateDoc = cashSettlementRates.CreateItem();
            }

            // Runs after the rate is chosen, because some provinces are judged by their rate
            // values.
            ValidateProvince(provinceCode, rateDoc);

            int plmCmpID;
            int eleCmpID;
            int hvcCmpID;

            // An ID stays 0 when no contractor labour component carries that tag.
            GetComponentIDs(projAmts, out plmCmpID, out eleCmpID, out hvcCmpID);

            foreach (int covID in projAmts.EstData.Estimate.GetCoverageIDsAndTypes().Keys)
            {
                // The total is rounded to cents before both reductions are computed from it.
                double totalEstAmount = SysMath.Round(projAmts.ReportTots.GetRCVWithPFAndAddonsNoPwiByCov(covID), 2);

                double excludingSubtradesCashSettlement = CalcExcludingSubtradesCashSettlement(totalEstAmount, projAmts.ComponentList, covID, rateDoc, plmCmpID, eleCmpID, hvcCmpID);
                double uniformReductionCashSettlement = CalcUniformReductionCashSettlement(totalEstAmount, rateDoc.UniformReductionPercent);
                // The larger result is the smaller reduction: total 1000 with uniform 10% gives
                // 900, while labour 200 with 15% gives 1000 - 120 = 880, so 900 is stored.
                _cashSettlement.Set(covID, Math.Max(excludingSubtradesCashSettlement, uniformReductionCashSettlement));
            }
        }

        private static void GetComponentIDs(ProjAmounts projAmts, out int plmCmpID, out int eleCmpID, out int hvcCmpID)
        {
            var components = projAmts.EstData.Estimate.EmbeddedPL.Components.ContractorLabComponents;
            plmCmpID = 0;
            eleCmpID = 0;
            hvcCmpID = 0;

            // When several components carry a tag, the last one wins, and one component with
            // several tags can fill more than one ID.
            foreach (IContractorLabComponentDoc contLabComponentInfo in components.Items)
            {
                if (ComponentTags.HasTag(contLabComponentInfo.Code, contLabComponentInfo.Tags, projAmts.EstData.Estimate.EmbeddedPL.NonEnglishBased, ComponentTag.Plumbing))
                {
                    plmCmpID = contLabComponentInfo.ID;
                }

                if (ComponentTags.HasTag(contLabComponentInfo.Code, contLabComponentInfo.Tags, projAmts.EstData.Estimate.EmbeddedPL.NonEnglishBased, ComponentTag.Elec))
                {
                    eleCmpID = contLabComponentInfo.ID;
                }

                if (ComponentTags.HasTag(contLabComponentInfo.Code, contLabComponentInfo.Tags, projAmts.EstData.Estimate.EmbeddedPL.NonEnglishBased, ComponentTag.HVC))
                {
                    hvcCmpID = contLabComponentInfo.ID;
                }
            }
        }

        private static double CalcExcludingSubtradesCashSettlement(double totalEstAmount, ComponentList cmpList, int covID, ICashSettlementRateDoc rateDoc, int plmCmpID, int eleCmpID, int hvcCmpID)
        {
            // Each trade's labour plus its add-on allowance is taken out of the base that the
            // percentage applies to.
            double totalLabours = GetComponentLaborTotal(cmpList, plmCmpID, covID, rateDoc.PlumbingRate) +
                                    GetComponentLaborTotal(cmpList, eleCmpID, covID, rateDoc.ElectricalRate) +
                                    GetComponentLaborTotal(cmpList, hvcCmpID, covID, rateDoc.HVCRate);

            double percentage = ((totalEstAmount - totalLabours) * rateDoc.ExcludingSpecialtyTradesPercent) * 0.01;
            return SysMath.Round(totalEstAmount - percentage, 2);
        }

        private static double GetComponentLaborTotal(ComponentList cmpList, int cmpID, int covID, double addonsRate)
        {
            ComponentInfo cmpInfo;
            // A missing or null component contributes nothing to the excluded labour.
            if (!cmpList.TryGetValue(cmpID, out cmpInfo) || cmpInfo == null)
            {
                return 0.0;
            }
            double laborTotal = SysMath.Round(cmpInfo.GetExtendedAmount(covID, true, false, false), 2);
            // Rates are percentages: labour 500 at rate 20 adds 100, giving 600.
            double addonAllowance = addonsRate * 0.01 * laborTotal;

            return laborTotal + addonAllowance;
        }

        private static double CalcUniformReductionCashSettlement(double totalEstAmount, double percent)
        {
            // With total 1000 and percent 10, this gives 100 and a result of 900.
            double percentage = (totalEstAmount * percent) * 0.01;
            return SysMath.Round(totalEstAmount - percentage, 2);
        }

        private void Empty()
        {
            _cashSettlement = new BreakdownByIdDoubleVal();
        }

        private void ValidateProvince(string provinceCode, ICashSettlementRateDoc rateDoc)
        {
            // An empty code is always flagged as missing.
            if (provinceCode.Length == 0)
            {
                MissingProvinceCode = true;
                return;
            }

            // A code that is not a Canadian province or territory is flagged as missing.
            MissingProvinceCode = !State.IsStateInCountry(CountryType.Canada, provinceCode);

            if (!MissingProvinceCode)
            {
                // For these four codes, the flag is set only when all five rates are zero.
                if (provinceCode == "NL" || provinceCode == "NU" || provinceCode == "NT" || provinceCode == "YT")
                {
                    MissingProvinceCode = (SysMath.CompareDoubles(rateDoc.ExcludingSpecialtyTradesPercent, 0) == 0) &&
                                                (SysMath.CompareDoubles(rateDoc.UniformReductionPercent, 0) == 0) &&
                                                (SysMath.CompareDoubles(rateDoc.PlumbingRate, 0) == 0) &&
                                                (SysMath.CompareDoubles(rateDoc.ElectricalRate, 0) == 0) &&
                                                (SysMath.CompareDoubles(rateDoc.HVCRate, 0) == 0);
                }
            }
        }
    }
}
