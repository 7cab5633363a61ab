/*
 * Item with an id, a selector and two flags, on top of the shared item fields.
 */
namespace Jalterel.Core.Pricelist
{
    public interface IItemDoc : IItemDocBase
    {
        string ItemId { get; set; }
        string Selector { get; set; }
        bool XVACV { get; set; }
        bool ShowPrefix { get; set; }
    }
}
