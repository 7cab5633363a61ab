// Stand-in for IXm8MacroTableOperations of the Xm8Operations library (not in the tree, served by no registry), implemented by Shared's Xm8MacroTableOperations.
// Members are added as their callers name them.
namespace Xm8Operations
{
    public interface IXm8MacroTableOperations
    {
    }
}
