namespace Ixrerio.Models.Instances {
  using System;

  /// <summary>
  /// Used to track license assignments over time.
  /// </summary>
  public class LicenseAssignment {
    /// <summary>
    /// Gets or sets the global identifier of the user the license was assigned to.
    /// </summary>
    public Int64 AssignedTo { get; set; }

    /// <summary>
    /// Expiration granted to this holder; null when it matches the licence's own expiration.
    /// </summary>
    public DateTime? Expiration { get; set; }

    /// <summary>
    /// Global identifier of the user who made the assignment.
    /// </summary>
    public Int64 AssignedBy { get; set; }

    /// <summary>
    /// Gets or sets the timestamp of the assignment.
    /// </summary>
    public DateTime Timestamp { get; set; }
  }
}
