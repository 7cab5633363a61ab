/*
 * A table that can be bound to a user through SetUser.
 */
namespace Core.Interface.IDatabase 
{
	public interface IUserTable : ITable
	{
		void SetUser(string user);
	}
}
