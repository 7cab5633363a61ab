// Stand-in for IXm8GroupCodeOperations of the Xm8Operations library (not in the tree, served by no registry), implemented by Shared's Xm8GroupCodeOperations.
// Members are added as their callers name them.
namespace Xm8Operations
{
    public interface IXm8GroupCodeOperations
    {
    }
}
