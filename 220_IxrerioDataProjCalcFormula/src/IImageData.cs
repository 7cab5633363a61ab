namespace Ixrerio.Data.ProjCalcFormula
{
    /// <summary>
    /// An overlay drawn on a formula's diagram (text or line); the formula view draws the kinds it knows.
    /// Written from its callers (067's LineData, StringData and the formula controllers' ImageData).
    /// </summary>
    public interface IImageData
    {
    }
}
