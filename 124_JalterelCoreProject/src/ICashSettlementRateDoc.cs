/*
 * Cash settlement rates for one province code: two percentages plus plumbing, electrical and HVC
 * rates.
 */
namespace Jalterel.Core.Project
{
    public interface ICashSettlementRateDoc
    {
        string ProvinceCode { get; set; }
        double ExcludingSpecialtyTradesPercent { get; set; }
        double UniformReductionPercent { get; set; }
        double PlumbingRate { get; set; }
        double ElectricalRate { get; set; }
        double HVCRate { get; set; }
    }
}
