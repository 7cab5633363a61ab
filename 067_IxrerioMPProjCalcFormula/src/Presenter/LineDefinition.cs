/*
 * Mutable line segment with double endpoint coordinates.
 */
namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
  public class LineDefinition
  {
    public LineDefinition() { }

    /// <summary>
    /// Argument order is x1, y1, x2, y2, not the X1, X2 property order.
    /// </summary>
    public LineDefinition(double x1, double y1, double x2, double y2)
    {
      X1 = x1;
      X2 = x2;
      Y1 = y1;
      Y2 = y2;
    }

    public double X1 { get; set; }
    public double X2 { get; set; }
    public double Y1 { get; set; }
    public double Y2 { get; set; }
  }
}
