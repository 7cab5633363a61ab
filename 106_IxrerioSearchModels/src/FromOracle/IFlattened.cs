/*
 * Contract for flat rows that rebuild a nested model; the out modifier makes T covariant.
 */
namespace Ixrerio.Search.Models.FromOracle
{
    public interface IFlattened<out T>
    {
        T Unflatten();
    }
}
