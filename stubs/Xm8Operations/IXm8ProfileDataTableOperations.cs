// Stand-in for IXm8ProfileDataTableOperations of the Xm8Operations library (not in the tree, served by no registry), implemented by Shared's Xm8ProfileDataTableOperations.
// Members are added as their callers name them.
namespace Xm8Operations
{
    public interface IXm8ProfileDataTableOperations
    {
    }
}
