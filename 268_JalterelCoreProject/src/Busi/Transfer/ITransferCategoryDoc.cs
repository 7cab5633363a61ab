/*
 * Carries one price-list category into a transfer: code, description, labor, material and
 * equipment distributions, tax and OPable flags, and coverage details.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public interface ITransferCategoryDoc
    {
        string PriceListID { get; set; }
        string Code { get; set; }
        string Desc { get; set; }
        int LabDist { get; set; }
        int MatDist { get; set; }
        int EquDist { get; set; }

        bool Taxable { get; set; }
        /// <summary>
        /// TaxableIsDefault and OPableIsDefault are write-only, so callers can set them but read
        /// nothing back through this contract.
        /// </summary>
        bool TaxableIsDefault { set; }

        bool OPable { get; set; }
        bool OPableIsDefault { set; }

        bool ShowPrefix { get; set; }
        bool FromMIL { get; set; }

        CovBaseType? MiscCovType { get; set; }
        bool IsContents { get; set; }
    }
}
