// Stand-in for IPriceListOperations of the Xm8Operations library (not in the tree, served by no registry), implemented by Shared's PriceListOperations.
// Members are added as their callers name them.
namespace Xm8Operations
{
    public interface IPriceListOperations
    {
    }
}
