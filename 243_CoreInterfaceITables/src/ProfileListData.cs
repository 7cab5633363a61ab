/*
 * Profile list selection item marked as ITableData, with constructors that forward to the base.
 */
using Core.Interface.IDatabase;

namespace Core.Interface.ITables
{
	public class ProfileListData : ProfileListSelectionItem, ITableData
	{
		public ProfileListData()
		{
		}

		public ProfileListData(ProfileListSelectionItem item) : base(item)
		{
		}
	}
}
