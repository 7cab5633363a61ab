/*
 * Copies a reinspection record onto another and computes a recommended claim from the contractor
 * invoice. Most reviewed items come as a value plus an Expl text, copied together so each answer
 * keeps its explanation.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class ReinspectionPlusDocExtensions
    {
        public static void CopyTo(this IReinspectionPlusDoc source, IReinspectionPlusDoc dest)
        {
            // Contractor and repair-status fields come first, then paired checks on scope,
            // necessity, room dimensions, material quality, prices and insured satisfaction.
            dest.ContractorName = source.ContractorName;
            dest.WhoSelectedContractor = source.WhoSelectedContractor;
            dest.RepairsCompleted = source.RepairsCompleted;
            dest.RepairsCompletedExpl = source.RepairsCompletedExpl;
            dest.InsuredRepairs = source.InsuredRepairs;
            dest.InsuredRepairsExpl = source.InsuredRepairsExpl;
            dest.PercentCompleted = source.PercentCompleted;
            dest.PercentCompletedExpl = source.PercentCompletedExpl;
            dest.ScopeRepairs = source.ScopeRepairs;
            dest.ScopeRepairsExpl = source.ScopeRepairsExpl;
            dest.RepairsNecessary = source.RepairsNecessary;
            dest.RepairsNecessaryExpl = source.RepairsNecessaryExpl;
            dest.RoomDimensions = source.RoomDimensions;
            dest.RoomDimensionsExpl = source.RoomDimensionsExpl;
            dest.MaterialQuality = source.MaterialQuality;
            dest.MaterialQualityExpl = source.MaterialQualityExpl;
            dest.ProperPrices = source.ProperPrices;
            dest.ProperPricesExpl = source.ProperPricesExpl;
            dest.InsuredSatisfaction = source.InsuredSatisfaction;
            dest.InsuredSatisfactionExpl = source.InsuredSatisfactionExpl;
            dest.SalvageSubrogation = source.SalvageSubrogation;
            dest.ValueAtRisk = source.ValueAtRisk;
            dest.CalculationAccurate = source.CalculationAccurate;
            dest.CalculationAccurateExpl = source.CalculationAccurateExpl;
            // Enclosure flags record what accompanied the reinspection, and the amount fields that
            // follow feed GetRecommendedClaim.
            dest.EnclosedPhotos = source.EnclosedPhotos;
            dest.EnclosedContSupplements = source.EnclosedContSupplements;
            dest.EnclosedServiceInvoice = source.EnclosedServiceInvoice;
            dest.EnclosedValuation = source.EnclosedValuation;
            dest.ContractorsInvoiceTotal = source.ContractorsInvoiceTotal;
            dest.PropertyDamaged = source.PropertyDamaged;
            dest.InvoiceAdjustments = source.InvoiceAdjustments;
            dest.InspectionCompleted = source.InspectionCompleted;
            dest.Deductible = source.Deductible;
        }

        /// <summary>
        /// Subtracts the damaged-property amount and the invoice adjustments from the invoice total
        /// with no floor: 10000, 1500 and 500 give 8000, and deductions above the total give a
        /// negative result. Deductible is not used here.
        /// </summary>
        public static double GetRecommendedClaim(this IReinspectionPlusDoc self)
        {
            return self.ContractorsInvoiceTotal - self.PropertyDamaged - self.InvoiceAdjustments;
        }
    }
}
