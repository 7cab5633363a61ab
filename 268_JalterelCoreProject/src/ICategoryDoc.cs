/*
 * Estimate category record: identity, labor, material and equipment distribution values, taxable,
 * O&P, MIL and contents flags, and raw read-only tags.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
    public interface ICategoryDoc
    {
        string CatId { get; set; }
        string Code { get; set; }
        string Desc { get; set; }
        int LabDist { get; set; }
        int MatDist { get; set; }
        int EquDist { get; set; }

        //DE44122
        bool Taxable { get; set; }
        bool OPable { get; set; }

        bool ShowPrefix { get; set; }
        bool FromMIL { get; set; }
        bool IsContents { get; set; }
        string RawTags { get; }

        /// <summary>
        /// Null when the category has no misc coverage type set.
        /// </summary>
        CovBaseType? MiscCovType { get; set; }
    }
}
