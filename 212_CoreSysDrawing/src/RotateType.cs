/*
 * Rotation choices whose values count quarter turns from zero to three.
 */
namespace Core.Sys.Drawing
{
    public enum RotateType
    {
        RotateNone = 0,
        Rotate90 = 1,
        Rotate270 = 3,
        Rotate180 = 2,
    }
}
