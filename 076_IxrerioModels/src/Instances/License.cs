namespace Ixrerio.Models.Instances {
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Represents an IXRERIO software license.
  /// </summary>
  public class License {
    /// <summary>
    /// Gets or sets the global license identifier.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Gets or sets the expiration of the license.
    /// </summary>
    public DateTime Expiration { get; set; }

    /// <summary>
    /// Gets or sets the type of license.
    /// </summary>
    public LicenseType Type { get; set; }

    /// <summary>
    /// Gets or sets the renewal type of the license.
    /// </summary>
    public LicenseRenewalType RenewalType { get; set; }

    /// <summary>
    /// Gets or sets the instance identifier.
    /// </summary>
    public int Instance { get; set; }

    /// <summary>
    /// Gets or sets the global identifier of the user that is assigned the instance or null if not assigned.
    /// </summary>
    public Int64? AssignedUser { get; set; }

    /// <summary>
    /// Gets or sets the expiration of the license for the assigned user. Null if unassigned or same principal as Expiration.
    /// </summary>
    public DateTime? AssignedExpiration { get; set; }

    /// <summary>
    /// Gets or sets the creator of the license.
    /// </summary>
    public Int64 CreatedBy { get; set; }

    /// <summary>
    /// Gets or sets the list of license assignments.
    /// </summary>
    /// <remarks>
    /// This information is primarily for archival purposes.
    /// </remarks>
    public List<LicenseAssignment> Assignments { get; set; }

    /// <summary>
    /// Gets or sets the timestamp of when the license was created.
    /// </summary>
    public DateTime Created { get; set; }

    /// <summary>
    /// Gets or sets the timestamp of when the license was updated.
    /// </summary>
    public DateTime Updated { get; set; }
  }
}
