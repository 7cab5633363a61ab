/*
 * Pairs a profile selection item with its installed profile record for data-contract
 * serialization, and judges validity only from the installed record's expiry.
 */
using System.Runtime.Serialization;


namespace Core.Interface.ITables
{ 
	[DataContract]
	public class JoinedProfileRecord
	{
		private InstalledProfileRecord _installedProfile;

		[DataMember]
		public ProfilesSelectionItem Profile { get; set; }

		[DataMember]
		public InstalledProfileRecord InstalledProfile
		{
			get
			{
				return _installedProfile;
			}
			set
			{
				_installedProfile = value;
			}
		}

		/// <summary>
		/// InstalledProfile must be set when checkExpiration is true, since it is read without a
		/// null check. With false, the record is always valid.
		/// </summary>
		public bool IsValid(bool checkExpiration)
		{
			if (checkExpiration && _installedProfile.IsExpired)
			{
				return false;
			}

			return true;
		}
	}
}
