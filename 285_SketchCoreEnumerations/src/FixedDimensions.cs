/*
 * Marks which dimensions are fixed; Both is 3, Width 1 plus Length 2.
 */
namespace Sketch.CoreEnumerations
  {
  public enum FixedDimensions { None = 0, Width = 1, Length = 2, Both = 3 };
  }
