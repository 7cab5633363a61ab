/*
 * Flat project row that Unflatten rebuilds into a nested project model, grouping the insured,
 * profile, instance and assignee columns into their own objects. The result is a
 * SearchableProjectMetadata returned as its base ProjectMetadata, so it carries the translated
 * type and status names that class computes.
 */
using System;
using Ixrerio.Models.Contacts;
using Ixrerio.Models.Instances;
using Ixrerio.Models.Profiles;
using Ixrerio.Models.Projects;
using Ixrerio.Models.Users;
using Ixrerio.Search.Models.Projects;

namespace Ixrerio.Search.Models.FromOracle
{
    public class ProjectMetadataFlattened : IFlattened<ProjectMetadata>
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ClaimNumber { get; set; }
        /// <summary>
        /// Typed as enums, so the row's type and status are copied straight into Type and Status
        /// with no conversion.
        /// </summary>
        public ProjectType TypeCode { get; set; }
        public ProjectStatus StatusCode { get; set; }

        public string InsuredName { get; set; }
        public string InsuredPhoneNumber { get; set; }

        public string ProfileCode { get; set; }
        public string ProfileName { get; set; }

        public int InstanceId { get; set; }
        public string InstanceName { get; set; }

        /// <summary>
        /// A value of zero or below means there is no assignee; see Unflatten.
        /// </summary>
        public long AssigneeXid { get; set; }
        public string AssigneeEmail { get; set; }

        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
        public bool IsAssignment { get; set; }

        public double TotalCost { get; set; }

        /// <summary>
        /// Each call builds a new object graph; callers holding the ProjectMetadata can cast it to
        /// SearchableProjectMetadata to reach the translation properties.
        /// </summary>
        public ProjectMetadata Unflatten()
        {
            // Assignee is null when AssigneeXid is zero or negative, e.g. the default 0; otherwise
            // it wraps the id and email, e.g. 42 gives a user with Xid 42. Profile takes
            // ProfileCode as its Id, and Modified is copied into Updated.
            return new SearchableProjectMetadata
                   {
                       Id = Id,
                       Name = Name,
                       ClaimNumber = ClaimNumber,
                       Type = TypeCode,
                       Status = StatusCode,
                       Insured = new SimpleContact
                                 {
                                     Name = InsuredName,
                                     PhoneNumbers = new[]
                                                    {
                                                        new TypedPhoneNumber
                                                        {
                                                            // The insured always gets exactly one phone entry
                                                            // marked primary, even when InsuredPhoneNumber is
                                                            // null or empty, so PhoneNumbers is never an empty
                                                            // array here.
                                                            PhoneNumber = InsuredPhoneNumber,
                                                            IsPrimary = true
                                                        }
                                                    }
                                 },
                       Profile = new ProfileMetadata
                                 {
                                     Id = ProfileCode,
                                     Name = ProfileName
                                 },
                       Instance = new InstanceMetadata
                                  {
                                      Id = InstanceId,
                                      Name = InstanceName
                                  },
                       Assignee = AssigneeXid <= 0 ? null : new XidUserMetadata
                                                            {
                                                                Xid = AssigneeXid,
                                                                Username = AssigneeEmail
                                                            },

                       Created = Created,
                       Updated = Modified,
                       IsAssignment = IsAssignment,

                       TotalCost = TotalCost,
                   };
        }
    }
}
