/*
 * Code and description pair whose members are both annotated as possibly null.
 */
using Core.Sys.NoRes;

namespace Core.Interface.ITables
{
	public class ProfileListsSelectionItem
	{
	    [CanBeNull]
		public string Code { get; set; }

		[CanBeNull]
		public string Desc { get; set; }
	}
}
