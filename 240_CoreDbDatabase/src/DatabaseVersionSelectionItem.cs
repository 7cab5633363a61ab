/*
 * A plain pair of code and description strings, with no behaviour.
 */
namespace Core.Db.Database
{
	public class DatabaseVersionSelectionItem
	{
		public string Code;
		public string Desc;
	}
}
