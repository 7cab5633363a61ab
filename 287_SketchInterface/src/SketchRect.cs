namespace Sketch.Interface {
  /// <summary>
  /// Encapsulates a rectangle description that is "double isomorphic" with what Sketch needs.
  /// </summary>
  public struct SketchRect {
    /// <summary> left </summary>
    public double X;
    /// <summary> top </summary>
    public double Y;
    /// <summary> width </summary>
    public double Width;
    /// <summary> height </summary>
    public double Height;

    /// <summary>
    /// Constructor for Sketch Rect.
    /// </summary>
    /// <param name="x"> </param>
    /// <param name="y"> </param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    public SketchRect( double x, double y, double width, double height ) {
      // Width and Height are stored as given, with no check that they are positive.
      X = x;
      Y = y;
      Width = width;
      Height = height;
    }
  }
}
