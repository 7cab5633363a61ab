/*
 * Plain settable holder for a calculation string, a quantity and an enabled flag.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public class CalculationData : ICalculationData
    {
        public string Calculation { get; set; }
        public double Quantity { get; set; }
        public bool CalcEnabled { get; set; }
    }
}
