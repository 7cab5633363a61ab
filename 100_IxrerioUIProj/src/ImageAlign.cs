/*
 * Two alignment values with fixed numbers: Left is 0, Right is 1.
 */
namespace Ixrerio.UI.Proj
{
    public enum ImageAlign
    {
        Left = 0,
        Right = 1,
    }
}
