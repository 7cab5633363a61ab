/*
 * Declares the settable record for one transferred price-list component and the container that
 * groups components. ITransferComponentsDoc exposes separate labor, material and equipment
 * collections as read-only properties and looks components up by integer id. Components carry
 * pricing values, tags and fee and benefit amounts, all of which callers can overwrite.
 */
using Jalterel.Core.Pricelist;
using System.Collections.Generic;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public interface ITransferComponentDoc
	{
        string     PLId { get; set; }
        int        ID { get; set; }
        string     Code { get; set; }
        int        RefID { get; set; }
        string     Desc { get; set; }
        bool       PriceModified { get; set; }
        string     Unit { get; set; }
        bool       Taxable { get; set; }
        bool       TaxableIsDefault { get; set; }
        string     PLFeeTags { get; set; }
        string     ContentsFlagString { get; set; }
        /// <summary>
        /// A settable List, so callers can either replace the whole list or change its contents in
        /// place.
        /// </summary>
        List<TagNameAndValue> Tags { get; set; }
        double     BaseUnitPrice { get; set; }
        bool       ContractorSupplied { get; set; }
        double     Markup { get; set; }
        double     BSCQty { get; set; }
        string     BSCDesc { get; set; }
        double     FringeBenefitsPercent { get; set; }
        double     FringeBenefitsAmount { get; set; }
        /// <summary>
        /// Stored beside WorkersCompAmount; both must be set for a complete component.
        /// </summary>
        WorkersCompType WorkersCompType { get; set; }
        double     WorkersCompAmount { get; set; }
        double     GeneralLiabilityPercent { get; set; }

    } // ITransferComponentDoc

    /// <summary>
    /// The three collections have getters only, so they can't be swapped through this interface,
    /// only changed through their own members.
    /// </summary>
    public interface ITransferComponentsDoc
	{
        ITransferLaborComponentsDoc     LaborComponents { get; }
        ITransferMaterialComponentsDoc  MaterialComponents { get; }
        ITransferEquipmentComponentsDoc EquipmentComponents { get; }

        /// <summary>
        /// Returns the shared ITransferComponentDoc type rather than a labor-, material- or
        /// equipment-specific one, so callers needing those members must cast.
        /// </summary>
        ITransferComponentDoc GetByID(int id);
     
    } // ITransferComponentsDoc
}
