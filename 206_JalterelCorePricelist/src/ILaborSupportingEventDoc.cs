/*
 * Supporting event that adds rest and total descriptions with their rates.
 */
namespace Jalterel.Core.Pricelist
{
    public interface ILaborSupportingEventDoc : ISupportingEventDoc
	{
        string RestDesc { get; set; }
        double RestRate { get; set; }
        string TotalDesc { get; set; }
        double TotalRate { get; set; }
	}
}
