namespace Ixrerio.Busi.EDPL {
  /// <summary>
  /// Explicit values keep 0 as Insert, the default for an unset EditMode.
  /// </summary>
  public enum EditMode {
      Insert      = 0,
      Modify      = 1,
      AlterCopy   = 2,
    }
}
