/*
 * Keyed variable carrying a PLId, with a description that is read-only here.
 */
namespace Jalterel.Core.Pricelist
{
    public interface IBaseVariableDoc
    {
        string PLId { get; set; }
        string Key { get; set; }
        IDescriptionDoc Description { get; }
    }
}
