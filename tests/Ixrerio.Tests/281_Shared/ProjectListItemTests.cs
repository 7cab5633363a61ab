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
    }
}
