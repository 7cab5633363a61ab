/*
 * Declares an action-string callback and a three-way existing-database rule.
 */
using Core.Db.Database;

namespace Core.App.Database
{
	public delegate void CurrentAction(string action);

	public enum ExistingDatabaseEnum
	{
		Allowed,
		Required,
		NotAllowed
	}
}
