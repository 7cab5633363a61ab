namespace Ixrerio.Busi.EDPL {
  /// <summary>
  /// Explicit values keep 0 as Insert, the default for an unset EditMode.
  /// </summary>
  public enum EditMode {
      Insert      = 0,
      Modify      = 1,
      AlterCopy   = 2,
      // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
      None = 3,
      Overview = 4,
    }
}
