/*
 * Declares a plain code-and-description pair and the settable shape of a transferred category
 * record, with distribution integers and flags that each have a companion IsDefault property.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
	/// <summary>
	/// A value type: assigning it copies both fields, and a default instance holds null for Code
	/// and Desc.
	/// </summary>
	public struct CatCodeAndDesc
	{
		public string Code;
		public string Desc;
	}

	public interface ITransferCategoryDoc
    {
        string CatId { get; set; }
        string Code { get; set; }
        string Desc { get; set; }
        int LabDist { get; set; }
        int MatDist { get; set; }
        int EquDist { get; set; }
        bool Taxable { get; set; }
        /// <summary>
        /// Taxable and OPable each sit beside an IsDefault flag, so both values must be set
        /// together when a category is built.
        /// </summary>
        bool TaxableIsDefault { get; set; }
        bool OPable { get; set; }
        bool OPableIsDefault { get; set; }
        bool ShowPrefix { get; set; }
        bool FromMIL { get; set; }
        /// <summary>
        /// Nullable, so a category may carry no coverage type at all, which is distinct from any
        /// CovBaseType value.
        /// </summary>
        CovBaseType? MiscCovType { get; set; }
        bool IsContents { get; set; }
    } // ITransferCategoryDoc
} // namespace
