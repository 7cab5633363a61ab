/*
 * Declares a global profile data table on the generic profile data base, adding copies filtered by
 * data type.
 */
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
	public interface IGlobalProfileData : IProfileDataBase<GlobalProfileDataType, GlobalProfileDataKey, GlobalProfileDataSelectionItem>, IBaseProfileTable
	{
		IGlobalProfileData ConstructFilteredCopy(GlobalProfileDataType type);
	}
}
