/*
 * Minimum entry tied to a category, selector and phase, with amount, labor component, yield, tax
 * flags and a read-only IdString.
 */
namespace Jalterel.Core.Pricelist
{
	public interface IPlMinimumDoc
	{
		string IdString { get; }
		int ID { get; set; }
		string Category { get; set; }
		string Selector { get; set; }
		string Description { get; set; }
		double Amount { get; set; }
		bool Taxable { get; set; }
		bool OPable { get; set; }
		int PhaseID { get; set; }
		double LaborComponent { get; set; }
        double Yield { get; set; }
	}
}
