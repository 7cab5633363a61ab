namespace Ixrerio.Models.Instances {
  /// <summary>
  /// Indicates how the lcense is to be renewed.
  /// </summary>
  public enum LicenseRenewalType {
    /// <summary>
    /// The license will be renewed every month automatically.
    /// </summary>
    Contract = 0,

    /// <summary>
    /// The license is provided on a per-month basis.
    /// </summary>
    Monthly = 1,
  }
}
