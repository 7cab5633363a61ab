namespace Shared.Models
{
	/// <summary>
	/// List model of the project lists; the paging itself (which page to ask for next) is kept by the
	/// list that asks a server page by page (CloudProjectsListModel's QueryParamsSetup).
	/// </summary>
	public abstract class PagedListModel<T> : ListModel<T> where T : ListDisplayItem
	{
	}
}
