/*
 * Declares an empty class with no members, state or methods.
 */
namespace Core.Db.Database
{
	public class MSDE
	{
	}
}
