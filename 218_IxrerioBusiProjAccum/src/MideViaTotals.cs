/*
 * Computes a cash settlement amount for each coverage ID from project amounts. Accumulate takes
 * the project's rates, or the profile's when the project has none, picks the rate for the property
 * address's province and records whether that province is missing. For each coverage it stores the
 * larger of two results: the estimate less a percentage of its non-subtrade part, and the estimate
 * less a uniform percentage. CashSettlementTotal and GetCashSettlementByCov read those stored
 * values.
 */
using System;
using System.Linq;
using Core.Data;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.ProjAccum
{
    public class MideViaTotals
    {
        /// <summary>
        /// Replaced by Empty at the start of each Accumulate, so results never carry over from an
        /// earlier call.
        /// </summary>
        private BreakdownByIdDoubleVal _cashSettlement;

        /// <summary>
        /// instantiate with a cash settlement totals of 0
        /// </summary>
        public MideViaTotals()
        {
            Empty();
        }

        /// <summary>
        /// Gets the cash settlement
        /// </summary>
        public double CashSettlementTotal
        {
            get { return _cashSettlement.GetTotal(); }
        }

        /// <summary>
        /// Set by ValidateProvince during each Accumulate; false until the first call.
        /// </summary>
        public bool MissingProvinceCode { get; private set; }

        /// <summary>
        /// Post condition: CashSettlementTotal contains the correct value calculated from the <paramref name="projAmts"/>
        /// </summary>
        /// <param name="projAmts"></param>
        public void Accumulate([NotNull] ProjAmounts projAmts)
        {
            Empty();
            CashSettlementRatesDoc cashRates = projAmts.EstData.Prm.CashSettlementRates;
            if (cashRates.Count == 0)
            {
                // project has no cash settlements rates - get them from the profile.
                cashRates = projAmts.EstData.Xm8State.ProfileProjDefaults.MideViaRates;
            }

            // Stays empty when the client has no "Property" address, which ValidateProvince then
            // flags as missing.
            string provinceCode = string.Empty;

            AddressDoc propertyAddressDoc;
            if (projAmts.EstData.Client.Addresses.Get("Property", out propertyAddressDoc))
            {
                provinceCode = propertyAddressDoc.State;
            }

            CashSettlementRateDoc cashRateDoc;
            // A failed lookup and a null result both fall back to a new CashSettlementRateDoc, so
            // the calculations below always have a rate document to read.
            if (!cashRates.GetByProvinceCode(provinceCode, out cashRateDoc) || cashRateDoc == null)
            {
                cashRateDoc = new CashSettlementRateDoc(); // if we cant get any rates, we wont find a CSR so create an empty one
            }

            ValidateProvince(provinceCode, cashRateDoc);

            int plmCmpID, eleCmpID, hvcCmpID;
            // A code with no matching component gives ID 0, and GetComponentLaborTotal adds
            // nothing for it unless the component list holds an entry under 0.
            GetComponentIDs(projAmts, out plmCmpID, out eleCmpID, out hvcCmpID);

            var coverages = projAmts.EstData.GetCoverageIDsAndTypes().Keys;
            foreach (int covID in coverages)
            {
                // Rounded to cents so both formulas start from the same figure.
                double totalEstAmount = SysMath.Round(projAmts.ReportTots.GetRCVWithPFAndAddonsNoPwiByCov(covID), 2);
                double exSubTrAmount = CalcExcludingSubtradesCashSettlement(totalEstAmount, projAmts.ComponentList, covID, cashRateDoc,
                                                                            plmCmpID, eleCmpID, hvcCmpID);
                double uniformReductionAmount = CalcUniformReductionCashSettlement(totalEstAmount, cashRateDoc.UniformReductionPercent);
                
                // Keeping the larger result means the smaller deduction applies. Example: an
                // estimate of 1000 with subtrade labor plus add-ons of 200 and an
                // excluding-specialty rate of 10% gives 1000 - 80 = 920. A uniform rate of 5%
                // gives 950, so 950 is stored.
                _cashSettlement.Set(covID, Math.Max(exSubTrAmount, uniformReductionAmount));
            }
        }

        private static void GetComponentIDs([NotNull] ProjAmounts projAmts, out int plmCmpID, out int eleCmpID, out int hvcCmpID)
        {
            ContractorLabComponentsDoc c = projAmts.EstData.Components.ContractorLabComponents;
            plmCmpID = GetComponentID(c, "PLM");
            eleCmpID = GetComponentID(c, "ELE");
            hvcCmpID = GetComponentID(c, "HVC");
        }

        private static int GetComponentID([NotNull] ContractorLabComponentsDoc labCmps, string cmpCode)
        {
            ComponentDoc c;
            return labCmps.GetFirstFromCode(cmpCode, out c) ? c.ID : 0;
        }

        private static double CalcExcludingSubtradesCashSettlement(double totalEstAmount, [NotNull] ComponentList cmpList, int covID,
                                                                   [NotNull] CashSettlementRateDoc rateDoc, int plmCmpID, int eleCmpID, int hvcCmpID)
        {
            // Plumbing, electrical and HVC labor, each grossed up by its add-on rate, is taken out
            // before the percentage is applied, so that part of the estimate is not reduced.
            double subTradesTotal = GetComponentLaborTotal(cmpList, plmCmpID, covID, rateDoc.PlumbingRate);
            subTradesTotal += GetComponentLaborTotal(cmpList, eleCmpID, covID, rateDoc.ElectricalRate);
            subTradesTotal += GetComponentLaborTotal(cmpList, hvcCmpID, covID, rateDoc.HVCRate);

            double estTotalExcludingSubTrades = totalEstAmount - subTradesTotal;
            double ingDeductionAmount = estTotalExcludingSubTrades * rateDoc.ExcludingSpecialtyTradesPercent * 0.01;
            return SysMath.Round(totalEstAmount - ingDeductionAmount, 2);
        }

        private static double GetComponentLaborTotal([NotNull] ComponentList cmpList, int cmpID, int covID, double addonsRate)
        {
            ComponentInfo plmCmp;
            if (!cmpList.TryGetValue(cmpID, out plmCmp) || plmCmp == null)
            {
                return 0;
            }

            // addonsRate is a whole percent: a rate of 15 on rounded labor of 200 adds 30 and
            // returns 230.
            double componentLaborTotal = SysMath.Round(plmCmp.GetExtendedAmount(covID, true, false, false), 2);
            double addonsTotal = addonsRate * 0.01 * componentLaborTotal;
            return componentLaborTotal + addonsTotal;
        }

        private static double CalcUniformReductionCashSettlement(double totalEstAmount, double percent)
        {
            // percent is a whole percent: 1000 at 5 deducts 50 and returns 950.
            double deductionAmount = totalEstAmount * percent * 0.01;
            return SysMath.Round(totalEstAmount - deductionAmount, 2);
        }

        /// <summary>
        /// Empties all data stored and sets CashSettlementTotal to 0
        /// </summary>
        private void Empty()
        {
            _cashSettlement = new BreakdownByIdDoubleVal();
        }

        /// <summary>
        /// The province is missing when it is empty or not a Canadian province; for NL, NU, NT or YT it is missing when all rates are zero
        /// </summary>
        private void ValidateProvince([NotNull] string provinceCode, [NotNull] CashSettlementRateDoc rateDoc)
        {
            // An empty code is flagged without any country check.
            if (provinceCode.Length == 0)
            {
                MissingProvinceCode = true;
                return;
            }

            MissingProvinceCode = !State.IsStateInCountry(CountryType.CANADA, provinceCode);
            // Any code that State.IsStateInCountry does not place in Canada is flagged. For NL,
            // NU, NT and YT, a recognised code is also flagged when every rate compares equal to
            // zero.
            if (!MissingProvinceCode && (provinceCode == "NL" || provinceCode == "NU"
                                         || provinceCode == "NT" || provinceCode == "YT"))
            {
                // for these provinces and territories, all rates being 0 means no rates were set
                MissingProvinceCode = SysMath.CompareDoubles(rateDoc.ExcludingSpecialtyTradesPercent, 0) == 0
                                      && SysMath.CompareDoubles(rateDoc.UniformReductionPercent, 0) == 0
                                      && SysMath.CompareDoubles(rateDoc.PlumbingRate, 0) == 0
                                      && SysMath.CompareDoubles(rateDoc.ElectricalRate, 0) == 0
                                      && SysMath.CompareDoubles(rateDoc.HVCRate, 0) == 0;
            }
        }

        public double GetCashSettlementByCov(int covID)
        {
            // Reads the value stored for this coverage by the last Accumulate.
            return _cashSettlement.GetAmountByID(covID);
        }
    }
}
