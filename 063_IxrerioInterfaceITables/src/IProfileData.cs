/*
 * Binds IProfileDataBase to ProfileDataType, ProfileDataKey and ProfileDataSelectionItem, joins it
 * with the profile and instance table interfaces, and adds a method that returns another
 * IProfileData for one given type.
 */
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Interface.ITables {
	public interface IProfileData : IProfileDataBase<ProfileDataType, ProfileDataKey, ProfileDataSelectionItem>, IProfileTable, Core.Interface.IDatabase.IInstanceTable {

		IProfileData ConstructFilteredCopy(ProfileDataType type);

	}

}
