/*
 * One priced item with codes, quantity and unit; Total and QtyDisplay are read-only.
 */
namespace Sketch.Interface
{
    public interface IValbenixItem
    {
        string Act { get; set; }
        string Cat { get; set; }
        string Sel { get; set; }
        double Qty { get; set; }
        double Total { get; }
        string ShortDescription { get; set; }
        string Unit { get; set; }
        string QtyDisplay { get; }
    }
}
