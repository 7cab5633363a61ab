/*
 * A calculation text, its simplified form, and the resulting quantity.
 */
namespace Sketch.Interface
{
    public interface ICalcQtyCombo
    {
        string Calc { get; set; }
        string SimplifiedCalc { get; set; }
        double Qty { get; set; }
    }
}
