/*
 * Describes a category: its ID, code and description, LabDist, MatDist and EquDist integers,
 * taxability and other flags, and raw tag text.
 */
using System;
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
        bool Taxable { get; set; }
        bool OPable { get; set; }
        bool ShowPrefix { get; set; }
        bool FromMIL { get; set; }
        bool IsContents { get; set; }
        /// <summary>
        /// Nullable, so a category can carry no CovBaseType at all.
        /// </summary>
        CovBaseType? MiscCovType { get; set; }
        String RawTags { get; set; }
    }
}
