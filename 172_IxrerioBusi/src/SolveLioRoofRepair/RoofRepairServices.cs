/*
 * Computes repair-versus-replace figures for a fixed set of roofing selections by pricing related
 * items from a price list. GetRoofRepairParams runs one of three calculators per selection. Each
 * calculator gets unit prices from a GetPrice closure, derives sibling selection codes with the
 * regex helpers, and combines the prices into a truncated integer wrapped by the curried
 * RoofRepairParams.Create. A calculator whose prices are not all found yields a failed Result,
 * which is filtered out, so the array holds only fully priced selections.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Pricelist;
using Ixrerio.Busi.EDPL;
using ErrorStatus = Ixrerio.Busi.Transfer.ErrorStatus;
using ItemFlags = Ixrerio.Busi.Transfer.ItemFlags;

namespace Ixrerio.Busi.SolveLioRoofRepair
{
    public static class RoofRepairServices
    {
        public static DisplayType GetDisplay(EDPL.EDPL edpl)
        {
            if (edpl.PL == null)
            {
                return DisplayType.ChoosePriceList;
            }

            return DisplayType.RepairVsReplaceData;
        }

        public static RoofRepairParams[] GetRoofRepairParams(this PriceList pl, LaborEfficienciesType laborEfficiencyType, ITranslator translator)
        {
            Func<string, Result<RoofRepairParams>> getParamsFor = roofingSel  => GetShingleParams(pl, roofingSel, laborEfficiencyType, translator);
            Func<Result<RoofRepairParams>> getParamsFor500SLSMinus = () => Get500SLSMinusParams(pl, laborEfficiencyType, translator);
            Func<string, Result<RoofRepairParams>> getParamsForMetalOrClayTile = roofingSel => GetResilientParams(pl, roofingSel, laborEfficiencyType, translator);

            // Thirty selections are evaluated eagerly and their order is kept after failures are
            // dropped. 500SLS- has its own calculator because it prices two acts of a derived
            // selection.
            var paramCollection = new[]
            {
                getParamsFor("220S"),
                getParamsFor("240S"),
                getParamsFor("300S"),
                getParamsFor("400S"),
                getParamsFor("400IS"),
                getParamsFor("500S-"),
                getParamsFor("500IS"),
                getParamsFor("500S"),
                getParamsFor500SLSMinus(),
                getParamsFor("500SLS"),
                getParamsFor("500SLS+"),
                getParamsFor("500SHS"),
                getParamsFor("500SHS+"),
                getParamsForMetalOrClayTile("CSFSH"),
                getParamsForMetalOrClayTile("CSFSL"),
                getParamsForMetalOrClayTile("CSH"),
                getParamsForMetalOrClayTile("CSL"),
                getParamsForMetalOrClayTile("SLATE"),
                getParamsForMetalOrClayTile("SLATE+"),
                getParamsForMetalOrClayTile("SLATE++"),
                getParamsForMetalOrClayTile("TIL-"),
                getParamsForMetalOrClayTile("TIL"),
                getParamsForMetalOrClayTile("TIL+"),
                getParamsForMetalOrClayTile("TIL++"),
                getParamsForMetalOrClayTile("WSTP"),
                getParamsForMetalOrClayTile("WSTPR"),
                getParamsForMetalOrClayTile("WSHK"),
                getParamsForMetalOrClayTile("WSHK+"),
                getParamsForMetalOrClayTile("WSHKR"),
                getParamsForMetalOrClayTile("WSHKR+"),
            }.GetSuccessValues().ToArray();        // get rid of failures

            return paramCollection;
        }

        #region Specific Roofing Options

        private static Result<RoofRepairParams> GetShingleParams(PriceList pl, string roofingSel, LaborEfficienciesType laborEfficiencyType, ITranslator translator)
        {
            // Example for 220S: the prices of 220S and 220E are both fetched with act &; with 300
            // and 2 the value is 300 * 0.5 / 2 = 75.
            var getPrice = GetPrice(pl, laborEfficiencyType, translator);
            var removeAndReplacePricePerShingle = getPrice(roofingSel, @"&");
            const string laminate = "RFG";

            var replaceWithout = Replace_Last_S_With_E(roofingSel);
            var replaceWith = getPrice(replaceWithout, @"&");
            var replavePricesSucceed = removeAndReplacePricePerShingle.IsSuccess && replaceWith.IsSuccess;

            if (!replavePricesSucceed)
            {
                return Result<RoofRepairParams>.Fail("failed to get a price from the price list");
            }

            // GetShingleValue halves its first argument and divides by the second, so the
            // selection's own price is the numerator.
            var value = GetShingleValue(removeAndReplacePricePerShingle.Value, replaceWith.Value);

            // Map passes the computed value to the function returned by the three-argument Create,
            // giving cat RFG, this selection and act &.
            return value.Map(RoofRepairParams.Create(laminate, roofingSel, @"&"));
        }

        private static int GetShingleValue(double replacePrice, double removeAndReplacePricePerShingle)
        {
            // The cast truncates toward zero, so 75.9 becomes 75. A zero divisor gives infinity or
            // NaN, and the checked cast then throws OverflowException instead of returning a
            // failed Result.
            return checked((int)(replacePrice * .5 / removeAndReplacePricePerShingle));
        }

        private static Result<RoofRepairParams> Get500SLSMinusParams(PriceList pl, LaborEfficienciesType laborEfficiencyType, ITranslator translator)
        {
            var getPrice = GetPrice(pl, laborEfficiencyType, translator);
            var price = getPrice("500SLS-", @"&");

            const string laminate = @"RFG";

            // 500SLS- becomes 500SLE-, and its prices for acts - and + are summed as the divisor,
            // for example 120 * 0.5 / (10 + 20) = 2.
            var withoutS = Replace_Last_S_With_E("500SLS-");
            var withMinus = getPrice(withoutS, @"-");
            var withPlus = getPrice(withoutS, @"+");

            var saccharinePricesSucceed = price.IsSuccess && withMinus.IsSuccess && withPlus.IsSuccess;
            if (!saccharinePricesSucceed)
            {
                return Result<RoofRepairParams>.Fail("failed to get a price from the price list");
            }

            var value = checked((int)(price.Value * .5 / (withMinus.Value + withPlus.Value)));

            return value.Map(RoofRepairParams.Create(laminate, "500SLS-", @"&"));
        }

        private static Result<RoofRepairParams> GetResilientParams(PriceList pl, string roofingSel, LaborEfficienciesType laborEfficiencyType, ITranslator translator)
        {
            var getPrice = GetPrice(pl, laborEfficiencyType, translator);
            var removeAndReplaceEach = getPrice(roofingSel, @"-");
            var replaceAndReplaceEach = getPrice(roofingSel, @"+");

            // SLATE+ becomes SL+ and then SLE+, TIL++ becomes TILE++, and WSTP becomes WSTPE; the
            // derived selection is priced with act &.
            var perShingle = Remove_The_ATE(roofingSel).Add_An_E();
            var removeAndReplaceShingle = perShingle.Map(perShingleSel => getPrice(perShingleSel, @"&"));

            var resilientPricesSucceed = removeAndReplaceEach.IsSuccess && replaceAndReplaceEach.IsSuccess && removeAndReplaceShingle.IsSuccess;
            if (!resilientPricesSucceed)
            {
                return Result<RoofRepairParams>.Fail("failed to get a price from the price list");
            }

            var value = GetResilientValue(removeAndReplaceEach.Value, replaceAndReplaceEach.Value, removeAndReplaceShingle.Value);

            return value.Map(RoofRepairParams.Create(@"RFG", roofingSel, @"+"));
        }

        private static int GetResilientValue(double removePrice, double replacePrice, double removeAndReplaceEachPrice)
        {
            var sum = removePrice + replacePrice;
            // Example: 40 plus 60 gives 100, times 0.8 is 80, and divided by a per-shingle price
            // of 4 gives 20; the checked cast behaves as in GetShingleValue.
            var result = sum * .8 / removeAndReplaceEachPrice;

            return checked((int)result);
        }

        #endregion

        #region Arg Passing

        private static Result<double> GetPrice(PriceList pl, LaborEfficienciesType laborEfficiencyType, string roofingSel, string act, ITranslator translator)
        {
            // A fresh TransferItemDoc is built for every lookup, so no item state carries between
            // calls.
            var item = TransferItemDoc.Create();

            const string laminate = @"RFG";
            // The category is fixed to RFG, and the labor efficiency value is converted into the
            // data layer's enum type.
            var code = item.GetFromPriceList(pl, laminate, roofingSel, act, ItemFlags.PLItem, (Ixrerio.Data.LaborEfficienciesType)laborEfficiencyType);

            // Any status other than Success becomes a failed Result, which each calculator checks
            // before dividing.
            return code == ErrorStatus.Success 
                ? Result<double>.OK(item.GetUnitPrice(act, 2)) 
                : Result<double>.Fail("could not find item in price list");
        }

        private static Func<string, string, Result<double>> GetPrice(PriceList pl, LaborEfficienciesType laborEfficiencyType, ITranslator translator)
        {
            return (roofingSel, act) => GetPrice(pl, laborEfficiencyType, roofingSel, act, translator);
        }

        #endregion

        #region Regex

        private static string Replace_Last_S_With_E(this string someString)
        {
            // The lookahead allows no later S, so only the last S changes: 400IS becomes 400IE,
            // and a string without S is returned unchanged.
            var r = new Regex("S(?=[^S]*$)");

            return r.Replace(someString, "E");
        }

        private static string Remove_The_ATE(this string someString)
        {
            // Removes every ATE occurrence, so SLATE++ becomes SL++.
            var r = new Regex("ATE");

            return r.Replace(someString, "");
        }

        private static string Add_An_E(this string someString)
        {
            // Matches the empty position after the last word character when only non-word
            // characters follow, so E goes before any trailing symbols: CSL becomes CSLE and TIL-
            // becomes TILE-.
            var r = new Regex(@"(?<=\w)(?=[^\w]*$)");

            return r.Replace(someString, "E");
        }

        #endregion
    }
}
