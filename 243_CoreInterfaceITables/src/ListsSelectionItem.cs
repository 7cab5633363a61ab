/*
 * Plain code and description pair with no behavior of its own.
 */
namespace Core.Interface.ITables
{
	public class ListsSelectionItem
	{
		public string Code { get; set; }
		public string Desc { get; set; }
	}
}
