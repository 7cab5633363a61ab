/*
 * Holds a text label with its integer position and width as image data.
 */
namespace Ixrerio.MP.ProjCalcFormula
{
  using Data.ProjCalcFormula;

  public struct StringData : IImageData
  {
    public string Text;
    public int X;
    public int Width;
    public int Y;
  }
}
