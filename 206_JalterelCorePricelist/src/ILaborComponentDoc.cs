/*
 * Labor component with unit, base rate and markup, a BSC quantity and text, fringe benefits as
 * both a percent and an amount, workers comp type and amount, and a general liability percent.
 */
namespace Jalterel.Core.Pricelist
{
    public interface ILaborComponentDoc : IComponentDoc
	{
        string Unit { get; set; }
        double LabBase { get; set; }
        double LabMarkup { get; set; }
        double BSCQty { get; set; }
        string BSCDesc { get; set; }
        double FringeBenefitsPercent { get; set; }
        double FringeBenefitsAmount { get; set; }
        WorkersCompType WorkersCompType { get; set; }
        double WorkersCompAmount { get; set; }
        double GeneralLiabilityPercent { get; set; }
	}
}
