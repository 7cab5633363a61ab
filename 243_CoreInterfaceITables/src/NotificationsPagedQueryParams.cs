/*
 * Adds a notification column to sort by to the shared paging settings.
 */
namespace Core.Interface.ITables
{
	public class NotificationsPagedQueryParams : PagedQueryParams
	{
		public NotificationsPagedQueryParams()
		{
		}

		public NotificationsColumnEnum OrderBy { get; set; }
	}
}
