/*
 * Three values, 0 to 2, separating generic, algorithm and no item.
 */
namespace Sketch.Interface
{
    public enum CreatedAs
    {
        ItemGeneric = 0,
        ItemAlgorithm = 1,
        ItemNone = 2
    }
}
