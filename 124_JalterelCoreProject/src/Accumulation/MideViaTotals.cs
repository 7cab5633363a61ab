using System;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
  /// <summary>
  /// Provides the total cash settlement values per coverage, calculated from the project amounts
  /// and the cash settlement rates of the property's province.
  /// </summary>
  public class MideViaTotals
  {
    public MideViaTotals()
    {
      Empty();
    }

    public double CashSettlementTotal
    {
      get { return _cashSettlement.GetTotal(); }
    }

    public bool MissingProvinceCode { get; private set; }

    /// <summary>
    /// Rebuilds all totals from scratch on each call, so a repeat call never doubles amounts.
    /// </summary>
    public void Accumulate(ProjAmounts projAmts)
    {
      Empty();

      ICashSettlementRatesDoc rateCollection = projAmts.EstData.Estimate.Prm.CashSettlementRates;
      
      //if the collection is empty try to get it from the general data.
      if (rateCollection.Items.Count == 0)
      {
        // Falls back to the general data rates only when the estimate holds no rates at all.
        rateCollection = projAmts.EstData.GetGeneralDataProvider().GetMideViaRates();
      }

      //get the estimate province code
      string provinceCode = string.Empty;
      IAddressDoc address;
      // Without a property address the province code stays empty, which ValidateProvince reports
      // as missing.
      if (projAmts.EstData.Estimate.Contacts.Client.Addresses.Get("Property", out address))
      {
        provinceCode = address.State;
      }

      //get the rate if available
      ICashSettlementRateDoc rateDoc;
      if (!rateCollection.GetByProvinceCode(provinceCode, out rateDoc) || rateDoc == null)
      {
        // An unknown province still yields a rate item from the collection, so the calculation
        // below always has a rate document.
        rateDoc = rateCollection.CreateItem();
      }

      //Check the province code against the province list and the rate values.
      ValidateProvince(provinceCode, rateDoc);
      
      //determine the saving rate component ids. -- Plumbing, Electrical, HVC.
      int plmCmpID;
      int eleCmpID;
      int hvcCmpID;
      GetComponentIDs(projAmts, out plmCmpID, out eleCmpID, out hvcCmpID);

      //foreach coverage the cash settlement is the larger of the excluding specialty trades amount and the uniform reduction amount.
      foreach (var covID in projAmts.EstData.Estimate.GetCoverageIDsAndTypes().Keys)
      {
        // The coverage amount is rounded to cents before both reductions so both start from the
        // same figure.
        var rcvValueWithPFAndAddonsNoPwi = projAmts.ReportTots.GetRCVWithPFAndAddonsNoPwiByCov(covID);
        var coverageTotalRcv = SysMath.Round(rcvValueWithPFAndAddonsNoPwi, 2);

        //get the cash settlement total using the rate doc.
        var cashSettlement = CalcExcludingSubtradesCashSettlement(coverageTotalRcv, projAmts.ComponentList, covID, rateDoc, plmCmpID, eleCmpID, hvcCmpID);
        var cashSettlementReduction = CalcUniformReductionCashSettlement(coverageTotalRcv, rateDoc.UniformReductionPercent);
         
        // The larger of the two results is kept; e.g. 9,500 against 9,200 stores 9,500.
        _cashSettlement.Set(covID, System.Math.Max(cashSettlement, cashSettlementReduction));
      }
    }

    /// <summary>
    /// A zero ID is left where no component carries the tag; when several carry one tag, the last
    /// one found wins.
    /// </summary>
    private static void GetComponentIDs(ProjAmounts projAmts, out int plmCmpID, out int eleCmpID, out int hvcCmpID)
    {
      var cmps = projAmts.EstData.Estimate.EmbeddedPL.Components.ContractorLabComponents;
      plmCmpID = 0;
      eleCmpID = 0;
      hvcCmpID = 0;

      foreach (var cmp in cmps.Items)
      {
        if (ComponentTags.HasTag(cmp.Code, cmp.Tags, projAmts.EstData.Estimate.EmbeddedPL.NonEnglishBased, ComponentTag.LCMP_PLM))
        {
          plmCmpID = cmp.ID;
        }
        if (ComponentTags.HasTag(cmp.Code, cmp.Tags, projAmts.EstData.Estimate.EmbeddedPL.NonEnglishBased, ComponentTag.LCMP_ELE))
        {
          eleCmpID = cmp.ID;
        }
        if (ComponentTags.HasTag(cmp.Code, cmp.Tags, projAmts.EstData.Estimate.EmbeddedPL.NonEnglishBased, ComponentTag.LCMP_HVC))
        {
          hvcCmpID = cmp.ID;
        }
      }
    }

    /// <summary>
    /// The plumbing, electrical and HVC components are totalled with their rates applied; the estimate amount
    /// without those totals is reduced by the excluding specialty trades percentage.
    /// </summary>
    /// <param name="totalEstAmount"></param>
    /// <param name="cmpList"></param>
    /// <param name="covID"></param>
    /// <param name="rateDoc"></param>
    /// <param name="plmCmpID"> </param>
    /// <param name="eleCmpID"> </param>
    /// <param name="hvcCmpID"> </param>
    /// <returns></returns>
    private static double CalcExcludingSubtradesCashSettlement(double totalEstAmount, ComponentList cmpList, int covID
      , ICashSettlementRateDoc rateDoc, int plmCmpID, int eleCmpID, int hvcCmpID)
    {
      // A component absent from the list adds nothing to the amount that is excluded from the
      // reduction.
      double totalSavings = GetComponentLaborTotal(cmpList, plmCmpID, covID, rateDoc.PlumbingRate)
        + GetComponentLaborTotal(cmpList, eleCmpID, covID, rateDoc.ElectricalRate)
        + GetComponentLaborTotal(cmpList, hvcCmpID, covID, rateDoc.HVCRate);

      //Do not round the ExcludingSpecialtyTradesPercent double.
      double costDifference = (totalEstAmount - totalSavings) * rateDoc.ExcludingSpecialtyTradesPercent * .01;
      // Only the part of the amount outside the specialty trades is reduced; e.g. 10,000 with
      // 2,000 of trades at 10 percent reduces by 800 to 9,200.
      var excludingSpecialtyTradesEstAmount = SysMath.Round(totalEstAmount - costDifference, 2);

      return excludingSpecialtyTradesEstAmount;
    }

    /// <summary>
    /// Order of operations:
    /// extended price total x (% add’on * .01) = add’on percentage value
    /// Extended Price Total + add’on percentage value = reduced cost total
    /// </summary>
    /// <param name="cmpList"></param>
    /// <param name="cmpID"></param>
    /// <param name="covID"></param>
    /// <param name="addonsRate"> </param>
    /// <returns></returns>
    private static double GetComponentLaborTotal(ComponentList cmpList, int cmpID, int covID, double addonsRate)
    {
      ComponentInfo cmpInfo;
      if (!cmpList.TryGetValue(cmpID, out cmpInfo) || cmpInfo == null)
      {
        return 0;
      }

      // Rounded to cents before the rate is applied, so the add-on is figured on the rounded
      // amount.
      var extendedPriceTotal = SysMath.Round(cmpInfo.GetExtendedAmount(covID, true, false, false), 2);

      //Order of operations 1:
      //extended price total x (% add’on value) = add’on percentage value
      double addonsCostValue = addonsRate * .01 * extendedPriceTotal;   

      //Order of operations 2
      //Extended Price Total + add’on percentage value = reduced cost total
      var totalAmtWithAddons = extendedPriceTotal + addonsCostValue;

      // For example 1,000 at a 15 percent rate gives 1,150.
      return totalAmtWithAddons;
    }

    /// <summary>
    /// Reduce the amount by the uniform reduction percentage.
    /// </summary>
    /// <returns> </returns>
    private static double CalcUniformReductionCashSettlement(double totalEstAmount, double percent)
    {
      //Do not round the percentage double otherwise the calculation is not as accurate -- DO NOT ROUND
      double costDifference = totalEstAmount * percent * .01;
      // For example 10,000 at 5 percent gives 9,500; rounding happens only on the result.
      double uniformAmount = SysMath.Round(totalEstAmount - costDifference, 2);

      return uniformAmount;
    }

    private void Empty()
    {
      _cashSettlement = new BreakdownByIdDoubleVal();
    }

    /// <summary>
    /// Sets MissingProvinceCode when the code is empty, not a Canadian province, or a listed
    /// territory whose five rates are all zero.
    /// </summary>
    private void ValidateProvince(string provinceCode, ICashSettlementRateDoc rateDoc)
    {
      //An empty province code means the data is missing.
      if (provinceCode.Length == 0)
      {
        MissingProvinceCode = true;
        return;
      }


      //Compare the provinceCode to the Canadian provinces.
      MissingProvinceCode = !State.IsStateInCountry(CountryType.Canada, provinceCode);

      //NL,NU,NT,YT territories are allowed to have zero values for the percentages but NOT ALL.
      //At least one of the five (ExcludingSpecialtyTradesPercent, UniformReductionPercent, electric, plumbing, hvc) should contain a value.
      if(!MissingProvinceCode)
      {
        if (provinceCode == "NL" || provinceCode == "NU" || provinceCode == "NT" || provinceCode == "YT")
        {
          //If all the compared values are zero, the data is treated as missing.
          MissingProvinceCode = SysMath.CompareDoubles(rateDoc.ExcludingSpecialtyTradesPercent, 0) == 0 &&
                                SysMath.CompareDoubles(rateDoc.UniformReductionPercent, 0) == 0 &&
                                SysMath.CompareDoubles(rateDoc.PlumbingRate, 0) == 0 &&
                                SysMath.CompareDoubles(rateDoc.ElectricalRate, 0) == 0 &&
                                SysMath.CompareDoubles(rateDoc.HVCRate, 0) == 0;
        }
      }
    }

    public double GetCashSettlementByCov(int covID)
    {
      return _cashSettlement.GetAmountByID(covID);
    }

    private BreakdownByIdDoubleVal _cashSettlement;
  }
}
