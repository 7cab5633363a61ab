/*
 * Checks ProjectStatusModel.HasOwnershipChanged on two responses that differ only in ErrorCode:
 * LockTrottled reports a change and NoError does not, while ProjectStatus is InProgress in both.
 */
using Ixrerio.Data.NetworkingModels;
using Shared.Models;
using Xunit;

namespace Ixrerio.Tests
{
    public class ProjectStatusModelTests
    {
        [Fact]
        public void ThrottledLockInTheResponseCountsAsOwnershipChange()
        {
            var throttled = new ProjectResponse { ErrorCode = ErrorCode.LockTrottled, ProjectStatus = Jalterel.Core.Project.ProjectStatus.InProgress };
            var plain = new ProjectResponse { ErrorCode = ErrorCode.NoError, ProjectStatus = Jalterel.Core.Project.ProjectStatus.InProgress };

            Assert.True(ProjectStatusModel.HasOwnershipChanged(throttled));
            Assert.False(ProjectStatusModel.HasOwnershipChanged(plain));
        }
    }
}
