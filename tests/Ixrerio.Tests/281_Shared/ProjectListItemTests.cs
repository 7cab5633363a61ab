using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Shared.Models;
using Xunit;

namespace Ixrerio.Tests
{
    public class ProjectListItemTests
    {
        /// <summary>
        /// The local project list's rows (103's ProjectGridRow) are built from the estimate table's record, which keeps
        /// the claim number in Extra and the insured's name in Description; a record with an assignment name is an
        /// assignment.
        /// </summary>
        [Fact]
        public void LocalRecordGivesClaimClientAndAssignment()
        {
            var record = new EstimateSelectionItem { Name = "P1", Extra = "CLM-7", Description = "Smith", AssignmentName = "ASG1", GrandTotal = 12.5 };

            var item = new ProjectListItem(record);

            Assert.Equal("P1", item.ProjectCode);
            Assert.Equal("CLM-7", item.ClaimNumber);
            Assert.Equal("Smith", item.ClientName);
            Assert.True(item.Assignment);
            Assert.Equal(12.5m, item.GrandTotal);
        }

        /// <summary>
        /// The cloud project list's rows (CloudProjectsListModel) are built from the server's project; one sent with empty
        /// address and phone lists gives a row without a primary address or phone.
        /// </summary>
        [Fact]
        public void ServerProjectWithEmptyAddressAndPhoneListsHasNoPrimaryOnes()
        {
            var project = new ServicesProject { ProjectCode = "P2", Addresses = new JSONAddress[0], Phones = new JSONPhone[0] };

            var item = new ProjectListItem(project, 3);

            Assert.Equal("P2", item.ProjectCode);
            Assert.Null(item.PrimaryAddress);
            Assert.Null(item.PrimaryPhoneNumber);
        }
    }
}
