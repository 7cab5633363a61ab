/*
 * Named header that has the shared item fields and its own item list, which allows headers to
 * nest.
 */
namespace Jalterel.Core.Pricelist
{    
    public interface IHeaderDoc : IItemDocBase
    {
        string Name { get; set; }
        IItemsDoc Items { get; }
    }
}
