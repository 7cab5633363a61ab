/*
 * Callback that receives the int position of a clicked level.
 */
namespace EldeRex.Sketch.GenerateWalls
{
    public interface ILevelClickListener
    {
        void OnLevelClick(int position);
    }
}
