/*
 * Exposes a single settable Wall.
 */
namespace Sketch.Busi
{
    public interface IMoveFreeWallPrim
    {
        Wall Wall { get; set; }
    }
}
