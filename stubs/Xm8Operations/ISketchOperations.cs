// Stand-in for ISketchOperations of the Xm8Operations library (not in the tree, served by no registry), implemented by Shared's NullSketchOperations and SketchOperations.
// Members are added as their callers name them.
namespace Xm8Operations
{
    public interface ISketchOperations
    {
    }
}
