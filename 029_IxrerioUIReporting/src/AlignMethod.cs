/*
 * Lists the alignment and sizing operations: aligning edges, matching width or height, and
 * centering.
 */
namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// Methods for alignment
    /// </summary>
    public enum AlignMethod
    {
        AlignLeft, 
        AlignRight,
        AlignTop,
        AlignBottom,
        SizeWidth,
        SizeHeight,
        CenterVertical,
        CenterHorizontal,
    }
}
