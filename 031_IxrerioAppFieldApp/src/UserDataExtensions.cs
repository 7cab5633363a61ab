using Core.Interface.ITables;

using Shared.SyncQueue;

using Shared.SyncQueue.Interfaces.CRUD;

using System.Collections.Generic;


namespace Ixrerio.App.FieldApp
{
	/// <summary>
	/// Custom ITables extensions for UserData.
	/// </summary>
	public class UserDataExtensions : IUserDataExtensions
	{
		private readonly List<string> _exclusions = new List<string>();

		public void OnAfterAdd(string userDataCode, UserDataType type)
		{
			/*
				--UPDATED--
				
				We'll as the function to determine which types need to be sync'ed
			*/
			if (_exclusions.Contains(userDataCode) || !IsIncludedType(type))
			{
				return;
			}
			CRUDTaskEnqueuer.EnqueueUserData(CRUDQueueOperation.Add, userDataCode, type);
		}

		public void OnAfterDelete(string userDataCode, UserDataType type)
		{
			/*
				--UPDATED--
				
				We'll as the function to determine which types need to be sync'ed
			*/
			if (_exclusions.Contains(userDataCode) || !IsIncludedType(type))
			{
				return;
			}

			CRUDTaskEnqueuer.EnqueueUserData(CRUDQueueOperation.Delete, userDataCode, type);
		}

		public void OnAfterUpdate(string newUserDataCode, string oldUserDataCode, UserDataType type)
		{
			/*
				--UPDATED--
				
				We'll as the function to determine which types need to be sync'ed
			*/
			if (_exclusions.Contains(newUserDataCode) || !IsIncludedType(type))
			{
				return;
			}

			// We'll treat this as an Update operation
			if (newUserDataCode == oldUserDataCode)
			{
				CRUDTaskEnqueuer.EnqueueUserData(CRUDQueueOperation.Update, newUserDataCode, type);
			}
			else
			{
				CRUDTaskEnqueuer.EnqueueUserData(CRUDQueueOperation.Delete, oldUserDataCode, type);
				CRUDTaskEnqueuer.EnqueueUserData(CRUDQueueOperation.Add, newUserDataCode, type);
			}
		}

		public void AddExclusion(string userDataCode)
		{
			_exclusions.Add(userDataCode);
		}

		public void RemoveExclusion(string userDataCode)
		{
			_exclusions.Remove(userDataCode);
		}

		private bool IsIncludedType(UserDataType type)
		{
			switch (type)
			{
				case UserDataType.PaperSize:
				case UserDataType.Topic:
				case UserDataType.PrintLayout:
					return true;
			}

			return false;
		}
	}
}
