/*
 * Holds per-project service fees. Most fees come as a triple: an int quantity or a bool switch, a
 * double price, and a flag marking the price as edited. Only the misc fee lacks the edited flag.
 * The interface declares no total and no link between a quantity and its price.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IServiceFeesDoc
    {
        /// <summary>
        /// The counted fees from here to ExtraMileage each use an int quantity, so fractional
        /// amounts cannot be stored.
        /// </summary>
        int InteriorDamageQty { get; set; }
        double InteriorDamagePrice { get; set; }
        bool InteriorDamageEdited { get; set; }
        int MultipleStoryChargeQty { get; set; }
        double MultipleStoryChargePrice { get; set; }
        bool MultipleStoryChargePriceEdited { get; set; }
        int AddlMultipleStoryChargeQty { get; set; }
        double AddlMultipleStoryChargePrice { get; set; }
        bool AddlMultipleStoryChargePriceEdited { get; set; }
        int SteepChargeQty { get; set; }
        double SteepChargePrice { get; set; }
        bool SteepChargePriceEdited { get; set; }
        int AddlSteepChargeQty { get; set; }
        double AddlSteepChargePrice { get; set; }
        bool AddlSteepChargePriceEdited { get; set; }
        int ResOutBldgInspectionQty { get; set; }
        double ResOutBldgInspectionPrice { get; set; }
        bool ResOutBldgInspectionPriceEdited { get; set; }
        int FarmOutBldgInspectionQty { get; set; }
        double FarmOutBldgInspectionPrice { get; set; }
        bool FarmOutBldgInspectionPriceEdited { get; set; }
        int WoodRoofInspectionQty { get; set; }
        double WoodRoofInspectionPrice { get; set; }
        bool WoodRoofInspectionPriceEdited { get; set; }
        //Farmstead is the AgCost name.
        int MultFarmsteadLocationQty { get; set; }
        double MultFarmsteadLocationPrice { get; set; }
        bool MultFarmsteadLocationPriceEdited { get; set; }
        int ExtraMileageQty { get; set; }
        double ExtraMileagePrice { get; set; }
        bool ExtraMileagePriceEdited { get; set; }
        /// <summary>
        /// From here the fees are switched on by a bool, not counted, but each still has a price
        /// and an edited flag.
        /// </summary>
        bool SiteManagedAdminFee { get; set; }
        double SiteManagedAdminFeePrice { get; set; }
        bool SiteManagedAdminFeePriceEdited { get; set; }
        bool RemoteManagedAdminFee { get; set; }
        double RemoteManagedAdminFeePrice { get; set; }
        bool RemoteManagedAdminFeePriceEdited { get; set; }
        bool JalterelUploadFee { get; set; }
        double JalterelUploadFeePrice { get; set; }
        bool JalterelUploadFeePriceEdited { get; set; }
        bool DenialLetterFee { get; set; }
        double DenialLetterFeePrice { get; set; }
        bool DenialLetterFeePriceEdited { get; set; }
        /// <summary>
        /// MiscFee and MiscPrice are a pair with no edited flag.
        /// </summary>
        bool MiscFee { get; set; }
        double MiscPrice { get; set; }
    }
}
