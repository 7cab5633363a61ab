/*
 * Describes a category: id, code and text, flags, and three integer distribution percentages for
 * labor, material and equipment. MiscCovType is nullable, so a category may carry no coverage type
 * at all.
 */
namespace Jalterel.Core.Pricelist
{
    public interface ICategoryDoc
    {
        string Id { get; set; }
        string Code { get; set; }
        string Desc { get; set; }
        int LabDistPercent { get; set; }
        int MatDistPercent { get; set; }
        int EquDistPercent { get; set; }
        bool Taxable { get; set; }
        bool OPable { get; set; }
        bool ShowPrefix { get; set; }
        CovBaseType? MiscCovType { get; set; }
        string RawTags { get; set; }
    }
}
