/*
 * Material component with unit, unit price, a contractor-supplied flag and a contents flag string.
 */
namespace Jalterel.Core.Pricelist
{
    public interface IMaterialComponentDoc : IComponentDoc
	{
        string Unit { get; set; }
        double UnitPrice { get; set; }
        bool ContractorSupplied { get; set; }
        string ContentsFlagString { get; set; }
	}
}
