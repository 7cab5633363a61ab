/*
 * Describes a price-list component carried by a transfer: identity and price-list references, unit
 * pricing and markup, tags, BSC quantity and description, and labor cost add-ons such as fringe
 * benefits, workers comp and general liability. ITransferComponentsDoc groups components into
 * labor, material and equipment sets and offers lookup by integer ID.
 */
using Jalterel.Core.Pricelist;
using System.Collections.Generic;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public interface ITransferComponentDoc
    {
        string PLId { get; set; }
        int ID { get; set; }
        string Code { get; set; }
        int RefID { get; set; }
        string Desc { get; set; }
        bool PriceModified { get; set; }
        string Unit { get; set; }
        bool Taxable { get; set; }
        bool TaxableIsDefault { get; set; }
        /// <summary>
        /// ConsumptionRate is write-only here, whereas ITransferItemActivityDoc exposes a readable
        /// and writable ConsumptionRate.
        /// </summary>
        double ConsumptionRate { set; }

        string PLFeeTags { get; set; }
        string ContentsFlagString { get; set; }
        List<TagNameAndValue> Tags { get; set; }

        double BaseUnitPrice { get; set; }
        bool ContractorSupplied { get; set; }
        double Markup { get; set; }
        double BSCQty { get; set; }
        string BSCDesc { get; set; }

        /// <summary>
        /// Fringe benefits are held both as a percent and as an amount, workers comp as a type plus
        /// an amount, and general liability only as a percent.
        /// </summary>
        double FringeBenefitsPercent { get; set; }
        double FringeBenefitsAmount { get; set; }
        WorkersCompType WorkersCompType { get; set; }
        double WorkersCompAmount { get; set; }
        double GeneralLiabilityPercent { get; set; }
    }

    public interface ITransferComponentsDoc
    {
        ITransferLaborComponentsDoc LaborComponents { get; }
        ITransferMaterialComponentsDoc MaterialComponents { get; }
        ITransferEquipmentComponentsDoc EquipmentComponents { get; }
        /// <summary>
        /// GetByID returns the base ITransferComponentDoc type, so labor-only members such as
        /// BurdenTaxes are reachable only after casting to ITransferLaborComponentDoc.
        /// </summary>
        ITransferComponentDoc GetByID(int id);
    }
}
