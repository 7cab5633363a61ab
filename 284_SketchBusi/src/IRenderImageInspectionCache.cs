/*
 * One cached inspection drawing, drawn with the given display parameters.
 */
using Sketch.Sys;

namespace Sketch.Busi
{
    public interface IRenderImageInspectionCache
    {
        void Draw(DisplayParams dp);
    }
}
