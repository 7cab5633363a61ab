namespace Ixrerio.Models.Instances {
  /// <summary>
  /// Indicates the type of IXRERIO license.
  /// </summary>
  public enum LicenseType {
    /// <summary>
    /// The full commercial release of Jalterel.
    /// </summary>
    Jalterel = 0,
    /// <summary>
    /// The lite edition of Jalterel.
    /// </summary>
    JalterelLite = 1,
    /// <summary>
    /// The full commercial release of Contents.
    /// </summary>
    Contents = 2,
    /// <summary>
    /// The lite edition of Contents.
    /// </summary>
    ContentsLite = 3,
    Remodel = 4,
  }
}
