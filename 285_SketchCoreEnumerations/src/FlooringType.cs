namespace Sketch.CoreEnumerations
{
  /// <summary>
  /// None is 0, the default value of the enum.
  /// </summary>
  public enum FlooringType { None = 0, Carpet, Vinyl, Wood, Tile, Misc, Demo,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    GlueDown }
}
