/*
 * Read-only calculation string, numeric quantity, and whether calculation is enabled.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public interface ICalculationData
	{
		string Calculation { get; }
		double Quantity { get; }
		bool CalcEnabled { get; }
	}
}
