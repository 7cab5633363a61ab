// Stand-in for IXm8SketchTemplateTableOperations of the Xm8Operations library (not in the tree, served by no registry), implemented by Shared's Xm8SketchTemplateTableOperations.
// Members are added as their callers name them.
namespace Xm8Operations
{
    public interface IXm8SketchTemplateTableOperations
    {
    }
}
