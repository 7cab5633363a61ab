/*
 * Describes one purchase order line: ID, quantity and unit, description, SKU, price and comment.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IPurchaseOrderItemDoc
    {
        int ID { get; set; }
        /// <summary>
        /// Quantity and Price are doubles, and no line total is declared here.
        /// </summary>
        double Quantity { get; set; }
        string Unit { get; set; }
        string Description { get; set; }
        string SKUNumber { get; set; }
        double Price { get; set; }
        string Comment { get; set; }
    }
}
