/*
 * Copies one project parameter doc onto another in full. Nested documents, such as the company
 * header, taxes, add-ons, permits and fees and the PL fees, are copied with their own CopyTo into
 * the objects the destination already holds, so those objects must be non-null. Everything else is
 * assigned property by property: the pricing, depreciation, overhead and profit, salvage, vendor
 * e-mail and tag settings. The two price list cultures are set through setter methods instead.
 */
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.SystemDoc;
using Jalterel.Core.Pricelist.Extensions;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PrmDocExtensions
    {
        /// <summary>
        /// Public string constants naming PCA types.
        /// </summary>
        public const string PCA_TYPE_FRAUD_LANGUAGE = "Fraud Language";
        public const string PCA_TYPE_SDCP = "SDCP";
        public const string PCA_TYPE_POLICY_TYPE = "Policy Type";
        
        public static void CopyTo(this IPrmDoc source, IPrmDoc dest)
        {
            // Each nested doc is passed to its own CopyTo with the destination's existing sub-doc
            // as target; the references the destination holds are not replaced here.
            source.CompanyHeader.CopyTo(dest.CompanyHeader);
            source.OldPCA.CopyTo(dest.OldPCA);

            dest.PolicyType = source.PolicyType;
            source.SalesTaxes.CopyTo(dest.SalesTaxes);
            source.CategoryAddons.CopyTo(dest.CategoryAddons);
            source.EBRCBValues.CopyTo(dest.EBRCBValues);
            source.PermitsAndFees.CopyTo(dest.PermitsAndFees);
            source.ComponentsMax.CopyTo(dest.ComponentsMax);
            source.CashSettlementRates.CopyTo(dest.CashSettlementRates);

            dest.DefaultRepairedBy = source.DefaultRepairedBy;
            dest.DefaultRecoverable = source.DefaultRecoverable;
            dest.DefaultDepreciateByValue = source.DefaultDepreciateByValue;
            dest.MaxDepPercent = source.MaxDepPercent;
            dest.IgnoreItemDeprUnder = source.IgnoreItemDeprUnder;
            dest.LaborEfficienciesTypeValue = source.LaborEfficienciesTypeValue;
            dest.LaborCostModel = source.LaborCostModel;
            dest.ApplyLaborMinimums = source.ApplyLaborMinimums;
            dest.SubrogationNeededValue = source.SubrogationNeededValue;
            dest.PriceList = source.PriceList;
            // PriceList is assigned first. The culture is then set through SetPriceListCulture
            // with the source's culture, the true flag and PriceListCopy, not by assigning a
            // culture property.
            dest.SetPriceListCulture(source.PriceListCulture, true, source.PriceListCopy);
            dest.PlLaborCostModel = source.PlLaborCostModel;
            dest.Jurisdiction = source.Jurisdiction;
            dest.NoJurisdiction = source.NoJurisdiction;
            dest.UsingTaxableDefaultsPricelist = source.UsingTaxableDefaultsPricelist;
            dest.PLStamp = source.PLStamp;
            dest.ZipCodeMatchedJurisFilter = source.ZipCodeMatchedJurisFilter;
            dest.ZipCodeMatchedJurisPL = source.ZipCodeMatchedJurisPL;
            dest.ZipCodeMatchedJurisZipCode = source.ZipCodeMatchedJurisZipCode;
            dest.CheckPointPriceList = source.CheckPointPriceList;
            // The checkpoint price list follows the same two-step order as the main price list:
            // assign the list, then call its culture setter.
            dest.SetCheckPointPriceListCulture(source.CheckPointPriceListCulture, true, source.CheckPointPriceListCopy);



            dest.PLFilterSelection = source.PLFilterSelection;
            dest.DefaultActivity = source.DefaultActivity;
            dest.OpeningStatement = source.OpeningStatement;
            dest.ClosingStatement = source.ClosingStatement;
            dest.VendorEmailTo = source.VendorEmailTo;
            dest.VendorEmailFrom = source.VendorEmailFrom;
            dest.VendorEmailSubject = source.VendorEmailSubject;
            dest.VendorEmailMessage = source.VendorEmailMessage;
            dest.OrderOnline = source.OrderOnline;
            dest.OrderOnlineURL = source.OrderOnlineURL;
            dest.Overhead = source.Overhead;
            dest.Profit = source.Profit;
            dest.CumulativeOP = source.CumulativeOP;
            dest.LastNoOPAction = source.LastNoOPAction;
            dest.ShowOPAsPwiOnReports = source.ShowOPAsPwiOnReports;
            dest.OldPermitAmount = source.OldPermitAmount;
            dest.SalvageOption = source.SalvageOption;
            dest.SalvageRetention = source.SalvageRetention;
            dest.SalvageCoverageID = source.SalvageCoverageID;
            dest.PriceListModified = source.PriceListModified;
            // SalesTaxModifiedByUser and SalesTaxModified are separate flags and both are copied,
            // so the destination keeps the source's record of tax changes.
            dest.SalesTaxModifiedByUser = source.SalesTaxModifiedByUser;
            dest.SalesTaxModified = source.SalesTaxModified;
            dest.OldFees = source.OldFees;
            dest.FeesNote = source.FeesNote;
            dest.Margin = source.Margin;
            dest.Markup = source.Markup;
            dest.IsMargin = source.IsMargin;
            dest.IsPostAddon = source.IsPostAddon;
            // The depreciation switches, the old materials-only flag included, are copied as they
            // are; no flag is derived from another here.
            dest.IsDepreciateMaterial = source.IsDepreciateMaterial;
            dest.IsDepreciateNonMaterial = source.IsDepreciateNonMaterial;
            dest.IsDepreciateRemoval = source.IsDepreciateRemoval;
            dest.IsDepreciateAddOns = source.IsDepreciateAddOns;
            dest.IsDepreciateTaxes = source.IsDepreciateTaxes;
            dest.IsDepreciateMaterialsOnlyOldFlag = source.IsDepreciateMaterialsOnlyOldFlag;
            dest.DefaultBSCChoice = source.DefaultBSCChoice;
            dest.MILDate = source.MILDate;
            dest.SoftEditErrors = source.SoftEditErrors;
            dest.SoftEditComment = source.SoftEditComment;
            dest.BurdenTaxesAccum = source.BurdenTaxesAccum;
            dest.IncludeAdvancePayments = source.IncludeAdvancePayments;
            dest.AskReprice = source.AskReprice;

            // Tags is assigned directly rather than through a nested CopyTo.
            dest.Tags = source.Tags;
            dest.TagsOffForEstimate = source.TagsOffForEstimate;
            dest.TagsEdited = source.TagsEdited;
            dest.ApportionSoftCosts = source.ApportionSoftCosts;
            dest.DefaultJobTaxType = source.DefaultJobTaxType;
            dest.IsCustomTaxes = source.IsCustomTaxes;
            dest.HideCleaningItems = source.HideCleaningItems;
            dest.GrossLivingArea = source.GrossLivingArea;
            dest.BscPageVisited = source.BscPageVisited;
            dest.LaborMinimumsPageVisited = source.LaborMinimumsPageVisited;

            // PL fees are copied last, through their own CopyTo into the destination's existing
            // PLFees.
            source.PLFees.CopyTo(dest.PLFees);
        }
    }
}
