/*
 * Holds the integer endpoint coordinates of a line segment as image data.
 */
namespace Ixrerio.MP.ProjCalcFormula
{
  using Data.ProjCalcFormula;

  public struct LineData : IImageData
  {
    public int X1;
    public int X2;
    public int Y1;
    public int Y2;
  }
}
