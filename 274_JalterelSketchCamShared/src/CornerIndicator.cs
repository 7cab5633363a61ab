/*
 * Enumerates two corner identifiers, numbered 0 and 1.
 */
namespace Jalterel.SketchCam.Shared
{
    public  enum CornerIndicator
    {
        Corner1 = 0,
        Corner2
    }
}
