/*
 * Copies a service-fee document and computes two subtotals from it. Add-on charges are quantity
 * times price over nine charge lines. Admin fees are flat prices counted only when their switch is
 * on. ExtraMileage and the Edited values are copied but are read by neither subtotal.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.ProjDoc;

    public static class ServiceFeesDocExtensions
    {
        /// <summary>
        /// Any IServiceFeesDoc property not assigned here keeps dest's previous value after the
        /// copy.
        /// </summary>
        public static void CopyTo(this IServiceFeesDoc source, IServiceFeesDoc dest)
        {
            dest.InteriorDamageQty = source.InteriorDamageQty;
            dest.InteriorDamagePrice = source.InteriorDamagePrice;
            dest.InteriorDamageEdited = source.InteriorDamageEdited;
            dest.MultipleStoryChargeQty = source.MultipleStoryChargeQty;
            dest.MultipleStoryChargePrice = source.MultipleStoryChargePrice;
            dest.MultipleStoryChargePriceEdited = source.MultipleStoryChargePriceEdited;
            dest.AddlMultipleStoryChargeQty = source.AddlMultipleStoryChargeQty;
            dest.AddlMultipleStoryChargePrice = source.AddlMultipleStoryChargePrice;
            dest.AddlMultipleStoryChargePriceEdited = source.AddlMultipleStoryChargePriceEdited;
            dest.SteepChargeQty = source.SteepChargeQty;
            dest.SteepChargePrice = source.SteepChargePrice;
            dest.SteepChargePriceEdited = source.SteepChargePriceEdited;
            dest.AddlSteepChargeQty = source.AddlSteepChargeQty;
            dest.AddlSteepChargePrice = source.AddlSteepChargePrice;
            dest.AddlSteepChargePriceEdited = source.AddlSteepChargePriceEdited;
            dest.ResOutBldgInspectionQty = source.ResOutBldgInspectionQty;
            dest.ResOutBldgInspectionPrice = source.ResOutBldgInspectionPrice;
            dest.ResOutBldgInspectionPriceEdited = source.ResOutBldgInspectionPriceEdited;
            dest.FarmOutBldgInspectionQty = source.FarmOutBldgInspectionQty;
            dest.FarmOutBldgInspectionPrice = source.FarmOutBldgInspectionPrice;
            dest.FarmOutBldgInspectionPriceEdited = source.FarmOutBldgInspectionPriceEdited;
            dest.WoodRoofInspectionQty = source.WoodRoofInspectionQty;
            dest.WoodRoofInspectionPrice = source.WoodRoofInspectionPrice;
            dest.WoodRoofInspectionPriceEdited = source.WoodRoofInspectionPriceEdited;
            dest.MultFarmsteadLocationQty = source.MultFarmsteadLocationQty;
            dest.MultFarmsteadLocationPrice = source.MultFarmsteadLocationPrice;
            dest.MultFarmsteadLocationPriceEdited = source.MultFarmsteadLocationPriceEdited;
            dest.ExtraMileageQty = source.ExtraMileageQty;
            dest.ExtraMileagePrice = source.ExtraMileagePrice;
            dest.ExtraMileagePriceEdited = source.ExtraMileagePriceEdited;
            dest.SiteManagedAdminFee = source.SiteManagedAdminFee;
            dest.SiteManagedAdminFeePrice = source.SiteManagedAdminFeePrice;
            dest.SiteManagedAdminFeePriceEdited = source.SiteManagedAdminFeePriceEdited;
            dest.RemoteManagedAdminFee = source.RemoteManagedAdminFee;
            dest.RemoteManagedAdminFeePrice = source.RemoteManagedAdminFeePrice;
            dest.RemoteManagedAdminFeePriceEdited = source.RemoteManagedAdminFeePriceEdited;
            dest.JalterelUploadFee = source.JalterelUploadFee;
            dest.JalterelUploadFeePrice = source.JalterelUploadFeePrice;
            dest.JalterelUploadFeePriceEdited = source.JalterelUploadFeePriceEdited;
            dest.DenialLetterFee = source.DenialLetterFee;
            dest.DenialLetterFeePrice = source.DenialLetterFeePrice;
            dest.DenialLetterFeePriceEdited = source.DenialLetterFeePriceEdited;
            // MiscFee has no quantity or Edited value, and it pairs with MiscPrice rather than a
            // MiscFeePrice.
            dest.MiscFee = source.MiscFee;
            dest.MiscPrice = source.MiscPrice;
        }

        /// <summary>
        /// Sums quantity times price for each add-on line. Example: two multiple-story charges at
        /// 50 plus one steep charge at 75, with all else zero, gives 175.
        /// </summary>
        public static double GetAddonsSubtotal(this IServiceFeesDoc self)
        {
            double subtotalRevenue = 0;

            // A zero quantity drops a line whatever its price, so a price entered with no quantity
            // adds nothing.
            subtotalRevenue += self.InteriorDamageQty * self.InteriorDamagePrice;
            subtotalRevenue += self.MultipleStoryChargeQty * self.MultipleStoryChargePrice;
            subtotalRevenue += self.AddlMultipleStoryChargeQty * self.AddlMultipleStoryChargePrice;
            subtotalRevenue += self.SteepChargeQty * self.SteepChargePrice;
            subtotalRevenue += self.AddlSteepChargeQty * self.AddlSteepChargePrice;
            subtotalRevenue += self.ResOutBldgInspectionQty * self.ResOutBldgInspectionPrice;
            subtotalRevenue += self.FarmOutBldgInspectionQty * self.FarmOutBldgInspectionPrice;
            subtotalRevenue += self.WoodRoofInspectionQty * self.WoodRoofInspectionPrice;
            subtotalRevenue += self.MultFarmsteadLocationQty * self.MultFarmsteadLocationPrice;

            return subtotalRevenue;
        }

        /// <summary>
        /// Each switched-on admin fee adds its price once, with no quantity; a switched-off fee
        /// adds nothing even if it has a price.
        /// </summary>
        public static double GetAdminFeesSubtotal(this IServiceFeesDoc self)
        {
            double adminFeesSubtotalRevenue = 0;
            // Site and remote admin fees exclude each other here: with both on, only
            // SiteManagedAdminFeePrice counts. Example: site 100, remote 80, both on, and upload
            // 25 on gives 125.
            if (self.SiteManagedAdminFee)
                adminFeesSubtotalRevenue += self.SiteManagedAdminFeePrice;
            else if (self.RemoteManagedAdminFee)
                adminFeesSubtotalRevenue += self.RemoteManagedAdminFeePrice;
            // The upload, denial letter and misc fees are added independently of the admin-fee
            // choice and of each other.
            if (self.JalterelUploadFee)
                adminFeesSubtotalRevenue += self.JalterelUploadFeePrice;
            if (self.DenialLetterFee)
                adminFeesSubtotalRevenue += self.DenialLetterFeePrice;
            if (self.MiscFee)
                adminFeesSubtotalRevenue += self.MiscPrice;

            // With every switch off the result is 0, whatever prices are stored.
            return adminFeesSubtotalRevenue;
        }
    }
}
