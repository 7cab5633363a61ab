namespace Ixrerio.Models.Instances {
  using System;
  using System.Collections.Generic;
  using Ixrerio.Models.Users;

  /// <summary>
  /// Represents a security grouping of users.
  /// </summary>
  public class SecurityGroup {
    /// <summary>
    /// Gets or sets the unique identifier of the security group.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Gets or sets the unique instance name of the security group.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the list of rights assigned to the security group.
    /// </summary>
    public IEnumerable<UserRight> Rights { get; set; }

    /// <summary>
    /// Gets or sets the instance identifier.
    /// </summary>
    public Int32 Instance { get; set; }

    /// <summary>
    /// Gets or sets the timestamp of when the security group was created.
    /// </summary>
    public DateTime Created { get; set; }

    /// <summary>
    /// Gets or sets the timestamp of when the security group was last updated.
    /// </summary>
    public DateTime Updated { get; set; }
  }
}
