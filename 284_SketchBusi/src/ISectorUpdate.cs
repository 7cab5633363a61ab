/*
 * Refreshes an object's shape and its attached flags.
 */
namespace Sketch.Busi
{
    public interface ISectorUpdate
    {
        void UpdateShape();
        void UpdateAttachedFlags();
    }
}
