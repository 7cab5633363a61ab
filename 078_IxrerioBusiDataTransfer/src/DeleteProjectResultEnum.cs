// Written for the build from its callers: DeleteProjectResult carries it, and the project list (103) deletes
// a project and goes on only when the result is Success. No part of the tree holds the enum or the deleting
// EstimateManager, so no other outcome is named.
namespace Ixrerio.Busi.DataTransfer
{
	public enum DeleteProjectResultEnum
	{
		Success
	}
}
