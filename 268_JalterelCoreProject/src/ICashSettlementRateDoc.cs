/*
 * Cash settlement rates for a province: two percentage reductions plus per-trade rates for
 * plumbing, electrical and HVC.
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
