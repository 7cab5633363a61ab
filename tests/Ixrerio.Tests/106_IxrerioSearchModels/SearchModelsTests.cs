/*
 * Checks that the flattened search rows for an instance, an instance user and a project's metadata
 * come back as model objects through Unflatten. The tests cover how character flags become
 * booleans, how a full name splits into first and last names, and how status and type codes get
 * English display names.
 */
using System;
using Ixrerio.Models.Instances;
using Ixrerio.Models.Projects;
using Ixrerio.Models.Users;
using Ixrerio.Search.Models.FromOracle;
using Ixrerio.Search.Models.Projects;
using Xunit;

namespace Ixrerio.Tests
{
    public class SearchModelsTests
    {
        [Fact]
        public void InstanceRowBecomesAnInstanceWithOnlyUppercaseYAsTrue()
        {
            var created = new DateTime(2020, 5, 1);
            // The two flags differ only in case: 'Y' must give true and 'y' false, so the
            // conversion is case-sensitive.
            Instance instance = new InstanceFlattened
            {
                Id = 17, Name = "Acme", XactnetAddress = "ACME.NET", AccountNumber = "A-1", KeyCode = "KC9",
                IsPayPerEstimate = 'Y', IsLocked = 'y', CreatedByXid = 900, Created = created
            }.Unflatten();

            Assert.Equal(17, instance.Id);
            Assert.Equal("ACME.NET", instance.XactNetAddress);
            Assert.Equal("KC9", instance.KeyCode);
            Assert.Equal(900, instance.CreatedByXid);
            Assert.True(instance.IsPayPerEstimate);
            Assert.False(instance.IsLocked);
            Assert.Equal(created, instance.Created);
        }

        [Fact]
        public void InstanceUserRowSplitsTheFullNameAndKeepsTheLastLogin()
        {
            var login = new DateTime(2021, 2, 3);
            // The full name has a run of three spaces and a third word, so the split has to skip
            // empty pieces and take only the first two words.
            InstanceUser user = new InstanceUserFlattened
            {
                Xid = 55, Email = "ann@example.com", FullName = "Ann   Lee Smith", InstanceId = 3, InstanceName = "Acme", LastLogin = login
            }.Unflatten();

            Assert.Equal(55, user.Xid);
            // Email is expected to surface as Username, and LastLogin as Updated.
            Assert.Equal("ann@example.com", user.Username);
            Assert.Equal("Ann", user.FirstName);
            Assert.Equal("Lee", user.LastName);
            Assert.Equal(3, user.Instance.Id);
            Assert.Equal(login, user.Updated);
        }

        [Theory]
        [InlineData(ProjectStatus.LockBroken, "Ownership Changed")]
        [InlineData(ProjectStatus.XScopeInProgess, "XScope in Progress")]
        [InlineData((ProjectStatus)12, "Unknown")]
        public void ProjectRowNamesItsStatus(ProjectStatus status, string english)
        {
            // The cast to SearchableProjectMetadata throws InvalidCastException if Unflatten
            // returns any other type.
            var project = (SearchableProjectMetadata)new ProjectMetadataFlattened { StatusCode = status, TypeCode = ProjectType.FemaFlood }.Unflatten();

            Assert.Equal(english, project.StatusName.En);
            Assert.Equal("FEMA Flood", project.TypeName.En);
            // A row that sets no assignee leaves Assignee null rather than an empty object.
            Assert.Null(project.Assignee);
        }
    }
}
