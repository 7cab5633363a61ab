/*
 * Contract that draws points given as one string and returns a bool.
 */
namespace Sketch.Sys
{
  public interface IDrawPoints
  {
    bool DrawPoints(string pts);
  }
}
