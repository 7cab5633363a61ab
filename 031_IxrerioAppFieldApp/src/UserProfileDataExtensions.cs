using Shared.SyncQueue;
using Shared.SyncQueue.Interfaces.CRUD;

using System.Collections.Generic;

using Ixrerio.Interface.ITables;

namespace Ixrerio.App.FieldApp
{
	/// <summary>
	/// Custom ITables extensions for UserProfileData.
	/// </summary>
	public class UserProfileDataExtensions : IUserProfileDataExtensions
	{
		private readonly List<string> _exclusions = new List<string>();

		public void OnAfterAdd(string userProfileDataCode, UserProfileDataType type, string profileCode, bool byInstance)
		{
			/*
				--UPDATED--
				
				We'll as the function to determine which types need to be sync'ed
			*/
			if (_exclusions.Contains(userProfileDataCode) || !IsIncludedType(type))
			{
				return;
			}

			CRUDTaskEnqueuer.EnqueueUserProfileData(CRUDQueueOperation.Add, userProfileDataCode, type, profileCode, false);
		}

		public void OnAfterDelete(string userProfileDataCode, UserProfileDataType type, string profileCode, bool byInstance)
		{
			/*
				--UPDATED--
				
				We'll as the function to determine which types need to be sync'ed
			*/
			if (_exclusions.Contains(userProfileDataCode) || !IsIncludedType(type))
			{
				return;
			}

			CRUDTaskEnqueuer.EnqueueUserProfileData(CRUDQueueOperation.Delete, userProfileDataCode, type, profileCode, false);
		}

		public void OnAfterUpdate(string newUserProfileDataCode, string oldUserProfileDataCode, UserProfileDataType type, string profileCode, bool byInstance)
		{
			/*
				--UPDATED--
				
				We'll as the function to determine which types need to be sync'ed
			*/
			if (_exclusions.Contains(newUserProfileDataCode) || !IsIncludedType(type))
			{
				return;
			}

			// We'll treat this as an Update operation
			if (newUserProfileDataCode == oldUserProfileDataCode)
			{
				CRUDTaskEnqueuer.EnqueueUserProfileData(CRUDQueueOperation.Update, newUserProfileDataCode, type, profileCode, false);
			}
			else
			{
				CRUDTaskEnqueuer.EnqueueUserProfileData(CRUDQueueOperation.Delete, oldUserProfileDataCode, type, profileCode, false);
				CRUDTaskEnqueuer.EnqueueUserProfileData(CRUDQueueOperation.Add, newUserProfileDataCode, type, profileCode, false);
			}
		}

		public void AddExclusion(string userProfileDataCode)
		{
			_exclusions.Add(userProfileDataCode);
		}

		public void RemoveExclusion(string userProfileDataCode)
		{
			_exclusions.Remove(userProfileDataCode);
		}

		private bool IsIncludedType(UserProfileDataType type)
		{
			switch (type)
			{
				case UserProfileDataType.AccessProfile:
				case UserProfileDataType.MenuProfile:
				case UserProfileDataType.UserProfile:
				case UserProfileDataType.DbCustom:
				case UserProfileDataType.MacroSet:
					return false;

				default:
					return true;
			}
		}
	}
}
