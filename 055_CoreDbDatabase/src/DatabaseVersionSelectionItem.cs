/*
 * Pairs a code with a description in two public fields, with no checks on either.
 */
namespace Core.Db.Database
{
	public class DatabaseVersionSelectionItem
	{
		public string Code;
		public string Desc;
	}
}
