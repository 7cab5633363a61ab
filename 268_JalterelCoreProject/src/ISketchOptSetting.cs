/*
 * Sketch print option entry: a name plus its document index.
 */
namespace Jalterel.Core.Project
{
    public interface ISketchOptSetting
    {
        string Name { get; set; }
        int DocIndex { get; set; }
    }
}
